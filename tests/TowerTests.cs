// The tower and the underground through their buttons: floors, rooms, helpers, income, chips and
// travel, stocks, sic bo, the slot machine and the map reset.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The constructor starts the game and builds a fresh TowerScene for every test. The tests then
/// drive the views only through their button methods and engine time.
/// </summary>
public class TowerTests : GameTest
{
	readonly TowerScene scene;
	readonly TowerViewHandler tower;

	public TowerTests()
	{
		StartGame();
		scene = new TowerScene();
		tower = scene.tower;
	}

	public override void Dispose()
	{
		// A Fixed source set by one test is replaced, and keepSource is cleared, so the next test
		// draws from an ordinary System.Random. Tests do not run in parallel, so the static is
		// never shared at once.
		Random.source = new System.Random();
		Random.keepSource = false;
		base.Dispose();
	}

	/// <summary>Draws that always give the value, kept within the asked range.</summary>
	class Fixed : System.Random
	{
		public int value;
		public Fixed(int v) { value = v; }
		/// <summary>
		/// The result is the set value clamped to [min, max - 1], since max is exclusive. For
		/// example, with value 40, Next(30, 50) gives 40; with value 9, Next(1, 7) gives 6; with
		/// value 0, Next(1, 7) gives 1.
		/// </summary>
		public override int Next(int min, int max) { return System.Math.Max(min, System.Math.Min(value, max - 1)); }
	}

	/// <summary>
	/// This adds the difference, which is negative when lowering: Give(1000, 100) from 300 coins
	/// adds 700. It also sets the display values, so displayed and real amounts start equal.
	/// </summary>
	static void Give(long coin, int chips)
	{
		GameData.AddCoin(coin - GameData.coin);
		GameData.displayCoin = coin;
		GameData.AddSpecialPoint(chips - GameData.specialPoint);
		GameData.displaySpecialPoint = chips;
	}

	/// <summary>
	/// The floor is marked unlocked and given the item id. The tests use -1 for an unlocked floor
	/// with no room on it.
	/// </summary>
	static void Room(int floor, int itemId)
	{
		GameData.localTowerMap[floor].setHasUnlocked(true);
		GameData.localTowerMap[floor].setItemId(itemId);
	}

	void NoExceptions()
	{
		// Most tests end with this after running engine time, so any logged message starting with
		// "Exception" fails them.
		Assert.DoesNotContain(Debug.messages, m => m.StartsWith("Exception"));
	}

	[Fact]
	public void StartButtonOpensTheTowerBuiltFromTheMap()
	{
		// Floor 0 holds room 6 and floor 1 is empty. The checks expect box 0 named from item 6's
		// text id, box 1 showing emptyMesh and box 2 hidden.
		Room(0, 6);
		Room(1, -1);
		tower.StartButton();
		Engine.RunSeconds(1f);
		NoExceptions();
		Assert.True(tower.group.activeSelf);
		Assert.Same(GameData.localTowerMap[1], tower.boxes[1].data);
		Assert.Equal("2/F  t80007", tower.boxes[0].nameText.text);
		Assert.Same(tower.meshs[6], tower.boxes[0].mesh.mesh);
		Assert.Same(tower.emptyMesh, tower.boxes[1].mesh.mesh);
		Assert.False(tower.boxes[2].gameObject.activeSelf);
	}

	[Fact]
	public void PurchaseFloorTakesCoinsAndChipsAfterConfirming()
	{
		Room(0, 6);
		Give(1000, 100);
		// Pressing the button charges nothing: the floor is still locked until Confirm. The test's
		// cost comment gives 1000 - 300 = 700 coins and 100 - 15 = 85 chips.
		tower.PurchaseFloorButton();
		Assert.False(GameData.localTowerMap[1].getHasUnlocked());
		scene.Confirm();
		// the second floor costs 100 + 200 coins and 5 + 10 chips
		Assert.Equal(700L, (long)GameData.coin);
		Assert.Equal(85, (int)GameData.specialPoint);
		Assert.True(GameData.localTowerMap[1].getHasUnlocked());
		Assert.Equal(-1, (int)GameData.localTowerMap[1].getItemId());
		// Four seconds of engine time let the new floor's box appear and isBuildDone become true.
		Engine.RunSeconds(4f);
		NoExceptions();
		Assert.True(tower.boxes[1].gameObject.activeSelf);
		Assert.True(tower.isBuildDone);
	}

