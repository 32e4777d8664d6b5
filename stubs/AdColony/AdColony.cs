// Stand-in for the AdColony SDK (Ads, AppOptions, AdOptions, InterstitialAd): after Ads.Configure
// with an app id, RequestInterstitialAd for a configured zone hands over an ad through
// OnRequestInterstitial at once, unless a test sets Ads.NoAdReady. ShowAd plays the ad at once and
// reports OnClosed on the next frame (the game subscribes right after ShowAd); an ad plays only once.
using System;
using System.Collections.Generic;

namespace AdColony {

	public class AppOptions { }

	public class AdOptions {
		public bool ShowPrePopup;
		public bool ShowPostPopup;
	}

	public class InterstitialAd {

		public InterstitialAd(string zoneId) {
			ZoneId = zoneId;
		}

		public string ZoneId { get; private set; }
		public bool Expired { get; internal set; }
	}

	public static class Ads {

		public static event Action<InterstitialAd> OnRequestInterstitial = delegate { };
		public static event Action<InterstitialAd> OnClosed = delegate { };

		// Test switch: no ad is ready (requests hand over nothing).
		public static bool NoAdReady;
		// How many ads played.
		public static int AdsShown;

		private static string appId;
		private static readonly List<string> zoneIds = new List<string>();

		public static void Configure(string in_appId, AppOptions options, string[] in_zoneIds) {
			appId = in_appId;
			zoneIds.Clear();
			zoneIds.AddRange(in_zoneIds);
		}

		public static void RequestInterstitialAd(string zoneId, AdOptions options) {
			if (string.IsNullOrEmpty(appId) || !zoneIds.Contains(zoneId) || NoAdReady) {
				return;
			}
			OnRequestInterstitial(new InterstitialAd(zoneId));
		}

		public static void ShowAd(InterstitialAd ad) {
			if (ad == null || ad.Expired) {
				return;
			}
			ad.Expired = true;
			AdsShown++;
			PluginStandInCallbacks.NextFrame(() => OnClosed(ad));
		}
	}
}
