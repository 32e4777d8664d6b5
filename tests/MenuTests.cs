// The menus through their buttons: the title screen, the new character, the equipment menu
// and its detail panel, buddies, cars, teammates, talents, and the top menus one at a time.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Drives each menu through the same button handlers its UI calls, on a MenuScene that the
/// constructor builds anew for every test, since xUnit creates a new instance of the class per
/// test. Each test then checks the resulting GameData, user profile and on-screen texts. The
/// helpers set coins, diamonds and level to exact values so a price can be paid down to zero. They
/// also read and clear the popup's message, look up a text by id, and gather logged exceptions.
/// Most tests end with NoExceptions, which reads exceptions from the engine's logged messages
/// rather than from the test itself.
/// </summary>
public class MenuTests : GameTest
{
	/// <summary>
	/// Built after StartGame. Its constructor already sizes the car models, snap scrolls and box
	/// lists from GameDatabase's car, buddy and talent maps as they stand at that point.
	/// </summary>
	readonly MenuScene scene;

	public MenuTests()
	{
		StartGame();
		scene = new MenuScene();
	}

	/// <summary>
	/// Sets the wallet to exact amounts by adding the difference, which is negative when lowering:
	/// asking for 500 coins while holding 1200 adds -700. The display copies are set too, so they
	/// equal the real amounts at once.
	/// </summary>
	static void Give(long coin, int diamond)
	{
		GameData.AddCoin(coin - GameData.coin);
		GameData.displayCoin = coin;
		GameData.AddDiamond(diamond - GameData.diamond);
		GameData.displayDiamond = diamond;
	}

	/// <summary>
	/// Moves the level to an exact value by the difference from the current one, e.g. from level 1
	/// to 10 it adds 9.
	/// </summary>
	static void SetLevel(int level) { GameData.TestAddLevel(level - GameData.level); }

	string Message() { return scene.Message(); }

	/// <summary>
	/// Reads the loaded text table, so after a language change the same id returns the new
	/// language's text.
	/// </summary>
	static string Text(int id) { return GameLanguageManager.languageMap[id]; }

	void NoExceptions()
	{
		// Joins every logged message that starts with Exception, so a failure prints all of them
		// rather than just a count.
		Assert.Equal("", string.Join("\n", Debug.messages.Where(m => m.StartsWith("Exception"))));
	}

	[Fact]
	public void StartButtonShowsTheProgressAndLoadsTheGameScene()
	{
		// Cover builds the title screen inactive, wires it and fills the seven language options
		// before activating it.
		CoverViewHandler cover = MenuScene.Cover();
		Engine.RunFrames(2);
		cover.StartButton();
		Assert.False(cover.startButton.activeSelf);
		Assert.True(cover.progressBarGroup.activeSelf);
		// Six frames are enough for the progress bar to reach 1 and for the Game scene to become
		// the active one, as asserted below.
		Engine.RunFrames(6);
		NoExceptions();
		Assert.Equal("Game", SceneManager.GetActiveScene().name);
		Assert.Equal(1f, cover.progressBar.fillAmount);
		Assert.Equal("100%", cover.progressText.text);
	}

	[Fact]
	public void LanguageDropdownReloadsTheTitleTexts()
	{
		CoverViewHandler cover = MenuScene.Cover();
		Engine.RunFrames(2);
		// The current text for id 1042 is kept so the test can show that switching language
		// changes it.
		string english = Text(1042);
		// Only the dropdown's value is set and no handler is called, so the language change must
		// come from the dropdown's own change event.
		cover.languageMenu.value = (int)LanguageType.Japanese;
		Assert.Equal((int)LanguageType.Japanese, (int)GameData.localGameLanguage);
		Assert.NotEqual(english, Text(1042));
		Assert.Equal(Text(1042), cover.startText.text);
		Assert.Equal(Text(4010), cover.languageText.text);
		// Switches the dropdown back to English for anything that reads the text table after this
		// test.
		cover.languageMenu.value = (int)LanguageType.English;
	}

