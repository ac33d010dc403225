/*
 * Shows a reusable two-button message panel. Init fills the title, text and button labels and
 * hooks the given callbacks onto the left and right click components; Close hides the panel and
 * unhooks the pair Init recorded. An empty right label hides the right button and moves the left
 * one.
 */
using UnityEngine;

public class MessageItem : MonoBehaviour {
	public static MessageItem instance;
	public dfPanel panel;
	public dfLabel mTitle;
	public dfLabel mMessage;
	public dfLabel mLeftBtLabel;
	public dfLabel mRightBtLabel;
	
	public xmMessageItemClick left;
	public xmMessageItemClick right;
	
	public delegate void ClickFunction();

    public event ClickFunction  leftFunction, rightFunction;

	
	void Awake(){
		if(instance == null){
			instance = this;
		}
		
		// Starts hidden; with nothing recorded yet, the removals in Close change nothing.
		Close();
	}
	
	public void Init(string title,string message,string leftLabel,string rightLabel,ClickFunction leftClickEvent,ClickFunction rightClickEvent)
	{ 
		if(rightLabel == string.Empty){
			right.gameObject.GetComponent<dfButton>().IsVisible = false;
			left.gameObject.transform.localPosition = new Vector3(1.93f,-1.09f,0);
		}else{
			right.gameObject.GetComponent<dfButton>().IsVisible = true;
			left.gameObject.transform.localPosition = new Vector3(1.62f,-1.09f,0);
		}
		panel.IsVisible = true;
		mTitle.Text = title;
		mMessage.Text = message;
		mRightBtLabel.Text = rightLabel;
		mLeftBtLabel.Text = leftLabel;
		
		// Recorded so Close can remove exactly these handlers. Close must run between two Init
		// calls, because Init only adds to the click components.
		leftFunction = leftClickEvent;
		rightFunction = rightClickEvent;
		
		left.clickFunction += leftClickEvent;
		right.clickFunction += rightClickEvent;
	}
	
	public void Close()
	{
		panel.IsVisible = false;
		left.clickFunction -= leftFunction;
		right.clickFunction -= rightFunction;
	}
}
