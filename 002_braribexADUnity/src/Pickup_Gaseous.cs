/*
 * Counts itself toward the level's pickup total. On player contact it records collection events
 * and achievement progress, gives the player the gaseous power and destroys itself.
 */
using UnityEngine;

public class Pickup_Gaseous : CEPickup 
{
	public override void OnActivate(GameObject source)
	{
		base.OnActivate(source);
		CEPlayer player = source.gameObject.GetComponent<CEPlayer>();
		if(player != null)
		{
			csGameManager.PickupsCollected++;
			csGameManager.TrackEvent("Total Pickups Collected", true);
			csGameManager.TrackEvent("Total Gaseous Pickups Collected", true);
			// The += runs before the call, so each check receives the updated running count.
			AchievementsManager.CheckForAchievement("GaseousPickupsCollected", csGameManager.GaseousPickupsCollected += 1);
			AchievementsManager.CheckForAchievement("TotalPickupsCollected", csGameManager.TotalPickupsCollected += 1);
			player.ActivateGaseous();
			Destroy(gameObject);
		}
	}
	
	public override void OnInitialized ()
	{
		base.OnInitialized ();
		csGameManager.TotalPickups++;
	}
}
