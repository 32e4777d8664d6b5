// The objects the tower and underground scenes hold: the tower view with its floors, room panels,
// stock, sic bo and slot machine panels; the underground view; the battle side they call into
// (BattleManager with car and player, the HUD, popup, effects, loading, camera, next-day animation,
// the top menus that opening the tower closes). Engine-type fields (Text, Image, Button, GameObject,
// Transform ...) are filled by Wire with child objects, as the scene would hold them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using static SceneObjects;

/// <summary>
/// TowerTests builds this after StartGame, because GameData.localBuddyMap and the GameDatabase map
/// counts decide how many panel boxes and meshes are made.
/// </summary>
public class TowerScene
{
	public readonly TowerViewHandler tower;
	public readonly UndergroundViewHandler underground;
	public readonly HumanController player;
	public readonly PopupMessageHandler popup;
	public readonly MapViewHandler map;
	/// <summary>
	/// There are six sprites named dice_1 to dice_6, at list indexes 0 to 5, handed to the sic bo
	/// panel.
	/// </summary>
	public readonly List<Sprite> dice = new List<Sprite>();

	public TowerScene()
	{
		// The real table is replaced by "t" plus the id for each half-open range; for example,
		// 80007 maps to "t80007", the room name the tower test expects. Ids outside these ranges
		// are absent.
		GameLanguageManager.languageMap = new Dictionary<int, string>();
		foreach (int[] r in new[] { new[] { 1000, 10000 }, new[] { 80000, 80100 }, new[] { 90000, 90100 }, new[] { 51000, 51100 }, new[] { 400000, 400200 } })
			for (int i = r[0]; i < r[1]; i++) GameLanguageManager.languageMap[i] = "t" + i;

		Obj<SoundHandler>();
		foreach (Type t in new[] { typeof(TeammateViewHandler), typeof(MenuManager), typeof(SettingViewHandler), typeof(ShopViewHandler),
			typeof(CarViewHandler), typeof(BuddyViewHandler), typeof(TalentViewHandler) })
		{
			// Each listed type must have a public field named group holding a GameObject. The
			// reflection read, the cast and SetActive depend on it.
			Component c = Obj(t, 3, false);
			((GameObject)t.GetField("group").GetValue(c)).SetActive(false);
		}
		InterfaceManager hud = Obj<InterfaceManager>(8, false);
		hud.canvas.worldCamera = Obj<Camera>();
		hud.playerInfo = Obj<InterfaceInfoData>();
		// The HUD gets an empty array of talent buttons rather than none.
		hud.talentButtons = new TalentButtonData[0];
		for (int i = 0; i < 5; i++) hud.floorGroups.Add(Obj<BaseBoxData>());
		// There are three progress animators, each an AnimatorHandler whose object also carries an
		// Animator.
		hud.prgressImages = new[] { Anim(), Anim(), Anim() };
		popup = Obj<PopupMessageHandler>();
		popup.actionMessage = Obj<PopupMessageBoxData>(2);
		// The action message stays hidden until a button opens the popup.
		popup.actionMessage.gameObject.SetActive(false);
		VisualEffectManager effects = Obj<VisualEffectManager>(3, false);
		effects.text = Prefab<BaseBoxData>();
		effects.box = Prefab<TextEffectBoxData>();
		Obj<AchievementManager>();
		Obj<LoadingViewHandler>();
		Obj<SmoothCamera>(3, false);
		Obj<NoticeManager>(3, false);

		BattleManager battle = Obj<BattleManager>(3, false);
		battle.car = Obj<CarController>(3, false);
		battle.car.gameObject.AddComponent<NavMeshAgent>();
		battle.policeCar = Obj<PoliceCarController>(3, false);
		player = Obj<HumanController>(3, false);
		// Wire returns the component it wired, so the health bar can be disabled in the same
		// statement.
		Wire(player.gameObject.AddComponent<HumanHpBar>(), 3).enabled = false;
		player.gameObject.AddComponent<EquipmentData>();
		Wire(player.gameObject.AddComponent<HumanBodyNode>(), 6);
		Anim().transform.SetParent(player.transform);
		// The player is registered with the battle side, which the room bonus tests read back
		// through currentDodgeRate.
		battle.players.Add(player);
		NextDayAnimationHandler nextDay = Obj<NextDayAnimationHandler>(10, false);
		nextDay.animatorHandler = Anim();
		map = Obj<MapViewHandler>(3, false);
		Obj<CityNameAnimationHandler>(3, false);

		tower = Obj<TowerViewHandler>(8);
		// There are twenty floor boxes, plus separate ground, home and top towers.
		for (int i = 0; i < 20; i++) tower.boxes.Add(Box());
		tower.groundTower = Box();
		tower.homeTower = Box();
		tower.topTower = Box();
		tower.dragHandler = Obj<DragHandler>(3, false);
		// One mesh is made per tower building entry. The tower test expects a floor holding item 6
		// to show meshs[6].
		for (int i = 0; i < GameDatabase.towerBuildingMap.Count; i++) tower.meshs.Add(new Mesh());
		tower.playerModel = Wire(tower.gameObject.AddComponent<HumanBodyNode>(), 6);
		tower.createRoomHandler = Obj<TowerViewCreateRoomHandler>(3);
		for (int i = 0; i < 8; i++) tower.createRoomHandler.boxes.Add(InGroup<TowerViewCreateRoomBoxData>());
		tower.buildingInfoHandler = Obj<TowerViewBuildingInfoHandler>();
		// One buddy box is made per entry in localBuddyMap, so its size comes from the started
		// game.
		for (int i = 0; i < GameData.localBuddyMap.Count; i++) tower.buildingInfoHandler.boxes.Add(InGroup<TowerViewSelectBuddyBoxData>());
		// the buddy models the rooms show carry their animator, as the prefabs do
		foreach (int id in GameDatabase.buddyMap.Keys.Select(k => (int)k))
		{
			// Each buddy id must have a prefab at this path; a null load would throw on
			// GetComponent. The Animator and AnimatorHandler pair is added only when the handler
			// is missing.
			GameObject model = (GameObject)Resources.Load("Prefabs/Character/Character/buddy_" + id);
			if (model.GetComponent<AnimatorHandler>() == null) { model.AddComponent<Animator>(); model.AddComponent<AnimatorHandler>(); }
		}
		tower.stockViewHandler = Obj<StockViewHandler>();
		// There are two charts, with indexes 0 and 1, each coloured white and gray.
		tower.stockViewHandler.stockAnimations = new[] { Stock(0), Stock(1) };
		// the charts sit in the stock view, which is closed until opened
		foreach (StockAnimationHandler stock in tower.stockViewHandler.stockAnimations) stock.transform.SetParent(tower.stockViewHandler.transform);
		tower.stockViewHandler.gameObject.SetActive(false);
		tower.travelHandler = Obj<TowerViewTravelHandler>();
		tower.sicBoGameHandler = Obj<SicBoGameHandler>(3);
		tower.sicBoGameHandler.chip = Prefab<BaseBoxData>();
		// The names run dice_1 to dice_6.
		for (int i = 1; i <= 6; i++) dice.Add(new Sprite { name = "dice_" + i });
		tower.sicBoGameHandler.diceSprites = dice;
		tower.slotMachineHandler = Obj<SlotMachineHandler>(3);
		// There are seven item sprites, slot_0 to slot_6, and three reels below them. The slot
		// tests draw items 1 to 5.
		for (int i = 0; i < 7; i++) tower.slotMachineHandler.slotImages.Add(new Sprite { name = "slot_" + i });
		for (int i = 0; i < 3; i++) tower.slotMachineHandler.machineBoxes.Add(Obj<SlotMachineBoxAnimation>(4));
		tower.characterInfoHandler = Obj<TowerViewCharacterInfoHandler>();
		tower.purchaseChipHandler = Obj<TowerViewPurchaseChipHandler>();
		// All eight tower panels start hidden, so a test can tell that a button opened one by its
		// activeSelf.
		foreach (Component panel in new Component[] { tower.createRoomHandler, tower.buildingInfoHandler, tower.stockViewHandler,
			tower.travelHandler, tower.sicBoGameHandler, tower.slotMachineHandler, tower.characterInfoHandler, tower.purchaseChipHandler })
			panel.gameObject.SetActive(false);
		tower.group.SetActive(false);

		underground = Obj<UndergroundViewHandler>(7);
		// All seven colours keep the default value of zero in every channel.
		underground.visualColors = new Color[7];
		for (int i = 0; i < 4; i++)
		{
			UndergroundFloorBoxData floor = Obj<UndergroundFloorBoxData>(3);
			// Each underground floor keeps only its first two room frames.
			floor.roomFrames = new[] { floor.roomFrames[0], floor.roomFrames[1] };
			underground.boxes.Add(floor);
		}
		underground.createRoomHandler = Obj<UndergroundViewCreateRoomHandler>();
		for (int i = 0; i < GameDatabase.undergroundBuildingMap.Count; i++) underground.createRoomHandler.boxes.Add(Obj<UndergroundViewCreateRoomBoxData>());
		underground.buildingInfoHandler = Obj<UndergroundBuildingInfoHandler>();
		underground.buildingInfoHandler.boxes = Obj<UndergroundViewCreateRoomBoxData>();
		// The underground shares the tower's stock view, and one underground test expects
		// selecting room 0 of floor 0 to open it.
		underground.stockViewHandler = tower.stockViewHandler;
		underground.createRoomHandler.gameObject.SetActive(false);
		underground.buildingInfoHandler.gameObject.SetActive(false);
		underground.group.SetActive(false);
	}