	[Fact]
	public void PurchaseFloorRefusesWhatThePlayerCannotPay()
	{
		// With 4 chips the refusal is 5004. With 99 coins it is 5001, and the coins stay at 99.
		// With floors 0 to 14 all unlocked it is 5007.
		Give(1000, 4);
		tower.PurchaseFloorButton();
		scene.Confirm();
		Assert.Equal(GameLanguageManager.languageMap[5004], scene.Message());
		Give(99, 100);
		tower.PurchaseFloorButton();
		scene.Confirm();
		Assert.Equal(GameLanguageManager.languageMap[5001], scene.Message());
		Assert.False(GameData.localTowerMap[0].getHasUnlocked());
		Assert.Equal(99L, (long)GameData.coin);
		for (int i = 0; i < 15; i++) Room(i, -1);
		tower.PurchaseFloorButton();
		Assert.Equal(GameLanguageManager.languageMap[5007], scene.Message());
	}

	[Fact]
	public void CreateRoomBuildsOnAnEmptyFloorForChips()
	{
		Room(0, -1);
		// The room costs 200 of the 300 chips, leaving 100, and the create panel closes after the
		// purchase.
		Give(0, 300);
		tower.boxes[0].data = GameData.localTowerMap[0];
		tower.boxes[0].SelectButton();
		Assert.True(tower.createRoomHandler.gameObject.activeSelf);
		TowerViewCreateRoomBoxData dodge = tower.createRoomHandler.boxes.First(b => b.data.getId() == 6);
		dodge.SelectButton();
		scene.Confirm();
		Assert.Equal(100, (int)GameData.specialPoint);
		Assert.Equal(6, (int)GameData.localTowerMap[0].getItemId());
		Assert.False(tower.createRoomHandler.gameObject.activeSelf);
		// a room already built is no longer offered
		tower.createRoomHandler.StartButton(1);
		Assert.DoesNotContain(tower.createRoomHandler.boxes, b => b.gameObject.activeSelf && b.data.getId() == 6);
		NoExceptions();
	}

	[Fact]
	public void LevelUpAndHelperRaiseTheRoomsBonusOnThePlayer()
	{
		Room(0, 6);
		Give(0, 30);
		// The base dodge is read before the first level-up. Level 2 then gives 2 over it for 20 of
		// the 30 chips, and the next level-up at 40 chips is refused with 10 left.
		int dodge = player.currentDodgeRate;
		tower.buildingInfoHandler.StartButton(0);
		tower.buildingInfoHandler.LevelUpButton();
		Assert.Equal(2, (int)GameData.localTowerMap[0].getLevel());
		Assert.Equal(10, (int)GameData.specialPoint);
		Assert.Equal(dodge + 2, (int)player.currentDodgeRate);
		// level 2 costs 40 chips: refused
		tower.buildingInfoHandler.LevelUpButton();
		Assert.Equal(GameLanguageManager.languageMap[5004], scene.Message());
		Assert.Equal(2, (int)GameData.localTowerMap[0].getLevel());

		GameData.localBuddyMap.Values.First().setHasUnlocked(true);
		tower.buildingInfoHandler.SelectBuddyButton();
		// Box 0 is expected to be the first buddy in localBuddyMap, the one unlocked just above.
		TowerViewSelectBuddyBoxData buddy = tower.buildingInfoHandler.boxes[0];
		buddy.SelectButton();
		Assert.Equal((int)buddy.data.getId(), (int)GameData.localTowerMap[0].getAssignId());
		// dodge room: 1 per level, 3 more with a helper
		Assert.Equal(dodge + 2 + 3, (int)player.currentDodgeRate);
		tower.buildingInfoHandler.RemoveButton();
		Assert.Equal(-1, (int)GameData.localTowerMap[0].getAssignId());
		NoExceptions();
	}

