/*
 * Stores the chosen team side on the game manager, whose instance must exist, then opens the
 * in-game page.
 */
using UnityEngine;
using UnityEngine.UI;

public class xmPanelSelectTeam : xmMenuPanelBase {


    public void SelectRed()
    {
        xmGameManager.Instance.m_TeamSide = TEAMSIDE.RED;
        m_PanelManager.OpenPage(MENUTYPE.InGame);
    }

    public void SelectBlue()
    {
        xmGameManager.Instance.m_TeamSide = TEAMSIDE.BLUE;
        m_PanelManager.OpenPage(MENUTYPE.InGame);
    }

	
}
