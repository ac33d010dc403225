// Level play (issue 8, jobs G7-G13) through small level scenes of the first commit's components, after the game's
// own boot (example/BootNoDRM.scene) has made the csGameManager: LevelScript with its LevelN hook, a start point,
// the player (CEPlayer with its models), and what a level places.
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelTests
{
	// the player with the child models CEPlayer looks up, a ground to stand on, the level script with its hooks
	const string Level =
		"object \"Main Camera\" tag=MainCamera pos=0,20,-10\n  + Camera\n" +
		"object MainCameraRoot\n" +
		"object Level\n  + LevelScript mainCamTrans=@\"Main Camera\" mainCamRootTrans=@MainCameraRoot\n  + Level67\n  + Level12\n" +
		"object Ground layer=11 pos=0,-0.5,0\n  + BoxCollider size=200,1,200\n" +
		"object Start tag=StartPoint pos=5,0,5\n" +
		"object Player\n" +
		"  + BoxCollider\n" +
		"  + CEPlayer players=[@Player/P0;@Player/P1] crystalMats=[@Player/P0;@Player/P1] materials=[@Player/P0;@Player/P1] pifengMat=@Player/Pifeng Speed=10 RunSpeed=10 Assailants=[] RoamingWaypoints=[]\n" +
		"object Player/NormalMan/body\n  + SkinnedMeshRenderer\n" +
		"object Player/head_warrior1\n  + SkinnedMeshRenderer\n" +
		"object Player/Pifeng\n  + MeshRenderer\n" +
		"object Player/P0\n  + SkinnedMeshRenderer\n  + Animator\n  + Animation\n" +
		"object Player/P1\n  + SkinnedMeshRenderer\n  + Animator\n  + Animation\n";

	// boots the game, then loads the level scene "Level1" (Level + extra) as LoadLevel does and lets it set up
	static void Play(string extra)
	{
		Host.Reset();
		Host.Echo = false;
		Host.LoadAssemblies();
		csGameManager.Initialized = false;
		csGameManager.CurrentMenu = "NONE";
		csGameManager.ControlScheme = csGameManager.ControlSchemes.JoystickLoose;
		csGameManager.ActiveHat = "Basic";
		PlayerPrefs.LoadFile(Path.GetTempFileName());
		Host.LoadScene(Repo.File("example/BootNoDRM.scene"));
		Host.Run(3);
		string dir = Path.Combine(Path.GetTempPath(), "level-tests");
		Directory.CreateDirectory(dir);
		File.WriteAllText(Path.Combine(dir, "build.txt"), "Boot\nInterLevel\nLevel1\n");
		File.WriteAllText(Path.Combine(dir, "InterLevel.scene"), "object Tally\n  + InterLevelController\n");
		File.WriteAllText(Path.Combine(dir, "Level1.scene"), Level + extra);
		Host.ScenesDir = dir;
		xmGameData.selectPlayerId = 1;
		xmGameData.selectChapterNum = 1;
		xmGameData.selectLevelNum = 1;
		Application.LoadLevel("Level1");
		Host.Run(2);
		csGameManager.GameplayActive = true;	// the level's start page (xmGameUI) does this
	}

	static Vector3 PlayerAt { get { return csGameManager.Player.transform.position; } }

	// the maze controller and the sound bank that pickups and guards report to
	const string Maze =
		"object Maze\n  + MazeController level=1\n  + AudioSource\n  + AudioManager gem=@Maze beDtected=@Maze hitEnemy=@Maze beHit=@Maze\n";

	static string Scene { get { return SceneManager.GetActiveScene().name; } }

	// G7: the level script puts the player on the start point and sends OnLevelStart to the hook (Level67 widens the
	// sleep distance); the HUD opens. The finish pad completes the level: the hook's OnLevelComplete sets its flag in the
	// PreviewLabs store (Level12), then the tally scene opens the post-level menu.
	[Fact]
	public void G7_FinishPadCompletesTheLevelThroughItsHookToTheTally()
	{
		PreviewLabs.PlayerPrefs.SetInt("FLE_completeMuckLabs1", 0);
		Play("object Finish pos=20,0,5\n  + BoxCollider isTrigger=true\n  + FinishPadTrigger\n");
		Assert.Equal(new Vector3(5, 1, 5), PlayerAt);
		Assert.Equal(6000f, csGameManager.SleepDistance);
		Assert.Equal("HUD", csGameManager.CurrentMenu);

		InputFile.Do("trigger", new[] { "Finish", "Player", "enter" });
		Host.Run(60);
		Assert.Equal(1, PreviewLabs.PlayerPrefs.GetInt("FLE_completeMuckLabs1"));
		Assert.Equal("InterLevel", Scene);
		Assert.NotNull(Object.FindObjectOfType<InterLevelController>());
		Assert.Equal("PostLevelMenu", csGameManager.CurrentMenu);
	}

	[Fact]
	public void G7_Explore()
	{
		Play("object Finish pos=20,0,5\n  + BoxCollider isTrigger=true\n  + FinishPadTrigger\n" +
			"object Pit pos=-10,0,0\n  + BoxCollider isTrigger=true\n  + ParticleEmitter\n  + Trap_Firepit fire=@Pit AffectsPlayer=true IsActive=true ActivationDelay=100\n");
		Host.Run(60);
		InputFile.Do("mouse", new[]{"480","320","down"});
		Host.Run(2);
		InputFile.Do("mouse", new[]{"600","320"});
		Host.Run(60);
		System.Console.WriteLine("player at " + PlayerAt + " " + csGameManager.DFocus + csGameManager.DTouch + csGameManager.DMagnitude);
		InputFile.Do("mouse", new[]{"600","320","up"});
		InputFile.Do("trigger", new[]{"Pit","Player","enter"});
		Host.Run(200);
		foreach (var l in Host.Output) System.Console.WriteLine(l);
		System.Console.WriteLine(csGameManager.CurrentMenu + " player at " + csGameManager.Player?.transform.position);
	}
}
