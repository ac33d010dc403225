// Level play (jobs G7-G13) through small level scenes of the first commit's components, after the game's
// own boot (example/BootNoDRM.scene) has made the csGameManager: LevelScript with its LevelN hook, a start point,
// the player (CEPlayer with its models), and what a level places.
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelTests
{
	// the player with the child models CEPlayer looks up, a ground to stand on, the level script with its hooks and
	// the level's maze controller (its pick-ups' marks on an inactive object)
	internal const string Level =
		"object MainCameraRoot pos=5,50,-35\n  + CameraController\n" +
		"object \"MainCameraRoot/Main Camera\" tag=MainCamera rot=51.34,0,0\n  + Camera\n" +
		"object Level\n  + LevelScript mainCamTrans=@\"MainCameraRoot/Main Camera\" mainCamRootTrans=@MainCameraRoot\n  + Level67\n  + Level12\n" +
		"  + MazeController level=1 pick_1=@Level/Pick pick_2=@Level/Pick pick_3=@Level/Pick\nobject Level/Pick inactive\n" +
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

	// boots the game, then loads the level scene "Level1" (Level + extra) as LoadLevel does and lets it set up; the
	// game's Resources folder gives the level its UI (csGameUI) and the effects it instantiates
	internal static void Play(string extra, string prefs = "", System.Action setup = null)
	{
		Host.Reset();
		Host.Echo = false;
		Host.LoadAssemblies();
		csGameManager.Initialized = false;
		csGameManager.CurrentMenu = "NONE";
		csGameManager.ControlScheme = csGameManager.ControlSchemes.JoystickLoose;
		csGameManager.ActiveHat = "Basic";
		csGameManager.ModalScreenIsActive = false;	// a prologue tooltip of another test may be open
		string prefsFile = Path.GetTempFileName();
		File.WriteAllText(prefsFile, prefs);
		PlayerPrefs.LoadFile(prefsFile);
		Host.LoadScene(Repo.File("example/BootNoDRM.scene"));
		Host.Run(3);
		Host.ResourceDirs.Add(Repo.File("002_braribexADUnity/Resources"));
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
		Assert.True(csGameManager.GameplayActive);	// the level UI (csGameUI) opened on the HUD page
	}

	static Vector3 PlayerAt { get { return csGameManager.Player.transform.position; } }

	// the sound bank that pickups and guards report to
	const string Sounds =
		"object Sounds\n  + AudioSource\n  + AudioManager gem=@Sounds invisible=@Sounds beDtected=@Sounds hitEnemy=@Sounds beHit=@Sounds cage=@Sounds death=@Sounds alarm=@Sounds trap=@Sounds\n";

	static string Scene { get { return SceneManager.GetActiveScene().name; } }

	// G7: the level script puts the player on the start point and sends OnLevelStart to the hook (Level67 widens the
	// sleep distance); the HUD opens. The finish pad completes the level: the maze controller ends it, the hook's
	// OnLevelComplete sets its flag in the PreviewLabs store (Level12). (The end page is G18's.)
	[Fact]
	public void G7_FinishPadCompletesTheLevelThroughItsHook()
	{
		PreviewLabs.PlayerPrefs.SetInt("FLE_completeMuckLabs1", 0);
		Play("object Finish pos=20,0,5\n  + BoxCollider isTrigger=true\n  + FinishPadTrigger\n");
		Assert.Equal(new Vector3(5, 1, 5), PlayerAt);
		Assert.Equal(6000f, csGameManager.SleepDistance);
		Assert.Equal("HUD", csGameManager.CurrentMenu);

		InputFile.Do("trigger", new[] { "Finish", "Player", "enter" });
		Host.Run(60);
		Assert.Equal(1, PreviewLabs.PlayerPrefs.GetInt("FLE_completeMuckLabs1"));
		Assert.True(MazeController.m_Instance.isGameEnded);
	}

	// G7/G9/G11: a burning fire pit kills the player, which opens the level UI's fail page; after the burn the level
	// fails (the hook hears it) and the fade reloads the level: the player stands on the start point again.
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
		Assert.True(Host.FindPath("csGameUI(Clone)/InGame/Fail").activeSelf);	// the level UI's fail page
		Host.Run(150);
		Assert.Contains(Host.Output, l => l.EndsWith("Level67 Failed"));
		Assert.Contains(Host.Output, l => l.EndsWith("Reloading Level"));
		Assert.Equal("Level1", Scene);
		Assert.NotSame(first, LevelScript.Instance);
		Assert.Equal(new Vector3(5, 1, 5), PlayerAt);
		Assert.False(csGameManager.Player.HasDied);
		Assert.NotNull(csGameManager.Player.PathSeeker);	// the reloaded player registers again (REGame after unload)
		Assert.DoesNotContain(Host.Output, l => l.Contains("Exception:"));	// the reloaded level UI registers its pages again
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
		Assert.True(cam.x > 9, "camera at " + cam);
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

	// G8/G11: a present shows the HUD's present sprite (hidden until then); a taco adds a crystal and is saved.
	[Fact]
	public void G11_PresentAndTacoPickups()
	{
		xmGameData.currentCrystal = "3";
		Play(Sounds + "object Present pos=8,0,5\n  + BoxCollider isTrigger=true\n  + Pickup_Present poof=asset:Poof\n" +
			"object Taco pos=9,0,5\n  + BoxCollider isTrigger=true\n  + Pickup_Taco poof=asset:Poof\n");
		Assert.Equal(0f, HUD.Present.Alpha);
		InputFile.Do("trigger", new[] { "Present", "Player", "enter" });
		InputFile.Do("trigger", new[] { "Taco", "Player", "enter" });
		Host.Run(30);
		Assert.Equal(1f, HUD.Present.Alpha);
		Assert.Equal("4", xmGameData.currentCrystal);
		Assert.Equal(1, PlayerPrefs.GetInt("CL1C1"));
		Assert.Equal(1, MazeController.m_Instance.gemsGot);
		Assert.Null(GameObject.Find("Taco"));
	}

	// G10: a guard facing the player within its view distance sees it (the maze controller hears of it, the sighting
	// counts against the challenge), runs to it over the Seeker's path and catches it: the level fails (for the maze and
	// the hook). Behind a wall, or while a ghost pickup's mode lasts, the same guard sees nothing.
	[Fact]
	public void G10_GuardSeesChasesAndCatchesThePlayerButNotThroughAWall()
	{
		const string guard =
			"object Guard pos=18,0,5 rot=0,-90,0\n  + Animation\n" +
			"  + NPC_WelkGuard RoamingWaypoints=[18,0,5;18,0,25] Assailants=[] pAlerted=asset:FX pConfused=asset:FX pAttack=asset:FX\n" +
			"object Guard/Enemy\n  + Animation\n  + Animator\n" +
			"object Guard/Enemy/anger\n  + Animator\n";
		Play(Sounds + guard + "object Wall layer=8 pos=12,1,5\n  + BoxCollider size=1,4,6\n");
		Host.Run(120);
		Assert.False(MazeController.m_Instance.isDetected);
		Assert.False(csGameManager.Player.HasDied);

		int caught = csGameManager.KOdByWelkGuard;
		Play(Sounds + guard + "object Ghost pos=5,0,5\n  + BoxCollider isTrigger=true\n  + Pickup_Ghost\n");
		MazeController maze = MazeController.m_Instance;
		InputFile.Do("trigger", new[] { "Ghost", "Player", "enter" });
		Host.Run(150);	// a ghost is not seen
		Assert.False(maze.isDetected);
		Host.Run(270);	// the ghost mode ends after 6.5 s, and the guard back on its round sees the player
		Assert.True(maze.isDetected);
		Assert.Equal(1, csGameManager.TimesSeenByEnemies);	// the sighting counts against the challenge
		Host.Run(120);
		Assert.True(maze.isGameEnded);
		Assert.True(csGameManager.KOdByWelkGuard > caught);
		Assert.Contains(Host.Output, l => l.EndsWith("Level67 Failed"));	// the catch fails the level for its hook
		Assert.Contains(Host.Output, l => l.EndsWith("Reloading Level"));
	}

	// G12: the saved stars (L<n>A) count towards the bonus levels: with 26 of them, the tally of a completed level unlocks
	// the first bonus level (GetAchievementCount counts them). A 150th flash pickup earns its achievement in the manager's batch.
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
		csGameManager.LoadTallyScreen();
		Host.Run(2);
		Assert.Equal("InterLevel", Scene);
		Assert.True(csGameManager.UnlockedBonusLevel);
		Assert.Equal(1, csGameManager.LevelData["L133"]["L"]);
	}

	// G8: in path-drawing mode the level adds the LineDrawer; a drag over the ground named "Pathfinding" draws a route
	// (the Seeker stand-in answers each leg), and the player walks it to the drag's end.
	[Fact]
	public void G8_DrawnPathLeadsThePlayer()
	{
		Play("object Pathfinding layer=8 pos=0,-0.5,0\n  + BoxCollider size=200,1,200\n", "",
			() => csGameManager.ControlScheme = csGameManager.ControlSchemes.PathDrawing);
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
		Assert.Equal(1f, Time.timeScale);
		Vector3 end = csGameManager.ActiveLineDrawer.Path.Last();
		Assert.True(end.x > 25, "route ends at " + end);
		Host.Run(300);
		Assert.True(Vector3.Distance(PlayerAt, end) <= 3.5f, "player at " + PlayerAt + ", route end " + end);
		Assert.DoesNotContain(Host.Output, l => l.Contains("Exception:") && l.Contains("(in LineDrawer."));
	}

	// G8: the prologue's HUD with the initial-tap scheme: the first tap clears the intro panel, the next press sets the
	// joystick's focus where it lands, and the drag runs the player.
	[Fact]
	public void G8_PrologueHudInitialTapFocusesWhereThePressLands()
	{
		Play("");
		csGameManager.ControlScheme = csGameManager.ControlSchemes.InitialTap;
		csGameManager.DisplayMenu("PrologueHUD");
		Host.Run(95);	// the intro waits 1.5 s for taps
		Assert.True(PrologueHUD.IsIntro);
		var taps = new System.Text.StringBuilder();
		int f = Time.frameCount;
		taps.Append(f + 1).Append(" mouse 100 100 down\n").Append(f + 3).Append(" mouse 100 100 up\n");
		taps.Append(f + 6).Append(" mouse 300 200 down\n").Append(f + 8).Append(" mouse 420 200\n");
		InputFile.LoadText(taps.ToString());
		Host.Run(40);
		Assert.False(PrologueHUD.IsIntro);
		Assert.Equal(new Vector2(300, 440), csGameManager.DFocus);
		Assert.Equal(new Vector2(420, 440), csGameManager.DTouch);
		Assert.True(PlayerAt.x > 8, "player at " + PlayerAt);
	}

	// G9: the saved hat is put on at the start (the goggles' crystal glow). The hat the customization menu activates
	// takes the last one off and is the player's hat: the winged hat adds 4 to the speed (16) until the next hat; the
	// fire hat shields the player from a fire pit; back to the basic hat, the pit burns.
	[Fact]
	public void G9_ActivatedFireHatShieldsThePlayerFromAFirePit()
	{
		Play("object Pit pos=5,0,5\n  + BoxCollider isTrigger=true\n  + ParticleEmitter\n" +
			"  + Trap_Firepit fire=@Pit AffectsPlayer=true IsActive=true ActivationDelay=100\n", "", () => csGameManager.ActiveHat = "Goggles");
		Assert.True(HUD.CrystalGogglesActive);
		csGameManager.Player.ActivateHat("Winged");
		Assert.False(HUD.CrystalGogglesActive);
		Assert.Equal(20f, csGameManager.Player.Speed);
		csGameManager.Player.ActivateHat("Fire");
		Assert.Equal("Fire", csGameManager.ActiveHat);
		Assert.Equal(16f, csGameManager.Player.Speed);
		InputFile.Do("trigger", new[] { "Pit", "Player", "enter" });
		Host.Run(5);
		Assert.False(csGameManager.Player.HasDied);
		Assert.False(Object.FindObjectOfType<ParticleEmitter>().emit);	// the hat soaks up the fire

		csGameManager.Player.ActivateHat("Basic");
		InputFile.Do("trigger", new[] { "Pit", "Player", "enter" });
		Host.Run(5);
		Assert.True(csGameManager.Player.HasDied);
	}

	// G9: a saved winged hat keeps its 4 on the speed at the start (the selected model is not the winged one).
	[Fact]
	public void G9_SavedWingedHatSpeedsThePlayerAtTheStart()
	{
		Play("", "", () => csGameManager.ActiveHat = "Winged");
		Assert.Equal("Winged", csGameManager.ActiveHat);
		Assert.Equal(20f, csGameManager.Player.Speed);
	}

	// G9: the minor crystal power makes the player a hulk for 2 s, then it shrinks back.
	[Fact]
	public void G9_MinorCrystalPowerLastsTwoSeconds()
	{
		Play("");
		csGameManager.Player.ActivateMinorCrystalPower();
		Host.Run(30);
		Assert.Equal(1.8f, csGameManager.Player.currentPlayer.transform.localScale.x);
		Host.Run(150);
		Assert.Equal(1f, csGameManager.Player.currentPlayer.transform.localScale.x);
	}

	// G11: stepping on a floor switch flips its planes and opens the gate it directs: the gate's blocker goes and its
	// pylons sink.
	[Fact]
	public void G11_FloorSwitchOpensItsGate()
	{
		Play("object Gate pos=12,0,5\n  + Gate_LabDoor Pylons=@Gate/Pylons bCollider=@Gate/Blocker\n" +
			"object Gate/Pylons\nobject Gate/Blocker\n  + BoxCollider\n" +
			"object Switch pos=8,0,5\n  + BoxCollider isTrigger=true\n" +
			"  + Switch_LabFloor IsActive=true Actors=[@Gate] TogglePlaneOff=@Switch/Off TogglePlaneOn=@Switch/On\n" +
			"object Switch/Off\n  + MeshRenderer\nobject Switch/On\n  + MeshRenderer\n");
		Host.Run(30);
		Assert.True(GameObject.Find("Gate/Blocker").activeSelf);
		InputFile.Do("trigger", new[] { "Switch", "Player", "enter" });
		Host.Run(30);
		Assert.True(GameObject.Find("Switch/On").GetComponent<MeshRenderer>().enabled);
		Assert.False(GameObject.Find("Switch/Off").GetComponent<MeshRenderer>().enabled);
		Assert.False(Host.FindPath("Gate/Blocker").activeSelf);
		Assert.Equal(-4.5f, Host.FindPath("Gate/Pylons").transform.localPosition.y);
	}

	// G13: the scroll wheel zooms the following camera out (to the limit 5) and the M key mutes and restores the
	// level's music theme; on a first start the music is on.
	[Fact]
	public void G13_ScrollZoomsTheCameraOutAndTheMKeyMutesTheMusic()
	{
		Play("", "musicvolume=1\n");
		Host.Run(60);
		float near = GameObject.Find("MainCameraRoot").transform.position.y;
		InputFile.Do("axis", new[] { "Mouse ScrollWheel", "-1" });
		Host.Run(5);
		InputFile.Do("axis", new[] { "Mouse ScrollWheel", "0" });
		Host.Run(120);
		Assert.Equal(5f, csGameManager.LastZoomLevel);
		Assert.True(GameObject.Find("MainCameraRoot").transform.position.y > near + 20);

		Assert.Equal(0.4f, csGameManager.Game.ActiveTheme.volume);	// the music's level under the level UI (xmGameUI)
		int f = Time.frameCount;
		InputFile.LoadText((f + 1) + " key M down\n" + (f + 2) + " key M up\n" + (f + 5) + " key M down\n" + (f + 6) + " key M up\n");
		Host.Run(3);
		Assert.Equal(0f, csGameManager.Game.ActiveTheme.volume);
		Host.Run(5);
		Assert.Equal(0.4f, csGameManager.Game.ActiveTheme.volume);

		Play("");	// a first start, no music setting saved yet: the music plays
		Assert.False(csGameManager.IsMuted);
		Assert.Equal(1, PlayerPrefs.GetInt("musicvolume"));
	}

	// G8: a swipe shorter than the HUD's half-second swipe time keeps the player running after the finger lifts; a
	// press that doesn't move, or a drag held past the swipe time, lets the player stop when it lifts (the HUD's input
	// loop runs once a frame).
	[Fact]
	public void G8_QuickSwipeKeepsThePlayerRunning()
	{
		Play("");
		Host.Run(5);
		int f = Time.frameCount;
		InputFile.LoadText((f + 1) + " mouse 480 320\n" + (f + 2) + " mouse 480 320 down\n" + (f + 20) + " mouse 480 320 up\n" +
			(f + 30) + " mouse 480 320 down\n" + (f + 31) + " mouse 540 320\n" + (f + 70) + " mouse 540 320 up\n");
		Host.Run(21);
		Assert.False(csGameManager.ContinueMoving);
		Host.Run(50);
		Assert.False(Input.GetMouseButton(0));
		Assert.False(csGameManager.ContinueMoving);
		float x = PlayerAt.x;
		Host.Run(30);
		Assert.True(PlayerAt.x < x + 1, "player at " + PlayerAt);

		f = Time.frameCount;
		InputFile.LoadText((f + 1) + " mouse 540 320 down\n" + (f + 2) + " mouse 600 320\n" + (f + 24) + " mouse 600 320 up\n");
		Host.Run(26);
		Assert.False(Input.GetMouseButton(0));
		Assert.True(csGameManager.ContinueMoving);
		x = PlayerAt.x;
		Host.Run(30);
		Assert.True(PlayerAt.x > x + 5, "player at " + PlayerAt);
	}

	// G11: opening a cage frees a critter that follows the running player (the maze counts the rescue); a fire pit that
	// burns enemies burns the critter too: the rescue is lost.
	[Fact]
	public void G11_FreedCritterFollowsThePlayerUntilAFirePitBurnsIt()
	{
		int cages = csGameManager.CagesOpened;
		Play(Sounds + "object Cage pos=7,0,5\n  + BoxCollider isTrigger=true\n" +
			"  + Pickup_CagedCritter critterPrefab=@Critter SealedCage=@Cage/Sealed BrokenCage=@Cage/Broken TrappedCritter=@Cage/Trapped\n" +
			"object Cage/Sealed\nobject Cage/Trapped\nobject Cage/Broken\n  + MeshRenderer\n" +
			"object Critter prefab\n  + BoxCollider\n  + Animator\n  + MeshRenderer\n" +
			"  + NPC_RescuedCritter y_animator=@Critter CachedCritterRenderer=@Critter pZap=asset:FX ZapBone=@Critter Assailants=[] RoamingWaypoints=[]\n" +
			"object Pit pos=30,0,5\n  + BoxCollider isTrigger=true\n  + ParticleEmitter\n" +
			"  + Trap_Firepit fire=@Pit AffectsEnemies=true IsActive=true ActivationDelay=100\n" +
			"object Cage2 pos=9,0,5\n  + BoxCollider isTrigger=true\n" +
			"  + Pickup_CagedCritter critterPrefab=@Critter SealedCage=@Cage2/Sealed BrokenCage=@Cage2/Broken TrappedCritter=@Cage2/Trapped\n" +
			"object Cage2/Sealed\nobject Cage2/Trapped\nobject Cage2/Broken\n" +
			"object Grid pos=50,0,5\n  + BoxCollider isTrigger=true\n  + Trap_LaserGrid AffectsEnemies=true ActivateOnStart=true Duration=100 lasers=@Grid/Lasers Conductors=[]\n" +
			"object Grid/Lasers\n  + MeshRenderer\n");
		InputFile.Do("trigger", new[] { "Cage", "Player", "enter" });
		Host.Run(5);
		Assert.Equal(1, MazeController.m_Instance.buddiesRescued);
		Assert.Equal(cages + 1, csGameManager.CagesOpened);
		Assert.True(GameObject.Find("Cage/Broken").GetComponent<MeshRenderer>().enabled);
		NPC_RescuedCritter critter = Object.FindObjectOfType<NPC_RescuedCritter>();
		Assert.NotNull(critter);

		int f = Time.frameCount;
		InputFile.LoadText((f + 1) + " mouse 480 320 down\n" + (f + 3) + " mouse 600 320\n" + (f + 60) + " mouse 600 320 up\n");
		Host.Run(70);
		Assert.True(PlayerAt.x > 15, "player at " + PlayerAt);
		Assert.True(critter.transform.position.x > 12, "critter at " + critter.transform.position);

		InputFile.Do("trigger", new[] { "Pit", critter.name, "enter" });
		Host.Run(5);
		Assert.True(critter.HasDied);
		Assert.Equal(0, MazeController.m_Instance.buddiesRescued);
		Assert.Equal(1, csGameManager.LostCritters);

		// a second rescue that a laser grid slices is lost too
		Host.Run(150);
		InputFile.Do("trigger", new[] { "Cage2", "Player", "enter" });
		Host.Run(5);
		Assert.Equal(1, MazeController.m_Instance.buddiesRescued);
		critter = Object.FindObjectOfType<NPC_RescuedCritter>();
		InputFile.Do("trigger", new[] { "Grid", critter.name, "enter" });
		Host.Run(2);
		Assert.True(critter.HasDied);
		Assert.Equal(0, MazeController.m_Instance.buddiesRescued);
	}

	// G10: a scientist who sees the player raises the alarm after 1.5 s; the alarmed guard far behind, facing away,
	// now finds the player and runs for it.
	[Fact]
	public void G10_ScientistRaisesTheAlarmAndAFarGuardGivesChase()
	{
		int alerted = csGameManager.ScientistsAlerted;
		Play(Sounds +
			"object Scientist pos=15,0,5 rot=0,-90,0\n  + Animation\n  + Animator\n" +
			"  + NPC_WelkScientist RoamingWaypoints=[15,0,5;15,0,6] Assailants=[] y_animator=@Scientist remote=@Scientist/Remote pAlerted=asset:FX\n" +
			"object Scientist/Remote\n  + MeshRenderer\n" +
			"object Guard pos=5,0,40 rot=0,0,0\n  + Animation\n" +
			"  + NPC_WelkGuard RoamingWaypoints=[5,0,40;5,0,41] Assailants=[] pAlerted=asset:FX pConfused=asset:FX pAttack=asset:FX\n" +
			"object Guard/Enemy\n  + Animation\n  + Animator\n" +
			"object Guard/Enemy/anger\n  + Animator\n");
		Host.Run(30);
		Assert.False(csGameManager.Alarmed);
		Assert.True(MazeController.m_Instance.isDetected);
		Host.Run(90);
		Assert.True(csGameManager.Alarmed);
		Assert.Equal(alerted + 1, csGameManager.ScientistsAlerted);
		Host.Run(60);
		Assert.True(GameObject.Find("Guard").transform.position.z < 35, "guard at " + GameObject.Find("Guard").transform.position);
	}

	// G11: a trap door opens a second after the player steps on it and melts the player, whom it draws in; the level
	// fails for the maze and the hook and is retried. The hazmat hat walks over it.
	[Fact]
	public void G11_TrapDoorOpensUnderThePlayerAndMeltsIt()
	{
		const string door = "object Door pos=5,0,5\n  + BoxCollider isTrigger=true\n  + MeshRenderer\n" +
			"  + Trap_TrapDoor AnimatedAsset=@Door AffectsPlayer=true\n";
		Play(Sounds + door);
		csGameManager.Player.ActivateHat("Hazmat");
		InputFile.Do("trigger", new[] { "Door", "Player", "enter" });
		Host.Run(100);
		Assert.False(csGameManager.Player.HasDied);

		int melted = csGameManager.KOdByOozePit;
		Play(Sounds + door);
		MazeController maze = MazeController.m_Instance;
		InputFile.Do("trigger", new[] { "Door", "Player", "enter" });
		Host.Run(50);
		Assert.False(csGameManager.Player.HasDied);
		Host.Run(25);
		Assert.True(csGameManager.Player.HasDied);
		Assert.Equal(melted + 1, csGameManager.KOdByOozePit);
		Host.Run(60);
		Assert.True(maze.isGameEnded);
		Assert.Contains(Host.Output, l => l.EndsWith("Level67 Failed"));
		Assert.Contains(Host.Output, l => l.EndsWith("Reloading Level"));
	}

	// G13: a security camera lights its blinker while the player is within 30 units in its arc and turns after it;
	// a camera-facing sprite faces the camera rig; the level's background music fades in over a second.
	[Fact]
	public void G13_SecurityCameraFacingSpriteAndMusicFollowThePlayerAndTheRig()
	{
		Play("object SecCam pos=0,3,-5\n  + SecurityCameraScript BlinkerRenderer=@SecCam/Blinker OnMat=asset:On OffMat=asset:Off\n" +
			"object SecCam/Blinker\n  + MeshRenderer\n" +
			"object Sprite pos=5,0,30\n  + KZ_Camera_Facing\n" +
			"object BgMusic_1\n  + AudioSource\n  + BgMusic\n");
		Host.Run(120);
		Renderer blinker = GameObject.Find("SecCam/Blinker").GetComponent<Renderer>();
		Assert.Equal("On", blinker.sharedMaterial.name);
		Assert.InRange(GameObject.Find("SecCam").transform.eulerAngles.y, 20f, 40f);	// toward the player at (5, 5)
		Assert.Equal(1f, GameObject.Find("BgMusic_1").GetComponent<AudioSource>().volume, 1);
		Vector3 toRig = GameObject.Find("MainCameraRoot").transform.position - GameObject.Find("Sprite").transform.position;
		Assert.True(Vector3.Angle(GameObject.Find("Sprite").transform.forward, toRig) < 1f);

		csGameManager.Player.transform.position = new Vector3(50, 1, 5);
		Host.Run(2);
		Assert.Equal("Off", blinker.sharedMaterial.name);
	}

	// G11: the butterfly spawner keeps at most its number of butterflies, one a second; a player's hand that catches
	// one counts it and frees its slot for the next.
	[Fact]
	public void G11_ButterfliesSpawnUpToTheirNumberAndAreCaught()
	{
		Play("object Flowers tag=FlowerPatch pos=20,0,20\n" +
			"object Butterfly prefab\n  + ButterflyController\n" +
			"object Butterfly/Hit\n  + SphereCollider isTrigger=true\n  + ButterflyHitTrigger Owner=@Butterfly DeathParticle=asset:Burst\n" +
			"object Spawner\n  + ButterflySpawnerScript SpawnPrefab=@Butterfly MaxButterflies=2\n" +
			"object Hand tag=PlayerHand\n  + BoxCollider\n");
		Host.Run(200);
		ButterflyController[] flies = Object.FindObjectsOfType<ButterflyController>();
		Assert.Equal(2, flies.Length);
		int caught = csGameManager.TotalButterfliesCollected;
		InputFile.Do("trigger", new[] { flies[0].name + "/Hit", "Hand", "enter" });
		Host.Run(1);
		Assert.Equal(1, csGameManager.ButterfliesCollected);
		Assert.Equal(caught + 1, csGameManager.TotalButterfliesCollected);
		Assert.Single(Object.FindObjectsOfType<ButterflyController>());
		Host.Run(70);
		Assert.Equal(2, Object.FindObjectsOfType<ButterflyController>().Length);
	}

	// G11: a prologue door slides its panel 5 units aside while someone stands in its trigger and back once they
	// leave.
	[Fact]
	public void G11_DoorOpensWhileThePlayerStandsInIt()
	{
		Play("object Door pos=10,0,5\n  + BoxCollider isTrigger=true\n  + PRO_DoorScript Target=@Door/Panel IsEnabled=true\n" +
			"object Door/Panel\n");
		Transform panel = GameObject.Find("Door/Panel").transform;
		InputFile.Do("trigger", new[] { "Door", "Player", "enter" });
		Host.Run(60);
		Assert.Equal(5f, panel.position.x, 2);
		InputFile.Do("trigger", new[] { "Door", "Player", "exit" });
		Host.Run(60);
		Assert.Equal(10f, panel.position.x, 2);
	}

	// G11: a secret item is found (its GHP flag set) by the player, not by another object entering it first; the
	// player's critter model holds it up for 3 s while the player stands still, then it is gone and the player can
	// run again.
	[Fact]
	public void G11_SecretItemIsHeldUpThenThePlayerGoesOn()
	{
		csGameManager.GHP2 = false;
		Play("object Bear pos=5,0,5\n  + BoxCollider isTrigger=true\n  + SecretItemScript ID=2\nobject Rock pos=5,0,6\n  + BoxCollider\n");
		InputFile.Do("trigger", new[] { "Bear", "Rock", "enter" });
		Assert.False(csGameManager.GHP2);
		InputFile.Do("trigger", new[] { "Bear", "Player", "enter" });
		Host.Run(5);
		Assert.True(csGameManager.GHP2);
		Assert.Equal(0f, csGameManager.Player.Speed);
		Host.Run(190);
		Assert.Null(GameObject.Find("Bear"));
		Assert.Equal(16f, csGameManager.Player.Speed);
	}

	// G11: a spawner within reach of the player sends out one guard a second, two at most, each patrolling from
	// where it appeared.
	[Fact]
	public void G11_SpawnerSendsOutTwoGuards()
	{
		Play(Sounds + "object Spawner pos=5,0,55\n  + Spawner SpawnPrefab=@Guard\n" +
			"object Guard prefab\n  + Animation\n" +
			"  + NPC_WelkGuard RoamingWaypoints=[] Assailants=[] pAlerted=asset:FX pConfused=asset:FX pAttack=asset:FX\n" +
			"object Guard/Enemy\n  + Animation\n  + Animator\n" +
			"object Guard/Enemy/anger\n  + Animator\n");
		Host.Run(250);
		NPC_WelkGuard[] guards = Object.FindObjectsOfType<NPC_WelkGuard>();
		Assert.Equal(2, guards.Length);
		Assert.All(guards, g => Assert.Equal(new Vector3(5, 0, 55), g.RoamingWaypoints[0]));
		Assert.False(csGameManager.Player.HasDied);
		foreach (NPC_WelkGuard g in guards) Object.Destroy(g.gameObject);	// gone guards make room for new ones
		Host.Run(130);
		Assert.Equal(2, Object.FindObjectsOfType<NPC_WelkGuard>().Length);
	}

	// G10: the other enemies. A guardamaton patrolling away from the player turns back at its far waypoint, sees the
	// player, runs up and splatters it (the level fails); a TCB3 turning on the spot fires a laser blast once its 30°
	// scanner sweeps over the player and catches it; the maze's welk guard sees, chases and catches the player.
	[Fact]
	public void G10_GuardamatonTcb3AndMazeGuardEachCatchThePlayerTheirWay()
	{
		int splattered = csGameManager.KOdByGuardamaton;
		Play(Sounds + "object Bot pos=10,0,5 rot=0,90,0\n  + Animation\n" +
			"  + NPC_Guardamaton RoamingWaypoints=[20,0,5;10,0,5] Assailants=[] pAlerted=asset:FX pConfused=asset:FX pAttack=asset:FX pDeath=asset:FX\n" +
			"object Splat pos=0,-50,0\n  + Animation defaultClip=squash\n  + CritterSplatScript\n");
		csGameManager.Player.CritterSplatPrefab = GameObject.Find("Splat");	// the splat the player prefab holds
		Host.Run(60);
		Assert.True(GameObject.Find("Bot").transform.position.x > 12, "guardamaton at " + GameObject.Find("Bot").transform.position);
		Assert.False(csGameManager.Player.HasDied);
		Host.Run(120);
		Assert.True(csGameManager.Player.HasDied);
		Assert.True(csGameManager.KOdByGuardamaton > splattered);
		Assert.Equal("squash", csGameManager.Player.GetComponentInChildren<CritterSplatScript>().GetComponent<Animation>().playing);
		Host.Run(80);
		Assert.Contains(Host.Output, l => l.EndsWith("Level67 Failed"));

		int lasered = csGameManager.KOdByTCB;
		Play(Sounds + "object Tcb pos=12,0,5 rot=0,200,0\n" +
			"  + NPC_TCB3 RoamingWaypoints=[12,0,5] Assailants=[] pAlerted=asset:FX LaserBlastPrefab=@Blast ScannerRenderer=@Tcb/Scanner\n" +
			"object Tcb/Scanner\n  + MeshRenderer\n" +
			"object Blast prefab\n  + LaserBlast CachedTransform=@Blast BlastPrefab=asset:FX Speed=10\n");
		Host.Run(10);
		Assert.Equal(lasered, csGameManager.KOdByTCB);
		Host.Run(35);
		Assert.Contains(Host.Output, l => l.EndsWith("Level67 Failed"));	// caught: the level fails at once
		Assert.Equal(lasered + 1, csGameManager.KOdByTCB);
		Assert.NotNull(Object.FindObjectOfType<LaserBlast>());
		Assert.False(GameObject.Find("Tcb/Scanner").GetComponent<MeshRenderer>().enabled);

		int caught = csGameManager.KOdByWelkGuard;
		Play(Sounds + "object Guard pos=18,0,5 rot=0,-90,0\n  + Animation\n" +
			"  + mjNPC_WelkGuard RoamingWaypoints=[18,0,5;18,0,25] Assailants=[] pAlerted=asset:FX pConfused=asset:FX pAttack=asset:FX\n");
		Host.Run(30);
		Assert.Equal(caught, csGameManager.KOdByWelkGuard);	// seen, running up
		Host.Run(70);
		Assert.Contains(Host.Output, l => l.EndsWith("Level67 Failed"));
		Assert.Equal(caught + 1, csGameManager.KOdByWelkGuard);
		Assert.True(GameObject.Find("Guard").transform.position.x < 12, "guard at " + GameObject.Find("Guard").transform.position);
	}

	// G11: a laser grid on from the start hands over to the grid it conducts to after its time; the player who stepped
	// into that grid while it was off is sliced once it comes on. An escaping critter runs to the finish point and is
	// gone; one that steps into a live grid is sliced. The FX helpers spin, scale, home in and clear themselves away.
	[Fact]
	public void G11_LaserGridChainEscapingCrittersAndFxHelpers()
	{
		int sliced = csGameManager.KOdByLaserGrid;
		int trapped = csGameManager.KOdEnemiesWithTraps;
		const string grid = "  + BoxCollider isTrigger=true\n  + Trap_LaserGrid AffectsPlayer=true AffectsEnemies=true Duration=3 ";
		const string critter = "  + BoxCollider\n  + NPC_EscapingCritter CachedModel=@{0}/Model CachedCritterRenderer=@{0}/Model SlicedCritterPrefab=@Bits Assailants=[] RoamingWaypoints=[]\n" +
			"object {0}/Model\n  + Animation\n  + MeshRenderer\n";
		Play("object GridA pos=30,0,-10\n" + grid + "lasers=@GridA/Lasers ActivateOnStart=true Conductors=[@GridB]\n" +
			"object GridA/Lasers\n  + MeshRenderer\n" +
			"object GridB pos=5,0,5\n" + grid + "lasers=@GridB/Lasers Conductors=[]\n" +
			"object GridB/Lasers\n  + MeshRenderer\n" +
			"object Exit tag=FinishPoint pos=40,0,-30\n" +
			"object Runner pos=40,0,-10\n" + string.Format(critter, "Runner") +
			"object Stray pos=30,0,-10\n" + string.Format(critter, "Stray") +
			"object Bits prefab\n  + DestroyAfterDelay Delay=0.5\nobject Bits/Piece\n" +
			"object Spin\n  + Spinner Spin=0,90,0\n" +
			"object Grow\n  + Scaler StartScale=1,1,1 EndScale=3,3,3 Duration=2\n" +
			"object Prints\n  + AutodestroyParent\nobject Prints/Print\n  + StealthFootprint\n" +
			"object Shot\n  + MoveToTarget CachedTransform=@Shot Target=@Exit Speed=100\n");
		Host.Run(5);
		Assert.True(GameObject.Find("GridA/Lasers").GetComponent<MeshRenderer>().enabled);
		Assert.False(GameObject.Find("GridB/Lasers").GetComponent<MeshRenderer>().enabled);
		InputFile.Do("trigger", new[] { "GridB", "Player", "enter" });
		InputFile.Do("trigger", new[] { "GridA", "Stray", "enter" });
		Host.Run(1);
		Assert.Equal(trapped + 1, csGameManager.KOdEnemiesWithTraps);
		Assert.False(GameObject.Find("Stray/Model").GetComponent<MeshRenderer>().enabled);
		Assert.NotNull(GameObject.Find("Stray/Bits(Clone)/Piece"));
		float yaw = GameObject.Find("Spin").transform.eulerAngles.y;
		Host.Run(60);
		Assert.InRange(GameObject.Find("Spin").transform.eulerAngles.y - yaw, 89f, 91f);	// 90° a second
		Assert.InRange(GameObject.Find("Grow").transform.localScale.x, 2f, 2.3f);	// half way after a second or so
		Assert.Null(GameObject.Find("Prints"));
		Assert.Null(GameObject.Find("Shot"));
		Assert.True(GameObject.Find("Runner").transform.position.z < -15, "critter at " + GameObject.Find("Runner").transform.position);
		Assert.Null(GameObject.Find("Stray/Bits(Clone)"));	// the bits go after half a second, the critter after two
		Host.Run(100);
		Assert.Null(GameObject.Find("Stray"));
		Assert.Null(GameObject.Find("Runner"));
		Assert.False(csGameManager.Player.HasDied);
		Host.Run(30);
		Assert.False(GameObject.Find("GridA/Lasers").GetComponent<MeshRenderer>().enabled);
		Assert.True(GameObject.Find("GridB/Lasers").GetComponent<MeshRenderer>().enabled);
		Assert.True(csGameManager.Player.HasDied);
		Assert.Equal(sliced + 1, csGameManager.KOdByLaserGrid);
	}

	// G13: a mouse-look rig turns with the mouse axes, its yaw held at 60° and its pitch raised by Mouse Y; the level's
	// sound bank plays the sound of each pickup taken: the gem for a taco, the vanishing for a ghost (whose mode lays
	// fading stealth prints), the rampage for a red crystal.
	[Fact]
	public void G13_MouseLookTurnsWithTheMouseAndTheSoundBankPlaysEachPickup()
	{
		string bank = string.Concat(new[] { "Gem", "Ghost", "Hulk" }.Select(n => "object Bank/" + n + "\n  + AudioSource clip=asset:" + n + " loop=true\n"));
		Play("object Sounds\n  + AudioManager gem=@Bank/Gem invisible=@Bank/Ghost hulk=@Bank/Hulk\n" + bank +
			"object Look pos=0,2,0\n  + MouseLook\n" +
			"object Taco pos=8,0,5\n  + BoxCollider isTrigger=true\n  + Pickup_Taco poof=asset:Poof\n" +
			"object Ghost pos=9,0,5\n  + BoxCollider isTrigger=true\n  + Pickup_Ghost\n" +
			"object Crystal pos=10,0,5\n  + BoxCollider isTrigger=true\n  + Pickup_RedCrystal\n");
		InputFile.Do("axis", new[] { "Mouse X", "1" });
		InputFile.Do("axis", new[] { "Mouse Y", "1" });
		Host.Run(2);
		InputFile.Do("axis", new[] { "Mouse Y", "0" });
		Host.Run(10);
		InputFile.Do("axis", new[] { "Mouse X", "0" });
		Host.Run(2);
		Vector3 look = GameObject.Find("Look").transform.localEulerAngles;
		Assert.Equal(60f, look.y, 1);
		Assert.Equal(330f, look.x, 1);	// 30° up

		System.Func<string, bool> playing = n => GameObject.Find("Bank/" + n).GetComponent<AudioSource>().isPlaying;
		Assert.False(playing("Gem") || playing("Ghost") || playing("Hulk"));
		InputFile.Do("trigger", new[] { "Taco", "Player", "enter" });
		Host.Run(2);
		Assert.True(playing("Gem"));
		Assert.False(playing("Ghost") || playing("Hulk"));
		InputFile.Do("trigger", new[] { "Ghost", "Player", "enter" });
		Host.Run(2);
		Assert.True(playing("Ghost"));
		Assert.False(playing("Hulk"));
		Host.Run(30);
		Assert.True(csGameManager.Player.StealthMode);
		Assert.InRange(Object.FindObjectsOfType<StealthFootprint>().Length, 3, 6);	// a print every 0.1 s, each lasting 0.5 s
		Assert.DoesNotContain(Host.Output, l => l.Contains("Exception:") && (l.Contains("(in CEPlayer.Ghost") || l.Contains("(in StealthFootprint")));
		InputFile.Do("trigger", new[] { "Crystal", "Player", "enter" });
		Host.Run(2);
		Assert.True(playing("Hulk"));
	}
}
