// The objects the Game scene holds for the tutorial and the start of play: GameController with the
// managers InitGame calls (loading, weather, battle with its car, fighters, map, HUD, offline
// and daily rewards, notices, achievements), the tutorial overlay, and the screens its steps open
// (menu, shop, tower with its travel and room panels, car, buddy, team, talent, capture). Fighters
// and cars carry the components their prefabs carry (hp bar, body, agent, equipment, talents, model).
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using static SceneBuilder;

public class TutorialScene
{
	public static readonly Type[] types = {
		typeof(SoundHandler), typeof(GameLanguageManager), typeof(PopupMessageHandler), typeof(LoadingViewHandler),
		typeof(InterfaceManager), typeof(BattleManager), typeof(WeatherManager),
		typeof(MapBuildingManager), typeof(OfflineRewardHandler), typeof(TreasureBoxRewardHandler),
		typeof(DailyRewardViewHandler), typeof(AchievementManager), typeof(NoticeManager), typeof(SmoothCamera),
		typeof(CityNameAnimationHandler), typeof(VisualEffectManager), typeof(SpinDrawHandler), typeof(VideoOfferHandler),
		typeof(MenuManager), typeof(ShopViewHandler), typeof(TowerViewHandler), typeof(CarViewHandler),
		typeof(BuddyViewHandler), typeof(TeammateViewHandler), typeof(TalentViewHandler), typeof(CaptureViewHandler),
		typeof(SettingViewHandler), typeof(SetupNewAccountHandler), typeof(DeadAnimationHandler), typeof(ComboHandler),
		typeof(BossStageAnimationHandler), typeof(PopupRewardHandler), typeof(PoliceEventHandler), typeof(RespawningPointManager),
		typeof(PoliceRewardHandler), typeof(NextDayAnimationHandler), typeof(TransportHandler), typeof(CombineAdsManager),
		typeof(TutorialManager), typeof(GameController) };

	public readonly TutorialManager tutorial;
	/// <summary>The UI each tutorial step unlocks; dataBoxes[i] shows hud[0..i] and hides the rest.</summary>
	public readonly GameObject[] hud = new GameObject[LocalTutorialIndex.TUTORIAL_FINISH];

