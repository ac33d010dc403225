/*
 * Turns its node image on or off from a single flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class xmSliderNode : MonoBehaviour {

	public Image m_Node;

	public void SetNode(bool a){
		if(a == true)
			m_Node.enabled = true;
		else
			m_Node.enabled = false;
	}
}
