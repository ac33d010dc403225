/*
 * Runs the base throttle, but its UpdateData override changes nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class xmLabelLevelCrystal : xmLabelBase {

	// override
	public override void UpdateData(){}
	
	void Update () {
		DoUpdate();
	}
}
