/*
 * Base for throttled number labels. Subclasses call DoUpdate each frame, and it runs their
 * UpdateData override at most once per 0.2 seconds of game time. text must be assigned before
 * Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class xmLabelBase : MonoBehaviour {

	public Text text;

	private float currentTime;

	// Interval
	private float Interval = 0.2f;
	
	void Awake()
	{
		text.text = "0";
	}
	
	void Start()
	{
		currentTime = Time.time;
	}

	public void DoUpdate()
	{
		if(Time.time  > currentTime + Interval)
		{
			UpdateData();
			currentTime = Time.time;
		}
	}

	public virtual void UpdateData(){}

}
