/*
 * Shows the game manager's killed-monster count through the base throttle.
 */
using UnityEngine;
using UnityEngine.UI;

public class xmLabelKillNum : xmLabelBase {

	// override
	public override void UpdateData(){
		text.text = xmGameManager.Instance.m_KilledMstNum.ToString();
	}

	void Update () {
		DoUpdate();
	}
}
