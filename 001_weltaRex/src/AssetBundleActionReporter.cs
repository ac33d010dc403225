/*
 * Lets scene objects report named actions, such as animation done, skip, engagement and vision
 * impression, to the scene's LoadingControllerBase through its OnAction method.
 */
using UnityEngine;

namespace weltaRex
{
	public class AssetBundleActionReporter : MonoBehaviour 
    {
        internal const string ACTION_ANIMATION_DONE = "AnimationDone";
        internal const string ACTION_SKIP_BUTTON_CLICKED = "SkipBtnClicked";
        /// <summary>
        /// Prefix completed as Engagement_&lt;event&gt;_&lt;object&gt;, for example
        /// Engagement_click_Logo.
        /// </summary>
        internal const string ACTION_ENGAGEMENT = "Engagement_";
        /// <summary>
        /// Prefix completed as VisionImp_&lt;object&gt;_&lt;seconds&gt;, for example
        /// VisionImp_Logo_2.5.
        /// </summary>
        internal const string ACTION_VISION_IMPRESSION = "VisionImp_";
        
        public const string POINTER_ENTER_EVENT_NAME = "pointerEnter";
        public const string POINTER_EXIT_EVENT_NAME = "pointerExit";
        public const string CLICK_EVENT_NAME = "click";

        private LoadingControllerBase loadingController;

        /// <summary>
        /// Takes the first LoadingControllerBase found at Start. If none exists then, every report
        /// is dropped silently.
        /// </summary>
        void Start()
        {
            loadingController = FindObjectOfType<LoadingControllerBase>();
        }

        public void Report(string action)
        {
            if (loadingController != null)
            {
                loadingController.OnAction(action);
            }
        }

        public void ReportAnimationDone()
        {
            if (loadingController != null)
            {
                loadingController.OnAction(ACTION_ANIMATION_DONE);
            }
        }

        public void ReportEngagement(string eventName, string objectName)
        {
            if (loadingController != null)
            {
                loadingController.OnAction(ACTION_ENGAGEMENT + eventName + "_" + objectName);
            }
        }

        /// <summary>
        /// The watch time is appended with float.ToString, so its format follows the current
        /// culture.
        /// </summary>
        public void ReportVisionImpression(string objectName, float watchTime)
        {
            if (loadingController != null)
            {
                loadingController.OnAction(ACTION_VISION_IMPRESSION + objectName + "_" + watchTime);
            }
        }
    }
}
