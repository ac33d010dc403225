/*
 * An REObject whose Activate hands the source to the overridable OnActivate. The base version
 * plays sActivate when one is assigned, and the lifecycle overrides only pass through.
 */
using UnityEngine;

public class REActor : REObject {
	public bool IsActive = false;
	public AudioClip sActivate;

	public void Activate( GameObject source )
	{
		OnActivate( source );
	}

	public virtual void OnActivate( GameObject source )
	{
		if ( sActivate != null ) csGameManager.PlaySound( sActivate, Vector3.zero );
	}
	
	public override void OnInitialized()
	{
		base.OnInitialized();
	}

	public override void OnDestroyed()
	{
		base.OnDestroyed();
	}

	public override void OnEnterFrame()
	{
		base.OnEnterFrame();
	}
}
