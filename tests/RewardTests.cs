// Notices, rewards and timers: the offline reward, TimeManager's ticks, ageing, saves and
// reminders, the daily reward, the spin wheel, the treasure and video offer notices, achievements.
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class RewardTests : GameTest
{
	static void Start(RuntimePlatform platform = RuntimePlatform.Android)
	{
		// The platform is set before StartGame; the platform tests pass IPhonePlayer so that Game
		// Center and the iOS notification list are the ones used.
		Application.platform = platform;
		StartGame();
		new RewardScene();
		Engine.RunFrames(1);
	}

	public override void Dispose()
	{
		// Resets the 1/30 frame length, since the timer test lengthens frames to 0.25.
		Time.frameLength = 1f / 30f;
		GooglePlayConnection.State = GPConnectionState.STATE_UNCONFIGURED;
		GameCenterManager.IsPlayerAuthenticated = false;
		Advertisement.NoAdReady = false;
		base.Dispose();
	}

	[Fact]
	public void TimeAwayBecomesAnOfflineRewardThatThePlayerCollects()
	{
		Start();
		// The logout time is written 630 seconds back. offlineTime is asserted within a second of
		// 630 because the clock moves between writing and reading that time.
		RewardScene.LeftSecondsAgo(630);
		long coin = GameData.coin;

		// as GameController.InitCity does on login
		TimeManager.instance.Init();
		OfflineRewardHandler.instance.StartButton(GameController.instance.offlineTime);
		Assert.InRange((int)GameController.instance.offlineTime, 629, 631);
		Assert.True(TreasureBoxRewardHandler.instance.group.activeSelf);
		// Waits a second first, because a press made at once leaves the box open, as the treasure
		// test shows.
		Engine.RunSeconds(1);
		TreasureBoxRewardHandler.instance.GetButton();
		Engine.RunSeconds(2);

		// 10 shop robberies at floor 1 with 5 kills each: 10 * 8 + 50 * 1 coins, and 10 * 1 exp, more
		// than level 1's 6; then the daily reward view opens and pays day 1's 500 coins
		Assert.Equal(coin + 130 + 500, (long)GameData.coin);
		Assert.Equal(2, (int)GameData.level);
		Assert.False(TreasureBoxRewardHandler.instance.group.activeSelf);
		Assert.True(DailyRewardViewHandler.instance.group.activeSelf);
	}

	[Fact]
	public void TimeManagerTicksTheTimersEverySecondAndSavesEvery120Seconds()
	{
		Start();
		// Both timers start at 1000, so their countdowns should stay equal.
		GameData.localFreeSpinWheelTime = 1000;
		GameData.localDailyRewardTime = 1000;
		string save = Path.Combine(dataPath, "savedGames");
		// The save file is deleted, so its reappearance marks the 120-second save.
		File.Delete(save);
		// longer frames: still one tick a second (TimeManager steps at most a second a frame)
		Time.frameLength = 0.25f;

		// 118 seconds give about 118 ticks, 1000 - 118 = 882 within one, and no save yet. Three
		// more seconds pass 120, and the file is written.
		Engine.RunSeconds(118);
		Assert.InRange((int)GameData.localFreeSpinWheelTime, 881, 883);
		Assert.Equal((int)GameData.localFreeSpinWheelTime, (int)GameData.localDailyRewardTime);
		Assert.False(File.Exists(save));
		Engine.RunSeconds(3);
		Assert.True(File.Exists(save));
	}

	[Theory]
	[InlineData(RuntimePlatform.Android)]
	[InlineData(RuntimePlatform.IPhonePlayer)]
	public void LeavingSchedulesTheRemindersAndComingBackAgesTheTimersAndPays(RuntimePlatform platform)
	{
		Start(platform);
		TimeManager.instance.Init();
		GameData.localFreeSpinWheelTime = 1000;
		GameData.localDailyRewardTime = 300;

		// Losing focus schedules two reminders: the free spin at its remaining 1000 seconds and
		// the coin storage at 14400. On iOS the delay is worked back from each notification's
		// date.
		Engine.Focus(false);
		string[] sent = platform == RuntimePlatform.Android
			? AndroidNotificationManager.Scheduled.Select(n => n.Message + "@" + n.DelaySeconds).ToArray()
			: ISN_LocalNotificationsController.Scheduled.Select(n => n.Message + "@" + Mathf.RoundToInt((float)(n.Date - System.DateTime.Now).TotalSeconds)).ToArray();
		Assert.Equal(new[] { "Your free spin is ready!@1000", "Your coin storage is full!@14400" }, sent);

		long coin = GameData.coin;
		// The logout time moves 630 seconds back before focus returns. Coming back then clears
		// every reminder and ages the spin timer to 1000 - 630 = 370 within one. The daily timer
		// of 300 stops at 0 rather than below, and the same 130 coins as the offline reward are
		// paid.
		RewardScene.LeftSecondsAgo(630);
		Engine.Focus(true);
		Assert.Empty(AndroidNotificationManager.Scheduled);
		Assert.Empty(ISN_LocalNotificationsController.Scheduled);
		Assert.InRange((int)GameData.localFreeSpinWheelTime, 369, 371);
		Assert.Equal(0, (int)GameData.localDailyRewardTime);
		Assert.Equal(coin + 130, (long)GameData.coin);
	}

	[Fact]
	public void DailyRewardIsGrantedWhenItsTimerHasRunOutAndNotBefore()
	{
		Start();
		// A 2-second timer: opened at once, the view shows day 0. After 3 seconds GetReward pays
		// day 1's 500 coins and restarts the timer at 86400. A second press at once pays nothing.
		GameData.localDailyRewardTime = 2;
		long coin = GameData.coin;

		DailyRewardViewHandler.instance.OpenButton();
		Assert.True(DailyRewardViewHandler.instance.group.activeSelf);
		Assert.Equal(0, (int)GameData.localDailyRewardDay);
		Engine.RunSeconds(3);
		DailyRewardViewHandler.instance.GetReward();
		Assert.Equal(coin + 500, (long)GameData.coin);
		Assert.Equal(1, (int)GameData.localDailyRewardDay);
		Assert.Equal(86400, (int)GameData.localDailyRewardTime);
		DailyRewardViewHandler.instance.GetReward();
		Assert.Equal(coin + 500, (long)GameData.coin);
	}

	[Fact]
	public void SpinWheelSpinsFreeThenForDiamondsThenRefuses()
	{
		Start();
		// The free spin is ready and the wallet holds exactly 30 diamonds.
		GameData.localFreeSpinWheelTime = 0;
		GameData.AddDiamond(30 - GameData.diamond);
		GameData.displayDiamond = GameData.diamond;
		SpinDrawHandler wheel = SpinDrawHandler.instance;
		wheel.OpenMenuButton();

		int before = Rewards();
		// The free spin costs no diamonds and restarts its timer at 86400. The next spin costs 20,
		// leaving 10. The third spin, with only 10 left, is refused and adds no prize.
		wheel.PlayWheelButton();
		Assert.Equal(86400, (int)GameData.localFreeSpinWheelTime);
		Assert.Equal(30, (int)GameData.diamond);
		// Six seconds let the wheel finish before its prize is counted.
		Engine.RunSeconds(6);
		Assert.Equal(before + 1, Rewards());

		wheel.PlayWheelButton();
		Assert.Equal(10, (int)GameData.diamond);
		Engine.RunSeconds(6);
		Assert.Equal(before + 2, Rewards());

		wheel.PlayWheelButton();
		Engine.RunSeconds(6);
		Assert.Equal(10, (int)GameData.diamond);
		Assert.Equal(before + 2, Rewards());
	}

	// How many wheel prizes the player holds: potions, chip packs of 35, jackpots.
	static int Rewards()
	{
		// Sums the held counts of the five consume item types.
		int potions = Enumerable.Range(0, 5).Sum(i => (int)GameData.getConsumeItemValue((ConsumeItemType)i));
		int equipment = GameData.localGunMap.Count + GameData.localMaskMap.Count + GameData.localBagMap.Count;
		// Integer division makes each pack or jackpot add exactly one whatever the start: chips of
		// 40 give 40/35 = 1, and one more pack gives 75/35 = 2.
		return potions + GameData.specialPoint / 35 + equipment + (int)(GameData.coin / 100000000);
	}

	[Fact]
	public void TreasureNoticeOpensThePopupAndGetGrantsItsReward()
	{
		Start();
		// A staff treasure effect at the origin has become a notice two seconds later.
		VisualEffectManager.instance.TreasureBoxReward(Vector3.zero, NoticeType.StaffTreasure);
		Engine.RunSeconds(2);
		Assert.True(NoticeManager.instance.HasNotice());
		long coin = GameData.coin;
		int chips = GameData.specialPoint;

		NoticeManager.instance.NoticeButton(0);
		TreasureBoxRewardHandler box = TreasureBoxRewardHandler.instance;
		Assert.False(NoticeManager.instance.HasNotice());
		Assert.True(box.group.activeSelf);
		box.GetButton();
		Assert.True(box.group.activeSelf);
		Engine.RunSeconds(1);
		box.GetButton();
		Engine.RunSeconds(2);

		Assert.False(box.group.activeSelf);
		// Either reward kind is accepted: a coin reward pays 24, and otherwise one chip is paid.
		if (box.rewardType == TreasureBoxRewardHandler.RewardType.Coin)
			Assert.Equal(coin + 24, (long)GameData.coin);
		else
			Assert.Equal(chips + 1, (int)GameData.specialPoint);
	}

	[Fact]
	public void NoticesWaitOnTheButtonsInOrderAndOpenTheViewOfTheirType()
	{
		Start();
		NoticeManager notices = NoticeManager.instance;
		// The two spin wheel notices share one button, so the buttons are spin wheel, level-up and
		// rating in order, and the fourth stays hidden.
		notices.AddNoticeList(NoticeType.SpinWheel);
		notices.AddNoticeList(NoticeType.SpinWheel);
		notices.AddNoticeList(NoticeType.Levelup, 2);
		notices.AddNoticeList(NoticeType.RatingOurApps);
		Assert.Equal(new[] { true, true, true, false }, notices.noticeButtons.Take(4).Select(b => b.gameObject.activeSelf));

		// Button 1 opens the level-up reward, which pays the 2 diamonds given with its notice.
		notices.NoticeButton(1);
		Engine.RunSeconds(1);
		int diamond = GameData.diamond;
		TreasureBoxRewardHandler.instance.GetButton();
		Assert.Equal(diamond + 2, (int)GameData.diamond);
		// Button 5 holds no notice. The remaining notices move forward, so button 0 opens the spin
		// wheel and then the rating's action message, after which no notice or button is left.
		notices.NoticeButton(5);
		notices.NoticeButton(0);
		Assert.True(SpinDrawHandler.instance.group.activeSelf);
		notices.NoticeButton(0);
		Assert.True(PopupMessageHandler.instance.actionMessage.group.activeSelf);
		Assert.False(notices.HasNotice());
		Assert.False(notices.noticeButtons[0].gameObject.activeSelf);
	}

	[Fact]
	public void VideoOfferGrantsItsRewardOnlyAfterTheAdFinishes()
	{
		Start();
		NoticeManager.instance.AddNoticeList(NoticeType.VideoOffer);
		Assert.True(NoticeManager.instance.HasVideoOffer());
		NoticeManager.instance.NoticeButton(0);
		VideoOfferHandler offer = VideoOfferHandler.instance;
		Assert.True(offer.group.activeSelf);
		Engine.RunSeconds(1);
		Assert.True(offer.rewardButton.gameObject.activeSelf);
		long coin = GameData.coin;
		int diamond = GameData.diamond, chips = GameData.specialPoint;

		// With no ad ready, the offer pays nothing and stays open. With an ad, one view finishes,
		// the offer closes, and rewardValue is paid in coins, diamonds or chips, so the summed
		// gain equals it.
		Advertisement.NoAdReady = true;
		offer.VideoButton();
		Engine.RunSeconds(3);
		Assert.Equal(0, Advertisement.FinishedViews);
		Assert.Equal(coin, (long)GameData.coin);
		Assert.Equal(diamond, (int)GameData.diamond);
		Assert.True(offer.group.activeSelf);

		Advertisement.NoAdReady = false;
		offer.VideoButton();
		Engine.RunSeconds(3);
		Assert.Equal(1, Advertisement.FinishedViews);
		Assert.False(offer.group.activeSelf);
		long gained = (long)GameData.coin - coin + (GameData.diamond - diamond) + (GameData.specialPoint - chips);
		Assert.Equal((int)offer.rewardValue, gained);
	}

	[Theory]
	[InlineData(RuntimePlatform.Android)]
	[InlineData(RuntimePlatform.IPhonePlayer)]
	public void AchievementsUnlockThroughTheStoreOnceSignedIn(RuntimePlatform platform)
	{
		Start(platform);
		// Levels gained before sign-in reach neither store.
		GameData.AddLevel(4);
		Assert.Empty(GameCenterManager.Achievements);
		Assert.Empty(SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.Achievements);

		if (platform == RuntimePlatform.Android) SA.Common.Pattern.Singleton<GooglePlayConnection>.Instance.Connect();
		else GameCenterManager.Init();
		// After sign-in, this check and ten more levels unlock the two junior achievements on
		// Google Play, in that order. On Game Center both juniors reach progress 100 and the
		// senior one reaches 50.
		AchievementManager.instance.LoginCheckAchievement();
		GameData.AddLevel(10);

		if (platform == RuntimePlatform.Android)
			Assert.Equal(new[] { "YOUR_JUNIOR_LOOTER_ACHIEVEMENT_ID", "YOUR_JUNIOR_LOOTER_2_ACHIEVEMENT_ID" },
				SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.Achievements.Select(a => a.Id));
		else
		{
			Assert.Equal(100f, GameCenterManager.Achievements.Single(a => a.Id == "YOUR_JUNIOR_LOOTER_ACHIEVEMENT_ID").Progress);
			Assert.Equal(100f, GameCenterManager.Achievements.Single(a => a.Id == "YOUR_JUNIOR_LOOTER_2_ACHIEVEMENT_ID").Progress);
			Assert.Equal(50f, GameCenterManager.Achievements.Single(a => a.Id == "YOUR_SENIOR_LOOTER_ACHIEVEMENT_ID").Progress);
		}
	}
}
