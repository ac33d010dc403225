/*
 * A secret item that fires once when the player touches it. IDs 1 to 3 each record a tracking
 * event and set their own found flag on the game manager, then it plays the activation sound and
 * the player's temporary triforce animation.
 */
using UnityEngine;

public class SecretItemScript : MonoBehaviour 
{
	public int ID;
	public AudioClip sActivate;

	Transform CachedTransform;
	
	void Start () 
	{
		CachedTransform = transform;	
	}
	
	private bool HasActivated = false;

	void OnTriggerEnter( Collider obj  ) 
	{
		if(!HasActivated)
		{
			if (obj.gameObject.GetComponent<CEPlayer>() != null)
			{
				HasActivated = true;
				// An ID outside 1 to 3 sets no flag but still plays the sound and animation.
				switch(ID)
				{
				case 1: csGameManager.TrackEvent("Secret Item: Blocks Found", false); csGameManager.GHP1 = true; break;
				case 2: csGameManager.TrackEvent("Secret Item: Bear Found", false); csGameManager.GHP2 = true; break;
				case 3: csGameManager.TrackEvent("Secret Item: Crayon Found", false); csGameManager.GHP3 = true; break;
				}
				
				csGameManager.PlaySound(sActivate, Vector3.zero);
				// CachedTransform is assigned in Start, which runs before trigger events.
				csGameManager.Player.DoTriforceAnimTemp(CachedTransform);
			}
		}

	}
}
