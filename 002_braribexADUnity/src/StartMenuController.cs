/*
 * Sets up the shared csGameManager the first time the start menu loads, and opens the default menu
 * on every load. On first boot, Awake creates a csGameManager object that persists across scenes,
 * copies this component's inspector prefabs, audio clips and settings into its static fields, and
 * totals the levels. Start then waits one frame and loads save data, which sets Initialized. On
 * later loads Awake sees Initialized and goes straight to InitializePostLoad. Both paths end in
 * CheckForPassword, which can hold the menu behind a password prompt before calling DisplayMenu.
 */
using UnityEngine;
using System.Collections;

public class StartMenuController : MonoBehaviour
{
	public static bool WaitingForConnectionResponse;
	[HideInInspector]
	public static bool PasswordAccepted = false;
	
	public csGameManager.SupportedLanguages DefaultLanguage;
	public csGameManager.ProductionAPIs ProductionAPI;
	public bool AllLevelsPlayable;
	public bool ResetDataOnStartup;
	
	public bool IsMarketingBuild;
	public bool IsPasswordProtected;
	public string LoginPassword = string.Empty;
	
	[HideInInspector]
	public bool DisplayDebugTools = true;
	public bool IsEditorMode;
	
	[HideInInspector]
	public csGameManager.ControlSchemes InitialControlScheme;
	
	public GameObject PlayerPrefab;
	public GameObject PlayerGHPrefab;
	public GameObject PoofPrefab;
	public GameObject SmokePrefab;
	
	public AudioClip sClick;
	public AudioClip sPurchase;
	public AudioClip sAlarmLoop;
	public AudioClip sCCTheme;
	public AudioClip sTFTheme;
	public AudioClip sLABTheme;
	public AudioClip sPROTheme;
	public AudioClip sBonusTheme;
	public AudioClip sGHTheme;
	public AudioClip sLevelComplete;
	public AudioClip sLevelFailed;
	public AudioClip sChallengeComplete;
	public AudioClip sChallengeFailed;
	public AudioClip sMightyMuckTheme;
	public AudioClip sClownTheme;
	public AudioClip sCowboyTheme;
	public AudioClip sFruitTheme;
	public AudioClip sHeadphonesTheme;
	public AudioClip sTophatTheme;
	public AudioClip sVikingTheme;
	public AudioClip sNinjetteTheme;
	public AudioClip sBrutusTheme;
	public AudioClip sHolidayTheme;
	public AudioClip sPirateTheme;
	public AudioClip sEndLevelDoor;
	
	[HideInInspector]
	public float DefaultGameVersion = 1.1f;
	public bool EnableJoystickChase = true;
	
	public GameObject SnowPrefab;
	
