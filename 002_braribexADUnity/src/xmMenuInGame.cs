/*
 * Drives the in-game menu scene as one shared instance on top of the inherited page system. Each
 * public method opens a page by MENUTYPE through OpenPage, changes game state through
 * xmGameManager, or loads a scene. Start resumes play, marks gameplay active, restores a saved
 * volume and then opens whatever page m_menuType names. The fade methods start FadeManager's fade
 * and wait one second before switching page. Pause, fail and win first pause the game and then
 * open their page.
 */
using UnityEngine;
using System.Collections;

public class xmMenuInGame : xmUIManagerBase
{
    #region Singleton
    /// <summary>
    /// Set by the first instance to run Awake and cleared in OnDestroy; other scripts reach the
    /// menu through it.
    /// </summary>
    public static xmMenuInGame instance;
    #endregion
    public AudioListener listener;
    /// <summary>
    /// Filled lazily by GetKeyPanel from the in-game panel's children and reused after that.
    /// </summary>
    xmKeyPanel m_KeyPanel;

    void Awake()
    {
        // A later instance leaves the existing one in place.
        if (instance == null)
        {
            instance = this;

        }
    }

    void Start()
    {
        xmGameManager.ContinueGame();
        csGameManager.GameplayActive = true;

        if (PlayerPrefs.HasKey("volume")) {

            // The saved value is an int, so a stored 1 gives full volume and 0 silence. Without
            // the key the listener keeps its current volume.
            AudioListener.volume = (float)PlayerPrefs.GetInt("volume");
        }
        Init();
    }

    void Init()
    {

        if (m_menuType == MENUTYPE.InGame)
            OpenPage(m_menuType, null);
        else
            OpenPage(m_menuType, null);
    }

    public void Btn_Back()
    {
        m_menuType = MENUTYPE.Menu;
        OpenPage(m_menuType,null);
    }

    public void ToMenu()
    {
        StartCoroutine(FadeToMenu());
    }

    IEnumerator FadeToMenu()
    {
        FadeManager.Instance.FadeInOut();
        yield return new WaitForSeconds(1.0f);
        OpenPage(MENUTYPE.Menu, null);
    }

    void OnApplicationQuit()
    {
    }

    void OnDisabled()
    {
        instance = null;
    }

    void OnDestroy()
    {
        // Clearing the static reference lets the next scene's menu register itself in Awake
        // instead of finding a destroyed object here.
        instance = null;
    }

    #region 实例Menu脚本

    public void ToPauseMenu()
    {
        xmGameManager.PauseGame();
        // HideJoysticks is skipped when no game manager instance exists; the pause and the page
        // switch still happen.
        if (xmGameManager.Instance != null)
            xmGameManager.Instance.HideJoysticks();
        OpenPage(MENUTYPE.Pause, null);
        Debug.Log("Pause");

    }

    public void ContinueGame()
    {
        xmGameManager.ContinueGame();
        OpenPage(MENUTYPE.InGame, null);
    }

    public void FadeToContinueGame()
    {
        StartCoroutine(FadeToGame());
    }

    IEnumerator FadeToGame()
    {
        FadeManager.Instance.FadeInOut();
        yield return new WaitForSeconds(1.0f);
        // Play resumes only after the one-second wait, right before the in-game page opens.
        xmGameManager.ContinueGame();
        if (xmGameManager.Instance != null)
        {
        }
        OpenPage(MENUTYPE.InGame, null);
    }

    public void ToRestart()
    {
        // Reloads the current scene by build index, which resets all scene state.
        Application.LoadLevel(Application.loadedLevel);
    }

    public void ToShop()
    {
        StartCoroutine(FadeToShop());
    }

    IEnumerator FadeToShop()
    {
        FadeManager.Instance.FadeInOut();
        yield return new WaitForSeconds(1.0f);
    }

    //For Btns
    public void Btn_Play()
    {
        FadeManager.Instance.FadeOut();

    }
    public void Btn_Store()
    {
    }

