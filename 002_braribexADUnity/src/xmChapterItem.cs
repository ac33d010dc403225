using UnityEngine;

/// <summary>
/// A chapter button of the chapter page (Menu.chapterItems holds chapters 2-4). A chapter is open when
/// it was bought (chapterLocks 5) or its first level was opened by passing the chapter before it.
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
            isLock = levelDatas[1] != 5;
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
            return;
        }
        xmGameData.selectChapterNum = chapterId;
        Menu.instance.OpenPage((int)Menu.MenuPageType.SelectLevel);
        Menu.instance.ToChapter(chapterId);
    }
}
