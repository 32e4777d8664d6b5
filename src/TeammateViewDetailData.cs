/*
 * Shows the buddy in the current teammate seat: name, gun type, level against the maximum,
 * level-up cost, animated attack figures and bars, and a spinning 3D model. The seat is
 * TeammateViewHandler.instance.currentView. The buddy id is read live from
 * GameData.localCurrentTeammateMap, where -1 means the seat is empty. Levelling up spends coins,
 * raises the stored level, redraws through SetDetailData and refreshes the matching battle player.
 * CloseButton stops the turntable.
 */
using UnityEngine;
using DataObject;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class TeammateViewDetailData : MonoBehaviour {
	public Image starIcon;
	public Text buddyName;
	public Image gunTypeIcon;
	public Image talentTypeIcon;
	public RawImage modelImage;
	public Text gunTypeText;
	public Text talentTypeText;
	public Text buddyLevel;
	public Text levelupCostText;
	public Text attackText;
	public Button levelUpButton;
	public Transform model;
	public Transform rotatePoint;
	public Image baseBar;
	public Image extraBar;

	private ObscuredInt _currentBuddyId{
		get{return GameData.localCurrentTeammateMap[TeammateViewHandler.instance.currentView].getIntValue();}
	}

	/// <summary>
	/// Id of the buddy whose model is currently instantiated, or -1 for none; it lets SetDetailData
	/// skip reloading the same model.
	/// </summary>
	private ObscuredInt _tempModelId = -1;
	/// <summary>
	/// Last base attack value shown, used as the start of the next count-up tween.
	/// </summary>
	private ObscuredInt _attack = 0;

	/// <summary>
	/// Writing -1 marks the seat as empty; SwitchViewButton then redraws it, and Refresh opens the
	/// buddy picker for an empty seat.
	/// </summary>
	public void RemoveButton()
	{
		GameData.localCurrentTeammateMap[TeammateViewHandler.instance.currentView].setIntValue(-1);
		TeammateViewHandler.instance.SwitchViewButton((int)TeammateViewHandler.instance.currentView);
	}

	public void LevelUpBuddyButton()
	{
		if(_currentBuddyId != -1)
		{
			// The cost comes from the buddy's current level and is checked before anything is
			// deducted.
			ObscuredLong upCost = Formula.getUpBuddyLevelCoinCount(GameData.localBuddyMap[_currentBuddyId].getLevel());
			if(GameData.HasEnoughCoin(upCost))
			{
				VisualEffectManager.instance.TextEffect(
						modelImage.transform.position,
						GameLanguageManager.languageMap[1052],
						Color.green,
						TeammateViewHandler.instance.group.transform,
						90,
						30);
				SoundHandler.UISmallLevelUpButton();
				// The same cost is taken from displayCoin directly and also through AddCoin.
				GameData.displayCoin -= (long)upCost;
				GameData.AddCoin(-upCost);
				GameData.localBuddyMap [_currentBuddyId].setLevel (GameData.localBuddyMap [_currentBuddyId].getLevel () + 1);
				SetDetailData (_currentBuddyId);
				// Battle players are offset by one from seats: seat 0 refreshes players[1], and
				// seat 2 refreshes players[3].
				BattleManager.instance.players[(int)(TeammateViewHandler.instance.currentView + 1)].RefreshBuddyAbility(_currentBuddyId);
			}
			else{
				PopupMessageHandler.instance.PopupNotEnoughCoin();
			}
		}

	}

	/// <summary>
	/// in_index is a buddy id, used as the key into buddyMap and localBuddyMap.
	/// </summary>
	public void SetDetailData(ObscuredInt in_index)
	{
		BuddyDatabase data = GameDatabase.buddyMap[in_index];
		buddyName.text = GameLanguageManager.languageMap[data.getName()];
		gunTypeIcon.sprite = InterfaceManager.getGunTypeSprite(data.getGunType());
		gunTypeText.text = InterfaceManager.getGunTypeName(data.getGunType());
		buddyLevel.text = "Lv." + GameData.localBuddyMap[in_index].getLevel() + " / "
			+ Formula.getBuddyMaxLevel(data.getQuality());
		levelupCostText.text = new UnitValue(Formula.getUpBuddyLevelCoinCount(GameData.localBuddyMap[in_index].getLevel())).value;
		starIcon.sprite = InterfaceManager.getStarsIcon(data.getQuality());

		BuddyClass buddy = Formula.getBuddyClass(in_index);

		LeanTween.cancel(attackText.gameObject);
		// Counts the base attack up or down from the last shown value over 0.3 s, rounding each
		// step up. Example: from 120 to 150, the text runs "120 + x" to "150 + x", where x is
		// extraAttack.
		LeanTween.value(attackText.gameObject, _attack, (float)buddy.baseAttack, 0.3f).setOnUpdate(
			(float in_float)=>{
				_attack = Mathf.CeilToInt(in_float);
				attackText.text = Mathf.CeilToInt(in_float) + " + " + buddy.extraAttack;
			});

		// The model is replaced only when the buddy changes. The prefab
		// "Prefabs/Character/Character/buddy_" plus the id is loaded, moved to the
		// UI3Dmodel_Teammate layer, put under rotatePoint and turned 180 degrees.
		if(_tempModelId != buddy.id)
		{
			if(model != null)
			{
				Destroy(model.gameObject);
				_tempModelId = -1;
			}
			_tempModelId = buddy.id;
			GameObject _model = Instantiate(Resources.Load("Prefabs/Character/Character/buddy_" + buddy.id)) as GameObject;
			InterfaceManager.Change3DModelLayerMask(_model, "UI3Dmodel_Teammate");
			model = _model.transform;
			model.SetParent(rotatePoint);
			model.localPosition = Vector3.zero;
			model.localEulerAngles = new Vector3(0, 180, 0);
			model.localScale = Vector3.one;
		}

		// The turntable starts only when nothing is tweening rotatePoint, so redraws don't restart
		// the spin. It loops from 0 to 360 degrees every 8 s.
		if(!LeanTween.isTweening(rotatePoint.gameObject))
		{
			LeanTween.cancel(rotatePoint.gameObject);

			LeanTween.value(rotatePoint.gameObject, 0, 360, 8).setOnUpdate(
				(float in_float)=>{
					rotatePoint.localEulerAngles = new Vector3(0, in_float, 0);
				}).setLoopClamp();
		}

		// The bars show base attack as a share of 450 across 164 units, and extra attack as a
		// share of 100 across 36 units. Example: base attack 225 gives 0.5, which is 82 units;
		// extra attack 50 gives 0.5, which is 18 units.
		ObscuredFloat maxBaseAttack = 450;
		ObscuredFloat maxExtraAttack = 100;

		int baseAttack = data.getBaseAttack();
		int extraAttack = Formula.getBuddyAbilityByLevel(data.getBaseAttack(), GameData.localBuddyMap[in_index].getLevel());

		float maxBaseBarValue = 164;
		LeanTween.cancel(baseBar.gameObject);
		LeanTween.value(baseBar.gameObject, 0, (float)baseAttack/maxBaseAttack, 0.3f).setOnUpdate(
			(float in_float)=>{
				baseBar.rectTransform.sizeDelta = new Vector2(in_float * maxBaseBarValue, baseBar.rectTransform.sizeDelta.y);});

		float maxExtraBarValue = 36;
		LeanTween.cancel(extraBar.gameObject);
		LeanTween.value(extraBar.gameObject, 0, extraAttack/maxExtraAttack, 0.3f).setOnUpdate(
			(float in_float)=>{
				extraBar.rectTransform.sizeDelta = new Vector2(in_float * maxExtraBarValue, extraBar.rectTransform.sizeDelta.y);});

		// The level-up button is hidden once the stored level reaches the maximum for the buddy's
		// quality.
		if(Formula.getBuddyMaxLevel(data.getQuality()) > GameData.localBuddyMap[in_index].getLevel())
		{
			levelUpButton.gameObject.SetActive(true);
		}
		else{
			levelUpButton.gameObject.SetActive(false);
		}
		
	}

	public void CloseButton(){
		LeanTween.cancel(rotatePoint.gameObject);

	}
}
