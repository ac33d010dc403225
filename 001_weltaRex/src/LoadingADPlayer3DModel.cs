/*
 * Loads a 3D model ad from an asset bundle, shows it in the scene, and fires the ad's trackers
 * while it is on screen. PlayAD starts an asynchronous bundle load. OnAssetBundleLoaded then takes
 * one of two paths: on failure it tells the loading controller to carry on without an ad; on
 * success it instantiates the model, plays the ad's animations on it, records showTime and starts
 * UpdateTrackers on the loading controller. OnAction turns action strings reported by the model
 * into engagement and focus tracker calls. showTime drives the played time, isSkipActive gates
 * skip clicks, and isADSkipped ends the polling.
 */
using System.Collections;
using UnityEngine;

namespace weltaRex
{
    /// <summary>
    /// Use for playing 3D model ad: loads the model's asset bundle, shows its first prefab with its
    /// Loading3DModelPlayer and tracks the actions the model reports through AssetBundleActionReporter
    /// </summary>
    class LoadingADPlayer3DModel : LoadingADPlayerBase
    {
        /// <summary>
        /// Sent to loadingController.OnAction both after a failed load and once the model is shown,
        /// so the next scene loads in either case.
        /// </summary>
        internal const string ACTION_LOAD_NEXT_SCENE = "Action_LoadNextScene";

        internal VideoScreenCanvas videoScreenCanvas;
        internal GameLoadingCanvas gameLoadingCanvas;
        internal VideoTexture videoTexture;
        internal VideoVisionTrackingBase videoVisionTracking;

        private AD targetAD;
        private ThreeDModelADTracker modelADTracker;
        private AssetBundle assetBundle;
        private GameObject modelObject;
        /// <summary>
        /// Time.time when the model appeared; -1 until then, which makes GetADPlayedTime return 0.
        /// </summary>
        private float showTime = -1;
        /// <summary>
        /// Set by UpdateTrackers once the skip delay has passed; until then, skip-button actions
        /// from the model are ignored.
        /// </summary>
        private bool isSkipActive = false;
        /// <summary>
        /// Set by OnSkipAD; the UpdateTrackers loop ends at its next check.
        /// </summary>
        private bool isADSkipped = false;

        /// <summary>
        /// A single wait object is reused by every poll of UpdateTrackers, giving 0.1 s of scaled
        /// time per step.
        /// </summary>
        private WaitForSeconds checkInterval = new WaitForSeconds(0.1f);

        internal override void PlayAD(AD ad)
        {
            targetAD = ad;
            modelADTracker = ad.Get3DModelADTracker();
            string modelURL = ad.Get3DModel().GetURL();
            ADLogger.Instance.I("[LoadingADPlayer3DModel] load 3D model " + modelURL);

            // Nothing is shown until OnAssetBundleLoaded receives the result.
            AssetBundleLoader loader = AssetBundleLoader.CreateInstance();
            loader.Callback = OnAssetBundleLoaded;
            loader.Load(modelURL, 0);
        }

