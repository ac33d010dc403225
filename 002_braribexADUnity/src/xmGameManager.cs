/*
 * Holds per-scene game state: score, kill count, elapsed time, collected keys and a
 * number-sequence check, reached through the static Instance. Awake finds the camera, clears the
 * pause flag, selects the input table from the joystick setting and, when VRCam is set, picks VR
 * or the normal camera. Update opens the pause menu on Escape or joystick button 7 and accumulates
 * elapsed time. Collecting two keys leads to the menu's win screen, and a wrong number in GotNum
 * leads to the fail screen. Callback dictionaries let other objects register damage and confusion
 * handlers.
 */
using UnityEngine;
using UnityEngine.Events;
using System;
using System.Collections;
using System.Collections.Generic;

public class xmGameManager : MonoBehaviour {
	public static xmGameManager Instance = null;

	public GamePlayMode m_GamePlayMode = GamePlayMode.Level;
	public bool m_isDualPlayMode = false;

	public xmSpawnManagerbase m_SpawnManager = null;

	public ArrayList HeroList = new ArrayList();
	public ArrayList SelectHeroList = new ArrayList();
	public List<xmMstBase> m_currentMstList = new List<xmMstBase>();

	public GameObject[] m_spawnPoints;
	public Dictionary<EHeroType, List<HeroInfo>> d_HeroData = new Dictionary<EHeroType, List<HeroInfo>>();
	public Dictionary<GameObject, List<GameObject>> AIatklist = new Dictionary<GameObject, List<GameObject>>();

	public GameObject[] m_Helpers;

	[HideInInspector]
	public Transform m_GameCamT;
	[HideInInspector]
	public Camera m_GameCam;

	//KillMst make award
	public Action<Vector3,int,object[]> RewardCommand = null;

	public bool IsVRMode = false;


	public float m_PassedTime;

	[SerializeField]
	int killedMstNum = 0;

	public float m_LastedTime
	{
		get{return lastedTime;}
		set{lastedTime = value;}
	}
	public int m_KilledMstNum
	{
		get{return killedMstNum;}
	}

	public TEAMSIDE m_TeamSide;

	[SerializeField]
	int m_Score = 0;
	int redScore;
	int blueScore;
	public int m_RedScore 
	{ 
		get{return redScore;}
		set{redScore = value; xmMenuInGame.instance.m_menuPanels[MENUTYPE.InGame].UpdateScores();}
	}
	public int m_BlueScore
	{
		get{return blueScore;}
		set{blueScore = value;xmMenuInGame.instance.m_menuPanels[MENUTYPE.InGame].UpdateScores();}
	}
	public int Score{get{return m_Score;}}

	public Camera GameCam;
	public Camera VRCam;

	//Mission info
	public bool GameIsComplete = false;

	/// <summary>
	/// Damage callbacks keyed by object; GetDamagedAction returns null for an object with no entry.
	/// </summary>
	public Dictionary<GameObject, UnityAction<int,int>> m_DamagedPool = 
		new Dictionary<GameObject, UnityAction<int,int>>();

	/// <summary>
	/// SetConfusedActionDone passes the same flag to every callback registered here.
	/// </summary>
	public Dictionary<GameObject, UnityAction<bool>> m_PropMstPool =
		new Dictionary<GameObject, UnityAction<bool>>();

	[SerializeField]
	float lastedTime;
	public int SavedModels;
	public int BombNum;
	public int GotKeyNum;
	private int m_haveGot = 0;
	private int m_nextGot = 0;
	
	private int k = 0;
	
	/// <summary>
	/// Expected number for each GotNum step: steps 1–8 require 3, 1, 4, 1, 5, 9, 2, 6 in that
	/// order.
	/// </summary>
	public Dictionary<int, int> m_numberList = new Dictionary<int, int>(){
		{1, 3}, {2, 1}, {3, 4}, {4, 1}, {5, 5}, {6, 9}, {7, 2}, {8, 6}
	};

	void Awake()
	{
		// Only the first manager claims Instance; OnDestroy clears it so the next scene's manager
		// can register.
		if(Instance == null)
			Instance = this;

		this.m_GameCamT = GameObject.Find("_GameCam").transform;
		this.m_GameCam = m_GameCamT.GetComponent<Camera>();
		RewardCommand = KilledAwardResult;

		ContinueGame();
		xmInputManager.SetCurrentInputList(xmGameSettings.m_JoystickType);

		// With no VRCam assigned, neither camera is touched and IsVRMode has no effect.
		if(VRCam != null)
		{
			if(IsVRMode)
			{
				VRCam.gameObject.SetActive(true);
				GameCam.enabled = false;
			}
			else
			{
				VRCam.gameObject.SetActive(false);
				GameCam.enabled = true;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape) ||
		   Input.GetKeyDown(KeyCode.JoystickButton7))
		{
			if(xmMenuInGame.instance != null)
			{
				xmMenuInGame.instance.ToPauseMenu();
			}
			else
			{
				Debug.Log("can't find xmmenu instance!");
			}
		}
		// Elapsed time used by GetScore; AddTimer can subtract from it.
		m_LastedTime += Time.deltaTime;
	}

