// The city loop and the fights, each run from the car's arrival to its reward on the engine
// stand-in, then the rules they rest on (damage, defence, critical, dodge, counter type, respawn costs,
// the boss reward).
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts the game, builds a fresh FightScene and steps the engine with
/// FightScene.RunUntil or Engine.RunSeconds until a fight reaches the state it checks, then asserts
/// on GameData, the battle status and the screens. The fight tests follow one loop each (city
/// entry, street fight, talent, boss, police, death and respawn). The formula tests call Formula
/// directly or set an enemy's stats by hand. Dispose then fails any test whose log holds an
/// exception raised in the fight classes, even when its own asserts passed.
/// </summary>
public class FightTests : GameTest
{
	/// <summary>
	/// Set by Enter or directly by a test; Enemies reads it, so it is valid only after the scene is
	/// built.
	/// </summary>
	FightScene scene;

	/// <summary>
	/// Floor and setup are applied before the scene is built, so the scene and its two seconds of
	/// startup already see them; Enter(3), for example, puts the fight on floor 3.
	/// </summary>
	FightScene Enter(int floor = 1, System.Action setup = null)
	{
		StartGame();
		GameData.SetCurrentFloor(floor);
		if (setup != null) setup();
		scene = new FightScene();
		scene.Enter();
		return scene;
	}

	/// <summary>
	/// A log message counts as a fault only if it contains "Exception" and "at " followed by one of
	/// these names, which matches stack-frame lines; "Police" matches any frame whose name starts
	/// with it.
	/// </summary>
	static readonly string[] area = { "CarController", "SmoothCamera", "BattleManager", "HumanController", "HumanBodyNode", "HumanHpBar",
		"Formula", "AbilityData", "MapBuildingManager", "MapShopInfo", "Police", "PopupRewardHandler", "DeadAnimationHandler",
		"NextDayAnimationHandler", "BossStageAnimationHandler", "TalentLaunchManager", "TalentButtonData", "GameController", "VisualEffectManager" };

	/// <summary>Every test also fails on an exception the engine caught in the fights' own code.</summary>
	public override void Dispose()
	{
		// Faults are gathered before base.Dispose and asserted after it, so the base teardown
		// still runs when the assertion throws.
		string[] faults = Debug.messages.Where(m => m.Contains("Exception") && area.Any(a => m.Contains("at " + a))).ToArray();
		base.Dispose();
		Assert.Empty(faults);
	}

	/// <summary>
	/// Guns, masks and bags together; a boss reward is checked as a rise of exactly one.
	/// </summary>
	static int Items() { return GameData.localGunMap.Count + GameData.localMaskMap.Count + GameData.localBagMap.Count; }
	static long Killed() { return GameData.getCountingData(CountingDataType.TotalKilledEnemies); }
	/// <summary>
	/// Only active pool members; the list is rebuilt on each call, so after deactivating some,
	/// index 0 is the first that remains.
	/// </summary>
	List<HumanController> Enemies() { return scene.battle.enemys.Where(e => e.gameObject.activeSelf).ToList(); }

	[Fact]
	public void EnteringTheCityLoadsItsModelAndStartsTheCarOnceTheDailyRewardCloses()
	{
		// The scene is built without Enter, so the daily reward is still open when the checks
		// below run.
		StartGame();
		scene = new FightScene();
		Engine.RunSeconds(2f);

		Assert.Equal("City_" + Formula.getCityModelIndex() + "(Clone)", scene.battle.cityGroup.name);
		Assert.True(DailyRewardViewHandler.instance.group.activeSelf);
		Assert.Equal(Vector3.zero, scene.car.transform.position);
		Assert.Equal(BattleManager.Status.NonBattle, scene.battle.status);

		// Only closing the daily reward starts the car.
		DailyRewardViewHandler.instance.CloseButton();
		Assert.True(FightScene.RunUntil(() => scene.car.status == AIStatus.Move, 1f));
		Assert.Equal(scene.battle.player.maxHp, scene.battle.player.currentHp);

		// the first floor of the next city (the car held, as after a boss): SwitchCity loads its
		// model and starts the car itself
		scene.car.StopGame();
		// Floor and attention are set to non-default values so that SwitchCity's changes show:
		// attention must fall from 4 to 0 and the city model change to City_2.
		GameData.SetCurrentFloor(10);
		GameData.policeAttentionValue = 4;
		GameController.instance.SwitchCity();
		Assert.True(FightScene.RunUntil(() => scene.battle.cityGroup.name == "City_2(Clone)", 2f));
		Assert.Equal(0, (int)GameData.policeAttentionValue);
		// The car first waits after the switch and only then moves.
		Assert.Equal(AIStatus.Waiting, scene.car.status);
		Assert.True(FightScene.RunUntil(() => scene.car.status == AIStatus.Move, 2f));
	}

