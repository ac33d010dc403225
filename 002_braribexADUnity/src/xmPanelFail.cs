/*
 * Fail page with no behaviour beyond the base panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class xmPanelFail :xmMenuPanelBase {

    public xmPanelFail()
    {
       
    }

}
