/*
 * Drives the scene shown between levels. On start it clears the menus and uses flags in
 * csGameManager to pick the pre-level, post-bonus or post-level setup. Each setup plays its sound
 * and opens its menu. Both flags are then cleared, so the next visit falls back to the post-level
 * case.
 */
using System.Collections;
using UnityEngine;

public class InterLevelController : MonoBehaviour
{
	public AudioClip ChallengeComplete;
	public AudioClip LevelComplete;
	public AudioClip NewItem;
	public AudioClip sRetry;
	public AudioClip sNext;
	public AudioClip sMain;

	void Start()
	{
		csGameManager.DisplayMenu( "NONE" );
		// IsPreLevel is checked first, so if both flags are set the pre-level scene wins.
		if( csGameManager.IsPreLevel )
		{
			SetupPreLevelScene();
		}
		else if( csGameManager.IsBonus )
		{
			SetupPostBonusLevelScene();
		}
		else
		{
			SetupPostLevelScene();
		}
		csGameManager.IsPreLevel = false;
		csGameManager.IsBonus = false;
		csGameManager.InterLevelControl = this;
	}


	void SetupPreLevelScene()
	{
		csGameManager.PlaySound( NewItem, Vector3.zero );
		csGameManager.DisplayMenu( "PreLevelMenu" );
	}
	void SetupPostLevelScene()
	{
		// After a normal level the delayed challenge sound needs both conditions; after a bonus
		// level it is started without a check.
		if( csGameManager.GotAchievement && csGameManager.FoundHiddenItem )
		{
			StartCoroutine("PlayAchievmentSound");
		}
		
		csGameManager.PlaySound( LevelComplete, Vector3.zero );
		csGameManager.DisplayMenu( "PostLevelMenu" );
	}
	
	void SetupPostBonusLevelScene()
	{
		StartCoroutine( "PlayAchievmentSound" );
		
		csGameManager.PlaySound( LevelComplete, Vector3.zero );
		csGameManager.DisplayMenu( "PostBonusMenu" );
	}
	
	IEnumerator PlayAchievmentSound()
	{
		// The 2-second wait makes the challenge sound follow the level-complete sound started in
		// the same frame.
		yield return new WaitForSeconds( 2f );
		
		csGameManager.PlaySound( ChallengeComplete, Vector3.zero );
	}
}
