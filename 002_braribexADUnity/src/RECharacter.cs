/*
 * Moves a character through a CharacterController, either along pathfinder waypoints or straight
 * at its destination, and keeps stun, action and death flags that halt that movement.
 * SetDestination stores a target and asks the Seeker for a path, and PathComplete installs the
 * returned points. Each frame OnEnterFrame calls AdvanceToDestination, which steers with
 * AdvanceTowardPoint and lets SetWaypoint advance the index until the leeway test marks the
 * destination reached. OnAITick, driven by the AI timer in RESentient, refreshes
 * DestinationInLineOfSight and IsIdle, and the frame update reads both. OnInitialized must run
 * first, since it creates CC and PathSeeker and pins Destination.
 */
using UnityEngine;
using System.Collections;

/*
 * RECharacter
 * 
 * The base Character Class, distinct from the Player.
 * 
 */
public class RECharacter : RESentient
{

	/// <summary>
	/// When set, OnEnterFrame rewrites CurrentAnimationState each frame from IsIdle and Speed. When
	/// clear, only ActionDelay, Stun, Die and their timers change it.
	/// </summary>
	public bool ObeysAnimationStates;
	
	public enum AnimationStates
	{
		NONE,
		WALKING,
		RUNNING,
		IDLE,
		ACTION
	}
	
	public AnimationStates CurrentAnimationState;
	
	[HideInInspector]
	public CharacterController CC;
	[HideInInspector]
	public Seeker PathSeeker;
	
	public bool Stunned;
	/// <summary>
	/// Counts the Stun timers still running, so Stunned is cleared only when the last one expires.
	/// </summary>
	private int ActiveStuns;
	public bool HasDied;
	public bool PerformingAction;
	public bool IsIdle;
	
	public bool PathingEnabled = true;
	public float WalkSpeed = 6f;
	public float RunSpeed = 10f;
	/// <summary>
	/// This is the speed used for moving and for the turn rate. WalkSpeed and RunSpeed are only
	/// compared with it to pick WALKING or RUNNING.
	/// </summary>
	public float Speed = 1f;
	public float SpeedMod = 1f;
	public bool RotatesTowardDestination = true;
	public float FieldOfView = 85f;
	public float ViewDistance = 20f;
	/// <summary>
	/// Leeways are plain distances that are squared before being compared with squared distances,
	/// so WaypointLeeway 1 means within 1 unit.
	/// </summary>
	public float WaypointLeeway = 1f;
	public float CompletionLeeway = 3f;
	public float FlockingDistance = 0.5f;
	
	/// <summary>
	/// Its y is set once in OnInitialized and kept by SetDestination, so only the x and z of a new
	/// target take effect.
	/// </summary>
	private Vector3 Destination;
	private Vector3 StoredDestination;
	private Vector3 CurrentWaypoint;
	private int CurrentWaypointIndex;
	public Vector3[] Waypoints = new Vector3[0];
	
	private Vector3 LastPosition;
	
	/// <summary>
	/// AdvanceToDestination stores here the squared horizontal distance to Destination, not to the
	/// current waypoint, and every leeway check there uses this value.
	/// </summary>
	public float DistanceToNextWaypoint;
	
	public bool AtDestination;
	public bool DestinationInLineOfSight;
	public bool IgnoreDestinationInputs;
	
	public bool AlwaysPathfind = true;
	
