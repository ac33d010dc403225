/*
 * Hides both key images on Awake. ShowKeyAnimLeft reveals img1 and plays floatkey2 on anim1, while
 * ShowKeyAnimRight reveals img2 and plays floatkey1 on anim2. The images stay shown until hidden
 * again.
 */
using UnityEngine;
using UnityEngine.UI;

public class xmKeyPanel : MonoBehaviour {

	public Animator anim1;
	public Animator anim2;
	public Image img1;
	public Image img2;

	private string m_leftAnimName = "floatkey2";

	private string m_rightAnimName = "floatkey1";


	private void Awake(){
		HideKey();
	}

	private void HideKey(){
		img1.enabled = false;
		img2.enabled = false;
	}

	private void ShowKey (){
		img1.enabled = true;
		img2.enabled = true;
	}
	
	public void ShowKeyAnimLeft(){
		img1.enabled = true;
		anim1.Play(m_leftAnimName);
	}

	public void ShowKeyAnimRight(){
		img2.enabled = true;
		anim2.Play(m_rightAnimName);
	}

}
