/*
 * Plays sound effects and background music through AudioSource fields assigned on the object, and
 * exposes itself through the static m_Instabce set in Start. SwitchBGMusic plays a random one of
 * seven tracks and reschedules itself after that track's bgTime entry until MazeController reports
 * the game ended. StopBGMusic cancels that schedule and stops a scene music object chosen by
 * level.
 */
using UnityEngine;
using System.Collections;

public class AudioManager : MonoBehaviour
{
	public static AudioManager m_Instabce;
	
	public AudioSource gem;					//寶石
	public AudioSource beDtected;			//敵方發現攻擊
	public AudioSource hitEnemy;			//攻擊敵人
	public AudioSource invisible;			//隱形
	public AudioSource star;				//得到明星方塊
	public AudioSource hulk;				//綠巨人
	public AudioSource alarm;				//警報
	public AudioSource death;				//自殺，與敵兵碰到死
	public AudioSource trap;				//陷阱
	public AudioSource cage;				//關籠死
	public AudioSource beHit;				//被敵方擊中
	public AudioSource win;					//贏了
	public AudioSource lose;				//輸了
	public AudioSource step;				//步伐
	public AudioSource missionFailed;		//任務失敗
	
	public AudioSource[] bgMusic = new AudioSource[7];
	public float [] bgTime = new float[7];
	private AudioSource BGM;			//留一個BGM給音量變小
	public int bgMusicIndex;			//存放當前BGM的編號
	private int tempIndex;				//存放上一次的編號
	
	private float gap = 0.15f;

	// Use this for initialization
	void Start ()
	{
		m_Instabce = this;
		// 7 is outside the 0–6 range drawn in SwitchBGMusic, so the first draw can never match it.
		bgMusicIndex = 7;  //沒有播放
	}

	public void SwitchBGMusic()
	{
		int index = UnityEngine.Random.Range(0,7);
		// Redraws until the track differs from the current one, so one track never plays twice in
		// a row.
		if(index == bgMusicIndex)
		{
			SwitchBGMusic();
		}
		else
		{
			PlayBGMusic(index);
			if(!MazeController.m_Instance.isGameEnded)
			Invoke("SwitchBGMusic", bgTime[index]);
		}
	}

	private void PlayBGMusic(int index)
	{
		bgMusic[index].Play();
		BGM = bgMusic[index];
		bgMusicIndex = index;
	}

	/// <summary>
	/// Lowers BGM from 1.0 to 0 in ten 0.1 steps, one every gap seconds, so the fade lasts 10 ×
	/// 0.15 = 1.5 seconds.
	/// </summary>
	private IEnumerator VolumeDown()
	{
		BGM.volume = 1f;
		
		yield return new WaitForSeconds(gap);
		BGM.volume = 0.9f;
		
		yield return new WaitForSeconds(gap);
		BGM.volume = 0.8f;
		
		yield return new WaitForSeconds(gap);
		BGM.volume = 0.7f;
		
		yield return new WaitForSeconds(gap);
		BGM.volume = 0.6f;
		
		yield return new WaitForSeconds(gap);
		BGM.volume = 0.5f;
		
		yield return new WaitForSeconds(gap);
		BGM.volume = 0.4f;
		
		yield return new WaitForSeconds(gap);
		BGM.volume = 0.3f;
		
		yield return new WaitForSeconds(gap);
		BGM.volume = 0.2f;
		
		yield return new WaitForSeconds(gap);
		BGM.volume = 0.1f;
		
		yield return new WaitForSeconds(gap);
		BGM.volume = 0.0f;
	}

	public void StopBGMusic()
	{
		CancelInvoke("SwitchBGMusic");
		if(MazeController.m_Instance.level < 11)
		{
			BGM = GameObject.Find("BgMusic_1").GetComponent<AudioSource>();
		}
		else
		{
			BGM = GameObject.Find("BgMusic_2").GetComponent<AudioSource>();
		}
		BGM.Stop();
	}

}
