/*
 * Pickup that activates when a collider carrying a CEPlayer enters its trigger, passing that
 * collider's GameObject as the source.
 */
using UnityEngine;

public class CEPickup : REActor
{
	void OnTriggerEnter (Collider obj)
	{
		CEPlayer player = obj.gameObject.GetComponent<CEPlayer>();
		// Other colliders are ignored.
		if (player != null)
		{
			Activate(obj.gameObject);
		}
	}

	public override void OnActivate (GameObject source)
	{
		base.OnActivate(source);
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
