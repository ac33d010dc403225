/*
 * Reports "Engagement_" plus the object name with "_Gear" removed, e.g. Btn_Gear gives
 * Engagement_Btn, for both button clicks and gaze clicks.
 */
using UnityEngine;
using weltaRex;

namespace braribexADUnity
{
	public class EngagementHandler : AssetbundleBehaviorBase
	{
		public override void BtnOnClick()
		{
			Debug.Log("[EngagementHandler] EngagementClick()");

			Click_Internal("Engagement_" + transform.name.Replace("_Gear", string.Empty));
		}

		public override void InteractiveItem_OnClick()
		{
			BtnOnClick();
		}
	}
}
