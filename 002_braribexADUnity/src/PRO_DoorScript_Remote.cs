/*
 * Toggles a door each time something enters its trigger. Opening slides Target 6 units along its
 * negative right axis in 0.5 s, and closing slides it back. With OneTimeUse set, only the first
 * entry counts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PRO_DoorScript_Remote : MonoBehaviour 
{
	
	public Transform Target;
	
	/// <summary>
	/// Setting this in the inspector makes Start call Open, which slides the door 6 units from its
	/// placed position.
	/// </summary>
	public bool IsOpen;
	private bool IsActive;
	
	private bool Activated;
	
	private IEnumerator<Vector3> Sequence;
	
	public bool OneTimeUse = true;
	
	// Use this for initialization
	void Start () 
	{
		if(IsOpen)
		{
			Open();
		}
	}
	
	void OnTriggerEnter(Collider obj)
	{
		// Equivalent to !OneTimeUse || !Activated.
		if(!OneTimeUse || (OneTimeUse && !Activated))
		{
			Activated = true;
			if(IsOpen)
			{
				Close();
			}
			else
			{
				Open();
			}
		}
	}
	
	// Update is called once per frame
	void Update () 
	{	
		if(Sequence != null)
		{	
			if(Sequence.MoveNext())
			{
				Target.position = Sequence.Current;
			}
			else
			{
				IsActive = false;
			}
		}
		else
		{
			IsActive = false;
		}
	}
	
	void Open()
	{
		// Ignored while a slide is running; Update clears IsActive when the ease ends.
		if(!IsActive)
		{
			IsOpen = true;
			IsActive = true;
			Sequence = Interpolate.NewEase(Interpolate.Ease(Interpolate.EaseType.EaseOutQuad), Target.position, Target.position - Target.right * 6.0f, 0.5f);
		}
	}
	
	void Close()
	{
		if(!IsActive)
		{
			IsOpen = false;
			IsActive = true;
			
			Sequence = Interpolate.NewEase(Interpolate.Ease(Interpolate.EaseType.EaseInQuad), Target.position, Target.position + Target.right * 6.0f, 0.5f);
		}
	}

}
