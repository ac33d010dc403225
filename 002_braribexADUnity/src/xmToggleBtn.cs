/*
 * Shows and flips the shared control mode as a checkbox made of two child images, found by name on
 * Awake. Start syncs the marks to xmGameSettings.m_GameCtrlType, with Auto shown as on.
 */
using UnityEngine;
using UnityEngine.UI;

public class xmToggleBtn : MonoBehaviour {

	private const string MARKOFFNAME = "CheckmarkOff";

	private const string MARKONNAME = "CheckmarkOn";

	private Image m_MarkOff;

	private Image m_MarkOn;

	private void Awake(){
		m_MarkOff = transform.GetChildComponent<Image>(MARKOFFNAME );
		m_MarkOn = transform.GetChildComponent<Image>(MARKONNAME);
	}

	void Start(){
		Init();
	}

	public void Init(){
		if(xmGameSettings.m_GameCtrlType == GAMECTRLTYPE.Auto){
			SetOn();
		}else{
			SetOff();
		}
	}
	
	public void SetOn(){
		m_MarkOn.enabled = true;
		m_MarkOff.enabled = false;
	}
	
	public void SetOff(){
		m_MarkOff.enabled = true;
		m_MarkOn.enabled = false;
	}
	
	/// <summary>
	/// Changes the marks and the global setting together. Auto becomes Hand, and any other mode
	/// becomes Auto.
	/// </summary>
	public void ClickButton(){
		if(xmGameSettings.m_GameCtrlType == GAMECTRLTYPE.Auto){
			SetOff();
			xmGameSettings.m_GameCtrlType = GAMECTRLTYPE.Hand;
		}else{
			SetOn();
			xmGameSettings.m_GameCtrlType = GAMECTRLTYPE.Auto;
		}
	}
}