	IEnumerator Start()
	{
		yield return 0;

		StartCoroutine(CheckJoystickNum());

	}

	IEnumerator CheckJoystickNum()
	{
		while(true)
		{
			// The count is only written when joysticks are present, so disconnecting all of them
			// leaves the last nonzero count.
			if(Input.GetJoystickNames().Length > 0)
			xmGameSettings.m_JoystickNum = Input.GetJoystickNames().Length;
			yield return new WaitForSeconds(5f);
		}
	}

	public void AddTimer(float x)
	{
		// Subtracts x, clamping at zero: with 10 seconds elapsed, x = 4 leaves 6 and x = 12 leaves
		// 0.
		if(x > lastedTime)
			lastedTime = 0;
		else
			lastedTime -= x;
	}

	public void AddSavedModel(int i)
	{
		SavedModels += i;
		csGameUIManager.instance.m_menuPanels[MENUTYPE.InGame].
			GetComponent<xmPanelInGame>().SetSavedM(SavedModels);
	}

	public void IncreaseKilledNum()
	{
		killedMstNum ++;
	}

	public int GetScore()
	{
		// Kills are worth 10 points each, plus 1000 divided by the seconds elapsed: 5 kills in 40
		// seconds give 50 + 25 = 75.
		return m_KilledMstNum * 10 + (int)(1000/m_LastedTime);
	}

	void RetLevelData()
	{
		killedMstNum = 0;
	}

	public UnityAction<int,int> GetDamagedAction(GameObject a)
	{
		if(m_DamagedPool.ContainsKey(a))
		{
			return m_DamagedPool[a];
		}
		return null;
	}

	public void SetConfusedActionDone(bool Done)
	{
		foreach(UnityAction<bool> action in m_PropMstPool.Values)
		{
			action.Invoke(Done);
		}
	}

	public static void ContinueGame()
	{
		if(xmGameSettings.GameIsPause)
		{
			xmGameSettings.GameIsPause = false;
		}
		if(Instance != null)
		{
		}
	}

	public static void PauseGame()
	{
		xmGameSettings.GameIsPause = true;
	}

	public void HideJoysticks()
	{
	}

	public void ShowJoysticks()
	{
	}

	public void KilledAwardResult(Vector3 t, int x ,object[] datas)
	{

	}

	public void SetAllSelectEffectHide()
	{
	}
	public void SetAllSelectEffectHide(GameObject ahit)
	{
	}

	public Vector3 GetPositionInMap()
	{
		// Random.Range with int bounds excludes 29, so indexes 0–28 are drawn and m_spawnPoints
		// needs at least 29 entries.
		return m_spawnPoints[UnityEngine.Random.Range(0, 29)].transform.position;
	}

	void OnDestroy()
	{
		Debug.Log("OnDestory");
		Instance = null;
	}

	public void SetAudio(float value)
	{
		xmGameSettings.AudioVolume = value;
	}

	public void SetMusic(float value)
	{
		xmGameSettings.MusicVolume = value;
	}

	public void GetKey(KEYTYPE type)
	{
		GotKeyNum++;
		Debug.Log(type);
		if(type == KEYTYPE.Left)
		{
			if(xmMenuInGame.instance != null)
			{
				xmMenuInGame.instance.GetKeyPanel().ShowKeyAnimLeft();
			}
		}
		else
		{
			if(xmMenuInGame.instance != null)
			{
				xmMenuInGame.instance.GetKeyPanel().ShowKeyAnimRight();
			}
		}

		// The second key, from either side, starts the three-second wait before the win screen.
		if(GotKeyNum == 2)
		{
			StartCoroutine(LoadToWin());
		}
	}

	IEnumerator LoadToWin()
	{
		Debug.Log("Load to win");
		yield return new WaitForSeconds(3);
		if(xmMenuInGame.instance != null)
		{
			xmMenuInGame.instance.GameWin();
		}
	}
	
	IEnumerator GameFail()
	{
		xmAudioManager.instance.ChangeBg();
		yield return new WaitForSeconds(1);
		xmMenuInGame.instance.GameFail();
	}

	public void AddScore(int score)
	{
		int _score = m_Score;
		m_Score += score;
	}

	
	public void GotNum(int num)
	{
		Debug.Log(k);
		// The first call must pass 3; any other number starts GameFail at once.
		if(k == 0)
		{
			k++;
			if(num == 3)
			{
				m_haveGot = 3;
				m_nextGot = 1;
				
			}
			else
			{
				StartCoroutine(GameFail());
			}
		}
		else
		{
			// After step 8 there is no further entry, so later calls return without effect.
			if(!m_numberList.ContainsKey(k + 1))
				return;
			k++;
			if(num == m_numberList[k])
			{
				m_haveGot = num;
				// For steps up to 7, m_nextGot is set to this step's entry, which equals num; step
				// 8 only logs Win.
				if(k<=7)
				{
					m_nextGot = m_numberList[k];
					
				}
				else
				{
					Debug.Log("Win");
				}
			}
			else
			{
				Debug.Log("failure");
				StartCoroutine(GameFail());
			}
			
		}
	}
}
