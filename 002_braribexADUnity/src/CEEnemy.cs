/*
 * Enemy character that tags itself "Enemy" on initialization, starts at walking speed with no
 * animation state, and, while Pushed is set, shifts by PushVector each frame after the base
 * movement.
 */
using UnityEngine;

public class CEEnemy : CECharacter
{
	public bool Pushed = false;
	public Vector3 PushVector;
	
	public GameObject pConfused;
	public GameObject pAlerted;
	public GameObject pAttack;
	
	public AudioClip sAlerted;
	public AudioClip sDeath;
	public AudioClip sAttack;
	
	public bool HasSeenPlayer = false;
	
	public override void OnInitialized ()
	{
		base.OnInitialized();
		UnitType = "Enemy";
		Speed = WalkSpeed;
		CurrentAnimationState = AnimationStates.NONE;
	}

	public override void OnWaypointReached ()
	{
		base.OnWaypointReached();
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
		if (Pushed == true)
			CachedTransform.Translate(PushVector);
	}

	public override void Burn ()
	{
		base.Burn();
	}
}
