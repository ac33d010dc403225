/*
 * Shows the stars earned in the selected chapter over the chapter's total, as "earned/total",
 * refreshed once a second. Chapter 5 hides the label, and Update skips it.
 */
using UnityEngine;

public class xmCurrentLevelIdols : MonoBehaviour {

    public dfLabel idolLabel;
    private float time;
    private float gapTime = 1f;
    void Start()
    {
        if (idolLabel == null)
        {
            idolLabel = GetComponent<dfLabel>();
        }
        if (xmGameData.selectChapterNum == 5)
        {
            idolLabel.IsVisible = false;
        }
        else
        {
            // For example, 12 stars earned out of 108 shows "12/108"; both values come from
            // xmGameData helpers keyed by the chapter number.
            idolLabel.Text = xmGameData.GetStarsByChapter(xmGameData.selectChapterNum) + "/" + xmGameData.allStarsByChapter(xmGameData.selectChapterNum);
        }
        time = Time.time;
	}

    void Update()
    {
        if (xmGameData.selectChapterNum == 5) return;
        if (Time.time > time + 1f)
        {
            idolLabel.Text = xmGameData.GetStarsByChapter(xmGameData.selectChapterNum) + "/" + xmGameData.allStarsByChapter(xmGameData.selectChapterNum);
            time = Time.time;
        }
    }
}
