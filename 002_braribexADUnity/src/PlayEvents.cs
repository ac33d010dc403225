/*
 * Routes UI button clicks by the clicked control's GameObject name to the menu, the in-game UI,
 * the store and scene loading. Every click first plays the click sound and greys this component's
 * own dfButton. Menu cases call the static Menu.instance and game cases call xmGameUI.instance, so
 * each name must only be wired where its target exists. Returning to the menu sets
 * Menu.currentPage first so the menu's Awake opens the right page, and most scene loads are
 * delayed with Invoke.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayEvents : MonoBehaviour
{
    public enum ButtonState
    {
        Default,
        Focus,
        Hover,
        Pressed,
        Disabled
    }

    /// <summary>
    /// Only logs the new state.
    /// </summary>
    public void OnButtonStateChanged(dfControl control, ButtonState value)
    {
        Debug.Log(value);
    }
	
	public  void OnClick(dfControl control, dfMouseEventArgs mouseEvent)
	{
		csGameManager.PlaySound(csGameManager.sClick, Vector3.zero);
		if(gameObject.GetComponent<dfButton>() != null){
			// Tints this object's button, while the case below is chosen from the control
			// argument.
			gameObject.GetComponent<dfButton>().Color = new Color(0.5f,0.5f,0.5f);
		}
		// Names match exactly; an unknown name gets only the sound and the tint.
		switch(control.gameObject.name){
			case "Btn_Level1":
				Application.LoadLevel(1);
				break;
			case "Btn_Start":
				// Page 4 is MenuPageType.SelectChapter.
				Menu.instance.OpenPage(4);
				csGameManager.SetTheme(csGameManager.sSelectMenu);
				break;
			case "Btn_left":
				Menu.instance.SelectLevelPageIndexLeft();
				break;
			case "Btn_right":
				Menu.instance.SelectLevelPageIndexRight();
				break;
			case "Btn_Menu":
				Time.timeScale = 1;
				// Tells the loading scene where to go next, then loads it asynchronously.
				xmtransLoading.loadTo = "Menu";
				Application.LoadLevelAsync("Loading");
				break;
			case "Btn_Restart":
				Application.LoadLevelAsync(Application.loadedLevel);
				break;
			case "Btn_Options":
				Menu.instance.Btn_Options();
				break;
			case "Btn_OptionsStart":
				Menu.instance.Btn_OptionsStart();
				break;
			case "Btn_MenuStore":
				Menu.instance.ToStore(Menu.MenuPageType.Menu);
				break;
			case "Btn_ChapterStore":
				Menu.instance.ToStore(Menu.MenuPageType.SelectChapter);
				break;
			case "Btn_LevelStore":
				Menu.instance.ToStore(Menu.MenuPageType.SelectLevel);
				break;
			case "Btn_GameStore":
				xmGameUI.instance.ToStore(xmGameUI.GameUIType.HUD);
				break;
			case "Btn_PauseStore":
				xmGameUI.instance.ToStore(xmGameUI.GameUIType.Pause);
				break;
			case "Btn_StoreBack":
				// The store exists in both menu and game scenes; the menu owner is checked first,
				// then the game UI.
				if(Menu.instance != null){
					Menu.instance.StoreBack();
				}else if(xmGameUI.instance != null){
					xmGameUI.instance.StoreBack();
				}
				break;
			case "Btn_Buttom":
				Menu.instance.Btn_ButtomPanel();
				break;
			case "Btn_MenuHelp":
				Help();
				break;
			case "Btn_Help":
				if(xmHelpMenu.instance != null){
					xmHelpMenu.instance.Init();
				}
				break;
			case "Btn_StartLevel":
				Menu.instance.Btn_StartLevel();
				break;
			case "Btn_Movies":
			break;
			case "Btn_More":
			if(Menu.gameBuildTarget == Menu.BuildTarget.DianXin){
				Application.OpenURL("http://wapgame.189.cn");
			}else if(Menu.gameBuildTarget == Menu.BuildTarget.ChinaMobileJiDi){
				xmStoreSDK.instance.MoreGame();
			}else if(Menu.gameBuildTarget == Menu.BuildTarget.ChinaMobileMM || 
				Menu.gameBuildTarget == Menu.BuildTarget.LianTong || 
				Menu.gameBuildTarget == Menu.BuildTarget.BaiDu){
				
			}
			break;
			case "Btn_Audio":
			break;
			case "Btn_Music":
			Menu.instance.MusicBt();
			break;
			case "Btn_Pause":
				// A tiny nonzero scale effectively stops gameplay; Btn_PauseBack and the menu's
				// Update restore 1.
				Time.timeScale = 0.00000000000000001f;
				csGameManager.GameplayActive = false;
				xmGameData.SaveLevelData();
				xmGameUI.instance.ToPage(xmGameUI.GameUIType.Pause);
			break;
			case "Btn_PauseBack":
				csGameManager.GameplayActive = true;
				Time.timeScale = 1;
				xmGameUI.instance.ToPage(xmGameUI.GameUIType.HUD);
			break;
			case "Btn_SelectLevel":
				Time.timeScale = 1;
				// Chapter number 0 sends the player to chapter select, and any other number to
				// level select.
				if(xmGameData.selectChapterNum == 0){
					Menu.currentPage =  Menu.MenuPageType.SelectChapter;
				}else{
					Menu.currentPage = Menu.MenuPageType.SelectLevel;
				}
				Invoke("LoadToMenu",0.5f);
			break;
			case "Btn_ChapterBack":
				csGameManager.SetTheme(csGameManager.sStartMenu);
			break;
			case "Btn_Joystick":
				Menu.instance.ClickJoystick();
			break;
			case "Btn_PathFinding":
				Menu.instance.ClickPathFinding();
			break;
			case "Btn_StartTab":
				xmGameUI.instance.ToPage(xmGameUI.GameUIType.HUD);
			break;
			case "Btn_Item1":
			// Under path drawing, an item is bought only when there is no line drawer or it is not
			// drawing; other schemes buy at once. Btn_Item2 to Btn_Item4 follow the same rule.
			if(csGameManager.ControlScheme == csGameManager.ControlSchemes.PathDrawing){
				if(csGameManager.ActiveLineDrawer != null && csGameManager.ActiveLineDrawer.isDrawing){
					
				}else{
					xmGameUI.instance.BuyItem1();
				}
			}else{
				xmGameUI.instance.BuyItem1();
			}
			break;
			case "Btn_Item2":
			if(csGameManager.ControlScheme == csGameManager.ControlSchemes.PathDrawing){
				if(csGameManager.ActiveLineDrawer != null && csGameManager.ActiveLineDrawer.isDrawing){
					
				}else{
					xmGameUI.instance.BuyItem2();
				}
			}else{
				xmGameUI.instance.BuyItem2();
			}
			break;
			case "Btn_Item3":
			if(csGameManager.ControlScheme == csGameManager.ControlSchemes.PathDrawing){
				if(csGameManager.ActiveLineDrawer != null && csGameManager.ActiveLineDrawer.isDrawing){
					
				}else{
					xmGameUI.instance.BuyItem3();
				}
			}else{
				xmGameUI.instance.BuyItem3();
			}
			break;
			case "Btn_Item4":
			if(csGameManager.ControlScheme == csGameManager.ControlSchemes.PathDrawing){
				if(csGameManager.ActiveLineDrawer != null && csGameManager.ActiveLineDrawer.isDrawing){
					
				}else{
					xmGameUI.instance.BuyItem4();
				}
			}else{
				xmGameUI.instance.BuyItem4();
			}
			break;
			case "Btn_PauseMusic":
			break;
			case "Btn_PauseAudio":
			xmGameUI.instance.PauseMusic();
			break;
			case "Btn_EndMenu":
				// Shows the loading page, resets level stats and loads the menu after one second.
				xmGameUI.instance.ToPage(xmGameUI.GameUIType.Loading);
				Time.timeScale = 1;
				if(xmGameData.selectChapterNum == 0){
					Menu.currentPage =  Menu.MenuPageType.SelectChapter;
				}else{
					Menu.currentPage = Menu.MenuPageType.SelectLevel;
				}
				csGameManager.ResetLevelStats();
				Invoke("LoadToMenu",1);
			break;
			case "Btn_EndNext":
				xmGameUI.instance.ToPage(xmGameUI.GameUIType.Loading);
				// The old number is kept before GetNextLevelNum runs; LoadToLevel later builds the
				// scene name from xmGameData.selectLevelNum.
				int pre = xmGameData.selectLevelNum;
				xmGameData.GetNextLevelNum(xmGameData.selectLevelNum);
			//如果是最后一关
				if(pre == 163){
					Menu.currentPage = Menu.MenuPageType.SelectLevel;
					LoadToMenu();
				}else{
					csGameManager.ResetLevelStats();
					Invoke("LoadToLevel",0.5f);
				}
			break;
			case "Btn_EndRestart":
				xmGameUI.instance.ToPage(xmGameUI.GameUIType.Loading);
				csGameManager.ResetLevelStats();
				Invoke("LoadToRestart",0.5f);
			break;
			case "ChapterLabelCoin":
				// Coin and crystal labels open the store on the matching tab and record the page
				// to return to.
				Menu.instance.ToStore(Menu.MenuPageType.SelectChapter,Menu.StorePageType.coins);
				break;
			case "ChapterLabelCrystal":
				Menu.instance.ToStore(Menu.MenuPageType.SelectChapter,Menu.StorePageType.crystals);
				break;
			case "LevelLabelCoin":
				Menu.instance.ToStore(Menu.MenuPageType.SelectLevel,Menu.StorePageType.coins);
				break;
			case "LevelLabelCrystal":
				Menu.instance.ToStore(Menu.MenuPageType.SelectLevel,Menu.StorePageType.crystals);
				break;
			case "Btn_Gift":
				Menu.instance.GetGift();
				break;
			case "Btn_GiftOK":
				Debug.Log(xmMessageMenu.instance.code);
				// Code "06" leads to panel 10; any other code returns to panel 1.
				if(xmMessageMenu.instance.code == "06"){
					Menu.instance.OpenPage(10);
				}else{
					Menu.instance.OpenPage(1);	
				}
				break;
			case "Btn_SignUp":
				// Skips the request while Menu.isSigning is set; Menu.SignUpSuccess clears it.
				if(!Menu.instance.isSigning){
					Menu.instance.ActivitySignUp();
				}
				break;
			case "Btn_LuckyBox_Ok":	
				xmGameUI.instance.ToPage(xmGameUI.GameUIType.LuckyBox2);
				// The left button closes the box and the right button starts the gift purchase.
				MessageItemLuckyBox1.instance.Init(
						new MessageItemLuckyBox1.ClickFunction(CloseLuckyBox),
						new MessageItemLuckyBox1.ClickFunction(GetBoxGift));
				break;
			case "Btn_PauseJoystick":
				xmPauseCtrl.instance.ClickJoystick();
				break;
			case "Btn_PausePathFinding":
				xmPauseCtrl.instance.ClickPathFinding();
				break;
		}
	}
	
	private void ChangeCtrl(){
		if(csGameManager.ControlScheme == csGameManager.ControlSchemes.PathDrawing){
			csGameManager.ControlScheme = csGameManager.ControlSchemes.JoystickFixed;
			Destroy(GameObject.Find("Main").GetComponent<LineDrawer>());
			csGameManager.ActiveLineDrawer = null;
			Destroy(GameObject.Find("TargetPrefab(Clone)"));
		}else{
			csGameManager.ControlScheme = csGameManager.ControlSchemes.PathDrawing;
			csGameManager.ActiveLineDrawer = GameObject.Find("Main").AddComponent<LineDrawer>();
		}
		csGameManager.CameraController.SetTarget(csGameManager.Player.transform);
		Time.timeScale = 1;
		Time.timeScale = 0;
	}
	
	private void CloseLuckyBox(){
		MessageItemLuckyBox1.instance.Close();
	}
	
	private void GetBoxGift(){
		// Marks the gift on the game UI, then starts the crystal purchase.
		xmGameUI.instance.is13Gift = true;
		xmStoreSDK.instance.PurchaseCrystal1();
	}
	
	private void LoadToMenu(){
		Application.LoadLevelAsync("Menu");	
	}
	
	private void LoadToRestart(){
		Application.LoadLevelAsync(Application.loadedLevel);
	}
	
	private void LoadToLevel(){
		// Example: selectLevelNum 12 loads scene "Level12".
		Application.LoadLevelAsync("Level" + xmGameData.selectLevelNum.ToString());
	}
	
	private void Help(){
		string title = "提示";
		string message = "游戏中有专门的新手章节,可以去那里看一看.另外,在设置中也可以切换操作方式";
		// Shows a native dialog through the current Android activity's ShowDialog, with a fixed
		// title and message.
		using(AndroidJavaClass jc=new AndroidJavaClass("com.unity3d.player.UnityPlayer")){
				using(AndroidJavaObject jo=jc.GetStatic<AndroidJavaObject>("currentActivity")){
				jo.Call("ShowDialog",title,message);
				}
		}
	}
}
