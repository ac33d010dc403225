/*
 * Wraps a Java tracker as an ADTracker with four extra getters: start time, end time, a repeat
 * flag and an interval. Each getter makes a fresh Java call every time it is used. CreateInstance
 * returns null for a null Java object.
 */
using UnityEngine;

namespace weltaRex
{
    public class VideoADDurationTracker : ADTracker
    {
        internal static VideoADDurationTracker CreateInstance(AndroidJavaObject javaObject)
        {
            if (javaObject == null)
                return null;

            return new VideoADDurationTracker(javaObject);
        }

        private VideoADDurationTracker(AndroidJavaObject javaObject)
            : base(javaObject)
        {}

        public float GetStartTime()
        {
            return javaObject.Call<float>("getStartTime");
        }

        public float GetEndTime()
        {
            return javaObject.Call<float>("getEndTime");
        }

        public bool IsRepeated()
        {
            return javaObject.Call<bool>("isRepeated");
        }

        public float GetInterval()
        {
            return javaObject.Call<float>("getInterval");
        }
    }
}
