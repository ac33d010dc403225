/*
 * Empty behaviour: its Start and Update run no code.
 */
using UnityEngine;

public class xmItemStarSlider : MonoBehaviour {
	
	void Start () {
	
	}
	
	
	void Update () {
	
	}
}
