using UnityEngine.Advertisements;

/// <summary>
/// The Unity Ads branch of CombineAdsManager: shows a rewarded video and grants the reward only
/// when the video was watched to the end.
/// </summary>
public class AdsManager
{
	private static AdsManager _instance;
	private const string rewardedVideoPlacement = "rewardedVideo";

	public static AdsManager GetInstance()
	{
		if (_instance == null)
		{
			_instance = new AdsManager();
		}
		return _instance;
	}

	public bool isAdsReady()
	{
		return Advertisement.IsReady(rewardedVideoPlacement);
	}

	public void ShowAds_Reward_Video(System.Action in_action)
	{
		ShowOptions options = new ShowOptions();
		options.resultCallback = (ShowResult result) =>
		{
			// As with the other networks, only a finished view grants the reward.
			if (result == ShowResult.Finished)
			{
				in_action();
			}
			else
			{
				CombineAdsManager.instance.PopupLimitedAd();
			}
		};
		Advertisement.Show(rewardedVideoPlacement, options);
	}
}
