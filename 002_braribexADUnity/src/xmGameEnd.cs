/*
 * Builds the level-complete screen. xmGameUI.ShowEnd calls Init after the chest animation. Init
 * scores three evaluation nodes (the level done, the crystal collected, and a challenge condition
 * chosen by gameType), stores the count in xmGameData.evaluateCount, and uses it in
 * UnlockNextLevel to keep the best star score and open the next level before saving. Init then
 * sets the title, the tick sprites, the staggered idol animations and analytics events for the
 * items used, and mutes the theme. Awake finds the treasure box Animator by name and resets the
 * crystal state.
 */
using UnityEngine;
using System.Collections;

public class xmGameEnd : MonoBehaviour {
    public static xmGameEnd instance;
    public dfLabel endTitleName;
    public dfLabel evaluateTitle1;
    public dfLabel evaluateTitle2;
    public dfLabel evaluateTitle3;
    public Animator anim;
    public dfSprite glodIdol1;
    public dfSprite glodIdol2;
    public dfSprite glodIdol3;
    public dfSprite nodeSprite1;
    public dfSprite nodeSprite2;
    public dfSprite nodeSprite3;
	public Animator idil1Anim;
	public Animator idil2Anim;
	public Animator idil3Anim;

    /// <summary>
    /// Static, so it persists across levels; counting starts at index 1, so slots 1 to 3 hold the
    /// three results. Awake resets slot 2, and Init resets slots 1 and 3.
    /// </summary>
    public static bool[] evaluateNodes = new bool[4];
    
	void Awake () {
        if (instance == null)
        {
            instance = this;
        }
        // Looks for the scene object by its plain name first, then by the name Unity gives a
        // spawned prefab copy; if neither exists, anim keeps its inspector value.
        if (GameObject.Find("Treasure_Box") != null)
        {
            anim = GameObject.Find("Treasure_Box").GetComponent<Animator>();
        }
        else if (GameObject.Find("Treasure_Box(Clone)") != null)
        {
            anim = GameObject.Find("Treasure_Box(Clone)").GetComponent<Animator>();
        }

        // Both crystal values start false each level, so the crystal node is true only if
        // getCrystal is set during play.
        evaluateNodes[2] = false;
        xmGameData.getCrystal = false;
	}
    
    public void Init()
    {
        //初始化文字

        evaluateTitle1.Text = "完成关卡";
        evaluateTitle2.Text = "宝石";
        evaluateTitle3.Text = "成就";
        //默认完成指标为True
        evaluateNodes[1] = true;
        // Node 1 is set true unconditionally, so num is always at least 1.
        evaluateNodes[3] = false;
        if (xmGameData.getCrystal)
        {
            evaluateNodes[2] = true;
        }
        //完成条件
        if (csGameManager.challangeData.gameType == 1)
        {
            // Type 1 is met by never being seen by enemies, type 2 by time left on the countdown,
            // types 3 to 7 by reaching the target count, and type 8 by collecting no pickups; any
            // other type leaves node 3 false.
            if (csGameManager.TimesSeenByEnemies == 0)
            {

                evaluateNodes[3] = true;
            }
        }
        else if (csGameManager.challangeData.gameType == 2)
        {
            if (xmGameData.challangeNum > 0)
            {
                evaluateNodes[3] = true;
            }
        }
        else if (csGameManager.challangeData.gameType == 3
            || csGameManager.challangeData.gameType == 4
            || csGameManager.challangeData.gameType == 5
            || csGameManager.challangeData.gameType == 6
            || csGameManager.challangeData.gameType == 7)
        {
            if (xmGameData.challangeNum >= csGameManager.challangeData.number)
            {                
                evaluateNodes[3] = true;
            }
        }
        else if (csGameManager.challangeData.gameType == 8)
        {
            if(csGameManager.PickupsCollected==0){
                evaluateNodes[3] = true;
            }
        }
        // Counts the true nodes; for example, true, false, true gives num = 2.
        int num = 0;
        for (int i = 1; i < evaluateNodes.Length; i++)
        {
            if (evaluateNodes[i])
            {
                num++;
            }
        }
        Debug.Log("Evaluate num :" + num);
        //将评价数量存入xmGameData
        xmGameData.evaluateCount = num;
        // The unlock has to come before SaveLevelData so that the new star count and unlocked
        // level are saved.
        UnlockNextLevel(num);
        xmGameData.SaveLevelData();


        // num is between 1 and 3 here, so it is used directly as the title index.
        endTitleName.Text = xmGameData.evaluateTitle[num];
        if (evaluateNodes[1])
        {
            nodeSprite1.SpriteName = "Hook";
        }
        else
        {
            nodeSprite1.SpriteName = "no hook";
        }
        if (evaluateNodes[2])
        {
            nodeSprite2.SpriteName = "Hook";
        }
        else
        {
            nodeSprite2.SpriteName = "no hook";
        }
        if (evaluateNodes[3])
        {
            nodeSprite3.SpriteName = "Hook";
        }
        else
        {
            nodeSprite3.SpriteName = "no hook";
        }
		ShowIdil();

        // Analytics events are sent once for each item type actually used, with the per-level
        // count kept by xmGameUI.
        xmAnalysis.tw_CompleteGame();
        if(xmGameUI.instance.usedItem1Num>0)
        {
            xmAnalysis.tw_OnEventUseProps(1, xmGameUI.instance.usedItem1Num);
        }
        if(xmGameUI.instance.usedItem2Num>0)
        {
            xmAnalysis.tw_OnEventUseProps(2, xmGameUI.instance.usedItem2Num);
        }
        if(xmGameUI.instance.usedItem3Num>0)
        {
            xmAnalysis.tw_OnEventUseProps(3, xmGameUI.instance.usedItem3Num);
        }
        if(xmGameUI.instance.usedItem4Num>0)
        {
            xmAnalysis.tw_OnEventUseProps(4, xmGameUI.instance.usedItem4Num);
        }

        //shut down music
        csGameManager.Game.ActiveTheme.volume = 0;
    }

