/*
 * Keeps per-gesture training statistics in dictionaries keyed by gesture id. Three counters are
 * each raised by their own Inc method, and Total sums them into one grand figure. The progress map
 * and the use flags are only stored here and are never read by these methods.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

namespace Tellemex.TalvaNex
{
    [System.Serializable]
    class TrainData
    {
        public Dictionary<int, float> trainProgress = new Dictionary<int, float>();
        public Dictionary<int, bool> useUserGesture = new Dictionary<int, bool>();
        /// <summary>
        /// Keyed by a string name rather than an int id, unlike the other maps.
        /// </summary>
        public Dictionary<string, bool> usePredefinedUserGesture = new Dictionary<string, bool>();

        public Dictionary<int, long> userGestureCount = new Dictionary<int, long>();
        public Dictionary<int, long> commonGestureCount = new Dictionary<int, long>();
        public Dictionary<int, long> failedGestureCount = new Dictionary<int, long>();

        /// <summary>
        /// Returns the new count. An unseen id starts at 1, so the first call returns 1 and the
        /// third returns 3.
        /// </summary>
        public long IncUserGestureCount(int target)
        {
            long retVal;

            if (userGestureCount.ContainsKey(target))
            {
                retVal = userGestureCount[target] + 1;
                userGestureCount[target] = retVal;
            }
            else
            {
                retVal = userGestureCount[target] = 1;
            }

            return retVal;
        }

        /// <summary>
        /// Same pattern as IncUserGestureCount, applied to the common counter.
        /// </summary>
        public long IncCommonGestureCount(int target)
        {
            long retVal;

            if (commonGestureCount.ContainsKey(target))
            {
                retVal = commonGestureCount[target] + 1;
                commonGestureCount[target] = retVal;
            }
            else
            {
                retVal = commonGestureCount[target] = 1;
            }

            return retVal;
        }

        public long IncFailedGestureCount(int target)
        {
            long retVal;

            if (failedGestureCount.ContainsKey(target))
            {
                retVal = failedGestureCount[target] + 1;
                failedGestureCount[target] = retVal;
            }
            else
            {
                retVal = failedGestureCount[target] = 1;
            }

            return retVal;
        }

        /// <summary>
        /// Adds every value in all three counters and returns 0 when they are all empty. Example:
        /// user {1:2}, common {1:1} and failed {} give 3.
        /// </summary>
        public long Total()
        {
            long retVal = userGestureCount.Sum(x => x.Value) + commonGestureCount.Sum(x => x.Value) + failedGestureCount.Sum(x => x.Value);
            return retVal;
        }
    }
}