	[Fact]
	public void StreetFightPaysEachKillAndTheShopThenCountsDownTheFloorAndDrivesOn()
	{
		Enter();
		long coin = GameData.coin;
		int target = GameData.targetShopCount;

		Assert.True(FightScene.RunUntil(() => scene.battle.status == BattleManager.Status.StartBattle, 5f));
		Assert.Same(scene.shop, scene.car.currentShop);
		int enemies = Enemies().Count;
		Assert.InRange(enemies, 1, 8);
		Assert.True(FightScene.RunUntil(() => scene.car.status == AIStatus.Wait, 60f));

		// Each active enemy counts as one kill, so the kill counter equals the number seen at the
		// start of the fight.
		Assert.Equal(enemies, Killed());
		// With 3 enemies, for example, coin rises by 3 times the kill coin plus one shop coin.
		Assert.Equal(coin + enemies * (long)Formula.getKilledHumanTargetCoin() + (long)Formula.getFinishedShopTargetCoin(), (long)GameData.coin);
		Assert.Equal(target - 1, (int)GameData.targetShopCount);
		Assert.True(FightScene.RunUntil(() => scene.battle.status == BattleManager.Status.StartBattle, 10f));
	}

	[Fact]
	public void TalentInAFightLaunchesAndStartsItsCoolDown()
	{
		Enter();
		HumanController player = scene.battle.player;
		TalentButtonData heal = scene.hud.talentButtons[1];	// slot 1 holds talent 1, the heal
		// Waits until the player has lost at least 5 hp during a battle, so a heal has room to
		// show.
		Assert.True(FightScene.RunUntil(() => player.currentHp <= player.maxHp - 5 && scene.battle.status == BattleManager.Status.StartBattle, 30f));

		double hp = player.currentHp;
		heal.SelectButton();
		// For maxHp 100, hp 90 and talent damage 2, the heal gives min(100, 90 + 10 + 2) = 100.
		Assert.Equal(System.Math.Min(player.maxHp, hp + player.maxHp * 0.1 + player.currentTalentDamage), (double)player.currentHp, 6);
		Assert.False(heal.talentButton.interactable);

		hp = player.currentHp;
		// A second press during the cool-down must not heal.
		heal.SelectButton();
		Assert.Equal(hp, (double)player.currentHp);
		// Waits the talent's cool-down plus a 0.1 s margin.
		Engine.RunSeconds((float)GameDatabase.talentMap[1].getCdTime() + 0.1f);
		Assert.True(heal.talentButton.interactable);
	}

	[Fact]
	public void BossFightOpensTheChestsAndItsItemMovesOnToTheNextCity()
	{
		Enter(3);
		// With no target shops left, the boss button can start the boss fight.
		GameData.targetShopCount = 0;
		int items = Items();

		scene.hud.BossBattleButton();
		Assert.True(FightScene.RunUntil(() => scene.battle.status == BattleManager.Status.StartBossBattle, 10f));
		Assert.Same(scene.station, scene.car.currentShop);
		Assert.Equal(RoleType.Boss, scene.battle.enemys[0].roleType);
		Assert.True(FightScene.RunUntil(() => PopupRewardHandler.instance.group.activeSelf, 60f));

		Assert.Equal(1, Killed());
		// The boss kill adds exactly one item before any chest is chosen.
		Assert.Equal(items + 1, Items());
		Assert.Equal(4, (int)GameData.currentFloor);
		Assert.Equal(Formula.getNextFloorTargetCount(), GameData.targetShopCount);

		Engine.RunSeconds(2f);
		PopupRewardHandler.instance.SelectButton(2);
		Engine.RunSeconds(4f);
		PopupRewardHandler.instance.CloseButton();
		Assert.True(FightScene.RunUntil(() => scene.car.status == AIStatus.Move, 10f));
		// Choosing and closing a chest leaves the count at items + 1, so the reward is counted
		// once.
		Assert.Equal(items + 1, Items());
	}

