/*
 * A prologue crystal that adds itself to the PrologueTacos counter, which Pickup_RedCrystal also
 * uses, and saves its collection in PlayerPrefs. Already-saved crystals hide their flare and
 * particles and switch to an atlas material. Each contact decrements the counter. The crystal that
 * brings it to zero stays, plays the triforce sound and animation, and completes the prologue
 * level after 3 s. Every other crystal poofs and is destroyed.
 */
using UnityEngine;
using System.Collections;

public class ProTaco : CEPickup
{
	public AudioClip sTriforce;
	
	private int cid;

	public static int scid = 0;
	
	private bool disabled = false;
	private bool alreadyAcquired = false;
	
	private string cname;
	
	public override void OnInitialized ()
	{
		base.OnInitialized ();
		csGameManager.PrologueTacos++;
	
		scid++;
		cid = scid;
		// The key uses CurrentLevel, not selectLevelNum; for example, the first crystal of level 0
		// gets "CL0C1".
		cname = "CL" + csGameManager.CurrentLevel + "C" + cid;
		if(PlayerPrefs.HasKey(cname) && PlayerPrefs.GetInt(cname) == 1)
		{
			alreadyAcquired = true;
			
			Renderer[] renderers = gameObject.GetComponentsInChildren<Renderer>();
			foreach(Renderer rend in renderers) 
			{
				if (rend.gameObject.name == "Pickup_Flare_Plane")
				{
					rend.enabled = false;
				}
				else
				if (rend.gameObject.name == "Particle System")
				{
					rend.enabled = false;
				}
				else
				{
					rend.material = Resources.Load("Materials/Unlit_Atlas_Crystal") as Material;
				}
			}
		}
	}
	
	public override void OnActivate(GameObject source)
	{
		if(!disabled)
		{
			base.OnActivate(source);
			
			CEPlayer player = source.gameObject.GetComponent<CEPlayer>();
			if(player != null)
			{
				disabled = true;
				
				if(!alreadyAcquired)
				{
					csGameManager.PlayerCrystalsEarned++;
					PlayerPrefs.SetInt(cname, 1);
					Debug.Log ("Crystal[" + cname + "]: Acquired!");
				}
				
				// Decremented whether or not the crystal was already saved, so replays can still
				// finish the prologue.
				csGameManager.PrologueTacos--;
				if(csGameManager.PrologueTacos == 0)
				{
					// The last crystal skips Destroy, because the coroutine runs on this object
					// and passes its transform to the animation.
					StartCoroutine("HoldItUp");
				}
				else
				{
					AddPoofEffect();
					Destroy (gameObject);
				}
			}
		}
	}
	
	IEnumerator HoldItUp()
	{

		if(sTriforce != null)
		{
			csGameManager.PlaySound(sTriforce, Vector3.zero);
		}
		
		csGameManager.Player.DoTriforceAnim(transform);
		yield return new WaitForSeconds(3.0f);
		
		csGameManager.PrologueLevelCompleted();
	}
	
	void AddPoofEffect()
	{
		GameObject go = (GameObject)Object.Instantiate(csGameManager.PoofPrefab);

		Vector3 dirToCam = (Camera.main.transform.position - CachedTransform.position).normalized;

		go.transform.position = CachedTransform.position + (dirToCam * 2.0f);
		// Parenting the poof to this object's parent makes it follow any movement of that parent.
		go.transform.parent = CachedTransform.parent;
	}
}
