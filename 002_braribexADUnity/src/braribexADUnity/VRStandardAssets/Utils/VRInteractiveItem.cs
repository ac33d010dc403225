/*
 * Put on an object that the gaze or the controller ray can point at. Over and Out are called when
 * the pointer comes onto the object and leaves it; Click when the user presses and releases the
 * select button on it, which raises OnDown, OnUp and OnClick in that order, and also
 * OnDoubleClick when the previous click came less than DoubleClickTime seconds before. IsOver
 * tells whether the pointer is on the object now.
 */
using System;
using UnityEngine;

namespace braribexADUnity.VRStandardAssets.Utils
{
    public class VRInteractiveItem : MonoBehaviour
    {
        public event Action OnOver;             // Raised when the pointer comes onto the object.
        public event Action OnOut;              // Raised when the pointer leaves the object.
        public event Action OnClick;            // Raised when a press and release on the object ends.
        public event Action OnDoubleClick;      // Raised on the second of two quick clicks.
        public event Action OnUp;               // Raised when the select button is released on the object.
        public event Action OnDown;             // Raised when the select button is pressed on the object.

        public float DoubleClickTime = 0.3f;

        protected bool m_IsOver;
        private float m_LastClickTime = float.NegativeInfinity;

        public bool IsOver
        {
            get { return m_IsOver; }
        }

        public void Over()
        {
            m_IsOver = true;

            if (OnOver != null)
                OnOver();
        }

        public void Out()
        {
            m_IsOver = false;

            if (OnOut != null)
                OnOut();
        }

        public void Click()
        {
            if (OnDown != null)
                OnDown();

            if (OnUp != null)
                OnUp();

            if (OnClick != null)
                OnClick();

            float now = Time.realtimeSinceStartup;
            if (now - m_LastClickTime < DoubleClickTime)
            {
                m_LastClickTime = float.NegativeInfinity;

                if (OnDoubleClick != null)
                    OnDoubleClick();
            }
            else
            {
                m_LastClickTime = now;
            }
        }
    }
}