	[Fact]
	public void NewCharacterStoresNameSkinAndMask()
	{
		SetupNewAccountHandler account = scene.account;
		account.StartButton();
		// Each one-second run lets the current step's transition finish before the next input is
		// given.
		Engine.RunSeconds(1f);
		account.nameInputField.text = "Alice";
		account.NextButton(1);
		Engine.RunSeconds(1f);
		// The select presses here and after the next step lead to the skin index 3 and mask index
		// 2 asserted below.
		account.SelectButton(-1);
		account.NextButton(1);
		Engine.RunSeconds(1f);
		account.SelectButton(1);
		account.SelectButton(1);
		account.NextButton(1);
		// Answers the popup's action message with true, as its confirm button would.
		PopupMessageHandler.instance.ActionMessageCallBack(true);
		NoExceptions();

		DataObject.UserProfile profile = StaticHelper.GetUserProfile();
		Assert.Equal("Alice", profile.getUserDisplayName());
		Assert.False(profile.getUserNewPlayer());
		Assert.Equal(3, (int)profile.getUserSkinIndex());
		Assert.Equal(2, (int)profile.getUserMaskIndex());
		Assert.Equal(13, (int)GameData.localCurrentMask.getIndex());
		Assert.Equal(3, (int)GameData.localPlayerInfoMap[0].getUserIcon());
		Assert.Equal("Alice", InterfaceManager.instance.playerInfo.nameText.text);
		Assert.False(account.group.activeSelf);
	}

	[Fact]
	public void NameOfTwoCharactersIsRefused()
	{
		scene.account.StartButton();
		Engine.RunSeconds(1f);
		scene.account.nameInputField.text = "Al";
		scene.account.NextButton(1);
		// Message runs 0.3 seconds so the popup writes its text, then returns and clears that
		// text, so a later call sees only the next message.
		Assert.Equal(Text(5019), Message());
		// The name step is not left, and the profile still marks a new player.
		Assert.Equal(0, (int)scene.account.currentStep);
		Assert.True(StaticHelper.GetUserProfile().getUserNewPlayer());
	}

	[Fact]
	public void SwitchViewButtonListsGunsMasksBagsAndPotionsOnceTheTutorialAllows()
	{
		MenuManager menu = scene.menu;
		// Four potions of consume type 2 are given first, so the potion view's third box shows "x
		// 4".
		GameData.AddConsumeItemValue(2, 4);
		menu.OpenMenuButton();
		menu.SwitchViewButton(1);
		// Under tutorial index 7 the switches to views 1 and 2 leave currentView at 0. Once the
		// index is 11 they go through, and box 0 of each view holds the item of that kind now
		// worn.
		GameData.localTutorialIndex = 7;
		menu.SwitchViewButton(2);
		Assert.Equal(0, (int)menu.currentView);
		GameData.localTutorialIndex = 11;
		Assert.Same(GameData.localCurrentGun, menu.boxes[0].data);
		menu.SwitchViewButton(1);
		Assert.Same(GameData.localCurrentMask, menu.boxes[0].data);
		Assert.Equal(Text(910001), menu.boxes[0].itemName.text);
		menu.SwitchViewButton(2);
		Assert.Same(GameData.localCurrentBag, menu.boxes[0].data);
		menu.SwitchViewButton(3);
		// All five potion boxes show, and box 3, whose type was given no potions here, cannot be
		// used.
		Assert.Equal(5, menu.boxes.Count(b => b.gameObject.activeSelf));
		Assert.Equal("x 4", menu.boxes[2].itemlevel.text);
		Assert.False(menu.boxes[3].viewButton2.interactable);
		NoExceptions();
	}

	static DataObject.UserItemEquipment NewItem(EquipmentType type, System.Collections.Generic.Dictionary<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt, DataObject.UserItemEquipment> map)
	{
		// The item is added to the map under its own id so the menus list it; Dictionary.Add
		// throws if that id is already there.
		DataObject.UserItemEquipment item = EquipmentGeneratorManager.GeneratorBasicEquipment(type);
		map.Add(item.getId(), item);
		return item;
	}

