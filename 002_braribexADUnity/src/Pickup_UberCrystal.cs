/*
 * On player contact it gives the player unlimited hulk power, starts the game manager's permalarm
 * and destroys itself.
 */
using UnityEngine;

public class Pickup_UberCrystal : CEPickup
{
	public override void OnActivate(GameObject source)
	{
		base.OnActivate(source);
		CEPlayer player = source.gameObject.GetComponent<CEPlayer>();
		if(player != null)
		{
			player.ActivateInfiniHulk();
			csGameManager.ActivatePermalarm();
			Destroy(gameObject);
		}
	}
}
