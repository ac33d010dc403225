/*
 * Gate actor where each activation flips IsActive after the base handling, so two activations
 * restore the original state.
 */
using UnityEngine;

public class CEGate : REActor
{
	public override void OnActivate (GameObject source)
	{
		base.OnActivate(source);
		IsActive = !IsActive;
	}
	
	public override void OnInitialized ()
	{
		base.OnInitialized();
	}
	
	public override void OnDestroyed ()
	{
		base.OnDestroyed();
	}
	
	public override void OnEnterFrame ()
	{
		base.OnEnterFrame();
	}
}
