/*
 * Wraps a Java video ad tracker and exposes its started, completed, percentage and action trackers
 * as C# wrappers. Each group is fetched from the Java object only on first use: its Prepare method
 * clears a to-get flag, calls Java and caches the result, so later calls reuse it even when that
 * result was null or empty. The Find methods search the cached arrays, percentage trackers by
 * threshold from a given index and action trackers by name, ignoring case.
 */
using System;
using UnityEngine;

namespace weltaRex
{
    public class VideoADTracker
    {
        /// <summary>
        /// Each flag starts true and is cleared on the first fetch, so a Java call that yields
        /// nothing is not retried.
        /// </summary>
        private bool toGetStartedTracker = true;
        private bool toGetCompletedTracker = true;
        private bool toGetPercentageTracker = true;
        private bool toGetActionTracker = true;
        private AndroidJavaObject javaObject;
        private ADTracker startedTracker;
        private ADTracker completedTracker;
        private VideoADPercentageTracker[] percentageTrackers;
        private VideoADActionTracker[] actionTrackers;

        internal static VideoADTracker CreateInstance(AndroidJavaObject javaObject)
        {
            if (javaObject == null)
            {
                return null;
            }
            return new VideoADTracker(javaObject);
        }

        private VideoADTracker(AndroidJavaObject javaObject)
        {
            this.javaObject = javaObject;
        }

        public ADTracker GetStartedTracker()
        {
            PrepareStartedTracker();
            return startedTracker;
        }

        public ADTracker GetCompletedTracker()
        {
            PrepareCompletedTracker();
            return completedTracker;
        }

        /// <summary>
        /// Overload for callers that need only the index, not the tracker.
        /// </summary>
        public bool FindPercentageTracker(int percentage, int findBeginIndex, ref int index)
        {
            VideoADPercentageTracker percentageTracker = null;
            return FindPercentageTracker(percentage, findBeginIndex, ref index, ref percentageTracker);
        }

        public bool FindPercentageTracker(int percentage, int findBeginIndex, ref int index, ref VideoADPercentageTracker percentageTracker)
        {
            PreparePercentageTracker();

            if (percentageTrackers != null)
            {
                // Returns the first tracker from findBeginIndex on whose threshold is at or below
                // percentage, not the closest one; with thresholds 25, 50, 75 and percentage 60, a
                // start of 0 gives index 0, a start of 1 gives index 1, and a start of 2 gives
                // false.
                for (int i = findBeginIndex; i < percentageTrackers.Length; i++)
                {
                    if (percentage >= percentageTrackers[i].GetPercentage())
                    {
                        // The index and the tracker are set only on a match; on false the ref
                        // arguments keep what the caller passed in.
                        index = i;
                        percentageTracker = percentageTrackers[i];
                        return true;
                    }
                }
            }

            return false;
        }

        public bool FindActionTracker(string targetAction, ref int index, ref VideoADActionTracker actionTracker)
        {
            PrepareActionTracker();

            if (actionTrackers != null)
            {
                for (int i = 0; i < actionTrackers.Length; i++)
                {
                    // Matches ignoring case, so a target of CLICK finds a tracker reporting click;
                    // the first match wins.
                    if (string.Equals(actionTrackers[i].GetAction(), targetAction, StringComparison.OrdinalIgnoreCase))
                    {
                        index = i;
                        actionTracker = actionTrackers[i];
                        return true;
                    }
                }
            }

            return false;
        }

        private void PrepareStartedTracker()
        {
            if (toGetStartedTracker)
            {
                toGetStartedTracker = false;
                // The Java call happens once; whatever ADTracker.CreateInstance returns is cached.
                AndroidJavaObject javaStartedTracker = javaObject.Call<AndroidJavaObject>("getStartedTracker");
                startedTracker = ADTracker.CreateInstance(javaStartedTracker);
            }
        }

        private void PrepareCompletedTracker()
        {
            if (toGetCompletedTracker)
            {
                toGetCompletedTracker = false;
                AndroidJavaObject javaCompletedTracker = javaObject.Call<AndroidJavaObject>("getCompletedTracker");
                completedTracker = ADTracker.CreateInstance(javaCompletedTracker);
            }
        }

        private void PreparePercentageTracker()
        {
            if (toGetPercentageTracker)
            {
                toGetPercentageTracker = false;
                int count = javaObject.Call<Int32>("getPercentageTrackerCount");

                // A count of zero or less leaves the array null, which the Find methods treat as
                // no match.
                if (count > 0)
                {
                    percentageTrackers = new VideoADPercentageTracker[count];

                    for (int i = 0; i < count; i++)
                    {
                        AndroidJavaObject javaTracker = javaObject.Call<AndroidJavaObject>("getPercentageTracker", i);
                        percentageTrackers[i] = VideoADPercentageTracker.CreateInstance(javaTracker);
                    }
                }
            }
        }

        private void PrepareActionTracker()
        {
            if (toGetActionTracker)
            {
                toGetActionTracker = false;
                int count = javaObject.Call<Int32>("getActionTrackerCount");

                if (count > 0)
                {
                    actionTrackers = new VideoADActionTracker[count];

                    for (int i = 0; i < count; i++)
                    {
                        AndroidJavaObject javaTracker = javaObject.Call<AndroidJavaObject>("getActionTracker", i);
                        actionTrackers[i] = VideoADActionTracker.CreateInstance(javaTracker);
                    }
                }
            }
        }
    }
}
