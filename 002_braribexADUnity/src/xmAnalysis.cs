/*
 * Static bridges that report game events to the current Android activity through
 * UnityPlayer.currentActivity. They cover first launch with the device identifier, level
 * completion with chapter, level and a star value, and props gained or used. Each call looks up
 * the activity afresh and disposes the Java class wrapper when its using block ends.
 */
using UnityEngine;

public class xmAnalysis : MonoBehaviour {

    public static void tw_FirstOpen()
    {
        string curdeviceid = SystemInfo.deviceUniqueIdentifier;

        using (AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            AndroidJavaObject jo = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("FirstInit", curdeviceid);
        }
    }

    public static void tw_CompleteGame()
    {
        string _chapterID = xmGameData.selectChapterNum.ToString();
        int _missionID = xmGameData.selectLevelNum;
        // The star value sent is 1 when xmGameUI.instance.usedProps is set and 2 otherwise, so 0
        // is never sent.
        int _star = 0;

        if (xmGameUI.instance.usedProps)
        {
            _star = 1;
        }
        else
        {
            _star = 2;
        }

        using (AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            AndroidJavaObject jo = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("CompleteGame", _chapterID, _missionID, _star);
        }
    }

    public static void tw_OnEventGetProps(int itemId, int itemNum)
    {
        using (AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            AndroidJavaObject jo = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
            // The first two arguments are fixed literals; only the item id and count vary.
            jo.Call("OnEventGetProps", "99", 99, itemId, itemNum, 1);

        }
    }


    public static void tw_OnEventUseProps(int itemId, int itemNum)
    {
        // The chapter travels as a string and the level as an int, in the same order as in
        // tw_CompleteGame.
        string _chapterID = xmGameData.selectChapterNum.ToString();
        int _missionID = xmGameData.selectLevelNum;

        using (AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            AndroidJavaObject jo = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("OnEventUseProps", _chapterID, _missionID, itemId, itemNum);

        }
    }



}
