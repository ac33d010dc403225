/*
 * Intro panel shown when a level starts. Start shows a training tip when chapter 0 is selected and
 * trainingNum is at most 3. It shows a level title when titleByLevel has the selected level.
 * Otherwise it unpauses, marks gameplay active and clicks the start button itself, so the panel is
 * skipped.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class xmStartTabPanel : MonoBehaviour
{
    public dfSprite startSprite;
    public dfLabel startLabel;
    public dfLabel startTitleName;
    public dfLabel startTitleBigName;
    public dfButton startTabBtn;
    public static int trainingNum = 1;
    /// <summary>
    /// Sprite sizes keyed by global level id. InitNewTitle indexes this directly, so each level in
    /// titleByLevel needs an entry here or the lookup throws KeyNotFoundException.
    /// </summary>
    Dictionary<int, Vector2> startTabSpriteSize = new Dictionary<int, Vector2>
      {
          {1,new Vector2(120,118)},
          {3,new Vector2(210,118)},
          {5,new Vector2(144,118)},
          {7,new Vector2(228,118)},
          {8,new Vector2(270,118)},
          {9,new Vector2(231,118)},
          {13,new Vector2(279,118)},
          {15,new Vector2(162,118)},
          {18,new Vector2(122,118)},
          {21,new Vector2(271,118)},
          {37,new Vector2(122,118)},
          {42,new Vector2(244,118)},
          {44,new Vector2(225,118)},
          {51,new Vector2(290,118)},
          {54,new Vector2(226,118)},
          {73,new Vector2(186,118)},
          {77,new Vector2(225,118)},
          {80,new Vector2(186,118)},
          {84,new Vector2(178,118)},
          {86,new Vector2(199,118)}
      };
    /// <summary>
    /// Keyed by trainingNum, which is 1 to 3.
    /// </summary>
    Dictionary<int, string> trainingSprites = new Dictionary<int, string>
    {
        {1,"Crazy McKee (1)"},
        {2,"Crazy McKee (6)"},
        {3,"Transfiguration Tips"}
    };
    /// <summary>
    /// The Vector3 values convert implicitly to Vector2, dropping the zero z.
    /// </summary>
    Dictionary<int, Vector2> trainingSpritesSize = new Dictionary<int, Vector2>
      {
          {1,new Vector3(142,137)},
          {2,new Vector3(228,118)},
          {3,new Vector3(253,118)}
      };
    void Start()
    {
        // trainingNum is static, so it persists across scene loads.
        if (xmGameData.selectChapterNum == 0 && trainingNum <= 3)
        {
            Debug.Log("In training Level" + trainingNum);
            InitTrainingTitle(trainingNum);

        }
        else if (xmGameData.titleByLevel.ContainsKey(xmGameData.selectLevelNum))
        {
            InitNewTitle(xmGameData.selectLevelNum);
        }
        else
        {
            Time.timeScale = 1;
            csGameManager.GameplayActive = true;
            startTabBtn.DoClick();
        }
    }

    void InitTrainingTitle(int id)
    {
        startTitleBigName.Text = "提示";
        startTitleName.Text = "新手训练-" + id;
        startLabel.Text = xmGameData.trainingStartTitle[id];
        startSprite.Size = trainingSpritesSize[id];
        startSprite.SpriteName = trainingSprites[id];
    }

    void InitNewTitle(int key)
    {
        startSprite.Size = startTabSpriteSize[key];
        string tempStr = xmGameData.titleByLevel[key];
        // The title must contain "-"; the text before the first dash becomes the big title and the
        // rest the subtitle, so "A-B" gives "A" and "B". Without a dash, IndexOf returns -1 and
        // Substring throws.
        int num = tempStr.IndexOf("-");
        startTitleBigName.Text = tempStr.Substring(0, num);
        startTitleName.Text = tempStr.Substring(num + 1);
        startLabel.Text = xmGameData.titleInforByLevel[xmGameData.selectLevelNum];
        startSprite.SpriteName = xmGameData.titleSpriteByLevel[xmGameData.selectLevelNum];
    }
}
