/*
 * Runs the in-level UI: panel switching, pause, store, item use, music toggle and end screens.
 * gameUIPanel is indexed by GameUIType values, and ToPage shows one panel while setting
 * csGameManager's gameplay flags and Time.timeScale to match. Awake prepares prices and evaluation
 * data, chooses the title or HUD, and resets level stats. The BuyItem methods spend an item and
 * activate a player power, or pause and offer the store through MessageItem. ShowEnd and ShowEnd2
 * hide everything and show the normal or chapter-5 end panel.
 */
using UnityEngine;
using System.Collections;

public class xmGameUI : MonoBehaviour {

    public static xmGameUI instance;
    /// <summary>
    /// Each value is also an index into gameUIPanel; ToPage starts at 1, so index 0 is never
    /// toggled there.
    /// </summary>
    public enum GameUIType{
        StartTitle=1,
        HUD=2,
        Pause=3,
        Help=4,
        Store=5,
        End=6,
        End2=7,
        Loading=8,
        LuckyBox1=9,
        LuckyBox2=10,
    };
    public GameUIType gameUiType = GameUIType.HUD;
    public bool is13Gift = false;
    public dfTabstrip tabStrip;
    public GameUIType storeFromType;
    /// <summary>
    /// ToPage has no null check, so every entry from index 1 on must be assigned; ShowTitle,
    /// SetPage and the ShowEnd coroutines skip null entries.
    /// </summary>
    public dfPanel[] gameUIPanel;
	
    public dfButton pauseMusicBt;
    public dfButton pauseAudioBt;
    public dfLabel UIItem1Number;
    public dfLabel UIItem2Number;
    public dfLabel UIItem3Number;
    public dfLabel UIItem4Number;

    public dfPanel topPanel;
    public dfPanel buttomPanel;

    public xmHatPowerSlider hatSlider;

    /*record used props*/
    public bool usedProps = false;
    /// <summary>
    /// Counts for this level only, reported as analytics by xmGameEnd.Init.
    /// </summary>
    public int usedItem1Num = 0;
    public int usedItem2Num = 0;
    public int usedItem3Num = 0;
    public int usedItem4Num = 0;
	// Use this for initialization
	void Awake () {
        
        if (instance == null)
        {
            instance = this;
            
        }
       
        xmGameData.InitPrice();
        xmGameData.InitEvaluate();
        InitTitle();
		InitMenu();
        UpdateItemUI();
        // Clears the csGameManager counters that xmCurrentChallange copies into the challenge
        // progress.
        csGameManager.ResetLevelStats();
	}
	
    void Start() {
        csGameManager.SetThemeToBase();
    }

	void OnGUI () {
        // Draws an IMGUI Store button every frame; SetStore only activates panel 5's GameObject,
        // without ToPage's visibility or time-scale changes.
        if (GUILayout.Button("Store"))
        {
            SetStore();
        }
	}

    private void SetStore()
    {
        gameUIPanel[5].gameObject.SetActive(true);
    }


    private void InitTitle()
    {
        // Training, and levels with an entry in titleByLevel, open on title panel 1 with time
        // frozen; other levels go straight to the HUD.
        if (xmGameData.selectChapterNum == 0)
        {
            ShowTitle();
            Time.timeScale = 0;
        }
        else if (xmGameData.titleByLevel.ContainsKey(xmGameData.selectLevelNum))
        {
            ShowTitle();
            Time.timeScale = 0;
        }
        else
        {
           topPanel.IsVisible = true;
           buttomPanel.IsVisible = true;
           ToPage(GameUIType.HUD);
        }
        // The default of 1 means music is on when no setting exists yet; writing the value back
        // makes sure the key exists for PauseMusic's read, which has no default.
        if (PlayerPrefs.GetInt("musicvolume", 1) == 0)
        {
            pauseMusicBt.Opacity = 0.5f;
            PlayerPrefs.SetInt("musicvolume", 0);
            csGameManager.DisableMusic();
            csGameManager.IsMuted = true;
        }
        else
        {
            pauseMusicBt.Opacity = 1f;
           PlayerPrefs.SetInt("musicvolume", 1);
            csGameManager.EnableMusic();
            csGameManager.IsMuted = false;
        }

    }
    IEnumerator ToLoading()
    {

        yield return new WaitForSeconds(2);
        instance.ToPage(GameUIType.Loading);
    }
    /// <summary>
    /// Toggles music and writes the new state to PlayerPrefs; a half-opacity button means muted.
    /// </summary>
    public void PauseMusic()
    {
        if (PlayerPrefs.GetInt("musicvolume") == 0)
        {
            pauseMusicBt.Opacity = 1f;
            PlayerPrefs.SetInt("musicvolume", 1);
            csGameManager.EnableMusic();
            csGameManager.IsMuted = false;
        }
        else
        {
            pauseMusicBt.Opacity = 0.5f;
            PlayerPrefs.SetInt("musicvolume", 0);
            csGameManager.DisableMusic();
            csGameManager.IsMuted = true;
        }
    }