        internal override void OnAction(string action)
        {
            // Any action that matches none of the four branches is ignored.
            if (action.Equals(AssetBundleActionReporter.ACTION_ANIMATION_DONE))
            {
                NotifyFinishedPlayingAD();
            }
            else if (action.Equals(AssetBundleActionReporter.ACTION_SKIP_BUTTON_CLICKED))
            {
                if (isSkipActive)
                {
                    loadingController.OnSkipAD();
                }
            }
            else if (action.StartsWith(AssetBundleActionReporter.ACTION_ENGAGEMENT))
            {
                // Engagement_<event>_<object>, or Engagement_<object> for a click
                string engagement = action.Substring(AssetBundleActionReporter.ACTION_ENGAGEMENT.Length);
                // The first underscore splits the event from the object, so an object name may
                // itself contain underscores. After the prefix is cut, "Tap_Door_L" gives event
                // "Tap" and object "Door_L". With no underscore, as in "Door", the event is
                // CLICK_EVENT_NAME and Substring(0) keeps "Door" as the object.
                int split = engagement.IndexOf('_');
                // Parameters are set only on trackers that exist, but the Fire call on targetAD
                // runs either way.
                ADTracker tracker = modelADTracker == null ? null : modelADTracker.GetEngagementTracker();
                SetParameter(tracker, ADTrackerParameterType.AD_TRACKER_PARAMETER_TYPE_EVENT_NAME, split < 0 ? AssetBundleActionReporter.CLICK_EVENT_NAME : engagement.Substring(0, split));
                SetParameter(tracker, ADTrackerParameterType.AD_TRACKER_PARAMETER_TYPE_OBJECT_NAME, engagement.Substring(split + 1));
                targetAD.Fire3DModelEngagementTracking();
            }
            else if (action.StartsWith(AssetBundleActionReporter.ACTION_VISION_IMPRESSION))
            {
                // VisionImp_<object>_<seconds>
                string impression = action.Substring(AssetBundleActionReporter.ACTION_VISION_IMPRESSION.Length);
                // The last underscore is the split here, because the seconds come last.
                // "Door_L_2.5" gives object "Door_L" and watch time "2.5". With no underscore, the
                // whole rest is the object and the watch time is empty.
                int split = impression.LastIndexOf('_');
                ADTracker tracker = modelADTracker == null ? null : modelADTracker.GetFocusTracker();
                SetParameter(tracker, ADTrackerParameterType.AD_TRACKER_PARAMETER_TYPE_OBJECT_NAME, split < 0 ? impression : impression.Substring(0, split));
                SetParameter(tracker, ADTrackerParameterType.AD_TRACKER_PARAMETER_TYPE_WATCH_TIME, split < 0 ? "" : impression.Substring(split + 1));
                targetAD.Fire3DModelFocusTracking();
            }
        }

        internal override float GetADPlayedTime()
        {
            // Seconds of game time since the model was shown; for example, shown at 12.0 with
            // Time.time now 15.5 gives 3.5.
            return showTime < 0 ? 0f : Time.time - showTime;
        }

        internal override void OnLoadingComplete()
        {
            // the start button shows on the game loading canvas, the model stays
        }

        internal override void FireSkipTracker(float adPlayedTime)
        {
            if (targetAD != null)
            {
                // The watch time is passed as the float's default string form, such as "3.5".
                SetParameter(modelADTracker == null ? null : modelADTracker.GetSkipTracker(), ADTrackerParameterType.AD_TRACKER_PARAMETER_TYPE_WATCH_TIME, adPlayedTime.ToString());
                targetAD.Fire3DModelSkipTracking();
            }
        }

        internal override void OnSkipAD()
        {
            isADSkipped = true;
            if (modelObject != null)
            {
                // The model is only hidden here; OnDestroy later destroys it and unloads the
                // bundle.
                modelObject.SetActive(false);
            }
        }

        internal override void OnDestroy()
        {
            if (modelObject != null)
            {
                Object.Destroy(modelObject);
            }
            if (assetBundle != null)
            {
                // Undoes the SetAssetBundle call made when the model was shown, before the bundle
                // itself is unloaded.
                AssetBundleAssetHelper.SetAssetBundle(null);
                // Unload(false) releases the bundle but not assets already loaded from it; the
                // model instance was destroyed just above.
                assetBundle.Unload(false);
                assetBundle = null;
            }
        }

