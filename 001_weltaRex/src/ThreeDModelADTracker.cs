/*
 * Hands out up to six tracker wrappers that it fetches lazily from one Java object. Each public
 * getter first runs its matching Prepare method. On its first call, that method asks the Java
 * object for the tracker, wraps it and caches it in a field, so later calls return the same
 * wrapper with no further Java call. The duration tracker is wrapped as
 * ThreeDModelADDurationTracker and the other five as ADTracker.
 */
using UnityEngine;

namespace weltaRex
{
    public class ThreeDModelADTracker
    {
        private AndroidJavaObject       javaObject;

        private ADTracker               startedTracker;
        private ADTracker               completedTracker;
        private ADTracker               skipTracker;
        private ThreeDModelADDurationTracker    durationTracker;
        private ADTracker               engagementTracker;
        private ADTracker               focusTracker;

        /// <summary>
        /// There is one flag per tracker, true until its Prepare method has run. The flag, not a
        /// null check on the field, decides whether Java is called, so a tracker that came back
        /// null stays cached as null.
        /// </summary>
        private bool                    toGetStartedTracker         = true; 
        private bool                    toGetCompletedTracker       = true; 
        private bool                    toGetSkipTracker            = true; 
        private bool                    toGetDurationTracker        = true; 
        private bool                    toGetEngagementTracker      = true; 
        private bool                    toGetFocusTracker           = true; 

        /// <summary>
        /// Returns null for a null Java object, so callers must check the result. The constructor
        /// is private, so this is the only way to build an instance.
        /// </summary>
        internal static ThreeDModelADTracker CreateInstance (AndroidJavaObject javaObject)
        {
            if (javaObject == null)
                return null;

            return new ThreeDModelADTracker (javaObject);
        }

        private ThreeDModelADTracker (AndroidJavaObject javaObject)
        {
            this.javaObject             = javaObject;
        }

        public ADTracker GetStartedTracker ()
        {
            PrepareStartedTracker();
            return startedTracker;
        }

        public ADTracker GetCompletedTracker ()
        {
            PrepareCompletedTracker();
            return completedTracker;
        }

        public ADTracker GetSkipTracker()
        {
            PrepareSkipTracker();
            return skipTracker;
        }

        /// <summary>
        /// The return type is ThreeDModelADDurationTracker rather than ADTracker, so callers can
        /// read GetDuration without a cast.
        /// </summary>
        public ThreeDModelADDurationTracker GetDurationTracker()
        {
            PrepareDurationTracker();

            return durationTracker;
        }

        public ADTracker GetEngagementTracker()
        {
            PrepareEngagementTracker();
            return engagementTracker;
        }

        public ADTracker GetFocusTracker()
        {
            PrepareFocusTracker();
            return focusTracker;
        }

        private void PrepareStartedTracker()
        {
            if (toGetStartedTracker)
            {
                toGetStartedTracker         = false;

                // The flag is cleared before this call. If the Java call throws, the flag stays
                // false, and later GetStartedTracker calls return the null field instead of trying
                // again.
                AndroidJavaObject jObj      = (AndroidJavaObject)javaObject.Call<AndroidJavaObject>("getStartedTracker");
                startedTracker              = ADTracker.CreateInstance(jObj);
            }
        }

        private void PrepareCompletedTracker()
        {
            if (toGetCompletedTracker)
            {
                toGetCompletedTracker       = false;

                AndroidJavaObject jObj      = (AndroidJavaObject)javaObject.Call<AndroidJavaObject>("getCompletedTracker");
                completedTracker            = ADTracker.CreateInstance(jObj);
            }
        }

        private void PrepareSkipTracker()
        {
            if (toGetSkipTracker)
            {
                toGetSkipTracker            = false;

                AndroidJavaObject jObj      = (AndroidJavaObject)javaObject.Call<AndroidJavaObject>("getSkipTracker");
                skipTracker                 = ADTracker.CreateInstance(jObj);
            }
        }

        private void PrepareDurationTracker()
        {
            if (toGetDurationTracker)
            {
                toGetDurationTracker                = false;

                AndroidJavaObject jObj              = (AndroidJavaObject)javaObject.Call<AndroidJavaObject>("getDurationTracker");
                // This uses the subclass factory, which returns null when Java returns null, so
                // GetDurationTracker can yield null.
                durationTracker                     = ThreeDModelADDurationTracker.CreateInstance(jObj);
            }
        }

        private void PrepareEngagementTracker()
        {
            if (toGetEngagementTracker)
            {
                toGetEngagementTracker              = false;

                AndroidJavaObject jObj              = (AndroidJavaObject)javaObject.Call<AndroidJavaObject>("getEngagementTracker");
                engagementTracker                   = ADTracker.CreateInstance(jObj);
            }
        }

        private void PrepareFocusTracker()
        {
            if (toGetFocusTracker)
            {
                toGetFocusTracker                   = false;

                AndroidJavaObject jObj              = (AndroidJavaObject)javaObject.Call<AndroidJavaObject>("getFocusTracker");
                focusTracker                        = ADTracker.CreateInstance(jObj);
            }
        }
    }
}
