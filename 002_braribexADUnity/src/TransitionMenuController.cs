/*
 * Shows the motion comic menu and keeps the transition music continuous. Start picks a comic id
 * for certain levels when none is set, and Update records the playback time.
 */
using UnityEngine;

public class TransitionMenuController : MonoBehaviour
{	
	// Use this for initialization
	void Start ()
	{
		if(csGameManager.MotionComicId == 0)
		{
			// Only levels 1 to 97 in steps of 12 get an id; any other level leaves it at 0.
			switch(csGameManager.CurrentLevel)
			{
				case 1: csGameManager.MotionComicId = 1; break;
				case 13: csGameManager.MotionComicId = 6; break;
				case 25: csGameManager.MotionComicId = 5; break;
				case 37: csGameManager.MotionComicId = 7; break;
				case 49: csGameManager.MotionComicId = 8; break;
				case 61: csGameManager.MotionComicId = 9; break;
				case 73: csGameManager.MotionComicId = 10; break;
				case 85: csGameManager.MotionComicId = 11; break;
				case 97: csGameManager.MotionComicId = 12; break;		
			}
		}
		
		csGameManager.DisplayMenu("MotionComic");
		
		if(csGameManager.Setting_MusicEnabled)
		{
			this.GetComponent<AudioSource>().volume = 1f;
			this.GetComponent<AudioSource>().Play();
			// Seeks to the time stored by the previous instance's Update, so the music resumes
			// instead of restarting.
			this.GetComponent<AudioSource>().time = csGameManager.TransitionAudioTime;
		}
		else
			this.GetComponent<AudioSource>().volume = 0f;
	}
	
	// Update is called once per frame
	void Update ()
	{
		csGameManager.TransitionAudioTime = this.GetComponent<AudioSource>().time;
	}
}