	[Fact]
	public void BoxButtonsLevelUpEquipAndDrink()
	{
		// Index 11 lets every view open, as the switch test shows.
		GameData.localTutorialIndex = 11;
		DataObject.UserItemEquipment gun = NewItem(EquipmentType.Gun, GameData.localGunMap);
		gun.setGunType(GunType.Sniper);
		GameData.AddConsumeItemValue(2, 1);
		MenuManager menu = scene.menu;
		menu.OpenMenuButton();
		// The worn gun's box is found by its data rather than by an index.
		EquipmentBoxData worn = menu.boxes.First(b => b.data == GameData.localCurrentGun);
		// Exactly the price of one level from level 1 is given, so the level-up must take the gun
		// to level 2 and leave 0 coins.
		Give(Formula.getUpEquipmentLevelCoinCount(1), 0);
		worn.LevelUpButton();
		Assert.Equal(2, (int)GameData.localCurrentGun.getLevel());
		Assert.Equal(0L, (long)GameData.coin);

		menu.boxes.First(b => b.data == gun).EquipButton();
		Assert.Equal((int)gun.getId(), (int)StaticHelper.GetUserProfile().getUserCurrentGun());
		// Equipping reaches the battle player at once: its equipmentData weapon index becomes the
		// new gun's Sniper type.
		Assert.Equal(GunType.Sniper, (int)scene.battle.player.equipmentData.weaponIndex);

		// Drinking the one type-2 potion empties its count and sets its bonus timer to 300.
		menu.SwitchViewButton(3);
		menu.boxes[2].ViewButton();
		Assert.Equal(0, (int)GameData.getConsumeItemValue(2));
		Assert.Equal(300, (int)GameData.localBonusPotionTimeMap[2].getIntValue());
		NoExceptions();
	}

	[Fact]
	public void DetailButtonsLevelUp10RerollSellAndEquip()
	{
		GameData.localTutorialIndex = 11;
		scene.menu.OpenMenuButton();
		// Under view 0, box 0 holds the worn gun, so this opens the detail panel on it.
		scene.menu.boxes[0].ViewButton();
		MenuViewDetailBoxData detail = scene.menu.detailBox;
		Assert.True(detail.gameObject.activeSelf);
		// Gives the coin price of ten levels from level 1, plus five diamonds. LevelUp10 spends
		// the coins (1 + 10 = level 11, 0 coins left), and the reroll below spends the diamonds,
		// leaving 0.
		Give(Formula.getUpEquipment10LevelCoinCount(1), 5);
		detail.LevelUp10Button();
		Assert.Equal(11, (int)GameData.localCurrentGun.getLevel());
		Assert.Equal(0L, (long)GameData.coin);
		Assert.Equal("Lv.11", detail.itemLevel.text);
		// the player fights with the new level at once
		Assert.Equal((double)Formula.getEquipmentValueByLevel(EquipmentType.Gun, 11), (double)scene.battle.player.currentAttack);

		// A fresh mask with three special effects. Its effect map is kept so the test can show
		// that the reroll replaces it with a new map of three.
		DataObject.UserItemEquipment mask = EquipmentGeneratorManager.RandomCustomEquipment(3, 0, EquipmentType.Mask);
		var effects = mask.getSpecialEffectMap();
		detail.StartDetail(EquipmentType.Mask, mask.getId());
		detail.ResetBonusButton();
		Assert.Equal(0, (int)GameData.diamond);
		Assert.Equal(1, (int)mask.getRefreshCount());
		Assert.NotSame(effects, mask.getSpecialEffectMap());
		Assert.Equal(3, mask.getSpecialEffectMap().Count);

		detail.SellButton();
		Assert.False(GameData.localMaskMap.ContainsKey(mask.getId()));
		// Selling pays 2 coins per level into a wallet already at 0, e.g. a level 1 mask leaves 2
		// coins.
		Assert.Equal(2L * mask.getLevel(), (long)GameData.coin);

		DataObject.UserItemEquipment bag = NewItem(EquipmentType.Bag, GameData.localBagMap);
		detail.StartDetail(EquipmentType.Bag, bag.getId());
		// Equipping from the panel stores the bag in the profile and closes the panel.
		detail.EquirpButton();
		Assert.Equal((int)bag.getId(), (int)StaticHelper.GetUserProfile().getUserCurrentBag());
		Assert.False(detail.gameObject.activeSelf);
		NoExceptions();
	}

