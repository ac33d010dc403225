/*
 * Only completion has an effect: while the FLE_completeMuckLabs1 flag reads 0, it is set to 1 and
 * tracked once.
 */
using UnityEngine;
using PreviewLabs;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

public class Level12 : MonoBehaviour {
	public void OnLevelLoad(){}
	public void OnLevelStart(){}
	public void OnLevelFailed(){}
	public void OnLevelComplete()
	{
		if(PlayerPrefs.GetInt("FLE_completeMuckLabs1") == 0)
		{
			PlayerPrefs.SetInt("FLE_completeMuckLabs1", 1);
			csGameManager.TrackEvent("completeMuckLabs1");
		}
	}
}
