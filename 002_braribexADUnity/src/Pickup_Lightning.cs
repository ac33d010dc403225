/*
 * Counts itself toward the level's pickup total. On player contact it records collection events
 * and achievement progress, gives the player the lightning power and destroys itself.
 */
using UnityEngine;

public class Pickup_Lightning : CEPickup 
{
	public override void OnActivate(GameObject source)
	{
		base.OnActivate(source);
		CEPlayer player = source.gameObject.GetComponent<CEPlayer>();
		if(player != null)
		{
			csGameManager.PickupsCollected++;
			csGameManager.TrackEvent("Total Pickups Collected", true);
			csGameManager.TrackEvent("Total Flash Pickups Collected", true);
			// Each += runs before its check, so the achievement receives the incremented value.
			AchievementsManager.CheckForAchievement("FlashPickupsCollected", csGameManager.FlashPickupsCollected += 1);
			AchievementsManager.CheckForAchievement("TotalPickupsCollected", csGameManager.TotalPickupsCollected += 1);
			player.ActivateLightning();
			
			Destroy(gameObject);
		}
	}
	
	public override void OnInitialized ()
	{
		base.OnInitialized ();
		csGameManager.TotalPickups++;
	}
}
