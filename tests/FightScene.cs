// The objects the city scene holds for the fights: the battle side (BattleManager with the car, the
// police car and the pooled fighters), the HUD and the screens the fights open (boss intro, death,
// boss reward, police reward, next day), the city's shops, the camera. Built with SceneBuilder; the
// fighters, whose parts (hp bar, body, weapon, agent, talents, model) the code finds with
// GetComponent, are made as the scene holds them. The art the fights load (character models) gets
// the animator and body the real prefabs carry.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static SceneBuilder;

public class FightScene
{
	public readonly BattleManager battle;
	public readonly CarController car;
	public readonly InterfaceManager hud;
	public readonly MapBuildingManager city;
	public readonly MapShopInfo shop;
	public readonly MapShopInfo station;

	public FightScene()
	{
		GameStartUpManager.instance.isSkipTutor = true;
		StaticHelper.GetUserProfile().setUserNewPlayer(false);
		GameData.localTutorialIndex = 19;
		for (int i = 1; i <= 8; i++) EnemyArt("Staff_" + i);
		for (int i = 1; i <= 4; i++) EnemyArt("Police_" + i);
		foreach (DataObject.CityDatabase c in GameDatabase.cityMap.Values) EnemyArt(c.getBossType());
		for (int i = 0; i <= 5; i++) Art("Prefabs/Equipment/TreasureBox/ItemBox_" + i);
		// the TimeManager wakes first: the HUD subscribes to its second ticks (police stars) on enable
		SceneBuilder.Build(typeof(TimeManager), typeof(SoundHandler), typeof(GameLanguageManager), typeof(PopupMessageHandler),
			typeof(InterfaceManager), typeof(BattleManager), typeof(CarController), typeof(PoliceCarController), typeof(GameController),
			typeof(VisualEffectManager), typeof(SmoothCamera), typeof(NoticeManager), typeof(ComboHandler), typeof(DeadAnimationHandler),
			typeof(PopupRewardHandler), typeof(NextDayAnimationHandler), typeof(BossStageAnimationHandler), typeof(PoliceRewardHandler),
			typeof(PoliceEventHandler), typeof(RespawningPointManager), typeof(TransportHandler), typeof(LoadingViewHandler),
			typeof(WeatherManager), typeof(CityNameAnimationHandler), typeof(MenuManager), typeof(AchievementManager),
			typeof(OfflineRewardHandler), typeof(TutorialManager), typeof(MapBuildingManager), typeof(TowerViewHandler),
			typeof(ShopViewHandler), typeof(DailyRewardViewHandler), typeof(CaptureViewHandler), typeof(TeammateViewHandler),
			typeof(CombineAdsManager));
		battle = BattleManager.instance;
		car = battle.car;
		hud = InterfaceManager.instance;
		city = MapBuildingManager.instance;

		foreach (AnimatorHandler a in UnityEngine.Object.FindObjectsOfType<AnimatorHandler>())
			if (a.GetComponent<Animator>() == null) a.gameObject.AddComponent<Animator>();
		foreach (HumanController h in UnityEngine.Object.FindObjectsOfType<HumanController>()) { h.gameObject.SetActive(false); UnityEngine.Object.Destroy(h.gameObject); }
		hud.aimHandler.target = null;
		// the views and screens start closed
		foreach (GameObject screen in new[] { MenuManager.instance.group, TowerViewHandler.instance.group, ShopViewHandler.instance.group,
			DailyRewardViewHandler.instance.group, CaptureViewHandler.instance.group, TeammateViewHandler.instance.group,
			PopupRewardHandler.instance.group, DeadAnimationHandler.instance.group, NextDayAnimationHandler.instance.group,
			BossStageAnimationHandler.instance.group, PoliceRewardHandler.instance.group, PoliceEventHandler.instance.buttonGroup,
			PopupMessageHandler.instance.miniGroup })
			screen.SetActive(false);
		DailyRewardViewHandler.instance.scrollRect.content = (RectTransform)new GameObject("content").transform;
		hud.talentButtons = new[] { hud.talentButtons[0], hud.talentButtons[1], hud.talentButtons[2] };
		for (int i = 0; i < 3; i++) hud.talentButtons[i].index = i;
		foreach (Button b in NoticeManager.instance.noticeButtons) b.image = b.gameObject.AddComponent<Image>();
		SmoothCamera.mainCamera = SmoothCamera.instance.gameObject.AddComponent<Camera>();
		hud.canvas.worldCamera = new GameObject("uiCamera").AddComponent<Camera>();
		car.gameObject.AddComponent<NavMeshAgent>();	// SwitchCar gives it the car's speed
		car.currentShop = null;
		battle.policeCar.gameObject.AddComponent<NavMeshAgent>().speed = 20f;

		Pool(battle.players, RoleType.Player, 4);
		Pool(battle.enemys, RoleType.Emeny, 8);
		Pool(battle.polices, RoleType.Emeny, 8);

		city.mapShops = new List<MapShopInfo> { Shop("shop", new Vector3(40f, 0f, 0f)) };
		city.mapPoliceStation = new List<MapShopInfo> { Shop("station", new Vector3(0f, 0f, 40f)) };
		shop = city.mapShops[0];
		station = city.mapPoliceStation[0];
	}

