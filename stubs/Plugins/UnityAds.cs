// Stand-in for Unity Ads: ready once initialised; an ad plays at once and finishes. No ads are shown.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Finished }

	public class ShowOptions
	{
		public bool pause;
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		static bool initialized;

		public static bool isSupported { get { return true; } }
		public static bool allowPrecache;

		public static void Initialize(string appId)
		{
			initialized = true;
			Debug.Log("Unity Ads initialised: " + appId);
		}

		public static bool isReady() { return initialized; }

		public static void Show(string zoneId, ShowOptions options)
		{
			Debug.Log("Unity Ads: ad shown");
			if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Finished);
		}
	}
}