	HumanController player { get { return scene.player; } }

	[Fact]
	public void ShopRoomPaysWhenItsTimerHasRunOut()
	{
		Room(0, -1);
		Give(0, 100);
		// Tab 2 of the create panel is where the test finds shop 9 and builds it on empty floor 0.
		tower.createRoomHandler.StartButton(0);
		tower.createRoomHandler.SwitchButton(2);
		tower.createRoomHandler.boxes.First(b => b.data.getId() == 9).SelectButton();
		scene.Confirm();
		tower.group.SetActive(true);
		TowerBuildingBoxData shop = tower.boxes[0];
		// One refresh leaves the button hidden. After towerShopGetCoinTime more it shows, and
		// collecting pays 100 at level 1, sets the count to that time and hides the button again.
		tower.RefreshShopTime();
		Assert.False(shop.actionButton.gameObject.activeSelf);
		for (int i = 0; i < Formula.towerShopGetCoinTime; i++) tower.RefreshShopTime();
		Assert.True(shop.actionButton.gameObject.activeSelf);
		shop.ActionButton();
		// shop 9 pays 100 per level
		Assert.Equal(100L, (long)GameData.coin);
		Assert.Equal(100L, (long)GameData.getCountingData(CountingDataType.ShopRevenus));
		Assert.Equal((int)Formula.towerShopGetCoinTime, (int)GameData.localTowerMap[0].getCount());
		Assert.False(shop.actionButton.gameObject.activeSelf);
		NoExceptions();
	}

	[Fact]
	public void ChipPanelBlocksDraggingWhileOpen()
	{
		tower.purchaseChipHandler.StartButton();
		// Dragging is refused only while the chip panel is open.
		Assert.False(tower.CanDrag());
		tower.purchaseChipHandler.CloseButton();
		Assert.True(tower.CanDrag());
	}

	[Fact]
	public void TravelFromCityFiveResetsTheRunAndGrantsChips()
	{
		// From floor 4 travel is refused with 5008 and the coins are kept. From floor 5 the coins
		// go to 0, the gun returns to level 1 and the floor to 1 after 0.6 seconds.
		GameData.SetCurrentFloor(4);
		Give(5000, 10);
		tower.travelHandler.TravelButton();
		Assert.Equal(GameLanguageManager.languageMap[5008], scene.Message());
		Assert.Equal(5000L, (long)GameData.coin);

		GameData.SetCurrentFloor(5);
		GameData.localCurrentGun.setLevel(7);
		// The reward is computed before the button is pressed, with the gun at level 7, which is
		// the state the button sees.
		int reward = Formula.getReturnStartCityTravelPoint();
		tower.travelHandler.TravelButton();
		Assert.Equal(0L, (long)GameData.coin);
		Assert.Equal(10 + reward, (int)GameData.specialPoint);
		Assert.Equal(1, (int)GameData.localCurrentGun.getLevel());
		Engine.RunSeconds(0.6f);
		Assert.Equal(1, (int)GameData.currentFloor);
		NoExceptions();
	}

	[Fact]
	public void MapResetGrantsTheChipsItShowsAndGoesBackToFloorOne()
	{
		GameData.SetCurrentFloor(6);
		Give(0, 0);
		scene.map.group.SetActive(false);
		scene.map.OpenMenuButton();
		scene.map.ResetButton();
		// From floor 6 the reset gives 6 times GameData.level chips, starting from 0. The reward
		// text must show that same number.
		Assert.Equal(6 * (int)GameData.level, (int)GameData.specialPoint);
		Assert.Equal(GameData.specialPoint.ToString(), scene.map.specialPointReward.text);
		Engine.RunSeconds(0.6f);
		Assert.Equal(1, (int)GameData.currentFloor);
		NoExceptions();
	}

