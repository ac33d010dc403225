/*
 * A present that removes itself at load if its level key is already saved. On player contact it
 * saves the key, notifies the HUD and runs two coroutines together. Spin turns the present and
 * shrinks it every frame, while Explode spawns five crystals 0.2 s apart with random forces and
 * destroys the present 0.1 s later.
 */
using UnityEngine;
using System.Collections;

public class Pickup_Present : CEPickup
{
	public GameObject poof;
	public GameObject CrystalPrefab;
	
	public static int scid = 0;
	
	private int cid;
	private string cname;
	
	private bool isHit;
	
	public override void OnActivate(GameObject source)
	{
		// isHit is set inside Explode, so contacts during the roughly 1.1 s sequence are ignored.
		if(isHit)
		{
			return;
		}
		
		base.OnActivate(source);
		CEPlayer player = source.gameObject.GetComponent<CEPlayer>();
		if(player != null)
		{
			PlayerPrefs.SetInt(cname, 1);
			HUD.FoundPresent();
			csGameManager.TrackEvent("Total Presents Collected", true);
			StartCoroutine(Explode());
			StartCoroutine(Spin());
		}
	}

	public override void OnInitialized ()
	{
		base.OnInitialized ();
		
		scid++;
		cid = scid;
		// For example, the second present initialized in level 3 gets the key "PL3C2".
		cname = "PL" + csGameManager.CurrentLevel + "C" + cid;
		
		if(PlayerPrefs.HasKey(cname) && PlayerPrefs.GetInt(cname) == 1)
		{
			Destroy(gameObject);
		}
	}
	
	IEnumerator Spin()
	{
		while (true) 
		{
			// Turns 540 degrees per second around local y.
			CachedTransform.localEulerAngles += new Vector3(0f,Time.deltaTime * 540.0f,0f);
			// Each axis shrinks by one unit per second of frame time.
			CachedTransform.localScale = new Vector3(CachedTransform.localScale.x - Time.deltaTime, CachedTransform.localScale.y - Time.deltaTime, CachedTransform.localScale.z - Time.deltaTime);
			yield return new WaitForEndOfFrame();
		}
	}
	
	IEnumerator Explode()
	{
		 AddPoofEffect ();
		
		isHit = true;
		if(CrystalPrefab != null)
		{
			// Five crystals at 0.2 s each, plus the final 0.1 s wait, keep the present alive for
			// about 1.1 s.
			for(int i = 0; i < 5; i++)
			{
				GameObject crystal = (GameObject)Instantiate(CrystalPrefab, CachedTransform.position, Random.rotation);
				Rigidbody rgb = crystal.GetComponent<Rigidbody>();
				if(rgb != null)
				{
					Random.seed += 1;
					// Force x lies between -300.1 and 300.1, y between 100.1 and 200.3 (always
					// upward), and z between -200.9 and 200.9.
					rgb.AddForce(new Vector3(Random.Range(-300.1f, 300.1f), Random.Range(100.1f, 200.3f), Random.Range(-200.9f, 200.9f)));
				}
				
				Pickup_TacoR pickup = crystal.GetComponentInChildren<Pickup_TacoR>();
				if(pickup != null)
				{
					pickup.StartDelay();
				}
				yield return new WaitForSeconds(0.2f);
			}
		}
		yield return new WaitForSeconds(0.1f);
		Destroy(gameObject);
	}
	
	void AddPoofEffect()
	{
		GameObject go = (GameObject)Object.Instantiate(poof);
		
		Vector3 dirToCam = (Camera.main.transform.position - CachedTransform.position).normalized;
		
		go.transform.position = CachedTransform.position + (dirToCam * 2.0f);
	}
}
