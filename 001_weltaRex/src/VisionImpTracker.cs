/*
 * Decides on each FixedUpdate call whether a tracked object counts as seen, and reports the answer
 * to the registered IVisionImpTrackerUpdate. transformChanged supplies the object's transform and
 * size, and setMainCamera or setVITrackerUpdater supplies the camera. Both the angle check and the
 * size-to-distance check must pass. Nothing is reported until an updater is set and a camera is
 * known.
 */
using UnityEngine;

namespace weltaRex
{
    public class VisionImpTracker : ScriptableObject
    {
        /// <summary>
        /// Defaults: seen within 60 degrees of the camera's forward direction, with each side more
        /// than a tenth of the distance.
        /// </summary>
        private float visionValidDegree = 60;
        private double visionValidRatio = 0.1f;
        private Transform GOTransform;
        private Vector2 GORect;
        private IVisionImpTrackerUpdate visionUpdater;
        private Camera mMainCamera;

        public void setValidDegree(float degree)
        {
            visionValidDegree = degree;
        }

        public void setMainCamera(Camera mainCamera)
        {
            ADLogger.Instance.I("setMainCamera");
            if (mainCamera != null)
            {
                ADLogger.Instance.I("setMainCamera get not null camera");
                mMainCamera = mainCamera;
            }
        }

        public void setValidRatio(double ratio)
        {
            visionValidRatio = ratio;
        }

        public void setVITrackerUpdater(IVisionImpTrackerUpdate updater)
        {
            visionUpdater = updater;
            // Camera.main is used only when no camera was set earlier.
            if (mMainCamera == null)
            {
                mMainCamera = Camera.main;
            }
        }

        public void transformChanged(Transform gameObjectTransform, Vector2 gameObjectRect)
        {
            GOTransform = gameObjectTransform;
            GORect = gameObjectRect;
        }

        private bool isValidRatio()
        {
            if (GOTransform == null)
            {
                ADLogger.Instance.I("GOTransform is null");
                return false;
            }
            Transform transform = getMainCameraTransform();
            if (transform == null)
            {
                return false;
            }

            float distance = Vector3.Distance(transform.position, GOTransform.position);

            // Both sides must be large enough for the distance; a 2 by 1 object 5 units away gives
            // 0.4 and 0.2, over 0.1, but at 20 units gives 0.1 and 0.05 and fails, since the test
            // is strictly greater.
            if ((GORect.x / distance > visionValidRatio) &&
                (GORect.y / distance > visionValidRatio))
            {
                return true;
            }

            return false;
        }

        private Transform getMainCameraTransform()
        {
            if (mMainCamera != null)
            {
                return mMainCamera.transform;
            }

            return null;
        }

        public void FixedUpdate()
        {

            if (visionUpdater == null)
            {
                return;
            }

            Transform transform = getMainCameraTransform();
            if (transform == null)
            {
                return;
            }

            Vector3 targetDir = GOTransform.position - transform.position;
            float angle = Vector3.Angle(targetDir, transform.forward);
            bool valid = false;

            if (angle < visionValidDegree && isValidRatio())
            {
                valid = true;
            }
            visionUpdater.OnVisionValid(valid);
        }
    }
}