	[Fact]
	public void StocksBuyAndSellAtTheChartsPrice()
	{
		// Every draw returns 40 within its range. Thirty shares at 40 cost 1200, so 1000 coins are
		// refused and 2000 leave 800. At 47 the sale pays 30 × 47 = 1410, giving 2210, which is
		// 2000 + 30 × 7.
		Random.source = new Fixed(40);
		GameData.localStockMap[0].setCurrentValue(40);
		Give(1000, 0);
		tower.stockViewHandler.OpenButton();
		StockAnimationHandler stock = tower.stockViewHandler.stockAnimations[0];
		stock.BuyButton();
		Assert.Equal(GameLanguageManager.languageMap[5001], scene.Message());
		Assert.False(GameData.localStockMap[0].getHasBought());

		Give(2000, 0);
		stock.BuyButton();
		Assert.Equal(2000L - 30 * 40, (long)GameData.coin);
		Assert.True(GameData.localStockMap[0].getHasBought());
		Assert.Equal(40, (int)GameData.localStockMap[0].getBoughtValue());
		((Fixed)Random.source).value = 47;
		tower.stockViewHandler.RefreshStock();
		stock.SellButton();
		Assert.Equal(2000L + 30 * 7, (long)GameData.coin);
		Assert.Equal(30L * 7, (long)GameData.getCountingData(CountingDataType.StockRevenue));
		Assert.False(GameData.localStockMap[0].getHasBought());
		NoExceptions();
	}

	[Fact]
	public void SicBoPaysATripleBeforeSmallOrBig()
	{
		SicBoGameHandler sicBo = tower.sicBoGameHandler;
		Give(20000, 0);
		Room(0, (int)CommonDataType.TowerUnLockType.GXSZ);
		tower.boxes[0].data = GameData.localTowerMap[0];
		tower.boxes[0].SelectButton();
		Assert.True(sicBo.gameObject.activeSelf);
		// Starting with no stake is refused with 5010.
		sicBo.StartButton();
		Assert.Equal(GameLanguageManager.languageMap[5010], scene.Message());
		// Going by the settlement below, coin button 2 stakes 1000 on box 0 (small), button 1
		// stakes 500 on box 1 (big), and button 0 stakes 100 on box 2 (triple).
		sicBo.SwitchSelectedCoinButton(2);
		sicBo.SelectInvestBox(0);
		sicBo.SwitchSelectedCoinButton(1);
		sicBo.SelectInvestBox(1);
		sicBo.SwitchSelectedCoinButton(0);
		sicBo.SelectInvestBox(2);
		// Every die draws 3. Random.keepSource is set with the source, as in the other sic bo
		// roll, and Dispose clears both.
		Random.source = new Fixed(3);
		Random.keepSource = true;
		sicBo.StartButton();
		Engine.RunSeconds(4.5f);
		// 3-3-3 is any triple: 100 x3 won, small 1000 and big 500 lost
		long revenue = 300 - 1000 - 500;
		Assert.Equal(20000L + revenue, (long)GameData.coin);
		// displayCoin matches the coins only once the round is ended.
		sicBo.EndGameButton();
		Assert.Equal(20000L + revenue, (long)GameData.displayCoin);
		Assert.Equal(revenue, (long)GameData.getCountingData(CountingDataType.SicBoGameRevenue));
		NoExceptions();
	}

	[Fact]
	public void SicBoRefusesAStakeAboveTheCoinsOrTheLimit()
	{
		SicBoGameHandler sicBo = tower.sicBoGameHandler;
		Give(900, 0);
		sicBo.OpenButton();
		sicBo.SwitchSelectedCoinButton(2);
		sicBo.SelectInvestBox(0);
		Assert.Equal(GameLanguageManager.languageMap[5001], scene.Message());
		Assert.Equal(0L, (long)sicBo.totalInvest);
		Give(20000, 0);
		// Each press stakes 1000 on box 1. The first ten reach the 10000 limit, and the eleventh
		// is refused with 5011 followed by the limit.
		for (int i = 0; i < 11; i++) sicBo.SelectInvestBox(1);
		Assert.Equal(GameLanguageManager.languageMap[5011] + ": 10000", scene.Message());
		Assert.Equal(10000L, (long)sicBo.totalInvest);
		sicBo.CleanButton();
		Assert.Equal(0L, (long)sicBo.totalInvest);
	}

