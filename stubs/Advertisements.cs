// Stand-in for the Unity Ads plug-in: it shows nothing, prints what it is asked, is ready once
// initialized, and reports every rewarded video as finished.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		internal static bool initialized;

		public static void Initialize(string gameId, bool testMode) {
			initialized = true;
			Debug.Log("Advertisement.Initialize " + gameId);
		}

		public static bool IsReady() { return initialized; }

		public static void Show() { Debug.Log("Advertisement.Show"); }

		public static void Show(string placementId, ShowOptions showOptions) {
			Debug.Log("Advertisement.Show " + placementId);
			showOptions.resultCallback(ShowResult.Finished);
		}
	}
}
