using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Progress of the xm game: the selected chapter/level/player, coins and crystals (integer text),
/// items, per chapter the level states (5 = passed/open, 0 = locked) and stars, chapter locks and roles.
/// SaveLevelData writes it to PlayerPrefs, ResetLevelData reads it back. Chapters 1-3 hold 36 levels
/// (ids 1-108), chapter 4 holds 24 (ids 140-163), chapter 5 holds 15 (ids 109-120, then 164-166).
/// Arrays are indexed from 1 by the chapter's own level number.
/// </summary>
public static class xmGameData
{
    public static int selectChapterNum;
    public static int selectLevelNum = 1;
    public static int selectChapterLevelNum = 1;
    public static int selectPlayerId = 1;
    // 石头 (player 4): 移动速度增加20% of the run speed 10.
    public static float shiTouAddSpeed = 2f;

    public static string currentCoins = "0";
    public static string currentCrystal = "0";
    public static int gameItem1Num;
    public static int gameItem2Num;
    public static int gameItem3Num;
    public static int gameItem4Num;

    public static int challangeNum;
    public static int evaluateCount;
    public static int toPurchaseChapterid;
    public static bool getCrystal;
    public static bool gameType1Done;

    public static int chapter1LevelNum = 36;
    public static int chapter2LevelNum = 36;
    public static int chapter3LevelNum = 36;
    public static int chapter4LevelNum = 24;
    public static int chapter5LevelNum = 15;
    public static int[] chapterLevelNums = { 0, 36, 36, 36, 24, 15 };
    // The chapter names of csGameManager.BuildZoneLibrary.
    public static string[] chapterNames = { "Training", "Welk Labs", "Testing Facility", "Command Center", "TCB Levels", "Bonus Levels" };

    public static int[] chapter1LevelDatas = new int[37];
    public static int[] chapter2LevelDatas = new int[37];
    public static int[] chapter3LevelDatas = new int[37];
    public static int[] chapter4LevelDatas = new int[37];
    public static int[] chapter5LevelDatas = new int[37];
    public static int[] level1StarNum = new int[37];
    public static int[] level2StarNum = new int[37];
    public static int[] level3StarNum = new int[37];
    public static int[] level4StarNum = new int[37];
    public static int[] level5StarNum = new int[37];
    public static int[] chapterLocks = new int[6];
    // 0 locked, 5 owned, 7 in use; player 1 is the one in use at first.
    public static int[] rolesPlayerHave = new int[6];

    public static int[] storeItemsPrice = new int[5];
    public static string[] evaluateTitle = new string[4];
    public static string[] trainingStartTitle = { string.Empty, string.Empty, string.Empty, string.Empty };
    // Level titles shown before a level starts; the tree holds none, so every level starts at once.
    public static Dictionary<int, string> titleByLevel = new Dictionary<int, string>();
    public static Dictionary<int, string> titleInforByLevel = new Dictionary<int, string>();
    public static Dictionary<int, string> titleSpriteByLevel = new Dictionary<int, string>();
    public static Dictionary<int, ChallangeData> challangeByLevel = new Dictionary<int, ChallangeData>();

    static xmGameData()
    {
        // Every playable level takes the one challenge the tree writes out (Load.testByLevel).
        for (int chapter = 1; chapter <= 5; chapter++)
        {
            for (int i = 1; i <= chapterLevelNums[chapter]; i++)
            {
                challangeByLevel[GetLevelId(chapter, i)] = new ChallangeData("潜行", "在不被敌人发现的情况下逃脱", "宝石", "逃脱", 1, 0);
            }
        }
        ResetLevelData();
    }

    public static void InitPrice()
    {
        // The tree gives no prices for the four items; they show 0 until a price table exists.
        storeItemsPrice = new int[5];
    }

    public static void InitEvaluate()
    {
        for (int i = 0; i < evaluateTitle.Length; i++)
        {
            evaluateTitle[i] = i + "/3";
        }
    }

    /// <summary>
    /// Chapter-local number (1..) of the selected level in chapter ch.
    /// </summary>
    public static int GetChapterLevelNum(int ch)
    {
        return ToChapterLevelNum(ch, selectLevelNum);
    }

    /// <summary>
    /// Moves the selection to the level after levelNum (into the next chapter after the last of
    /// chapters 1-3) and returns its id; the last levels of chapters 4 and 5 have none after them.
    /// </summary>
    public static int GetNextLevelNum(int levelNum)
    {
        if (selectChapterNum < 1 || selectChapterNum > 5)
        {
            return levelNum;
        }
        int num = ToChapterLevelNum(selectChapterNum, levelNum);
        if (num < chapterLevelNums[selectChapterNum])
        {
            num++;
        }
        else if (selectChapterNum < 4)
        {
            selectChapterNum++;
            num = 1;
        }
        else
        {
            return levelNum;
        }
        selectChapterLevelNum = num;
        selectLevelNum = GetLevelId(selectChapterNum, num);
        return selectLevelNum;
    }

    /// <summary>
    /// Stars won in chapters 1-4 (chapter 5 marks passed levels, not stars).
    /// </summary>
    public static int GetAllLevelStars()
    {
        int stars = 0;
        for (int ch = 1; ch <= 4; ch++)
        {
            stars += GetStarsByChapter(ch);
        }
        return stars;
    }

