/*
 * Adds up how long enough of the child VisionCubeTracking cubes are valid at the same time. Start
 * collects the cubes and sets the required count to 80% of them. Enabling gives each cube the
 * camera and starts EffectChecker, which checks the cubes every 0.8 s. Each check that meets the
 * count adds the measured interval to a running total, which callers read and reset.
 */
using System.Collections;
using UnityEngine;

namespace weltaRex
{
    public class VideoVisionTrackingBase : MonoBehaviour
    {
        [SerializeField]
        Camera MainCamera;
          
        VisionCubeTracking[] visionTrackingCubs;
  
        int effectObjectCount;
        float effectVisionTime_Total;

        // Use this for initialization
        void Start()
        {
            ADLogger.Instance.I("[VideoVisionTrackingBase] onStart");
            //get vision cube trackings from child
            visionTrackingCubs = gameObject.GetComponentsInChildren<VisionCubeTracking>();

            if (visionTrackingCubs != null && visionTrackingCubs.Length > 0)
            {
                // The count is truncated: 5 cubes need 4, and 1 cube gives 0.
                effectObjectCount = (int)(visionTrackingCubs.Length * effectRatio);
            }
        }

        private void OnVisionEffect(bool bEffect, float elapsedTime)
        {
            if (bEffect)
            {
                // Time is added only for intervals in which the condition held.
                effectVisionTime_Total += elapsedTime;
            }
        }

        public void EnableVideoVisionTracking(bool SetEnabled)
        {
            if (bEnabled != SetEnabled)
            {
                ADLogger.Instance.I("[VideoVisionTrackingBase] EnableVideoVisionTracking " + SetEnabled);
                bEnabled = SetEnabled;

                if (bEnabled)
                {
                    // Relies on Start having filled visionTrackingCubs.
                    foreach (VisionCubeTracking visionTracking in visionTrackingCubs)
                    {
                        visionTracking.setMainCamera(MainCamera);
                    }

                    effectCheckerCoroutine = StartCoroutine(EffectChecker());
                }
                else
                {
                    StopCoroutine(effectCheckerCoroutine);
                    effectCheckerCoroutine = null;
                }
            }
        }

        public float GetEffectTotalTime()
        {
            return effectVisionTime_Total;
        }

        public void ResetEffectTotalTime()
        {
            effectVisionTime_Total = 0.0f;
        }

        IEnumerator EffectChecker()
        {
            // Ends at once when there are no cubes to check.
            if (visionTrackingCubs == null || visionTrackingCubs.Length == 0)
            {
                yield break;
            }

            float timestamp = 0.0f;
            int effectCount = 0;
            bool isEffectConditionMatch = false;
            // Disabling ends the loop after the current wait even without StopCoroutine.
            while (bEnabled)
            {
                // The interval is measured around the wait, so each addition is roughly 0.8 s,
                // stretched by frame timing.
                timestamp = Time.time;

                yield return checkInterval;

                effectCount = 0;
                isEffectConditionMatch = false;
                foreach (VisionCubeTracking visionTracking in visionTrackingCubs)
                {
                    if (visionTracking.GetValid())
                    {
                        ++effectCount;

                        // The comparison happens only after a valid cube is counted, so even a
                        // threshold of 0 needs one valid cube.
                        if (effectCount >= effectObjectCount)
                        {
                            isEffectConditionMatch = true;
                            break;
                        }
                    }
                }

                OnVisionEffect(isEffectConditionMatch, Time.time - timestamp);
            }
        }

        float effectRatio = 0.8f;
        const float checkTimeInterval = 0.8f;

        WaitForSeconds checkInterval = new WaitForSeconds(checkTimeInterval);

        bool bEnabled = false;
        Coroutine effectCheckerCoroutine;
    }
}
