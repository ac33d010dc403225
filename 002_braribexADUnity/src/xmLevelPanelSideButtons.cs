/*
 * Shows or hides the paging arrows of the level-select coverflow. It checks once per gapTime while
 * the select page is visible. The left arrow hides on the first page, and the right arrow hides on
 * the last page, which is index 1 for chapters 4 and 5 and index 2 otherwise.
 */
using UnityEngine;

public class xmLevelPanelSideButtons : MonoBehaviour
{
    public dfButton left;
    public dfButton right;
    private float time;
    private float gapTime = 1.0f;
    void Start()
    {
        time = Time.time;
    }
    void Update()
    {
        if (!Menu.instance.menuPanels[(int)Menu.MenuPageType.SelectLevel].IsVisible)
        {
            return;
        }
        // Because of this throttle, the arrows can lag a page change by up to a second.
        if (Time.time > time + gapTime)
        {
            time = Time.time;
            UpdateData();
        }
    }
    void UpdateData()
    {
        if (xmLevelSelectPanel.instance.coverFlow.selectedIndex == 0)
        {
            left.IsVisible = false;
        }
        else
        {
            if (left.IsVisible == false)
            {
                left.IsVisible = true;
            }
        }
        if (xmGameData.selectChapterNum == 4 || xmGameData.selectChapterNum == 5)
        {
            if (xmLevelSelectPanel.instance.coverFlow.selectedIndex == 1)
            {
                right.IsVisible = false;
            }
            else
            {
                if (right.IsVisible == false)
                {
                    right.IsVisible = true;
                }
            }
        }
        else
        {
            if (xmLevelSelectPanel.instance.coverFlow.selectedIndex == 2)
            {
                right.IsVisible = false;
            }
            else
            {
                if (right.IsVisible == false)
                {
                    right.IsVisible = true;
                }
            }
        }

    }
}