	// Use this for initialization
	void Awake()
	{		
		// Initialized stays false until LoadRemainingSaveData runs from Start, so this branch
		// builds the manager only once per run.
		if(!csGameManager.Initialized)
		{
			Time.timeScale = 1f;
			
			GameObject gameManagerObj = new GameObject("csGameManager");
			csGameManager gameManager = gameManagerObj.AddComponent<csGameManager>();
			csGameManager.PlayerPrefab = this.PlayerPrefab;
			csGameManager.PlayerGHPrefab = this.PlayerGHPrefab;
			csGameManager.PoofPrefab = this.PoofPrefab;
			csGameManager.SmokePrefab = this.SmokePrefab;
			csGameManager.EditorMode = this.IsEditorMode;
			csGameManager.AllLevelsArePlayable = this.AllLevelsPlayable;
			csGameManager.GameVersion = this.DefaultGameVersion;
			csGameManager.JoystickChases = this.EnableJoystickChase;
			csGameManager.sClick = this.sClick;
			csGameManager.sPurchase = this.sPurchase;
			csGameManager.sAlarmLoop = this.sAlarmLoop;
			csGameManager.sCCTheme = this.sCCTheme;
			csGameManager.sTFTheme = this.sTFTheme;
			csGameManager.sLABTheme = this.sLABTheme;
			csGameManager.sPROTheme = this.sPROTheme;
			csGameManager.sBonusTheme = this.sBonusTheme;
			csGameManager.sGHTheme = this.sGHTheme;
			csGameManager.sLevelComplete = this.sLevelComplete;
			csGameManager.sLevelFailed = this.sLevelFailed;
			csGameManager.sChallengeComplete = this.sChallengeComplete;
			csGameManager.sChallengeFailed = this.sChallengeFailed;
			csGameManager.sMightyMuckTheme = this.sMightyMuckTheme;
			csGameManager.sClownTheme = this.sClownTheme;
			csGameManager.sCowboyTheme = this.sCowboyTheme;
			csGameManager.sFruitTheme = this.sFruitTheme;
			csGameManager.sHeadphonesTheme = this.sHeadphonesTheme;
			csGameManager.sTophatTheme = this.sTophatTheme;
			csGameManager.sVikingTheme = this.sVikingTheme;
			csGameManager.sNinjetteTheme = this.sNinjetteTheme;
			csGameManager.sBrutusTheme = this.sBrutusTheme;
			csGameManager.sHolidayTheme = this.sHolidayTheme;
			csGameManager.sPirateTheme = this.sPirateTheme;
			csGameManager.sEndLevelDoor = this.sEndLevelDoor;
			csGameManager.CurrentLanguage = this.DefaultLanguage;
			csGameManager.ProductionAPI = this.ProductionAPI;
			csGameManager.isMarketingBuild = this.IsMarketingBuild;
			csGameManager.SnowPrefab = this.SnowPrefab;
			// CRYSTAL gets one loading screen as the default menu; any other API value gets the
			// other.
			if(csGameManager.ProductionAPI == csGameManager.ProductionAPIs.CRYSTAL)
				csGameManager.DefaultMenu = "LoadingScreen_Zalrizo";
			else
				csGameManager.DefaultMenu = "LoadingScreen_TorlaNex";				
			
			// Keeps the manager alive across scene loads, so later start-menu loads reuse it
			// through its static fields instead of building another.
			DontDestroyOnLoad(gameManagerObj);
			csGameManager.LastZoomLevel = 2f;
			
			float screenX = Screen.width;
			float screenY = Screen.height;
			// Stores reciprocals so other code can multiply instead of divide; for example,
			// 1024x768 gives (0.0009765625, about 0.0013).
			csGameManager.InverseResolution = new Vector2(1f/screenX, 1f/screenY);			
			
			GUIAtlas.Init();
			
			csGameManager.BuildZoneLibrary();
			csGameManager.Game = gameManager;
			
			// Counts levels across all zones and chapters after BuildZoneLibrary; for example, 2
			// zones with 3 chapters of 12 levels each gives FinalLevel 72.
			int finalLevelCount = 0;
			foreach(ZoneData curZone in csGameManager.Zones)
			{
				foreach(ChapterData curChapter in curZone.Chapters)
				{
					finalLevelCount += curChapter.Levels.Count;
				}
			}
			
			csGameManager.FinalLevel = finalLevelCount;

			csGameManager.HasShownControlSelection = false;
		}
		else
		{
			this.InitializePostLoad();
		}
	}
	
	IEnumerator Start()
	{
		yield return null;
		// First boot: after one frame the new csGameManager has woken; load the saved data and open the default menu.
		if(!csGameManager.Initialized)
			LoadRemainingSaveData();
	}
	
	void InitializePostLoad()
	{
		// Raises volume only when music is enabled and not muted; otherwise the AudioSource keeps
		// whatever volume it already had.
		if(csGameManager.Setting_MusicEnabled && !csGameManager.IsMuted)
			this.GetComponent<AudioSource>().volume = 1f;
		
		StartCoroutine(CheckForPassword());
	}
	
	IEnumerator CheckForPassword()
	{
		if(this.IsPasswordProtected)
		{
			if(!PasswordAccepted)
			{
				// While the prompt is pending, the build is treated as a marketing build
				// regardless of the inspector setting.
				csGameManager.isMarketingBuild = true;
				PasswordProtection pwComp = this.gameObject.AddComponent<PasswordProtection>();
				pwComp.controller = this;
				// Saves the camera colour so it can be restored once the password is accepted.
				Color camBGColor = Camera.main.backgroundColor;
				Camera.main.backgroundColor = Color.black;
				
				// Checks the static flag once per frame; the default menu is not shown until it
				// becomes true.
				while(!PasswordAccepted)
				{
					yield return null;
				}
				
				Destroy(pwComp);
				Camera.main.backgroundColor = camBGColor;
			}
		}
		
		csGameManager.DisplayMenu(csGameManager.DefaultMenu);
	}
	
	void LoadRemainingSaveData()
	{
		csGameManager.LoadGameData();		
		csGameManager.Initialized = true;
		csGameManager.DTouch = new Vector2(0f, 0f);	
		InitializePostLoad();
	}		
}
