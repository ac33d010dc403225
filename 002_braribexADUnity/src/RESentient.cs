/*
 * RESentient
 * 
 * Base class for Sentient Objects
 * 
 */

using UnityEngine;
using System.Collections;

using System.Collections.Generic;

public class RESentient : REUnit
{	
	private bool AIActive;
	private float AITickSpeed;
	public bool Sleeping;
	public bool IgnoreSleepTimer;
	
	public bool UseBoundsForLineOfSightChecks;
	
	public RESentient()
	{

	}
	
	/// <summary>
	/// Restarting stops the running loops first, so two AITick chains never run at once. The
	/// coroutines are started and stopped by name, because StopCoroutine(string) only stops
	/// coroutines started with the string form.
	/// </summary>
	public void ActivateAI(float tickSpeed)
	{
		if(AIActive)
		{
			StopCoroutine("AITick");
			StopCoroutine("SleepTimer");
		}
		
		AITickSpeed = tickSpeed;
		AIActive = true;
		RunAITick();
		RunSleepTimer();
	}
	
	private void RunAITick()
	{
		StartCoroutine("AITick");
	}
	
	/// <summary>
	/// Each pass waits AITickSpeed seconds, calls OnAITick only during active gameplay, and then
	/// starts a fresh coroutine. The loop therefore keeps running while gameplay is paused.
	/// </summary>
	IEnumerator AITick()
	{
		yield return new WaitForSeconds(AITickSpeed);
		
		if(csGameManager.GameplayActive)
		{
			OnAITick();
		}
		
		RunAITick();
	}
	
	private void RunSleepTimer()
	{
		StartCoroutine("SleepTimer");
	}
	
	IEnumerator SleepTimer()
	{
		yield return new WaitForSeconds(.5f);
		
		if(csGameManager.GameplayActive)
		{
			if(IgnoreSleepTimer)
			{
				Sleeping = false;
			}
			else
			{
				// SleepDistance is compared directly with the squared distance, so a value of 400
				// keeps sentients within 20 units of the player awake.
				float dist = (CachedTransform.position - csGameManager.Player.CachedTransform.position).sqrMagnitude;
				if(dist < csGameManager.SleepDistance)
				{
					Sleeping = false;
				}
				else
				{
					Sleeping = true;
				}
			}
		}
		
		RunSleepTimer();
	}
	
	/// <summary>
	/// Casts a line from one unit behind this object, raised by half its collider height, to
	/// target. Returns true when anything on the collision or static layers is hit, so true means
	/// blocked.
	/// </summary>
	public bool CheckLineOfSightFromRegistration(Vector3 target)
	{
		int layerMask = 1 << REGame.CollisionLayer;
		
		layerMask |= 1 << REGame.StaticObjectsLayer;
		
		Vector3 offsetCastPosition = CachedTransform.position + (CachedTransform.forward * -1f);
		offsetCastPosition.y = offsetCastPosition.y + (CachedCollider.bounds.size.y * 0.5f);
		
		return Physics.Linecast(offsetCastPosition, target, layerMask);
	}
	
	public bool CheckLineOfSightFromBounds(Vector3 target)
	{
		// Rotates forward 90 degrees in the horizontal plane, mapping (x, z) to (-z, x), to get
		// the sideways axis.
		Vector3 castDirection = CachedTransform.forward;
		float tempX = castDirection.x;
		castDirection.x = -castDirection.z;
		castDirection.y = 0f;
		castDirection.z = tempX;
		
		Vector3 castPoint = CachedTransform.position + (CachedTransform.forward * -1f);
		castPoint.y = castPoint.y + (CachedCollider.bounds.size.y * 0.5f);
		
		Vector3 sourceA = castPoint + (castDirection * (CachedCollider.bounds.size.x * 0.5f));
		
		Vector3 sourceB = castPoint - (castDirection * (CachedCollider.bounds.size.x * 0.5f));
		
		int layerMask = 1 << REGame.CollisionLayer;
		
		layerMask |= 1 << REGame.StaticObjectsLayer;
		
		// Counts as blocked if either cast hits; the two casts start from the left and right
		// edges, half the collider width out.
		if(Physics.Linecast(sourceB, target, layerMask) || Physics.Linecast(sourceA, target, layerMask))
		{
			return true;
		}
		
		return false;
	}
	
	/* REUnit Event Overrides */
    public virtual void OnAITick()
    { }

    public override void OnStatModified(string theStat, float byAmount)
    {
        base.OnStatModified(theStat, byAmount);
    }

    public override void OnInitialized()
    {
        base.OnInitialized();
    }

    public override void OnDestroyed()
    {
        base.OnDestroyed();
		
		// Stops both timer loops by name, matching how ActivateAI started them.
		StopCoroutine("AITick");
		StopCoroutine("SleepTimer");
    }
	
    public override void OnEnterFrame()
    {
        base.OnEnterFrame();			
    }
}
