/*
 * Sets a label's text and a Unity Slider value together; Max sets only the slider value.
 */
using UnityEngine;
using UnityEngine.UI;

public class xmLabelSlider : MonoBehaviour {
	
	public Text m_LabelValue;

	public Slider m_SliderValue;
	
	public void SetSliderAndValue(string value, float floatvalue){
		m_LabelValue.text = value;
		m_SliderValue.value = floatvalue;
	}

	public void Max(float floatValue)
	{
		m_SliderValue.value = floatValue;
	}
}
