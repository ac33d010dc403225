/*
 * Counts each bonus pickup toward the level total when it initializes, and remembers per level in
 * PlayerPrefs whether it was collected. On player contact it plays one of five clips and spawns a
 * poof. It then destroys itself, or, if it was the last of the level's total, keeps itself alive
 * for a three-second finale that completes the level. Pickups saved as collected still count
 * toward the total, but they show a different material and award no crystal.
 */
using UnityEngine;
using System.Collections;

public class BonusTaco : CEPickup
{
	public GameObject poof;
	public AudioClip s1;
	public AudioClip s2;
	public AudioClip s3;
	public AudioClip s4;
	public AudioClip s5;
	
	/// <summary>
	/// Shared by all instances, and each initialization takes the next value. The saved key
	/// therefore depends on the order in which pickups initialize.
	/// </summary>
	public static int scid = 0;
	
	private int cid;
	private bool disabled = false;
	private bool alreadyAcquired = false;
	private string cname;
	
	public override void OnInitialized ()
	{
		base.OnInitialized ();
		csGameManager.BonusTacosTotal++;
		
		scid++;
		cid = scid;
		// For example, the third instance initialized while selectLevelNum is 4 gets the key
		// "CL4C3".
		cname = "CL" + xmGameData.selectLevelNum + "C" + cid;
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
			CEPlayer player = source.gameObject.GetComponent<CEPlayer>();
			if(player != null)
			{
				// Set before any other work, so repeated contacts after the first do nothing.
				disabled = true;
				
				csGameManager.BonusTacosCollected++;
				if(!alreadyAcquired)
				{
					csGameManager.PlayerCrystalsEarned++;
					PlayerPrefs.SetInt(cname, 1);
				}
				PlayRandomSound();
				AddPoofEffect();
				
				// The last pickup is not destroyed here, because the finale coroutine runs on this
				// object and needs it alive for its three-second wait.
				if(csGameManager.BonusTacosCollected == csGameManager.BonusTacosTotal)
				{
					StartCoroutine("LastCrystalCollected");
				}
				else
				{
					Destroy(gameObject);
				}
			}
		}
	}
	
	void AddPoofEffect()
	{
		GameObject go = (GameObject)Object.Instantiate(poof);
		
		Vector3 dirToCam = (Camera.main.transform.position - CachedTransform.position).normalized;
		
		go.transform.position = CachedTransform.position + (dirToCam * 2.0f);
	}
	
	IEnumerator LastCrystalCollected()
	{
		Debug.Log("Last Crystal Was Collected");
		csGameManager.LastBonusCrystalCollected = true;
		csGameManager.GameplayActive = false;
		csGameManager.Player.DoBonusTriforceAnim(gameObject.transform);
		
		yield return new WaitForSeconds(3.0f);
		csGameManager.LevelCompleted ();
	}
	
	void PlayRandomSound()
	{
		Random.seed += 1;
		// The integer overload excludes the upper bound, so snum is 1 to 5, one case per clip.
		int snum = Random.Range(1,6);
		
		switch (snum) 
		{
		case 1:
			csGameManager.PlaySound(s1, Vector3.zero, 0.35f);
			break;
		case 2:
			csGameManager.PlaySound(s2, Vector3.zero, 0.35f);
			break;
		case 3:
			csGameManager.PlaySound(s3, Vector3.zero, 0.35f);
			break;
		case 4:
			csGameManager.PlaySound(s4, Vector3.zero, 0.35f);
			break;
		case 5:
			csGameManager.PlaySound(s5, Vector3.zero, 0.35f);
			break;
		}
	}
}
