// The game's remaining jobs through its own code: the password gate, the splash scenes, the quit paths
// and the public utilities.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MiscTests
{
	// a fresh world; with a game manager kept across loads, as the boot scene leaves it
	static void Start(string name, string scene, bool game)
	{
		Host.Reset();
		Host.Echo = false;
		Host.LoadAssemblies();
		if (game)
		{
			GameObject manager = new GameObject("csGameManager");
			UnityEngine.Object.DontDestroyOnLoad(manager);
			csGameManager.Game = manager.AddComponent<csGameManager>();
		}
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
	// on Return: nothing typed asks for a password; a wrong one is logged and cleared, and the gate stays shut;
	// the scene's password opens it and the default menu follows.
	[Fact]
	public void G3_PasswordGateChecksTheTypedTextAndOpensOnTheRightOne()
	{
		StartMenuController.PasswordAccepted = false;	// the game's statics as at start
		csGameManager.Initialized = false;
		csGameManager.CurrentMenu = "NONE";
		Start("Boot", File.ReadAllText(Repo.File("example/BootNoDRM.scene"))
			.Replace("IsPasswordProtected=false", "IsPasswordProtected=true LoginPassword=muck-42"), false);
		Host.Run(5);
		Assert.NotNull(UnityEngine.Object.FindObjectOfType<PasswordProtection>());

		Events("1 key Return down\n2 key Return up\n3 type not\n4 type -it\n5 key Return down\n6 key Return up\n");
		Host.Run(10);
		Assert.Contains(Host.Output, l => l.EndsWith("You must enter a password to play."));
		Assert.Contains(Host.Output, l => l.EndsWith("Invalid Password."));
		Assert.False(StartMenuController.PasswordAccepted);
		Assert.NotNull(UnityEngine.Object.FindObjectOfType<PasswordProtection>());
		Assert.Null(UnityEngine.Object.FindObjectOfType<LoadingScreen_Zalrizo>());

		Events("1 type muck-42\n2 key Return down\n3 key Return up\n");
		Host.Run(5);
		Assert.True(StartMenuController.PasswordAccepted);
		Assert.Null(UnityEngine.Object.FindObjectOfType<PasswordProtection>());
		Assert.NotNull(UnityEngine.Object.FindObjectOfType<LoadingScreen_Zalrizo>());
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
			(string.Format(logo, "LogoBaiDu"), 845, "Menu"),
			(string.Format(logo, "LogoJidi"), 845, "Menu"),
			("object Rig\n  + csBlank\nobject \"Rig/Right Camera\"\n  + Camera\nobject \"Rig/Left Camera\"\n  + Camera\n", 1, "IslandMenu"),
			("object Blank\n  + BlankScene\n", 61, "IslandMenu"),
			("object Loading\n  + LoadingScene\n", 1, "Level1"),
			("object Loading\n  + dfSprite\n  + dfTweenColor32\n  + xmtransLoading sprite=@Loading tweenHide=@Loading tweenShow=@Loading\n", 605, "Level2"),
			("object Movie\n  + xmMovieScene\n", 61, "Menu"),
			("object Cutscene\n  + CutsceneManager\n", 5, "MainMenu"),
		};
		foreach (var splash in splashes)
		{
			csGameManager.IsMediaCutscene = true;	// as MediaMenu asks for the intro movie
			csGameManager.CutsceneToLoad = "csGameManager_Intro.mp4";
			xmtransLoading.loadTo = "Level2";		// as csGameManager.LoadLevel sets it
			Start("Splash", splash.scene, true);
			Host.ScenesDir = dir;
			PlayerPrefs.SetInt("selectedLevel", 1);
			Host.Run(splash.frames - 1);
			Assert.Equal("Splash", SceneManager.GetActiveScene().name);
			Host.Run(2);
			Assert.Equal(splash.next, SceneManager.GetActiveScene().name);
		}
		Assert.Equal("MediaMenu", csGameManager.DefaultMenu);
	}

	// G21: on the dfGUI menu, Escape saves (here the coins won since the menu loaded) and opens the Java side's exit
	// dialog, once for presses within 2 s. The quit prefab's back button closes it; the IMGUI quit box's back button
	// closes the box (a click on its OK then does nothing); shown again, its OK button quits.
	[Fact]
	public void G21_EscapeOpensTheExitDialogAndTheQuitBoxQuits()
	{
		Menu.currentPage = Menu.MenuPageType.Menu;
		Menu.isQuitShow = false;
		string scene =
			"object Ctrl\n  + Menu menuPanels=[] BtnLeft=@Ctrl/Left BtnRight=@Ctrl/Right joystickBt=@Ctrl/Joy pathfindBt=@Ctrl/Path " +
			"currentAllStarsLabel=@Ctrl/Stars musicOpenLabel=@Ctrl/MusicOn musicCloseLabel=@Ctrl/MusicOff\n" +
			"object Ctrl/Left\n  + dfButton\nobject Ctrl/Right\n  + dfButton\nobject Ctrl/Joy\n  + dfButton\nobject Ctrl/Path\n  + dfButton\n" +
			"object Ctrl/Stars\n  + dfLabel\nobject Ctrl/MusicOn\n  + dfLabel\nobject Ctrl/MusicOff\n  + dfLabel\n" +
			"object QuitBox\n  + QuitCtrl canShow=true\n" +
			"object QuitMenu\n  + QuitMenu\n" +
			"object QuitMenu/Yes\n  + UnityEngine.UI.Button onClick=[@QuitMenu:QuitMenu.Quit]\n" +
			"object QuitMenu/No\n  + UnityEngine.UI.Button onClick=[@QuitMenu:QuitMenu.Back]\n";
		Start("Menu", scene, true);
		xmGameData.currentCoins = "70";
		Events("2 key Escape down\n3 key Escape up\n30 key Escape down\n31 key Escape up\n40 click QuitMenu/No\n");
		Host.Run(50);
		Assert.Single(Host.Output, l => l.EndsWith("[Activity] exitDialog()"));
		Assert.Equal("70", PlayerPrefs.GetString("currentCoins"));
		Assert.Contains(Host.Output, l => l.EndsWith("Back"));
		Assert.Null(GameObject.Find("QuitMenu"));
		Assert.False(Host.QuitRequested);

		Events("1 mouse 560 320 down\n2 mouse 560 320 up\n3 mouse 400 310 down\n");
		Host.Run(5);
		Assert.False(Host.QuitRequested);
		Start("Menu", scene, true);
		Events("1 mouse 400 310 down\n");
		Host.Run(5);
		Assert.True(Host.QuitRequested);
	}

	// G22: Encryptor turns an object into AES-encrypted XML (Serializer<T>) and back with the same key and IV.
	[Fact]
	public void G22_EncryptorRoundTripsThroughTheXmlSerializer()
	{
		byte[] key = new byte[32], iv = new byte[16];
		for (int i = 0; i < key.Length; i++) key[i] = (byte)(7 * i + 1);
		for (int i = 0; i < iv.Length; i++) iv[i] = (byte)(3 * i + 2);
		string[] save = { "Welk Labs", "Level 5", "Challenge_Speedy" };

		byte[] sealedData = new Encryptor(key, iv).Encrypt(save);
		Assert.DoesNotContain("Welk", System.Text.Encoding.UTF8.GetString(sealedData));
		Assert.Equal(save, new Encryptor(key, iv).Decrypt<string[]>(sealedData));
	}

	// G22: PlayerPrefsX keeps arrays and vectors in PlayerPrefs as single strings, and they survive the prefs file.
	[Fact]
	public void G22_PlayerPrefsXArraysSurviveThePrefsFile()
	{
		Host.Reset();
		Host.Echo = false;
		Host.PrefsFile = Path.GetTempFileName();
		Assert.True(PlayerPrefsX.SetIntArray("stars", 3, 0, 2));
		Assert.True(PlayerPrefsX.SetFloatArray("times", 13.5f, 11f));
		Assert.True(PlayerPrefsX.SetBoolArray("locks", true, false));
		Assert.True(PlayerPrefsX.SetVector3("spawn", new Vector3(1f, 2.5f, -3f)));
		Assert.True(PlayerPrefsX.SetStringArray("hats", "Clown", "Cowboy"));
		Assert.True(PlayerPrefsX.SetStringArray("pets", ',', "Ninjette", "Brutus"));
		Assert.False(PlayerPrefsX.SetIntArray("none"));
		PlayerPrefs.Save();
		string file = Host.PrefsFile;
		Host.Reset();
		PlayerPrefs.LoadFile(file);

		Assert.Equal(new[] { 3, 0, 2 }, PlayerPrefsX.GetIntArray("stars"));
		Assert.Equal(new[] { 13.5f, 11f }, PlayerPrefsX.GetFloatArray("times"));
		Assert.Equal(new[] { true, false }, PlayerPrefsX.GetBoolArray("locks"));
		Assert.Equal(new Vector3(1f, 2.5f, -3f), PlayerPrefsX.GetVector3("spawn"));
		Assert.Equal(new[] { "Clown", "Cowboy" }, PlayerPrefsX.GetStringArray("hats"));
		Assert.Equal(new[] { "Ninjette", "Brutus" }, PlayerPrefsX.GetStringArray("pets", ','));
		Assert.Equal(new[] { 5, 5 }, PlayerPrefsX.GetIntArray("none", 5, 2));
	}

	// G22: MiniJsonExtensions write tables as JSON and read them back.
	[Fact]
	public void G22_JsonExtensionsCarryATable()
	{
		Hashtable table = new Hashtable { { "level", 5 }, { "saved", "2026-12-18 09:05:07" } };

		Hashtable back = table.toJson().hashtableFromJson();
		Assert.Equal(5.0, Convert.ToDouble(back["level"]));
		Assert.Equal("2026-12-18 09:05:07", back["saved"]);
		Assert.Equal("Clown", new Dictionary<string, string> { { "hat", "Clown" } }.toJson().hashtableFromJson()["hat"]);
		Assert.Equal(new ArrayList { 1.0, "two" }, "[1, \"two\"]".arrayListFromJson());
	}

	// G22: ColorUtil turns 0-255 channels into a Color and rotates a texture about its centre.
	[Fact]
	public void G22_ColorUtilConvertsChannelsAndRotatesATexture()
	{
		Assert.Equal(new Color(1f, 128f / 255f, 0f, 1f), ColorUtil.Convert(255f, 128f, 0f, 255f));
		Texture2D tex = new Texture2D(2, 2);
		tex.SetPixel(0, 0, Color.red); tex.SetPixel(1, 0, Color.green); tex.SetPixel(0, 1, new Color(0f, 0f, 1f, 1f)); tex.SetPixel(1, 1, Color.white);
		Texture2D turned = ColorUtil.RotateTexture(tex, 90f);
		Assert.Equal(Color.green, turned.GetPixel(0, 0));
		Assert.Equal(Color.white, turned.GetPixel(1, 0));
		Assert.Equal(Color.red, turned.GetPixel(0, 1));
		Assert.Equal(new Color(0f, 0f, 1f, 1f), turned.GetPixel(1, 1));
	}

	// G22: MathUtils' Hermite eases a Scaler's Flat tween (a quarter of the time gives 0.15625 of the way); its
	// other helpers answer the worked values of their comments.
	[Fact]
	public void G22_MathUtilsEaseAScalerAndAnswerTheirExamples()
	{
		Start("Scale", "object Box\n  + Scaler StartScale=1,1,1 EndScale=3,3,3 TangentType=Flat Duration=2\n", false);
		Transform box = GameObject.Find("Box").transform;
		Host.Run(30);
		Assert.Equal(1.3125, box.localScale.x, 0.001);
		Host.Run(30);
		Assert.Equal(2.0, box.localScale.y, 0.001);
		Host.Run(70);
		Assert.Equal(new Vector3(3f, 3f, 3f), box.localScale);

		Assert.Equal(new Vector3(2.4f, 3.2f, 0f), MathUtils.Sphericize(new Vector3(3f, 4f, 0f)));
		Assert.Equal(360f, MathUtils.Clerp(350f, 10f, 0.5f), 3);
		Assert.Equal(new Vector3(10f, 0f, 0f), MathUtils.NearestPointStrict(Vector3.zero, new Vector3(10f, 0f, 0f), new Vector3(15f, 4f, 0f)));
		Vector3 turned = MathUtils.RotatePointAroundVector(Vector3.right, Vector3.forward, Mathf.PI / 2f);
		Assert.Equal(0f, turned.x, 4);
		Assert.Equal(1f, turned.y, 4);
		Assert.Equal(1f, MathUtils.Berp(0f, 1f, 1f), 4);
	}

	// G22: csGameManager.BuildZoneLibrary fills one zone of seven chapters (1+36+36+36+24+15+1 levels) with each
	// level's challenge, first-time card and speedy time.
	[Fact]
	public void G22_ZoneLibraryHoldsTheChaptersAndLevels()
	{
		csGameManager.BuildZoneLibrary();
		ZoneData zone = Assert.Single(csGameManager.Zones);
		Assert.Equal("Welk Tower", zone.Name);
		Assert.Equal(new[] { 1, 36, 36, 36, 24, 15, 1 }, zone.Chapters.ConvertAll(c => c.Levels.Count).ToArray());
		ChapterData labs = zone.Chapters[1];
		Assert.Equal("Welk Labs", labs.Name);
		LevelData level5 = labs.Levels[4];
		Assert.Equal("Level 5", level5.Name);
		Assert.Equal(csGameManager.ChallengeTypes.Speedy, level5.Challenge);
		Assert.Equal("Challenge_Speedy", level5.FirstTimeDisplay);
		Assert.Equal(13f, level5.SpeedyTime);
		Assert.Null(labs.Levels[1].FirstTimeDisplay);
	}
}
