// The VR menu, rig and maze mode (jobs G14-G16) through the project's own code, the HVR controller and the
// Wave events fed through their stand-ins as the input file's `hvr ...` / `wvr ...` lines.
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class VrTests
{
	static void Start()
	{
		Host.Reset();
		Host.Echo = false;
		Host.LoadAssemblies();
		Host.ResourceDirs.Add(Repo.File("002_braribexADUnity/Resources"));
		csGameSettings.m_ControllerConnected = false;
		InputFile.Do("hvr", new[] { "status", "Disconnected" });
	}

	// events for the next frame
	static void Next(string events)
	{
		StringBuilder text = new StringBuilder();
		foreach (string e in events.Split('|')) text.Append(Time.frameCount + 1).Append(' ').Append(e.Trim()).Append('\n');
		InputFile.LoadText(text.ToString());
	}

	// The VR main menu: the HVR controller rig (HVRControllerTrace poses the controller, whose forward is the menu's
	// ray), csInputManager, the localisation manager, maze levels 1-3 in front of, right of and left of the
	// controller (2 and 3 behind star locks), the arrow buttons above (next page) and
	// up-left (last page), the tip board below, the crystal behind, the shop board down in front.
	static string MenuScene(int locked2Stars, int locked3Stars)
	{
		StringBuilder s = new StringBuilder();
		s.Append("object Localization\n  + csLocalizationManager\n");
		s.Append("object Input\n  + csInputManager m_ConnectedTip=@Tip m_Controller=@Rig\nobject Tip\n");
		s.Append("object Rig/HvrRightController\n  + LineRenderer\n  + HVRControllerTrace m_lineRenderer=@Rig/HvrRightController " +
			"m_anchorTransform=@Rig/Anchor m_LightHomeButton=@Rig/Home m_LightBackButton=@Rig/Back m_LightTouchPad=@Rig/Pad " +
			"m_TriggerButton=@Rig/Trigger m_Controller=@Rig/HvrRightController/Controller m_EventCamera=@Rig/EventCamera\n");
		foreach (string o in new[] { "Anchor", "Home", "Back", "Pad", "Trigger", "EventCamera", "HvrRightController/Controller" }) s.Append("object Rig/" + o + "\n");
		s.Append("object Menu\n  + AudioSource\n  + MainMenuManager m_ControllerT=@Rig/HvrRightController/Controller Arrow1=@Menu/Arrow1 Arrow2=@Menu/Arrow2 " +
			"levelsIcon=@Menu/LevelsIcon shopIcon=@Menu/ShopIcon shop=@Menu/Shop levels=@Menu/Root/Levels levelAnimator=@Menu/Root/Levels " +
			"page_1=@Menu/Root/Levels/page_1 page_2=@Menu/Root/Levels/page_2 tapAnim=@Menu/TapAnim swipeAnim=@Menu/SwipeAnim " +
			"animBoard=@Menu/AnimBoard tipBoard=@Menu/tipBoard colorLogo=@Menu/ColorLogo logoText=@Menu/LogoText loadingPage=@Menu/LoadingPage " +
			"swipeTutorial=@Menu/SwipeTutorial tapTutorial=@Menu/TapTutorial tutorialText=@Menu/TutorialText crystal=@Menu/Crystal root=@Menu/Root " +
			"loading=@Menu/Loading logo=@Menu/Logo BGM=@Menu starNumText=@Menu/Stars " +
			"lockManager_1=@Menu/Root/Levels/Lock2 lockManager_2=@Menu/Root/Levels/Lock3 lockManager_3=@Menu/Root/Levels/Lock3\n");
		s.Append("object Menu/Arrow1 tag=button pos=-6.57,6.57,0.5\n  + BoxCollider size=2,2,2\n" +
			"object Menu/Arrow2 tag=button pos=0.5,9.5,0.5\n  + BoxCollider size=2,2,2\n");
		s.Append("object Menu/tipBoard tag=button pos=0.5,-10.5,0.5\n  + BoxCollider size=2,2,2\n  + Animator\n");
		s.Append("object Menu/Crystal tag=button pos=0.5,-0.5,-9.5\n  + BoxCollider size=2,2,2\n");
		s.Append("object Menu/shopBoard tag=button pos=0.5,-6.57,6.57\n  + BoxCollider size=2,2,2\n");
		foreach (string o in new[] { "LevelsIcon", "ShopIcon", "Shop", "TapAnim", "SwipeAnim", "AnimBoard", "LoadingPage", "SwipeTutorial", "TapTutorial" }) s.Append("object Menu/" + o + "\n");
		s.Append("object Menu/ColorLogo\n  + SpriteRenderer\nobject Menu/Loading\n  + SpriteRenderer\nobject Menu/Logo\n  + SpriteRenderer\n");
		s.Append("object Menu/LogoText\n  + UnityEngine.UI.Text\nobject Menu/Stars\n  + UnityEngine.UI.Text\nobject Menu/TutorialText\n  + TextMesh\n");
		s.Append("object Menu/Root/Levels\n  + Animator\nobject Menu/Root/Levels/page_1\nobject Menu/Root/Levels/page_2\n");
		string[] pos = { "0.5,-0.5,10", "10.5,-0.5,0.5", "-9.5,-0.5,0.5" };
		for (int level = 1; level <= 3; level++)
		{
			string l = "Menu/Root/Levels/L" + level;
			s.Append("object " + l + " pos=" + pos[level - 1] + "\n  + BoxCollider size=2,2,2\n  + MazeLevel level=" + level + "\n");
			foreach (string c in new[] { "locked_cube", "cube", "star_1", "star_2", "star_3" }) s.Append("object " + l + "/" + c + "\n");
		}
		for (int level = 2; level <= 3; level++)
		{
			string l = "Menu/Root/Levels/Lock" + level;
			s.Append("object " + l + "\n  + LockManager level=" + level + " requestedStars=" + (level == 2 ? locked2Stars : locked3Stars) +
				" mazeLevel=@Menu/Root/Levels/L" + level + " unit=[");
			for (int i = 0; i < 10; i++) s.Append((i > 0 ? ";" : "") + "@" + l + "/U" + i);
			s.Append("] ten=[");
			for (int i = 0; i < 5; i++) s.Append((i > 0 ? ";" : "") + "@" + l + "/T" + i);
			s.Append("]\n");
			for (int i = 0; i < 10; i++) s.Append("object " + l + "/U" + i + "\n");
			for (int i = 0; i < 5; i++) s.Append("object " + l + "/T" + i + "\n");
		}
		return s.ToString();
	}

	// G14: the stars won (5) open level 2 (needs just 5) and keep level 3 (needs 9) locked, showing the stars won.
	// The controller ray on the locked level and a touchpad tap do nothing; on the open level they store it as
	// selectedLevel, fade out and load the "Loading" scene.
	[Fact]
	public void G14_ControllerRaySelectsAnOpenMazeLevelAndLoadsLoading()
	{
		Start();
		PlayerPrefs.SetInt("LevelStar_1", 3);
		PlayerPrefs.SetInt("LevelStar_4", 2);
		Host.LoadSceneText("MainMenu", MenuScene(5, 9));
		Next("hvr status Connected");
		Host.Run(10);

		Assert.True(csGameSettings.m_ControllerConnected);
		Assert.Equal("5", GameObject.Find("Stars").GetComponent<UnityEngine.UI.Text>().text);
		Assert.Equal(1, PlayerPrefs.GetInt("LevelLockedStatus_2"));
		Assert.Equal("button", Host.FindPath("Menu/Root/Levels/L2").tag);
		Assert.NotEqual("button", Host.FindPath("Menu/Root/Levels/L3").tag);
		Assert.True(Host.FindPath("Menu/Root/Levels/Lock3/U5").activeSelf);

		Next("hvr posture 0,-90,0 | hvr button Touchpad_Touch down");
		Host.Run(60);
		Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
		Assert.False(PlayerPrefs.HasKey("selectedLevel"));

		Next("hvr posture 0,90,0 | hvr button Touchpad_Touch down");
		Host.Run(2);
		Assert.Equal(2, PlayerPrefs.GetInt("selectedLevel"));
		Host.Run(60);
		Assert.Equal("Loading", SceneManager.GetActiveScene().name);
	}

	// G14/G15: touchpad swipes and the ray on the shown arrow button turn the level pages and switch the arrows; the shop
	// board opens the shop in place of the levels, and again the levels; the crystal lifts the menu and shows the swipe
	// tip in the localised text of Texts/Local_chi. The tip board opens its animation; the first back closes it, the
	// next back quits.
	[Fact]
	public void G14_SwipesArrowsCrystalTipBoardAndBack()
	{
		Start();
		Host.LoadSceneText("MainMenu", MenuScene(4, 9));
		Next("hvr status Connected");
		Host.Run(10);
		GameObject arrow1 = Host.FindPath("Menu/Arrow1", false), arrow2 = Host.FindPath("Menu/Arrow2", false);
		Animator pages = Host.FindPath("Menu/Root/Levels").GetComponent<Animator>();

		Next("hvr swipe right");
		Host.Run(2);
		Assert.True(pages.GetCurrentAnimatorStateInfo(0).IsName("Level2In"));
		Assert.True(arrow1.activeSelf);
		Assert.False(arrow2.activeSelf);
		Next("hvr posture -45,-90,0 | hvr button Touchpad_Touch down");
		Host.Run(2);
		Assert.True(pages.GetCurrentAnimatorStateInfo(0).IsName("Level1In"));
		Assert.False(arrow1.activeSelf);
		Assert.True(arrow2.activeSelf);
		Next("hvr posture -90,0,0 | hvr button Touchpad_Touch down");
		Host.Run(2);
		Assert.True(pages.GetCurrentAnimatorStateInfo(0).IsName("Level2In"));
		Assert.True(arrow1.activeSelf);
		Next("hvr swipe left");
		Host.Run(2);
		Assert.True(pages.GetCurrentAnimatorStateInfo(0).IsName("Level1In"));
		Assert.False(arrow1.activeSelf);

		Next("hvr posture 45,0,0 | hvr button Touchpad_Touch down");
		Host.Run(2);
		Assert.True(Host.FindPath("Menu/Shop", false).activeSelf);
		Assert.False(Host.FindPath("Menu/Root/Levels", false).activeSelf);
		Next("hvr posture 45,0,0 | hvr button Touchpad_Touch down");
		Host.Run(2);
		Assert.False(Host.FindPath("Menu/Shop", false).activeSelf);
		Assert.True(Host.FindPath("Menu/Root/Levels").activeSelf);

		float rootY = Host.FindPath("Menu/Root").transform.position.y;
		Next("hvr posture 0,180,0 | hvr button Touchpad_Touch down");
		Host.Run(120);
		Assert.Equal("左右滑动触摸板，翻页选择关卡", Host.FindPath("Menu/TutorialText").GetComponent<TextMesh>().text);
		Assert.True(Host.FindPath("Menu/Root").transform.position.y > rootY + 2f);
		Assert.True(Host.FindPath("Menu/SwipeTutorial").activeSelf);
		Assert.Equal("info", Host.FindPath("Menu/Crystal").tag);

		Next("hvr posture 90,0,0 | hvr button Touchpad_Touch down");
		Host.Run(60);
		Assert.True(Host.FindPath("Menu/TapAnim").activeSelf);
		Next("hvr button Trigger_Touching up");
		Host.Run(2);
		Assert.False(Host.FindPath("Menu/TapAnim").activeSelf);
		Assert.False(Host.QuitRequested);
		Next("hvr button Trigger_Touching up");
		Host.Run(2);
		Assert.True(Host.QuitRequested);
	}

	// G15: with no manager in the scene, a csTextMesh makes one, which loads Texts/Local_chi; the texts after it
	// show the string of their id (an unknown id shows nothing), and the sprite, tip and title pick Chinese.
	[Fact]
	public void G15_TextsShowTheirLocalisedStrings()
	{
		Start();
		Host.LoadSceneText("Tips",
			"object Tip3D\n  + TextMesh\n  + csTextMesh id=\"000023\"\n" +
			"object TipUI\n  + UnityEngine.UI.Text text=\"-\"\n  + csText id=\"000023\"\n" +
			"object Unknown\n  + UnityEngine.UI.Text text=\"-\"\n  + csText id=\"999990\"\n" +
			"object Flag\n  + SpriteRenderer\n  + csLocallizationSprite sp=[asset:flag_jap;asset:flag_zh]\n" +
			"object Connect\n  + SpriteRenderer\n  + csConnectedTip m_SpriteRenderer=@Connect m_ZHSprite=asset:tip_zh m_JAPSprite=asset:tip_jap\n" +
			"object Title\n  + csTipTitle m_ZHLogo=@Title/ZH m_JAPLogo=@Title/JAP\nobject Title/ZH inactive\nobject Title/JAP\n");
		Host.Run(2);

		const string swipeTip = "左右滑动触摸板，翻页选择关卡";
		Assert.Equal(swipeTip, Host.FindPath("Tip3D").GetComponent<TextMesh>().text);
		Assert.Equal(swipeTip, Host.FindPath("TipUI").GetComponent<UnityEngine.UI.Text>().text);
		Assert.Equal("", Host.FindPath("Unknown").GetComponent<UnityEngine.UI.Text>().text);
		Assert.Equal("flag_zh", Host.FindPath("Flag").GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal("tip_zh", Host.FindPath("Connect").GetComponent<SpriteRenderer>().sprite.name);
		Assert.True(Host.FindPath("Title/ZH").activeSelf);
		Assert.False(Host.FindPath("Title/JAP").activeSelf);
	}

	// G14: the rig helpers. A Wave device-connected event shows HandleManager's hide object while the device is
	// off; the hand casts the ray. The F key hides and shows the fps text. The device manager turns VR on and
	// survives a scene load; the UI canvas draws on top; eye cameras take the skybox and the MainCamera tag;
	// ControllerStyle hides the Vive parts.
	[Fact]
	public void G14_RigHelpersAndDeviceEvents()
	{
		Start();
		UnityEngine.VR.VRSettings.enabled = false;
		Host.LoadSceneText("Rig",
			"object Hand\n  + HandleManager handTrans=@Hand eyeTrans=@Eye Gaze=@Gaze Laser=@Laser hide=@Hide\n" +
			"object Eye\nobject Gaze\nobject Hide\nobject Laser\n  + MeshRenderer\n" +
			"object Fps\n  + UnityEngine.UI.Text\n  + braribexADUnity.VRStandardAssets.Utils.VRFPSCounter\n" +
			"object VR\n  + braribexADUnity.VRStandardAssets.Utils.VRDeviceManager\n" +
			"object UI\n  + Canvas enabled=false\n  + braribexADUnity.VRStandardAssets.Utils.VRCameraUI m_Canvas=@UI\n" +
			"object Head\n  + csCameraManager CameraBackGound=0.2,0.3,0.4,1\n" +
			"object \"Head/Left Camera\"\n  + Camera\nobject \"Head/Right Camera\"\n  + Camera\n" +
			"object Controller\n  + ControllerStyle\nobject Controller/ModelVive\nobject Controller/ModelHvr\n");
		Host.Run(2);
		HandleManager hand = HandleManager.Instance;

		Next("wvr DEVICE_CONNECTED right false");
		Host.Run(1);
		Assert.True(Host.FindPath("Hide").activeSelf);
		Next("wvr DEVICE_CONNECTED right true");
		Host.Run(1);
		Assert.False(Host.FindPath("Hide").activeSelf);
		Assert.Same(Host.FindPath("Hand").transform, hand.rayTrans);
		Assert.False(Host.FindPath("Gaze").activeSelf);
		Assert.Equal(Color.red, Host.FindPath("Laser").GetComponent<MeshRenderer>().material.GetColor("_EmissionColor"));

		UnityEngine.UI.Text fps = Host.FindPath("Fps").GetComponent<UnityEngine.UI.Text>();
		Assert.EndsWith(" fps", fps.text);
		Next("key F down");
		Host.Run(1);
		Assert.False(fps.enabled);
		Next("key F up");
		Host.Run(1);
		Next("key F down");
		Host.Run(1);
		Assert.True(fps.enabled);

		Assert.True(UnityEngine.VR.VRSettings.enabled);
		Canvas canvas = Host.FindPath("UI").GetComponent<Canvas>();
		Assert.True(canvas.enabled);
		Assert.Equal(32767, canvas.sortingOrder);
		Camera right = Host.FindPath("Head/Right Camera").GetComponent<Camera>();
		Assert.Equal("MainCamera", right.tag);
		Assert.Equal(CameraClearFlags.Skybox, right.clearFlags);
		Assert.Equal(new Color(0.2f, 0.3f, 0.4f, 1f), right.backgroundColor);
		Assert.Same(right.transform, csCameraManager.instance.Camera);
		Assert.False(Host.FindPath("Controller/ModelVive").activeSelf);
		Assert.True(Host.FindPath("Controller/ModelHvr").activeSelf);

		Host.LoadSceneText("Next", "object Other\n");
		Host.Run(2);
		Assert.NotNull(Host.FindPath("VR"));
		Assert.Null(Host.FindPath("Hand"));
	}

	// G14: the gaze buttons of the ad loading screen (example/Loading.scene with the GearVR skip and start
	// controllers on VRInteractiveItems). The gaze over and out of the skip button light and unlight its face (a
	// child image that only the item's over and out events reach); a click before the skip time does nothing,
	// after it the ad stops; once the game is loaded a click on start activates it.
	[Fact]
	public void G14_GazeClicksSkipTheAdAndStartTheGame()
	{
		Start();
		System.Environment.SetEnvironmentVariable("AD_INVENTORY", Repo.File("example/ads.json"));
		Host.ScenesDir = Repo.File("example");
		string scene = System.IO.File.ReadAllText(Repo.File("example/Loading.scene"))
			.Replace("  + UnityEngine.UI.Button onClick=[@GameLoading/StartButton:braribexADUnity.StartGameController.OnStartGame]\n  + braribexADUnity.StartGameController",
				"  + UnityEngine.UI.Button\n  + VRInteractiveItem\n  + braribexADUnity.StartGameController_GearVR")
			.Replace("  + UnityEngine.UI.Button onClick=[@VideoScreen/SkipButton:braribexADUnity.SkipADController.OnSkipAD]\n  + braribexADUnity.SkipADController",
				"  + UnityEngine.UI.Button\n  + VRInteractiveItem\n  + braribexADUnity.SkipADController_GearVR imageUpdater=@VideoScreen/SkipButton/Face\n" +
				"object VideoScreen/SkipButton/Face\n  + UnityEngine.UI.Image\n" +
				"  + weltaRex.ButtonImageUpdater normal=asset:skip_normal click=asset:skip_click hover=asset:skip_hover");
		Host.LoadSceneText("Loading", scene);
		weltaRex.VideoTexture video = Host.FindPath("VideoScreen/VideoQuad").GetComponent<weltaRex.VideoTexture>();
		weltaRex.VideoScreenCanvas screen = Host.FindPath("VideoScreen").GetComponent<weltaRex.VideoScreenCanvas>();
		UnityEngine.UI.Image skipImage = Host.FindPath("VideoScreen/SkipButton/Face").GetComponent<UnityEngine.UI.Image>();
		int n = 0;
		while (!video.IsVideoStart() && n++ < 120) Host.Frame();

		InputFile.Do("gaze", new[] { "VideoScreen/SkipButton", "over" });
		Assert.Equal("skip_hover", skipImage.sprite.name);
		InputFile.Do("click", new[] { "VideoScreen/SkipButton" });
		Host.Run(30);
		Assert.Equal(1f, screen.canvas.alpha);
		InputFile.Do("gaze", new[] { "VideoScreen/SkipButton", "out" });
		Assert.Equal("skip_normal", skipImage.sprite.name);

		Host.Run(120);
		InputFile.Do("click", new[] { "VideoScreen/SkipButton" });
		Host.Run(30);
		Assert.Equal(0f, screen.canvas.alpha);
		Assert.Equal("Loading", SceneManager.GetActiveScene().name);

		weltaRex.GameLoadingCanvas gameLoading = Host.FindPath("GameLoading").GetComponent<weltaRex.GameLoadingCanvas>();
		n = 0;
		while (!gameLoading.startButton.enabled && n++ < 300) Host.Frame();
		InputFile.Do("click", new[] { "GameLoading/StartButton" });
		Host.Run(3);
		Assert.Equal("Boot", SceneManager.GetActiveScene().name);
	}

	// A maze level as LoadingScene opens it (selectedLevel 2): the level script with Level11's hooks and the maze
	// controller holding six missions (finish, use no prop, get a gem, finish within 1 s, kill an enemy, rescue a
	// buddy), the player, a ghost prop, the finish pad, a fire pit and a label over the player (TextMove).
	const string MazeLevel =
		"object \"Main Camera\" tag=MainCamera pos=0,20,-10\n  + Camera\nobject MainCameraRoot\n" +
		"object Level\n  + LevelScript mainCamTrans=@\"Main Camera\" mainCamRootTrans=@MainCameraRoot\n  + Level11\n" +
		"  + MazeController missions=[1;7;2;3;5;6] targets=[0;0;1;1;1;1] pick_1=@Picks/P1 pick_2=@Picks/P2 pick_3=@Picks/P3\n" +
		"object Picks/P1\nobject Picks/P2\nobject Picks/P3\nobject Start tag=StartPoint pos=3,0,4\n" +
		"object Ground layer=11 pos=0,-0.5,0\n  + BoxCollider size=200,1,200\n" +
		"object Player layer=9\n  + BoxCollider\n  + CEPlayer players=[@Player/P0;@Player/P1] crystalMats=[@Player/P0;@Player/P1] " +
		"materials=[@Player/P0;@Player/P1] pifengMat=@Player/Pifeng Assailants=[] RoamingWaypoints=[]\n" +
		"object Player/NormalMan/body\n  + SkinnedMeshRenderer\nobject Player/head_warrior1\n  + SkinnedMeshRenderer\n" +
		"object Player/Pifeng\n  + MeshRenderer\nobject Player/P0\n  + SkinnedMeshRenderer\n  + Animator\n  + Animation\n" +
		"object Player/P1\n  + SkinnedMeshRenderer\n  + Animator\n  + Animation\n" +
		"object Ghost\n  + BoxCollider\n  + Pickup_Ghost\nobject Pad\n  + BoxCollider\n  + FinishPadTrigger\n" +
		"object Fire\n  + BoxCollider\n  + Trap_Firepit IsActive=true AffectsPlayer=true ActivationDelay=1000 fire=@Fire\n  + ParticleEmitter\n" +
		"object Audio\n  + AudioSource\n  + AudioManager invisible=@Audio\n" +
		"object Label\n  + TextMesh\n  + TextMove targetTransform=@Player\n";

	// the VR menu's level 2 as a user opens it: the menu loads "Loading", whose LoadingScene loads the level by its
	// build index (selectedLevel + 1: Level3); no xm chapter is selected (the maze mode)
	static void StartMaze()
	{
		Start();
		csGameManager.Initialized = false;
		csGameManager.CurrentMenu = "NONE";
		csGameManager.ControlScheme = csGameManager.ControlSchemes.JoystickLoose;
		xmGameData.selectChapterNum = 0;
		Host.LoadScene(Repo.File("example/BootNoDRM.scene"));	// the game's boot makes the csGameManager
		Host.Run(3);
		PlayerPrefs.SetInt("LevelStar_1", 3);
		string dir = Path.Combine(Path.GetTempPath(), "maze-tests");
		Directory.CreateDirectory(dir);
		File.WriteAllText(Path.Combine(dir, "build.txt"), "MainMenu\nLoading\nLevel2\nLevel3\n");
		File.WriteAllText(Path.Combine(dir, "MainMenu.scene"), MenuScene(3, 9));
		File.WriteAllText(Path.Combine(dir, "Loading.scene"), "object Loader\n  + LoadingScene\n");
		File.WriteAllText(Path.Combine(dir, "Level3.scene"), MazeLevel);
		Host.ScenesDir = dir;
		Application.LoadLevel("MainMenu");
		Host.Run(2);
		Next("hvr status Connected");
		Host.Run(70);
		Next("hvr posture 0,90,0 | hvr button Touchpad_Touch down");
		Host.Run(65);
		Assert.Equal("Level3", SceneManager.GetActiveScene().name);
		Host.Run(30);
	}

	// G16: the label floats over the player facing the camera. Reaching the finish with the timer past 1 s and no
	// gem, kill or rescue loses those four missions and completes the level with the two held (finish, no prop):
	// two stars for level 2, kept for the menu, which the level goes back to. A replay where a prop also loses the
	// no-prop mission earns one star and keeps the two saved.
	[Fact]
	public void G16_MazeCompletedWithAMissionLostKeepsTheStarsOfTheOthers()
	{
		StartMaze();
		MazeController maze = MazeController.m_Instance;
		Transform label = Host.FindPath("Label").transform;
		Assert.Equal(new Vector3(3, 13, 4), label.position);
		Assert.True(Vector3.Angle(label.forward, new Vector3(0, 20, -10) - label.position) < 0.1f);

		Host.Run(40);
		Next("trigger Pad Player enter");
		Host.Run(12);
		Assert.True(maze.isGameEnded);
		Assert.True(maze.timer > 1f);
		Assert.Equal(2, PlayerPrefs.GetInt("LevelStar_2"));
		Assert.Contains(Host.Output, l => l.EndsWith("Level11 Completed"));
		// back in the VR menu, which takes the level kept in lastLevel as a return (the crystal shows the info) and
		// counts the new stars
		Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
		Assert.Equal("info", Host.FindPath("Menu/Crystal").tag);
		Assert.Equal("5", GameObject.Find("Stars").GetComponent<UnityEngine.UI.Text>().text);
		Assert.DoesNotContain(Host.Output, l => l.Contains("Exception"));

		Host.LoadSceneText("Level3", MazeLevel);
		Host.Run(70);
		Next("trigger Ghost Player enter");
		Host.Run(2);
		Assert.Equal(1, MazeController.m_Instance.propsGot);
		Next("trigger Pad Player enter");
		Host.Run(2);
		Assert.Contains(Host.Output, l => l.EndsWith(" s with 1 stars"));
		Assert.Equal(2, PlayerPrefs.GetInt("LevelStar_2"));
	}

	// G16: the player burnt in a fire pit fails the level: Level11's hook reports it, no star is kept.
	[Fact]
	public void G16_MazeFailedKeepsNoStar()
	{
		StartMaze();
		MazeController maze = MazeController.m_Instance;
		Host.Run(30);	// the fire pit burns 0.5 s after the start
		Next("trigger Fire Player enter");
		Host.Run(200);
		Assert.True(maze.isGameEnded);
		Assert.Contains(Host.Output, l => l.EndsWith("Level11 Failed"));
		Assert.False(PlayerPrefs.HasKey("LevelStar_2"));
		Assert.Equal(2, PlayerPrefs.GetInt("lastLevel"));
	}
}
