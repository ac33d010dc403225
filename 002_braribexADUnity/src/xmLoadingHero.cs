/*
 * Sets the animator's runkey float to 1 once, on Start.
 */
using UnityEngine;

public class xmLoadingHero : MonoBehaviour {

	public Animator anim;

	void Start () {
		anim.SetFloat("runkey", 1f);
	}
	
	void Update () {
	
	}
}
