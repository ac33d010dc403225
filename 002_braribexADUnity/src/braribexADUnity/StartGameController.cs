/*
 * Registers with the scene's loading controller at Start. While SetActive has enabled it,
 * OnStartGame forwards start-game requests to that controller; otherwise the request does nothing.
 */
using UnityEngine;
using weltaRex;

namespace braribexADUnity
{
	public class StartGameController : MonoBehaviour, weltaRex.IStartGameController
	{
		private weltaRex.LoadingControllerBase loadingController;
		private bool isActive = false;

		void Start()
		{
			loadingController = FindObjectOfType<LoadingControllerBase>();
			loadingController.AddStartGameController(this);
		}

		public void SetActive(bool isActive)
		{
			this.isActive = isActive;
		}

		public void OnStartGame()
		{	
			if(isActive)
			{
				loadingController.OnStartGame();
			}
		}
	}
}
