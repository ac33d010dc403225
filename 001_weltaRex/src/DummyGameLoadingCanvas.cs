/*
 * A GameLoadingCanvas whose alpha and loading-status overrides do nothing, so the loading flow
 * runs with no visual change.
 */
using UnityEngine;

namespace weltaRex
{
    public class DummyGameLoadingCanvas : GameLoadingCanvas
    {
        void Start()
        {
        }

        public override void SetAlpha(float alpha)
        {
        }

        public override void StartUpdateLoadingStatus()
        {
        }

        public override void StopUpdateLoadingStatus()
        {
        }
    }
}
