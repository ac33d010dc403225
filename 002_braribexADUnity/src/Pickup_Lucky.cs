/*
 * A per-level lucky box. At initialization it hides itself if PlayerPrefs holds 5 for this level's
 * key. On first player contact it opens the LuckyBox1 page and pauses gameplay unless the box was
 * already acquired, then plays the activation sound, spawns a poof and destroys itself.
 */
using UnityEngine;

public class Pickup_Lucky : CEPickup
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
		// For example, level 7 uses "LuckyBox7"; the key is per level, not per box.
		cname = "LuckyBox" + xmGameData.selectLevelNum.ToString();
		// Only the stored value 5 hides the box; any other value leaves it collectable.
		if(PlayerPrefs.HasKey(cname) && PlayerPrefs.GetInt(cname) == 5)
		{
			alreadyAcquired = true;
			gameObject.SetActive(false);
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
					xmGameUI.instance.ToPage(xmGameUI.GameUIType.LuckyBox1);
					csGameManager.GameplayActive = false;
				}
				csGameManager.PlaySound(sActivate, Vector3.zero, 0.5f);
				AddPoofEffect();
				Destroy(gameObject);
			}
		}
	}
	
	void AddPoofEffect()
	{
		GameObject go = (GameObject)Object.Instantiate(poof);
		
		Vector3 dirToCam = (Camera.main.transform.position - CachedTransform.position).normalized;
		
		go.transform.position = CachedTransform.position + (dirToCam * 2.0f);
	}
	
}
