/*
 * Finds the Title text and Icon image among its children on Awake. SetSliderAndValue then writes
 * the label and loads the icon sprite by Resources path; a path that is not found gives a null
 * sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class xmLabelImg : MonoBehaviour {

	private const string LABLETITLE = "Title";
	private const string ICON = "Icon";

	public Text m_LabelValue;
	
	public Image m_ItemIcon;

	void Awake()
	{
		// get components
		m_LabelValue = transform.GetChildComponent<Text>(LABLETITLE);
		m_ItemIcon = transform.GetChildComponent<Image>(ICON);
	}

	public void SetSliderAndValue(string value, string icon){
		m_LabelValue.text = value;
		m_ItemIcon.sprite = (UnityEngine.Sprite)Resources.Load(icon, typeof (UnityEngine.Sprite));
	}
	
}
