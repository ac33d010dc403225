/*
 * One level button in the level-select grid. The select panel fills levelId, levelLabelNum and
 * starNum and then calls Init. Init sets the label, the star sprites and the lock state from the
 * static xmGameData arrays for the selected chapter; chapter 5 unlocks by total star count
 * instead. OnClick ignores locked items, records the choice in xmGameData and starts loading the
 * level scene. Only the first level of chapter 1 goes through the Loading scene.
 */
using UnityEngine;

public class xmLevelItem : MonoBehaviour
{
    /// <summary>
    /// Global level number, used to build the scene name "Level" + levelId.
    /// </summary>
    public int levelId;
    /// <summary>
    /// Position of the level within its chapter, starting at 1; it indexes the per-chapter arrays
    /// in xmGameData.
    /// </summary>
    public int levelLabelNum;
    public int starNum;
    public bool isLock;    //相应关卡是否锁定
    public dfLabel levelLabel;
    public dfButton Btbg;
    /// <summary>
    /// Filled by CreatStars with four slots. Only indices 1 to 3 hold sprites and index 0 stays
    /// null, which is why the loops in Init skip nulls.
    /// </summary>
    public dfSprite[] stars;

    public void OnClick(dfControl control, dfMouseEventArgs mouseEvent)
    {
        if (isLock)
        {
            return;
        }
        // selectLevelNum receives the global levelId, not the chapter position.
        xmGameData.selectLevelNum = levelId;
        xmGameData.selectChapterLevelNum = levelLabelNum;
        // For chapter 1 level 1, the Loading scene plays its slides and then loads the scene
        // stored in xmtransLoading.loadTo.
        if (xmGameData.selectChapterNum == 1 && xmGameData.selectLevelNum == 1)
        {
            Menu.instance.OpenPage((int)Menu.MenuPageType.LoadLevel);
            xmtransLoading.loadTo = "Level" + levelId;
            Application.LoadLevelAsync("Loading");
        }
        else
        {
            Menu.instance.OpenPage((int)Menu.MenuPageType.LoadLevel);
            Application.LoadLevelAsync("Level" + levelId);
        }




        return;
    }

