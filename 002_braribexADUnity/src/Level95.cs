using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class Level95 : MonoBehaviour
{
	#region Manager Callbacks

	//Called when level is loaded

	public void OnLevelLoad()
	{
		//Print the loading message

		print("Level95 Loaded");
	}

	public void OnLevelStart()
	{
		//Print the start message

		print("Level95 Started");
	}
	
	public void OnLevelFailed()
	{
		//Print the player failed message

		print("Level95 Failed");
	}

	public void OnLevelComplete()
	{
		//Print the player has completed

		print("Level95 Completed");
	}
	#endregion
}
