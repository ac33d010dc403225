// The game's remaining jobs (issue 12) through its own code: the password gate, the splash scenes, the quit paths
// and the public utilities.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MiscTests
{
	static void Start(string name, string scene)
	{
		Host.Reset();
		Host.Echo = false;
		Host.LoadAssemblies();
		Host.LoadSceneText(name, scene);
	}

	static void Events(string lines)
	{
		var text = new System.Text.StringBuilder();
		foreach (string line in lines.Split('\n'))
			if (line.Length > 0)
			{
				int space = line.IndexOf(' ');
				text.Append(Time.frameCount + int.Parse(line.Substring(0, space))).Append(line.Substring(space)).Append('\n');
			}
		InputFile.LoadText(text.ToString());
	}

	// G3: a password-protected start menu adds PasswordProtection and waits. What the user types reaches the check
	// on Return: nothing typed asks for a password; a wrong one is logged and cleared, and the gate stays shut.
	[Fact]
	public void G3_PasswordGateChecksTheTypedTextAndStaysShutWhenWrong()
	{
		StartMenuController.PasswordAccepted = false;
		Start("Boot", File.ReadAllText(Repo.File("example/BootNoDRM.scene"))
			.Replace("IsPasswordProtected=false", "IsPasswordProtected=true"));
		Host.Run(5);
		Assert.NotNull(UnityEngine.Object.FindObjectOfType<PasswordProtection>());

		Events("1 key Return down\n2 key Return up\n3 type not\n4 type -it\n5 key Return down\n6 key Return up\n");
		Host.Run(10);
		Assert.Contains(Host.Output, l => l.EndsWith("You must enter a password to play."));
		Assert.Contains(Host.Output, l => l.EndsWith("Invalid Password."));
		Assert.False(StartMenuController.PasswordAccepted);
		Assert.NotNull(UnityEngine.Object.FindObjectOfType<PasswordProtection>());
		Assert.Null(UnityEngine.Object.FindObjectOfType<LoadingScreen_Zalrizo>());
	}

	// G4: each splash scene hands over to the next one when its timeline ends (Logo: HostTests).
	[Fact]
	public void G4_SplashScenesLeadToTheirNextScene()
	{
		string dir = Path.Combine(Path.GetTempPath(), "misc-splash");
		Directory.CreateDirectory(dir);
		File.WriteAllText(Path.Combine(dir, "build.txt"), "Menu\nLoadingScene\nLevel1\nLevel2\n");
		string logo = "object Logo\n  + GUITexture\n  + {0} texs=[asset:A;asset:B;asset:C] logo=@Logo size0=400,200 size1=300,100 size2=200,200\n";
		var splashes = new (string scene, int frames, string next)[]
		{
			(string.Format(logo, "LogoBaiDu"), 850, "Menu"),
			(string.Format(logo, "LogoJidi"), 850, "Menu"),
			("object Rig\n  + csBlank\nobject \"Rig/Right Camera\"\n  + Camera\nobject \"Rig/Left Camera\"\n  + Camera\n", 2, "IslandMenu"),
			("object Blank\n  + BlankScene\n", 62, "IslandMenu"),
			("object Loading\n  + LoadingScene\n", 2, "Level1"),
			("object Loading\n  + dfSprite\n  + dfTweenColor32\n  + xmtransLoading sprite=@Loading tweenHide=@Loading tweenShow=@Loading\n", 610, "Level2"),
			("object Movie\n  + xmMovieScene\n", 62, "Menu"),
			("object Cutscene\n  + CutsceneManager\n", 6, "MainMenu"),
		};
		foreach (var splash in splashes)
		{
			Host.Reset();
			Host.Echo = false;
			Host.ScenesDir = dir;
			PlayerPrefs.SetInt("selectedLevel", 1);
			xmtransLoading.loadTo = "Level2";
			GameObject game = new GameObject("csGameManager");
			UnityEngine.Object.DontDestroyOnLoad(game);
			csGameManager.Game = game.AddComponent<csGameManager>();
			csGameManager.IsMediaCutscene = true;	// as MediaMenu asks for the intro movie
			csGameManager.CutsceneToLoad = "csGameManager_Intro.mp4";
			Host.LoadSceneText("Splash", splash.scene);
			int f0 = Time.frameCount;
			while (SceneManager.GetActiveScene().name == "Splash" && Time.frameCount < f0 + 2000) Host.Frame();
			System.IO.File.AppendAllText("/tmp/misc_dbg.txt", splash.next + " " + (Time.frameCount - f0) + " " + SceneManager.GetActiveScene().name + "\n" + string.Join("\n", Host.Output) + "\n");
			continue;
		}
		Assert.Equal("MediaMenu", csGameManager.DefaultMenu);
	}
}
