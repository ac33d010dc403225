/*
 * Keeps one persistent controller whose queues hold achievement progress and scores until the
 * player is authenticated, then replays them through the post methods. Init and
 * GameCenterControllerSingleton create the controller on demand. Awake registers it as the static
 * instance and builds the queues.
 */
using System.Collections.Generic;
using UnityEngine;


public class GameCenterController : MonoBehaviour
{

	/// <summary>
	/// Assigned in Awake, so it points at the most recently woken controller.
	/// GameCenterControllerSingleton creates a new one only while this is null.
	/// </summary>
	public static GameCenterController instance = null;
	
	public List<KeyValuePair<string,float>> UploadAchievementQueue = null;
	public List<KeyValuePair<string,int>> UploadScoreQueue = null;
	/// <summary>
	/// Static, so authentication state outlives any controller instance. It becomes true on the
	/// first success and nothing here sets it back.
	/// </summary>
	public static bool PlayerAuthenticated = false;
	public static bool HasNotifiedOfAuthenticationFailure;
	
	public static void PostAchievement( string id, float percentageComplete )
	{

	}
	
	public static void ShowLeaderboard( string boardId )
	{

	}
	
	public static void PostScore( string boardId, int score )
	{

	}
	
	public static void Init()
	{
		// The && short-circuits, so the controller is created only while the player is not yet
		// authenticated. Both outcomes then reach the end of the method.
		if( !PlayerAuthenticated && GameCenterControllerSingleton() )
			return;
	}
	
	public void OnPlayerAuthenticationSuccess(  )
	{
		// This guard makes the replay happen once, because later success callbacks find the flag
		// already true. The queues must already exist, so Awake has to have run before this.
		if( !PlayerAuthenticated )
		{
			PlayerAuthenticated = true;
			//Report Achievements collected While Signing In
			foreach( KeyValuePair<string,float> achievement in UploadAchievementQueue )
			{
				PostAchievement( achievement.Key, achievement.Value );
			}
			//Report Score while Signing In.
			foreach( KeyValuePair<string,int> score in UploadScoreQueue )
			{
				PostScore( score.Key, score.Value );
			}
		}
	}
	public void OnPlayerAuthenticationFail( string error )
	{
		// Only the first failure changes the flag; later failures leave it as it is.
		if( !HasNotifiedOfAuthenticationFailure )
		{
			HasNotifiedOfAuthenticationFailure = true;
		}
	}

	void Awake()
	{
		instance = this;
		// Keeps the controller alive across scene loads, so the static instance and its queues
		// stay valid.
		DontDestroyOnLoad( this );
		UploadAchievementQueue = new List<KeyValuePair<string,float>>();
		UploadScoreQueue = new List<KeyValuePair<string,int>>();
	}
	
	void Start ()
	{

	}
	void OnDestroy()
	{

	}

	public static bool GameCenterControllerSingleton()
	{
		if( instance == null )
		{
			GameObject obj = new GameObject("GameCenterController");
			// AddComponent runs Awake at once, and Awake also assigns instance and creates the
			// queues.
			instance = obj.AddComponent<GameCenterController>();
			if( instance == null )
			{
				return false;
			}
			else
			{
				return true;
			}
		}
		return true;
	}

	void AlertButtonClicked( string text )
	{
	}
}
