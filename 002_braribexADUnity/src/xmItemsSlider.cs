/*
 * Draws a health value as a row of stars, each a background image with a child fill image. Init
 * and ResetFull show only the first xmGameSettings.HealthStarNum stars and disable both images of
 * the rest. SetSlider spreads raw health over the stars at 30 points each, and only sets fill
 * amounts.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

[System.Serializable]
public class SliderItem{
	public GameObject m_obj;
	public Image m_image;
	public Image m_childImage;
}

public class xmItemsSlider : MonoBehaviour {
	[SerializeField]
	public List<SliderItem> m_SliderItems;

	public void Init(){
		for(int i=0; i < m_SliderItems.Count; i++){ 
			if(i + 1 <= xmGameSettings.HealthStarNum){
				if(m_SliderItems[i].m_childImage.fillAmount != 1f){
					m_SliderItems[i].m_childImage.fillAmount = 1f;
				}
			}else{
				m_SliderItems[i].m_image.enabled = false;
				m_SliderItems[i].m_childImage.enabled = false;
			}
		}
	}

	public void ResetFull(int healthNum){
		for(int i=0; i < m_SliderItems.Count; i++){ 
			if(i + 1 <= xmGameSettings.HealthStarNum){
				if(i + 1 <= healthNum){
					// Stars only change fill when the value differs. With HealthStarNum 5 and
					// healthNum 3, items 0 to 2 are full, items 3 and 4 are empty, and items 5
					// onward stay hidden.
					if(m_SliderItems[i].m_childImage.fillAmount != 1f){
						m_SliderItems[i].m_childImage.fillAmount = 1f;
					}
				}else{
					if(m_SliderItems[i].m_childImage.fillAmount != 0f){
						m_SliderItems[i].m_childImage.fillAmount = 0f;
					}
				}
			}else{
				m_SliderItems[i].m_image.enabled = false;
				m_SliderItems[i].m_childImage.enabled = false;
			}
		}
	}
	
	public void SetSlider(int healthNum)
	{
		// With healthNum 75, Arrayindex is 2 and the remainder is 0.5. Items 0 and 1 are full,
		// item 2 is half full and later items are empty. An exact multiple such as 60 leaves item
		// 2 at 0.
		int Arrayindex = Mathf.FloorToInt(healthNum / 30f);

		float LastItemfillAmountValue = ( healthNum / 30f ) - Arrayindex;
		for(int i=0; i < m_SliderItems.Count; i++){ 
			if(i + 1 <= Arrayindex){
				if(m_SliderItems[i].m_childImage.fillAmount != 1f){
					m_SliderItems[i].m_childImage.fillAmount = 1f;
				}
			}else if(i + 1 == Arrayindex + 1){
				m_SliderItems[i].m_childImage.fillAmount =  LastItemfillAmountValue;
			} else {
				m_SliderItems[i].m_childImage.fillAmount = 0f;
			}
		}
	}
}