    public void UpdateItemUI()
    {
        UIItem1Number.Text = xmGameData.gameItem1Num.ToString();
        UIItem2Number.Text = xmGameData.gameItem2Num.ToString();
        UIItem3Number.Text = xmGameData.gameItem3Num.ToString();
        UIItem4Number.Text = xmGameData.gameItem4Num.ToString();
    }
    private void ShowTitle() {
        for (int i = 0; i < gameUIPanel.Length; i++)
        {
            if (gameUIPanel[i] != null)
            {
                gameUIPanel[i].IsVisible = false;
            }
        }
        gameUIPanel[1].IsVisible = true;
    }

    private void SetPage(int toPage) {
        for (int i = 0; i < gameUIPanel.Length; i++)
        {
            if (gameUIPanel[i] != null)
            {
                gameUIPanel[i].IsVisible = false;
            }
        }
        gameUIPanel[toPage].IsVisible = true;
    }
    public void ToPage(GameUIType type)
    {
        // Shows only the panel whose index equals the type's value and hides all the others.
        for (int i = 1; i < gameUIPanel.Length; i++) {
            if (i == (int)type)
            {
                gameUIPanel[i].IsVisible = true;
            }
            else
            {
                gameUIPanel[i].IsVisible = false;
            }
        }
        // HUD resumes play at normal speed. Pause stops time and marks gameplay inactive. Store
        // keeps time running but stops gameplay. Other types change visibility only.
        if (type == GameUIType.HUD)
        {
            csGameManager.GameplayActive = true;
            csGameManager.GameplayEnded = false;
            if (Time.timeScale != 1)
            {
                Time.timeScale = 1;
            }
        }
        else if (type == GameUIType.Pause)
        {
            if (csGameManager.GameplayActive)
            {
                csGameManager.GameplayActive = false;
            }
            if (csGameManager.GameplayEnded)
            {
                csGameManager.GameplayEnded = false;
            }
            if (Time.timeScale == 1)
            {
                Time.timeScale = 0;
            }
        }
        else if (type == GameUIType.Store)
        {
            if(Time.timeScale != 1)
            {
                Time.timeScale = 1;
            }
            if (csGameManager.GameplayActive)
            {
                csGameManager.GameplayActive = false;
            }
        }
    }

	public void InitMenu()
	{
		if(xmGameData.selectChapterNum==0){
            Debug.Log("Hide UI");
			topPanel.IsVisible=false;
            buttomPanel.IsVisible=false;
		}else{
			topPanel.IsVisible=true;
            buttomPanel.IsVisible=true;
		}
	}

    public void ToStore(GameUIType fromType)
    {
        // Remembers where the store was opened from so that StoreBack can return there.
        storeFromType = fromType;
        ToPage(GameUIType.Store);
    }
    public void ToStore(Menu.StorePageType storeType)
    {
        // This overload leaves storeFromType unchanged, so StoreBack returns to whatever page was
        // set before.
        tabStrip.SelectedIndex = (int)storeType;
        ToPage(GameUIType.Store);
    }
    public void ToStore(GameUIType fromType, Menu.StorePageType storeType)
    {
        storeFromType = fromType;
        tabStrip.SelectedIndex = (int)storeType;
        ToPage(GameUIType.Store);
    }
    public void StoreBack()
    {
        ToPage(storeFromType);
    }
    
