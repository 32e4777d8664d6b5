// The objects the reward popups' scene holds: the HUD and the battle side they pay into, the effects,
// the notice buttons, the treasure, video offer, spin wheel, daily reward and offline reward
// handlers, achievements and ads; and the plug-in stand-ins (sign-in, notifications, ads) as a fresh
// phone has them. GameController is there for its instance only: its Start, which loads a city, is
// not run.
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class RewardScene
{
	public RewardScene()
	{
		Advertisement.NoAdReady = false;
		Advertisement.FinishedViews = 0;
		AndroidNotificationManager.Scheduled.Clear();
		ISN_LocalNotificationsController.Scheduled.Clear();
		GooglePlayConnection.State = GPConnectionState.STATE_DISCONNECTED;
		GameCenterManager.IsPlayerAuthenticated = false;
		GameCenterManager.Achievements.Clear();
		SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.Achievements.Clear();

		SceneBuilder.Build(typeof(SoundHandler), typeof(GameLanguageManager), typeof(PopupMessageHandler), typeof(InterfaceManager),
			typeof(BattleManager), typeof(GameController), typeof(VisualEffectManager), typeof(NoticeManager), typeof(TreasureBoxRewardHandler),
			typeof(VideoOfferHandler), typeof(SpinDrawHandler), typeof(DailyRewardViewHandler), typeof(OfflineRewardHandler),
			typeof(AchievementManager), typeof(CombineAdsManager), typeof(MenuManager), typeof(TowerViewHandler), typeof(ShopViewHandler),
			typeof(CaptureViewHandler), typeof(CityNameAnimationHandler), typeof(TeammateViewHandler));
		GameController.instance.enabled = false;
		BattleManager.instance.car.gameObject.AddComponent<NavMeshAgent>();
		// the views start closed; buttons carry their image and animated objects their animator, as in the scene
		foreach (MonoBehaviour b in Object.FindObjectsOfType<MonoBehaviour>())
		{
			FieldInfo group = b.GetType().GetField("group");
			if (group != null && group.GetValue(b) is GameObject) ((GameObject)group.GetValue(b)).SetActive(false);
		}
		foreach (Button b in Object.FindObjectsOfType<Button>()) if (b.image == null) b.image = b.gameObject.AddComponent<Image>();
		foreach (ScrollRect r in Object.FindObjectsOfType<ScrollRect>()) if (r.content == null) r.content = (RectTransform)r.transform;
		// the stock panel's ticker has no stocks here
		foreach (StockAnimationHandler a in Object.FindObjectsOfType<StockAnimationHandler>()) a.enabled = false;
		foreach (AnimatorHandler a in Object.FindObjectsOfType<AnimatorHandler>()) if (a.GetComponent<Animator>() == null) a.gameObject.AddComponent<Animator>();
		// the fighters stand still: they have no navigation here and no job of these screens needs them
		foreach (HumanController h in Object.FindObjectsOfType<HumanController>()) h.gameObject.SetActive(false);
	}

	/// <summary>The last save (logout) was the given number of seconds ago.</summary>
	public static void LeftSecondsAgo(int seconds)
	{
		StaticHelper.GetUserProfile().setUserLastLogoutTime(System.DateTime.Now.AddSeconds(-seconds).ToString());
	}
}
