/*
 * A per-level crystal whose collection is saved in PlayerPrefs. When initialized as already
 * collected, it hides its flare and particle renderers. On first player contact it awards a
 * crystal (unless already saved), plays a sound, spawns a poof, flags a hidden find, tells the
 * HUD, counts a gem and plays the gem sound.
 */
using UnityEngine;

public class Pickup_Taco : CEPickup
{
	public GameObject poof;
	
	public static int scid = 0;
	
	private int cid;
	private bool disabled = false;
	private bool alreadyAcquired = false;
	private string cname;
	
	public override void OnInitialized ()
	{
		base.OnInitialized ();
		scid++;
		cid = scid;
		// For example, the fifth crystal initialized in level 2 gets the key "CL2C5".
		cname = "CL" + xmGameData.selectLevelNum.ToString() + "C" + cid;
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
				disabled = true;
				
				if(!alreadyAcquired)
				{
					csGameManager.PlayerCrystalsEarned++;
					// The crystal count is kept as a string; for example "12" is parsed,
					// incremented and stored back as "13". A non-numeric value makes int.Parse
					// throw.
					xmGameData.currentCrystal = (int.Parse(xmGameData.currentCrystal) + 1).ToString();
					PlayerPrefs.SetInt(cname, 1);
				}
				csGameManager.PlaySound(sActivate, Vector3.zero, 0.5f);
				AddPoofEffect();
				csGameManager.FoundHiddenItem = true;
				HUD.FoundCrystal();
				// Destroy takes effect at the end of the frame, so the lines after it still run.
				Destroy(gameObject);
				MazeController.m_Instance.gemsGot++;
				AudioManager.m_Instabce.gem.Play();
			}
		}
	}
	
	void AddPoofEffect()
	{
		GameObject go = (GameObject)Object.Instantiate(poof);
		
		// Points toward the level's camera root instead of Camera.main.
		Vector3 dirToCam = (LevelScript.Instance.mainCamRootTrans.position - CachedTransform.position).normalized;
		
		go.transform.position = CachedTransform.position + (dirToCam * 2.0f);
	}
}