	[Fact]
	public void FiveStarsOfPoliceAttentionBringThePoliceWhoseDefeatPaysExp()
	{
		Enter();
		GameData.targetShopCount = 10;
		// Attention is set to 25 and must be back at 0 once the police battle starts.
		GameData.policeAttentionValue = 25;
		Assert.True(FightScene.RunUntil(() => scene.battle.status == BattleManager.Status.StartPoliceBattle, 60f));
		Assert.Equal(0, (int)GameData.policeAttentionValue);
		Assert.Equal(SmoothCamera.instance.attackCameraSpeed, SmoothCamera.instance.speed);	// the camera is on the police
		// Police are counted at the start, so the kill counter must rise by exactly that number.
		int police = scene.battle.polices.Count(p => p.gameObject.activeSelf);
		long killed = Killed();
		int exp = GameData.exp;

		Assert.True(FightScene.RunUntil(() => scene.battle.status == BattleManager.Status.NonBattle, 60f));
		Assert.Equal(AIStatus.Wait, scene.car.status);
		Assert.Equal(killed + police, Killed());
		// Exp may arrive after the battle ends, so the test waits up to 5 s for it.
		Assert.True(FightScene.RunUntil(() => GameData.exp != exp, 5f));
		Assert.Equal(exp + Formula.getKilledPoliceExp(), (int)GameData.exp);
	}

	[Fact]
	public void DeathInTheStreetRespawnsTheCarAfterTheCountdown()
	{
		// On floor 31 the test expects the player to lose the street fight.
		Enter(31);
		Assert.True(FightScene.RunUntil(() => scene.battle.status == BattleManager.Status.StopBattle, 60f));
		Assert.True(DeadAnimationHandler.instance.group.activeSelf);

		Assert.True(FightScene.RunUntil(() => scene.battle.status == BattleManager.Status.NonBattle, 10f));
		Assert.False(DeadAnimationHandler.instance.group.activeSelf);
		Assert.Equal(scene.battle.player.maxHp, scene.battle.player.currentHp);
		Assert.True(FightScene.RunUntil(() => scene.car.status == AIStatus.Move, 2f));
	}

	/// <summary>Loses a boss fight (floor 30's boss is far too strong) and waits for the respawn panel.</summary>
	void LoseTheBossFight()
	{
		Enter(30);
		GameData.targetShopCount = 0;
		// Attention 3 lets the respawn tests check that a respawn keeps it and closing resets it.
		GameData.policeAttentionValue = 3;
		scene.hud.BossBattleButton();
		Assert.True(FightScene.RunUntil(() => scene.battle.status == BattleManager.Status.StopBossBattle, 60f));
		Assert.True(FightScene.RunUntil(() => DeadAnimationHandler.instance.respwaningGroup.activeSelf, 5f));
	}

	[Theory]
	[InlineData("diamond")]
	[InlineData("potion")]
	[InlineData("video")]
	[InlineData("close")]
	public void BossDeathRespawnsTakingItsCostOrGoesBackToTheCity(string how)
	{
		LoseTheBossFight();
		GameData.AddDiamond(100);
		// The displayed balance is raised separately, in step with the real one.
		GameData.displayDiamond += 100;
		GameData.AddConsumeItemValue(ConsumeItemType.RespawningPotion, 2);
		int cost = scene.battle.getRespwaningDiamondCost();
		// With 100 diamonds and a cost of 10, the diamond route leaves 90, the potion route leaves
		// 1 of 2 potions, and closing resets attention to 0.
		Assert.Equal(10, cost);

		if (how == "diamond") scene.battle.RespwaningButtonByDiamond();
		if (how == "potion") scene.battle.RespwaningButtonByPotion();
		if (how == "video") scene.battle.RespwaningButtonByVideo();
		if (how == "close") scene.battle.RespwaningCloseButton();

		Assert.Equal(how == "diamond" ? 100 - cost : 100, (int)GameData.diamond);
		Assert.Equal(how == "potion" ? 1 : 2, (int)GameData.getConsumeItemValue(ConsumeItemType.RespawningPotion));
		Assert.Equal(how == "close" ? BattleManager.Status.NonBattle : BattleManager.Status.StartBossBattle, scene.battle.status);
		Assert.Equal(how == "close" ? 0 : 3, (int)GameData.policeAttentionValue);
		Assert.Equal(scene.battle.player.maxHp, scene.battle.player.currentHp);
		Assert.False(DeadAnimationHandler.instance.group.activeSelf);
	}

	[Theory]
	[InlineData("diamond")]
	[InlineData("potion")]
	public void ARespawnThatCantBePaidIsRefused(string how)
	{
		LoseTheBossFight();
		// Brings the balance to exactly 9, one below the cost of 10; no potions were added, so
		// both routes lack the means.
		GameData.AddDiamond(9 - GameData.diamond);
		GameData.displayDiamond = 9;

		if (how == "diamond") scene.battle.RespwaningButtonByDiamond();
		if (how == "potion") scene.battle.RespwaningButtonByPotion();
		// Lets the refusal message appear before it is read.
		Engine.RunSeconds(0.3f);

		Assert.Equal(9, (int)GameData.diamond);
		Assert.Equal(0, (int)GameData.getConsumeItemValue(ConsumeItemType.RespawningPotion));
		Assert.Equal(BattleManager.Status.StopBossBattle, scene.battle.status);
		Assert.True(DeadAnimationHandler.instance.respwaningGroup.activeSelf);
		// Each route must show its own language entry.
		Assert.Equal(GameLanguageManager.languageMap[how == "diamond" ? 5002 : 5006], PopupMessageHandler.instance.messageText.text);
	}

