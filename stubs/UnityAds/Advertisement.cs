// Stand-in for the Unity Ads plug-in, an ad service that is not rebuilt: once initialised an ad is
// ready, and showing one answers Finished at once. It counts the ads shown.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public bool pause;
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool isSupported = true;
		public static bool allowPrecache;
		public static int shown;
		static bool initialized;

		public static void Initialize(string gameId, bool testMode) { initialized = true; }
		public static bool isReady() { return initialized; }

		public static void Show(string zoneId, ShowOptions options)
		{
			shown++;
			if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Finished);
		}
	}
}
