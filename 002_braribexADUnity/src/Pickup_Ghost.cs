/*
 * Counts itself toward the level's pickup total. On player contact it advances the maze props
 * count and mission 7, records events and achievements, gives the player the ghost power, plays
 * the invisibility sound and destroys itself.
 */
using UnityEngine;

public class Pickup_Ghost : CEPickup 
{
	public override void OnActivate(GameObject source)
	{
		base.OnActivate(source);
		CEPlayer player = source.gameObject.GetComponent<CEPlayer>();
		if(player != null)
		{
			MazeController.m_Instance.propsGot++;
			// Called after propsGot is incremented, so the check sees the new count.
			MazeController.m_Instance.CheckMission(7);
			
			csGameManager.PickupsCollected++;
			csGameManager.TrackEvent("Total Pickups Collected", true);
			csGameManager.TrackEvent("Total Ghost Pickups Collected", true);
			AchievementsManager.CheckForAchievement("GhostPickupsCollected", csGameManager.GhostPickupsCollected += 1);
			AchievementsManager.CheckForAchievement("TotalPickupsCollected", csGameManager.TotalPickupsCollected += 1);
			player.ActivateGhost();
			AudioManager.m_Instabce.invisible.Play();
			Destroy(gameObject);
		}
	}
	
	public override void OnInitialized ()
	{
		base.OnInitialized ();
		csGameManager.TotalPickups++;
	}
}