	[Fact]
	public void EquipmentRefusesWhatCannotBePaidOrIsWorn()
	{
		GameData.localTutorialIndex = 11;
		scene.menu.OpenMenuButton();
		// Nothing was given, so each paid action is refused with a message. Selling and equipping
		// the worn gun are refused too, with messages of their own.
		scene.menu.boxes[0].LevelUpButton();
		Assert.Equal(Text(5001), Message());
		scene.menu.boxes[0].ViewButton();
		MenuViewDetailBoxData detail = scene.menu.detailBox;
		detail.LevelUp10Button();
		Assert.Equal(Text(5001), Message());
		detail.ResetBonusButton();
		Assert.Equal(Text(5002), Message());
		detail.SellButton();
		Assert.Equal(Text(5030), Message());
		detail.EquirpButton();
		Assert.Equal(Text(5031), Message());
		// None of the refusals changed the gun, and it is still the only gun in the map.
		Assert.Equal(1, (int)GameData.localCurrentGun.getLevel());
		Assert.Equal(0, (int)GameData.localCurrentGun.getRefreshCount());
		Assert.Single(GameData.localGunMap);

		// Two potions and two presses leave one potion, so only the first press drinks.
		GameData.AddConsumeItemValue(2, 2);
		scene.menu.SwitchViewButton(3);
		scene.menu.boxes[2].ViewButton();
		scene.menu.boxes[2].ViewButton();
		Assert.Equal(1, (int)GameData.getConsumeItemValue(2));
		NoExceptions();
	}

	[Fact]
	public void BuddyPurchaseButtonBuysTheShownBuddy()
	{
		// Level 10 and 2500 coins buy buddy 1 with nothing left over.
		SetLevel(10);
		Give(2500, 0);
		scene.buddy.OpenMenuButton();
		// The scroll is dragged and left to snap, so the detail panel follows the shown buddy and
		// offers its purchase button.
		MenuScene.ScrollTo(scene.buddy.scrollSnapRect, 1);
		Assert.True(scene.buddy.detailData.purchaseButton.gameObject.activeSelf);
		scene.buddy.PurchaseButton();
		Assert.True(GameData.localBuddyMap[1].getHasUnlocked());
		Assert.Equal(0L, (long)GameData.coin);
		Assert.True(scene.buddy.detailData.hasGroup.activeSelf);
		NoExceptions();
	}

	[Fact]
	public void CarPurchaseAndUseButtonsBuyAndDriveTheScrolledCar()
	{
		// Level 8 and 5000 coins buy car 2 with nothing left over.
		SetLevel(8);
		Give(5000, 0);
		scene.car.OpenMenuButton();
		MenuScene.ScrollTo(scene.car.scrollSnapRect, 2);
		CarViewDetailData detail = scene.car.detailData;
		Assert.Equal(Text(300003), detail.carName.text);
		Assert.True(detail.purchaseButton.gameObject.activeSelf);
		scene.car.PurchaseButton();
		Assert.True(GameData.localCarMap[2].getHasUnlocked());
		Assert.Equal(0L, (long)GameData.coin);
		Assert.True(detail.useButton.gameObject.activeSelf);

		// Using the car shows model 2 and copies car 2's speed, acceleration and angular speed
		// into the battle car's NavMeshAgent. With this car the player's coin bonus is 0.
		scene.car.UseButton();
		Assert.Equal(2, (int)GameData.localCurrentCar);
		Assert.True(scene.battle.car.carModels[2].activeSelf);
		NavMeshAgent agent = scene.battle.car.navMeshAgent;
		DataObject.CarDatabase car = GameDatabase.carMap[2];
		Assert.Equal(new float[] { car.getSpeed(), car.getAcceleration(), car.getAngularSpeed() }, new[] { agent.speed, agent.acceleration, agent.angularSpeed });
		Assert.Equal(0f, (float)scene.battle.player.currnetCoinBonus);
		Assert.True(detail.usingGroup.activeSelf);
		NoExceptions();
	}

