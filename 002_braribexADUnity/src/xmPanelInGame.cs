/*
 * In-game HUD page that shows a timer string and a saved count and otherwise uses the base panel's
 * show and hide.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class xmPanelInGame : xmMenuPanelBase {

    public Text m_TimerText;
    public Text m_SavedM;
    public Color StartColor = Color.green;
    public Color EndColor = Color.red;


    public override void InitUIItemsRef()
    {
    }

    public override void UpdateScores()
    {


    }

    void SetJoystickBtnUI()
    {

    }

  

    public override void ShowPanel()
    {
        base.ShowPanel();
    }

    public void UpdateTimer(string value)
    {
        // Callers pass text that is already formatted.
        m_TimerText.text = value;
    }

    public override void HidePanel()
    {
        // Disables interaction even for a panel registered as None, which the base hide skips.
        SetInteractable(false);
        base.HidePanel();
       
    }

    public void SetSavedM(int x)
    {
        m_SavedM.text = x.ToString();
       
    }

    void Update()
    {
        if (csGameManager.Game != null)
        {
           

        }
    }

 
}
