using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class Level96 : MonoBehaviour
{
	#region Manager Callbacks

	//Called when level is loaded

	public void OnLevelLoad()
	{
		//Print the loading message

		print("Level96 Loaded");
	}

	public void OnLevelStart()
	{
		//Print the start message

		print("Level96 Started");
	}
	
	//Called when player fails level

	public void OnLevelFailed()
	{
		//Print the player failed message

		print("Level96 Failed");
	}

	//Called when player completes game stage

	public void OnLevelComplete()
	{
		if (PreviewLabs.PlayerPrefs.GetInt("FLE_completeCommand2") == 0)
		{
			PreviewLabs.PlayerPrefs.SetInt("FLE_completeCommand2", 1);
			csGameManager.TrackEvent("FLE_completeCommand2");
		}
	}

	#endregion
}
