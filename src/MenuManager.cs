/*
 * Runs the equipment menu with four views: guns, masks and bags (views 0 to 2, backed by the
 * player's equipment maps) and consumable items (view 3). RefreshScrollRect fills a pool of
 * reusable boxes for the current view and clones the first box when the pool is too short for
 * equipment. Opening and closing animate the frame height and move the camera. Each view has
 * level-up and new-item badges, plus one summary badge of each kind, and
 * CheckEnoughToLevelUpEquipment sets the level-up badges from coins, max level and tutorial
 * progress.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class MenuManager : MonoBehaviour {
	public static MenuManager instance;

	public GameObject group;
	public Image frame;
	public ScrollRect scrollRect;
	public Transform scrollRectOption;

	/// <summary>
	/// Selected view: 0 gun, 1 mask, 2 bag, 3 consumables; it indexes the tip and button arrays
	/// directly.
	/// </summary>
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt currentView = 0;

	public GameObject[] viewLevelUpTips;
	public GameObject[] viewNewTips;
	public GameObject levelUpTip;
	public GameObject newTip;
	/// <summary>
	/// One flag per equipment view, set when that view is shown, so its level-up badge is not
	/// raised again until the menu closes and resets them.
	/// </summary>
	public ObscuredBool[] disableLevelUpTips = new ObscuredBool[] {
		false,
		false,
		false
	};

	public Button[] viewButtons;
	public CanvasGroup[] viewButtonGroups;

	public List<EquipmentBoxData> boxes = new List<EquipmentBoxData>();
	public MenuViewDetailBoxData detailBox;

	public Button closeButton;

	void Awake(){
		instance = this;
	}

	// Use this for initialization
	void Start () {
		CheckEnoughToLevelUpEquipment ();
	}

	/// <summary>
	/// Returns the equipped item for views 0 to 2 and null for any other view.
	/// </summary>
	DataObject.UserItemEquipment GetCurrentItem(){
		switch((int)currentView){
		case 0:
			return GameData.localCurrentGun;
		case 1:
			return GameData.localCurrentMask;
		case 2:
			return GameData.localCurrentBag;
		}

		return null;
	}

	public void SwitchViewButton(int in_view){
		// View 1 unlocks at tutorial index 7 and view 2 at 10; a locked view returns silently,
		// with no sound and no refresh.
		if (in_view == 0 || in_view == 3 || (in_view == 1 && GameData.localTutorialIndex >= 7) || (in_view == 2 && GameData.localTutorialIndex >= 10)) {
		} else {
			return;
		}

		SoundHandler.SelectButtonSound ();

		currentView = in_view;
		RefreshScrollRect ();
	}

	public void RefreshScrollRect(){
		// Every box is hidden first, so boxes left over from a longer list in another view stay
		// hidden.
		for (int i = 0; i < boxes.Count; i++) {
			boxes [i].gameObject.SetActive (false);
		}

		// The selected view's tab gets the highlighted slot sprite in white, and all others get
		// the plain sprite in gray.
		for (int i = 0; i < viewButtons.Length; i++) {
			if (i == currentView) {
				viewButtons [i].image.sprite = InterfaceManager.getMainMenuSprite ("item_frameSlot_1");
				viewButtons [i].image.color = Color.white;
			} else {
				viewButtons [i].image.sprite = InterfaceManager.getMainMenuSprite ("item_frameSlot");
				viewButtons [i].image.color = Color.gray;
			}
		}

		// Visiting a view clears its level-up badge and suppresses it until the menu closes, then
		// the summary new badge is checked again.
		if (currentView < viewLevelUpTips.Length) {
			viewLevelUpTips [currentView].SetActive (false);
			disableLevelUpTips [currentView] = true;

			DisableNewTipsButton ();
		}

		if (currentView < viewNewTips.Length) {
			viewNewTips [currentView].SetActive (false);
		}

		if (currentView <= 2) {
			if (localItem () != null) {
				if (localItem ().Count > 0) {
					List<ObscuredInt> _keys = new List<ObscuredInt> (localItem ().Keys);
					List<ObscuredInt> _sortKeys = Formula.SortingDictionaryByKey (_keys, SortingLayer.Lower);

					for (int i = 0; i < _sortKeys.Count; i++) {
						DataObject.UserItemEquipment _data = localItem () [_sortKeys [i]];

						bool _hasEquip = false;
						int _index = i;
						// The pool grows by cloning boxes[0], so at least one box must be
						// assigned; with 5 items and 3 boxes, indices 3 and 4 get clones parented
						// under the scroll content.
						if (boxes.Count <= _index) {
							GameObject _go = Instantiate (boxes [0].gameObject) as GameObject;
							_go.transform.SetParent (scrollRectOption);
							_go.transform.localScale = Vector3.one;
							boxes.Add (_go.GetComponent<EquipmentBoxData> ());
						}

						boxes [_index].data = _data;

						Sprite _sprite = InterfaceManager.getEquipmentIconSprite (currentView, _data.getGunType (), _data.getIndex ());
						boxes [_index].itemIconEffect.sprite = _sprite;
						boxes [_index].itemIcon.sprite = _sprite;
						boxes [_index].starIcon.sprite = InterfaceManager.getStarsIcon (_data.getQuality ());
						switch ((int)currentView) {
						case 0:
							boxes [_index].itemName.text = InterfaceManager.getEquipmentTypeText (_data.getType (), _data.getGunType ());
							break;
						case 1:
							// Mask and bag names come from fixed key offsets, so mask index 2
							// reads key 910003 and bag index 2 reads key 900003.
							boxes [_index].itemName.text = GameLanguageManager.languageMap [910001 + _data.getIndex ()];
							break;
						case 2:	
							boxes [_index].itemName.text = GameLanguageManager.languageMap [900001 + _data.getIndex ()];
							break;
						}

						boxes [_index].itemTypeIcon.gameObject.SetActive (true);

						if ((int)currentView == 0) {
							boxes [_index].itemTypeIcon.gameObject.SetActive (true);
							boxes [_index].itemTypeIcon.sprite = InterfaceManager.getEquipmentTypeIconSprite (_data.getType (), _data.getGunType ());
						} else {
							boxes [_index].itemTypeIcon.gameObject.SetActive (false);
						}

						// The equipped item is shown in the primary frame and every other item in
						// the alternate frame.
						if (GetCurrentItem ().getId () == _data.getId ()) {
							boxes [_index].itemFrame.sprite = InterfaceManager.getMainMenuSprite ("equipment_box");
						} else {
							boxes [_index].itemFrame.sprite = InterfaceManager.getMainMenuSprite ("equipment_box_2");
						}

						boxes [_index].typeIcon.gameObject.SetActive (true);

						boxes [_index].itemValueText.gameObject.SetActive (true);
						boxes [_index].itemDescriptionText.gameObject.SetActive (false);

						boxes [_index].typeIcon.sprite = InterfaceManager.getEquipmentEffectTypeIconSprite (currentView);

						boxes [_index].itemlevel.text = "Lv." + _data.getLevel () + " / " + Formula.getEquipmentMaxLevel (_data.getQuality ());
						boxes [_index].itemlevelUpCost.text = Formula.getUpEquipmentLevelCoinCount (_data.getLevel ()).ToString ();

						boxes [_index].viewButton.interactable = true;
						boxes [_index].viewButton2Text.text = GameLanguageManager.languageMap [1016];
						boxes [_index].viewButton2.interactable = true;
						boxes [_index].viewButton2.image.sprite = InterfaceManager.getMainMenuSprite ("button_red");

						ObscuredString _str = string.Empty;

						switch ((int)currentView) {
						case 0:
							_str = GameLanguageManager.languageMap [3001];
							break;
						case 1:
							_str = GameLanguageManager.languageMap [3002];
							break;
						case 2:	
							_str = GameLanguageManager.languageMap [3003];
							break;
						}

						boxes [_index].itemValueText.text = Formula.getEquipmentValueByLevel(currentView, _data.getLevel()).ToString();

						// The level-up button sprite shows whether the coins cover the cost for
						// the item's current level.
						if (GameData.HasEnoughCoin (Formula.getUpEquipmentLevelCoinCount (_data.getLevel ()))) {				
							boxes [_index].levelUpButton.image.sprite = InterfaceManager.getEnoughButtonSprite (true);
						} else {
							boxes [_index].levelUpButton.image.sprite = InterfaceManager.getEnoughButtonSprite (false);
						}

						// Marks the box whose id matches the equipped id stored for this view.
						if (GameData.getLocalEquipmentId (currentView) == _data.getId ()) {
							boxes [_index].HasEquip (true);
						} else {
							boxes [_index].HasEquip (false);
						}
						boxes [_index].gameObject.SetActive (true);
					}
				}
			}
		} else if(currentView == 3){
			// Consumables get one box per ConsumeItemType value, but unlike equipment the pool is
			// not grown here, so values beyond the pool size are skipped.
			for (int i = 0; i < (int)System.Enum.GetValues (typeof(ConsumeItemType)).Length; i++) {
				if (boxes.Count <= i) {
					continue;
				}

				// A new placeholder item carries only the consumable index as its id.
				boxes [i].data = new DataObject.UserItemEquipment ();
				boxes [i].data.setId (i);

				Sprite _sprite = InterfaceManager.getEquipmentIconSprite (currentView, 0, i);
				boxes [i].itemIconEffect.sprite = _sprite;
				boxes [i].itemIcon.sprite = _sprite;
				boxes [i].starIcon.sprite = InterfaceManager.getStarsIcon (0);
				boxes [i].itemFrame.sprite = InterfaceManager.getMainMenuSprite ("equipment_box");
				boxes [i].itemName.text = GameLanguageManager.languageMap [GameDatabase.itemDatabase [i].getName ()];

				boxes [i].typeIcon.gameObject.SetActive (false);

				boxes [i].itemValueText.gameObject.SetActive (false);
				boxes [i].itemDescriptionText.gameObject.SetActive (true);

				// Item 0 has no bonus description; the others show a percentage bonus taken from
				// the item database.
				if (i == 0) {
					boxes [i].itemDescriptionText.text = string.Empty;
				} else {
					boxes [i].itemDescriptionText.text = GameLanguageManager.languageMap [2018] + " + " + GameDatabase.itemDatabase [i].getRewardValue () + " %";
				}


				boxes [i].itemlevel.text = "x " + GameData.getConsumeItemValue (i).ToString ();

				boxes [i].viewButton.interactable = false;
				boxes [i].viewButton2Text.text = GameLanguageManager.languageMap [1017];
				// The use button is disabled when none are owned, when a bonus timer for that item
				// is still running, or for item 0.
				if (GameData.getConsumeItemValue (i) <= 0 || GameData.localBonusPotionTimeMap[i].getIntValue() > 0 || i == 0) {
					boxes [i].viewButton2.image.sprite = InterfaceManager.getEnoughButtonSprite (false);
					boxes [i].viewButton2.interactable = false;
				} else {					
					boxes [i].viewButton2.image.sprite = InterfaceManager.getEnoughButtonSprite (true);
					boxes [i].viewButton2.interactable = true;
				}

				boxes [i].itemTypeIcon.gameObject.SetActive(false);

				boxes [i].HasEquip (false);
				boxes [i].gameObject.SetActive (true);
			}
		}
	}

	/// <summary>
	/// Maps views 0 to 2 to the player's gun, mask and bag dictionaries; any other view yields
	/// null, which RefreshScrollRect checks for.
	/// </summary>
	Dictionary<ObscuredInt, DataObject.UserItemEquipment> localItem(){
		switch (currentView) {
		case 0:
			return GameData.localGunMap;
		case 1:
			return GameData.localMaskMap;
		case 2:
			return GameData.localBagMap;
		}
		return null;
	}

	public void OpenMenuButton(){
		SoundHandler.SelectButtonSound ();
		RefreshScrollRect ();

		LeanTween.cancel (frame.gameObject);
		detailBox.gameObject.SetActive (false);
		group.SetActive (true);

		// Below tutorial index 7 the mask and bag tabs are dimmed to 0.2 alpha and their badges
		// hidden; the next block dims the bag tab again below 10, so from 7 to 9 only the bag tab
		// is dimmed.
		if (GameData.localTutorialIndex < 7) {
			for (int i = 1; i < 3; i++) {
				viewLevelUpTips [i].gameObject.SetActive (false);
				viewNewTips [i].gameObject.SetActive (false);

				viewButtonGroups[i].alpha = 0.2f;
			}
		} else {
			for (int i = 1; i < 3; i++) {
				viewButtonGroups[i].alpha = 1f;
			}
		}

		if (GameData.localTutorialIndex < 10) {
			for (int i = 2; i < 3; i++) {
				viewLevelUpTips [i].gameObject.SetActive (false);
				viewNewTips [i].gameObject.SetActive (false);

				viewButtonGroups[i].alpha = 0.2f;
			}
		} else {
			for (int i = 2; i < 3; i++) {
				viewButtonGroups[i].alpha = 1f;
			}
		}

		SmoothCamera.instance.OpenMenu ();
		// The frame grows to 500 units in 0.1 seconds; the earlier cancel stops an unfinished
		// close from overriding it.
		LeanTween.value (frame.gameObject, 0, 500f, 0.1f).setOnUpdate ((float in_float) => {
			frame.rectTransform.sizeDelta = new Vector2 (frame.rectTransform.sizeDelta.x, in_float);
		});

		InterfaceManager.instance.CloseTopUIInterface (TopUIViewType.Menu);
	}

	public void CloseMenuButton(){
		if (group.activeSelf) {
			SoundHandler.CloseButtonSound ();

			// Resetting the suppression flags lets level-up badges reappear on the next check.
			disableLevelUpTips = new ObscuredBool[]{
				false,
				false,
				false
			};

			LeanTween.cancel (frame.gameObject);
			SmoothCamera.instance.CloseMenu();

			LeanTween.value (frame.gameObject, 500f, 0f, 0.1f).setOnUpdate ((float in_float) => {
				frame.rectTransform.sizeDelta = new Vector2 (frame.rectTransform.sizeDelta.x, in_float);
			}).setOnComplete (()=>{
				// The group is hidden only after the shrink completes, and then the empty-screen
				// button state is updated.
				group.SetActive (false);
				InterfaceManager.instance.EnableDisableEmptyScreenButton();
			});
		}
	}

	/// <summary>
	/// Updates only the visible boxes' level-up sprites, using each box's data level, without
	/// rebuilding the list.
	/// </summary>
	void RefreshCurrentViewButton(){
		for (int i = 0; i < boxes.Count; i++) {
			if (boxes [i].gameObject.activeSelf) {
				if (GameData.HasEnoughCoin (Formula.getUpEquipmentLevelCoinCount (boxes [i].data.getLevel ()))) {				
					boxes [i].levelUpButton.image.sprite = InterfaceManager.getEnoughButtonSprite (true);
				} else {
					boxes [i].levelUpButton.image.sprite = InterfaceManager.getEnoughButtonSprite (false);
				}
			}
		}
	}

	public void CheckEnoughToLevelUpEquipment(){
		ObscuredBool _levelUpTip = false;

		if (group.activeSelf) {
			RefreshCurrentViewButton ();
		}

		// The number of slots checked follows tutorial progress: an index above 10 checks all
		// three, above 8 checks gun and mask, and otherwise gun only; at index 9, _index is 2.
		ObscuredInt _index = 1;
		if (GameData.localTutorialIndex > 10) {
			_index = 3;
		} else if (GameData.localTutorialIndex > 8) {
			_index = 2;
		}

		for (int i = 0; i < _index; i++) {			
			DataObject.UserItemEquipment _currentEquiment = null;

			switch(i){
			case 0:
				_currentEquiment = GameData.localCurrentGun;
				break;
			case 1:
				_currentEquiment = GameData.localCurrentMask;
				break;
			case 2:
				_currentEquiment = GameData.localCurrentBag;
				break;
			}

			// A badge is raised only when the item is below its quality's max level and the coins
			// cover the next cost, and only for views that are neither suppressed nor selected;
			// ineligible items lose their badge.
			if ((Formula.getEquipmentMaxLevel (_currentEquiment.getQuality ()) > _currentEquiment.getLevel ()) && (GameData.HasEnoughCoin (Formula.getUpEquipmentLevelCoinCount (_currentEquiment.getLevel ())))) {
				if(disableLevelUpTips[i] == false && currentView != i){
					_levelUpTip = true;
					viewLevelUpTips [i].SetActive (true);
				}
			} else {
				viewLevelUpTips [i].SetActive (false);
			}
		}

		// The summary badge is only switched on here, and only while the menu is closed; this
		// method never turns it off.
		if (!group.activeSelf) {
			if (_levelUpTip) {
				levelUpTip.SetActive (true);
			}
		}
	}

	/// <summary>
	/// Raises the summary new badge and the badge of the view whose index equals the type's numeric
	/// value.
	/// </summary>
	public void SetupNewItemTips(EquipmentType in_type){
		newTip.SetActive (true);

		for (int i = 0; i < viewNewTips.Length; i++) {
			if (i == (int)in_type) {
				viewNewTips [i].SetActive (true);
			}
		}
	}

	/// <summary>
	/// Same as the enum overload, for callers holding an index.
	/// </summary>
	public void SetupNewItemTips(ObscuredInt in_type){
		newTip.SetActive (true);

		for (int i = 0; i < viewNewTips.Length; i++) {
			if (i == (int)in_type) {
				viewNewTips [i].SetActive (true);
			}
		}
	}

	/// <summary>
	/// Hides the summary new badge only when no per-view new badge is still active.
	/// </summary>
	public void DisableNewTipsButton(){
		ObscuredBool _disableTip = true;
		for (int i = 0; i < viewNewTips.Length; i++) {
			if (viewNewTips [i].activeSelf) {
				_disableTip = false;
			}
		}

		if (_disableTip) {
			newTip.SetActive (false);
		}
	}
}
