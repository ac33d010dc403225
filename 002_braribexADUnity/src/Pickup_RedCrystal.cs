/*
 * Counts itself toward the level's pickup total, and toward PrologueTacos when marked as a
 * prologue crystal. On player contact it advances the maze props count and mission 7, gives the
 * player the crystal power and plays a sound. A prologue crystal clears its tooltip and, if it
 * brings the prologue count to zero, completes the prologue level. Other crystals update
 * achievements instead.
 */
using UnityEngine;

public class Pickup_RedCrystal : CEPickup 
{
	public bool isPrologueCrystal = false;
	
	public override void OnActivate(GameObject source)
	{
		base.OnActivate(source);
		CEPlayer player = source.gameObject.GetComponent<CEPlayer>();
		if(player != null)
		{
			MazeController.m_Instance.propsGot++;
			MazeController.m_Instance.CheckMission(7);
			
			csGameManager.PickupsCollected++;
			csGameManager.TrackEvent("Total Pickups Collected", true);
			csGameManager.TrackEvent("Total Rampage Pickups Collected", true);
			player.ActivateCrystalPower();
			AudioManager.m_Instabce.hulk.Play();
			if(isPrologueCrystal)
			{
				PrologueHUD.DisableActiveTooltip();
				// The crystal that brings the count from 1 to 0 ends the prologue; both branches
				// then destroy the object.
				csGameManager.PrologueTacos -= 1;
				if(csGameManager.PrologueTacos == 0)
				{
					csGameManager.PrologueLevelCompleted();
					Destroy(gameObject);
				}
				else
				{
					Destroy(gameObject);
				}
			}
			else
			{
				// Achievement progress is recorded only for non-prologue crystals.
				AchievementsManager.CheckForAchievement("RampagePickupsCollected", csGameManager.RampagePickupsCollected += 1);
				AchievementsManager.CheckForAchievement("TotalPickupsCollected", csGameManager.TotalPickupsCollected += 1);
				Destroy(gameObject);
			}
		}
	}
	
	public override void OnInitialized ()
	{
		base.OnInitialized ();
		csGameManager.TotalPickups++;
		if(isPrologueCrystal)
		{
			csGameManager.PrologueTacos += 1;
		}
	}
}