    public static int GetAllStarsNum()
    {
        int stars = 0;
        for (int ch = 1; ch <= 4; ch++)
        {
            stars += allStarsByChapter(ch);
        }
        return stars;
    }

    public static int GetStarsByChapter(int ch)
    {
        int[] starNums = GetStarNums(ch);
        int stars = 0;
        if (starNums == null)
        {
            return 0;
        }
        for (int i = 1; i <= chapterLevelNums[ch]; i++)
        {
            stars += starNums[i];
        }
        return stars;
    }

    public static int allStarsByChapter(int ch)
    {
        if (ch < 1 || ch >= chapterLevelNums.Length)
        {
            return 0;
        }
        return chapterLevelNums[ch] * 3;
    }

    public static void SaveLevelData()
    {
        PlayerPrefs.SetString("currentCoins", currentCoins);
        PlayerPrefs.SetString("currentCrystal", currentCrystal);
        PlayerPrefs.SetInt("gameItem1Num", gameItem1Num);
        PlayerPrefs.SetInt("gameItem2Num", gameItem2Num);
        PlayerPrefs.SetInt("gameItem3Num", gameItem3Num);
        PlayerPrefs.SetInt("gameItem4Num", gameItem4Num);
        for (int ch = 1; ch <= 5; ch++)
        {
            PlayerPrefs.SetString("chapter" + ch + "LevelDatas", string.Join(",", GetLevelDatas(ch)));
            PlayerPrefs.SetString("level" + ch + "StarNum", string.Join(",", GetStarNums(ch)));
        }
        PlayerPrefs.SetString("chapterLocks", string.Join(",", chapterLocks));
        PlayerPrefs.SetString("rolesPlayerHave", string.Join(",", rolesPlayerHave));
    }

    /// <summary>
    /// Sets the progress back to what SaveLevelData last wrote (a new player when nothing is saved).
    /// </summary>
    public static void ResetLevelData()
    {
        currentCoins = PlayerPrefs.HasKey("currentCoins") ? PlayerPrefs.GetString("currentCoins") : "0";
        currentCrystal = PlayerPrefs.HasKey("currentCrystal") ? PlayerPrefs.GetString("currentCrystal") : "0";
        gameItem1Num = PlayerPrefs.GetInt("gameItem1Num");
        gameItem2Num = PlayerPrefs.GetInt("gameItem2Num");
        gameItem3Num = PlayerPrefs.GetInt("gameItem3Num");
        gameItem4Num = PlayerPrefs.GetInt("gameItem4Num");
        for (int ch = 1; ch <= 5; ch++)
        {
            LoadArray("chapter" + ch + "LevelDatas", GetLevelDatas(ch));
            LoadArray("level" + ch + "StarNum", GetStarNums(ch));
        }
        if (!PlayerPrefs.HasKey("chapter1LevelDatas"))
        {
            chapter1LevelDatas[1] = csGameManager.StatePerTryLevel.PASSED;
        }
        LoadArray("chapterLocks", chapterLocks);
        LoadArray("rolesPlayerHave", rolesPlayerHave);
        if (!PlayerPrefs.HasKey("rolesPlayerHave"))
        {
            rolesPlayerHave[1] = 7;
        }
    }

    private static void LoadArray(string key, int[] array)
    {
        for (int i = 0; i < array.Length; i++)
        {
            array[i] = 0;
        }
        if (!PlayerPrefs.HasKey(key))
        {
            return;
        }
        string[] values = PlayerPrefs.GetString(key).Split(',');
        for (int i = 0; i < array.Length && i < values.Length; i++)
        {
            int.TryParse(values[i], out array[i]);
        }
    }

    private static int GetLevelId(int ch, int num)
    {
        if (ch >= 1 && ch <= 3)
        {
            return num + (ch - 1) * 36;
        }
        if (ch == 4)
        {
            return 139 + num;
        }
        if (ch == 5)
        {
            return (num <= 12) ? 108 + num : 164 + num - 13;
        }
        return num;
    }

    private static int ToChapterLevelNum(int ch, int levelId)
    {
        if (ch >= 1 && ch <= 3)
        {
            return levelId - (ch - 1) * 36;
        }
        if (ch == 4)
        {
            return levelId - 139;
        }
        if (ch == 5)
        {
            return (levelId <= 120) ? levelId - 108 : levelId - 164 + 13;
        }
        return selectChapterLevelNum;
    }

    private static int[] GetLevelDatas(int ch)
    {
        switch (ch)
        {
            case 1: return chapter1LevelDatas;
            case 2: return chapter2LevelDatas;
            case 3: return chapter3LevelDatas;
            case 4: return chapter4LevelDatas;
            case 5: return chapter5LevelDatas;
        }
        return null;
    }

    private static int[] GetStarNums(int ch)
    {
        switch (ch)
        {
            case 1: return level1StarNum;
            case 2: return level2StarNum;
            case 3: return level3StarNum;
            case 4: return level4StarNum;
            case 5: return level5StarNum;
        }
        return null;
    }
}
