/*
 * Empty behaviour: Start and Update contain no code.
 */
using UnityEngine;

public class xmLabel2Slider : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
