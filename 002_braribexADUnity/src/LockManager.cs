/*
 * Shows how many stars a locked level still lacks, or unlocks it. Reset hides every digit object,
 * and 0.1 seconds later GetStarsInfo totals the stars of levels 1–20. It then either lights digit
 * objects or unlocks mazeLevel and moves this lock far off screen.
 */
using UnityEngine;

public class LockManager : MonoBehaviour {
	public int requestedStars;
	public int itemID;
	public int level;
	public MazeLevel mazeLevel;
	public GameObject[] unit = new GameObject[10];
	public GameObject[] ten = new GameObject[5];

	private int starNum;

	void OnEnable()
	{
		Reset();
	}

	public void Reset()
	{
		for(int i = 0; i < 10; i++)
		{
			// Only five tens objects exist, so ten is hidden for indexes 0–4, while all ten unit
			// objects are hidden.
			if(i < 5)
			GameObjectExtension._SetActiveRecursively(ten[i], false);
			GameObjectExtension._SetActiveRecursively(unit[i], false);
		}

		Invoke("GetStarsInfo", 0.1f);
	}

	private void GetStarsInfo()
	{
		starNum = PlayerPrefs.GetInt("LevelStar_1") + PlayerPrefs.GetInt("LevelStar_2") + PlayerPrefs.GetInt("LevelStar_3") + PlayerPrefs.GetInt("LevelStar_4") + PlayerPrefs.GetInt("LevelStar_5")+ PlayerPrefs.GetInt("LevelStar_6") + PlayerPrefs.GetInt("LevelStar_7") + PlayerPrefs.GetInt("LevelStar_8") + PlayerPrefs.GetInt("LevelStar_9") + PlayerPrefs.GetInt("LevelStar_10")+ PlayerPrefs.GetInt("LevelStar_11") + PlayerPrefs.GetInt("LevelStar_12") + PlayerPrefs.GetInt("LevelStar_13") + PlayerPrefs.GetInt("LevelStar_14") + PlayerPrefs.GetInt("LevelStar_15")+ PlayerPrefs.GetInt("LevelStar_16") + PlayerPrefs.GetInt("LevelStar_17") + PlayerPrefs.GetInt("LevelStar_18") + PlayerPrefs.GetInt("LevelStar_19") + PlayerPrefs.GetInt("LevelStar_20");
		PlayerPrefs.SetInt("totalStars", starNum);
		MainMenuManager.m_Instance.starNumText.text = starNum.ToString();

		if(starNum < requestedStars)
		{

			// Digits are split by tens: 23 stars lights ten[2] and unit[3]; below 10 only the unit
			// digit shows.
			if(starNum / 10 > 0)
			{
				GameObjectExtension._SetActiveRecursively(ten[starNum / 10], true);
			}

			GameObjectExtension._SetActiveRecursively(unit[starNum % 10], true);
		}
		else
		{
			PlayerPrefs.SetInt("LevelLockedStatus_" + level, 1);
			mazeLevel.isLocked = false;
			mazeLevel.ActivateLevel();
			transform.localPosition = new Vector3(99999,99999,99999);
		}
		// The stored flag keeps a level unlocked even if the star total later falls below
		// requestedStars.
		int unlock = 	PlayerPrefs.GetInt("LevelLockedStatus_" + level);
		if(unlock == 1)
		{
			mazeLevel.isLocked = false;
			mazeLevel.ActivateLevel();
			transform.localPosition = new Vector3(99999,99999,99999);
		}
	}
}
