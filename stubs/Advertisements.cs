// Stand-in for UnityEngine.Advertisements (the Unity Ads plug-in; not available here): supported, ready once initialised, Show prints a line and answers at once.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		static bool initialized;

		public static bool isSupported { get { return true; } }

		public static void Initialize(string appId)
		{
			Host.Print("ads", "initialise " + appId);
			initialized = true;
		}

		public static bool IsReady() { return initialized; }

		// The only two-argument overload: the game calls Show(null, options).
		public static void Show(string zoneId, ShowOptions options)
		{
			Host.Print("ads", zoneId == null ? "show" : "show " + zoneId);
			if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Finished);
		}

		// Host/tests: back to the uninitialised state of a fresh start.
		public static void HostReset() { initialized = false; }
	}
}
