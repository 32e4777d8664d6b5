/*
 * Shows a detail panel for one owned gun, mask or bag, where the player can sell it, reroll its
 * bonuses with diamonds, equip it, or raise it ten levels with coins. StartDetail looks the item
 * up by id in the GameData map for its category and stores it in _userTemp and _equipmentType.
 * Every button handler then reads those two fields, so StartDetail must run before any of them.
 * Refresh redraws the texts, bonus rows, costs and a spinning 3D model from the stored item, and
 * it runs again after each change to the item. Handlers that change equipped gear or currency also
 * refresh the menu list and the player's stats.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using DataObject;

public class MenuViewDetailBoxData : MonoBehaviour
{
	public Text titleText;

	public RectTransform titleFrame;

	public Text itemName;

	public Text itemLevel;

	public Image itemType;

	public Text itemValue;

	public Transform modelGroup;

	public Transform model;

	public Image starIcon;

	public GameObject bonusGroup;

	public Image[] bonusFrame;

	public Text[] bonusText;

	public Text sellCoinText;

	public Button sellButton;

	public Text resetBonusText;

	public Button resetBonusButton;

	public Button equipButton;

	public Button closeButton;

	public Button levelUpButton;

	/// <summary>
	/// The item on display. StartDetail sets it, and the level-up and bonus-reset handlers change
	/// it in place, so those changes land on the object held in the GameData map.
	/// </summary>
	private UserItemEquipment _userTemp;

	/// <summary>
	/// Category of the shown item. It decides which GameData map a sale removes from, and which
	/// title, type icon and model rotation are used.
	/// </summary>
	private EquipmentType _equipmentType;

	public GameObject gunGroup;

	public Text gunNameText;

	public Text speedText;

	public Text reloadText;

	public Text bulletText;

	public Text targetText;

	public GameObject fastLevelupGroup;

	public Text fastLevelUpText;

	public Text fastLevelUpCostText;

	public Button fastLevelUpButton;

	/// <summary>
	/// Coin price of the ten-level upgrade. Refresh computes it and LevelUp10Button charges it, so
	/// the button charges the price the panel last showed.
	/// </summary>
	private ObscuredLong _fastCost = 0L;

	public void StartDetail(EquipmentType in_type, ObscuredInt in_id)
	{
		// Stops any running tween on the panel before starting a new punch, so reopening the panel
		// mid-animation does not stack two scale tweens.
		LeanTween.cancel(base.gameObject);
		LeanTween.scale(base.gameObject, Vector3.one * 0.2f, 1f).setEase(LeanTweenType.punch);
		base.gameObject.SetActive(true);
		this._userTemp = null;
		this._equipmentType = in_type;
		switch (in_type)
		{
		case EquipmentType.Gun:
			this._userTemp = GameData.localGunMap[in_id];
			break;
		case EquipmentType.Mask:
			this._userTemp = GameData.localMaskMap[in_id];
			break;
		case EquipmentType.Bag:
			this._userTemp = GameData.localBagMap[in_id];
			break;
		}
		// Checking is true when the item is in no equipped slot. Equipped items get the greyed
		// sprites, because SellButton and EquirpButton refuse them.
		if (this.Checking(in_id))
		{
			this.sellButton.image.sprite = InterfaceManager.getMainMenuSprite("button_red");
			this.equipButton.image.sprite = InterfaceManager.getMainMenuSprite("button_a");
		}
		else
		{
			this.sellButton.image.sprite = InterfaceManager.getEnoughButtonSprite(false);
			this.equipButton.image.sprite = InterfaceManager.getEnoughButtonSprite(false);
		}
		// The sell button stays hidden until the tutorial index reaches 11.
		if ((int)GameData.localTutorialIndex < 11)
		{
			this.sellButton.gameObject.SetActive(false);
		}
		else
		{
			this.sellButton.gameObject.SetActive(true);
		}
		this.Refresh();
	}

	private void Refresh()
	{
		if (this._userTemp != null)
		{
			if ((EquipmentType)(int)this._userTemp.getType() == EquipmentType.Gun)
			{
				this.gunGroup.SetActive(true);
			}
			else
			{
				this.gunGroup.SetActive(false);
			}
			switch ((EquipmentType)(int)this._userTemp.getType())
			{
			case EquipmentType.Gun:
				this.itemName.text = InterfaceManager.getEquipmentTypeText(this._userTemp.getType(), this._userTemp.getGunType());
				break;
			case EquipmentType.Mask:
				// Mask and bag names come from a fixed language key plus the item index. For
				// example, a mask with index 3 reads key 910004.
				this.itemName.text = GameLanguageManager.languageMap[910001 + this._userTemp.getIndex()];
				break;
			case EquipmentType.Bag:
				this.itemName.text = GameLanguageManager.languageMap[900001 + this._userTemp.getIndex()];
				break;
			}
			this.starIcon.sprite = InterfaceManager.getStarsIcon(this._userTemp.getQuality());
			this.titleText.text = GameLanguageManager.languageMap[1010];
			// One bonus frame is shown for each special effect, and the leftover frames are
			// hidden. Effects beyond the number of frames get no row.
			if (this._userTemp.getSpecialEffectMap() != null && this._userTemp.getSpecialEffectMap().Count > 0)
			{
				this.bonusGroup.SetActive(true);
				for (int i = 0; i < this.bonusFrame.Length; i++)
				{
					if (this._userTemp.getSpecialEffectMap().Count > i)
					{
						this.bonusFrame[i].gameObject.SetActive(true);
						// Percentage effects are shown in cyan with a % sign, and flat additions
						// in yellow without one. Any other effect type leaves the row's earlier
						// text.
						switch ((EquipmentSpecialType)(int)this._userTemp.getSpecialEffectMap()[i].getSpecialtype())
						{
						case EquipmentSpecialType.AttackBonus:
						case EquipmentSpecialType.DefenseBonus:
						case EquipmentSpecialType.TalentBonus:
						case EquipmentSpecialType.DodgeRate:
						case EquipmentSpecialType.CriticalRate:
						case EquipmentSpecialType.CriticalDamage:
						case EquipmentSpecialType.CoinBonus:
							this.bonusText[i].text = string.Concat(new object[]
							{
								"+ <color=cyan>",
								this._userTemp.getSpecialEffectMap()[i].getSpecialValue(),
								"</color> %  ",
								GameLanguageManager.languageMap[(int)GameDatabase.equirpmentSpecialEffectMap[this._userTemp.getSpecialEffectMap()[i].getSpecialtype()].getName()]
							});
							break;
						case EquipmentSpecialType.ExtraHp:
						case EquipmentSpecialType.ExtraAttack:
						case EquipmentSpecialType.ExtraDefense:
							this.bonusText[i].text = string.Concat(new object[]
							{
								"+ <color=yellow>",
								this._userTemp.getSpecialEffectMap()[i].getSpecialValue(),
								"</color>  ",
								GameLanguageManager.languageMap[(int)GameDatabase.equirpmentSpecialEffectMap[this._userTemp.getSpecialEffectMap()[i].getSpecialtype()].getName()]
							});
							break;
						}
					}
					else
					{
						this.bonusFrame[i].gameObject.SetActive(false);
					}
				}
				this.resetBonusButton.interactable = true;
				this.resetBonusButton.image.sprite = InterfaceManager.getEnoughButtonSprite(true);
				// The title frame grows by 50 for each bonus row after the first. One effect gives
				// a height of -230, three give -130, and none gives -300.
				this.titleFrame.sizeDelta = new Vector2(100f, (float)(-230 + (this._userTemp.getSpecialEffectMap().Count - 1) * 50));
			}
			else
			{
				this.bonusGroup.SetActive(false);
				this.titleFrame.sizeDelta = new Vector2(100f, -300f);
				this.resetBonusButton.interactable = false;
				this.resetBonusButton.image.sprite = InterfaceManager.getEnoughButtonSprite(false);
			}
			// Fast level-up is offered only when ten more levels fit under the cap for the item's
			// quality. With a cap of 50, level 40 shows the option and level 41 hides it.
			if ((int)Formula.getEquipmentMaxLevel(this._userTemp.getQuality()) >= (int)this._userTemp.getLevel() + 10)
			{
				this.fastLevelupGroup.gameObject.SetActive(true);
				this.fastLevelUpText.text = GameLanguageManager.languageMap[2060] + " Lv." + (this._userTemp.getLevel() + 10);
				this._fastCost = Formula.getUpEquipment10LevelCoinCount(this._userTemp.getLevel());
				this.fastLevelUpCostText.text = new UnitValue(this._fastCost).value;
				// The sprite only shows whether the player can afford it; the button stays
				// clickable, and LevelUp10Button checks the coins again.
				this.fastLevelUpButton.image.sprite = InterfaceManager.getEnoughButtonSprite(GameData.HasEnoughCoin(this._fastCost));
			}
			else
			{
				this.fastLevelupGroup.gameObject.SetActive(false);
			}
		}
		else
		{
			base.gameObject.SetActive(false);
		}
		// These lines run outside the null check, so they read _userTemp whether or not it was
		// set.
		this.sellCoinText.text = Formula.getSellEquipmentCoin(this._userTemp.getLevel()).ToString();
		this.resetBonusText.text = Formula.getResetEquipmentBonusByDiamond(this._userTemp.getRefreshCount()).ToString();
		this.itemLevel.text = "Lv." + this._userTemp.getLevel().ToString();
		this.itemType.sprite = InterfaceManager.getEquipmentTypeIconSprite(this._equipmentType, this._userTemp.getGunType());
		this.itemValue.text = Formula.getEquipmentValueByLevel(this._equipmentType, this._userTemp.getLevel()).ToString();
		// Destroys the earlier model first, so only one model sits under modelGroup.
		if (this.model != null)
		{
			UnityEngine.Object.Destroy(this.model.gameObject);
		}
		GameObject equipmentModel = InterfaceManager.getEquipmentModel(this._userTemp.getType(), this._userTemp.getGunType(), this._userTemp.getIndex(), "UI3Dmodel_MainMenuDetail");
		if (equipmentModel)
		{
			this.model = equipmentModel.transform;
			this.model.SetParent(this.modelGroup);
			this.model.localScale = Vector3.one;
			if (this._equipmentType == EquipmentType.Bag)
			{
				// Bags get 270 degrees instead of 90, so they face the opposite way to guns and
				// masks.
				this.model.localEulerAngles = new Vector3(0f, 270f, 0f);
			}
			else
			{
				this.model.localEulerAngles = new Vector3(0f, 90f, 0f);
			}
			// Resets the group's rotation so each new model starts its spin from zero.
			this.modelGroup.eulerAngles = Vector3.zero;
			MeshFilter component = equipmentModel.GetComponent<MeshFilter>();
			if (component)
			{
				// Moving the model by minus its mesh centre puts that centre on the group's pivot,
				// so the spin turns around the middle of the model.
				this.model.transform.localPosition = -component.mesh.bounds.center;
			}
			LeanTween.cancel(this.modelGroup.gameObject);
			// Spins the group a full turn every 8 seconds, looping. CloseButton cancels this
			// tween.
			LeanTween.value(this.modelGroup.gameObject, 0f, 360f, 8f).setOnUpdate(delegate(float in_float)
			{
				this.modelGroup.localEulerAngles = new Vector3(0f, in_float, 0f);
			}).setLoopClamp();
		}
		// This category title replaces the one set earlier in the method.
		switch (this._equipmentType)
		{
		case EquipmentType.Gun:
			this.titleText.text = GameLanguageManager.languageMap[1010];
			break;
		case EquipmentType.Mask:
			this.titleText.text = GameLanguageManager.languageMap[1011];
			break;
		case EquipmentType.Bag:
			this.titleText.text = GameLanguageManager.languageMap[1012];
			break;
		}
	}

	public void LevelUp10Button()
	{
		// Checks the coins again when the button is clicked, because the button sprite does not
		// block the click.
		if (GameData.HasEnoughCoin(this._fastCost))
		{
			SoundHandler.UISmallLevelUpButton();
			GameData.AddCoin(-this._fastCost);
			// Lowers displayCoin along with the real balance, so the shown counter drops by the
			// same amount.
			GameData.displayCoin -= this._fastCost;
			// Raises the level on the shared item object, then redraws the panel and the list and
			// recalculates the player's abilities.
			this._userTemp.setLevel(this._userTemp.getLevel() + 10);
			this.Refresh();
			MenuManager.instance.RefreshScrollRect();
			BattleManager.instance.player.RefreshPlayerAbility();
			MenuManager.instance.CheckEnoughToLevelUpEquipment();
		}
		else
		{
			PopupMessageHandler.instance.PopupNotEnoughCoin();
		}
	}

	public void SellButton()
	{
		if (this.Checking(this._userTemp.getId()))
		{
			// Items of quality 6 or higher go through a confirmation popup that is given
			// SellAction to run. Lower qualities are sold at once.
			if ((int)this._userTemp.getQuality() >= 6)
			{
				PopupMessageHandler.instance.ActionMessage(GameLanguageManager.languageMap[5036], GameLanguageManager.languageMap[1043], GameLanguageManager.languageMap[1044], new System.Action(this.SellAction));
			}
			else
			{
				this.SellAction();
			}
		}
		else
		{
			PopupMessageHandler.instance.PopupMiniMessage(GameLanguageManager.languageMap[5030]);
		}
	}

	private void SellAction()
	{
		SoundHandler.SelectButtonSound();
		// The coin amount comes from the same formula as the sell price that Refresh showed.
		ObscuredLong count = Formula.getSellEquipmentCoin(this._userTemp.getLevel());
		VisualEffectManager.instance.BigCoinReward(true, this.sellButton.transform.position, count, InterfaceManager.instance.uiLayer5);
		// The panel closes before the item is removed; _userTemp still holds the item, so its id
		// can be read for the removal.
		this.CloseButton();
		switch (this._equipmentType)
		{
		case EquipmentType.Gun:
			GameData.localGunMap.Remove(this._userTemp.getId());
			break;
		case EquipmentType.Mask:
			GameData.localMaskMap.Remove(this._userTemp.getId());
			break;
		case EquipmentType.Bag:
			GameData.localBagMap.Remove(this._userTemp.getId());
			break;
		}
		MenuManager.instance.RefreshScrollRect();
	}

	public void ResetBonusButton()
	{
		SoundHandler.SelectButtonSound();
		// The diamond price depends on how many times this item's bonuses have already been
		// rerolled.
		ObscuredInt value = Formula.getResetEquipmentBonusByDiamond(this._userTemp.getRefreshCount());
		if (GameData.HasEnoughDiamond(value))
		{
			GameData.displayDiamond -= value;
			GameData.AddDiamond(-value);
			// Rerolls the item's special effects in place, then redraws the panel and applies the
			// new bonuses to the player.
			EquipmentGeneratorManager.RefreshEquipmentSpecialEffect(this._userTemp);
			this.Refresh();
			BattleManager.instance.player.RefreshEquipmentBonus();
			UnityAnalyticsManager.UserUseDiamondDataEvent(UserUseDiamondDataEventType.ResetEquipment);
		}
		else
		{
			PopupMessageHandler.instance.PopupNotEnoughDiamond();
		}
	}

	public void EquirpButton()
	{
		if (this.Checking(this._userTemp.getId()))
		{
			SoundHandler.SelectButtonSound();
			// Only the slot for this item's category changes. Checking has already confirmed the
			// item is not in any slot.
			GameData.setLocalEquipmentId(this._equipmentType, this._userTemp.getId());
			this.CloseButton();
			MenuManager.instance.RefreshScrollRect();
			BattleManager.instance.player.bodyNode.RefreshEquipment((int)this._equipmentType);
			// Only a gun change swaps the weapon the player holds. Every category then recomputes
			// bonuses and abilities.
			if (this._equipmentType == EquipmentType.Gun)
			{
				BattleManager.instance.player.ChangePlayerWeapon();
			}
			BattleManager.instance.player.RefreshEquipmentBonus();
			BattleManager.instance.player.RefreshPlayerAbility();
		}
		else
		{
			PopupMessageHandler.instance.PopupMiniMessage(GameLanguageManager.languageMap[5031]);
		}
	}

	public void CloseButton()
	{
		SoundHandler.CloseButtonSound();
		LeanTween.cancel(this.modelGroup.gameObject);
		base.gameObject.SetActive(false);
	}

	/// <summary>
	/// Returns true only when the id differs from the equipped gun, bag and mask ids.
	/// </summary>
	private bool Checking(ObscuredInt in_id)
	{
		return GameData.getLocalEquipmentId(EquipmentType.Gun) != in_id && GameData.getLocalEquipmentId(EquipmentType.Bag) != in_id && GameData.getLocalEquipmentId(EquipmentType.Mask) != in_id;
	}
}
