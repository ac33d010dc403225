/*
 * Runs the store licence check as a chain of callbacks. Start begins initialisation, and each
 * handler starts the next step when its result is 0. A nonzero result or a licence failure calls
 * Application.Quit. A successful licence check sets the static isAllow flag.
 */
using UnityEngine;


public class csDRM : MonoBehaviour {

	/// <summary>
	/// Only a successful licence check sets this to true. Nothing here resets it, so it stays false
	/// until that callback runs.
	/// </summary>
	public static bool isAllow ;
	static string TELLEMEX_ID = "YOUR_TELLEMEX_APP_ID";
    static string TELLEMEX_KEY = "YOUR_TELLEMEX_PUBLIC_KEY";

	
	// Use this for initialization
	void Start () {
        // 1.call Tellemex.Api.Init()
        Tellemex.Api.Init(InitStatusHandler, TELLEMEX_ID);
	}

    // If Tellemex init. is success, then call Tellemex.UserStats.IsReady()
    static void InitStatusHandler(int nResult) {
        Tellemex.Core.Logger.Log("Init(): " + nResult);
        if (nResult != 0) {
            Application.Quit();
        }
        Tellemex.UserStats.IsReady(IsReadyHandler);
    }

    // Tellemex UserStats service is ready, then can call Tellemex.Api.GetLicense()
	static void IsReadyHandler(int nResult){
        if (nResult != 0) {
            Application.Quit();
        }
        Tellemex.Api.GetLicense(new MyLicenseChecker(), TELLEMEX_ID, TELLEMEX_KEY);
	}

    class MyLicenseChecker : Tellemex.Api.LicenseChecker {
        #region implemented abstract members of LicenseChecker
        public override void OnSuccess (long issueTime, long expirationTime, int latestVersion, bool updateRequired)
        {
			// The issue time, expiration time, version and update arguments are ignored. Success
			// only sets the flag.
			csDRM.isAllow = true;
        }
        public override void OnFailure (int errorCode, string errorMessage)
        {
            Application.Quit();
        }
        #endregion
    }
}
