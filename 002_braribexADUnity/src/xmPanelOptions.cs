/*
 * Options page with a control-type toggle and music and sound sliders, all found by child name in
 * InitUIItemsRef. The control type is kept both in xmGameSettings and in PlayerPrefs under
 * "GameCtrlType" as "auto" or "hand"; SetControl flips it and InitOptionPanel reads it back.
 * Slider changes reach the game manager through SetMusic and SetAudio. Showing the page puts Back
 * in place of the store button.
 */
using UnityEngine;
using UnityEngine.UI;
public class xmPanelOptions : xmMenuPanelBase {


    //功能按钮名字
    const string NAME_SLIDERAUDIO = "SliderAudio";
    const string NAME_SLIDERMUSIC = "SliderMusic";
    const string NMAE_CONTROLTYPE = "ButtonCtrl";

    xmToggleBtn Btn_CtrlType;
    Slider m_musicSlider;
    Slider m_audioSlider;
    public override void InitUIItemsRef()
    {
        Btn_CtrlType = transform.GetChildComponent<xmToggleBtn>(NMAE_CONTROLTYPE);

        m_musicSlider = transform.GetChildComponent<Slider>(NAME_SLIDERMUSIC);
        m_audioSlider = transform.GetChildComponent<Slider>(NAME_SLIDERAUDIO);
    }



	// Use this for initialization
    void InitOptionPanel()
    {
        string playerprefsKey = "GameCtrlType";

        if (PlayerPrefs.HasKey(playerprefsKey))
        {
            Debug.Log(PlayerPrefs.GetString(playerprefsKey));
            // Only "auto" selects automatic control. Any other stored string, and a missing key,
            // give Hand with the toggle off.
            if (PlayerPrefs.GetString(playerprefsKey) == "auto")
            {
                Btn_CtrlType.SetOn();
                xmGameSettings.m_GameCtrlType = GAMECTRLTYPE.Auto;
            }
            else
            {
                Btn_CtrlType.SetOff();
                xmGameSettings.m_GameCtrlType = GAMECTRLTYPE.Hand;
            }

        }
        else {

            Btn_CtrlType.SetOff();
            xmGameSettings.m_GameCtrlType = GAMECTRLTYPE.Hand;
        }
       
    }


    /// <summary>
    /// Left empty, so a plain HidePanel call leaves the page visible; ScalingFinish runs the base
    /// hide instead.
    /// </summary>
    public override void HidePanel()
    {

    }

    void ScalingFinish()
    {
        base.HidePanel();
        // Restores the store button that ShowPanel hid.
        m_PanelManager.ShowStoreBtn();
    }

    public override void ShowPanel()
    {
        base.ShowPanel();
        m_PanelManager.HideStoreBtn();
        m_PanelManager.ShowBackBtn();
    }

    public void ToMenu()
    {
        // Opens the in-game page and resumes play.
        m_PanelManager.OpenPage(MENUTYPE.InGame);
        xmGameManager.ContinueGame();
    }

    

    public void SetControl()
    {
        Debug.Log("SetControl");

        // Flips between the two types: Hand becomes Auto and stores "auto", and anything else
        // becomes Hand and stores "hand".
        if (xmGameSettings.m_GameCtrlType == GAMECTRLTYPE.Hand)
        {
            xmGameSettings.m_GameCtrlType = GAMECTRLTYPE.Auto;
            PlayerPrefs.SetString("GameCtrlType", "auto");
        }
        else
        {
            xmGameSettings.m_GameCtrlType = GAMECTRLTYPE.Hand;
            PlayerPrefs.SetString("GameCtrlType", "hand");
        }



        if (xmGameManager.Instance != null)
        {
        }
    }

    public void SetMusic()
    {
        // Without a game manager the slider still moves, but its value is not applied.
        if (xmGameManager.Instance != null) { 
            xmGameManager.Instance.SetMusic(m_musicSlider.value);
        }
    }

    public void SetAudio()
    {
        if (xmGameManager.Instance != null)
        {
            xmGameManager.Instance.SetAudio(m_audioSlider.value);
        }
    }

    public void Mute()
    {
        // Setting value raises each slider's onValueChanged event with 0.
        m_musicSlider.value = 0;
        m_audioSlider.value = 0;
    }
	
	
}