	/// <summary>
	/// Returns true only when three things hold: nothing on the collision or static layers lies
	/// between this character and the middle of obj's collider, obj is within range, and obj is
	/// within FieldOfView degrees of forward. The angle is measured against the vector from obj to
	/// this character, so an object straight ahead gives 180 - 180 = 0. EnemyViewMod scales the
	/// squared range: ViewDistance 20 with mod 1 allows 400, which is 20 units. Obj must have a
	/// Collider.
	/// </summary>
	public bool ObjectInFieldOfView(Transform obj)
	{
		Vector3 pos = obj.position;
		pos.y = pos.y + (obj.GetComponent<Collider>().bounds.size.y * .5f);
		
		if(!CheckLineOfSightFromRegistration(pos))
		{
			float dist = (CachedTransform.position - obj.position).sqrMagnitude;
			if(dist <= ViewDistance * ViewDistance * csGameManager.EnemyViewMod)
			{
				Vector3 diff = CachedTransform.position - obj.position;
				float angle = Vector3.Angle(CachedTransform.forward, diff) - 180f;
				if(Mathf.Abs(angle) < FieldOfView)
				{
					return true;
				}
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// True when the linecast to the middle of obj's collider hits something on the collision or
	/// static layers.
	/// </summary>
	public bool BlockedByWall(Transform obj)
	{
		Vector3 pos = obj.position;
		pos.y = pos.y + (obj.GetComponent<Collider>().bounds.size.y * .5f);
		
		if(CheckLineOfSightFromRegistration(pos))
		{
			return true;
		}
		
		return false;
	}
	
	public void FacePoint(Vector3 thePosition)
	{
		Vector3 diff = thePosition - CachedTransform.position;
		// Flattening keeps the character upright. The zero check skips a point straight above or
		// below, since LookRotation has no direction to turn toward.
		diff.y = 0f;
		
		if(diff != Vector3.zero)
		{
			CachedTransform.rotation = Quaternion.LookRotation(diff);
			CachedTransform.eulerAngles = new Vector3(0f, CachedTransform.eulerAngles.y, 0f);
		}
	}
	
	public void TurnTowardPoint(Vector3 thePosition)
	{
		Vector3 diff = thePosition - CachedTransform.position;
		diff.y = 0f;
		
		if(diff != Vector3.zero)
		{
			// Slerp covers a fraction Speed * deltaTime of the remaining angle each frame. With
			// Speed 6 at 60 fps that is about a tenth of the way, so the turn eases in; a fraction
			// of 1 or more turns fully.
			CachedTransform.rotation = Quaternion.Slerp(CachedTransform.rotation, Quaternion.LookRotation(diff), Speed * Time.deltaTime);
			CachedTransform.eulerAngles = new Vector3(0f, CachedTransform.eulerAngles.y, 0f);
		}
	}
	
	public virtual void AdvanceTowardPoint(Vector3 thePosition)
	{
		Vector3 diff = thePosition - CachedTransform.position;
		diff.y = 0f;
		// Only the direction is kept. The distance per frame is Speed * SpeedMod * deltaTime, for
		// example 6 * 1 * 0.02 = 0.12 units. A point straight above or below normalizes to zero
		// and gives no move.
		diff.Normalize();
		
		if(RotatesTowardDestination)
		{
			TurnTowardPoint(thePosition);
		}
		
		// Without a CharacterController the character only turns.
		if(CC != null)
		{
			CC.Move(diff * Speed * SpeedMod * Time.deltaTime);
		}
	}
	
	public void AdvanceToDestination()
	{
		if(!AtDestination)
		{
			Vector3 curpos = new Vector3(CachedTransform.position.x, 1.0f, CachedTransform.position.z);
			Vector3 dest = new Vector3(Destination.x, 1.0f, Destination.z);
			
			DistanceToNextWaypoint = (curpos - dest).sqrMagnitude;
			
			bool done = false;
			
			// On the last waypoint, or with no waypoints at all, the direct route is allowed even
			// when AlwaysPathfind is set.
			bool alwaysPath = AlwaysPathfind;
			if(CurrentWaypointIndex + 1 >= Waypoints.Length)
			{
				alwaysPath = false;
			}
			
			// On the direct route the character heads straight for Destination until within
			// CompletionLeeway; a value of 3 gives a squared limit of 9. Otherwise it follows
			// CurrentWaypoint, and calling SetWaypoint after each step advances the index once a
			// waypoint is within reach. The stop test still measures the distance to Destination:
			// it uses WaypointLeeway while waypoints remain and CompletionLeeway on the last one.
			if(DestinationInLineOfSight || !PathingEnabled)
			{
				if(!alwaysPath)
				{
					if(DistanceToNextWaypoint >= CompletionLeeway * CompletionLeeway)
					{
						AdvanceTowardPoint(Destination);
					}
					else
					{
						done = true;
					}
				}
				else
				{
					if(CurrentWaypointIndex < Waypoints.Length - 1)
					{
						if(DistanceToNextWaypoint >= WaypointLeeway * WaypointLeeway)
						{
							AdvanceTowardPoint(CurrentWaypoint);
							SetWaypoint(CurrentWaypointIndex);
						}
						else
						{
							done = true;
						}
					}
					else
					{
						if(DistanceToNextWaypoint >= CompletionLeeway * CompletionLeeway)
						{
							AdvanceTowardPoint(CurrentWaypoint);
							SetWaypoint(CurrentWaypointIndex);
						}
						else
						{
							done = true;
						}
					}
				}
			}
			else
			{
				if(CurrentWaypointIndex < Waypoints.Length - 1)
				{
					if(DistanceToNextWaypoint >= WaypointLeeway * WaypointLeeway)
					{
						AdvanceTowardPoint(CurrentWaypoint);
						SetWaypoint(CurrentWaypointIndex);
					}
					else
					{
						done = true;
					}
				}
				else
				{
					if(DistanceToNextWaypoint >= CompletionLeeway * CompletionLeeway)
					{
						AdvanceTowardPoint(CurrentWaypoint);
						SetWaypoint(CurrentWaypointIndex);
					}
					else
					{
						done = true;
					}
				}
			}
			
			// AtDestination stays true until SetDestination clears it, so OnDestinationReached
			// fires once per destination.
			if(done)
			{
				AtDestination = true;
				OnDestinationReached();
			}
		}
	}
	
	/// <summary>
	/// Moves this character 0.06 units horizontally toward each unit of its own faction that lies
	/// within FlockingDistance. A unit at the same position gives a zero offset and no push.
	/// </summary>
	private void Flock()
	{
		if(HasFaction)
		{
			System.Collections.Generic.List<REUnit> friends = REGame.GetGameInstanceObject().GetAllUnits(Faction);
			
			if(friends.Count == 0)
			{
				return;
			}
			

			foreach(REUnit unit in RETargetingUtility.UnitsWithinRange(friends, CachedTransform.position, FlockingDistance))
			{
                if (unit != gameObject)
                {
                    Vector3 diff = CachedTransform.position - unit.CachedTransform.position;
                    diff.y = 0f;
                    diff.Normalize();
                    CC.Move(diff * -.06f);
                }
			}
		}
	}
	
	/// <summary>
	/// Does nothing while IgnoreDestinationInputs is set. A target within WaypointLeeway, measured
	/// in 3D after y has been replaced, counts as reached and no path is requested. Otherwise the
	/// Seeker is asked for a path unless PathingEnabled is off. Until PathComplete installs new
	/// points, movement keeps using the old Waypoints and index.
	/// </summary>
	public void SetDestination(Vector3 target)
	{		
		if(!IgnoreDestinationInputs)
		{
			target.y = Destination.y;
			Destination = target;
			
			if((CachedTransform.position - target).sqrMagnitude < WaypointLeeway * WaypointLeeway)
			{
				AtDestination = true;
			}
			else
			{
				AtDestination = false;
				if(PathingEnabled)
					PathSeeker.StartPath(CachedTransform.position, target);
			}
		}
	}
	
	/// <summary>
	/// Picks CurrentWaypoint for index cpoint. If the character is already within WaypointLeeway of
	/// it horizontally, the index advances and the method recurses, so several passed points can be
	/// skipped in one call: with 4 points and the character near points 0 and 1, the index ends at
	/// 2. OnWaypointReached fires for each non-final point passed. Passing the final point makes
	/// the index equal Length, which lands in the first branch. A single-point list always targets
	/// that point and never advances.
	/// </summary>
	private void SetWaypoint(int cpoint)
	{
		CurrentWaypointIndex = cpoint;
		
		if(Waypoints == null || Waypoints.Length == 0 || CurrentWaypointIndex >= Waypoints.Length)
		{
			// Waypoints are broke
			CurrentWaypoint = CachedTransform.position;
			return;
		}
		
		if(Waypoints.Length == 1)
		{
			// Waypoints is just the destination
			CurrentWaypoint = Waypoints[0];
			return;
		}
		
		CurrentWaypoint = Waypoints[CurrentWaypointIndex];
		Vector3 wpCompare = CurrentWaypoint;
		wpCompare.y = CachedTransform.position.y;
		
		if(CurrentWaypointIndex < Waypoints.Length - 1)
		{
			if((CachedTransform.position - wpCompare).sqrMagnitude < WaypointLeeway * WaypointLeeway)
			{
				CurrentWaypointIndex++;
				OnWaypointReached();
				SetWaypoint(CurrentWaypointIndex);
			}
		}
		else
		{
			if((CachedTransform.position - wpCompare).sqrMagnitude < WaypointLeeway * WaypointLeeway)
			{
				CurrentWaypointIndex++;
				SetWaypoint(CurrentWaypointIndex);
			}
		}
	}
	
	public void PathComplete(Vector3[] newPoints)
	{
		// Fires before Waypoints is replaced, so an override still sees the previous list.
		OnPathGenerated();
		Waypoints = newPoints;
		SetWaypoint(0);
	}
	
	public void PathError()
	{
		Debug.Log("Path Error Occured, no Path found.");
	}
	
	/// <summary>
	/// Outside active gameplay this always returns false.
	/// </summary>
	public bool Encumbered()
	{
		if(csGameManager.GameplayActive)
		{
			if(Stunned || HasDied || PerformingAction)
			{
				return true;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Unlike Stun there is no counter, so when calls overlap the first timer to finish clears
	/// PerformingAction.
	/// </summary>
	public void ActionDelay(float duration)
	{
		CurrentAnimationState = AnimationStates.ACTION;
		PerformingAction = true;
		StartCoroutine(ActionDelayTimer(duration));
	}
	
	IEnumerator ActionDelayTimer(float duration)
	{
		yield return new WaitForSeconds(duration);
		// After death the state stays ACTION, so the death animation is not overwritten.
		if(!HasDied)
		{
			CurrentAnimationState = AnimationStates.NONE;
		}
		PerformingAction = false;
	}
	
	public void Stun(float duration)
	{
		Stunned = true;
		ActiveStuns++;
		CurrentAnimationState = AnimationStates.ACTION;
		StartCoroutine(StunTimer(duration));
	}
	
	IEnumerator StunTimer(float duration)
	{
		yield return new WaitForSeconds(duration);
		ActiveStuns--;
		// For example, Stun(2) is followed by Stun(1) half a second later. The second timer ends
		// at 1.5 s with one stun left, so Stunned holds until the first timer ends at 2 s.
		if(ActiveStuns > 0)
		{
			yield break;
		}
		Stunned = false;
		if(!HasDied)
		{
			CurrentAnimationState = AnimationStates.NONE;
		}
	}
	
	/// <summary>
	/// Needs an Animation component with a clip named death. The object is destroyed two seconds
	/// later, and until then HasDied stops movement through Encumbered.
	/// </summary>
	public virtual void Die()
	{
		CurrentAnimationState = AnimationStates.ACTION;
		HasDied = true;
		
		// Basic Death
		GetComponent<Animation>().Play("death");
		Destroy(gameObject, 2f);
	}
	
    /* RECharacter Event Handlers */
    public virtual void OnWaypointReached()
    { }

    public virtual void OnDestinationReached()
    { }

    public virtual void OnPathGenerated()
    { }

    /* REUnit Event Overrides */
    public override void OnAITick()
    {
		base.OnAITick();
		
		// The line-of-sight helpers return true when something blocks the line, hence the
		// negation. Within WaypointLeeway of Destination the flag is forced to false.
		if((CachedTransform.position - Destination).sqrMagnitude > WaypointLeeway * WaypointLeeway)
		{
			if(UseBoundsForLineOfSightChecks)
			{
				DestinationInLineOfSight = !CheckLineOfSightFromBounds(Destination);
			}
			else
			{
				DestinationInLineOfSight = !CheckLineOfSightFromRegistration(Destination);
			}
		}
		else
		{
			DestinationInLineOfSight = false;
		}
		
		if(!Encumbered())
		{
			// Position is compared with the last AI tick, so the threshold depends on the tick
			// interval: moving less than about 0.45 units (0.2 squared) per tick counts as idle.
			// LastPosition is not updated while encumbered.
			if((CachedTransform.position - LastPosition).sqrMagnitude <= .2f)
			{
				IsIdle = true;
			}
			else
			{
				IsIdle = false;
			}
			
			LastPosition = CachedTransform.position;
		}
    }

    public override void OnStatModified(string theStat, float byAmount)
    {
        base.OnStatModified(theStat, byAmount);
    }

    public override void OnInitialized()
    {
        base.OnInitialized();
		
		// Adds a CharacterController and a Seeker if they are missing. SetDestination uses
		// PathSeeker, so it depends on this having run.
		CC = gameObject.GetComponent<CharacterController>();
		if(!CC)
		{
			CC = gameObject.AddComponent<CharacterController>();
		}
		
		PathSeeker = gameObject.GetComponent<Seeker>();
		if(!PathSeeker)
		{
			PathSeeker = gameObject.AddComponent<Seeker>();
		}
		PathSeeker.removeFirst = true;
		
		// Starting at the current position with AtDestination set keeps the character still until
		// SetDestination is called.
		Destination = CachedTransform.position;
		AtDestination = true;
		// LastPosition starts at the origin, so the first AI tick sees movement unless the
		// character spawned near it.
		LastPosition = new Vector3();
    }
	
    public override void OnDestroyed()
    {
		base.OnDestroyed();
	}

    public override void OnEnterFrame()
    {
        base.OnEnterFrame();
		
		// Movement runs every frame, while IsIdle and line of sight come from the slower AI tick.
		if(csGameManager.GameplayActive && !Encumbered())
		{
			AdvanceToDestination();
		}
		
		if(ObeysAnimationStates)
		{
			if(CurrentAnimationState != AnimationStates.ACTION)
			{
				if(IsIdle)
				{
					if(CurrentAnimationState != AnimationStates.IDLE)
					{
						CurrentAnimationState = AnimationStates.IDLE;
					}
				}
				else
				{
					// This is an exact float match. A Speed equal to neither WalkSpeed nor
					// RunSpeed, such as the default 1, leaves the state as it was.
					if(Speed == WalkSpeed)
					{
						if(CurrentAnimationState != AnimationStates.WALKING)
						{
							CurrentAnimationState = AnimationStates.WALKING;
						}
					}
					else if(Speed == RunSpeed)
					{
						if(CurrentAnimationState != AnimationStates.RUNNING)
						{
							CurrentAnimationState = AnimationStates.RUNNING;
						}
					}
				}
			}
		}
    }
}
