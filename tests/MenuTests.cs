// Jobs G5 and G6 through the game's own sprite menus: example/BootNoDRM.scene boots to StartMenu through
// csGameManager.DisplayMenu; a tap is a mouse press and release on a sprite's screen rect as the menu's own
// Redraw placed it (sprite rects count y down from the top, Input.mousePosition counts it up from the bottom).
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	// a fresh start, as a new process has it: the game's static state back to its first values
	static void Boot(string scene = null)
	{
		Host.Reset();
		Host.Echo = false;
		Host.LoadAssemblies();
		csGameManager.Initialized = false;
		csGameManager.CurrentMenu = "NONE";
		csGameManager.CurrentChapter = 0;
		SpriteCamera.LayerNames.Clear();
		SpriteCamera.RenderList.Clear();
		SpriteCollection.RemoveLayers();
		SelrolinGUIInterpolation.Initialized = false;
		Host.LoadScene(scene ?? Repo.File("example/BootNoDRM.scene"));
		AssertMenu("StartMenu", 600);
	}

	// the scenes the menus load by name: MainMenu is the boot scene again, InterLevel holds the tally controller
	static void BootWithScenes()
	{
		string dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "menutests-scenes");
		System.IO.Directory.CreateDirectory(dir);
		string boot = System.IO.File.ReadAllText(Repo.File("example/BootNoDRM.scene"));
		System.IO.File.WriteAllText(System.IO.Path.Combine(dir, "BootNoDRM.scene"), boot);
		System.IO.File.WriteAllText(System.IO.Path.Combine(dir, "MainMenu.scene"), boot);
		System.IO.File.WriteAllText(System.IO.Path.Combine(dir, "InterLevel.scene"),
			"object InterLevel\n  + AudioSource\n  + InterLevelController ChallengeComplete=asset:a LevelComplete=asset:b NewItem=asset:c sRetry=asset:d sNext=asset:e sMain=asset:f\n");
		System.IO.File.WriteAllText(System.IO.Path.Combine(dir, "Transition.scene"),
			"object Transition\n  + AudioSource\n  + TransitionMenuController\n");
		Boot(System.IO.Path.Combine(dir, "BootNoDRM.scene"));
		Host.ResourceDirs.Add(Repo.File("002_braribexADUnity/Resources"));	// the tally screens' critter prefabs (Intros)
	}

	static void AssertMenu(string menu, int frames = 120)
	{
		for (int n = 0; n < frames && csGameManager.CurrentMenu != menu; n++)
			Host.Frame();
		Assert.Equal(menu, csGameManager.CurrentMenu);
	}

	static void Tap(float x, float y)
	{
		string mx = x.ToString(System.Globalization.CultureInfo.InvariantCulture);
		string my = (Screen.height - y).ToString(System.Globalization.CultureInfo.InvariantCulture);
		InputFile.Do("mouse", new[] { mx, my, "down" });
		Host.Run(2);
		InputFile.Do("mouse", new[] { mx, my, "up" });
		Host.Run(2);
	}

	static void Tap(Sprite button)
	{
		Rect r = button.ScreenPosition;
		Tap(r.x + r.width * 0.5f, r.y + r.height * 0.5f);
	}

	// a swipe: press, hold, move in steps, release
	static void Swipe(float x0, float x1, float y)
	{
		var inv = System.Globalization.CultureInfo.InvariantCulture;
		string my = (Screen.height - y).ToString(inv);
		InputFile.Do("mouse", new[] { x0.ToString(inv), my, "down" });
		Host.Run(6);
		for (int i = 1; i <= 10; i++)
		{
			InputFile.Do("mouse", new[] { (x0 + (x1 - x0) * i / 10f).ToString(inv), my });
			Host.Run(1);
		}
		InputFile.Do("mouse", new[] { x1.ToString(inv), my, "up" });
		Host.Run(90);
	}

	// a key press goes through the input file: a frame starts by clearing last frame's key-downs
	static void Key(string key)
	{
		int f = Time.frameCount;
		InputFile.LoadText(f + " key " + key + " down\n" + (f + 1) + " key " + key + " down\n" + (f + 3) + " key " + key + " up\n");
		Host.Run(5);
	}

	[Fact]
	public void StartMenu_Settings_About_Store_AndBack()
	{
		Boot();

		// the options button sits in the bottom right corner: (910, 590) from the top left, the mouse at (910, 50)
		Tap(910, 590);
		AssertMenu("SettingsMenu");
		Tap(SettingsMenu.Option_Music_Off);
		Assert.False(csGameManager.Setting_MusicEnabled);
		Tap(SettingsMenu.SetControl_Line);
		Assert.Equal(csGameManager.ControlSchemes.PathDrawing, csGameManager.ControlScheme);
		Tap(SettingsMenu.BackButton);
		AssertMenu("StartMenu");

		Tap(StartMenu.ButtonInfo);
		AssertMenu("AboutPage");
		Tap(AboutPage.Selrolin_PrivacyPolicy);
		Assert.Contains(Host.Output, l => l.Contains("privacypolicy.html"));
		Tap(AboutPage.ButtonBack);
		AssertMenu("StartMenu");

		// the gear folds the buttons out; the crystal thumps
		Tap(StartMenu.ButtonGear);
		Assert.True(StartMenu.ButtonGearAnimateOut);
		Assert.Equal(1, PreviewLabs.PlayerPrefs.GetInt("GEAR"));
		Host.Run(60);
		Tap(StartMenu.ButtonGear);
		Host.Run(60);
		Assert.False(StartMenu.ButtonGearAnimateOut);
		Tap(StartMenu.ButtonCrystal);
		Assert.Contains(SelrolinGUIInterpolation.ActiveInterps, i => i.obj == StartMenu.ButtonCrystal && i.isActive);

		// the splat opens the store: a tap on the listing in the middle thumps it and adds nothing; the back button returns
		int crystals = csGameManager.PlayerCrystals;
		Tap(StartMenu.ButtonStore.ScreenPosition.x + 20, StartMenu.ButtonStore.ScreenPosition.y + 20);
		AssertMenu("StoreMenu");
		Sprite listing = StoreMenu.Containers[(int)StoreMenu.activePage];
		Tap(listing);
		Assert.Contains(SelrolinGUIInterpolation.ActiveInterps, i => i.obj == listing);
		Host.Run(30);
		Assert.Equal(crystals, csGameManager.PlayerCrystals);
		Tap(10, 320); // a tap anywhere closes the listing's panel
		Tap(StoreMenu.ButtonBack);
		AssertMenu("StartMenu");
	}

	[Fact]
	public void ChapterSelect_LevelSelect_StoreAndLevel()
	{
		Boot();
		Tap(StartMenu.ButtonPlay);
		AssertMenu("ChapterSelect");
		Tap(ChapterSelect.ButtonBack);
		AssertMenu("StartMenu");
		Tap(StartMenu.ButtonPlay);
		AssertMenu("ChapterSelect");

		// page 0 is the prologue; a swipe to the left shows chapter 1, whose card opens its levels
		Assert.Equal(0f, ChapterSelect.activePage);
		Swipe(800, 200, 320);
		Assert.Equal(1f, ChapterSelect.activePage);
		Assert.Equal(ChapterSelect.InactivePageSprites[1].ScreenPosition.x, ChapterSelect.ImgActivePage.ScreenPosition.x, 1);	// its page dot
		Tap(ChapterSelect.ChapterCtnrSprites[1]);
		AssertMenu("LevelSelect");
		Assert.Equal(1, csGameManager.CurrentChapter);
		Assert.Equal(LevelSelect.InactivePageSprites[0].ScreenPosition.x, LevelSelect.ImgActivePage.ScreenPosition.x, 1);

		// the store button opens the store, whose back button returns to the levels
		Tap(LevelSelect.ButtonStore);
		AssertMenu("StoreMenu");
		Tap(StoreMenu.ButtonBack);
		AssertMenu("LevelSelect");

		// the second level's card is locked while the first level is unplayed and loads nothing; the first level's
		// card loads the level (a small one, with the game's level UI), once
		string dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "menutests-level");
		System.IO.Directory.CreateDirectory(dir);
		System.IO.File.WriteAllText(System.IO.Path.Combine(dir, "Level1.scene"), LevelTests.Level);
		Host.ScenesDir = dir;
		Host.ResourceDirs.Add(Repo.File("002_braribexADUnity/Resources"));
		int first = csGameManager.GetAdjustedIndex(csGameManager.Zones[0].Chapters[1].Levels[0].Index + 1);
		Assert.Contains(first + 1, LevelSelect.LevelLockedSprites.Keys);
		Tap(LevelSelect.LevelLockedSprites[first + 1]);
		Host.Run(30);
		Assert.Equal("LevelSelect", csGameManager.CurrentMenu);
		Assert.DoesNotContain(Host.Output, l => l.Contains("level.Index:"));
		Tap(LevelSelect.LevelUnlockedSprites[first]);
		Host.Run(120);
		Assert.Equal("Level1", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		Assert.Single(Host.Output, l => l.EndsWith("CurrentLevel:1"));
	}

	[Fact]
	public void StoreMenu_CustomizationMenu_PurchasesStayUnpaid()
	{
		Boot();

		// the hat shop (an in-level menu) and its store button, whose back button returns to it
		csGameManager.DisplayMenu("CustomizationMenu");
		Host.Run(10);
		Tap(CustomizationMenu.StoreButton);
		AssertMenu("StoreMenu");
		Tap(StoreMenu.ButtonBack);
		AssertMenu("CustomizationMenu");
		Host.Run(10);

		// a locked hat asks through the native alert; "Yes" buys only with 200 crystals, so here it shows the
		// out-of-crystals panel and the hat stays locked
		int hat = CustomizationMenu.OrderedSet[1];
		Assert.Equal(0, PreviewLabs.PlayerPrefs.GetInt("HAT" + hat));
		Tap(CustomizationMenu.Containers[hat]);
		Assert.Contains(Host.Output, l => l.Contains("ShowDialog(") && l.Contains("[Yes, No]"));
		InputFile.Do("dialog", new[] { "0" });
		Host.Run(60);
		Assert.Equal(0, PreviewLabs.PlayerPrefs.GetInt("HAT" + hat));
		Assert.Equal(-1, CustomizationMenu.ConfirmationId);
		Assert.Equal(1f, CustomizationMenu.PurchaseDialogue.Alpha);
		Tap(10, 320);
		Assert.Equal(0f, CustomizationMenu.PurchaseDialogue.Alpha);

		// back goes to the pause menu
		Tap(CustomizationMenu.ButtonBack);
		AssertMenu("PauseMenu");
	}

	[Fact]
	public void InLevelMenus_Pause_Help_Tally()
	{
		BootWithScenes();
		csGameManager.CurrentZone = 0;
		csGameManager.CurrentChapter = 1;
		csGameManager.CurrentLevel = 2;

		// the pause menu: help pages tap through and come back, resume goes to the HUD
		csGameManager.DisplayMenu("PauseMenu");
		Host.Run(5);
		Tap(PauseMenu.HelpButton);
		AssertMenu("HelpScreen");
		HelpScreen.IsFirstPlay = false;
		for (int page = 0; page < 8; page++)
			Tap(480, 320);
		AssertMenu("PauseMenu");
		Tap(PauseMenu.UnpauseButton);
		AssertMenu("HUD");
		Assert.Equal(csGameManager.GameTimeScale, Time.timeScale);

		// the tally screen after a level; Continue asks for a rating through the native alert first
		UnityEngine.PlayerPrefs.SetInt("RVWCTR", 3);
		csGameManager.LoadTallyScreen();
		AssertMenu("PostLevelMenu", 30);
		Assert.StartsWith("Score_", PostLevelMenu.Intro.GetComponent<Animation>().playing);	// the critter's intro
		Host.Run(200);
		Tap(PostLevelMenu.FacebookShare);	// the share button thumps and holds the other buttons 0.3 s
		Assert.True(PostLevelMenu.ClickReceived);
		Assert.Contains(SelrolinGUIInterpolation.ActiveInterps, i => i.obj == PostLevelMenu.FacebookShare);
		Host.Run(30);
		Assert.False(PostLevelMenu.ClickReceived);
		int level = csGameManager.CurrentLevel;
		Tap(PostLevelMenu.Continue);
		Host.Run(200);
		Assert.True(PostLevelMenu.AskingForRating);
		Assert.Contains(Host.Output, l => l.Contains("ShowDialog(") && l.Contains("[Awesome, Later]"));
		InputFile.Do("dialog", new[] { "1" });
		Host.Run(90);
		Assert.False(PostLevelMenu.AskingForRating);
		Assert.Equal(level + 1, csGameManager.CurrentLevel);
		Assert.Equal("Level1", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);

		// Replay loads the level that was played again, not the tally scene
		csGameManager.LoadTallyScreen();
		AssertMenu("PostLevelMenu", 30);
		Host.Run(200);
		Tap(PostLevelMenu.ReloadLevel);
		Host.Run(200);
		Assert.Equal("Level1", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);

		// the bonus tally's menu button goes back to the level select of the main menu scene, saving the game: the
		// level that Continue opened is unlocked in the saved data
		Assert.Equal(0, PlayerPrefs.GetInt("L" + (level + 1) + "L"));
		csGameManager.LoadBonusTallyScreen();
		AssertMenu("PostBonusMenu", 30);
		Host.Run(200);
		Tap(PostBonusMenu.MainMenu);
		AssertMenu("LevelSelect", 400);
		Assert.Equal("MainMenu", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		Assert.Equal(1, PlayerPrefs.GetInt("L" + (level + 1) + "L"));

		// and so does the bonus tally's
		csGameManager.LoadBonusTallyScreen();
		AssertMenu("PostBonusMenu", 30);
		Host.Run(200);
		Tap(PostBonusMenu.ReloadLevel);
		Host.Run(200);
		Assert.Equal("Level1", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		Assert.Equal(level + 1, csGameManager.CurrentLevel);
	}

	[Fact]
	public void MotionComicChain_MediaMenu_MediaViewer()
	{
		BootWithScenes();

		// the transition scene before the first level plays comic 1, then parts 2 and 3, then loads the level
		csGameManager.CurrentLevel = 1;
		csGameManager.MotionComicId = 0;
		Application.LoadLevel("Transition");
		var seen = new System.Collections.Generic.List<int>();
		for (int n = 0; n < 900 && UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != "Level1"; n++)
		{
			Host.Frame();
			if (csGameManager.CurrentMenu == "MotionComic" && (seen.Count == 0 || seen[seen.Count - 1] != csGameManager.MotionComicId))
				seen.Add(csGameManager.MotionComicId);
		}
		Assert.Equal(new[] { 1, 2, 3 }, seen);
		Assert.Equal("Level1", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		Assert.Equal(1, PreviewLabs.PlayerPrefs.GetInt("MC3"));

		// the comic gallery: the page the comic unlocked opens the viewer, whose back button returns
		csGameManager.DisplayMenu("MediaMenu");
		Host.Run(10);
		Swipe(900, 300, 320);
		Swipe(900, 300, 320);
		Assert.Equal(2f, MediaMenu.activePage);
		Tap(MediaMenu.Icons[2]);
		AssertMenu("MediaViewer");
		Assert.Equal(3, csGameManager.MediaID);
		Tap(MediaViewer.ButtonBack);
		AssertMenu("MediaMenu");
		Key("Escape");
		AssertMenu("StartMenu");

		// the twelfth and last page plays the outro once it was seen
		PreviewLabs.PlayerPrefs.SetInt("MC12", 1);
		csGameManager.DisplayMenu("MediaMenu");
		Host.Run(10);
		for (int i = 0; i < 11; i++) Swipe(900, 300, 320);
		Assert.Equal(11f, MediaMenu.activePage);
		Tap(MediaMenu.Icons[11]);
		Assert.StartsWith("csGameManager_Outro_", csGameManager.CutsceneToLoad);
	}

	[Fact]
	public void PreLevel_Offer_SelectController_MoreMuck_Gamecenter()
	{
		BootWithScenes();

		// a level with something new shows its card in the InterLevel scene; a tap after 2 s loads the level
		csGameManager.CurrentZone = 0;
		csGameManager.CurrentChapter = 1;
		csGameManager.CurrentLevel = 1 + csGameManager.Zones[0].Chapters[1].Levels.FindIndex(l => l.FirstTimeDisplay != null);
		Assert.NotNull(csGameManager.Zones[0].Chapters[1].Levels[csGameManager.GetAdjustedIndex()].FirstTimeDisplay);
		csGameManager.IsPreLevel = true;
		Application.LoadLevel("InterLevel");
		AssertMenu("PreLevelMenu", 30);
		Host.Run(180);
		Tap(480, 320);
		Host.Run(10);
		Assert.Equal("Level" + csGameManager.CurrentLevel, UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);

		// the tip shown before play pauses the game; a tap resumes to the HUD
		csGameManager.DisplayMenu("PreLevelOfferMenu");
		Host.Run(180);
		Tap(480, 320);
		AssertMenu("HUD");
		Assert.Equal(csGameManager.GameTimeScale, Time.timeScale);

		// the control choice of the prologue tells the level script (here a bare one) and shows the prologue HUD
		var level = new GameObject("Level");
		level.SetActive(false);
		csGameManager.ActiveLevelScript = level.AddComponent<LevelScript>();
		csGameManager.DisplayMenu("SelectController");
		Host.Run(5);
		Tap(SelectController.SetControl_Line);
		AssertMenu("PrologueHUD");
		Assert.Equal(csGameManager.ControlSchemes.PathDrawing, csGameManager.ControlScheme);

		// the ad carousel and the game-center page go back to the start menu; the leaderboard button only thumps
		csGameManager.DisplayMenu("MoreMuckMenu");
		Host.Run(10);
		Tap(MoreMuckMenu.ButtonBack);
		AssertMenu("StartMenu");
		csGameManager.DisplayMenu("GamecenterMenu");
		Host.Run(5);
		Tap(GamecenterMenu.LeaderboardButton);
		Assert.Contains(SelrolinGUIInterpolation.ActiveInterps, i => i.obj == GamecenterMenu.LeaderboardButton);
		Host.Run(30);
		Assert.Equal("GamecenterMenu", csGameManager.CurrentMenu);
		Tap(GamecenterMenu.BackButton);
		AssertMenu("StartMenu");
	}

	[Fact]
	public void GuiTweens_ReachTheirEndValues()
	{
		Host.Reset();
		Host.Echo = false;
		Host.LoadAssemblies();
		SelrolinGUIInterpolation.Initialized = false;
		var sprite = new Sprite(null, new Rect(100, 50, 200, 100));
		var thumped = new Sprite(null, new Rect(0, 0, 10, 10));

		SelrolinGUIInterpolation.InterpolateGUI(sprite, SelrolinGUIInterpolation.ModTypes.ALPHA, SelrolinGUIInterpolation.InterpolationTypes.EASEOUT, new Vector3(0, 0, 0), new Vector3(0.6f, 0, 0), 0.5f);
		SelrolinGUIInterpolation.InterpolateGUI(sprite, SelrolinGUIInterpolation.ModTypes.POSITION, SelrolinGUIInterpolation.InterpolationTypes.EASEINOUT, new Vector3(0, 0, 0), new Vector3(-120, 5, 0), 0.5f);
		SelrolinGUIInterpolation.InterpolateGUI(thumped, SelrolinGUIInterpolation.ModTypes.SCALE, SelrolinGUIInterpolation.InterpolationTypes.THUMP, new Vector3(0, 0, 0), new Vector3(1, 0, 0), 1f);
		Host.Run(10);
		Assert.InRange(sprite.Alpha, 0.01f, 0.59f);
		Host.Run(80);

		Assert.Equal(0.6f, sprite.Alpha);
		Assert.Equal(new Rect(-20, 55, 200, 100), sprite.ScreenPosition);
		Assert.Equal(1f, thumped.Scale);
		Assert.Empty(SelrolinGUIInterpolation.ActiveInterps.Where(i => i.isActive));
	}
}
