/*
 * Spawns monster waves. GetWaveData reads a wave row from the spawn data file, and the wave
 * coroutines take monsters from the shared pool, place them at random SpawnPosition objects with a
 * random size and add them to xmGameManager's m_currentMstList. CheckLevelEnd polls that list and
 * starts the next wave once it is empty. Subclasses override Init and the virtual spawn methods.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// One wave entry: m_kind is the monster type passed to the pool, and m_num is how many to spawn.
/// </summary>
public struct WaveData
{
	public int m_kind;
	public int m_num;
	
	public WaveData(int k, int n)
	{
		m_kind = k;
		m_num = n;
	}
};


public class xmSpawnManagerbase : MonoBehaviour {

	public GameObject[] m_spawnPosList;

	protected List<WaveData> GetWaveData(int waveNum)
	{
		// The row must hold at least ten numeric strings; they pair up as (kind, count), giving
		// exactly five entries, and int.Parse throws on any non-number.
		string[] mstStr = xmDataReader.GetDataByName("Wave"+waveNum, xmGameSettings.SpawnDataFileName);
		List<WaveData> l =  new List<WaveData>();
		l.Add(new WaveData(int.Parse(mstStr[0]), int.Parse(mstStr[1])));
		l.Add(new WaveData(int.Parse(mstStr[2]), int.Parse(mstStr[3])));
		l.Add(new WaveData(int.Parse(mstStr[4]), int.Parse(mstStr[5])));
		l.Add(new WaveData(int.Parse(mstStr[6]), int.Parse(mstStr[7])));
		l.Add(new WaveData(int.Parse(mstStr[8]), int.Parse(mstStr[9])));
		return l;
	}

	public virtual void Init()
	{

	}
	void Awake()
	{
		// Spawn points are collected before Init, so overrides can already use them; spawning
		// needs at least one tagged object.
		m_spawnPosList = GameObject.FindGameObjectsWithTag("SpawnPosition");
		Init();
    }



	protected IEnumerator StartWaveOneByOne()
	{
		int waveCount = xmGameSettings.m_currentGameWave;
		yield return new WaitForSeconds(0);
		List<WaveData> waveData = GetWaveData(waveCount);
		//Run over all kind, and choose the number kind mst.
		for(int i=0;i<waveData.Count;i++)
		{
			//Move every kind mst
			for(int j=0;j<waveData[i].m_num;j++)
			{
				//Instead , spawn mode with given the every mst position: from same monster number.
				GameObject mst = xmCacheManager.m_Instance.Get(CacheType.MonsterNormal, waveData[i].m_kind);
				if(mst != null)
				{
					int posNum = Random.Range(0, m_spawnPosList.Length);
					mst.transform.position = m_spawnPosList[posNum].transform.position;
					float scale = Random.Range(0.5f, 1.8f);
					mst.transform.localScale = new Vector3(scale, scale, scale);

					xmMstBase mb = mst.GetComponent<xmMstBase>();
					xmGameManager.Instance.m_currentMstList.Add(mb);
					mst._SetActiveRecursively(true);
					mb.Init();
					mb.Spawned();
				}
				else
				{
					Debug.Log("can't get the monter"+waveData[i].m_kind);
				}
				// Waits one second per monster, whether or not the pool returned one.
				yield return new WaitForSeconds(1);
			}
		}
	}
	
	protected virtual IEnumerator StartWaveAll()
	{
		int waveCount = xmGameSettings.m_currentGameWave;
		
		List<WaveData> waveData = GetWaveData(waveCount);
		
		for(int i=0;i<waveData.Count;i++)
		{
			//Move every kind mst
			for(int j=0;j<waveData[i].m_num;j++)
			{
				int posNum = Random.Range(0, m_spawnPosList.Length);
				int kind = waveData[i].m_kind;
				SpawnMst(posNum, kind);
				yield return new WaitForEndOfFrame();
			}
		}
	}

	public virtual void SpawnMst(int posNum, int kind)
	{
		GameObject mst = xmCacheManager.m_Instance.Get(CacheType.MonsterNormal, kind);
		if(mst != null)
		{
			mst.transform.position = m_spawnPosList[posNum].transform.position;
			// Float Random.Range includes both ends, so sizes run from 0.5 to 1.8 times.
			float scale = Random.Range(0.5f, 1.8f);
			mst.transform.localScale = new Vector3(scale, scale, scale);
			
			xmMstBase mb = mst.GetComponent<xmMstBase>();
			// The monster is added to the list before activation, and Init runs before Spawned.
			xmGameManager.Instance.m_currentMstList.Add(mb);
			mst._SetActiveRecursively(true);
			mb.Init();
			mb.Spawned();
		}
		else
		{
			Debug.Log("can't get the monter"+kind);
		}
	}

	public virtual void SpawnMstCrowd(int CroudNum, Vector3 pos, EnemyType kind)
	{
		for(int i=0; i< CroudNum; i++)
		{
			GameObject mst = xmCacheManager.m_Instance.Get(CacheType.MonsterNormal, (int) kind);
			if(mst != null)
			{
				mst.transform.position = pos;
				// Crowd members all share pos and half size, and all spawn in the same frame.
				float scale =0.5f;
				mst.transform.localScale = new Vector3(scale, scale, scale);
				
				xmMstBase mb = mst.GetComponent<xmMstBase>();
				xmGameManager.Instance.m_currentMstList.Add(mb);
				mst._SetActiveRecursively(true);
				mb.Init();
				mb.Spawned();
			}
			else
			{
				Debug.Log("can't get the monter"+kind);
			}
		}
	}

	protected IEnumerator CheckLevelEnd()
	{
		while(true)
		{
			yield return new WaitForSeconds(5);
			// Checks every 5 seconds; an empty list advances m_currentGameWave and starts the next
			// wave, so after wave 2 the Wave3 row is read.
			if(xmGameManager.Instance.m_currentMstList.Count <= 0)
			{
				xmGameSettings.m_currentGameWave += 1;
				StartCoroutine(StartWaveAll());
			}
		}
	}
}
