// The shop through its buttons on Android and iOS: buying with diamonds after confirming,
// real-money packs through the store stand-ins (unpaid, paid, the same token or receipt again), and
// the video offers through CombineAdsManager.
using System;
using System.Reflection;
using DataObject;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class ShopTests : GameTest
{
	ShopScene Open(RuntimePlatform platform, bool adsReady = true)
	{
		Application.platform = platform;
		StartGame();
		return new ShopScene(adsReady);
	}

	public override void Dispose()
	{
		// The store and ad statics are reset after each test too, so a paid flag, or a listener
		// whose target was one of this test's objects, cannot reach the next test.
		ShopScene.FreshLaunch();
		base.Dispose();
	}

	void NoExceptions()
	{
		// Exceptions the game logs show up in Debug.messages as lines starting with "Exception",
		// and each test ends by checking that there are none.
		Assert.DoesNotContain(Debug.messages, m => m.StartsWith("Exception"));
	}

	static void GiveDiamonds(int n)
	{
		// AddDiamond is given the difference, positive or negative, so diamond ends at exactly n
		// from any start (with 35 held and n = 100, it adds 65); displayDiamond is then set to the
		// same value.
		GameData.AddDiamond(n - GameData.diamond);
		GameData.displayDiamond = n;
	}

	static int Potions(ConsumeItemType type) { return GameData.getConsumeItemValue(type); }

	/// <summary>The test's own call: the next purchase in the store of the platform is paid.</summary>
	static void PayNextPurchase(RuntimePlatform platform)
	{
		if (platform == RuntimePlatform.Android) AndroidInAppPurchaseManager.NextPurchasePaid = true;
		else IOSInAppPurchaseManager.NextPurchasePaid = true;
	}

	[Theory]
	[InlineData(RuntimePlatform.Android)]
	[InlineData(RuntimePlatform.IPhonePlayer)]
	public void DiamondPurchaseTakesTheDiamondsOnlyOnConfirmAndGrantsTheItem(RuntimePlatform platform)
	{
		ShopScene scene = Open(platform);
		GiveDiamonds(100);
		long coin = GameData.coin;
		int potions = Potions(ConsumeItemType.AttackBonusPotion);

		// The button only opens the popup, which shows the price "10"; diamonds stay at 100 until
		// Confirm, then fall to 90, and one attack potion is added.
		scene.shop.PurchaseItemByDiamondButton((int)UserUseDiamondDataEventType.AttackPotion);
		Assert.True(scene.popup.actionMessage.group.activeSelf);
		Assert.Equal("10", scene.popup.actionMessage.singleValueText.text);
		Assert.Equal(100, (int)GameData.diamond);
		scene.Confirm();
		Assert.Equal(90, (int)GameData.diamond);
		Assert.Equal(potions + 1, Potions(ConsumeItemType.AttackBonusPotion));

		// The coin pack takes 30 diamonds, from 90 to 60, both real and displayed; coins go up by
		// 12000 and the popup closes after the confirm.
		scene.shop.PurchaseItemByDiamondButton((int)UserUseDiamondDataEventType.Coin_12000);
		scene.Confirm();
		Assert.Equal(60, (int)GameData.diamond);
		Assert.Equal(60, (int)GameData.displayDiamond);
		Assert.Equal(coin + 12000, (long)GameData.coin);
		Assert.False(scene.popup.actionMessage.group.activeSelf);
		NoExceptions();
	}

	[Fact]
	public void DiamondPurchaseWithTooFewDiamondsTakesNothing()
	{
		ShopScene scene = Open(RuntimePlatform.Android);
		GiveDiamonds(20);
		int chips = GameData.specialPoint;

		// With 20 diamonds the chip pack is refused on confirm: diamonds and chips stay as they
		// were, and the popup shows text 5002.
		scene.shop.PurchaseItemByDiamondButton((int)UserUseDiamondDataEventType.Chip_75);
		scene.Confirm();
		Assert.Equal(20, (int)GameData.diamond);
		Assert.Equal(chips, (int)GameData.specialPoint);
		Assert.Equal(GameLanguageManager.languageMap[5002], scene.Message());
		NoExceptions();
	}

	[Theory]
	[InlineData(RuntimePlatform.Android)]
	[InlineData(RuntimePlatform.IPhonePlayer)]
	public void UnpaidPurchaseGrantsNothingAndLeavesTheStoreFree(RuntimePlatform platform)
	{
		ShopScene scene = Open(platform);
		int diamonds = GameData.diamond;
		int potions = Potions(ConsumeItemType.RespawningPotion);
		// no editor platform, whose branch grants without the store, can be set
		Assert.Throws<ArgumentException>(() => Application.platform = RuntimePlatform.OSXEditor);
		Assert.Throws<ArgumentException>(() => Application.platform = RuntimePlatform.WindowsEditor);
		Assert.Equal(platform, Application.platform);

		// After FreshLaunch the next purchase is unpaid; a second of frames passes before the test
		// checks that nothing was granted.
		scene.shop.InAppPurchaseButton((int)UserInAppPurchaseDataEventType.StarterPackA);
		Engine.RunSeconds(1f);
		Assert.Equal(diamonds, (int)GameData.diamond);
		Assert.Equal(potions, Potions(ConsumeItemType.RespawningPotion));

		// the refused purchase does not keep the store busy: the next one, paid, goes through
		PayNextPurchase(platform);
		// The paid pack is checked straight after the button with no frames run, so the 75
		// diamonds are expected within the button call itself.
		scene.shop.InAppPurchaseButton((int)UserInAppPurchaseDataEventType.Diamond_75);
		Assert.Equal(diamonds + 75, (int)GameData.diamond);
		NoExceptions();
	}

	[Theory]
	[InlineData(RuntimePlatform.Android, UserInAppPurchaseDataEventType.StarterPackA)]
	[InlineData(RuntimePlatform.IPhonePlayer, UserInAppPurchaseDataEventType.Diamond_40)]
	public void PaidPurchaseGrantsThePackOnceAndTheSameTokenOrReceiptAgainNothing(RuntimePlatform platform, UserInAppPurchaseDataEventType pack)
	{
		ShopScene scene = Open(platform);
		bool starter = pack == UserInAppPurchaseDataEventType.StarterPackA;
		// Expected totals: the starter pack adds 300 diamonds, 9 respawning potions and one gun,
		// while Diamond_40 adds 40 diamonds and nothing else.
		int diamonds = GameData.diamond + (starter ? 300 : 40);
		int potions = Potions(ConsumeItemType.RespawningPotion) + (starter ? 9 : 0);
		int guns = GameData.localGunMap.Count + (starter ? 1 : 0);
		BillingResult consumed = null;
		Action<BillingResult> keep = r => consumed = r;
		// The handler keeps the consume result, so the same token can be delivered again below; it
		// is removed right after the purchase so that it is not left subscribed.
		AndroidInAppPurchaseManager.ActionProductConsumed += keep;

		PayNextPurchase(platform);
		scene.shop.InAppPurchaseButton((int)pack);
		AndroidInAppPurchaseManager.ActionProductConsumed -= keep;
		// Six seconds of frames pass before the totals are checked; an empty Android inventory is
		// also expected, meaning nothing is left unconsumed.
		Engine.RunSeconds(6f);
		Assert.Equal(diamonds, (int)GameData.diamond);
		Assert.Equal(potions, Potions(ConsumeItemType.RespawningPotion));
		Assert.Equal(guns, GameData.localGunMap.Count);
		Assert.Empty(AndroidInAppPurchaseManager.Client.Inventory.Purchases);

		if (platform == RuntimePlatform.Android)
		{
			// the game's restore reads the store again, then Google Play hands the consumed token over once more
			InAppPurchaseManager.GetInstance().RecoverLastItem();
			Engine.RunFrames(2);
			// The captured result is passed to the event's backing delegate as the plug-in would
			// pass it, and the totals must not change a second time.
			Raise(typeof(AndroidInAppPurchaseManager), "ActionProductConsumed", consumed);
		}
		else
		{
			// Verifying the same last receipt again must not grant the pack a second time.
			IOSInAppPurchaseManager.Instance.VerifyLastPurchase("https://buy.itunes.apple.com/verifyReceipt");
		}
		Assert.Equal(diamonds, (int)GameData.diamond);
		Assert.Equal(potions, Potions(ConsumeItemType.RespawningPotion));
		NoExceptions();
	}

	[Theory]
	[InlineData(RuntimePlatform.Android)]
	[InlineData(RuntimePlatform.IPhonePlayer)]
	public void AdOfferGrantsTheSlotsItemAndLocksTheSlot(RuntimePlatform platform)
	{
		ShopScene scene = Open(platform);
		// Slot 1 offers 3 exp potions, and after Refresh the slot's group is fully opaque, with
		// alpha 1.
		UserUnlockItem slot = Offer(1, ShopAdsItem.ExpBonusPotion, 3);
		int potions = Potions(ConsumeItemType.ExpBonusPotion), views = Advertisement.FinishedViews;
		scene.shop.Refresh();
		Assert.Equal(1f, scene.shop.adsItems[1].canavsGroup.alpha);

		scene.shop.AdsOfferButton(1);
		// After the video: 3 more potions, the slot's unlocked flag cleared, alpha 0.4 and not
		// interactable, and exactly one more finished view counted on Advertisement.
		Engine.RunFrames(2);
		Assert.Equal(potions + 3, Potions(ConsumeItemType.ExpBonusPotion));
		Assert.False(slot.getHasUnlocked());
		Assert.Equal(0.4f, scene.shop.adsItems[1].canavsGroup.alpha);
		Assert.False(scene.shop.adsItems[1].canavsGroup.interactable);
		Assert.Equal(1, Advertisement.FinishedViews - views);
		NoExceptions();
	}

	[Fact]
	public void OnIPhoneAnOfferFallsBackToHeyzapThenAdColony()
	{
		ShopScene scene = Open(RuntimePlatform.IPhonePlayer);
		// With Advertisement unavailable, slot 0 is expected to be granted through
		// HZIncentivizedAd; once that is unavailable too, slot 1 goes to the last network and
		// respawn potions stay at +2.
		Advertisement.NoAdReady = true;
		Offer(0, ShopAdsItem.RespawningPotion, 2);
		Offer(1, ShopAdsItem.TalentBonusPotion, 1);
		int respawn = Potions(ConsumeItemType.RespawningPotion), talent = Potions(ConsumeItemType.TalentBonusPotion);

		scene.shop.AdsOfferButton(0);
		Engine.RunFrames(2);
		Assert.Equal(respawn + 2, Potions(ConsumeItemType.RespawningPotion));

		Heyzap.HZIncentivizedAd.NoAdReady = true;
		scene.shop.AdsOfferButton(1);
		Engine.RunFrames(2);
		Assert.Equal(talent + 1, Potions(ConsumeItemType.TalentBonusPotion));
		Assert.Equal(respawn + 2, Potions(ConsumeItemType.RespawningPotion));
		NoExceptions();
	}

	[Theory]
	[InlineData(RuntimePlatform.Android)]
	[InlineData(RuntimePlatform.IPhonePlayer)]
	public void WithNoAdReadyAnOfferShowsTheNoAdsMessage(RuntimePlatform platform)
	{
		// Android plays Unity Ads only, so the other networks' videos do not count there
		ShopScene scene = Open(platform, platform == RuntimePlatform.Android);
		// On Android adsReady was true, so this flag alone removes the ad there; on iOS adsReady
		// was false, so every network is already unavailable.
		Advertisement.NoAdReady = true;
		UserUnlockItem slot = Offer(0, ShopAdsItem.RespawningPotion, 2);
		int potions = Potions(ConsumeItemType.RespawningPotion);

		scene.shop.AdsOfferButton(0);
		// The no-ads text 5003 is shown, no potion is added, and the slot stays unlocked.
		Assert.Equal(GameLanguageManager.languageMap[5003], scene.Message());
		Assert.Equal(potions, Potions(ConsumeItemType.RespawningPotion));
		Assert.True(slot.getHasUnlocked());
		NoExceptions();
	}

	static UserUnlockItem Offer(int index, ShopAdsItem item, int count)
	{
		// Writes into GameData's own slot entry and returns that same object, so the test can see
		// changes the shop makes to it later.
		UserUnlockItem slot = GameData.localShopAdsItemMap[index];
		slot.setHasUnlocked(true);
		slot.setItemId((int)item);
		slot.setCount(count);
		return slot;
	}

	/// <summary>Delivers a plug-in callback as the plug-in does.</summary>
	static void Raise(Type plugin, string evt, object arg)
	{
		((Delegate)plugin.GetField(evt, BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).DynamicInvoke(arg);
	}
}
