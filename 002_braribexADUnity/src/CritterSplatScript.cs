/*
 * Plays the object's default Animation clip once when it starts.
 */
using UnityEngine;

public class CritterSplatScript : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		GetComponent<Animation> ().Play ();
	}
}
