/*
 * Opens a door automatically while anything is inside its trigger. Enter and exit events keep a
 * running count, and a coroutine polls it every 0.15 s. It then slides Target 5 units along its
 * negative right axis in 0.4 s to open, and back to close. Update advances the active ease
 * enumerator one step per frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PRO_DoorScript : MonoBehaviour 
{
	
	public Transform Target;
	
	public bool IsEnabled;
	
	/// <summary>
	/// Entries minus exits; the door stays open while this count is above zero.
	/// </summary>
	private int ResidingColliders;
	
	private bool IsOpen;
	private bool IsActive;
	
	private IEnumerator<Vector3> Sequence;
	
	// Use this for initialization
	void Start () 
	{
		ResidingColliders = 0;
		StartCoroutine ("CheckForResiders");
	}
	
	void OnTriggerEnter(Collider obj)
	{
		ResidingColliders++;
	}
	
	void OnTriggerExit(Collider obj)
	{
		ResidingColliders--;
	}
	
	IEnumerator CheckForResiders()
	{
		// Polling stops for good once Target becomes null.
		while(Target != null)
		{
			if(ResidingColliders > 0)
			{
				if(!IsOpen)
				{
					Open();
				}
			}
			else if(IsOpen)
			{
				Close();
			}
			
			yield return new WaitForSeconds(0.15f);
		}
		
	}
	
	// Update is called once per frame
	void Update () 
	{	
		if(Sequence != null)
		{	
			// Once the enumerator is exhausted, IsActive clears and the next Open or Close may
			// start.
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
		// A request made during a slide is ignored, but IsOpen stays unchanged, so the next poll
		// 0.15 s later tries again.
		if(IsEnabled && !IsActive)
		{
			IsOpen = true;
			IsActive = true;
			Sequence = Interpolate.NewEase(Interpolate.Ease(Interpolate.EaseType.EaseOutQuad), Target.position, Target.position - Target.right * 5.0f, 0.4f);
		}
	}
	
	void Close()
	{
		if(IsEnabled && !IsActive)
		{
			IsOpen = false;
			IsActive = true;
			
			Sequence = Interpolate.NewEase(Interpolate.Ease(Interpolate.EaseType.EaseInQuad), Target.position, Target.position + Target.right * 5.0f, 0.4f);
		}
	}

}
