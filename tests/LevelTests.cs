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
		"object MainCameraRoot pos=5,50,-35\n  + CameraController\n" +
		"object \"MainCameraRoot/Main Camera\" tag=MainCamera rot=51.34,0,0\n  + Camera\n" +
		"object Level\n  + LevelScript mainCamTrans=@\"MainCameraRoot/Main Camera\" mainCamRootTrans=@MainCameraRoot\n  + Level67\n  + Level12\n" +
		"object Ground layer=11 pos=0,-0.5,0\n  + BoxCollider size=200,1,200\n" +
		"object Start tag=StartPoint pos=5,0,5\n" +
		"object Player\n" +
		"  + BoxCollider\n" +
		"  + CEPlayer players=[@Player/P0;@Player/P1] crystalMats=[@Player/P0;@Player/P1] materials=[@Player/P0;@Player/P1] pifengMat=@Player/Pifeng Speed=16 RunSpeed=16 Assailants=[] RoamingWaypoints=[]\n" +
		"object Player/NormalMan/body\n  + SkinnedMeshRenderer\n" +
		"object Player/head_warrior1\n  + SkinnedMeshRenderer\n" +
		"object Player/Pifeng\n  + MeshRenderer\n" +
		"object Player/Trailbone\n" +
		"object Player/P0\n  + SkinnedMeshRenderer\n  + Animator\n  + Animation\n" +
		"object Player/P1\n  + SkinnedMeshRenderer\n  + Animator\n  + Animation\n";

	// boots the game, then loads the level scene "Level1" (Level + extra) as LoadLevel does and lets it set up
	static void Play(string extra, string prefs = "", System.Action setup = null)
	{
		Host.Reset();
		Host.Echo = false;
		Host.LoadAssemblies();
		csGameManager.Initialized = false;
		csGameManager.CurrentMenu = "NONE";
		csGameManager.ControlScheme = csGameManager.ControlSchemes.JoystickLoose;
		csGameManager.ActiveHat = "Basic";
		string prefsFile = Path.GetTempFileName();
		File.WriteAllText(prefsFile, prefs);
		PlayerPrefs.LoadFile(prefsFile);
		Host.LoadScene(Repo.File("example/BootNoDRM.scene"));
		Host.Run(3);
		string dir = Path.Combine(Path.GetTempPath(), "level-tests");
		Directory.CreateDirectory(dir);
		File.WriteAllText(Path.Combine(dir, "build.txt"), "Boot\nInterLevel\nLevel1\n");
		File.WriteAllText(Path.Combine(dir, "InterLevel.scene"), "object Tally\n  + InterLevelController\n");
		File.WriteAllText(Path.Combine(dir, "Level1.scene"), Level + extra);
		Host.ScenesDir = dir;
		csGameManager.ResetLevelStats();	// as LoadLevel does
		xmGameData.selectPlayerId = 1;
		xmGameData.selectChapterNum = 1;
		xmGameData.selectLevelNum = 1;
		if (setup != null) setup();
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

	// G7/G9/G11: a burning fire pit kills the player; after the burn the level fails (the hook hears it) and the fade
	// reloads the level: the player stands on the start point again.
	[Fact]
	public void G7_FirePitBurnsThePlayerAndTheLevelIsRetried()
	{
		Play("object Pit pos=-10,0,0\n  + BoxCollider isTrigger=true\n  + ParticleEmitter\n" +
			"  + Trap_Firepit fire=@Pit AffectsPlayer=true IsActive=true ActivationDelay=100\n");
		csGameManager.Player.transform.position = new Vector3(-10, 1, 0);
		LevelScript first = LevelScript.Instance;
		int burned = csGameManager.KOdByFirePit;
		InputFile.Do("trigger", new[] { "Pit", "Player", "enter" });
		Host.Run(10);
		Assert.True(csGameManager.Player.HasDied);
		Assert.Equal(burned + 1, csGameManager.KOdByFirePit);
		Host.Run(150);
		Assert.Contains(Host.Output, l => l.EndsWith("Level67 Failed"));
		Assert.Contains(Host.Output, l => l.EndsWith("Reloading Level"));
		Assert.Equal("Level1", Scene);
		Assert.NotSame(first, LevelScript.Instance);
		Assert.Equal(new Vector3(5, 1, 5), PlayerAt);
		Assert.False(csGameManager.Player.HasDied);
		Assert.NotNull(csGameManager.Player.PathSeeker);	// the reloaded player registers again (REGame after unload)
	}

	// G8/G9: a drag on the HUD's loose joystick sets the focus and the touch; the player runs the drag's way
	// (CEPlayer's Update runs the REObject frame chain) and the camera follows it.
	[Fact]
	public void G9_JoystickDragRunsThePlayerAndTheCameraFollows()
	{
		Play("");
		Host.Run(5);
		InputFile.Do("mouse", new[] { "480", "320", "down" });
		Host.Run(2);
		InputFile.Do("mouse", new[] { "600", "320" });
		Host.Run(40);
		Assert.Equal(new Vector2(600, 320), csGameManager.DTouch);
		Assert.True(PlayerAt.x > 9, "player at " + PlayerAt);
		Assert.Equal(5f, PlayerAt.z, 1);
		Vector3 cam = GameObject.Find("MainCameraRoot").transform.position;
		Assert.True(Mathf.Abs(cam.x - PlayerAt.x) < 3, "camera at " + cam);
	}

	// G9: a lightning pickup speeds the player up for 7.5 s, then the speed falls back.
	[Fact]
	public void G9_LightningPickupSpeedsThePlayerForItsTime()
	{
		Play("object Bolt pos=8,0,5\n  + BoxCollider isTrigger=true\n  + Pickup_Lightning\n");
		InputFile.Do("trigger", new[] { "Bolt", "Player", "enter" });
		Host.Run(5);
		Assert.Equal(13f, csGameManager.Player.BonusSpeed);
		Assert.Equal(48f, csGameManager.Player.AttackRange);
		Assert.Null(GameObject.Find("Bolt"));
		Host.Run(460);
		Assert.Equal(0f, csGameManager.Player.BonusSpeed);
		Assert.Equal(24f, csGameManager.Player.AttackRange);
	}

	// G8/G11: a present shows the HUD's present sprite (Setup now makes it); a taco adds a crystal and is saved.
	[Fact]
	public void G11_PresentAndTacoPickups()
	{
		xmGameData.currentCrystal = "3";
		Play(Maze + "object Present pos=8,0,5\n  + BoxCollider isTrigger=true\n  + Pickup_Present poof=asset:Poof\n" +
			"object Taco pos=9,0,5\n  + BoxCollider isTrigger=true\n  + Pickup_Taco poof=asset:Poof\n");
		InputFile.Do("trigger", new[] { "Present", "Player", "enter" });
		InputFile.Do("trigger", new[] { "Taco", "Player", "enter" });
		Host.Run(30);
		Assert.Equal(1f, HUD.Present.Alpha);
		Assert.Equal("4", xmGameData.currentCrystal);
		Assert.Equal(1, PlayerPrefs.GetInt("CL1C1"));
		Assert.Equal(1, MazeController.m_Instance.gemsGot);
		Assert.Null(GameObject.Find("Taco"));
	}

	// G10: a guard facing the player within its view distance sees it (the maze controller hears of it), runs to it
	// over the Seeker's path and catches it: the level fails. Behind a wall the same guard sees nothing.
	[Fact]
	public void G10_GuardSeesChasesAndCatchesThePlayerButNotThroughAWall()
	{
		const string guard =
			"object Guard pos=18,0,5 rot=0,-90,0\n  + Animation\n" +
			"  + NPC_WelkGuard RoamingWaypoints=[18,0,5;18,0,25] Assailants=[] pAlerted=asset:FX pConfused=asset:FX pAttack=asset:FX\n" +
			"object Guard/Enemy\n  + Animation\n  + Animator\n" +
			"object Guard/Enemy/anger\n  + Animator\n";
		Play(Maze + guard + "object Wall layer=8 pos=12,1,5\n  + BoxCollider size=1,4,6\n");
		Host.Run(120);
		Assert.False(MazeController.m_Instance.isDetected);
		Assert.False(csGameManager.Player.HasDied);

		int caught = csGameManager.KOdByWelkGuard;
		Play(Maze + guard);
		Host.Run(120);
		Assert.True(MazeController.m_Instance.isDetected);
		Assert.True(csGameManager.KOdByWelkGuard > caught);
		Assert.True(MazeController.m_Instance.isGameEnded);
	}

	// G12: the saved stars (L<n>A) count towards the bonus levels: with 26 of them, completing a level unlocks the first
	// bonus level (GetAchievementCount counts them). A 150th flash pickup earns its achievement in the manager's batch.
	[Fact]
	public void G12_SavedStarsUnlockABonusLevelAndPickupsEarnAchievements()
	{
		string stars = string.Concat(Enumerable.Range(1, 13).Select(n => "L" + n + "A=2\n"));
		Play("object Finish pos=20,0,5\n  + BoxCollider isTrigger=true\n  + FinishPadTrigger\n" +
			"object Bolt pos=8,0,5\n  + BoxCollider isTrigger=true\n  + Pickup_Lightning\n", stars);
		Assert.Equal(26, csGameManager.GetAchievementCount());
		csGameManager.FlashPickupsCollected = 149;
		InputFile.Do("trigger", new[] { "Bolt", "Player", "enter" });
		Host.Run(60);
		Assert.Equal(0, PlayerPrefs.GetInt("AC25"));
		Host.Run(260);
		Assert.Equal(1, PlayerPrefs.GetInt("AC25"));

		Assert.Equal(0, csGameManager.LevelData["L133"]["L"]);
		InputFile.Do("trigger", new[] { "Finish", "Player", "enter" });
		Host.Run(60);
		Assert.Equal("InterLevel", Scene);
		Assert.True(csGameManager.UnlockedBonusLevel);
		Assert.Equal(1, csGameManager.LevelData["L133"]["L"]);
	}

	// G8: in path-drawing mode the level adds the LineDrawer; a drag over the ground named "Pathfinding" draws a route
	// (the Seeker stand-in answers each leg), and the player walks it to the drag's end.
	[Fact]
	public void G8_DrawnPathLeadsThePlayer()
	{
		Play("object Pathfinding layer=8 pos=0,-0.5,0\n  + BoxCollider size=200,1,200\n", "", () =>
		{
			csGameManager.ControlScheme = csGameManager.ControlSchemes.PathDrawing;
			((GameObject)Resources.Load("Effects/TargetPrefab")).AddComponent<MeshRenderer>();	// the prefab's marker
		});
		Host.Run(80);	// the level fades in
		Assert.NotNull(csGameManager.ActiveLineDrawer);
		var drag = new System.Text.StringBuilder().Append(Time.frameCount + 1).Append(" mouse 480 320 down\n");
		for (int i = 1; i <= 12; i++) drag.Append(Time.frameCount + 1 + i).Append(" mouse ").Append(480 + 20 * i).Append(" 320\n");
		drag.Append(Time.frameCount + 16).Append(" mouse 720 320 up\n");
		InputFile.LoadText(drag.ToString());
		Host.Run(14);
		Assert.True(csGameManager.ActiveLineDrawer.isDrawing);
		Assert.Equal(0.01f, Time.timeScale);	// time slows while a route is drawn
		Host.Run(10);
		Assert.False(csGameManager.ActiveLineDrawer.isDrawing);
		Assert.True(PlayerAt.x > 12, "player at " + PlayerAt);
		Assert.Equal(5f, PlayerAt.z, 0);
	}

	[Fact]
	public void G7_Explore()
	{
		const string guard =
			"object Guard pos=18,0,5 rot=0,-90,0\n  + Animation\n" +
			"  + NPC_WelkGuard RoamingWaypoints=[18,0,5;18,0,25] Assailants=[] pAlerted=asset:FX pConfused=asset:FX pAttack=asset:FX\n" +
			"object Guard/Enemy\n  + Animation\n  + Animator\n" +
			"object Guard/Enemy/anger\n  + Animator\n";
		Play(Maze + guard);
		System.Console.WriteLine("disabled " + REGame.Disabled);
		Play(Maze + guard);
		System.Console.WriteLine("disabled " + REGame.Disabled);
		for (int i = 0; i < 12; i++) { Host.Run(10); var g = Object.FindObjectOfType<NPC_WelkGuard>(); System.Console.WriteLine(g.transform.position + " " + g.transform.forward + " tgt=" + g.Target + " fov=" + g.ObjectInFieldOfView(csGameManager.Player.transform) + " " + PlayerAt + " " + g.Sleeping + " det=" + MazeController.m_Instance.isDetected + (MazeController.m_Instance == Object.FindObjectOfType<MazeController>()) + " t=" + MazeController.m_Instance.timer); }
		foreach (var l in Host.Output) System.Console.WriteLine(l);
	}
}
