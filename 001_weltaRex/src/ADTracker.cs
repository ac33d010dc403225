/*
 * Wraps an Android Java tracker object so code can set parameters on it. CreateInstance returns
 * null for a null Java object.
 */
using UnityEngine;

// such as AD tracker path

// 2017/03/31, foundation step 1, add AD tracker support

namespace weltaRex
{
    public class ADTracker
    {
        protected AndroidJavaObject javaObject;

        internal static ADTracker CreateInstance(AndroidJavaObject javaObject)
        {
            if (javaObject == null)
            {
                return null;
            }

            return new ADTracker(javaObject);
        }

        protected ADTracker(AndroidJavaObject javaObject)
        {
            this.javaObject = javaObject;
        }

        internal void SetParameter(ADTrackerParameterType parameter, string value)
        {
            // Passes the enum as its int value to the Java setParameter method.
            javaObject.Call("setParameter", (int)parameter, value);
        }
    }
}
