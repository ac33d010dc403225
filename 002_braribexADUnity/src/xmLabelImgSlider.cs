/*
 * Finds the Title text, StarSlider star row and Icon image among its children on Awake.
 * SetSliderAndValue writes the text, fills the stars and loads the icon sprite from Resources;
 * SetSlider updates only the stars.
 */
using UnityEngine;
using UnityEngine.UI;

public class xmLabelImgSlider : MonoBehaviour {

	private const string LABLETITLE = "Title";
	private const string STARSLIDER = "StarSlider";
	private const string ICON = "Icon";

	public Text m_LabelValue;
	
	public xmItemsSlider m_SliderValue;

	public Image m_ItemIcon;

	void Awake()
	{
		// get components
		m_LabelValue = transform.GetChildComponent<Text>(LABLETITLE);
		m_SliderValue = transform.GetChildComponent<xmItemsSlider>(STARSLIDER);
		m_ItemIcon = transform.GetChildComponent<Image>(ICON);
	}

	public void SetSliderAndValue(string value, string icon, int num){
		m_LabelValue.text = value;
		// num is raw health, and the star row turns every 30 points into one full star.
		m_SliderValue.SetSlider(num);
		m_ItemIcon.sprite = (UnityEngine.Sprite)Resources.Load(icon, typeof (UnityEngine.Sprite));;
	}

	public void SetSlider(int num){
		m_SliderValue.SetSlider(num);
	}
	
}
