// Stand-in for Unity Ads, an ad service that is not rebuilt here: no ad is fetched or played. Ads are
// ready once Initialize was called; Show writes the ad on standard output and, as nobody watched it,
// calls back with Skipped.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		static bool initialized;

		public static void Initialize(string gameId)
		{
			initialized = true;
		}

		public static bool isReady(string placementId = null)
		{
			return initialized;
		}

		public static void Show(string placementId = "video", ShowOptions showOptions = null)
		{
			Console.WriteLine("Ad " + placementId);
			if (showOptions != null)
				showOptions.resultCallback(ShowResult.Skipped);
		}
	}
}