	[Fact]
	public void SicBoCountsTenAsSmallAndSettlesARepeatedRoundOnce()
	{
		SicBoGameHandler sicBo = tower.sicBoGameHandler;
		Give(20000, 0);
		sicBo.OpenButton();
		sicBo.SwitchSelectedCoinButton(2);
		sicBo.SelectInvestBox(0);
		// The first die draws 4 and stops within three seconds. The draw then turns to 3 for the
		// other two dice, giving 4 + 3 + 3 = 10.
		Fixed draw = new Fixed(4);
		Random.source = draw;
		Random.keepSource = true;
		sicBo.StartButton();
		Engine.RunSeconds(3f);	// the first die has stopped on 4
		draw.value = 3;
		Engine.RunSeconds(1.5f);
		// 4-3-3 is ten, which is small: 1000 won
		Assert.Equal(21000L, (long)GameData.coin);

		// again without ending the round: a stake while the dice roll is refused, 2-2-2 loses 1000
		draw.value = 2;
		// The round is started again without EndGameButton. The stake at 3.2 seconds is refused,
		// so totalInvest stays 1000, and the 2-2-2 loss takes the coins from 21000 to 20000,
		// counted once.
		sicBo.StartButton();
		Engine.RunSeconds(3.2f);
		sicBo.SelectInvestBox(1);
		Assert.Equal(1000L, (long)sicBo.totalInvest);
		Engine.RunSeconds(1.3f);
		Assert.Equal(20000L, (long)GameData.coin);
		sicBo.EndGameButton();
		Assert.Equal(20000L, (long)GameData.displayCoin);
		NoExceptions();
	}

	void Spin(params int[] items)
	{
		SlotMachineHandler slot = tower.slotMachineHandler;
		// The draw starts at the first item before the spin. Each reel then gets its own value, is
		// stopped after one second and given half a second. Three more seconds let the result
		// settle, about 7.5 seconds in all.
		Fixed draw = new Fixed(items[0]);
		Random.source = draw;
		slot.StartButton();
		for (int i = 0; i < 3; i++)
		{
			draw.value = items[i];
			Engine.RunSeconds(1f);
			slot.machineBoxes[i].StopAnimation();
			Engine.RunSeconds(0.5f);
		}
		Engine.RunSeconds(3f);
	}

	[Theory]
	[InlineData(5, 5, 5, 9000)]
	[InlineData(1, 3, 1, 1000)]
	[InlineData(1, 2, 3, -1000)]
	public void SlotMachinePaysThreeOrTwoEqualItemsOnTheStake(int a, int b, int c, long revenue)
	{
		SlotMachineHandler slot = tower.slotMachineHandler;
		Give(5000, 0);
		Room(0, (int)CommonDataType.TowerUnLockType.HJJ);
		tower.boxes[0].data = GameData.localTowerMap[0];
		tower.boxes[0].SelectButton();
		Assert.True(slot.gameObject.activeSelf);
		slot.SwitchBetButton(2);
		Spin(a, b, c);
		// Items 1 to 5 lie within the draw range, so the clamp in Fixed leaves each reel on the
		// asked item.
		Assert.Equal(new[] { a, b, c }, slot.machineBoxes.Select(m => m.currentItemId).ToArray());
		Assert.Equal(5000L + revenue, (long)GameData.coin);
		Assert.Equal(5000L + revenue, (long)GameData.displayCoin);
		Assert.Equal(revenue, (long)GameData.getCountingData(CountingDataType.SlotMachineRevenue));
		NoExceptions();
	}

	[Fact]
	public void SlotMachineRefusesAStakeAboveTheCoins()
	{
		SlotMachineHandler slot = tower.slotMachineHandler;
		Give(400, 0);
		slot.OpenButton();
		// Bet button 1 costs more than the 400 coins, so the spin is refused with 5001 and the
		// coins stay at 400. getIsDoneCount reads 3, the number of reels.
		slot.SwitchBetButton(1);
		slot.StartButton();
		Assert.Equal(GameLanguageManager.languageMap[5001], scene.Message());
		Assert.Equal(400L, (long)GameData.coin);
		Assert.Equal(3, slot.getIsDoneCount());
	}

