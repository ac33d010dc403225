/*
 * Central menu controller, reached through the static instance. Each navigation method opens a
 * MENUTYPE page through the inherited OpenPage and passes the action that page's back button will
 * run. Some of these methods first change xmGameSettings or the pause state. Fade transitions run
 * as coroutines that start FadeManager and wait one second before swapping pages. Level loads
 * build scene names from a map index, as in Level3.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class xmMenu: xmUIManagerBase {

	/// <summary>
	/// Set by the first xmMenu to wake, and later ones leave it untouched. OnDestroy of any xmMenu
	/// clears it.
	/// </summary>
	public static xmMenu instance;
	public STOREPANELTYPE m_SelectSotrePanelType = STOREPANELTYPE.Character;
	
	public AudioListener listener;

	private void Awake(){
		if(instance == null){
			instance = this;
		}
	}
	
	void Start () {
		InitxmMenu();
	}

	public void InitxmMenu(){
		xmGameManager.ContinueGame();
		// The volume is stored as an int, so only whole values come back: 0 mutes and 1 is full
		// volume.
		if(PlayerPrefs.HasKey("volume"))
			AudioListener.volume = (float)PlayerPrefs.GetInt("volume");
		
		Init();
	}

	private void Init(){
		// Opens whichever page m_menuType holds. After Btn_Options has run, that is the options
		// page.
		OpenPage(m_menuType, Btn_Back);
	}

	public void ToMenu()
	{
		StartCoroutine(FadeToMenu());
	}

	private IEnumerator FadeToMenu()
	{
		FadeManager.Instance.FadeInOut();
		yield return new WaitForSeconds(1);
		OpenPage(MENUTYPE.Menu, null);

		xmPopupAnnouncement.instance.GetAnnouncement();
	}
	
	void OnApplicationQuit() {
		
	}
	
	void OnDisabled () {
		instance = null;
	}
	
	void OnDestroy(){
		instance = null;
	}
	
	public void ToPauseMenu()
	{
		// 暂停游戏
		xmGameManager.PauseGame();
		// Skipped when no xmGameManager instance exists in the current scene.
		if(xmGameManager.Instance != null){
			xmGameManager.Instance.HideJoysticks();
		}
		OpenPage(MENUTYPE.Pause, null);
		Debug.Log("Pause");
	}

	public void BtnPlayerInfo(){
		OpenPage(MENUTYPE.MenuPlayerInfor, Btn_Back);
	}
	
	public void ContinueGame()
	{
		// continue game
		xmGameManager.ContinueGame();
		if(xmGameManager.Instance != null){

		}
		OpenPage(MENUTYPE.InGame, null);
	}

	public void FadeToContinueGame(){
		StartCoroutine(FadeToGame());
	}

	IEnumerator FadeToGame(){
		FadeManager.Instance.FadeInOut();
		yield return new WaitForSeconds(1);
		xmGameManager.ContinueGame();
		if(xmGameManager.Instance != null){

		}
		OpenPage(MENUTYPE.InGame, null);
	}
	
	public void ToRestart()
	{
		// Reloads the scene that is open now, by its build index.
		Application.LoadLevel(Application.loadedLevel);
	}
	
	public void ToShop()
	{
		OpenPage(MENUTYPE.ShopCrystal, Btn_Back);
	}
	
	public void ToAmusement()
	{
		xmMenuPanelBase lMessagePopup = instance.m_menuPanels[MENUTYPE.MESSAGEPOPUP];
		// The popup's one button calls the popup's own HidePanel, so pressing it just closes the
		// popup.
		lMessagePopup.ShowPopupWithOneButton( "提示", "当前版本中未开启！", "CLOSE", lMessagePopup.HidePanel);
	}
	
	public void ToMailCenter()
	{
		OpenPage(MENUTYPE.MailCenter, Btn_Back );
	}
	
	public void ToStoreWeapon()
	{
		OpenPage(MENUTYPE.StoreWeapon, Btn_Back);
	}
	
	public void ToStoreCharacter()
	{
		// Same one-button popup as ToAmusement; the StoreCharacter page is opened by ToDrink
		// instead.
		xmMenuPanelBase lMessagePopup = instance.m_menuPanels[MENUTYPE.MESSAGEPOPUP];
		lMessagePopup.ShowPopupWithOneButton( "提示", "当前版本中未开启！", "CLOSE", lMessagePopup.HidePanel);
	}
	
	public void ToDrink()
	{
		OpenPage(MENUTYPE.StoreCharacter, Btn_Back);
	}
	
	public void ToStorePet()
	{
		OpenPage(MENUTYPE.StorePet, Btn_Back);
	}
	
	public void ToStoreProp()
	{
		OpenPage(MENUTYPE.StoreProp, Btn_Back);
	}
	
	public void ToPrepareProp()
	{
		OpenPage(MENUTYPE.PrepareProp, Btn_Back);
	}
	
	public void ToLogin()
	{
		OpenPage(MENUTYPE.Login, Btn_Back);
	}
	
	// Button Functions
	public void Btn_Play()
	{
		FadeManager.Instance.FadeOut();
	}
	
	public void Btn_Store()
	{
		
	}
	
	public void Btn_GameEndless(){
		OpenPage(MENUTYPE.LevelSelectEndless, Btn_Back);
	}
	
	public void Btn_GameStory(){
		OpenPage(MENUTYPE.LevelSelect, Btn_Back);
	}
	
	public void Btn_Leaderboard()
	{
		OpenPage(MENUTYPE.LeaderBoard, Btn_Back);
	}
	
	public void Btn_Announcement()
	{
		m_menuPanels[MENUTYPE.Announcement].ShowPanel();
	}
	
	public void Btn_MailCenter()
	{
		// Unlike ToMailCenter, this opens the mail page with no back action.
		OpenPage(MENUTYPE.MailCenter, null);
	}
	
	public void ShowPopupLogin()
	{
		OpenPage(MENUTYPE.Login, null);
	}
	
	public void PanelSwitch(string toPanelName)
	{
		
		Debug.Log (string.Format("ClickButton:{0}",  toPanelName));
		
		// Button names map to store tabs. An unknown name, or no xmStorePanels instance, changes
		// nothing.
		switch (toPanelName)
		{
			case "Characters":
				if (xmStorePanels.Instance != null)
					xmStorePanels.Instance.ShowPanel (STOREPANELTYPE.Character);
				break;
			case "Weapons":
				if (xmStorePanels.Instance != null)
					xmStorePanels.Instance.ShowPanel (STOREPANELTYPE.Weapon);
				break;
			case "Items":
				if (xmStorePanels.Instance != null)
					xmStorePanels.Instance.ShowPanel (STOREPANELTYPE.Item);
				break;
			case "Followers":
				if (xmStorePanels.Instance != null)
					xmStorePanels.Instance.ShowPanel (STOREPANELTYPE.Follower);
				break;
		}
		
	}
	
	IEnumerator LoadLevel (float delay, string name)
	{
		yield return new WaitForSeconds (delay);
		AsyncOperation ao = Application.LoadLevelAsync (name);
	}

	public void Btn_Options()
	{
		// Storing the type lets Init reopen the options page the next time InitxmMenu runs.
		m_menuType = MENUTYPE.Option;
		OpenPage(m_menuType, Btn_Back);
	}

	public void NextLevel(){
		// Index 3 becomes 4 and loads Level4, without the loading panel that LoadToLevel shows.
		xmGameSettings.m_selectMapIndex ++;
		AsyncOperation to = Application.LoadLevelAsync("Level" + xmGameSettings.m_selectMapIndex.ToString());
	}

	public override void LoadToLevel(int i){
		AsyncOperation to = Application.LoadLevelAsync("Level" + i.ToString());
		ShowLoadingPanel(to);
	}

	// load level
	public void ToSelectLevelDetail(int i){
		// Ids below 9 count as story levels and 9 and up as endless, so 8 sets Level mode and 9
		// sets Endless.
		if(i < 9){
			xmGameSettings.m_GamePlayMode = GamePlayMode.Level;
		}else{
			xmGameSettings.m_GamePlayMode = GamePlayMode.Endless;
		}
		
		xmGameSettings.m_selectMapIndex = i;
		// The main menu is made non-interactive before the detail panel is shown over it.
		m_menuPanels[MENUTYPE.Menu].SetInteractable(false);

		m_menuPanels[MENUTYPE.LevelDetail].ShowPanel();
	}

	// load endless
	public void ToSelectEndless(int i){
		xmGameSettings.m_GamePlayMode = GamePlayMode.Endless;
		xmGameSettings.m_selectMapIndex = i;
		m_menuPanels[MENUTYPE.Menu].SetInteractable(false);

		m_menuPanels[MENUTYPE.LevelDetailEndless].ShowPanel();
	}

	public void LoadToMainMenu()
	{
		AsyncOperation to = Application.LoadLevelAsync("MainMenu");
	}

	public IEnumerator StartGame(string SceneNameGame)
	{
		FadeManager.Instance.FadeOut();
		yield return new WaitForSeconds(1);
		// Opens the loading panel without a load operation.
		instance.ShowLoadingPanel();
		Debug.Log ("OnCreatedRoom");
	}

	void OnApplicationFocus () {
		// Requests fullscreen each time Unity sends the focus message.
		Screen.fullScreen = true;
	}
}
