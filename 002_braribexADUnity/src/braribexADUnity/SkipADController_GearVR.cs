/*
 * Turns a gaze-interactive item into a skip-ad button for the scene's loading controller. Start
 * finds the controller, registers with it and subscribes to the item's pointer events. Hover,
 * press, release and double click only update the button images. A single click also requests a
 * skip, which passes on only while SetActive has enabled it.
 */
using UnityEngine;

namespace braribexADUnity
{
	public class SkipADController_GearVR : MonoBehaviour, weltaRex.ISkipADController 
	{
		public weltaRex.ButtonImageUpdater imageUpdater;
		
		private weltaRex.LoadingControllerBase loadingController;
		private VRStandardAssets.Utils.VRInteractiveItem interactiveItem;
		private bool isActive = false;


		void Start () 
		{
			loadingController = FindObjectOfType<weltaRex.LoadingControllerBase>();
			loadingController.AddSkipADController(this);

			interactiveItem = GetComponent<VRStandardAssets.Utils.VRInteractiveItem>();
			interactiveItem.OnOver += InteractiveItem_OnOver;
			interactiveItem.OnOut += InteractiveItem_OnOut;
			interactiveItem.OnDown += InteractiveItem_OnDown;
			interactiveItem.OnClick += InteractiveItem_OnClick;
			interactiveItem.OnDoubleClick += InteractiveItem_OnDoubleClick;
		}

		public void OnSkipAD() 
		{	
			// Clicks are ignored unless SetActive(true) was the last call.
			if(isActive)
			{
				loadingController.OnSkipAD();
			}
		}

		public void SetActive(bool isActive)
		{
			this.isActive = isActive;
		}

		void InteractiveItem_OnOver()
		{
			if(imageUpdater != null)
			{
				imageUpdater.OnPointerEnter();
			}
		}
			
		void InteractiveItem_OnOut()
		{
			if(imageUpdater != null)
			{
				// Leaving also sends pointer-up, so a press that ends off the button does not stay
				// drawn as held.
				imageUpdater.OnPointerExit();
				imageUpdater.OnPointerUp();
			}
		}

		void InteractiveItem_OnDown()
		{
			if(imageUpdater != null)
			{
				imageUpdater.OnPointerDown();
			}
		}

		void InteractiveItem_OnClick()
		{
			if(imageUpdater != null)
			{
				imageUpdater.OnPointerUp();
			}

			// The image is released before the skip is requested, whether or not the skip goes
			// through.
			OnSkipAD();
		}

		void InteractiveItem_OnDoubleClick()
		{
			if(imageUpdater != null)
			{
				imageUpdater.OnPointerUp();
			}
		}
	}
}
