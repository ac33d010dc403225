using UnityEngine;
using System.Collections;

public class TargetDummyScript : MonoBehaviour
{
	#region Varilble Declaration

	public AudioClip			sWhack;								//Variable that stores the audio clip for a whack

	private Transform			CachedTransform;					//Variable for the cached transform
	private bool				IsReady			= false;			//Flag that determines if the target dummy is setup to be whacked	

	#endregion
	
	#region Standard Methods
	
	void Start()
	{
		//The dummy is now ready to be whacked

		IsReady				= true;
		
		//Grab the transform component

		CachedTransform		= transform;

		//Check for impacts

		CheckForImpact();
	}

	#endregion

	#region Private Methods

	//Method that checks for collisions between our transform and the transform of the player

	private void CheckForImpact()
	{
		//Defensive Programming

		if (IsReady && csGameManager.Player != null)
		{
			//Make sure we are close to the player, and that we can whack
			
			float Distance = (CachedTransform.position - csGameManager.Player.CachedTransform.position).sqrMagnitude;
			
			if (csGameManager.Player.HulkMode && Distance <= csGameManager.Player.AttackRange)
			{
					//Not ready to whack again
					
					IsReady = false;
	
					//Emit an audio
					
					csGameManager.PlaySound(sWhack, Vector3.zero);
					
					//Now attack one time

					csGameManager.Player.HulkAttack(CachedTransform);
			
					//Play the animation
						
					GetComponent<Animation>().Play("Take 001");
				
					//Start the cool down timer
				
					StartCoroutine("CooldownTimer");
			}	
		}

		//Do this loop

		StartCoroutine("CheckForImpactLoop");
	}

	//Coroutine that takes care of continually reseting our impact check method

	private IEnumerator CheckForImpactLoop()
	{
		//Wait for seconds

		yield return new WaitForSeconds(0.35f);

		//Check for the impact again

		CheckForImpact();
	}

	//Coroutine that handles cooldown time before another whack can be made

	private IEnumerator CooldownTimer()
	{
		//Wait for cooldown

		yield return new WaitForSeconds(1.6f);

		//Now we are ready
	
		IsReady = true;
	}

	#endregion
}
