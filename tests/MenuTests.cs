// Issue 7 through the game's own sprite menus: example/BootNoDRM.scene boots to StartMenu through
// csGameManager.DisplayMenu; a tap is a mouse press and release on a sprite's screen rect as the menu's own
// Redraw placed it (sprite rects count y down from the top, Input.mousePosition counts it up from the bottom).
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	// a fresh start, as a new process has it: the game's static state back to its first values
	static void Boot()
	{
		Host.Reset();
		Host.Echo = false;
		Host.LoadAssemblies();
		csGameManager.Initialized = false;
		csGameManager.CurrentMenu = "NONE";
		SpriteCamera.LayerNames.Clear();
		SpriteCamera.RenderList.Clear();
		SpriteCollection.RemoveLayers();
		SelrolinGUIInterpolation.Initialized = false;
		Host.LoadScene(Repo.File("example/BootNoDRM.scene"));
		AssertMenu("StartMenu", 600);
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

	static void Key(string key)
	{
		InputFile.Do("key", new[] { key, "down" });
		Host.Run(1);
		InputFile.Do("key", new[] { key, "up" });
		Host.Run(1);
	}

	[Fact]
	public void StartMenu_Settings_About_Store_AndBack()
	{
		Boot();

		// the options button sits in the bottom right corner (y up from the bottom for the mouse)
		Tap(910, 590);
		AssertMenu("SettingsMenu");
		bool music = csGameManager.Setting_MusicEnabled;
		Tap(SettingsMenu.Option_Music_Off);
		Assert.False(csGameManager.Setting_MusicEnabled);
		Tap(SettingsMenu.SetControl_Line);
		Assert.Equal(csGameManager.ControlSchemes.PathDrawing, csGameManager.ControlScheme);
		Tap(SettingsMenu.BackButton);
		AssertMenu("StartMenu");

		Tap(StartMenu.ButtonInfo);
		AssertMenu("AboutPage");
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

		// the splat opens the store, whose back button returns
		Tap(StartMenu.ButtonStore.ScreenPosition.x + 20, StartMenu.ButtonStore.ScreenPosition.y + 20);
		AssertMenu("StoreMenu");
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
		Tap(ChapterSelect.ChapterCtnrSprites[1]);
		AssertMenu("LevelSelect");
		Assert.Equal(1, csGameManager.CurrentChapter);

		// the store button opens the store, whose back button returns to the levels
		Tap(LevelSelect.ButtonStore);
		AssertMenu("StoreMenu");
		Tap(StoreMenu.ButtonBack);
		AssertMenu("LevelSelect");

		// the first level's card loads the level
		int first = csGameManager.GetAdjustedIndex(csGameManager.Zones[0].Chapters[1].Levels[0].Index + 1);
		Tap(LevelSelect.LevelUnlockedSprites[first]);
		Host.Run(60);
		Assert.Equal("Level1", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void StoreMenu_CustomizationMenu_PurchasesStayUnpaid()
	{
		Boot();
		int crystals = csGameManager.PlayerCrystals;

		// the store from the start menu: a tap on a listing animates it and adds nothing
		Tap(StartMenu.ButtonStore.ScreenPosition.x + 20, StartMenu.ButtonStore.ScreenPosition.y + 20);
		AssertMenu("StoreMenu");
		Tap(StoreMenu.Containers[0]);
		Host.Run(30);
		Assert.Equal(crystals, csGameManager.PlayerCrystals);
		Tap(10, 320);
		Tap(StoreMenu.ButtonBack);
		AssertMenu("StartMenu");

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
}
