/*
 * Waits one frame after Start, then reads the OS, device model and unique device identifier from
 * SystemInfo and reports them to ADController with the appVersion set in the inspector.
 */
using System.Collections;
using UnityEngine;

namespace weltaRex
{
    class UserDataCollector : MonoBehaviour
    {
        public string appVersion;

        void Start()
        {
            StartCoroutine(Collect());
        }

        IEnumerator Collect()
        {
            yield return null; // wait for one frame
            string operatingSystem = SystemInfo.operatingSystem;
            string deviceModel = SystemInfo.deviceModel;
            string deviceSerialNumber = SystemInfo.deviceUniqueIdentifier;
            string graphicsDeviceName = operatingSystem;
            ADController.Instance.ReportUserData(operatingSystem, appVersion, deviceModel, deviceSerialNumber, graphicsDeviceName);
        }
    }
}