    /// <summary>
    /// These lookups replace whatever was assigned in the inspector with the label and button found
    /// on this object.
    /// </summary>
    void Awake()
    {
        levelLabel = gameObject.GetComponentInChildren<dfLabel>();
        Btbg = gameObject.GetComponent<dfButton>();
    }
    public void Init()
    {
        levelLabel.Text = levelLabelNum.ToString();

        // Chapter 5 level n opens once the total star count reaches n * 25; for example, level 3
        // needs 75 stars. Below that, only levels 1 to 15 are locked, and higher positions keep
        // their earlier lock state and sprite.
        if (xmGameData.selectChapterNum == 5)
        {
            if (xmGameData.GetAllLevelStars() >= levelLabelNum * 25)
            {
                xmGameData.chapter5LevelDatas[levelLabelNum] = csGameManager.StatePerTryLevel.PASSED;
                isLock = false;
                Btbg.BackgroundSprite = "egg";
                levelLabel.IsVisible = true;
            }
            else
            {

                if (levelLabelNum <= 15)
                {
                    isLock = true;
                    xmGameData.chapter5LevelDatas[levelLabelNum] = csGameManager.StatePerTryLevel.LOCK;
                    Btbg.BackgroundSprite = "egg2";
                    levelLabel.IsVisible = false;
                }
            }


            // All stars are hidden first, so SetChapter5Stars can reveal just the middle one.
            foreach (dfSprite star in stars)
            {
                if (star != null)
                {
                    star.IsVisible = false;
                }
            }
            SetChapter5Stars();
        }
        else
        {
            foreach (dfSprite star in stars)
            {
                if (star != null)
                {
                    star.IsVisible = true;
                }
            }
            SetStars(starNum);
        }

        // For chapters 1 to 4, a level is open when its saved state is PASSED or it already has at
        // least one star.
        if (xmGameData.selectChapterNum == 1)
        {
            if (xmGameData.chapter1LevelDatas[levelLabelNum] == csGameManager.StatePerTryLevel.PASSED || xmGameData.level1StarNum[levelLabelNum] > 0)
            {
                isLock = false;
            }
            else
            {
                isLock = true;
            }
        }
        else if (xmGameData.selectChapterNum == 2)
        {
            if (xmGameData.chapter2LevelDatas[levelLabelNum] == csGameManager.StatePerTryLevel.PASSED || xmGameData.level2StarNum[levelLabelNum] > 0)
            {
                isLock = false;
            }
            else
            {
                isLock = true;
            }
        }
        else if (xmGameData.selectChapterNum == 3)
        {
            if (xmGameData.chapter3LevelDatas[levelLabelNum] == csGameManager.StatePerTryLevel.PASSED || xmGameData.level3StarNum[levelLabelNum] > 0)
            {
                isLock = false;
            }
            else
            {
                isLock = true;
            }
        }
        else if (xmGameData.selectChapterNum == 4)
        {
            if (xmGameData.chapter4LevelDatas[levelLabelNum] == csGameManager.StatePerTryLevel.PASSED || xmGameData.level4StarNum[levelLabelNum] > 0)
            {
                isLock = false;
            }
            else
            {
                isLock = true;
            }
        }
        // Chapter 5 is excluded here because its sprite and label were already set in the
        // star-count branch above.
        if (xmGameData.selectChapterNum != 5)
        {
            if (isLock)
            {
                SetLock();
            }
            else
            {
                SetUnLock();
            }
        }
        return;
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows the locked egg sprite, hides the number and makes all three stars fully transparent.
    /// </summary>
    public void SetLock()
    {
        Btbg.BackgroundSprite = "egg2";
        levelLabel.IsVisible = false;

        //切换星星;
        stars[1].Opacity = 0;   //1共3中透明度0.5f,1f,0.f;
        stars[2].Opacity = 0;
        stars[3].Opacity = 0;

    }

    public void SetUnLock()
    {
        Btbg.BackgroundSprite = "egg";
        levelLabel.IsVisible = true;
    }

    /// <summary>
    /// For a chapter 5 level not marked LOCK, only the middle star is shown with its own sprite. It
    /// is fully opaque at one star and half opaque at zero stars; any other count leaves it hidden.
    /// </summary>
    void SetChapter5Stars()
    {
        if (xmGameData.chapter5LevelDatas[levelLabelNum] != csGameManager.StatePerTryLevel.LOCK)
        {
            if (xmGameData.level5StarNum[levelLabelNum] == 1)
            {
                stars[2].SpriteName = "2Chamber of Secrets4";
                stars[2].IsVisible = true;
                stars[2].Opacity = 1f;
            }
            else if (xmGameData.level5StarNum[levelLabelNum] == 0)
            {
                stars[2].SpriteName = "2Chamber of Secrets4";
                stars[2].IsVisible = true;
                stars[2].Opacity = 0.5f;
            }
        }
    }
    /// <summary>
    /// The sprite name is reset because SetChapter5Stars may have changed it on this reused button.
    /// Earned stars get opacity 1 and unearned ones 0.5, so num 2 gives 1, 1 and 0.5, while 0 makes
    /// all three invisible. Counts outside 0 to 3 leave the opacities as they were.
    /// </summary>
    public void SetStars(int num)
    {
        stars[2].SpriteName = "Element (5)";
        if (num == 0)
        {
            stars[1].Opacity = 0;   //1共3中透明度0.5f,1f,0.f;
            stars[2].Opacity = 0;
            stars[3].Opacity = 0;
        }
        else if (num == 1)
        {
            stars[1].Opacity = 1f;
            stars[2].Opacity = 0.5f;
            stars[3].Opacity = 0.5f;
        }
        else if (num == 2)
        {
            stars[1].Opacity = 1f;
            stars[2].Opacity = 1f;
            stars[3].Opacity = 0.5f;
        }
        else if (num == 3)
        {
            stars[1].Opacity = 1f;
            stars[2].Opacity = 1f;
            stars[3].Opacity = 1f;
        }

    }
    public void CreatStar()
    {

        return;
    }

    public void KillStar()
    {
        return;
    }

}
