/*
 * Completes the level once, the first time a collider whose GameObject has a CEPlayer component
 * enters this trigger; later entries and other colliders are ignored.
 */
using UnityEngine;

public class FinishPadTrigger : MonoBehaviour 
{
	private bool HasEnteredTrigger = false;
	
	void OnTriggerEnter(Collider obj) 
	{
		if( !HasEnteredTrigger && obj.gameObject.GetComponent< CEPlayer >() != null )
		{
			HasEnteredTrigger = true;
			Debug.Log( "To Complete" );
			csGameManager.LevelCompleted();
		}
	}	
}
