/*
 * Base class for buttons that report actions through the scene's action reporter. Start looks up
 * the reporter and this object's interactive item. When an item exists, its click is wired up only
 * if the loaded VR device is "Oculus"; otherwise the object is disabled. Subclasses override the
 * click hooks and call Click_Internal, which reports the given string, or does nothing if no
 * reporter was found.
 */
using UnityEngine;

namespace braribexADUnity
{
	public class AssetbundleBehaviorBase : MonoBehaviour 
	{
		private weltaRex.AssetBundleActionReporter actionReporter;
		private VRStandardAssets.Utils.VRInteractiveItem interactiveItem;

		void Start () 
		{
			Debug.Log("[AssetbundleBehaviorBase] start() on " + transform.name);

			actionReporter = FindObjectOfType<weltaRex.AssetBundleActionReporter>();
			if(actionReporter != null)
			{
				Debug.Log("[AssetbundleBehaviorBase] Get actionReporter = " + actionReporter.transform.name);
			}

			interactiveItem = GetComponent<VRStandardAssets.Utils.VRInteractiveItem>();

			Debug.Log("[AssetbundleBehaviorBase] VR devices is " + UnityEngine.VR.VRSettings.loadedDeviceName);

			if(interactiveItem != null)
			{
				Debug.Log("[AssetbundleBehaviorBase] Get VRInteractiveItem");

				if(UnityEngine.VR.VRSettings.loadedDeviceName.Equals("Oculus"))
				{
					Debug.Log("[AssetbundleBehaviorBase] Running on GearVR");

					interactiveItem.OnClick += InteractiveItem_OnClick;
				}
				else
				{
					Debug.Log("[AssetbundleBehaviorBase] Disable for Non-GearVR mode");

					// This happens only when an interactive item is attached. Objects without one
					// stay active on any device.
					gameObject.SetActive(false);
				}
			}
		}

		internal void Click_Internal(string ActionParameter)
		{
			Debug.Log("[AssetbundleBehaviorBase] Click_Internal");

			if(actionReporter != null)
			{	
				actionReporter.Report(ActionParameter);
				Debug.Log("[AssetbundleBehaviorBase] OnAction Message Boradcast");
			}
		}

		public virtual void BtnOnClick()
		{
			Debug.Log("[AssetbundleBehaviorBase] BtnOnClick");
		}

		public virtual void InteractiveItem_OnClick()
		{
			Debug.Log("[AssetbundleBehaviorBase] InteractiveItem_OnClick()");
		}
	}
}