    public void PanelSwitch(string toPanelName)
    {
        Debug.Log(string.Format("ClickButton:{0}", toPanelName));

        // Each known name maps to one store panel type. Any other name only logs, and nothing
        // happens when the store panels instance is missing.
        switch (toPanelName)
        {
            case "Characters":
                if (xmStorePanels.Instance != null)
                    xmStorePanels.Instance.ShowPanel(STOREPANELTYPE.Character);
                break;
            case "Weapons":
                if (xmStorePanels.Instance != null)
                    xmStorePanels.Instance.ShowPanel(STOREPANELTYPE.Weapon);
                break;
            case "Items":
                if (xmStorePanels.Instance != null)
                    xmStorePanels.Instance.ShowPanel(STOREPANELTYPE.Item);
                break;
            case "Followers":
                if (xmStorePanels.Instance != null)
                    xmStorePanels.Instance.ShowPanel(STOREPANELTYPE.Follower);
                break;
        }

    }

    /// <summary>
    /// Waits delay seconds, then loads the named scene.
    /// </summary>
    IEnumerator LoadLevel(float delay, string name)
    {
        yield return new WaitForSeconds(delay);
        Application.LoadLevel(name);
    }

    public void Btn_Options()
    {
        m_menuType = MENUTYPE.Option ;
        OpenPage(m_menuType,null);
    }

    #endregion

    public void GameFail()
    {
        Debug.Log("Fail");
        xmGameManager.PauseGame();
        OpenPage(MENUTYPE.Fail, null);
    }

    public void GameWin()
    {
        Debug.Log("Win");
        xmGameManager.PauseGame();
        OpenPage(MENUTYPE.Win, null);
        // The Win panel is fetched after OpenPage and cast to xmPanelWin so its message can be
        // shown; the cast gives null if that page is another panel type.
        xmPanelWin win = m_menuPanels[MENUTYPE.Win] as xmPanelWin;
        win.ShowMessage();

    }

    public void NextLevel() {
        // The index is raised before loading, so with m_selectMapIndex at 2 the scene "Level3"
        // loads and the index stays at 3.
        xmGameSettings.m_selectMapIndex++;
        Application.LoadLevel("Level" + xmGameSettings.m_selectMapIndex);
    }

    public void LoadToLevel(int i)
    {
        // Scene names are "Level" plus the number, so 4 loads "Level4".
        Application.LoadLevel("Level" + i);
    }

    public void LoadToMainMenu()
    {
        Application.LoadLevel("MainMenu");
    }

    public void ToOptionMenu()
    {
        // Btn_Back goes to OpenPage as the page's action; it sets m_menuType to Menu and opens
        // that page.
        OpenPage(MENUTYPE.Option,Btn_Back);
    }

    public xmPanelInGame GetPanelInGame()
    {
        // When no InGame panel has registered, this logs and returns null instead of failing on
        // the lookup.
        if (m_menuPanels.ContainsKey(MENUTYPE.InGame))
        {
            return m_menuPanels[MENUTYPE.InGame] as xmPanelInGame;
        }
        else {
            Debug.Log("In game panel is not add to the menupanls list");
            return null;
        }
        
    }

    public xmKeyPanel GetKeyPanel()
    {
        if(m_KeyPanel != null){
            return m_KeyPanel;

        }else{

           // Only the first xmKeyPanel under the in-game panel is taken. If none is found,
           // m_KeyPanel stays null and the search repeats on the next call.
           xmPanelInGame ingame = m_menuPanels[MENUTYPE.InGame] as xmPanelInGame;
           m_KeyPanel = ingame.GetComponentInChildren<xmKeyPanel>();
        }

        return m_KeyPanel;
    }

    public void ShowMessage0ForSeconds(string content, float waitseconds)
    {
        xmPanelInGame page = m_menuPanels[MENUTYPE.InGame] as xmPanelInGame;
    }

    public void ShowMessage1ForSeconds(string content, float waitseconds)
    {
        xmPanelInGame page = m_menuPanels[MENUTYPE.InGame] as xmPanelInGame;
    }

    public void CommandChangeWeapon()
    {
        
    
    }

   
}
