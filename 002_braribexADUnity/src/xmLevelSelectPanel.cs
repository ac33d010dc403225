/*
 * Singleton that drives the level-select page. SetLevelData fills the pre-built level buttons for
 * the selected chapter and hides the buttons past that chapter's level count. SetLevelProperties
 * builds the allLevelButtons table from scene objects named Btn_LevelItem1 to N. CreatStars then
 * attaches a star prefab to each button in that table. killSprite and KillStars remove generated
 * children. Start fills the page only when the menu opened on the select-level page, and then
 * resets Menu.currentPage.
 */
using UnityEngine;
public class xmLevelSelectPanel : MonoBehaviour
{
    public static xmLevelSelectPanel instance;
    public dfLabel mChapterName;
    /// <summary>
    /// Index i holds the button for chapter position i; index 0 is left empty.
    /// </summary>
    public dfButton[] allLevelButtons;
    public GameObject starsItem;
    public xmLevelItem[] levelItems;
    public dfLabel chapter5NextNeed;
    public dfCoverflow coverFlow;
    public dfPanel levelPanel;
    public dfTweenFloat floatTween;

    public void SetLevelItemsUI(int chapterid)
    {
        switch (chapterid)
        {
            case 1:
                {
                    break;
                }
            case 2:
                {
                    break;
                }
            case 3:
                {
                    break;
                }
            case 4:
                {
                    break;
                }
            case 5:
                {
                    break;
                }
        }

    }
    //等级
    public void SetLevelData()
    {
        // Resetting to the first page keeps the view and the side arrows consistent with a freshly
        // loaded chapter.
        coverFlow.selectedIndex = 0;
        int levelNum = xmGameData.chapterLevelNums[xmGameData.selectChapterNum];
        mChapterName.Text = xmGameData.chapterNames[xmGameData.selectChapterNum];
        for (int i = 1; i <= levelNum; i++)
        {
            xmLevelItem tempLevelItem = new xmLevelItem();
            if (allLevelButtons[i].gameObject != null && allLevelButtons[i].GetComponent<xmLevelItem>() != null)
            {
                tempLevelItem = allLevelButtons[i].GetComponent<xmLevelItem>();
            }
            tempLevelItem.levelLabelNum = i;
            tempLevelItem.Show();


            // Chapters 1 to 3 use blocks of 36 global ids, so chapter 2 position 5 becomes 41.
            // Chapter 4 starts at 140. Chapter 5 maps positions 1 to 12 to ids 109 to 120 and
            // later positions to 164 onward, so position 13 becomes 164 and 14 becomes 165.
            if (xmGameData.selectChapterNum <= 3)
            {
                tempLevelItem.levelId = i + (xmGameData.selectChapterNum - 1) * 36;
            }
            else if (xmGameData.selectChapterNum == 4)
            {
                tempLevelItem.levelId = 139 + i;
            }
            else if (xmGameData.selectChapterNum == 5)
            {
                if (i <= 12)
                {
                    tempLevelItem.levelId = 108 + i;
                }
                else if (i > 12)
                {
                    tempLevelItem.levelId = 164 + i - 13;
                }
            }
            if (xmGameData.selectChapterNum == 1)
                tempLevelItem.starNum = xmGameData.level1StarNum[i];
            else if (xmGameData.selectChapterNum == 2)
                tempLevelItem.starNum = xmGameData.level2StarNum[i];
            else if (xmGameData.selectChapterNum == 3)
                tempLevelItem.starNum = xmGameData.level3StarNum[i];
            else if (xmGameData.selectChapterNum == 4)
                tempLevelItem.starNum = xmGameData.level4StarNum[i];
            else if (xmGameData.selectChapterNum == 5)
                tempLevelItem.starNum = xmGameData.level5StarNum[i];
            tempLevelItem.Init();

            // This runs after each item's Init, so the text from the last pass reflects every
            // item's updated chapter5LevelDatas. It searches down from position 15 for the highest
            // level whose state is greater than 0 and shows the stars still needed for the next
            // level. For example, with level 3 highest and 80 stars, it shows (3 + 1) * 25 - 80 =
            // 20.
            if (xmGameData.selectChapterNum == 5)
            {
                if (chapter5NextNeed.IsVisible == false)
                {
                    chapter5NextNeed.IsVisible = true;
                }
                bool isNotNeed = false;
                for (int n = 15; n >= 1; n--)
                {
                    if (xmGameData.chapter5LevelDatas[n] > 0)
                    {
                        isNotNeed = true;
                        chapter5NextNeed.Text = "开启下一关还需要:" + ((n + 1) * 25 - xmGameData.GetAllLevelStars());
                        break;
                    }
                }
                // With no chapter 5 level open yet, the target is the first level's threshold of
                // 25 stars.
                if (!isNotNeed)
                {
                    //第一关都无法解锁
                    chapter5NextNeed.Text = "开启下一关还需要:" + (25 - xmGameData.GetAllLevelStars());
                }
            }
        }

        // The grid holds 36 buttons, so shorter chapters hide the remainder.
        if (levelNum < 36)
        {
            for (int i = levelNum + 1; i <= 36; i++)
            {
                xmLevelItem tempLevelItem = allLevelButtons[i].GetComponent<xmLevelItem>();
                tempLevelItem.Hide();
            }
        }
    }

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        // When the menu opens directly on the select-level page, the panel starts at opacity 0 and
        // Start then plays floatTween.
        floatTween = gameObject.GetComponent<dfTweenFloat>();
        if (Menu.currentPage == Menu.MenuPageType.SelectLevel)
        {
            levelPanel.Opacity = 0;
        }
    }
    void Start()
    {
        if (Menu.currentPage == Menu.MenuPageType.SelectLevel)
        {
            floatTween.Play();
            SetLevelData();
        }

        // Resetting this sends later loads of the menu scene to the main menu, not back to level
        // select.
        Menu.currentPage = Menu.MenuPageType.Menu;
    }

    public void SetLevelProperties()
    {
        // Slot 0 is a placeholder 0. Taking the largest chapter level count sizes the table to
        // cover every chapter's buttons.
        int[] Max = new int[] { 0, xmGameData.chapter1LevelNum, xmGameData.chapter2LevelNum, xmGameData.chapter3LevelNum, xmGameData.chapter4LevelNum, xmGameData.chapter5LevelNum };
        int num = Mathf.Max(Max);
        allLevelButtons = new dfButton[num + 1];

        for (int i = 1; i < num + 1; i++)
        {
            // GameObject.Find only returns active objects, so each Btn_LevelItem1 to num must
            // exist and be active when this runs.
            allLevelButtons[i] = GameObject.Find("Btn_LevelItem" + i.ToString()).GetComponent<dfButton>();
            xmLevelItem tempLevelItem = allLevelButtons[i].GetComponent<xmLevelItem>();
            // This sets the chapter position as levelId; SetLevelData later overwrites it with the
            // global id.
            tempLevelItem.levelId = i;

            if (xmGameData.selectChapterNum == 1)
                tempLevelItem.starNum = xmGameData.level1StarNum[i];
            else if (xmGameData.selectChapterNum == 2)
                tempLevelItem.starNum = xmGameData.level2StarNum[i];
            else if (xmGameData.selectChapterNum == 3)
                tempLevelItem.starNum = xmGameData.level3StarNum[i];
            else if (xmGameData.selectChapterNum == 4)
                tempLevelItem.starNum = xmGameData.level4StarNum[i];
            else if (xmGameData.selectChapterNum == 5)
                tempLevelItem.starNum = xmGameData.level5StarNum[i];
        }
    }
    public void CreatStars()
    {
        int[] Max = new int[] { 0, xmGameData.chapter1LevelNum, xmGameData.chapter2LevelNum, xmGameData.chapter3LevelNum, xmGameData.chapter4LevelNum, xmGameData.chapter5LevelNum };
        int num = Mathf.Max(Max);
        for (int i = 1; i < num + 1; i++)
        {
            // Each copy is parented to its button slightly below the button's center. The copy's
            // three star sprites are stored in slots 1 to 3 of a new four-slot array.
            GameObject tempStarItem = (GameObject)Instantiate(starsItem);
            tempStarItem.transform.parent = allLevelButtons[i].gameObject.transform;
            tempStarItem.transform.localPosition = new Vector3(0, -0.03f, 0);
            allLevelButtons[i].gameObject.GetComponent<xmLevelItem>().stars = new dfSprite[4];
            allLevelButtons[i].gameObject.GetComponent<xmLevelItem>().stars[1] = tempStarItem.GetComponent<xmStarsItem>().star1;
            allLevelButtons[i].gameObject.GetComponent<xmLevelItem>().stars[2] = tempStarItem.GetComponent<xmStarsItem>().star2;
            allLevelButtons[i].gameObject.GetComponent<xmLevelItem>().stars[3] = tempStarItem.GetComponent<xmStarsItem>().star3;
        }
        return;
    }
    /// <summary>
    /// Immediately destroys every child dfSprite object named exactly "Sprite".
    /// </summary>
    public void killSprite()
    {
        dfSprite[] tempSprites = GetComponentsInChildren<dfSprite>();
        foreach (dfSprite sprite in tempSprites)
        {
            if (sprite.gameObject.name == "Sprite")
            {
                DestroyImmediate(sprite.gameObject);
            }
        }
    }
    public void KillStars()
    {
        dfPanel[] tempPanels = GetComponentsInChildren<dfPanel>();
        foreach (dfPanel subPanel in tempPanels)
        {
            // Instantiate appends "(Clone)" to copy names, so this matches instantiated copies of
            // a prefab named Stars, such as those made by CreatStars.
            if (subPanel.gameObject.name == "Stars(Clone)")
            {
                DestroyImmediate(subPanel.gameObject);
            }
        }
    }
}
