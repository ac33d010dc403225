// The program's start through the game's own boot scenes in example/: G1 boot to the start menu, G2 the
// licence check that stays in force.
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests
{
	static void Boot(string scene, string prefs)
	{
		Host.Reset();
		Host.Echo = false;
		Host.LoadAssemblies();
		// a new program run: the game's statics as at start (other tests of this process have set them)
		csGameManager.Initialized = false;
		csGameManager.CurrentMenu = "NONE";
		PlayerPrefs.LoadFile(prefs);
		Host.LoadScene(Repo.File("example/" + scene + ".scene"));
	}

	// G1: StartMenuController makes the csGameManager, loads the saved data (achievement points, the last level played)
	// and shows the splash menus, then StartMenu.
	[Fact]
	public void G1_BootLoadsSavedDataAndReachesTheStartMenu()
	{
		string prefs = Path.GetTempFileName();
		File.WriteAllText(prefs, "AP=7\nLPL=5\n");
		Boot("BootNoDRM", prefs);
		Host.Run(10);
		Assert.True(csGameManager.Initialized);
		Assert.Equal("LoadingScreen_Zalrizo", csGameManager.CurrentMenu);
		Assert.Equal(7, csGameManager.AchievementPoints);
		Assert.Equal(5, csGameManager.CurrentLevel);
		Host.Run(400);
		Assert.Equal("StartMenu", csGameManager.CurrentMenu);
		Assert.NotNull(Object.FindObjectOfType<StartMenu>());
	}

	// G2: csDRM asks the licence service, which refuses: the program quits before any menu opens.
	[Fact]
	public void G2_RefusedLicenceQuitsBeforeAnyMenu()
	{
		Boot("Boot", Path.GetTempFileName());
		Host.Run(400);
		Assert.True(Host.QuitRequested);
		Assert.Null(Object.FindObjectOfType<StartMenu>());
		Assert.NotEqual("StartMenu", csGameManager.CurrentMenu);
	}
}
