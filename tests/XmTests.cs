// The xm game through the project's own code: dfGUI pages built from scene text, run frame by frame.
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class XmTests
{
	// The dfGUI menu scene: Menu with its pages P0..P10 (P1 start page with Btn_Start, the gift code and the sign-up,
	// P4 chapter page with the chapter items 2-4, P6 level page with its 36 level eggs and chapter 5's need label,
	// P8 the message page), PlayEvents taking the clicks on Ctrl, xmStoreSDK asking the payment server at `server`.
	static string MenuScene(string server = "http://payment.example/")
	{
		StringBuilder scene = new StringBuilder();
		scene.Append("object Ctrl\n  + dfPanel\n  + PlayEvents\n  + Menu menuPanels=[@Ctrl/P0;@Ctrl/P1;@Ctrl/P2;@Ctrl/P3;@Ctrl/P4;@Ctrl/P5;@Ctrl/P6;@Ctrl/P7;@Ctrl/P8;@Ctrl/P9;@Ctrl/P10] " +
			"activeTextBox=@Ctrl/P1/Code signPhoneBox=@Ctrl/P1/Phone Btn_Sign=@Ctrl/P1/Btn_SignUp " +
			"BtnLeft=@Ctrl/Left BtnRight=@Ctrl/Right joystickBt=@Ctrl/Joy pathfindBt=@Ctrl/Path currentAllStarsLabel=@Ctrl/Stars " +
			"musicOpenLabel=@Ctrl/MusicOn musicCloseLabel=@Ctrl/MusicOff chapterItems=[@Ctrl/P4/Chapter2;@Ctrl/P4/Chapter3;@Ctrl/P4/Chapter4]\n");
		foreach (string b in new[] { "Left", "Right", "Joy", "Path", "P1/Btn_Start", "P1/Btn_Gift", "P1/Btn_SignUp", "P8/Btn_GiftOK" })
			scene.Append("object Ctrl/" + b + "\n  + dfButton\n");
		foreach (string l in new[] { "Stars", "MusicOn", "MusicOff", "ChapterName", "P8/Title", "P8/Content" }) scene.Append("object Ctrl/" + l + "\n  + dfLabel\n");
		scene.Append("object Ctrl/P1/Code\n  + dfTextbox\nobject Ctrl/P1/Phone\n  + dfTextbox\n");
		scene.Append("object Ctrl/Message\n  + xmMessageMenu titleLabel=@Ctrl/P8/Title contentLabel=@Ctrl/P8/Content\n");
		scene.Append("object SDK\n  + xmStoreSDK useActiveCode=\"" + server + "UseActiveCode\" activeSignUpURL=\"" + server + "ActivityRegistration\"\n");
		for (int p = 0; p <= 10; p++) if (p != 6) scene.Append("object Ctrl/P" + p + "\n  + dfPanel\n");
		for (int c = 2; c <= 4; c++) scene.Append("object Ctrl/P4/Chapter" + c + "\n  + dfButton\n  + xmChapterItem chapterId=" + c + "\n");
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
			"  + xmLevelSelectPanel mChapterName=@Ctrl/ChapterName coverFlow=@Ctrl/P6 levelPanel=@Ctrl/P6 chapter5NextNeed=@Ctrl/P6/Need allLevelButtons=[" + buttons + "]\n" +
			"object Ctrl/P6/Need\n  + dfLabel\n");
		return scene.ToString();
	}

	static void NewGame()
	{
		Host.Reset();
		Host.Echo = false;
		GameObject game = new GameObject("csGameManager");
		Object.DontDestroyOnLoad(game);
		csGameManager.Game = game.AddComponent<csGameManager>();
		xmGameData.ResetLevelData();
	}

	static void Click(string path)
	{
		InputFile.LoadText((Time.frameCount + 1) + " click " + path + "\n");
		Host.Run(2);
	}

	// G17: back from a level (Menu.currentPage SelectLevel), xmLevelSelectPanel fills chapter 1's level eggs from
	// xmGameData as Menu.Awake reloaded it from the prefs: a passed level opens the next one, later ones stay locked,
	// a level with stars stays open. A click on a locked egg does nothing; a click on an open one loads its level.
	// Back from a bonus level, chapter 5 opens one level for each 25 stars of chapters 1-4 (27: level 1 only).
	[Fact]
	public void G17_LevelPageOpensPassedLevelsAndLoadsTheClickedOne()
	{
		NewGame();
		xmGameData.chapter1LevelDatas[2] = 5;	// level 1 passed, as xmGameEnd leaves it
		xmGameData.level1StarNum[1] = 2;
		xmGameData.level1StarNum[5] = 1;	// stars kept, the level's state not
		xmGameData.SaveLevelData();
		xmGameData.chapter1LevelDatas[2] = 0;
		xmGameData.selectChapterNum = 1;
		Menu.currentPage = Menu.MenuPageType.SelectLevel;

		Host.LoadSceneText("Menu", MenuScene());
		Host.Run(3);

		Assert.Equal(5, xmGameData.chapter1LevelDatas[2]);
		Assert.Equal("3/396", GameObject.Find("Stars").GetComponent<dfLabel>().Text);
		Assert.Equal("Welk Labs", GameObject.Find("ChapterName").GetComponent<dfLabel>().Text);
		xmLevelItem level2 = Host.FindPath("Ctrl/P6/Btn_LevelItem2").GetComponent<xmLevelItem>();
		xmLevelItem level3 = Host.FindPath("Ctrl/P6/Btn_LevelItem3").GetComponent<xmLevelItem>();
		Assert.False(level2.isLock);
		Assert.True(level3.isLock);
		Assert.Equal("egg2", level3.GetComponent<dfButton>().BackgroundSprite);
		Assert.False(Host.FindPath("Ctrl/P6/Btn_LevelItem5").GetComponent<xmLevelItem>().isLock);

		InputFile.LoadText((Time.frameCount + 1) + " click Ctrl/P6/Btn_LevelItem3\n");
		Host.Run(5);
		Assert.Equal("Menu", SceneManager.GetActiveScene().name);
		InputFile.LoadText((Time.frameCount + 1) + " click Ctrl/P6/Btn_LevelItem2\n");
		Host.Run(5);
		Assert.Equal("Level2", SceneManager.GetActiveScene().name);
		Assert.Equal(2, xmGameData.selectLevelNum);
		Assert.Equal(2, xmGameData.selectChapterLevelNum);

		for (int i = 1; i <= 8; i++) xmGameData.level2StarNum[i] = 3;
		xmGameData.SaveLevelData();
		xmGameData.selectChapterNum = 5;
		Menu.currentPage = Menu.MenuPageType.SelectLevel;
		Host.LoadSceneText("Menu", MenuScene());
		Host.Run(3);
		Assert.False(Host.FindPath("Ctrl/P6/Btn_LevelItem1").GetComponent<xmLevelItem>().isLock);
		Assert.True(Host.FindPath("Ctrl/P6/Btn_LevelItem2").GetComponent<xmLevelItem>().isLock);
		Assert.Equal("开启下一关还需要:23", Host.FindPath("Ctrl/P6/Need").GetComponent<dfLabel>().Text);
	}

	// G17: the start page's Btn_Start (PlayEvents) opens the chapter page and hides the start page; a locked
	// chapter asks the billing for it, which answers unpaid, so it stays locked; a chapter opened by passing the
	// one before it (xmChapterItem) selects that chapter and fills the level page with its level ids.
	[Fact]
	public void G17_MenuPagesLeadToTheChosenChapter()
	{
		NewGame();
		xmGameData.chapter2LevelDatas[1] = 5;	// chapter 1 passed
		xmGameData.SaveLevelData();
		xmGameData.selectChapterNum = 1;
		Menu.currentPage = Menu.MenuPageType.Menu;
		Host.LoadSceneText("Menu", MenuScene());
		Host.Run(2);
		Assert.True(Host.FindPath("Ctrl/P1").activeSelf);
		Assert.False(Host.FindPath("Ctrl/P6").activeSelf);

		Click("Ctrl/P1/Btn_Start");
		Assert.True(Host.FindPath("Ctrl/P4").activeSelf);
		Assert.False(Host.FindPath("Ctrl/P1").activeSelf);

		Click("Ctrl/P4/Chapter3");
		Assert.True(Host.FindPath("Ctrl/P4").activeSelf);
		Assert.Equal(1, xmGameData.selectChapterNum);
		Assert.Contains(Host.Output, line => line.Contains("NormalPay(7)") && line.Contains("not paid"));
		Assert.True(Host.FindPath("Ctrl/P4/Chapter3").GetComponent<xmChapterItem>().isLock);

		Click("Ctrl/P4/Chapter2");
		Assert.False(Host.FindPath("Ctrl/P4").activeSelf);
		Assert.True(Host.FindPath("Ctrl/P6").activeSelf);
		Assert.Equal(2, xmGameData.selectChapterNum);
		Assert.Equal("Testing Facility", GameObject.Find("ChapterName").GetComponent<dfLabel>().Text);
		xmLevelItem level1 = Host.FindPath("Ctrl/P6/Btn_LevelItem1").GetComponent<xmLevelItem>();
		Assert.Equal(37, level1.levelId);
		Assert.False(level1.isLock);
		Assert.True(Host.FindPath("Ctrl/P6/Btn_LevelItem2").GetComponent<xmLevelItem>().isLock);
	}

	// A level of chapter 1 as the level page starts it: the game's boot, then a level scene (LevelTests.Play) whose
	// LevelScript instantiates the level UI csGameUI (xmGameUI and its pages) from the game's Resources, with a finish pad.
	const string UI = "csGameUI(Clone)/";

	static void StartLevel(string extra = "")
	{
		LevelTests.Play("object Pad pos=20,0,5\n  + BoxCollider isTrigger=true\n  + FinishPadTrigger\n" + extra, "", () =>
		{
			xmGameData.ResetLevelData();
			xmGameData.selectChapterLevelNum = 1;
		});
		Host.Run(150);	// xmCurrentChallange takes the level's challenge after 2 s
	}

	static bool Shown(string page) { return Host.FindPath(UI + page).GetComponent<dfPanel>().IsVisible; }

	// G18: the player reaching the finish pad ends the level (csGameManager.LevelCompleted): xmGameEnd rates it,
	// here two marks (level done, not seen; no crystal), titles the end page "2/3", keeps the stars, opens the next
	// level and saves. The end page's restart button replays it: seen by a scientist this time, the run loses the
	// challenge mark ("1/3") and the worse rating leaves the saved two stars. The end page's next button plays level 2.
	[Fact]
	public void G18_FinishedLevelShowsItsRatingUnlocksTheNextAndSaves()
	{
		StartLevel();
		Assert.Equal("挑战:逃脱", GameObject.Find("ChLabel").GetComponent<dfLabel>().Text);

		InputFile.LoadText((Time.frameCount + 1) + " trigger Pad Player enter\n");
		Host.Run(135);
		Assert.True(Shown("G6"));
		Assert.Equal("2/3", GameObject.Find("EndTitle").GetComponent<dfLabel>().Text);
		Assert.Equal("no hook", GameObject.Find("S2").GetComponent<dfSprite>().SpriteName);
		Assert.Equal("Hook", GameObject.Find("S3").GetComponent<dfSprite>().SpriteName);
		xmGameData.ResetLevelData();	// back from what was saved
		Assert.Equal(2, xmGameData.level1StarNum[1]);
		Assert.Equal(5, xmGameData.chapter1LevelDatas[2]);
		Assert.Equal(0, xmGameData.chapter1LevelDatas[3]);
		Assert.Contains(Host.Output, line => line.Contains("CompleteGame(1, 1, 2)"));

		string level = System.IO.Path.Combine(Host.ScenesDir, "Level1.scene");
		System.IO.File.AppendAllText(level, "object Sounds\n  + AudioSource\n  + AudioManager alarm=@Sounds\n" +
			"object Scientist pos=15,0,5 rot=0,-90,0\n  + Animation\n  + Animator\n" +
			"  + NPC_WelkScientist RoamingWaypoints=[15,0,5;15,0,6] Assailants=[] y_animator=@Scientist remote=@Scientist/Remote pAlerted=asset:FX\n" +
			"object Scientist/Remote\n  + MeshRenderer\n");
		Click(UI + "G6/Btn_EndRestart");
		Host.Run(180);
		InputFile.LoadText((Time.frameCount + 1) + " trigger Pad Player enter\n");
		Host.Run(135);
		Assert.Equal("1/3", GameObject.Find("EndTitle").GetComponent<dfLabel>().Text);
		Assert.Equal("no hook", GameObject.Find("S3").GetComponent<dfSprite>().SpriteName);
		xmGameData.ResetLevelData();
		Assert.Equal(2, xmGameData.level1StarNum[1]);

		Click(UI + "G6/Btn_EndNext");
		Host.Run(35);
		Assert.Equal("Level2", SceneManager.GetActiveScene().name);
		Assert.Equal(2, xmGameData.selectLevelNum);
	}

	// G18/G20: with no item left, the item button asks to go to the store, its OK opens the store page and the store's
	// back button returns to the HUD; Escape pauses the level and the pause page's continue button resumes it; paused
	// again by the HUD's pause button (the pause page, time stopped at 1e-17), its back button returns to the HUD,
	// where an item in hand is used and counted down; paused once more, its menu button goes to the menu through the
	// Loading scene.
	[Fact]
	public void G18_PauseAndTheItemButtonWithoutItemsLeadToTheStore()
	{
		StartLevel();
		Assert.True(Shown("G2"));

		csGameManager.ControlScheme = csGameManager.ControlSchemes.PathDrawing;	// the path scheme, no line drawer
		Click(UI + "G2/Btn_Item1");
		csGameManager.ControlScheme = csGameManager.ControlSchemes.JoystickLoose;
		Assert.True(Shown("Msg"));
		Assert.Equal("道具不足\n是否进入商店购买", GameObject.Find("Text").GetComponent<dfLabel>().Text);
		Click(UI + "Msg/Right");
		Assert.False(Shown("Msg"));
		Assert.True(Shown("G5"));
		Click(UI + "G5/Btn_StoreBack");
		Assert.True(Shown("G2"));
		Assert.False(Shown("G5"));
		Assert.Equal(0, xmGameData.gameItem1Num);

		InputFile.LoadText((Time.frameCount + 1) + " key Escape down\n" + (Time.frameCount + 2) + " key Escape up\n");
		Host.Run(3);
		Assert.True(Shown("G3"));
		Assert.False(csGameManager.GameplayActive);
		Assert.True(Time.timeScale < 0.001f);
		Click(UI + "G3/Btn_StartTab");
		Assert.True(csGameManager.GameplayActive);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Shown("G2"));
		Assert.False(Shown("G3"));

		System.IO.File.WriteAllText(System.IO.Path.Combine(Host.ScenesDir, "Loading.scene"),
			"object Fade\n  + dfSprite\n  + dfTweenColor32\n  + xmtransLoading sprite=@Fade tweenHide=@Fade tweenShow=@Fade\n");
		System.IO.File.WriteAllText(System.IO.Path.Combine(Host.ScenesDir, "Menu.scene"), "object Title\n");
		Click(UI + "G2/Btn_Pause");
		Assert.True(Shown("G3"));
		Assert.False(Shown("G2"));
		Assert.True(Time.timeScale < 0.001f);
		Click(UI + "G3/Btn_PauseBack");
		Assert.False(Shown("G3"));
		Assert.True(Shown("G2"));
		Assert.True(csGameManager.GameplayActive);
		Assert.Equal(1f, Time.timeScale);
		xmGameData.gameItem1Num = 2;	// two speed items in hand (a gift code gives some, G19)
		Click(UI + "G2/Btn_Item1");
		Assert.Equal("1", GameObject.Find("N1").GetComponent<dfLabel>().Text);
		Assert.Equal(1, xmGameData.gameItem1Num);
		Click(UI + "G2/Btn_Pause");
		Click(UI + "G3/Btn_Menu");
		Host.Run(620);
		Assert.Equal("Menu", SceneManager.GetActiveScene().name);
	}

	// A loopback payment server: a gift code "GOOD" is accepted ("00"), others are not ("01"); a sign-up succeeds.
	static HttpListener PaymentServer(out string url)
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		url = "http://127.0.0.1:" + port + "/";
		HttpListener server = new HttpListener();
		server.Prefixes.Add(url);
		server.Start();
		new Thread(() =>
		{
			while (server.IsListening)
			{
				HttpListenerContext context;
				try { context = server.GetContext(); } catch (HttpListenerException) { return; } catch (System.ObjectDisposedException) { return; }
				string message = context.Request.QueryString["message"] ?? "";
				string reply = context.Request.Url.AbsolutePath.EndsWith("UseActiveCode") ? (message.Contains("\"GOOD\"") ? "{\"result\":\"00\"}" : "{\"result\":\"01\"}")
					: "{\"result\":\"00\"}";
				byte[] body = Encoding.UTF8.GetBytes(reply);
				context.Response.OutputStream.Write(body, 0, body.Length);
				context.Response.Close();
			}
		}) { IsBackground = true }.Start();
		return server;
	}

	// G19: the gift code goes to the payment server (a setting, here a loopback server): an accepted code gives
	// 1000 coins and 5 of items 1 and 2 and saves; a failed request (server gone) takes the wrong-code path and
	// gives nothing; a sign-up with an 11-digit phone is accepted and marks "Signed".
	[Fact]
	public void G19_GiftCodeAndSignUpAskThePaymentServer()
	{
		string url;
		HttpListener server = PaymentServer(out url);
		try
		{
			NewGame();
			xmGameData.SaveLevelData();
			Menu.currentPage = Menu.MenuPageType.Menu;
			Host.LoadSceneText("Menu", MenuScene(url));
			Host.Run(2);

			Click("Ctrl/P1/Code");
			InputFile.Do("type", new[] { "GOOD" });
			Click("Ctrl/P1/Btn_Gift");
			Assert.True(Host.FindPath("Ctrl/P8").activeSelf);
			Assert.Equal("恭喜,激活成功！", Host.FindPath("Ctrl/P8/Title").GetComponent<dfLabel>().Text);
			xmGameData.ResetLevelData();
			Assert.Equal("1000", xmGameData.currentCoins);
			Assert.Equal(5, xmGameData.gameItem2Num);
			Click("Ctrl/P8/Btn_GiftOK");
			Assert.True(Host.FindPath("Ctrl/P1").activeSelf);

			server.Stop();
			Click("Ctrl/P1/Btn_Gift");
			Assert.Equal("激活码错误！", Host.FindPath("Ctrl/P8/Title").GetComponent<dfLabel>().Text);
			Assert.Equal("1000", xmGameData.currentCoins);
			Click("Ctrl/P8/Btn_GiftOK");

			server = PaymentServer(out url);
			Host.FindPath("SDK").GetComponent<xmStoreSDK>().activeSignUpURL = url + "ActivityRegistration";
			Click("Ctrl/P1/Phone");
			InputFile.Do("type", new[] { "13800000000" });
			Click("Ctrl/P1/Btn_SignUp");
			Assert.Equal("报名成功", Host.FindPath("Ctrl/P8/Content").GetComponent<dfLabel>().Text);
			Assert.Equal(5, PlayerPrefs.GetInt("Signed"));
			Assert.False(Menu.instance.isSigning);
		}
		finally
		{
			server.Close();
		}
	}

	// G19: the lucky box in a level asks the billing for crystals (NormalPay 4) through the store SDK (here in the
	// level: the boot scene has none); the billing answers unpaid, so nothing is credited, in the game's data or
	// in what it saved, and the box stays unbought.
	[Fact]
	public void G19_LuckyBoxPurchaseStaysUnpaid()
	{
		StartLevel("object Box pos=8,0,5\n  + BoxCollider isTrigger=true\n  + Pickup_Lucky poof=asset:Poof\nobject SDK\n  + xmStoreSDK\n");
		InputFile.Do("trigger", new[] { "Box", "Player", "enter" });
		Host.Run(2);
		Click(UI + "G9/Btn_LuckyBox_Ok");
		Assert.True(Shown("G10"));
		Assert.True(Shown("G10/Box"));
		Click(UI + "G10/Box/Right");
		Host.Run(60);
		Assert.Contains(Host.Output, line => line.Contains("NormalPay(4)") && line.Contains("not paid"));
		Assert.Equal("0", xmGameData.currentCrystal);
		Assert.Equal("0", xmGameData.currentCoins);
		xmGameData.ResetLevelData();	// back from what was saved
		Assert.Equal("0", xmGameData.currentCrystal);
		Assert.Equal("0", xmGameData.currentCoins);
		Assert.False(PlayerPrefs.HasKey("LuckyBox1"));
	}

	// G19: the store's data tables (Resources/Texts) as xmStoreDataReader reads them: the characters' store rows
	// and hero rows, the props with their currency, the pets with their skill. The store page's item 3 shows its
	// name, count, price (xmGameData.storeItemsPrice, none yet: 0) and buy label; its character 2, not owned, shows
	// its name, its description, its price and the unlock label.
	[Fact]
	public void G19_StoreReadsItsDataTables()
	{
		NewGame();
		Host.ResourceDirs.Add(Repo.File("002_braribexADUnity/Resources"));
		string scene = "object Store\n  + xmStoreDataReader\n" +
			"object Item\n  + xmStoreItem id=3 ItemName=@Item/Name ItemSellNum=@Item/Num ItemStateLabel=@Item/Price ButtonStateLabel=@Item/Button\n" +
			"object Character\n  + xmStoreCharacterItem id=2 ItemName=@Character/Name ItemInfor=@Character/Infor ItemStateLabel=@Character/Price " +
			"ButtonStateLabel=@Character/Button ItemBg=@Character/Bg LockBg=@Character/Lock CharacterIcon=@Character/Icon\n" +
			"object Character/Bg\n  + dfSprite\nobject Character/Lock\n  + dfSprite\nobject Character/Icon\n  + dfSprite\n";
		foreach (string label in new[] { "Item/Name", "Item/Num", "Item/Price", "Item/Button", "Character/Name", "Character/Infor", "Character/Price", "Character/Button" })
			scene += "object " + label + "\n  + dfLabel\n";
		Host.LoadSceneText("Store", scene);
		Host.Run(1);
		System.Func<string, string> text = path => Host.FindPath(path).GetComponent<dfLabel>().Text;
		Assert.Equal(new[] { "糖果", "x3", "0宝石", "购买" }, new[] { text("Item/Name"), text("Item/Num"), text("Item/Price"), text("Item/Button") });
		Assert.Equal(new[] { "天天", "不容易被敌人发现", "888金币", "解锁" },
			new[] { text("Character/Name"), text("Character/Infor"), text("Character/Price"), text("Character/Button") });
		xmStoreDataReader store = xmStoreDataReader.Instance;
		Assert.Equal(200, store.m_storeCharacterItemData[EHeroType.Croc].m_Price);
		Assert.True(store.m_storeCharacterItemData[EHeroType.Croc].m_IsNew);
		Assert.Equal(EHeroType.Jack, store.m_StoreHeroInfoList[0].m_HeroType);
		Assert.Equal(100, store.m_storeWeaponItemData[WeaponType.Axe].m_Price);
		Assert.Equal(MoneyType.Dimand, store.m_storePropItemData[PropType.FrozenTrap].m_MoneyType);
		Assert.Equal(PropType.PuppetDoll, store.m_StorePropInfoList[0].m_propType);
		Assert.Equal(10, store.m_storePetItemData[PetType.Pet01].m_Material1Num);
		Assert.NotNull(store.m_StorePetInfoList[0]);
	}

	// G20: the uGUI menu (xmMenu over xmUIManagerBase): at start the menu page shows; the story button opens the
	// level page (menu body hidden, store button hidden, back button on); the top bar's back button returns to the
	// menu page with the store button on again; the coin button opens the coin shop with no back action, and its
	// back button still returns. The pet store's back button returns too; the character store's coin button opens
	// the coin shop, whose back button reopens the character store, whose back button returns to the menu.
	[Fact]
	public void G20_UguiMenuOpensPagesAndGoesBack()
	{
		NewGame();
		Host.LoadSceneText("MainMenu",
			"object UIRoot\n  + xmMenu\n" +
			"object UIRoot/MenuPage/Body/Story\n  + Button onClick=[@UIRoot:xmMenu.Btn_GameStory]\n" +
			"object UIRoot/MenuPage/Body/Coin\n  + Button onClick=[@UIRoot/MenuPage:xmPanelMenu.OnCoinButtonClick]\n" +
			"object UIRoot/Top/Back\n  + Button\nobject UIRoot/Top/Store\n  + Button\n" +
			"object UIRoot/Top\n  + xmPanelMenuTop m_btnBack=@UIRoot/Top/Back m_btnStore=@UIRoot/Top/Store\n" +
			"object UIRoot/MenuPage\n  + xmPanelMenu m_menuType=Menu m_panelObj=@UIRoot/MenuPage/Body m_topPanel=@UIRoot/Top\n" +
			"object UIRoot/LevelSelect\n  + xmPanelLevelSelect m_menuType=LevelSelect\nobject UIRoot/Shop\n  + xmPanelShop m_menuType=ShopCrystal\n" +
			"object UIRoot/MenuPage/Body/Pet\n  + Button onClick=[@UIRoot:xmMenu.ToStorePet]\nobject UIRoot/Pets\n  + xmPanelStorePet m_menuType=StorePet\n" +
			"object UIRoot/MenuPage/Body/Hero/Btn0\n  + Button onClick=[@UIRoot/MenuPage/Body/Hero:xmStoreCharacterRef.ToCoinShopAction]\n" +
			"object UIRoot/MenuPage/Body/Hero/Btn1\n  + Button\nobject UIRoot/MenuPage/Body/Hero/Btn2\n  + Button\nobject UIRoot/MenuPage/Body/Hero\n  + xmStoreCharacterRef\n");
		Host.Run(2);
		Assert.True(Host.FindPath("UIRoot/MenuPage/Body").activeSelf);
		Assert.False(Host.FindPath("UIRoot/LevelSelect").activeSelf);

		Click("UIRoot/MenuPage/Body/Story");
		Assert.Equal(MENUTYPE.LevelSelect, xmMenu.instance.m_menuType);
		Assert.True(Host.FindPath("UIRoot/LevelSelect").activeSelf);
		Assert.False(Host.FindPath("UIRoot/MenuPage/Body").activeSelf);
		Assert.False(Host.FindPath("UIRoot/Top/Store").activeSelf);
		Assert.True(Host.FindPath("UIRoot/Top/Back").activeSelf);

		Click("UIRoot/Top/Back");
		Assert.True(Host.FindPath("UIRoot/MenuPage/Body").activeSelf);
		Assert.False(Host.FindPath("UIRoot/LevelSelect").activeSelf);
		Assert.True(Host.FindPath("UIRoot/Top/Store").activeSelf);
		Assert.False(Host.FindPath("UIRoot/Top/Back").activeSelf);

		Click("UIRoot/MenuPage/Body/Coin");
		Assert.True(Host.FindPath("UIRoot/Shop").activeSelf);
		Assert.False(Host.FindPath("UIRoot/Top/Store").activeSelf);
		Click("UIRoot/Top/Back");
		Assert.True(Host.FindPath("UIRoot/MenuPage/Body").activeSelf);
		Assert.False(Host.FindPath("UIRoot/Shop").activeSelf);

		Click("UIRoot/MenuPage/Body/Pet");
		Assert.True(Host.FindPath("UIRoot/Pets").activeSelf);
		Click("UIRoot/Top/Back");
		Assert.True(Host.FindPath("UIRoot/MenuPage/Body").activeSelf);
		Assert.False(Host.FindPath("UIRoot/Pets").activeSelf);

		Click("UIRoot/MenuPage/Body/Hero/Btn0");
		Assert.True(Host.FindPath("UIRoot/Shop").activeSelf);
		Click("UIRoot/Top/Back");
		Assert.Equal(MENUTYPE.StoreCharacter, xmMenu.instance.m_menuType);
		Click("UIRoot/Top/Back");
		Assert.True(Host.FindPath("UIRoot/MenuPage/Body").activeSelf);
		Assert.DoesNotContain(Host.Output, l => l.Contains("Exception"));
	}

	// The arena: xmGameManager, the pools (monsters by kind, effects, shots), the spawn manager with two spawn
	// points, xmMenuInGame with the in-game page (key panel), the win and fail pages and the item popup.
	static void LoadArena()
	{
		NewGame();
		Host.ResourceDirs.Add(Repo.File("002_braribexADUnity/Resources"));
		xmGameSettings.m_currentGameWave = 1;
		xmGameSettings.m_GamePlayMode = GamePlayMode.Endless;
		xmGameSettings.m_selectMapIndex = 1;
		StringBuilder scene = new StringBuilder();
		scene.Append("object _GameCam\n  + Camera\nobject Game\n  + xmGameManager\nobject Audio\n  + AudioSource\n  + xmAudioManager\n");
		foreach (string kind in new[] { "Skeleton", "Wolf" })
			scene.Append("object " + kind + "Prefab prefab\n  + SphereCollider\n  + xmMstNormal m_enemyType=" + kind + "\n");
		scene.Append("object FxPrefab prefab\nobject ShotPrefab prefab\n  + xmProjectileNormal\n");
		scene.Append("object Cache\n  + xmCacheManager\nobject Cache/Mst\n  + xmMstCache m_Type=MonsterNormal m_MstPrefabs=[@SkeletonPrefab;@WolfPrefab]\n");
		foreach (string pool in new[] { "BloodEffect", "AttackEffect", "HitEffectWhite" })
			scene.Append("object Cache/" + pool + "\n  + xmCache m_Type=" + pool + " Prefab=@FxPrefab MaxCount=1\n");
		scene.Append("object Cache/Shots\n  + xmCache m_Type=NormalTest Prefab=@ShotPrefab MaxCount=1\n");
		scene.Append("object Spawn0 tag=SpawnPosition pos=0,0,20\nobject Spawn1 tag=SpawnPosition pos=0,0,10\nobject Spawner\n  + xmSpawnManager\n");
		scene.Append("object InGameUI\n  + xmMenuInGame m_menuType=InGame\n");
		scene.Append("object InGameUI/InGame/Keys/K1\n  + UnityEngine.UI.Image\n  + Animator\nobject InGameUI/InGame/Keys/K2\n  + UnityEngine.UI.Image\n  + Animator\n" +
			"object InGameUI/InGame/Keys\n  + xmKeyPanel anim1=@InGameUI/InGame/Keys/K1 anim2=@InGameUI/InGame/Keys/K2 img1=@InGameUI/InGame/Keys/K1 img2=@InGameUI/InGame/Keys/K2\n" +
			"object InGameUI/InGame\n  + xmPanelInGame m_menuType=InGame\n");
		StringBuilder items = new StringBuilder();
		for (int i = 0; i < 4; i++)
		{
			scene.Append("object InGameUI/Win/M" + i + "\n  + UnityEngine.UI.Text\n  + Animator\n  + xmMsgItem m_text=@InGameUI/Win/M" + i + " anim=@InGameUI/Win/M" + i + "\n");
			items.Append((i > 0 ? ";" : "") + "@InGameUI/Win/M" + i);
		}
		scene.Append("object InGameUI/Win/Continue\n  + Button\nobject InGameUI/Win\n  + xmPanelWin m_menuType=Win m_continueBtn=@InGameUI/Win/Continue msgList=[" + items + "]\n");
		scene.Append("object InGameUI/Fail\n  + xmPanelFail m_menuType=Fail\n");
		scene.Append("object InGameUI/Popup/Text\n  + UnityEngine.UI.Text\nobject InGameUI/Popup\n  + RectTransform\n  + xmPopupGetItem m_menuType=PopupGetItem1 m_Text=@InGameUI/Popup/Text\n");
		Host.LoadSceneText("Level1", scene.ToString());
	}

	// G20: 3 s in (endless mode), wave 1 of Data_SpawnMap1 (2 Skeleton, 1 Wolf) comes out of the monster pool
	// with its Data_Mst stats; a player's shot (a pooled projectile) damages the monster it reaches through
	// xmGameManager's damage pool; the monster dies, leaves the wave list, adds to the kill count and adds to the
	// score the item number (1-4) its popup shows (the kill reward, KilledAwardResult, does nothing); 3 s later it
	// is back in the pool, which gives it out again, and wave 1 goes on with the two left, all without a fault.
	[Fact]
	public void G20_WaveSpawnsMonstersByKindAndAShotKillsOne()
	{
		LoadArena();
		Host.Run(200);
		xmGameManager game = xmGameManager.Instance;
		Assert.Equal(3, game.m_currentMstList.Count);
		Assert.Equal(2, game.m_currentMstList.FindAll(m => m.m_enemyType == EnemyType.Skeleton).Count);
		xmMstBase wolf = game.m_currentMstList.Find(m => m.m_enemyType == EnemyType.Wolf);
		Assert.True(wolf.gameObject.activeSelf);
		Assert.Equal(60, wolf.m_mstInfor.Health);
		xmMstBase[] wave = game.m_currentMstList.ToArray();

		GameObject shot = xmCacheManager.m_Instance.Get(CacheType.NormalTest);
		shot.AddComponent<SphereCollider>();
		xmProjectile projectile = shot.GetComponent<xmProjectile>();
		projectile.Init(WeaponType.Axe, new Vector3(0, 0, 0), Quaternion.identity, 100, 20f);
		projectile.isFromPlayer = true;
		shot._SetActiveRecursively(true);
		Host.Run(120);
		xmMstBase killed = System.Array.Find(wave, m => !game.m_currentMstList.Contains(m));
		Assert.Equal(2, game.m_currentMstList.Count);
		Assert.True(killed.m_IsDead);
		Assert.Equal(1, game.m_KilledMstNum);
		Assert.InRange(game.Score, 1, 4);
		Assert.Equal(game.Score.ToString(), Host.FindPath("InGameUI/Popup/Text").GetComponent<Text>().text);
		Host.Run(200);
		Assert.DoesNotContain(Host.Output, line => line.Contains("Exception"));
		Assert.Equal(2, game.m_currentMstList.FindAll(m => m.gameObject.activeSelf).Count);
		Assert.False(killed.gameObject.activeSelf);
		Assert.Same(killed.gameObject, xmCacheManager.m_Instance.Get(CacheType.MonsterNormal, (int)killed.m_enemyType));
		Assert.Equal(1, xmGameSettings.m_currentGameWave);
	}

	// G20: with a single spawn point the whole of wave 1 comes out there.
	[Fact]
	public void G20_OneSpawnPointSpawnsTheWave()
	{
		LoadArena();
		Host.FindPath("Spawner").GetComponent<xmSpawnManager>().m_spawnPosList = new[] { Host.FindPath("Spawn0") };
		Host.Run(200);
		Assert.Equal(3, xmGameManager.Instance.m_currentMstList.Count);
	}

	// G20: both keys (xmGameManager.GetKey) show on the in-game key panel and win the level 3 s later; a wrong
	// number in the 3,1,4,1,5,9,2,6 puzzle fails it (fail music, then the fail page).
	[Fact]
	public void G20_KeysWinTheLevelAndAWrongNumberFailsIt()
	{
		LoadArena();
		Host.Run(2);
		xmGameManager.Instance.GetKey(KEYTYPE.Left);
		xmGameManager.Instance.GetKey(KEYTYPE.Right);
		Assert.True(Host.FindPath("InGameUI/InGame/Keys/K1").GetComponent<Image>().enabled);
		Assert.True(Host.FindPath("InGameUI/InGame/Keys/K2").GetComponent<Image>().enabled);
		Host.Run(190);
		Assert.Equal(MENUTYPE.Win, xmMenuInGame.instance.m_menuType);
		Assert.True(Host.FindPath("InGameUI/Win").activeSelf);
		Assert.False(Host.FindPath("InGameUI/InGame").activeSelf);
		Assert.True(xmGameSettings.GameIsPause);

		LoadArena();
		Host.Run(2);
		foreach (int n in new[] { 3, 1, 4, 2 }) xmGameManager.Instance.GotNum(n);
		Host.Run(70);
		Assert.Equal(MENUTYPE.Fail, xmMenuInGame.instance.m_menuType);
		Assert.True(Host.FindPath("InGameUI/Fail").activeSelf);
		Assert.Contains(Host.Output, line => line.Contains("ChangeAudio"));
	}
}
