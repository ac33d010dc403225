/*
 * Shows the lucky-box panel with two click callbacks. Each Init first removes the previously
 * recorded pair, so repeated calls replace the handlers rather than stacking them. Close hides the
 * panel and returns the game UI to the HUD, and OnDestroy unhooks the last pair.
 */
using UnityEngine;

public class MessageItemLuckyBox1 : MonoBehaviour {
	public static MessageItemLuckyBox1 instance;
	public dfPanel panel;
	public dfLabel mTitle;
	public dfLabel mMessage;
	public dfLabel mLeftBtLabel;
	public dfLabel mRightBtLabel;
	
	public xmMessageBoxClick left;
	public xmMessageBoxClick right;
	
	public delegate void ClickFunction();

    public event ClickFunction  leftFunction, rightFunction;

	
	void Awake(){
		if(instance == null){
			instance = this;
		}
		
		// Runs Close, so xmGameUI.instance must already exist when this Awake runs.
		Close();
	}
	
	void OnDestroy(){
		left.clickFunction -= leftFunction;
		right.clickFunction -= rightFunction;
	}
	
	public void Init(ClickFunction leftClickEvent,ClickFunction rightClickEvent)
	{ 

		panel.IsVisible = true;
		left.clickFunction -= leftFunction;
		right.clickFunction -= rightFunction;
		leftFunction = leftClickEvent;
		rightFunction = rightClickEvent;
		
		left.clickFunction += leftClickEvent;
		right.clickFunction += rightClickEvent;
	}
	
	public void Close()
	{
		panel.IsVisible = false;
		xmGameUI.instance.ToPage(xmGameUI.GameUIType.HUD);
	}
}
