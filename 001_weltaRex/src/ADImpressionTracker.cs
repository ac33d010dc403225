/*
 * Wraps the Java-side pair of impression trackers, one for when an impression starts and one for
 * when it completes.
 */
using UnityEngine;

namespace weltaRex
{
    public class ADImpressionTracker
    {
        AndroidJavaObject javaObject;
        internal static ADImpressionTracker CreateInstance(AndroidJavaObject javaObject)
        {
            if (javaObject == null)
            {
                return null;
            }
            return new ADImpressionTracker(javaObject);
        }
        
        private ADImpressionTracker(AndroidJavaObject javaObject)
        {
            this.javaObject = javaObject;
        }

        /// <summary>
        /// Both tracker getters return null when the Java call throws or returns nothing, so
        /// callers must check for null before firing.
        /// </summary>
        public ADTracker GetStartedTracker()
        {
            try
            {
                return ADTracker.CreateInstance(javaObject.Call<AndroidJavaObject>("getStartedTracker"));
            }
            catch (System.Exception)
            {
                return null;
            }
        }

        public ADTracker GetCompletedTracker()
        {
            try
            {
                return ADTracker.CreateInstance(javaObject.Call<AndroidJavaObject>("getCompletedTracker"));
            }
            catch (System.Exception)
            {
                return null;
            }        
        }
    }
}
