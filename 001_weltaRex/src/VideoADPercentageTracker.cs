/*
 * Wraps a Java percentage tracker object; CreateInstance returns null for a null object, and
 * GetPercentage asks the inherited Java object for its integer threshold on every call, with no
 * caching.
 */
using System;
using UnityEngine;

namespace weltaRex
{
    public class VideoADPercentageTracker : ADTracker
    {
        internal static VideoADPercentageTracker CreateInstance(AndroidJavaObject javaObject)
        {
            if (javaObject == null)
            {
                return null;
            }
            return new VideoADPercentageTracker(javaObject);
        }

        private VideoADPercentageTracker(AndroidJavaObject javaObject)
            : base(javaObject)
        {
        }

        public int GetPercentage()
        {
            return javaObject.Call<Int32>("getPercentage");
        }
    }
}
