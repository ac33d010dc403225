/*
 * Counts each caged critter at initialization and turns the trapped critter to face the player
 * every frame. On the first player contact it plays the cage sound and counts the rescue. It
 * spawns a freed critter, destroys the sealed cage, the particles and the trapped critter, updates
 * the cage-opening achievement and shows the broken cage.
 */
using UnityEngine;

public class Pickup_CagedCritter : CEPickup 
{
	public GameObject critterPrefab;
	public GameObject SealedCage;
	public GameObject BrokenCage;
	public GameObject TrappedCritter;
	public ParticleEmitter ParticleSys;
	
	/// <summary>
	/// Null when no TrappedCritter is assigned, in which case turning is skipped.
	/// </summary>
	protected Transform CachedCritter;
	
	private bool HasActivated = false;
	
	public override void OnInitialized ()
	{
		base.OnInitialized ();
		csGameManager.TrappedCritters++;
		
		if(TrappedCritter != null)
		{
			CachedCritter = TrappedCritter.transform;
		}
	}
	
	public override void OnActivate(GameObject source)
	{
		if(!HasActivated)
		{
			base.OnActivate(source);
			CEPlayer player = source.gameObject.GetComponent<CEPlayer>();
			if(player != null)
			{
				AudioManager.m_Instabce.cage.Play();
				MazeController.m_Instance.buddiesRescued++;
				GameObject go = (GameObject)Object.Instantiate(critterPrefab);
				// Placed at the cage's x and z but half a unit above the player's height.
				go.transform.position = new Vector3(CachedTransform.position.x, player.CachedTransform.position.y + 0.5f, CachedTransform.position.z);
				HasActivated = true;
				Destroy(ParticleSys);
				Destroy(TrappedCritter);
				Destroy(SealedCage);
				// The += runs first, so the achievement check receives the incremented count.
				AchievementsManager.CheckForAchievement("CagesOpened", csGameManager.CagesOpened += 1);
				BrokenCage.GetComponent<Renderer>().enabled = true;
			}
		}
	}
	
	public override void OnEnterFrame ()
	{
		base.OnEnterFrame ();
		if(CachedCritter != null)
		{
			if(csGameManager.Player.CachedTransform != null)
			{
				TurnTowardPoint (csGameManager.Player.CachedTransform.position);
			}
		}
	}
	
	public void TurnTowardPoint(Vector3 thePosition)
	{
		Vector3 direction = (thePosition - CachedCritter.position);
		// Zeroing y keeps the turn horizontal; a player standing exactly above the critter gives a
		// zero vector, which is skipped.
		direction.y = 0;
		if(direction != Vector3.zero)
		{
			// The blend factor is 18 times the frame time, so about 0.3 of the remaining turn at
			// 60 fps; the next line then keeps only the yaw.
			CachedCritter.rotation = Quaternion.Slerp(CachedCritter.rotation, Quaternion.LookRotation(direction), 18.0f * Time.deltaTime);
			CachedCritter.eulerAngles = new Vector3(0.0f, CachedCritter.eulerAngles.y, 0.0f);
		}
	}
}
