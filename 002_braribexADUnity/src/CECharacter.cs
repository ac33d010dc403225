/*
 * Moves a character by picking a destination and passing it to SetDestination: either a random
 * point on a square area at the character's current height, or a point from its waypoint list.
 * CurrentRoamingWaypointIndex holds the waypoint index that the random, next and current waypoint
 * methods read and write. While gameplay is active and the character is awake, each frame it also
 * moves the controller downward.
 */
using UnityEngine;
using System.Collections.Generic;

public class CECharacter : RECharacter
{
	public List<Vector3> RoamingWaypoints;
	public List<CECharacter> Assailants;
	[HideInInspector]
	public int CurrentRoamingWaypointIndex;
	
	public void RoamToPoint (Vector3 thePoint)
	{
		SetDestination(thePoint);
	}

	public void RoamToRandomPoint ()
	{
		// Incrementing Unity's global seed reseeds the shared generator, which changes the
		// sequence for every other Random caller.
		Random.seed ++;
		// X and Z fall within -20 to 20; Y stays at the current height.
		Vector3 pos = new Vector3(Random.Range(-20.0f, 20.0f), CachedTransform.position.y, Random.Range(-20.0f, 20.0f));
		SetDestination(pos);
	}

	public void RoamToRandomWaypoint ()
	{
		// The integer overload excludes the maximum, so this gives 0 to Count-1; an empty list
		// makes the indexer throw.
		int index = Random.Range(0, RoamingWaypoints.Count);
		Vector3 pos = RoamingWaypoints[index];
		SetDestination(pos);
		CurrentRoamingWaypointIndex = index;
	}

	public void RoamToNextWaypoint ()
	{
		// Wraps to the start, e.g. index 2 with Count 3 gives 0; an empty list divides by zero.
		int index = (CurrentRoamingWaypointIndex + 1) % RoamingWaypoints.Count;
		Vector3 pos = RoamingWaypoints[index];
		SetDestination(pos);
		CurrentRoamingWaypointIndex = index;
	}

	public void RoamToCurrentWaypoint ()
	{
		// Reuses the index stored by the other waypoint methods, or 0 if none has run.
		Vector3 pos = RoamingWaypoints[CurrentRoamingWaypointIndex];
		SetDestination(pos);
	}

	public void AddRoamingPoint (Vector3 thePoint)
	{
		// Points already in the list are skipped.
		if (RoamingWaypoints.Contains(thePoint) == false)
			RoamingWaypoints.Add(thePoint);
	}
	
	/// <summary>
	/// These hooks do nothing here, so subclasses must override them.
	/// </summary>
	public virtual void Burn (){ }
	public virtual void Melt (){ }
	public virtual void Slice (){ }

	public override void OnInitialized ()
	{
		base.OnInitialized();
	}
	
	public override void OnPathGenerated ()
	{
		base.OnPathGenerated();
	}
	
	/// <summary>
	/// No base call, so the base handling of waypoint arrival does not run for this type or for
	/// subclasses that call base.
	/// </summary>
	public override void OnWaypointReached ()
	{
	}
	
	public override void OnDestinationReached ()
	{
		base.OnDestinationReached();
	}

	public override void OnAITick ()
	{
		base.OnAITick();
	}
	
	public override void OnStatModified (string theStat, float byAmount)
	{
		base.OnStatModified(theStat, byAmount);
	}
	
	public override void OnDestroyed ()
	{
		base.OnDestroyed();
	}
	
	public override void OnEnterFrame ()
	{
		base.OnEnterFrame();

		if (csGameManager.GameplayActive == true &&
		    Sleeping == false)
			CC.Move(Vector3.down * 0.5f);
	}
	
	public override void Die ()
	{
		base.Die();
	}
}
