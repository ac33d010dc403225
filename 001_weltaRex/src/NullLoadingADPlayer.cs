/*
 * Do-nothing ad player used until a real one is chosen: each override ignores its call, and the
 * played time reads as 0.
 */
using UnityEngine;

namespace weltaRex
{
    class NullLoadingADPlayer : LoadingADPlayerBase
    {
        internal override void PlayAD(AD ad)
        {
        }

        internal override void OnAction(string action)
        {
        }

        internal override float GetADPlayedTime()
        {
            return 0f;
        }

        internal override void OnLoadingComplete()
        {
        }

        internal override void FireSkipTracker(float adPlayedTime)
        {
        }

        internal override void OnSkipAD()
        {
        }
    }
}
