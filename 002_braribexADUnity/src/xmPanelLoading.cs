/*
 * Loading page that, once shown with a scene load's AsyncOperation, copies its progress into a
 * slider on every fixed step.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class xmPanelLoading : xmMenuPanelBase {

   [HideInInspector]
    public Slider m_Slider;

   private const string LOADINGSLIDENAME = "LoadingSlider";

   public override void InitUIItemsRef()
   {
       // The slider is found by child name, so the child must be named LoadingSlider.
       m_Slider = transform.GetChildComponent<Slider>(LOADINGSLIDENAME);
   }

   public void SetSlider(AsyncOperation ao)
   { 
       m_Slider.value = ao.progress;
   }

   

   public override void ShowPanel(AsyncOperation ao)
   {
       base.ShowPanel();
       StartCoroutine(UpdateLoadprocess(ao));
   }

   IEnumerator UpdateLoadprocess(AsyncOperation ao)
   {
       // The loop has no exit. It runs until the coroutine stops, for example when this object is
       // deactivated or destroyed.
       while (true)
       {
           SetSlider(ao);
           yield return new WaitForFixedUpdate();
       }
   }
	

}
