using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class Level97 : MonoBehaviour
{
	#region Manager Callbacks

	//Called when level is loaded

	public void OnLevelLoad()
	{
		//Print the loading message

		print("Level97 Loaded");
	}

	public void OnLevelStart()
	{
		//Print the start message

		print("Level97 Started");
	}
	
	public void OnLevelFailed()
	{
		//Print the player failed message

		print("Level97 Failed");
	}

	public void OnLevelComplete()
	{
		//Print the player has completed

		print("Level97 Completed");
	}
	#endregion
}
