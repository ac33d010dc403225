/*
 * Runs one maze level. m_Instance is the controller of the loaded maze; the player, the enemies
 * and the pickups report to it: kills, rescued buddies, gems and props got, and being detected.
 * timer counts the seconds since the level began. The level's missions are MissionType values in
 * missions, with the count (or seconds, for OnTime) each needs in targets. CheckMission is called
 * at the moment a report breaks a mission (4 detected, 6 a rescued buddy lost, 7 a prop used),
 * which loses that mission for this run. GameCompleted gives a star for each mission still held,
 * at most three, and keeps them in LevelStar_<level> when better than before; GameCompleted and
 * GameFailed end the game once and store the level in lastLevel, which the main menu reads; the level's end
 * screens are csGameManager's.
 */
using UnityEngine;

public class MazeController : MonoBehaviour
{
	public static MazeController m_Instance;

	public int level;						// 0: taken from PlayerPrefs selectedLevel
	public Transform mainCamera;			// null: the main camera
	public GameObject pick_1, pick_2, pick_3;

	public int[] missions = new int[] { (int)MissionType.Completed };
	public float[] targets = new float[0];

	public int enemiesKilled;
	public int buddiesRescued;
	public int gemsGot;
	public int propsGot;
	public bool isDetected;
	public float timer;
	public bool isGameEnded;

	private bool[] missionLost;

	void Awake()
	{
		m_Instance = this;
		if (level == 0)
		{
			level = PlayerPrefs.GetInt("selectedLevel");
		}
		if (mainCamera == null && Camera.main != null)
		{
			mainCamera = Camera.main.transform;
		}
		missionLost = new bool[missions.Length];
	}

	void OnDestroy()
	{
		if (m_Instance == this)
		{
			m_Instance = null;
		}
	}

	void Update()
	{
		if (!isGameEnded)
		{
			timer += Time.deltaTime;
		}
	}

	public void CheckMission(int mission)
	{
		for (int i = 0; i < missions.Length; i++)
		{
			if (missions[i] == mission && !missionLost[i])
			{
				missionLost[i] = true;
				Debug.Log("Maze level " + level + ": mission " + (MissionType)mission + " lost");
			}
		}
	}

	private bool IsMissionHeld(int i)
	{
		if (missionLost[i])
		{
			return false;
		}
		float target = i < targets.Length ? targets[i] : 0f;
		switch ((MissionType)missions[i])
		{
		case MissionType.GemCollected:
			return gemsGot >= target;
		case MissionType.OnTime:
			return timer <= target;
		case MissionType.NotToBeDetected:
			return !isDetected;
		case MissionType.EnemyKilled:
			return enemiesKilled >= target;
		case MissionType.BuddyRescued:
			return buddiesRescued >= target;
		case MissionType.NoPropUsed:
			return propsGot == 0;
		default:
			return true;
		}
	}

	public void GameCompleted()
	{
		if (isGameEnded)
		{
			return;
		}
		int stars = 0;
		for (int i = 0; i < missions.Length; i++)
		{
			if (IsMissionHeld(i))
			{
				stars++;
			}
		}
		stars = Mathf.Min(stars, 3);
		if (stars > PlayerPrefs.GetInt("LevelStar_" + level))
		{
			PlayerPrefs.SetInt("LevelStar_" + level, stars);
		}
		Debug.Log("Maze level " + level + " completed in " + timer + " s with " + stars + " stars");
		EndGame();
	}

	public void GameFailed()
	{
		if (isGameEnded)
		{
			return;
		}
		Debug.Log("Maze level " + level + " failed after " + timer + " s");
		EndGame();
	}

	private void EndGame()
	{
		isGameEnded = true;
		PlayerPrefs.SetInt("lastLevel", level);
		PlayerPrefs.Save();
	}
}