	/// <summary>The city is loaded and the daily reward shown (GameController.Start → InitGame →
	/// offline reward → daily reward); closing it starts the game.</summary>
	public void Enter()
	{
		Engine.RunSeconds(2f);
		DailyRewardViewHandler.instance.CloseButton();
	}

	/// <summary>Runs frames until the condition holds; false if it never did within the time.</summary>
	public static bool RunUntil(Func<bool> condition, float seconds)
	{
		for (float t = 0f; t < seconds; t += Time.frameLength)
		{
			if (condition()) return true;
			Engine.Step();
		}
		return condition();
	}

	/// <summary>A shop of the city as its prefab holds it: the location point the car drives to and
	/// the enemy points, found by name.</summary>
	static MapShopInfo Shop(string name, Vector3 position)
	{
		GameObject go = new GameObject(name);
		go.transform.position = position;
		new GameObject("locationPoint").transform.SetParent(go.transform, false);
		for (int i = 0; i < 8; i++)
		{
			Transform point = new GameObject("enemyPoint_" + i).transform;
			point.SetParent(go.transform, false);
			point.localPosition = new Vector3(i % 4, 0f, 3f + i / 4);
		}
		return go.AddComponent<MapShopInfo>();
	}

	/// <summary>Replaces the pool SceneBuilder made with fighters carrying their parts; all off, as
	/// the scene holds them.</summary>
	static void Pool(List<HumanController> pool, RoleType role, int count)
	{
		pool.Clear();
		for (int i = 0; i < count; i++) pool.Add(Fighter(role.ToString() + i, role));
	}

	static HumanController Fighter(string name, RoleType role)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		HumanController human = go.AddComponent<HumanController>();
		human.roleType = role;
		go.AddComponent<NavMeshAgent>();
		go.AddComponent<EquipmentData>();
		go.AddComponent<TalentLaunchManager>();
		HumanHpBar bar = go.AddComponent<HumanHpBar>();
		bar.hpBarGroup = new GameObject(name + "HpBar");	// on the UI, not under the fighter: SetupEnemy replaces its children
		bar.hpBar = Child(bar.hpBarGroup, "hpBar").AddComponent<Image>();
		bar.nameText = Child(bar.hpBarGroup, "nameText").AddComponent<Text>();
		Child(go, "hitLight").AddComponent<ParticleSystem>();
		Child(go, "attackLight").AddComponent<ParticleSystem>();
		Model(go.transform);
		HumanBodyNode body = go.AddComponent<HumanBodyNode>();
		body.Setup();
		return human;
	}

	/// <summary>A character model as the prefabs hold it: its animator, the "Body" mesh, the equipment
	/// slots named by HumanEquipmentType, the head node.</summary>
	static void Model(Transform parent)
	{
		GameObject model = Child(parent.gameObject, "model");
		model.AddComponent<Animator>();
		model.AddComponent<AnimatorHandler>();
		Child(model, "Body").AddComponent<SkinnedMeshRenderer>();
		Child(model, "headNode");
		foreach (HumanEquipmentType t in Enum.GetValues(typeof(HumanEquipmentType)))
		{
			GameObject slot = Child(model, t.ToString());
			slot.AddComponent<MeshRenderer>();
			slot.AddComponent<MeshFilter>();
		}
	}

	/// <summary>The model art a fight loads (enemy, police, boss) gets what its prefab carries. The
	/// placeholder assets outlive a test, their scene children do not, so this runs each time.</summary>
	static void EnemyArt(string name)
	{
		GameObject asset = Art("Prefabs/Character/Enemy/" + name);
		if (asset.transform.Find("Body") == null) Child(asset, "Body").AddComponent<SkinnedMeshRenderer>();
	}

	static GameObject Art(string path)
	{
		GameObject asset = (GameObject)Resources.Load(path);
		if (asset.GetComponent<AnimatorHandler>() == null) { asset.AddComponent<Animator>(); asset.AddComponent<AnimatorHandler>(); }
		return asset;
	}
}
