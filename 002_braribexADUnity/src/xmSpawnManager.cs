using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class xmSpawnManager : xmSpawnManagerbase {

	public override void Init()
	{
	}

	IEnumerator Start()
	{
		Debug.Log("Start to spawn");
		yield return new WaitForSeconds(3);


		StartCoroutine(StartWaveAll());
		StartCoroutine(CheckLevelEnd());
	}

	//Method:2, Starting the all wave
	protected new virtual IEnumerator StartWaveAll()
	{
		int waveCount = xmGameSettings.m_currentGameWave;
		
		List<WaveData> waveData = GetWaveData(waveCount);
		
		for(int i=0;i<waveData.Count;i++)//For all kind monster
		{
			//Move every kind mst
			for(int j=0;j<waveData[i].m_num;j++)//For every kind and numbers
			{
				int posNum = Random.Range(0, m_spawnPosList.Length);
				int kind = waveData[i].m_kind;
				SpawnMst(posNum, kind);
				//Add time delay , to avoid the big redundancy processing.
				yield return new WaitForEndOfFrame();
			}
		}
	}
}
