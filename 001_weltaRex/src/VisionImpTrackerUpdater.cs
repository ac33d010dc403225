/*
 * Counts a vision impression for an object. A VisionImpTracker, ticked from FixedUpdate while this
 * component is enabled, reports through OnVisionValid whether the object currently meets its angle
 * and ratio settings. Once the object stays valid for longer than the effect time, OnImpressed is
 * raised a single time. Until Setup runs, enabling has no effect because no tracker exists.
 */
using System;
using UnityEngine;

// 2017/03/30, foundation step 0 & 1

namespace weltaRex
{
    // used by ExpandADInAppUpdater
    class VisionImpTrackerUpdater : MonoBehaviour, IVisionImpTrackerUpdate {
        
	    bool isEnabled = false;
	    bool isImpressed = false;
	    bool isCurrentValid = false;

	    private VisionImpTracker visionImpTracker = null;

	    private float validVisionImpCriterion = 0.0f;
	    /// <summary>
	    /// Start of the current valid streak, in realtimeSinceStartup seconds; 0 means no streak is
	    /// running.
	    /// </summary>
	    private float validVisionImpTime = 0.0f;

	    [SerializeField] private Camera MainCamera = null;

	    internal event System.Action OnImpressed;

	    private void FixedUpdate() {

		    if (this.isEnabled && this.visionImpTracker != null) {

			    this.visionImpTracker.FixedUpdate();
		    }
	    }

	    internal void Setup(Transform gameObjectTransform, Vector2 gameObjectRect, int angle, float ratio, float effectTime)
	    {
		    // The tracker is created once and reused if Setup runs again.
		    if (this.visionImpTracker == null)
		    {
			    this.visionImpTracker = ScriptableObject.CreateInstance<VisionImpTracker>();
			    this.visionImpTracker.setVITrackerUpdater(this);
		    }

		    this.visionImpTracker.transformChanged(gameObjectTransform, gameObjectRect);
		    this.visionImpTracker.setValidDegree(angle);
		    this.visionImpTracker.setValidRatio(ratio);

		    this.validVisionImpCriterion = effectTime;
		    this.visionImpTracker.setMainCamera(this.MainCamera);
	    }

	    internal bool IsCurrentValid {
		    get { return isCurrentValid; }
	    }

	    internal void Enable() {
		    this.isEnabled = true;
	    }

	    internal void Disable() {
		    this.isEnabled = false;
	    }

	    public void OnVisionValid(bool bValid) { 
		    this.isCurrentValid = bValid;

		    if (this.isImpressed) {
			    return ;
		    }

		    if (bValid) {
			    // With an effect time of 1 s, a valid call at 10.0 starts the streak, and a valid
			    // call at 11.2 fires because 1.2 exceeds 1. Any invalid call resets the streak.
			    if (this.validVisionImpTime == 0.0f) {
				    this.validVisionImpTime = Time.realtimeSinceStartup;
			    }
			    else if (Time.realtimeSinceStartup - this.validVisionImpTime > this.validVisionImpCriterion) {
				    this.isImpressed = true;
				    FireImpressed();
			    }
		    }
		    else {
			    this.validVisionImpTime = 0.0f;
		    }
	    }

        private void FireImpressed()
        {
            if (this.OnImpressed != null)
            {
                this.OnImpressed();
            }
        }
    }
}