	[Fact]
	public void CarsAndBuddiesRefuseTooLowLevelAndTooFewCoinsOrDiamonds()
	{
		CarViewHandler car = scene.car;
		car.OpenMenuButton();
		// The level is lowered after the menu opens, so when the scroll lands on car 2 its panel
		// shows the lock group. Even with ample coins and diamonds, neither the purchase nor the
		// use button changes anything.
		SetLevel(7);
		Give(100000, 1000);
		MenuScene.ScrollTo(car.scrollSnapRect, 2);
		Assert.True(car.detailData.lockGroup.activeSelf);
		car.PurchaseButton();
		car.UseButton();
		Assert.False(GameData.localCarMap[2].getHasUnlocked());
		Assert.Equal(0, (int)GameData.localCurrentCar);
		Assert.Equal(100000L, (long)GameData.coin);

		SetLevel(28);
		Give(4999, 99);
		// PurchaseButton acts on currentIndex, so setting the index is enough here and no scroll
		// is needed.
		car.scrollSnapRect.currentIndex = 2;
		// At level 28, car 2 with 4999 coins and car 7 with 99 diamonds are refused with two
		// different messages.
		car.PurchaseButton();
		Assert.Equal(Text(5001), Message());
		car.scrollSnapRect.currentIndex = 7;
		car.PurchaseButton();
		Assert.Equal(Text(5002), Message());
		Assert.False(GameData.localCarMap[2].getHasUnlocked() || GameData.localCarMap[7].getHasUnlocked());

		SetLevel(30);
		// At level 30, 2499 coins and 59 diamonds buy neither buddy 1 nor buddy 5, and nothing is
		// taken from the wallet.
		Give(2499, 59);
		scene.buddy.OpenMenuButton();
		foreach (int buddy in new[] { 1, 5 })
		{
			scene.buddy.scrollSnapRect.currentIndex = buddy;
			scene.buddy.PurchaseButton();
			Assert.False(GameData.localBuddyMap[buddy].getHasUnlocked());
		}
		Assert.Equal(2499L, (long)GameData.coin);
		Assert.Equal(59, (int)GameData.diamond);
		NoExceptions();
	}

	[Fact]
	public void TeammateSeatTakesABuddyLevelsItAndLosesIt()
	{
		// Car 1 is unlocked and chosen. With car 1, seat 1 is refused, as the next test shows.
		GameData.localCarMap[1].setHasUnlocked(true);
		GameData.localCurrentCar = 1;
		GameData.localBuddyMap[0].setHasUnlocked(true);
		GameData.localBuddyMap[3].setHasUnlocked(true);
		TeammateViewHandler team = scene.team;
		team.OpenMenuButton();
		team.SwitchViewButton(0);
		// Seat 0 starts empty, and the picker lists only the two unlocked buddies, 0 and 3.
		Assert.True(team.noneInfo.activeSelf);
		Assert.Equal(2, team.selectBuddyHandler.boxes.Count(b => b.gameObject.activeSelf));
		team.selectBuddyHandler.boxes.First(b => b.data.getId() == 3).SelectButton();
		Assert.Equal(3, (int)GameData.localCurrentTeammateMap[0].getIntValue());

		// Exactly one level-up price is given, so the second press finds 0 coins, is refused, and
		// the level stays 2.
		Give(Formula.getUpBuddyLevelCoinCount(1), 0);
		team.detailInfo.LevelUpBuddyButton();
		Assert.Equal(2, (int)GameData.localBuddyMap[3].getLevel());
		Assert.Equal(0L, (long)GameData.coin);
		team.detailInfo.LevelUpBuddyButton();
		Assert.Equal(Text(5001), Message());
		Assert.Equal(2, (int)GameData.localBuddyMap[3].getLevel());

		team.detailInfo.RemoveButton();
		// Removing the buddy leaves -1 in the seat and shows the none info again.
		Assert.Equal(-1, (int)GameData.localCurrentTeammateMap[0].getIntValue());
		Assert.True(team.noneInfo.activeSelf);
		NoExceptions();
	}

