// The xm game (issue 9) through the project's own code: dfGUI pages built from scene text, run frame by frame.
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class XmTests
{
	// G17: back from a level (Menu.currentPage SelectLevel), xmLevelSelectPanel fills chapter 1's level eggs from
	// xmGameData as Menu.Awake reloaded it from the prefs: a passed level opens the next one, later ones stay locked.
	// A click on a locked egg does nothing; a click on an open one loads its level.
	[Fact]
	public void G17_LevelPageOpensPassedLevelsAndLoadsTheClickedOne()
	{
		Host.Reset();
		Host.Echo = false;
		GameObject game = new GameObject("csGameManager");
		Object.DontDestroyOnLoad(game);
		csGameManager.Game = game.AddComponent<csGameManager>();
		xmGameData.ResetLevelData();
		xmGameData.chapter1LevelDatas[2] = 5;	// level 1 passed, as xmGameEnd leaves it
		xmGameData.level1StarNum[1] = 2;
		xmGameData.SaveLevelData();
		xmGameData.chapter1LevelDatas[2] = 0;
		xmGameData.selectChapterNum = 1;
		Menu.currentPage = Menu.MenuPageType.SelectLevel;

		StringBuilder scene = new StringBuilder();
		scene.Append("object Ctrl\n  + Menu menuPanels=[@Ctrl/P0;@Ctrl/P1;@Ctrl/P2;@Ctrl/P3;@Ctrl/P4;@Ctrl/P5;@Ctrl/P6] " +
			"BtnLeft=@Ctrl/Left BtnRight=@Ctrl/Right joystickBt=@Ctrl/Joy pathfindBt=@Ctrl/Path currentAllStarsLabel=@Ctrl/Stars " +
			"musicOpenLabel=@Ctrl/MusicOn musicCloseLabel=@Ctrl/MusicOff\n");
		foreach (string b in new[] { "Left", "Right", "Joy", "Path" }) scene.Append("object Ctrl/" + b + "\n  + dfButton\n");
		foreach (string l in new[] { "Stars", "MusicOn", "MusicOff", "ChapterName" }) scene.Append("object Ctrl/" + l + "\n  + dfLabel\n");
		for (int p = 0; p < 6; p++) scene.Append("object Ctrl/P" + p + "\n  + dfPanel\n");
		StringBuilder buttons = new StringBuilder("@Ctrl/P6/Btn_LevelItem1");
		for (int i = 1; i <= 36; i++)
		{
			string b = "Ctrl/P6/Btn_LevelItem" + i;
			buttons.Append(";@" + b);
			scene.Append("object " + b + "\n  + dfButton\n  + xmLevelItem levelId=" + i + " stars=[@" + b + "/S0;@" + b + "/S1;@" + b + "/S2;@" + b + "/S3]\n");
			scene.Append("object " + b + "/Label\n  + dfLabel\n");
			for (int s = 0; s < 4; s++) scene.Append("object " + b + "/S" + s + "\n  + dfSprite\n");
		}
		scene.Append("object Ctrl/P6\n  + dfPanel\n  + dfTweenFloat\n  + dfCoverflow\n" +
			"  + xmLevelSelectPanel mChapterName=@Ctrl/ChapterName coverFlow=@Ctrl/P6 levelPanel=@Ctrl/P6 allLevelButtons=[" + buttons + "]\n");
		Host.LoadSceneText("Menu", scene.ToString());
		Host.Run(3);

		Assert.Equal(5, xmGameData.chapter1LevelDatas[2]);
		Assert.Equal("2/396", GameObject.Find("Stars").GetComponent<dfLabel>().Text);
		Assert.Equal("Welk Labs", GameObject.Find("ChapterName").GetComponent<dfLabel>().Text);
		xmLevelItem level2 = Host.FindPath("Ctrl/P6/Btn_LevelItem2").GetComponent<xmLevelItem>();
		xmLevelItem level3 = Host.FindPath("Ctrl/P6/Btn_LevelItem3").GetComponent<xmLevelItem>();
		Assert.False(level2.isLock);
		Assert.True(level3.isLock);
		Assert.Equal("egg2", level3.GetComponent<dfButton>().BackgroundSprite);

		InputFile.LoadText((Time.frameCount + 1) + " click Ctrl/P6/Btn_LevelItem3\n");
		Host.Run(5);
		Assert.Equal("Menu", SceneManager.GetActiveScene().name);
		InputFile.LoadText((Time.frameCount + 1) + " click Ctrl/P6/Btn_LevelItem2\n");
		Host.Run(5);
		Assert.Equal("Level2", SceneManager.GetActiveScene().name);
		Assert.Equal(2, xmGameData.selectLevelNum);
		Assert.Equal(2, xmGameData.selectChapterLevelNum);
	}
}
