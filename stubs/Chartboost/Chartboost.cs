// Stand-in for the Chartboost SDK (ChartboostSDK.Chartboost, CBLocation): cacheRewardedVideo records
// the locations the game asked to cache (CachedRewardedVideos).
using System.Collections.Generic;

namespace ChartboostSDK {

	public sealed class CBLocation {

		public static readonly CBLocation MainMenu = new CBLocation("Main Menu");

		private readonly string name;

		private CBLocation(string name) {
			this.name = name;
		}

		public override string ToString() {
			return name;
		}
	}

	public static class Chartboost {

		public static readonly List<CBLocation> CachedRewardedVideos = new List<CBLocation>();

		public static void cacheRewardedVideo(CBLocation location) {
			if (!CachedRewardedVideos.Contains(location)) {
				CachedRewardedVideos.Add(location);
			}
		}
	}
}
