// The objects the title scene and the city scene hold for the menus: the title screen, the text
// tables (GameLanguageManager, loaded as the game loads them), the equipment menu with its boxes
// and detail panel, the buddy and car pickers with their snap scrolls and detail panels, the
// teammate and talent menus, the new-account screen with its character, the top menus they close
// (settings, shop), and the battle side they call into (BattleManager with the player, three
// buddies and the car, the HUD, popup, effects, camera, achievements, loading view). Engine-type
// fields are filled with child objects by Wire.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using static SceneObjects;

public class MenuScene
{
	public readonly MenuManager menu;
	public readonly BuddyViewHandler buddy;
	public readonly CarViewHandler car;
	public readonly TeammateViewHandler team;
	public readonly TalentViewHandler talent;
	public readonly SetupNewAccountHandler account;
	public readonly BattleManager battle;
	public readonly PopupMessageHandler popup;

	public MenuScene()
	{
		Obj<GameLanguageManager>().ChangeLanguage();
		Obj<SoundHandler>();
		InterfaceManager hud = Obj<InterfaceManager>(8, false);
		hud.canvas.worldCamera = Obj<Camera>();
		hud.playerInfo = Obj<InterfaceInfoData>();
		hud.talentButtons = new TalentButtonData[0];
		popup = Obj<PopupMessageHandler>();
		popup.actionMessage = Obj<PopupMessageBoxData>(2);
		VisualEffectManager effects = Obj<VisualEffectManager>(3, false);
		effects.text = Prefab<BaseBoxData>();
		effects.box = Prefab<TextEffectBoxData>();
		Obj<AchievementManager>();
		Obj<SmoothCamera>(3, false);
		Obj<GameController>(3, false);
		Obj<LoadingViewHandler>();

		battle = Obj<BattleManager>(3, false);
		battle.car = Obj<CarController>(3, false);
		for (int i = 0; i < GameDatabase.carMap.Count; i++) battle.car.carModels.Add(new GameObject("car_" + i));
		battle.car.gameObject.AddComponent<NavMeshAgent>();
		for (int i = 0; i < 4; i++) battle.players.Add(Human());

		foreach (Type t in new[] { typeof(SettingViewHandler), typeof(ShopViewHandler) })
			((GameObject)t.GetField("group").GetValue(Obj(t, 3, false))).SetActive(false);

		menu = Obj<MenuManager>(4);
		menu.viewLevelUpTips = new[] { menu.viewLevelUpTips[0], menu.viewLevelUpTips[1], menu.viewLevelUpTips[2] };
		for (int i = 0; i < 5; i++)
		{
			EquipmentBoxData box = Obj<EquipmentBoxData>();
			box.levelUpButton.gameObject.AddComponent<UIClickEffect>();
			box.transform.SetParent(menu.scrollRectOption);
			menu.boxes.Add(box);
		}
		menu.detailBox = Obj<MenuViewDetailBoxData>();
		menu.detailBox.gameObject.SetActive(false);
		menu.group.SetActive(false);

		buddy = Obj<BuddyViewHandler>();
		buddy.detailData = Obj<BuddyViewDetailData>();
		buddy.scrollSnapRect = Scroll(buddy.group, 1, GameDatabase.buddyMap.Count);
		buddy.group.SetActive(false);

		car = Obj<CarViewHandler>();
		car.detailData = Obj<CarViewDetailData>();
		car.scrollSnapRect = Scroll(car.group, 0, GameDatabase.carMap.Count);
		car.group.SetActive(false);

		team = Obj<TeammateViewHandler>();
		team.detailInfo = Obj<TeammateViewDetailData>();
		team.selectBuddyHandler = Obj<TeammateViewSelectBuddyHandler>();
		for (int i = 0; i < GameDatabase.buddyMap.Count; i++) team.selectBuddyHandler.boxes.Add(InGroup<TeammateViewBoxData>());
		team.selectBuddyHandler.gameObject.SetActive(false);
		team.group.SetActive(false);

		talent = Obj<TalentViewHandler>();
		talent.talents = new[] { Obj<BaseBoxData>(), Obj<BaseBoxData>(), Obj<BaseBoxData>() };
		for (int i = 0; i < GameDatabase.talentMap.Count; i++)
		{
			TalentViewBoxData box = InGroup<TalentViewBoxData>();
			box.newAnimator = Anim();
			talent.boxes.Add(box);
		}
		talent.group.SetActive(false);

		account = Obj<SetupNewAccountHandler>();
		account.character = Character();
		account.group.SetActive(false);
	}

