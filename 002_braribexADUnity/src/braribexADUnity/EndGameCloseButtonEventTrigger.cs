/*
 * Routes clicks on this object's interactive item to the end-game controller's back-button
 * handler. The controller is set in the inspector.
 */
using UnityEngine;
using weltaRex;

namespace braribexADUnity
{
	public class EndGameCloseButtonEventTrigger : MonoBehaviour 
	{
		public EndGameController endGameController;
		private VRStandardAssets.Utils.VRInteractiveItem interactiveItem;

		void Start () 
		{
			interactiveItem = GetComponent<VRStandardAssets.Utils.VRInteractiveItem>();
			interactiveItem.OnClick += InteractiveItem_OnClick;
		}

		void InteractiveItem_OnClick()
		{
			endGameController.OnClickBackButton();
		}
	}
}
