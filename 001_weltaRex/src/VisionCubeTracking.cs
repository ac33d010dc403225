/*
 * Tracks whether this cube is in view through a VisionImpTracker created in Start with a 40° valid
 * angle. The tracker reports back through OnVisionValid, and GetValid returns the last value it
 * reported.
 */
using UnityEngine;

namespace weltaRex
{
    public class VisionCubeTracking : MonoBehaviour, IVisionImpTrackerUpdate
    {
        public void OnVisionValid(bool bValid)
        {
            bCurrentValid = bValid;
        }

		public void setMainCamera(Camera mainCamera) {
      // Depends on Start having created myVITracker first.
      myVITracker.setMainCamera(mainCamera);
    }

        // Use this for initialization
        void Start()
        {
            myVITracker = ScriptableObject.CreateInstance<VisionImpTracker>();

            if (myVITracker != null)
            {
                myVITracker.setVITrackerUpdater(this);

                // The tracked size is the x and y of the grandparent renderer's world-space
                // bounds.
                Renderer currentRenderer = transform.parent.parent.GetComponent<Renderer>();
                Vector2 trackingSize = new Vector2(currentRenderer.bounds.size.x, currentRenderer.bounds.size.y);

                myVITracker.transformChanged(transform, trackingSize);
                myVITracker.setValidDegree(validDegree);
            }
        }

        void FixedUpdate()
        {
            if (myVITracker != null)
            {
                // Physics-step updates are forwarded to the tracker.
                myVITracker.FixedUpdate();
            }
        }

		public bool GetValid() { return bCurrentValid; }

        float validDegree = 40.0f;

        VisionImpTracker myVITracker;
        bool bCurrentValid = false;
    }

}