    public IEnumerator ShowEnd()
    {
        for (int i = 0; i < gameUIPanel.Length; i++)
        {
            if (gameUIPanel[i] != null)
            {
                gameUIPanel[i].IsVisible = false;
            }
        }
        // WaitForSeconds uses scaled time, so these waits finish only while Time.timeScale is
        // above zero.
        yield return new WaitForSeconds(0.01f);
        if (xmGameEnd.instance.anim != null)
        {
            xmGameEnd.instance.anim.SetBool("open", true);
        }
        csGameManager.PlaySound(csGameManager.sOpenTrunk, Vector3.zero);
        yield return new WaitForSeconds(2f);

        // Panel 6 must be visible before xmGameEnd.Init fills it in, and Init runs only after the
        // chest has had two seconds to open.
        gameUIPanel[6].IsVisible = true;
        xmGameEnd.instance.Init();
        csGameManager.PlaySound(csGameManager.sCompleteLevel, Vector3.zero);
    }
    public IEnumerator ShowEnd2()
    {
        for (int i = 0; i < gameUIPanel.Length; i++)
        {
            if (gameUIPanel[i] != null)
            {
                gameUIPanel[i].IsVisible = false;
            }
        }
        yield return new WaitForSeconds(0.01f);
        gameUIPanel[7].IsVisible = true;
        // The same first-clear crystal reward as xmGameEnd.UnlockNextLevel's chapter 5 branch,
        // used when crystal mode ends the level.
        if (xmGameData.level5StarNum[xmGameData.GetChapterLevelNum(5)] == 0)
        {
            xmGameData.currentCrystal = (int.Parse(xmGameData.currentCrystal) + 25).ToString();
            xmGameData.level5StarNum[xmGameData.GetChapterLevelNum(5)] = 5;
            xmGameData.chapter5LevelDatas[xmGameData.GetChapterLevelNum(5)] = csGameManager.StatePerTryLevel.PASSED;
        }

        // This writes 1 at selectChapterLevelNum, which is a different index expression from
        // GetChapterLevelNum(5) above, and then saves.
        xmGameData.level5StarNum[xmGameData.selectChapterLevelNum] = 1;
        xmGameData.SaveLevelData();
    }
    private void Close()
    {
        // Undoes the near-stop set by the BuyItem methods when the dialog is dismissed.
        Time.timeScale = 1;
        csGameManager.GameplayActive = true;
        MessageItem.instance.Close();
    }
    private void BuyMoreItems()
    {
        MessageItem.instance.Close();
        instance.ToStore(GameUIType.HUD,Menu.StorePageType.items);
    }
    public void BuyItem1()
    {
        // No item can be used while the MightyMuck power is active.
        if (csGameManager.Player.MightyMuckActive) return; 
        if (xmGameData.gameItem1Num>0)
        {
            xmGameData.gameItem1Num--;
            usedItem1Num++;
            csGameManager.Player.ActivateLightning();
            instance.UpdateItemUI();
            usedProps = true;
        }
        else
        {
            if (MessageItem.instance != null)
            {
                // When the player has none of the item, time slows to a tiny nonzero scale and
                // gameplay is flagged inactive while the dialog is open; Close restores both, and
                // BuyMoreItems opens the items store page with the HUD as the return page.
                Time.timeScale = 0.00000000000000001f;
                csGameManager.GameplayActive = false;
                MessageItem.instance.Init(string.Empty, "道具不足\n是否进入商店购买", "返回", "确定",
                    new MessageItem.ClickFunction(Close), new MessageItem.ClickFunction(BuyMoreItems));
            }
        }
    }
    public void BuyItem2()
    {
        if (csGameManager.Player.MightyMuckActive) return;
        if (xmGameData.gameItem2Num>0)
        {
            xmGameData.gameItem2Num--;
            usedItem2Num++;
            usedProps = true;
            csGameManager.Player.ActivateGhost();
            instance.UpdateItemUI();
        }
        else
        {
            if (MessageItem.instance != null)
            {
                Time.timeScale = 0.00000000000000001f;
                csGameManager.GameplayActive = false;
                MessageItem.instance.Init(string.Empty, "道具不足\n是否进入商店购买", "返回", "确定",
                    new MessageItem.ClickFunction(Close), new MessageItem.ClickFunction(BuyMoreItems));
            }
        }
    }
    public void BuyItem3()
    {
        if (csGameManager.Player.MightyMuckActive) return; 
        if (xmGameData.gameItem3Num>0)
        {
            usedProps = true;
            xmGameData.gameItem3Num--;
            usedItem3Num++;
            csGameManager.Player.ActivateInfiniHulk();
            instance.UpdateItemUI();
        }
        else
        {
            if (MessageItem.instance != null)
            {
                Time.timeScale = 0.00000000000000001f;
                csGameManager.GameplayActive = false;
                MessageItem.instance.Init(string.Empty, "道具不足\n是否进入商店购买", "返回", "确定",
                    new MessageItem.ClickFunction(Close), new MessageItem.ClickFunction(BuyMoreItems));
            }
        }
    }
    public void BuyItem4()
    {
        if (csGameManager.Player.MightyMuckActive) return; 
        if (xmGameData.gameItem4Num>0)
        {
            usedProps = true;
            xmGameData.gameItem4Num--;
            usedItem4Num++;
            csGameManager.Player.ActivateMightyMuck();
            instance.UpdateItemUI();
        }
        else
        {
            if (MessageItem.instance != null)
            {
                Time.timeScale = 0.00000000000000001f;
                csGameManager.GameplayActive = false;
                MessageItem.instance.Init(string.Empty, "道具不足\n是否进入商店购买", "返回", "确定",
                    new MessageItem.ClickFunction(Close), new MessageItem.ClickFunction(BuyMoreItems));
            }
        }
    }
    void Update()
    {
        // Escape (the Android back key) or Menu always saves, and pauses only if gameplay is
        // active, so pressing it again on the pause page only saves.
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Menu))
        {
            xmGameData.SaveLevelData();
            if (csGameManager.GameplayActive)
            {
                Time.timeScale = 0.00000000000000001f;
                csGameManager.GameplayActive = false;
                ToPage(GameUIType.Pause);
            }
        }
       
    }

    void BuySuccess()
    {
        // Uses the Android Java bridge to call a ShowToast method on the current Unity activity,
        // so it works only in an Android player.
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("ShowToast", "购买成功");
        }
    }
}
