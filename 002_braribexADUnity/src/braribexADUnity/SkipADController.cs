/*
 * Registers with the scene's loading controller at Start. It passes skip requests on only while
 * SetActive has enabled it, and has no input wiring of its own.
 */
using UnityEngine;
using weltaRex;

namespace braribexADUnity
{
	public class SkipADController : MonoBehaviour, ISkipADController 
	{	
		private LoadingControllerBase loadingController;
		private bool isActive = false;

		void Start () 
		{
			loadingController = FindObjectOfType<LoadingControllerBase>();
			loadingController.AddSkipADController(this);
		}

		public void SetActive( bool isActive)
		{
			this.isActive = isActive;
		}

		public void OnSkipAD()
		{	
			if(isActive)
			{
				loadingController.OnSkipAD();
			}
		}
	}
}
