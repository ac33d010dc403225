/*
 * Shows xmGameData.currentCoins in the dfLabel on the same GameObject, refreshing it at most every
 * 0.2 seconds. While a Menu exists, it refreshes only when menu panel 5 is visible and, if an
 * xmGameUI also exists, only while gameUIPanel[5] is assigned and not destroyed.
 */
using UnityEngine;

public class xmCurrentCoinLabel : MonoBehaviour {

    private dfLabel label;
    private float time;
    private float gapTime = 0.2f;
	// Use this for initialization
    void Start()
    {
        if (label == null)
        {
            label = GetComponent<dfLabel>();
        }
        label.Text = xmGameData.currentCoins.ToString();
        time = Time.time;
	}
    void Update()
    {
        // The xmGameUI check is nested inside the Menu check, so without a Menu the label
        // refreshes on its timer with no panel test at all.
        if (Menu.instance != null)
        {
            if (!Menu.instance.menuPanels[5].IsVisible)
            {
                return;
            }
            if (xmGameUI.instance != null)
            {
                if (!xmGameUI.instance.gameUIPanel[5])
                {
                    return;
                }
            }
        }
        if (Time.time > time + gapTime)
        {
            label.Text = xmGameData.currentCoins.ToString();
            time = Time.time;
        }
    }
}
