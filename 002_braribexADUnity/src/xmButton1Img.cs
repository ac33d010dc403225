/*
 * Pairs a button with an image whose visibility is switched separately.
 */
using UnityEngine;
using UnityEngine.UI;

public class xmButton1Img : MonoBehaviour {

	public Button m_Btn;

	public Image m_Img;

	public void HideImg(){
		m_Img.enabled = false;
	}

	public void ShowImg(){
		m_Img.enabled = true;
	}
}
