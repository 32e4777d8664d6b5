/*
 * Runs the buddy menu. Opening it snapshots each buddy's new flag, shows the detail of the
 * carousel's current buddy, spins every box and opens the frame; closing stops the spins and
 * collapses the frame. SetDetailInfo renders one buddy as owned, as purchasable once the player's
 * level reaches its unlock level, or as locked. PurchaseButton pays the cost and redraws the panel
 * through Refresh. Buddy data comes from GameDatabase.buddyMap by index, and player state comes
 * from GameData.localBuddyMap by buddy id.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

using DataObject;

public class BuddyViewHandler : MonoBehaviour {
	public static BuddyViewHandler instance;

	public GameObject group;
	public UnityEngine.UI.Image frame;
	public BuddyViewDetailData detailData;
	public ScrollSnapRect scrollSnapRect;

	/// <summary>
	/// Copy of each buddy's isNew flag, taken when the menu opens. SetDetailInfo reads the badge
	/// from here because it clears the live flag as buddies are viewed, so a badge stays shown
	/// while the menu is open. The list starts empty and is indexed by buddy id, so OpenMenuButton
	/// has to fill it before SetDetailInfo runs.
	/// </summary>
	private List<ObscuredBool>				_tempIsNewList = new List<ObscuredBool> ();

	private void Awake (){
		instance = this;
	}
	
	public void Refresh () {
		SetDetailInfo (scrollSnapRect.currentIndex);
	}
	
	/// <summary>
	/// The panel reads the index it is given, so it can show any buddy, not only the carousel's
	/// current one.
	/// </summary>
	public void SetDetailInfo (ObscuredInt in_index) {
		BuddyDatabase _data = GameDatabase.buddyMap[in_index];
		UserBuddy _userData = GameData.localBuddyMap[_data.getId ()];
		
		detailData.buddyName.text = GameLanguageManager.languageMap [_data.getName ()];
		
		detailData.gunTypeIcon.sprite = InterfaceManager.getGunTypeSprite (_data.getGunType ());
		detailData.gunTypeText.text = InterfaceManager.getGunTypeName (_data.getGunType ());
		
		detailData.starIcon.sprite = InterfaceManager.getStarsIcon(_data.getQuality ());
		
		ObscuredFloat _maxValue = 450f; //Max Attack
		ObscuredFloat _maxExtraValue = 100f; //Max Attack By Level
		
		int _attackValue = (int)_data.getBaseAttack ();
		int _attackExtraValue = (int)Formula.getBuddyAbilityByLevel (_data.getBaseAttack (), _userData.getLevel ());
		
		// Base bar width is attack / 450 × 164 pixels, so an attack of 225 gives 0.5 and an
		// 82-pixel bar; the extra bar is bonus / 100 × 36.
		float _maxBaseBarValue = 164f;
		// Cancelling first keeps a tween from an earlier selection from overwriting the new width.
		LeanTween.cancel (detailData.attackBaseBar.gameObject);
		LeanTween.value(detailData.attackBaseBar.gameObject, 0f, (_attackValue / (float)_maxValue), 0.3f).setOnUpdate((float in_float) => {
			detailData.attackBaseBar.rectTransform.sizeDelta = new Vector2 (in_float * _maxBaseBarValue, detailData.attackBaseBar.rectTransform.sizeDelta.y);
		});
		
		float _maxExtraBarValue = 36f;
		LeanTween.cancel (detailData.attackExtraBar.gameObject);
		LeanTween.value(detailData.attackExtraBar.gameObject, 0f, (_attackExtraValue / (float)_maxExtraValue), 0.3f).setOnUpdate((float in_float) => {
			detailData.attackExtraBar.rectTransform.sizeDelta = new Vector2 (in_float * _maxExtraBarValue, detailData.attackExtraBar.rectTransform.sizeDelta.y);
		});
		
		detailData.levelText.text = _userData.getLevel () + " / " + Formula.getBuddyMaxLevel(_data.getQuality ());
		
		detailData.attackText.text = GameLanguageManager.languageMap [3001] + ": " + _attackValue.ToString () + " + " + _attackExtraValue.ToString (); //3001 = Attack

		detailData.newGroup.SetActive (_tempIsNewList [_data.getId ()]);

		if (GameData.localBuddyMap [_data.getId ()].getHasUnlocked ()) {
			detailData.purchaseButton.gameObject.SetActive (false);
			
			detailData.lockGroup.SetActive (false);
			detailData.unlockImage.gameObject.SetActive (false);
			detailData.hasGroup.SetActive (true);

			_userData.setIsNew (false);
		} else {
			// Not owned yet but the player's level has reached the unlock level, so the cost is
			// shown and the buddy counts as seen.
			if (GameData.level >= _data.getUnlockLevel ()) {
				detailData.purchaseButton.gameObject.SetActive (true);
				
				detailData.lockGroup.SetActive (false);
				detailData.unlockImage.gameObject.SetActive (false);
				detailData.hasGroup.SetActive (false);
				
				detailData.unlockTypeIcon.sprite = InterfaceManager.getCostTypeSprite(_data.getCostType ());
				detailData.unlockValue.text = new UnitValue (_data.getCostValue ()).value;

				_userData.setIsNew (false);
			} else {
				// Below the unlock level the name is hidden and the badge suppressed, while the
				// new flag is left set.
				detailData.buddyName.text = "???";

				detailData.purchaseButton.gameObject.SetActive (false);

				detailData.lockGroup.SetActive (true);
				detailData.unlockImage.gameObject.SetActive (true);
				detailData.hasGroup.SetActive (false);
				
				detailData.unlockLevelText.text = "Lv." + _data.getUnlockLevel ();

				detailData.newGroup.SetActive(false);
			}
		}
	}
	
	public void PurchaseButton () {
		BuddyDatabase _data = GameDatabase.buddyMap[scrollSnapRect.currentIndex];
		
		ObscuredBool _boolean = false;
		switch ((CostType)(int)_data.getCostType ()) {
		case CostType.Coin:
			// Both the display counter and the stored balance are reduced by the cost.
			if (GameData.HasEnoughCoin (_data.getCostValue ())) {
				GameData.displayCoin -= _data.getCostValue ();
				GameData.AddCoin (-_data.getCostValue ());
				_boolean = true;
			} else {
				PopupMessageHandler.instance.PopupNotEnoughCoin ();
			}
			break;
		case CostType.Diamond:
			if (GameData.HasEnoughDiamond (_data.getCostValue ())) {
				GameData.displayDiamond -= _data.getCostValue ();
				GameData.AddDiamond (-_data.getCostValue ());
				_boolean = true;
			} else {
				PopupMessageHandler.instance.PopupNotEnoughDiamond ();
			}
			break;
		}
		
		// Cost types other than Coin and Diamond leave this false, so nothing is bought.
		if (_boolean) {
			SoundHandler.CollectItemSound ();
			UnityAnalyticsManager.UserBoughtBuddyDataEvent ((int)_data.getId ());
			
			GameData.localBuddyMap[scrollSnapRect.currentIndex].setHasUnlocked (true);
			// Redrawing the detail switches the panel to the owned state.
			Refresh ();
			AchievementManager.instance.UnlockNativeAchievement (NativeAchievementType.ILoveBuddies);
		}
	}
	
	public void OpenMenuButton ()
	{
		if (!group.activeSelf) {
			_tempIsNewList = new List<ObscuredBool>();
			for (int i = 0; i < GameData.localBuddyMap.Count; i++) {
				_tempIsNewList.Add(GameData.localBuddyMap[i].getIsNew());
			}

			SoundHandler.SelectButtonSound ();
			SetDetailInfo (scrollSnapRect.currentIndex);
			
			for (int i = 0; i < scrollSnapRect.boxes.Count; i++) {
				// A separate local is made per iteration, since every closure would otherwise
				// share the loop variable i.
				ObscuredInt _index = i;

				scrollSnapRect.boxes [_index].rotatePoint.eulerAngles = Vector3.zero;
				LeanTween.cancel(scrollSnapRect.boxes [_index].rotatePoint.gameObject);
				// Each box turns a full 360 degrees every 16 seconds and repeats until the menu
				// closes.
				LeanTween.value (scrollSnapRect.boxes [_index].rotatePoint.gameObject, 0f, 360f, 16).setOnUpdate ((float in_float) => {
					scrollSnapRect.boxes [_index].rotatePoint.transform.localEulerAngles = new Vector3 (0f, in_float, 0f);
				}).setLoopClamp();

				BuddyDatabase _data = GameDatabase.buddyMap[i];
				// Box i is matched to buddy i, and buddies above the player's level are tinted
				// black.
				if (GameData.level >= _data.getUnlockLevel ()) {
					scrollSnapRect.boxes [i].skinMesh.material.SetColor ("_MainColor", Color.white);
				} else {
					scrollSnapRect.boxes [i].skinMesh.material.SetColor ("_MainColor", Color.black);
				}
			}
			
			InterfaceManager.instance.CloseTopUIInterface ();
			
			LeanTween.cancel(frame.gameObject);
			group.SetActive (true);
			SmoothCamera.instance.OpenMenu (0.5f);
			LeanTween.value(frame.gameObject, 0f, 750f, 0.1f).setOnUpdate((float in_float) => {
				frame.rectTransform.sizeDelta = new Vector2 (frame.rectTransform.sizeDelta.x , in_float);
			});
		}
		// This call runs even when the menu is already open.
		InterfaceManager.instance.CloseTopUIInterface (TopUIViewType.Buddy);
	}
	public void CloseMenuButton ()
	{		
		if (group.activeSelf) {
			SoundHandler.CloseButtonSound ();
			
			for (int i = 0; i < scrollSnapRect.boxes.Count; i++) {
				ObscuredInt _index = i;
				
				scrollSnapRect.boxes [_index].rotatePoint.eulerAngles = Vector3.zero;
				LeanTween.cancel(scrollSnapRect.boxes [_index].rotatePoint.gameObject);
			}
			
			LeanTween.cancel(frame.gameObject);
			SmoothCamera.instance.CloseMenu (0.5f);
			LeanTween.value(frame.gameObject, 750f, 0f, 0.1f).setOnUpdate((float in_float) => {
				frame.rectTransform.sizeDelta = new Vector2 (frame.rectTransform.sizeDelta.x , in_float);
			}).setOnComplete (() => {
				// The group is hidden only after the collapse finishes, so the frame is seen
				// shrinking.
				group.SetActive (false);
				
				InterfaceManager.instance.EnableDisableEmptyScreenButton ();
			});
		}
	}
}