	/// <summary>Presses "yes" on the popup the last button opened.</summary>
	public void Confirm()
	{
		// This goes through the PopupMessageHandler.instance static, not the popup field, and
		// passes true as the yes button would.
		PopupMessageHandler.instance.ActionMessageCallBack(true);
	}

	/// <summary>The short message the popup shows (it writes the text once its frame is open).</summary>
	public string Message()
	{
		// Each call advances engine time by 0.3 seconds, which also moves any running timers,
		// rolls or animations in the test.
		Engine.RunSeconds(0.3f);
		return popup.messageText.text;
	}

	static AnimatorHandler Anim()
	{
		AnimatorHandler handler = Obj<AnimatorHandler>();
		handler.gameObject.AddComponent<Animator>();
		return handler;
	}

	static TowerBuildingBoxData Box()
	{
		TowerBuildingBoxData box = Obj<TowerBuildingBoxData>();
		box.moveNode = Obj<TowerViewCharacterMoveNodeController>();
		box.moveNode.transform.SetParent(box.transform);
		// A new floor box starts with its action button hidden, as when no shop payment is due.
		box.actionButton.gameObject.SetActive(false);
		return box;
	}

	static StockAnimationHandler Stock(int index)
	{
		StockAnimationHandler stock = Obj<StockAnimationHandler>(8);
		// The index ties the chart to an entry of localStockMap; the stock test buys through chart
		// 0 and checks entry 0.
		stock.index = index;
		stock.colors = new[] { Color.white, Color.gray };
		return stock;
	}
}