	/// <summary>
	/// Plays as many idol animations as the evaluation count, each one 0.5 seconds after the last;
	/// a count outside 1 to 3 plays none.
	/// </summary>
	public void ShowIdil()
	{
		if(xmGameData.evaluateCount==1)
		{
			StartCoroutine(ShowIdil1());
		}else if(xmGameData.evaluateCount==2)
		{
			StartCoroutine(ShowIdil2());
		}else if(xmGameData.evaluateCount==3){
			StartCoroutine(ShowIdil3());
		}
	}
	IEnumerator ShowIdil1()
	{
		idil1Anim.SetBool("playbool",true);
		yield return new WaitForSeconds(0.5f);
	}
	IEnumerator ShowIdil2()
	{
		idil1Anim.SetBool("playbool",true);
		yield return new WaitForSeconds(0.5f);
		idil2Anim.SetBool("playbool",true);
	}
	IEnumerator ShowIdil3()
	{
		idil1Anim.SetBool("playbool",true);
		yield return new WaitForSeconds(0.5f);
		idil2Anim.SetBool("playbool",true);
		yield return new WaitForSeconds(0.5f);
		idil3Anim.SetBool("playbool",true);
	}

    /// <summary>
    /// k is the evaluation count. For chapters 1 to 4, it keeps the higher of the stored and new
    /// star counts and marks the next level PASSED, or the first level of the next chapter once the
    /// chapter's last global level number is reached.
    /// </summary>
    private void UnlockNextLevel(int k)
    {
        if (xmGameData.selectChapterNum == 1) {
            // The <= test keeps the best result; for example, a stored 2 with k = 1 stays 2.
            if (xmGameData.level1StarNum[xmGameData.GetChapterLevelNum(1)] <= k)
            {
                xmGameData.level1StarNum[xmGameData.GetChapterLevelNum(1)] = k;
            }
            // Chapter 1 indexes by selectLevelNum directly. For example, finishing level 10 marks
            // level 11; finishing level 36 opens chapter 2's level 1.
            if (xmGameData.selectLevelNum < 36)
            {
                xmGameData.chapter1LevelDatas[xmGameData.selectLevelNum + 1] = csGameManager.StatePerTryLevel.PASSED;
            }
            else
            {
                if (xmGameData.chapter2LevelDatas[1] != csGameManager.StatePerTryLevel.PASSED)
                {
                    xmGameData.chapter2LevelDatas[1] = csGameManager.StatePerTryLevel.PASSED;
                }
            }
        }
        else if (xmGameData.selectChapterNum == 2)
        {
            if (xmGameData.level2StarNum[xmGameData.GetChapterLevelNum(2)] <= k)
            {
                xmGameData.level2StarNum[xmGameData.GetChapterLevelNum(2)] = k;
            }
            if (xmGameData.selectLevelNum < 72)
            {
                xmGameData.chapter2LevelDatas[xmGameData.GetChapterLevelNum(2) + 1] = csGameManager.StatePerTryLevel.PASSED;
            }
            else
            {
                if (xmGameData.chapter3LevelDatas[1] != csGameManager.StatePerTryLevel.PASSED)
                {
                    xmGameData.chapter3LevelDatas[1] = csGameManager.StatePerTryLevel.PASSED;
                }
            }
        }
        else if (xmGameData.selectChapterNum == 3)
        {
            if (xmGameData.level3StarNum[xmGameData.GetChapterLevelNum(3)] <= k)
            {
                xmGameData.level3StarNum[xmGameData.GetChapterLevelNum(3)] = k;
            }
            if (xmGameData.selectLevelNum < 108)
            {
                xmGameData.chapter3LevelDatas[xmGameData.GetChapterLevelNum(3) + 1] = csGameManager.StatePerTryLevel.PASSED;
            }
            else
            {
                if (xmGameData.chapter4LevelDatas[1] != csGameManager.StatePerTryLevel.PASSED)
                {
                    xmGameData.chapter4LevelDatas[1] = csGameManager.StatePerTryLevel.PASSED;
                }
            }
        }
        else if (xmGameData.selectChapterNum == 4)
        {
            if (xmGameData.level4StarNum[xmGameData.GetChapterLevelNum(4)] <= k)
            {
                xmGameData.level4StarNum[xmGameData.GetChapterLevelNum(4)] = k;
            }
            // Chapter 4 has no following chapter, so nothing is opened past level 163.
            if (xmGameData.selectLevelNum < 163)
            {
                xmGameData.chapter4LevelDatas[xmGameData.GetChapterLevelNum(4) + 1] = csGameManager.StatePerTryLevel.PASSED;
            }
        }
        else if (xmGameData.selectChapterNum == 5)
        {
            Debug.Log(xmGameData.level5StarNum[xmGameData.GetChapterLevelNum(5)]);
            // The reward is given only on a first clear. currentCrystal is stored as a string, so
            // it is parsed, raised by 25 and written back. Setting the star count to 5 and PASSED
            // blocks repeats and triggers the notice in xmCurrentChallange.Start.
            if (xmGameData.level5StarNum[xmGameData.GetChapterLevelNum(5)] == 0)
            {
                xmGameData.currentCrystal = (int.Parse(xmGameData.currentCrystal) + 25).ToString();
                xmGameData.level5StarNum[xmGameData.GetChapterLevelNum(5)] = 5;
                xmGameData.chapter5LevelDatas[xmGameData.GetChapterLevelNum(5)] = csGameManager.StatePerTryLevel.PASSED;
            }
        
        }
    }
}
