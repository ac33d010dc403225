/*
 * Deactivates its object 0.3 seconds after each enable; enabling it again restarts the countdown.
 */
using UnityEngine;

public class csParticleDisable : MonoBehaviour {

	void OnEnable(){
		CancelInvoke("Disable");
		Invoke("Disable", 0.3f);
	}
	void Disable(){
		gameObject._SetActiveRecursively(false);
	}
}