	[Fact]
	public void WithAutoCallBossTheRewardIsGrantedWithoutTheChests()
	{
		Enter(3);
		GameData.targetShopCount = 0;
		// With auto-call on, the boss fight runs and pays without the button or the chest popup.
		scene.hud.SetAutoCallBoss(true);
		int items = Items();

		Assert.True(FightScene.RunUntil(() => GameData.currentFloor == 4, 60f));
		Assert.Equal(items + 1, Items());
		Assert.False(PopupRewardHandler.instance.group.activeSelf);
		Assert.True(FightScene.RunUntil(() => scene.car.status == AIStatus.Move, 10f));
	}

	[Theory]
	[InlineData(10, 10, 0, 5)]     // defence d against damage d halves it
	[InlineData(10, 0, 1, 15)]     // counter types 1 and 2 multiply
	[InlineData(10, 0, 2, 20)]
	[InlineData(10, 10, -1, 1)]    // a resisted gun (-1) does 1%, and every hit does at least 1
	[InlineData(10, 0, -2, 1)]
	public void RealDamageFallsWithDefenceAndFollowsTheCounterType(double damage, double defence, int counter, double expected)
	{
		// Compared to 6 decimal places.
		Assert.Equal(expected, (double)Formula.getRealDamage(damage, defence, counter), 6);
	}

	[Fact]
	public void AShotIsCriticalResistedByTheEnemysStrengthOrDodged()
	{
		// a gun whose every shot is critical, +50% critical damage
		Enter(1, () => GameData.localCurrentGun.setSpecialEffectMap(new Dictionary<ObscuredInt, DataObject.UserItemEquipmentType> {
			{ 0, Effect(0, EquipmentSpecialType.CriticalRate, 100) }, { 1, Effect(1, EquipmentSpecialType.CriticalDamage, 50) } }));
		Assert.True(FightScene.RunUntil(() => scene.battle.status == BattleManager.Status.StartBattle, 5f));
		// Keeps one enemy, so every shot hits it.
		foreach (HumanController e in Enemies().Skip(1)) e.gameObject.SetActive(false);
		HumanController enemy = Enemies()[0], player = scene.battle.player;
		enemy.TestingInitCustomSetting(EnemyType.Staff, 0, StrengthType.None, 1000, 1, 0, 0, 0);
		Assert.True(FightScene.RunUntil(() => enemy.currentHp < 1000, 10f));
		double attack = player.currentAttack * GameDatabase.gunInformationMap[player.equipmentData.weaponIndex].getDamageRate();
		// The expected hit is 2.5 times the gun-adjusted attack: attack 20 at damage rate 1 feeds
		// 50 into getRealDamage with defence and counter type 0.
		Assert.Equal((double)Formula.getRealDamage(attack * 2.5, 0, 0), 1000 - enemy.currentHp, 6);

		// strong against this gun (counter type -1): one point a hit
		enemy.TestingInitCustomSetting(EnemyType.Staff, 0, (StrengthType)((int)player.equipmentData.weaponIndex + 1), 1000, 1, 0, 0, 0);
		Assert.True(FightScene.RunUntil(() => enemy.currentHp < 1000, 10f));
		// RunUntil stops at the first frame with damage, so 999 is one hit of one point.
		Assert.Equal(999, (double)enemy.currentHp);

		// dodge 100: every shot misses
		enemy.TestingInitCustomSetting(EnemyType.Staff, 0, StrengthType.None, 1000, 1, 0, 0, 100);
		// Five seconds of fire leave the 1000 hp untouched.
		Engine.RunSeconds(5f);
		Assert.Equal(1000, (double)enemy.currentHp);
	}

	/// <summary>
	/// Builds one special effect; the ids match the dictionary keys they are stored under.
	/// </summary>
	static DataObject.UserItemEquipmentType Effect(int id, EquipmentSpecialType type, int value)
	{
		DataObject.UserItemEquipmentType effect = new DataObject.UserItemEquipmentType();
		effect.setId(id);
		effect.setSpecialtype((int)type);
		effect.setSpecialValue(value);
		return effect;
	}
}
