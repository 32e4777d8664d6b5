// Stand-in for Unity Ads (UnityEngine.Advertisements: Advertisement, ShowOptions, ShowResult): an ad is
// always ready unless a test sets Advertisement.NoAdReady. Show plays the video at once and calls the
// ShowOptions.resultCallback with Finished, or Failed when no ad is ready.
using System;

namespace UnityEngine.Advertisements {

	public enum ShowResult {
		Failed,
		Finished
	}

	public class ShowOptions {
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement {

		// Test switch: no ad is ready.
		public static bool NoAdReady;
		// How many videos played to the end.
		public static int FinishedViews;

		public static bool IsReady(string placementId) {
			return !NoAdReady;
		}

		public static void Show(string placementId, ShowOptions options) {
			ShowResult result = IsReady(placementId) ? ShowResult.Finished : ShowResult.Failed;
			if (result == ShowResult.Finished) {
				FinishedViews++;
			}
			if (options != null && options.resultCallback != null) {
				options.resultCallback(result);
			}
		}
	}
}