	/// <summary>The title screen as its scene holds it.</summary>
	public static CoverViewHandler Cover()
	{
		GameObject go = new GameObject("CoverViewHandler");
		go.SetActive(false);
		CoverViewHandler cover = Wire(go.AddComponent<CoverViewHandler>(), 3);
		for (int i = 0; i < 7; i++) cover.languageMenu.options.Add(new Dropdown.OptionData(GameLanguageManager.getLanuageName((LanguageType)i)));
		go.SetActive(true);
		return cover;
	}

	/// <summary>The short message the popup showed (it writes the text once its frame is open),
	/// cleared for the next one.</summary>
	public string Message()
	{
		Engine.RunSeconds(0.3f);
		string text = popup.messageText.text;
		popup.messageText.text = "";
		return text;
	}

	/// <summary>Drags the snap scroll so the box of the given index sits at its centre, then lets
	/// it snap.</summary>
	public static void ScrollTo(ScrollSnapRect scroll, int index)
	{
		scroll.panel.anchoredPosition = new Vector2(-scroll.boxes[index].rectTransform.anchoredPosition.x, 0);
		Engine.RunFrames(2);
	}

	/// <summary>A snap scroll under the menu's group: boxes 100 apart on a panel, the centre at 0.</summary>
	static ScrollSnapRect Scroll(GameObject group, int id, int count)
	{
		GameObject go = new GameObject("ScrollSnapRect");
		go.SetActive(false);
		go.transform.SetParent(group.transform);
		ScrollSnapRect scroll = go.AddComponent<ScrollSnapRect>();
		scroll.scrollId = id;
		scroll.panel = (RectTransform)new GameObject("panel").transform;
		scroll.panel.SetParent(go.transform);
		scroll.center = (RectTransform)new GameObject("center").transform;
		scroll.center.SetParent(go.transform);
		for (int i = 0; i < count; i++)
		{
			ScrollSnapBoxData box = Obj<ScrollSnapBoxData>();
			box.rectTransform = (RectTransform)box.transform;
			box.rectTransform.SetParent(scroll.panel);
			box.rectTransform.anchoredPosition = new Vector2(i * 100, 0);
			scroll.boxes.Add(box);
		}
		go.SetActive(true);
		return scroll;
	}

	/// <summary>A model with the child parts HumanBodyNode.Setup looks for.</summary>
	static HumanBodyNode Character()
	{
		GameObject go = new GameObject("character");
		go.AddComponent<Animator>();
		go.AddComponent<AnimatorHandler>();
		new GameObject("Body").AddComponent<SkinnedMeshRenderer>().transform.SetParent(go.transform);
		foreach (string part in Enum.GetNames(typeof(HumanEquipmentType)))
		{
			GameObject p = new GameObject(part);
			p.AddComponent<MeshRenderer>();
			p.AddComponent<MeshFilter>();
			p.transform.SetParent(go.transform);
		}
		return go.AddComponent<HumanBodyNode>();
	}

	static HumanController Human()
	{
		HumanController human = Obj<HumanController>(3, false);
		Wire(human.gameObject.AddComponent<HumanHpBar>(), 3).enabled = false;
		human.gameObject.AddComponent<EquipmentData>();
		Wire(human.gameObject.AddComponent<HumanBodyNode>(), 6);
		Anim().transform.SetParent(human.transform);
		return human;
	}

	static AnimatorHandler Anim()
	{
		GameObject go = new GameObject("animator");
		go.AddComponent<Animator>();
		return go.AddComponent<AnimatorHandler>();
	}

	/// <summary>A list entry the panel shows and hides together with its parent.</summary>
}
