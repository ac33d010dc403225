/*
 * Pickup that puts the Welk uniform on the player. Each instance adds to the total pickup count on
 * initialization, and a player touch updates the hat UI, the pickup and Welk hat counters and
 * their achievements, then destroys the pickup.
 */
using UnityEngine;

public class Pickup_WelkUniform : CEPickup
{
    public override void OnActivate(GameObject source)
    {
        // The base handling runs for any source; everything below happens only when the source has
        // a CEPlayer.
        base.OnActivate(source);
        CEPlayer ply = source.gameObject.GetComponent<CEPlayer>();
        if (ply != null)
        {
            xmGameUI.instance.hatSlider.HatOn();
            csGameManager.PickupsCollected++;
            csGameManager.TrackEvent("Total Pickups Collected", true);
            csGameManager.TrackEvent("Total Welk Hat Pickups Collected", true);
            AchievementsManager.CheckForAchievement("WelkHatPickupsCollected", ++csGameManager.WelkHatPickupsCollected);
            AchievementsManager.CheckForAchievement("TotalPickupsCollected", ++csGameManager.TotalPickupsCollected);
            ply.ActivateWelkUniform();
            GameObject.Destroy(this.gameObject);
        }
    }

    public override void OnInitialized()
    {
        base.OnInitialized();
        csGameManager.TotalPickups++;
    }
}
