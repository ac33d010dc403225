using UnityEngine;

/// <summary>
/// A chapter button of the chapter page (Menu.chapterItems holds chapters 2-4). A chapter is open when
/// it was bought (chapterLocks 5) or its first level was opened by passing the chapter before it; a click on a
/// locked chapter 2 or 3 asks the billing for it.
/// </summary>
public class xmChapterItem : MonoBehaviour
{
    public int chapterId;
    public bool isLock;
    public dfSprite lockSprite;

    void Start()
    {
        Init();
    }

    public void Init()
    {
        isLock = false;
        if (chapterId >= 2 && chapterId <= 4 && xmGameData.chapterLocks[chapterId] != 5)
        {
            int[] levelDatas = (chapterId == 2) ? xmGameData.chapter2LevelDatas
                : (chapterId == 3) ? xmGameData.chapter3LevelDatas : xmGameData.chapter4LevelDatas;
            isLock = levelDatas[1] != csGameManager.StatePerTryLevel.PASSED;
        }
        if (lockSprite != null)
        {
            lockSprite.IsVisible = isLock;
        }
    }

    public void OnClick(dfControl control, dfMouseEventArgs mouseEvent)
    {
        if (isLock)
        {
            // A locked chapter is offered for sale (xmStoreSDK.PurchaseChapterSuccess opens it when paid).
            xmGameData.toPurchaseChapterid = chapterId;
            if (chapterId == 2)
            {
                xmStoreSDK.instance.ToBuyChapter2();
            }
            else if (chapterId == 3)
            {
                xmStoreSDK.instance.ToBuyChapter3();
            }
            return;
        }
        xmGameData.selectChapterNum = chapterId;
        Menu.instance.OpenPage((int)Menu.MenuPageType.SelectLevel);
        Menu.instance.ToChapter(chapterId);
    }
}
