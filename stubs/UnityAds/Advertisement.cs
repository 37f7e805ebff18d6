// Stand-in for Unity Ads (UnityEngine.Advertisements): no ad is drawn. Showing one logs its placement, and its
// resultCallback hears a frame later that it was skipped, unless the host said the next ad is watched to its end.
using System;
using UnityEngine;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		static bool watchNext;

		static Advertisement()
		{
			EngineHost.Resetting += () => watchNext = false;
		}

		public static bool isInitialized { get { return true; } }

		public static void Initialize(string gameId, bool testMode = false) { }

		public static bool IsReady() { return true; }

		public static bool IsReady(string placementId) { return true; }

		public static void Show() { Show(null, null); }

		public static void Show(string placementId) { Show(placementId, null); }

		public static void Show(string placementId, ShowOptions showOptions)
		{
			ShowResult result = watchNext ? ShowResult.Finished : ShowResult.Skipped;
			watchNext = false;
			Debug.Log("[UnityAds] Show " + (placementId ?? "(default)") + ": " + result);
			if (showOptions != null && showOptions.resultCallback != null)
				EngineHost.Later(() => showOptions.resultCallback(result));
		}

		/// <summary>Host-facing ("ad watched" input): the next ad shown is watched to its end and reports Finished (once).</summary>
		public static void WatchNextAdToEnd() { watchNext = true; }
	}
}