	[Fact]
	public void TeammateSeatsRefuseMissingSeatsAndSeatedBuddies()
	{
		GameData.localCarMap[1].setHasUnlocked(true);
		GameData.localCurrentCar = 1;
		GameData.localBuddyMap[0].setHasUnlocked(true);
		// Buddy 0 is already seated in seat 0 before the menu opens.
		GameData.localCurrentTeammateMap[0].setIntValue(0);
		TeammateViewHandler team = scene.team;
		team.OpenMenuButton();
		team.SwitchViewButton(1);
		Assert.Equal(Text(5012), Message());
		Assert.Equal(0, (int)team.currentView);

		// After the removal the picker lists the one unlocked buddy, which is then seated again.
		// Buddy 3 is unlocked next, and StartButton rebuilds the list to show only buddy 3,
		// because buddy 0 is seated.
		team.detailInfo.RemoveButton();
		Assert.Equal(1, team.selectBuddyHandler.boxes.Count(b => b.gameObject.activeSelf));
		team.selectBuddyHandler.boxes[0].SelectButton();
		GameData.localBuddyMap[3].setHasUnlocked(true);
		team.selectBuddyHandler.StartButton();
		Assert.Equal(3, (int)team.selectBuddyHandler.boxes.Single(b => b.gameObject.activeSelf).data.getId());
		NoExceptions();
	}

	[Fact]
	public void TalentSlotTakesAnUnlockedFreeTalent()
	{
		// At level 9, slot 1 takes talent 4 and shows that talent's name.
		SetLevel(9);
		TalentViewHandler talent = scene.talent;
		talent.OpenMenuButton();
		talent.SelectTalentButton(1);
		talent.boxes.First(b => b.data.getId() == 4).SelectButton();
		Assert.Equal(4, (int)GameData.localCurrentTalentIndexMap[1].getIntValue());
		Assert.Equal(Text(GameDatabase.talentMap[4].getName()), talent.talents[1].baseText.text);

		// The press on talent 5 leaves slot 1 at 4, and talent 5's box shows its block group.
		// Talent 0 ends up in slot 0, marked as selected.
		talent.boxes.First(b => b.data.getId() == 5).SelectButton();
		talent.boxes.First(b => b.data.getId() == 0).SelectButton();
		Assert.Equal(4, (int)GameData.localCurrentTalentIndexMap[1].getIntValue());
		Assert.Equal(0, (int)GameData.localCurrentTalentIndexMap[0].getIntValue());
		Assert.True(talent.boxes.First(b => b.data.getId() == 0).SelectedGroup.activeSelf);
		Assert.True(talent.boxes.First(b => b.data.getId() == 5).blockGroup.activeSelf);
		NoExceptions();
	}

	[Fact]
	public void TopMenusOpenOneAtATime()
	{
		GameData.localCarMap[1].setHasUnlocked(true);
		GameData.localCurrentCar = 1;
		// Each open closes the menu before it once the 0.5 second transition has run. The HUD's
		// empty-screen button shows while a top menu is open, and CloseTopUIInterface hides both.
		scene.menu.OpenMenuButton();
		scene.car.OpenMenuButton();
		Engine.RunSeconds(0.5f);
		Assert.False(scene.menu.group.activeSelf);
		Assert.True(scene.car.group.activeSelf);
		scene.buddy.OpenMenuButton();
		Engine.RunSeconds(0.5f);
		Assert.False(scene.car.group.activeSelf);
		scene.team.OpenMenuButton();
		Engine.RunSeconds(0.5f);
		Assert.False(scene.buddy.group.activeSelf);
		scene.talent.OpenMenuButton();
		Engine.RunSeconds(0.5f);
		Assert.False(scene.team.group.activeSelf);
		Assert.True(scene.talent.group.activeSelf);
		Assert.True(InterfaceManager.instance.emptyScreenButton.activeSelf);
		InterfaceManager.instance.CloseTopUIInterface();
		Engine.RunSeconds(0.5f);
		Assert.False(scene.talent.group.activeSelf);
		Assert.False(InterfaceManager.instance.emptyScreenButton.activeSelf);
		NoExceptions();
	}
}
