/*
 * Wraps a Java action tracker object; CreateInstance returns null for a null object, and GetAction
 * asks the inherited Java object for its action string on every call, with no caching.
 */
using System;
using UnityEngine;

namespace weltaRex
{
    public class VideoADActionTracker : ADTracker
    {
        internal static VideoADActionTracker CreateInstance(AndroidJavaObject javaObject)
        {
            if (javaObject == null)
            {
                return null;
            }
            return new VideoADActionTracker(javaObject);
        }

        private VideoADActionTracker(AndroidJavaObject javaObject)
            : base(javaObject)
        {
        }

        public string GetAction()
        {
            return javaObject.Call<String>("getAction");
        }
    }
}
