using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class Level93 : MonoBehaviour
{
	#region Manager Callbacks

	//Called when level is loaded

	public void OnLevelLoad()
	{
		//Print the loading message

		print("Level93 Loaded");
	}

	public void OnLevelStart()
	{
		//Print the start message

		print("Level93 Started");
	}
	
	public void OnLevelFailed()
	{
		//Print the player failed message

		print("Level93 Failed");
	}

	public void OnLevelComplete()
	{
		//Print the player has completed

		print("Level93 Completed");
	}
	#endregion
}
