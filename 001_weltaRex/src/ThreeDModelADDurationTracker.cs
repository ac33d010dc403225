/*
 * Wraps a Java tracker object as an ADTracker with one extra query, a float read from its
 * getDuration method; CreateInstance turns a null Java object into a null wrapper.
 */
using UnityEngine;

namespace weltaRex
{
    public class ThreeDModelADDurationTracker : ADTracker
    {
        internal static ThreeDModelADDurationTracker CreateInstance(AndroidJavaObject javaObject)
        {
            if (javaObject == null)
                return null;

            return new ThreeDModelADDurationTracker(javaObject);
        }

        private ThreeDModelADDurationTracker(AndroidJavaObject javaObject)
            : base(javaObject)
        {}

        public float GetDuration()
        {
            return javaObject.Call<float>("getDuration");
        }
    }
}
