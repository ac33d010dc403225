/*
 * Static settings shared by the game's classes across scenes. They include the current wave that
 * the spawn manager advances, the joystick type that selects xmInputManager's table, the joystick
 * count polled by xmGameManager, and the pause flag set by PauseGame and ContinueGame. The const
 * strings name data files; SpawnDataFileName is where GetWaveData reads wave rows.
 */
using UnityEngine;

public class xmGameSettings : MonoBehaviour {

	// NameCheck Data
	public static string m_bundleVersion = "1.0.0";
	// Game System Data
	public static int m_currentGameWave = 1;
	public static int m_playerLevel = 1;
	public static int m_JoystickNum = 0;

	//Hero Data
	public static EHeroType m_heroType = EHeroType.Croc;
	
	//Game Data Files
	public const string WeaponDataFileName = "Data_Weapon";
	public const string PropDataFileName = "Data_Prop";
	public const string SceneObjDataFileName = "Data_SceneObject";
	public const string MstDataFileName = "Data_Mst";
	public const string HeroDataFileName = "Data_Hero";
	public const string SpawnDataFileName = "Data_SpawnMap1";

	public const string StoreDataFileName = "Data_StoreItem";
	public const string PetDataFileName = "Data_Pet";
	public const string PetSkillDataFileName = "Data_PetSkillItem";
	

	//Current select map
	public static int m_selectMapIndex = 1;
	
	public enum QualityLevels
	{
		/// <summary>
		/// The values skip 1: low is 0, normal 2 and height 3.
		/// </summary>
		low=0,
		normal=2,
		height=3
	};

	public static JoystickType m_JoystickType = JoystickType.Samsung;
	public static int HealthStarNum = 3;
	public const float HealthStarValue = 30;

	public static string HeroTag = "Follower";
	public static string GroundTag = "Ground";
	public static string PlayerTag = "Player";

	public static GamePlayMode m_GamePlayMode = GamePlayMode.Level;

	public static float m_groundHeight;

	public static GAMECTRLTYPE m_GameCtrlType = GAMECTRLTYPE.Auto;
	
	public static float AudioVolume = 1f;
	public static float MusicVolume= 1f;
	
	public static QualityLevels qualitylevel = QualityLevels.height;

	//Crystal Count
	public static int m_allCrystalNum = 9000;

	public static bool GameIsPause = false;
	public static float Fade_Duration = 2;//Fade时间

	public static bool IsMultiplay()
	{
		// True only for GamePlayMode.Multiplay; every other mode gives false.
		return (m_GamePlayMode == GamePlayMode.Multiplay) ? true : false;
	}
}
