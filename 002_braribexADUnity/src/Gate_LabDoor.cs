/*
 * Opens the gate by sliding the Pylons down to a local y of -4.5 and closes it by sliding them
 * back up to 0, at 12 units per second. The direction follows the base IsActive flag, which is
 * read on initialization and on every activation. The blocking collider switches at once, while
 * the pylons keep animating in OnEnterFrame.
 */
using UnityEngine;

public class Gate_LabDoor : CEGate
{
	
	public Transform Pylons;
	public GameObject bCollider;
	private bool Closing;
	private bool Moving;
	
	public override void OnActivate(GameObject source)
	{
		base.OnActivate (source);
		UpdateOpenedStatus();
	}
	
	public override void OnInitialized ()
	{
		base.OnInitialized ();
		UpdateOpenedStatus();
	}
	
	void UpdateOpenedStatus()
	{
		if(IsActive)
		{
			// The collider is removed as soon as opening starts, so the gate can be passed before
			// the pylons finish sinking.
			bCollider.active = false;
			Moving = true;
			Closing = false;
		}
		else
		{
			bCollider.active = true;
			Moving = true;
			Closing = true;
		}	
	}
	
	public override void OnEnterFrame ()
	{
		base.OnEnterFrame ();
		if(Moving)
		{
			if(Closing)
			{
				if(Pylons.localPosition.y < 0.0f)
				{
					Pylons.Translate(Vector3.up * Time.deltaTime * 12.0f, Space.Self);
				}
				else
				{
					// Snaps to the exact limit so a frame's overshoot does not accumulate.
					Pylons.localPosition = Vector3.zero;
					Moving = false;
				}
			}
			else
			{
				if(Pylons.localPosition.y > -4.5f)
				{
					Pylons.Translate(Vector3.down * Time.deltaTime * 12.0f, Space.Self);
				}
				else
				{
					Pylons.localPosition = new Vector3(0.0f, -4.5f, 0.0f);
					Moving = false;
				}
			}
		}
	}
	
}
