// Stand-in for the Tellemex licence service client (Tellemex.Api): Init answers 0 (ready) and is
// logged; GetLicense ALWAYS refuses: it calls the checker's OnFailure and never OnSuccess.
using System;

namespace Tellemex
{
	public static class Api
	{
		public const int LicenseRefused = 1;

		public abstract class LicenseChecker
		{
			public abstract void OnSuccess(long issueTime, long expirationTime, int latestVersion, bool updateRequired);

			public abstract void OnFailure(int errorCode, string errorMessage);
		}

		public static void Init(Action<int> statusHandler, string appId)
		{
			Core.Logger.Log("Api.Init(" + appId + ") -> 0");
			statusHandler(0);
		}

		public static void GetLicense(LicenseChecker checker, string appId, string publicKey)
		{
			Core.Logger.Log("Api.GetLicense(" + appId + ") -> refused");
			checker.OnFailure(LicenseRefused, "licence refused");
		}
	}
}
