/*
 * Recenters headset tracking every time Unity reports a pause or a resume, because pauseStatus is
 * never checked.
 */
using UnityEngine;
using UnityEngine.VR;

namespace braribexADUnity.VRStandardAssets.Utils
{
    // Recenters the tracking whenever the application is paused or resumed.
    public class VRTrackingReset : MonoBehaviour
    {
        private void OnApplicationPause(bool pauseStatus)
        {
            InputTracking.Recenter();
        }
    }
}
