// Stand-in for the Heyzap SDK (HeyzapAds, HZIncentivizedAd): rewarded video. After HeyzapAds.Start,
// Fetch loads a video unless a test sets HZIncentivizedAd.NoAdReady. Show plays it at once; the
// display listener hears "show", "incentivized_result_complete" and "hide" on the next frame (the
// game sets its listener right after Show). Showing with no video loaded reports "failed".
using System.Collections.Generic;

namespace Heyzap {

	public static class HeyzapAds {

		public static string PublisherId { get; private set; }
		public static bool IsStarted { get; private set; }
		// How many times the game opened the mediation test suite.
		public static int MediationTestSuiteShown;

		public static void Start(string publisherId, int options) {
			PublisherId = publisherId;
			IsStarted = true;
		}

		public static void ShowMediationTestSuite() {
			MediationTestSuiteShown++;
		}
	}

	public static class HZIncentivizedAd {

		public delegate void AdDisplayListener(string adState, string adTag);

		private const string DefaultTag = "default";

		// Test switch: no video is ready (Fetch loads nothing, IsAvailable is false).
		public static bool NoAdReady;
		// How many videos played to the end.
		public static int CompletedViews;

		private static bool loaded;
		private static AdDisplayListener listener;

		public static void SetDisplayListener(AdDisplayListener in_listener) {
			listener = in_listener;
		}

		public static void Fetch() {
			if (HeyzapAds.IsStarted && !NoAdReady) {
				loaded = true;
			}
		}

		public static bool IsAvailable() {
			return loaded && !NoAdReady;
		}

		public static void Show() {
			List<string> states = new List<string>();
			if (IsAvailable()) {
				loaded = false;
				CompletedViews++;
				states.Add("show");
				states.Add("incentivized_result_complete");
				states.Add("hide");
			} else {
				states.Add("failed");
			}
			PluginStandInCallbacks.NextFrame(() => {
				foreach (string state in states) {
					if (listener != null) {
						listener(state, DefaultTag);
					}
				}
			});
		}
	}
}
