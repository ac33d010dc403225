/*
 * Raises GazeOn and GazeOff when the forward ray of the head-mounted display enters or leaves this
 * UI rectangle. Start records the rectangle's world corners once as a plane, one corner and two
 * edge vectors. Enable starts a coroutine that every 0.1 s casts the HMD ray onto that plane and
 * tests the hit point with isInside. isInGaze makes each event fire only when the state changes,
 * and Disable stops the coroutine.
 */
using System;
using System.Collections;
using UnityEngine;

namespace weltaRex
{
    public class UIGazeTracker : MonoBehaviour
    {
        /// <summary>
        /// Must be set before Enable; its position and forward direction form the gaze ray.
        /// </summary>
        public Transform hmdTransform;

        Coroutine trackGazeCoroutine;

        Plane plane;
        Vector3 pointA;
        Vector3 vectorA2B;
        Vector3 vectorA2D;
        float sqrMagnitudeA2B;
        float sqrMagnitudeA2D;

        bool isInGaze;

        public event EventHandler GazeOn;
        public event EventHandler GazeOff;

        public void Enable()
        {
            trackGazeCoroutine = StartCoroutine(TrackGaze());
        }

        public void Disable()
        {
            if (trackGazeCoroutine != null)
            {
                StopCoroutine(trackGazeCoroutine);
                trackGazeCoroutine = null;
            }
        }

        //---------------------------------------------------------------------
        // MonoBehaviour
        //---------------------------------------------------------------------

        void Start()
        {
            RectTransform rectTransform = GetComponent<RectTransform>();

            Vector3[] corners = new Vector3[4];
            // Unity returns corners as bottom-left, top-left, top-right, bottom-right, so A is
            // bottom-left, A2B runs up the left edge and A2D runs along the bottom edge.
            rectTransform.GetWorldCorners(corners);
            plane = new Plane(corners[0], corners[1], corners[2]);
            pointA = corners[0];
            vectorA2B = corners[1] - corners[0];
            vectorA2D = corners[3] - corners[0];
            // Squared edge lengths are the upper bounds for the projections in isInside; the
            // rectangle is fixed as it stood at Start.
            sqrMagnitudeA2B = vectorA2B.sqrMagnitude;
            sqrMagnitudeA2D = vectorA2D.sqrMagnitude;
        }

        IEnumerator TrackGaze()
        {
            YieldInstruction checkInterval = new WaitForSeconds(0.1f);
            while (true)
            {
                Ray ray = new Ray(hmdTransform.position, hmdTransform.forward);
                float distance;
                // Raycast returns false when the ray is parallel to the plane or points away from
                // it, and that counts as looking away.
                if (plane.Raycast(ray, out distance))
                {
                    Vector3 pointM = hmdTransform.position + hmdTransform.forward * distance;
                    if (isInside(pointM))
                    {
                        if (!isInGaze)
                        {
                            isInGaze = true;
                            OnGazeOn(EventArgs.Empty);
                        }
                    }
                    else
                    {
                        if (isInGaze)
                        {
                            isInGaze = false;
                            OnGazeOff(EventArgs.Empty);
                        }
                    }
                }
                else if (isInGaze)
                {
                    isInGaze = false;
                    OnGazeOff(EventArgs.Empty);
                }
                yield return checkInterval;
            }
        }

        bool isInside(Vector3 pointM)
        {
            // M is inside when its offset from A projects strictly between 0 and the squared edge
            // length on both edges, which works because a rectangle's edges are perpendicular.
            // Example: if A2B has length 2 (squared 4), a point 1 unit up that edge gives a dot
            // product of 2, which is inside; a point on the border gives 0 or 4, which counts as
            // outside.
            Vector3 vectorA2M = pointM - pointA;

            float dotProduct = Vector3.Dot(vectorA2M, vectorA2B);
            if (dotProduct <= 0f || sqrMagnitudeA2B <= dotProduct)
            {
                return false;
            }

            dotProduct = Vector3.Dot(vectorA2M, vectorA2D);
            if (dotProduct <= 0f || sqrMagnitudeA2D <= dotProduct)
            {
                return false;
            }

            return true;
        }

        void OnGazeOn(EventArgs e)
        {
            // Copied to a local so the null check and the call use the same delegate.
            EventHandler handler = GazeOn;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        void OnGazeOff(EventArgs e)
        {
            EventHandler handler = GazeOff;
            if (handler != null)
            {
                handler(this, e);
            }
        }
    }
}