        private void OnAssetBundleLoaded(bool isTimeout, string error, AssetBundle loadedAssetBundle)
        {
            // Without a controller, the result is dropped and nothing is shown.
            if (loadingController == null)
            {
                return;
            }

            GameObject[] models = loadedAssetBundle == null ? null : loadedAssetBundle.LoadAllAssets<GameObject>();
            // A timeout, any error text, or a bundle with no GameObject asset each count as
            // failure.
            if (isTimeout || !string.IsNullOrEmpty(error) || models == null || models.Length == 0)
            {
                ADLogger.Instance.E("[LoadingADPlayer3DModel] failed to load 3D model, timeout: " + isTimeout + ", error: " + error);
                ADController.Instance.SendBIError(BISDKError.ERROR_ASSET_ERROR, "" + error);
                // no ad to show, let the loading finish
                loadingController.OnAction(ACTION_LOAD_NEXT_SCENE);
                return;
            }

            assetBundle = loadedAssetBundle;
            AssetBundleAssetHelper.SetAssetBundle(assetBundle);
            // Only the first GameObject asset is instantiated.
            modelObject = Object.Instantiate(models[0]) as GameObject;

            Loading3DModelPlayer modelPlayer = modelObject.GetComponentInChildren<Loading3DModelPlayer>();
            if (modelPlayer != null)
            {
                AD3DModel model = targetAD.Get3DModel();
                // Builds one name per ad animation, in order; a null animation leaves an empty
                // name so the indices stay aligned.
                string[] animationNames = new string[model.GetAnimationCount()];
                for (int i = 0; i < animationNames.Length; i++)
                {
                    AD3DModelAnimation animation = model.GetAnimation(i);
                    animationNames[i] = animation == null ? "" : animation.GetName();
                }
                modelPlayer.Play(animationNames);
            }

            ADLogger.Instance.I("[LoadingADPlayer3DModel] 3D model shown: " + modelObject.name);
            // Set before the coroutine starts, so all of its thresholds count from this moment.
            showTime = Time.time;
            targetAD.Fire3DModelStartedTracking();
            NotifyPlayingAD();

            // the model is shown, load the next scene behind it
            loadingController.OnAction(ACTION_LOAD_NEXT_SCENE);
            // This class is not a MonoBehaviour, so its coroutine runs on the loading controller.
            loadingController.StartCoroutine(UpdateTrackers());
        }

        private IEnumerator UpdateTrackers()
        {
            // Both settings are in milliseconds; for example, 5000 becomes 5 s.
            float skipADTime = ADController.Instance.Get3DModelSkipMillisecond() / 1000.0f;
            float effectTime = ADController.Instance.Get3DModelEffectMillisecond() / 1000.0f;
            ThreeDModelADDurationTracker durationTracker = modelADTracker == null ? null : modelADTracker.GetDurationTracker();
            bool isCompleted = false;
            // A missing duration tracker counts as already fired, so the loop never waits on it
            // and never reads it while it is null.
            bool isDurationFired = durationTracker == null;

            // Polls until the ad is skipped, or until skip is active, completion has fired and
            // duration has fired; each of these happens at most once.
            while (!isADSkipped && !(isSkipActive && isCompleted && isDurationFired))
            {
                float playedTime = GetADPlayedTime();
                if (!isSkipActive && playedTime >= skipADTime)
                {
                    isSkipActive = true;
                    // Turns skip on through every registered skip controller at once.
                    loadingController.skipADControllers.ForEach((ISkipADController controller) => controller.SetActive(true));
                }
                if (!isCompleted && playedTime >= effectTime)
                {
                    isCompleted = true;
                    SetParameter(modelADTracker == null ? null : modelADTracker.GetCompletedTracker(), ADTrackerParameterType.AD_TRACKER_PARAMETER_TYPE_WATCH_TIME, playedTime.ToString());
                    targetAD.Fire3DModelCompletedTracking();
                }
                if (!isDurationFired && playedTime >= durationTracker.GetDuration())
                {
                    isDurationFired = true;
                    durationTracker.SetParameter(ADTrackerParameterType.AD_TRACKER_PARAMETER_TYPE_WATCH_TIME, playedTime.ToString());
                    targetAD.Fire3DModelDurationTracking();
                }
                yield return checkInterval;
            }
        }

        private static void SetParameter(ADTracker tracker, ADTrackerParameterType parameter, string value)
        {
            if (tracker != null)
            {
                tracker.SetParameter(parameter, value);
            }
        }
    }
}