	public TutorialScene()
	{
		SceneBuilder.Build(types);
		foreach (AnimatorHandler a in All<AnimatorHandler>())
			if (a.GetComponent<Animator>() == null) a.gameObject.AddComponent<Animator>();
		foreach (UnityEngine.UI.Selectable b in All<UnityEngine.UI.Selectable>())
		{
			if (b.GetComponent<UnityEngine.UI.Graphic>() == null) b.gameObject.AddComponent<UnityEngine.UI.Image>();
			if (b.GetComponent<UIClickEffect>() == null) b.gameObject.AddComponent<UIClickEffect>();
		}
		foreach (HumanController h in All<HumanController>()) Fighter(h.gameObject);
		foreach (HumanBodyNode node in new[] { TutorialManager.instance.characterBodyNode, SetupNewAccountHandler.instance.character })
		{
			Model(node.gameObject);
			node.Setup();
		}
		// what the builder cannot know: the cameras, the screens closed, lists as long as their data
		foreach (Component c in All<CarController>().Concat<Component>(All<PoliceCarController>()))
			if (c.GetComponent<NavMeshAgent>() == null) c.gameObject.AddComponent<NavMeshAgent>();
		SmoothCamera.mainCamera = SmoothCamera.instance.gameObject.AddComponent<Camera>();
		InterfaceManager.instance.canvas.worldCamera = InterfaceManager.instance.gameObject.AddComponent<Camera>();
		TowerViewHandler.instance.towerCamera = TowerViewHandler.instance.gameObject.AddComponent<Camera>();
		foreach (Type t in types)
		{
			FieldInfo group = t.GetField("group");
			if (group != null && t != typeof(CityNameAnimationHandler)) ((GameObject)group.GetValue(UnityEngine.Object.FindObjectOfType(t))).SetActive(false);
		}
		TowerViewHandler tower = TowerViewHandler.instance;
		foreach (Component panel in new Component[] { tower.createRoomHandler, tower.buildingInfoHandler, tower.stockViewHandler,
			tower.travelHandler, tower.sicBoGameHandler, tower.slotMachineHandler, tower.characterInfoHandler, tower.purchaseChipHandler })
			panel.gameObject.SetActive(false);
		Grow(tower.boxes, GameData.localTowerMap.Count);
		DailyRewardViewHandler daily = DailyRewardViewHandler.instance;
		daily.scrollRect.content = (RectTransform)Child(daily.scrollRect.gameObject, "content").transform;
		Grow(daily.boxes, GameDatabase.dailyRewardMap.Count);
		Grow(TalentViewHandler.instance.boxes, GameDatabase.talentMap.Count);
		Grow(TeammateViewHandler.instance.selectBuddyHandler.boxes, GameDatabase.buddyMap.Count);
		CarViewHandler.instance.scrollSnapRect.gameObject.SetActive(false);
		BuddyViewHandler.instance.scrollSnapRect.gameObject.SetActive(false);
		CarViewHandler.instance.scrollSnapRect = Carousel(CarViewHandler.instance, 0, GameDatabase.carMap.Count);
		BuddyViewHandler.instance.scrollSnapRect = Carousel(BuddyViewHandler.instance, 1, GameDatabase.buddyMap.Count);
		ShopViewHandler.instance.adsItems = ShopViewHandler.instance.adsItems.Take(GameData.localShopAdsItemMap.Count).ToArray();
		CaptureViewHandler.instance.boxes.RemoveRange(GameData.localCaptureLocation.Count, CaptureViewHandler.instance.boxes.Count - GameData.localCaptureLocation.Count);
		Models();

		tutorial = TutorialManager.instance;
		// the overlay: the message box and the focus frame, each with its Next button
		tutorial.uiMsgBoxGroup.transform.SetParent(tutorial.group.transform, false);
		tutorial.uiFocusFrame.transform.SetParent(tutorial.group.transform, false);
		tutorial.msgBoxNextButton.transform.SetParent(tutorial.uiMsgBoxGroup.transform, false);
		tutorial.focusNextButton.transform.SetParent(tutorial.uiFocusFrame.transform, false);
		tutorial.arrowImage.transform.SetParent(tutorial.uiFocusFrame.transform, false);
		foreach (GameObject go in new[] { tutorial.group, tutorial.uiMsgBoxGroup, tutorial.uiFocusFrame, tutorial.storyCamera.gameObject, tutorial.characterAnimatior.gameObject })
			go.SetActive(false);
		for (int i = 0; i < hud.Length; i++) hud[i] = new GameObject("hud" + i);
		for (int i = 0; i < hud.Length; i++)
			tutorial.dataBoxes.Add(new TutorialInterfaceData { typeName = ((TutorialType)i).ToString(),
				activeUIs = hud.Take(i + 1).ToList(), inactiveUIs = hud.Skip(i + 1).ToList() });
		Debug.messages.Clear();
	}

	/// <summary>A list of boxes as long as the data it shows, the extra boxes copies of the first.</summary>
	static void Grow<T>(System.Collections.Generic.List<T> boxes, int count) where T : Component
	{
		while (boxes.Count < count) boxes.Add(UnityEngine.Object.Instantiate(boxes[0], boxes[0].transform.parent));
	}

	/// <summary>The car or buddy carousel: the scrolled panel with a box a model, 600 apart, snapped
	/// to a fixed centre.</summary>
	static ScrollSnapRect Carousel(Component view, int id, int count)
	{
		GameObject go = Child(view.gameObject, "scrollSnapRect");
		go.SetActive(false);
		ScrollSnapRect scroll = go.AddComponent<ScrollSnapRect>();
		scroll.scrollId = id;
		scroll.center = (RectTransform)Child(view.gameObject, "center").transform;
		scroll.panel = (RectTransform)go.transform;
		for (int i = 0; i < count; i++)
		{
			GameObject box = Child(scroll.panel.gameObject, "box" + i);
			ScrollSnapBoxData data = box.AddComponent<ScrollSnapBoxData>();
			data.rectTransform = (RectTransform)box.transform;
			data.rectTransform.anchoredPosition = new Vector2(600 * i, 0);
			data.rotatePoint = Child(box, "rotatePoint").transform;
			data.mesh = Child(box, "mesh").AddComponent<MeshRenderer>();
			data.skinMesh = Child(box, "skinMesh").AddComponent<SkinnedMeshRenderer>();
			scroll.boxes.Add(data);
		}
		go.SetActive(true);
		return scroll;
	}

