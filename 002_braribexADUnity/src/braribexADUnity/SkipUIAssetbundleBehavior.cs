/*
 * Reports "SkipBtnClicked" through the base class's action reporter for both button clicks and
 * gaze clicks. Gaze clicks are wired only on an Oculus device.
 */
using UnityEngine;

namespace braribexADUnity
{
	public class SkipUIAssetbundleBehavior : AssetbundleBehaviorBase
	{
		public override void BtnOnClick()
		{
			Debug.Log("[SkipUIAssetbundleBehavior] BtnOnClick");

			Click_Internal("SkipBtnClicked");
		}

		public override void InteractiveItem_OnClick()
		{
			Debug.Log("[SkipUIAssetbundleBehavior] InteractiveItem_OnClick()");
			Click_Internal("SkipBtnClicked");
		}
	}
}
