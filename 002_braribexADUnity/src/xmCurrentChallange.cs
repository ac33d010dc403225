/*
 * Shows the current level's challenge progress as a HUD label and an idol sprite. Start waits two
 * seconds, then Init copies the level's challenge record into csGameManager.challangeData and sets
 * one mode flag from its gameType. setChallange formats the label from that record and
 * xmGameData.challangeNum. Update then refreshes about once per gapTime second: timed mode counts
 * challangeNum down after StartTimeMode sets the static start flag, and the counter modes copy a
 * matching csGameManager statistic into challangeNum. Crystal mode switches itself off and starts
 * xmGameUI.ShowEnd2 once its target is reached.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class xmCurrentChallange : MonoBehaviour {
    /// <summary>
    /// The first instance created keeps the static reference, and later ones do not replace it.
    /// </summary>
    public static xmCurrentChallange instance = null;
    public dfLabel label;
    public dfSprite idolSprite;
    public dfLabel pauseLevelname;
    public dfLabel pauseLabelInfor;
    /// <summary>
    /// Time.time of the last refresh; each mode acts only once Time.time passes time + gapTime.
    /// </summary>
    private float time;
    private float gapTime = 1;

    /// <summary>
    /// Init sets at most one of these flags, and gameTypes 1 and 8 set none of them.
    /// </summary>
    private bool timeMode = false;
    private bool isKillMstMode = false;
    private bool isRescueMode = false;
    private bool isShowOffMode = false;
    private bool isPickupsMode = false;
    private bool isCleverMode = false;
    private bool isCrystalMode = false;
    private bool isAdventureMode = false;
    /// <summary>
    /// Static, so it keeps its value across scene loads; Init clears it, and the countdown waits
    /// until StartTimeMode sets it again.
    /// </summary>
    public static bool isStimeModeStart = false;
    void Awake() { 
        if(instance ==null){
			instance = this;
		}
        if (label != null)
        {
            // Clears the label so it shows nothing during the two-second wait before Start fills
            // it in.
            label.Text = string.Empty;
        }
    }
	// Use this for initialization
	IEnumerator Start () {
        time = Time.time;
        // Until this delay ends, no mode flag is set, so Update refreshes nothing.
        yield return new WaitForSeconds(2f);
        Init();
        // Chapter 0 is training, which has no challenge record, so the label is not formatted
        // here.
        if (xmGameData.selectChapterNum != 0)
        {
            UpdateChallange();
        }
        //如果关卡最大宝石数为0，获取最大，否则，开关关掉
        if (xmGameData.selectChapterNum == 5)
        {
            // In chapter 5, a level already marked PASSED with a nonzero level5StarNum shows a
            // notice through xmGameMessage and fades the idol and label to zero opacity.
            if (xmGameData.chapter5LevelDatas[xmGameData.GetChapterLevelNum(5)]==csGameManager.StatePerTryLevel.PASSED&&xmGameData.level5StarNum[xmGameData.GetChapterLevelNum(5)] != 0)
            {
                xmGameMessage.instance.StartCoroutine("OutMessage", "注意：您已经通过本关，本次将不再获得宝石");
                instance.idolSprite.Opacity = 0;
                instance.label.Opacity = 0;
            }
        }
	}
    /// <summary>
    /// 初始化任务条件，新手引导不属于任何一个任务类型 
    /// </summary>
    private void Init()
    {
        isStimeModeStart = false;
        if (xmGameData.selectChapterNum == 0)
        {
            if (xmStartTabPanel.trainingNum == 1)
            {
            }
            else if (xmStartTabPanel.trainingNum == 2)
            {
            }
            else if (xmStartTabPanel.trainingNum == 3)
            {
            }
        }
        else
        {
            Debug.Log(xmGameData.selectLevelNum);
            // The challenge is looked up by the global selectLevelNum, not by the level number
            // within its chapter.
            csGameManager.challangeData = xmGameData.challangeByLevel[xmGameData.selectLevelNum];
        }
        // Training stops here, before the gameType switch, because challangeData was not loaded
        // for this level.
        if (xmGameData.selectChapterNum == 0) return;

        if (csGameManager.challangeData.gameType == 2)
        {
            // Timed mode starts challangeNum at the target and counts it down. For example, number
            // 90 shows ":90" and drops by one each second once started.
            xmGameData.challangeNum = csGameManager.challangeData.number;
            timeMode = true;
        }
        else if (csGameManager.challangeData.gameType == 1)
        {
            // Type 1 sets gameType1Done at the start; setChallange then shows its idol at full
            // opacity until something clears the flag.
            xmGameData.gameType1Done = true;
        }
        else if (csGameManager.challangeData.gameType == 3)
        {
            isKillMstMode = true;
        }
        else if (csGameManager.challangeData.gameType == 4)
        {
            isRescueMode = true;
        }
        else if (csGameManager.challangeData.gameType == 5)
        {
            isShowOffMode = true;
        }
        else if (csGameManager.challangeData.gameType == 6)
        {
            isPickupsMode = true;
        }
        else if (csGameManager.challangeData.gameType == 7)
        {
            isCleverMode = true;
        }
        else if (csGameManager.challangeData.gameType == 9)
        {
            isCrystalMode = true;
        }
    }
    public void UpdateChallange()
    {
        setChallange();
    }
    private void setChallange()
    {
        if (xmGameData.selectChapterNum != 0)
        {
            if (!label.IsVisible)
            {
                label.IsVisible = true;
            }
            if (!idolSprite.IsVisible)
            {
                idolSprite.IsVisible = true;
            }
            string number = string.Empty;
            
            // For counter types, the label shows progress. For example, challangeNum 3 with number
            // 10 gives name + ":3/10", while timed mode shows only the remaining count.
            if (csGameManager.challangeData.gameType != 1 && csGameManager.challangeData.gameType != 8)
            {
                if (timeMode)
                {
                    number = ":" + xmGameData.challangeNum;
                }
                else
                {
                    number = ":" + xmGameData.challangeNum + "/" + csGameManager.challangeData.number;
                }
                label.Text = csGameManager.challangeData.showMissionName + number;
            }
            else
            {
                label.Text = "挑战:" + csGameManager.challangeData.showMissionName;
                // Opacity is inverted between the two types: type 8 is full while gameType1Done is
                // false and half once it is true, and type 1 is the other way round.
                if (csGameManager.challangeData.gameType == 8)
                {
                    if (!xmGameData.gameType1Done)
                    {
                        idolSprite.Opacity = 1;
                    }
                    else
                    {
                        idolSprite.Opacity = 0.5f;
                    }
                }
                else
                {
                    if (!xmGameData.gameType1Done)
                    {
                        idolSprite.Opacity = 0.5f;
                    }
                    else
                    {
                        idolSprite.Opacity = 1f;
                    }
                }
            }
        }
        else
        {
            // In training, both widgets are hidden rather than left empty.
            Debug.Log("it's training");
            label.IsVisible = false;
            idolSprite.IsVisible = false;
        }
    }
    /// <summary>
    /// Called from outside to begin the countdown; resetting time makes the first decrement come a
    /// full gapTime later.
    /// </summary>
    public void StartTimeMode()
    {
        isStimeModeStart = true;
        time = Time.time;
    }

    void Update()
    {

        // The challangeNum > 0 check stops the countdown at zero. Only one decrement happens per
        // frame, so a frame longer than gapTime loses time instead of catching up.
        if (timeMode && isStimeModeStart && xmGameData.challangeNum > 0)
        {
            if (Time.time > time + gapTime)
            {
                time = Time.time;
                xmGameData.challangeNum--;
                UpdateChallange();
            }
        }
        // The counter modes only mirror csGameManager statistics, which csGameUI's Awake resets
        // through ResetLevelStats.
        if (isKillMstMode)
        {
            if (Time.time > time + gapTime)
            {
                time = Time.time;
                xmGameData.challangeNum = csGameManager.EnemiesDefeated;
                UpdateChallange();
            }
        }
        if (isRescueMode)
        {
            if (Time.time > time + gapTime)
            {
                time = Time.time;
                // This is a net count, so it drops below zero when more critters are lost than
                // rescued.
                xmGameData.challangeNum = csGameManager.RescuedCritters-csGameManager.LostCritters;
                UpdateChallange();
            }
        }
        if (isShowOffMode)
        {
            if (Time.time > time + gapTime)
            {
                time = Time.time;
                xmGameData.challangeNum = csGameManager.TimesSeenByEnemies;
                UpdateChallange();
            }
        }
        if (isPickupsMode)
        {
            if (Time.time > time + gapTime)
            {
                time = Time.time;
                xmGameData.challangeNum = csGameManager.PickupsCollected;
                UpdateChallange();
            }
        }
        if (isCleverMode)
        {
            if (Time.time > time + gapTime)
            {
                time = Time.time;
                xmGameData.challangeNum = csGameManager.KOdEnemiesWithTraps;
                UpdateChallange();
            }
        }
        if (isCrystalMode)
        {
            if (Time.time > time + gapTime)
            {
                time = Time.time;
                xmGameData.challangeNum = csGameManager.BonusTacosCollected;
                UpdateChallange();
                // Clearing the flag first makes sure ShowEnd2 is started only once, even though
                // this block runs every second.
                if (xmGameData.challangeNum >= csGameManager.challangeData.number)
                {
                    isCrystalMode = false;
                    xmGameUI.instance.StartCoroutine(xmGameUI.instance.ShowEnd2());
                }
            }
        }
    }
    /// <summary>
    /// Repeats Update's polling for each mode, adding a log line in rescue mode; it shares the time
    /// field with Update, so each call here also delays Update's next tick.
    /// </summary>
    private void PreInit()
    {
        if (timeMode && isStimeModeStart && xmGameData.challangeNum > 0)
        {
            if (Time.time > time + gapTime)
            {
                time = Time.time;
                xmGameData.challangeNum--;
                UpdateChallange();
            }
        }
        if (isKillMstMode)
        {
            if (Time.time > time + gapTime)
            {
                time = Time.time;
                xmGameData.challangeNum = csGameManager.EnemiesDefeated;
                UpdateChallange();
            }
        }
        if (isRescueMode)
        {
            if (Time.time > time + gapTime)
            {
                time = Time.time;
                xmGameData.challangeNum = csGameManager.RescuedCritters - csGameManager.LostCritters;
                Debug.Log(csGameManager.RescuedCritters + "Lost:" + csGameManager.LostCritters);
                UpdateChallange();
            }
        }
        if (isShowOffMode)
        {
            if (Time.time > time + gapTime)
            {
                time = Time.time;
                xmGameData.challangeNum = csGameManager.TimesSeenByEnemies;
                UpdateChallange();
            }
        }
        if (isPickupsMode)
        {
            if (Time.time > time + gapTime)
            {
                time = Time.time;
                xmGameData.challangeNum = csGameManager.PickupsCollected;
                UpdateChallange();
            }
        }
        if (isCleverMode)
        {
            if (Time.time > time + gapTime)
            {
                time = Time.time;
                xmGameData.challangeNum = csGameManager.KOdEnemiesWithTraps;
                UpdateChallange();
            }
        }
        if (isCrystalMode)
        {
            if (Time.time > time + gapTime)
            {
                time = Time.time;
                xmGameData.challangeNum = csGameManager.BonusTacosCollected;
                UpdateChallange();
                if (xmGameData.challangeNum >= csGameManager.challangeData.number)
                {
                    isCrystalMode = false;
                    xmGameUI.instance.StartCoroutine(xmGameUI.instance.ShowEnd2());
                }
            }
        }
    }
}