	/// <summary>The model art the fights load (enemies, police, bosses, buddies, treasure boxes) as
	/// the prefabs hold it: the animator with its handler and the "Body" mesh. The placeholder assets
	/// outlive a test, their child objects do not, so this runs each time.</summary>
	static void Models()
	{
		foreach (string name in Enumerable.Range(1, 8).Select(i => "Character/Enemy/Staff_" + i).Concat(Enumerable.Range(1, 4).Select(i => "Character/Enemy/Police_" + i))
			.Concat(GameDatabase.cityMap.Values.Select(c => "Character/Enemy/" + c.getBossType())).Concat(new[] { "Character/Enemy/superDefender" })
			.Concat(GameDatabase.buddyMap.Keys.Select(k => "Character/Character/buddy_" + (int)k))
			.Concat(Enumerable.Range(0, 6).Select(q => "Equipment/TreasureBox/ItemBox_" + q)))
		{
			GameObject art = (GameObject)Resources.Load("Prefabs/" + name);
			if (art.GetComponent<AnimatorHandler>() == null) { art.AddComponent<Animator>(); art.AddComponent<AnimatorHandler>(); }
			if (art.transform.Find("Body") == null) Child(art, "Body").AddComponent<SkinnedMeshRenderer>();
		}
	}

	static T[] All<T>() where T : Component
	{
		return types.SelectMany(t => ((Component)UnityEngine.Object.FindObjectOfType(t)).GetComponentsInChildren<T>(true)).Distinct().ToArray();
	}

	/// <summary>A fighter as its prefab is: hp bar (on the UI), body node with its lights, agent,
	/// equipment, talents, and the model child.</summary>
	static void Fighter(GameObject go)
	{
		if (go.GetComponent<HumanHpBar>() == null) Fill(go.AddComponent<HumanHpBar>(), InterfaceManager.instance.transform);
		foreach (string light in new[] { "attackLight", "hitLight" }) Child(go, light).AddComponent<ParticleSystem>();
		Model(Child(go, "model"));
		if (go.GetComponent<HumanBodyNode>() == null) go.AddComponent<HumanBodyNode>();
		go.GetComponent<HumanBodyNode>().Setup();
		if (go.GetComponent<NavMeshAgent>() == null) go.AddComponent<NavMeshAgent>();
		if (go.GetComponent<EquipmentData>() == null) go.AddComponent<EquipmentData>();
		if (go.GetComponent<TalentLaunchManager>() == null) Fill(go.AddComponent<TalentLaunchManager>(), go.transform);
	}

	/// <summary>A character model: its animator, the body, the head node, the equipment slots named
	/// after HumanEquipmentType and the attack points.</summary>
	static void Model(GameObject go)
	{
		if (go.GetComponent<Animator>() == null) go.AddComponent<Animator>();
		if (go.GetComponent<AnimatorHandler>() == null) go.AddComponent<AnimatorHandler>();
		Child(go, "Body").AddComponent<SkinnedMeshRenderer>();
		Child(go, "headNode");
		Child(go, "attackPointA");
		Child(go, "attackPointB");
		foreach (string slot in Enum.GetNames(typeof(HumanEquipmentType))) Child(go, slot).AddComponent<MeshRenderer>();
	}

	/// <summary>Fills the empty public fields of an engine type with child objects, as a prefab holds them.</summary>
	static void Fill(Component c, Transform parent)
	{
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			Type t = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
			if (f.GetValue(c) != null && !(f.GetValue(c) is Array && ((Array)f.GetValue(c)).Length == 0)) continue;
			if (t != typeof(GameObject) && !(typeof(Component).IsAssignableFrom(t) && t.Assembly == typeof(GameObject).Assembly)) continue;
			Array a = Array.CreateInstance(t, f.FieldType.IsArray ? SceneBuilder.listSize : 1);
			for (int i = 0; i < a.Length; i++)
			{
				GameObject go = new GameObject(f.Name);
				go.transform.SetParent(parent, false);
				a.SetValue(t == typeof(GameObject) ? go : typeof(Transform).IsAssignableFrom(t) ? go.transform : (object)go.AddComponent(t), i);
			}
			f.SetValue(c, f.FieldType.IsArray ? a : a.GetValue(0));
		}
	}
}
