/*
 * Drives one equipment or potion row in a scrolling menu, holding the row's item data and UI
 * references. HasEquip picks the visible buttons from the new-item flag, the level cap and the
 * equipped flag. ViewButton opens a detail view for equipment views or drinks a potion in later
 * views. LevelUpButton, FreeLevelUpButton and EquipButton change item or game state, then ask the
 * menu and player to recompute.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.UI;

public class EquipmentBoxData : MonoBehaviour {
	public DataObject.UserItemEquipment data;
	
	public Image itemFrame;
	public Image itemIcon;
	public Image itemIconEffect;
	public Image starIcon;
	public Text itemName;
	public Image itemTypeIcon;
	public Image typeIcon;
	public Text itemValueText;
	public Text itemDescriptionText;
	public Text itemlevel;
	public GameObject maxGroup;
	public Text itemlevelUpCost;
	public Button viewButton;
	public Button levelUpButton;
	public Button equipButton;
    public Button viewButton2;
    public Text viewButton2Text;
    public Transform centerPoint;

    #region ### Variable ###
    private UIClickEffect _uiClickEffect;

    #endregion

    #region ### Public Method ###

    /// <summary>
    /// Looked up on the level-up button on first access and cached.
    /// </summary>
    public UIClickEffect uiClickEffect
    {
        get {
            if (_uiClickEffect == null) {
                _uiClickEffect = levelUpButton.GetComponent<UIClickEffect>();
            }

            return _uiClickEffect;
        }
    }

	/// <summary>
	/// in_bool says whether this item is equipped. New items show only the second view button.
	/// Below the quality's max level, the equipped item shows level-up and the others show equip.
	/// At max level, the equipped item shows the max group instead.
	/// </summary>
	public void HasEquip(ObscuredBool in_bool){
		if (data.getIsNewItem()) {
			levelUpButton.gameObject.SetActive(false);
			equipButton.gameObject.SetActive(false);
            viewButton2.gameObject.SetActive(true);
			maxGroup.SetActive(false);
		} else if (Formula.getEquipmentMaxLevel(data.getQuality()) > data.getLevel()) {
			levelUpButton.gameObject.SetActive(in_bool);
			equipButton.gameObject.SetActive(!in_bool);
            viewButton2.gameObject.SetActive(false);
			maxGroup.SetActive(false);
		} else {
			levelUpButton.gameObject.SetActive(false);
            viewButton2.gameObject.SetActive(false);
			equipButton.gameObject.SetActive(!in_bool);
			maxGroup.SetActive(in_bool);
		}
	}
	
	public void ViewButton(){
        // Views 0 to 2 are cast directly to EquipmentType; higher views handle consumables.
        if ((int)MenuManager.instance.currentView <= 2) {
            SoundHandler.SelectButtonSound();
            if (data.getIsNewItem()) {
                data.setIsNewItem(false);
                MenuManager.instance.RefreshScrollRect();
            }
            MenuManager.instance.detailBox.StartDetail((EquipmentType)(int)MenuManager.instance.currentView, data.getId());
        } else {
            // Id 0 is skipped. A potion is drunk only when its bonus timer has reached zero and at
            // least one is owned; the stock then drops by one and the timer is set to 300.
            if (data.getId() != 0) {
                if (GameData.localBonusPotionTimeMap[data.getId()].getIntValue() <= 0 && GameData.getConsumeItemValue(data.getId()) > 0) {
                    SoundHandler.DrinkPotionSound();
                    GameData.AddConsumeItemValue(data.getId(), -1);
                    GameData.localBonusPotionTimeMap[data.getId()].setIntValue(300);
                    BattleManager.instance.RefreshPotionBonus();
                    MenuManager.instance.RefreshScrollRect();
                    VisualEffectManager.instance.PSVisualEffect(UIParticleSystemType.SmallSuccess,viewButton2.transform.position);
                }
            }

        }
	}

    private void FlashLight() {
        // Cancel any running tween first so repeated presses restart the fade instead of stacking.
        LeanTween.cancel(itemIconEffect.gameObject);
        // Fades the effect image's alpha from 1 to 0 over half a second.
        LeanTween.value(itemIconEffect.gameObject, 1.0f, 0.0f, 0.5f).setOnUpdate(
            (float in_float) => {
                itemIconEffect.color = new Color(1, 1, 1, in_float);
            }
        );
    }

	public void LevelUpButton(){
        SoundHandler.UISmallLevelUpButton();
		// The cost depends only on the current level, read before it is raised.
		ObscuredLong requireCost = Formula.getUpEquipmentLevelCoinCount(data.getLevel());
		
		if (GameData.HasEnoughCoin(requireCost)) {
			uiClickEffect.PressEffect();
            // displayCoin is lowered separately from the balance, by the same amount.
            GameData.displayCoin = GameData.displayCoin - (long)requireCost;
			GameData.AddCoin(-(long)requireCost);
			data.setLevel(data.getLevel() + 1);
			MenuManager.instance.RefreshScrollRect();
			BattleManager.instance.player.RefreshPlayerAbility();
			MenuManager.instance.CheckEnoughToLevelUpEquipment();
            VisualEffectManager.instance.PSVisualEffect(UIParticleSystemType.SmallSuccess, levelUpButton.transform.position);
            FlashLight();
        } else {
            PopupMessageHandler.instance.PopupNotEnoughCoin();
		}
	}

	/// <summary>
	/// Has the same effects as LevelUpButton, but with no coin check or charge.
	/// </summary>
	public void FreeLevelUpButton(){
        SoundHandler.UISmallLevelUpButton();
		uiClickEffect.PressEffect();
		data.setLevel(data.getLevel() + 1);
		MenuManager.instance.RefreshScrollRect();
		BattleManager.instance.player.RefreshPlayerAbility();
		MenuManager.instance.CheckEnoughToLevelUpEquipment();
        VisualEffectManager.instance.PSVisualEffect(UIParticleSystemType.SmallSuccess, levelUpButton.transform.position);
        FlashLight();
	}
	
	public void EquipButton(){
        SoundHandler.EquipSound();
        // Equips into the slot for the current menu view, not the item's own type.
        GameData.setLocalEquipmentId (MenuManager.instance.currentView, data.getId ());
		MenuManager.instance.RefreshScrollRect ();
		BattleManager.instance.player.bodyNode.RefreshEquipment(data.getType());
        // Only weapons change the player's weapon.
        if ((EquipmentType)(int)data.getType() == EquipmentType.Weapon) {
            BattleManager.instance.player.ChangePlayerWeapon();
        }
		BattleManager.instance.player.RefreshEquipmentBonus ();
		BattleManager.instance.player.RefreshPlayerAbility ();
		InterfaceManager.instance.playerInfo.RefreshHpValue ();
        FlashLight();
    }

	#endregion
}