	[Fact]
	public void UndergroundOpensAndBuysAFloorForItsPrice()
	{
		UndergroundViewHandler underground = scene.underground;
		underground.OpenMenuButton();
		Assert.True(underground.group.activeSelf);
		// Floors 0 and 1 show and floor 2 is hidden, so floor 2 is the next one to buy.
		Assert.True(underground.boxes[1].gameObject.activeSelf);
		Assert.False(underground.boxes[2].gameObject.activeSelf);
		Give(10000, 50);
		underground.PurchaseFloorButton();
		scene.Confirm();
		// 50 chips are short of the 100 needed, so the refusal is 5004. With 500 chips the
		// purchase leaves 400 chips and 10000 - 3220 coins.
		Assert.Equal(GameLanguageManager.languageMap[5004], scene.Message());
		Assert.False(GameData.localUndergroundMap[2].getHasUnlocked());
		Give(10000, 500);
		underground.PurchaseFloorButton();
		scene.Confirm();
		// the third floor costs 20 + 2 * 1600 coins and 20 + 2 * 40 chips
		Assert.True(GameData.localUndergroundMap[2].getHasUnlocked());
		Assert.Equal(10000L - 3220, (long)GameData.coin);
		Assert.Equal(400, (int)GameData.specialPoint);
		Assert.True(underground.boxes[2].gameObject.activeSelf);
		NoExceptions();
	}

	[Fact]
	public void UndergroundRoomsAreBuiltOpenedAndRemoved()
	{
		UndergroundViewHandler underground = scene.underground;
		Give(0, 100);
		underground.OpenMenuButton();
		UndergroundFloorBoxData floor = underground.boxes[1];
		// Selecting empty slot 2 of floor 1 opens the create panel. Box 3 builds item 3 there for
		// 5 chips, 100 down to 95. Selecting the slot again opens the info panel, whose remove
		// clears it.
		floor.SelectRoom(2);
		Assert.True(underground.createRoomHandler.gameObject.activeSelf);
		underground.createRoomHandler.boxes[3].PurchaseButton();
		DataObject.UserUnlockItem room = GameData.localUndergroundMap[1].getUserRoomMap()[2];
		Assert.True(room.getHasUnlocked());
		Assert.Equal(3, (int)room.getItemId());
		Assert.Equal(95, (int)GameData.specialPoint);
		floor.SelectRoom(2);
		Assert.True(underground.buildingInfoHandler.gameObject.activeSelf);
		underground.buildingInfoHandler.RemoveButton();
		Assert.False(room.getHasUnlocked());
		Assert.Equal(-1, (int)room.getItemId());
		// Room 0 of floor 0 opens the stock view that the underground shares with the tower.
		underground.boxes[0].SelectRoom(0);
		Assert.True(underground.stockViewHandler.gameObject.activeSelf);
		Engine.RunSeconds(1f);
		NoExceptions();
	}

	[Fact]
	public void UndergroundBonusTextShowsTheRoomsOfEachKindTimesItsValue()
	{
		UndergroundViewHandler underground = scene.underground;
		Give(0, 100);
		underground.OpenMenuButton();
		// With no rooms the text reads "0 %", with a space. After building it reads the number
		// followed directly by "%", so for an add value of 5, two rooms show "10%".
		Assert.Equal("0 %", underground.bonusText[3].text);
		foreach (int slot in new[] { 1, 2 })
		{
			underground.boxes[1].SelectRoom(slot);
			underground.createRoomHandler.boxes[3].PurchaseButton();
		}
		Engine.RunSeconds(1.5f);
		Assert.Equal(2 * GameDatabase.undergroundBuildingMap[3].getAddValue() + "%", underground.bonusText[3].text);
		NoExceptions();
	}
}
