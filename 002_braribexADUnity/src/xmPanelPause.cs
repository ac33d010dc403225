/*
 * Pause page that finds its texts and buttons by child name and refreshes through UpdateData on
 * show and every frame. On show it puts the selection on Continue and shows Restart only outside
 * multiplayer.
 */
using UnityEngine;
using UnityEngine.UI;

public class xmPanelPause : xmMenuPanelBase {


    private const string NAME_FIGHTTIME = "FightTime";
    private const string NAME_SCORE = "Score";
    private const string NAME_CONTINUE = "BtnContinue";
    private const string NAME_RESTART = "BtnRestart";
    private Text m_FightTime;
    private Text m_KillNum;
    private Text m_Score;
    private Button m_ContinueButton;
    private Button m_ButtonRestart;

    public override void InitUIItemsRef()
    {
        m_FightTime = transform.GetChildComponent<Text>(NAME_FIGHTTIME);
        m_Score = transform.GetChildComponent<Text>(NAME_SCORE);
        m_ContinueButton = transform.GetChildComponent<Button>(NAME_CONTINUE);
        m_ButtonRestart = transform.GetChildComponent<Button>(NAME_RESTART);
    }
	
    public override void ShowPanel()
    {
        base.ShowPanel();
        UpdateData();
        // Selecting Continue gives keyboard or gamepad navigation a starting button.
        m_ContinueButton.Select();
        // Restart is hidden in Multiplay mode and shown in every other mode.
        if (xmGameSettings.m_GamePlayMode == GamePlayMode.Multiplay)
        {
            m_ButtonRestart.gameObject._SetActiveRecursively(false);
        }
        else
        {
            m_ButtonRestart.gameObject._SetActiveRecursively(true);
        }
    }

    
	public void UpdateData()
    {
        if (xmGameManager.Instance != null) { 
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Runs each frame while this component is enabled, not only while the page is visible.
        UpdateData();
	}
   


}
