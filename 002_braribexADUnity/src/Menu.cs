/*
 * Drives the main menu scene. Awake restores the star totals, the theme and the saved music
 * setting, then shows the panel whose index equals the static currentPage, which game scenes set
 * before loading the menu. OpenPage keeps one entry of menuPanels active, chosen by its
 * MenuPageType value. The store remembers the page it was opened from so StoreBack can return
 * there. PlayEvents button handlers call into the shared static instance, and Update turns Escape
 * into a call on the Android activity chosen by gameBuildTarget, rate-limited by isQuitShow.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Menu : MonoBehaviour
{
	public static BuildTarget gameBuildTarget = BuildTarget.DianXin;
	public static Menu instance;
	/// <summary>
	/// Static, so it survives scene loads; PlayEvents sets it to SelectChapter or SelectLevel
	/// before loading the menu, and Awake opens that page.
	/// </summary>
	public static MenuPageType currentPage = MenuPageType.Menu;
	public static bool isFirstPlay = true;
	public static bool isQuitShow;
	
	public AudioListener listener;
	
	public dfPanel[] menuPanels;
	
	public dfButton joystickBt;
	public dfButton pathfindBt;
	
	public dfLabel musicOpenLabel;
	public dfLabel musicCloseLabel;
	public dfLabel audioOpenLabel;
	public dfLabel audioCloseLabel;
	public dfTextbox activeTextBox;
	public dfTextbox signPhoneBox;
	public dfTweenGroup geroGroup;
	public dfLabel currentAllStarsLabel;
	public dfButton BtnLeft;
    public dfButton BtnRight;
	
	public static bool isOpenedSignMenu;
	public bool isSigning;
	public dfButton Btn_Sign;
	
	public xmChapterItem[] chapterItems;
	
	/// <summary>
	/// Clears isSigning, which PlayEvents checks before starting another sign-up, and restores the
	/// sign button's background to opaque white.
	/// </summary>
	public void SignUpSuccess(){
		isSigning = false;
		instance.Btn_Sign.NormalBackgroundColor = new Color(1,1,1,1);
	}
	
	public static int Type;
	
	public enum BuildTarget{
		ChinaMobileJiDi = 1,
		ChinaMobileMM = 2,
		DianXin = 3,
		LianTong = 4,
		BaiDu = 5,
	};
	public MenuPageType storeFromType;
	public StorePageType storePageType;
	public enum StorePageType{
		items = 0,
		characters,
		crystals,
		coins,
	}
	
	/// <summary>
	/// Values double as indices into menuPanels for OpenPage, e.g. SelectChapter is 4 and Store is
	/// 5; GetItem is an alias with the same value as Store.
	/// </summary>
	public enum MenuPageType{
		None = 0,
		Menu,
		About,
		Option,
		SelectChapter,
		Store,
		SelectLevel,
		activation,
		startLoading,
		LoadLevel,
		GetItem = Store
	};
	
	private string select = string.Empty;
	
	private bool isOpen = false;
	private bool isOptionGroupOpen = false;
	private bool isButtomOpen = false;
	
	public dfTabstrip tabStrip;
	
	void Awake()
	{
		// Only the first Menu becomes the shared instance; later ones leave it unchanged.
		if(instance == null){
			instance = this;
		}
		BtnLeft.IsVisible = false;
		
		AudioListener.volume = 1;
		
		xmGameData.ResetLevelData();	
		int stars = xmGameData.GetAllLevelStars();
		int allstars = xmGameData.GetAllStarsNum();
		// Example: 12 earned stars out of 90 shows as "12/90".
		currentAllStarsLabel.Text = stars + "/" + allstars;
		//设置皮肤
		if(currentPage == MenuPageType.SelectChapter ||
			currentPage == MenuPageType.SelectLevel){
			csGameManager.SetTheme(csGameManager.sSelectMenu);
		}else{
			csGameManager.SetTheme(csGameManager.sStartMenu);
		}
		// Music is switched off first and is only re-enabled below when the stored preference is
		// on or absent.
		csGameManager.DisableMusic();
		
		//设置是否启用声音
		if(PlayerPrefs.HasKey("musicvolume")){
			if(PlayerPrefs.GetInt("musicvolume") == 1){
				csGameManager.EnableMusic();
				musicOpenLabel.Opacity = 1;
				musicCloseLabel.Opacity = 0.5f;
				csGameManager.IsMuted = false;
			}else{
				csGameManager.DisableMusic();
				musicOpenLabel.Opacity = 0.5f;
				musicCloseLabel.Opacity = 1;
				csGameManager.IsMuted = true;
			}
		}else{
			// No stored preference yet, so music defaults to on and 1 is persisted, giving MusicBt
			// a real value to toggle.
			csGameManager.EnableMusic();
			musicOpenLabel.Opacity = 1;
			musicCloseLabel.Opacity = 0.5f;
			csGameManager.IsMuted = false;
			PlayerPrefs.SetInt("musicvolume", 1);
		}
		OpenPage((int)currentPage);
		
		//新玩家启动数据分析
		if(!PlayerPrefs.HasKey("GameFirstPlay")){
			PlayerPrefs.SetInt("GameFirstPlay",5);
			xmAnalysis.tw_FirstOpen();
		}
	}
	
	public void OpenPage(int id){
		// Index 0 is never touched, and every other panel is deactivated unless its index equals
		// id. So id 0, or an id past the array end, leaves none of them active; OpenPage(5)
		// activates menuPanels[5] and hides the rest from index 1 up.
		for (int i = 1; i < menuPanels.Length; i++)
		{
			if(id == i){
				if(!menuPanels[i].gameObject.active){
					menuPanels[i].gameObject.SetActiveRecursively(true);
				}
			}else{
				if(menuPanels[i].gameObject.active){
					menuPanels[i].gameObject.SetActiveRecursively(false);
				}
			}
		}
	}
	
	public void SelectLevelPageIndexLeft(){
		// Keeps the cover flow index in 0..2, hiding the left arrow at 0 and the right arrow at 2,
		// and re-showing the opposite arrow on any move.
		if(xmLevelSelectPanel.instance.coverFlow.selectedIndex > 0){
			xmLevelSelectPanel.instance.coverFlow.selectedIndex --;
			BtnRight.IsVisible = true;	
			if(xmLevelSelectPanel.instance.coverFlow.selectedIndex == 0){
				BtnLeft.IsVisible = false;	
			}
		}
	}
	
	public void SelectLevelPageIndexRight(){
		if(xmLevelSelectPanel.instance.coverFlow.selectedIndex < 2){
			xmLevelSelectPanel.instance.coverFlow.selectedIndex ++;
			BtnLeft.IsVisible = true;
			if(xmLevelSelectPanel.instance.coverFlow.selectedIndex == 2){
				BtnRight.IsVisible = false;	
			}
		}
	}
	
	public void ShowMessage(){
		OpenPage(7);
	}
	
	public void HideMessage(){
		OpenPage(1);
	}
	
	public void GetGift(){
		// Without network the activation code is not sent: the message menu gets error code "05"
		// and panel 8 is shown. Otherwise the text is passed to the store SDK coroutine by name.
		if(Application.internetReachability == NetworkReachability.NotReachable){
			xmMessageMenu.instance.SignUpError("05");
			instance.OpenPage(8);
		}else{
        	xmStoreSDK.instance.StartCoroutine("UseActiveCode",activeTextBox.Text);
        }
    }
	
	public void ActivitySignUp(){
		if(Application.internetReachability == NetworkReachability.NotReachable){
			xmMessageMenu.instance.SignUpError("05");
			instance.OpenPage(8);
		}else{
        	xmStoreSDK.instance.StartCoroutine("ActiveSignUp",signPhoneBox.Text);
        }
    }
	
	void OnDisabled()
	{
		instance = null;	
	}
	
	// Use this for initialization
	void Start ()
	{
		// Restores normal time, since the game scene's pause leaves time scale near zero.
		Time.timeScale = 1;
		
		
		joystickBt.NormalBackgroundColor = new Color(1,1,1,0);
		pathfindBt.NormalBackgroundColor = new Color(1,1,1,1);
		// Control scheme and button highlight reset to path drawing on every menu start; the
		// GameCtrl value saved by the click handlers is not read here.
		csGameManager.ControlScheme = csGameManager.ControlSchemes.PathDrawing;
		
		Invoke("SetStore",3);

	}
	
	void SetStore(){

	}

	public void ClickJoystick()
	{
		joystickBt.NormalBackgroundColor = new Color(1,1,1,1);
		pathfindBt.NormalBackgroundColor = new Color(1,1,1,0);
		csGameManager.ControlScheme = csGameManager.ControlSchemes.JoystickFixed;
		// Stores 2 for joystick; ClickPathFinding stores 1.
		PlayerPrefs.SetInt("GameCtrl",2);
	}
	
	public void ClickPathFinding()
	{
		joystickBt.NormalBackgroundColor = new Color(1,1,1,0);
		pathfindBt.NormalBackgroundColor = new Color(1,1,1,1);
		csGameManager.ControlScheme = csGameManager.ControlSchemes.PathDrawing;
		PlayerPrefs.SetInt("GameCtrl",1);
	}
	
    void Quit()
	{
		Application.Quit();
    }

    void Back()
	{ 
    }

	public void Btn_Play()
	{
		select = "play";
		FadeManager.Instance.FadeOut();
	}
	
	public void Btn_Store()
	{

	}

	public void MusicBt(){
		// GetInt returns 0 for a missing key, so an unset preference toggles to on; Awake normally
		// writes the key first.
		if(PlayerPrefs.GetInt("musicvolume") == 0){
			musicOpenLabel.Opacity = 1;
			musicCloseLabel.Opacity = 0.5f;

			PlayerPrefs.SetInt("musicvolume",1);
			csGameManager.EnableMusic();
			csGameManager.IsMuted = false;
		}else{
			csGameManager.IsMuted = true;
			musicOpenLabel.Opacity = 0.5f;
			musicCloseLabel.Opacity = 1;
			
			PlayerPrefs.SetInt("musicvolume",0);
			csGameManager.DisableMusic();
		}

	}
	
	IEnumerator LoadLevel(float delay,string name) {
		yield return new WaitForSeconds(delay);
		Application.LoadLevel(name);
	}
	
	private void Ctrl1(){
	}

	private void Ctrl2(){
	}

	//打开设置面板
	public void Btn_Options(){

	}
	//打开设置选项
	public void Btn_OptionsStart(){

		// Each call flips the flag and plays tween 1 to open or tween 0 to close, so geroGroup
		// needs at least two tweens.
		if (isOptionGroupOpen)
		{
			isOptionGroupOpen = false;
			geroGroup.Tweens[0].Play();
		}
		else if (!isOptionGroupOpen)
		{
			isOptionGroupOpen = true;
			geroGroup.Tweens[1].Play();
		}
		
	}
	//打开底部面板
	public void Btn_ButtomPanel(){
	}
	//打开道具商城
	public void ToStore(MenuPageType fromType){
		storeFromType = fromType;
		// The plain store entry always opens the first tab.
		tabStrip.SelectedIndex = 0;
		OpenPage(5);
	}
	//打开道具商城
	public void ToStore(MenuPageType fromType,StorePageType storeType){
		storeFromType = fromType;
		storePageType = storeType;
		// The tab index equals the StorePageType value, so coins selects tab 3.
		tabStrip.SelectedIndex = (int)storePageType;
		OpenPage(5);
	}
	//返回商城之前的页面
	public void StoreBack(){
		OpenPage((int)storeFromType);
	}
	
	void HighScore()
	{
		select = "highScore";
	}

	public void Btn_Help(){
	}
	
	void SetHigh(string aa)
	{

	}
	void JiShiHigh()
	{

	}
	void TiaoZhanHigh()
	{
		SetHigh("tiaozhan");
	}

	public void Btn_StartLevel()
	{
		Debug.Log("Loading");
	}
	
	
	public void ToChapter(int id){
		xmLevelSelectPanel.instance.SetLevelData();
	}
	
	public void ToChapter0(){
		Invoke("ToChapter1",0.2f);
	}
	
	public void ToChapter1(){
		if(xmLevelSelectPanel.instance != null){
			xmLevelSelectPanel.instance.SetLevelData();
		}
	}
	private void SetQuitShow(){
		isQuitShow = false;
	}
	
	void Update()
	{
		// isQuitShow blocks repeated Escape presses until SetQuitShow runs 2 seconds later or
		// OnApplicationFocus clears it. Level data is saved before any exit call.
		if(!isQuitShow && Input.GetKeyDown(KeyCode.Escape))
		{
			xmGameData.SaveLevelData();
			isQuitShow = true;
			// One target calls Quit directly, the last enum target calls its own exit dialog
			// method, and all others call exitDialog.
			if(gameBuildTarget == BuildTarget.ChinaMobileJiDi)
			{
			    using(AndroidJavaClass jc=new AndroidJavaClass("com.unity3d.player.UnityPlayer")){
					AndroidJavaObject jo=jc.GetStatic<AndroidJavaObject>("currentActivity");
					jo.Call("Quit");
				}
			}else if(gameBuildTarget != BuildTarget.BaiDu){
				using(AndroidJavaClass jc=new AndroidJavaClass("com.unity3d.player.UnityPlayer")){
					AndroidJavaObject jo=jc.GetStatic<AndroidJavaObject>("currentActivity");
					jo.Call("exitDialog");
				}
			}else if(gameBuildTarget == BuildTarget.BaiDu){
				using(AndroidJavaClass jc=new AndroidJavaClass("com.unity3d.player.UnityPlayer")){
					AndroidJavaObject jo=jc.GetStatic<AndroidJavaObject>("currentActivity");
					jo.Call("BaiDuExitDialog");
				}
			}
			
			// Cancelling first keeps only one pending reset, so the 2-second window restarts from
			// this press.
			if(IsInvoking("SetQuitShow"))
			{
				CancelInvoke("SetQuitShow");
			}
			Invoke("SetQuitShow",2);
		}
		// Forces normal time every frame while the menu runs.
		if(Time.timeScale != 1)
		{
			Time.timeScale = 1;	
		}
	}
	
	void OnApplicationFocus(){
		// Clears the Escape guard so the next press reaches the exit call again.
		isQuitShow = false;
	}
}
