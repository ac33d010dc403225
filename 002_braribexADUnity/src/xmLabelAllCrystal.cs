/*
 * Shows the global crystal total in the attached Text. It refreshes only when m_time, which grows
 * 0.1 per frame whatever the frame's duration, passes the last refresh point plus Interval.
 */
using UnityEngine;
using UnityEngine.UI;

public class xmLabelAllCrystal : MonoBehaviour {

	public Text label;

	private float currentTime;

	private float m_time;

	// Interval
	public float Interval = 0.5f;
	
	void Awake()
	{
		label = this.GetComponent<Text>();
	}

	void Start()
	{
		currentTime = m_time;
	}

	void Update () {
		if (m_time  > currentTime + Interval) {
			label.text = xmGameSettings.m_allCrystalNum.ToString();
			currentTime = m_time;
		}
		m_time = m_time + 0.1f;
	}
}
