/*
 * Start-game button for gaze input. Start registers with the scene's loading controller and routes
 * the interactive item's click to OnStartGame. OnStartGame forwards to the controller only while
 * SetActive(true) was the last value set.
 */
using UnityEngine;
using braribexADUnity;

namespace braribexADUnity
{
	public class StartGameController_GearVR : MonoBehaviour, weltaRex.IStartGameController
	{	
		private weltaRex.LoadingControllerBase loadingController;
		private VRStandardAssets.Utils.VRInteractiveItem interactiveItem;

		private bool isActive = false;

		void Start()
		{
			loadingController = FindObjectOfType<weltaRex.LoadingControllerBase>();
			loadingController.AddStartGameController(this);

			interactiveItem = GetComponent<VRStandardAssets.Utils.VRInteractiveItem>();
			interactiveItem.OnClick += InteractiveItem_OnClick;
		}

		public void OnStartGame()
		{	
			if(isActive)
			{
				loadingController.OnStartGame();
			}
		}

		public void SetActive(bool isActive)
		{
			this.isActive = isActive;
		}

		void InteractiveItem_OnClick()
		{
			OnStartGame();
		}
	}
}
