/*
 * Shows the detail panel for one tower floor's room: its level, bonus, level-up cost and assigned
 * buddy. It lets the player level the room up with special points, unassign the buddy, or open a
 * picker of buddies. StartButton stores selectedFloor and calls Refresh. Every other action reads
 * that floor's UserUnlockItem from GameData.localTowerMap and its TowerBuildingDatabase row, so
 * selectedFloor must be set first. After a change, Refresh redraws this panel, and a level-up also
 * refreshes TowerViewHandler and BattleManager's tower bonus.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using DataObject;

public class TowerViewBuildingInfoHandler : MonoBehaviour
{
		public ObscuredInt selectedFloor = 0;
		public GameObject group;
		public Image roomIcon;
		public Text roomName;
		public Text roomLevel;
		public Image bonusIcon;
		public Text bonusText;
		public Text costText;
		public Text desciptionText;
		public Text levelupText;
		public Image buddyIcon;
		public GameObject buddyIconGroup;
		public Text buddyBonusText;
		public Button levelUpButton;
		public GameObject maxLevelGroup;

		public Button selectBuddyButton;
		public Button removeBuddyButton;
		public GameObject selectBuddyUI;
		public GameObject selectBuddyGroup;
		public List<TowerViewSelectBuddyBoxData> boxes = new List<TowerViewSelectBuddyBoxData> ();
		public Text floorText;

		void Refresh ()
		{
				// The label is offset by two from the index, so selectedFloor 0 shows "2/F" and 3
				// shows "5/F".
				floorText.text = ((int)selectedFloor + 2).ToString () + "/F";
				UserUnlockItem userUnlockItem = GameData.localTowerMap [selectedFloor];
				TowerBuildingDatabase data = GameDatabase.towerBuildingMap [userUnlockItem.getItemId ()];
				roomIcon.sprite = InterfaceManager.getTowerIcon (userUnlockItem.getItemId ());
				roomName.text = GameLanguageManager.languageMap [data.getName ()];
				roomLevel.text = "Lv." + userUnlockItem.getLevel () + " / " + data.getMaxLevel ();
				// Building type 0 uses a per-item bonus icon and type 2 uses the coin sprite; any
				// other type leaves the sprite from the previous refresh in place.
				if (data.getBuildingType () == 0) {
						bonusIcon.sprite = InterfaceManager.getTowerBonusIcon (userUnlockItem.getItemId ());
				} else if (data.getBuildingType () == 2) {
						bonusIcon.sprite = InterfaceManager.getCoinSprite ();
				}
				costText.text = Formula.getTowerLevelUpBySpecialPoint (userUnlockItem.getLevel ()).ToString ();
				// Stays empty for building types other than 0 and 2, so levelupText then shows
				// only its localized label.
				ObscuredString addValueText = ObscuredString.Empty;
				switch ((int)data.getBuildingType ()) {
				case 0:
						addValueText = " + " + data.getAddValue () + "%";
						break;
				case 2:
						addValueText = " $ " + data.getAddValue ();
						break;
				}
				// A negative assign id means no buddy, and RemoveButton writes -1; zero or above
				// is a buddy id, which is passed on to get its icon.
				if (userUnlockItem.getAssignId () >= 0) {
						if (data.getBuildingType () == 2) {
								buddyBonusText.text = GameLanguageManager.languageMap [2014] + " + $" + data.getBuddyAddValue ();
						} else {
								buddyBonusText.text = GameLanguageManager.languageMap [2014] + " + " + data.getBuddyAddValue () + " %";
						}
						buddyIcon.gameObject.SetActive (true);
						buddyIcon.sprite = InterfaceManager.getBuddyIconSprite (userUnlockItem.getAssignId ());
						removeBuddyButton.gameObject.SetActive (true);
						buddyIconGroup.SetActive (true);
				} else {
						buddyBonusText.text = string.Empty;
						buddyIcon.gameObject.SetActive (false);
						removeBuddyButton.gameObject.SetActive (false);
						buddyIconGroup.SetActive (false);
				}
				// The level-up button shows only while level is below max; at max it is swapped
				// for the max-level group.
				if (data.getMaxLevel () > userUnlockItem.getLevel ()) {
						levelUpButton.gameObject.SetActive (true);
						maxLevelGroup.SetActive (false);
				} else {
						levelUpButton.gameObject.SetActive (false);
						maxLevelGroup.SetActive (true);
				}
				// The shown bonus is per-level value times level, e.g. add value 5 at level 3
				// gives "15 %", or "$ 15" for type 2.
				if (data.getBuildingType () == 2) {
						bonusText.text = "$ " + (data.getAddValue () * userUnlockItem.getLevel ());
				} else {
						bonusText.text = (data.getAddValue () * userUnlockItem.getLevel ()) + " %";
				}
				levelupText.text = GameLanguageManager.languageMap [1052] + (string)addValueText;
				desciptionText.text = GameLanguageManager.languageMap [data.getDescription ()];
		}

		public void LevelUpButton ()
		{
				UserUnlockItem userUnlockItem = GameData.localTowerMap [selectedFloor];
				TowerBuildingDatabase data = GameDatabase.towerBuildingMap [userUnlockItem.getItemId ()];
				// Cost is taken from the level before the increment, the same figure Refresh
				// showed in costText.
				ObscuredInt needSpecialPoint = Formula.getTowerLevelUpBySpecialPoint (userUnlockItem.getLevel ());
				if (data.getMaxLevel () > userUnlockItem.getLevel ()) {
						if (GameData.HasEnoughSpecialPoint (needSpecialPoint)) {
								SoundHandler.SmallSuccessSound ();
								VisualEffectManager.instance.PSVisualEffect (UIParticleSystemType.SmallSuccess, this.levelUpButton.transform.position);
								// The stored balance and the display counter are both reduced by
								// the same amount so they stay in step.
								GameData.AddSpecialPoint (-needSpecialPoint);
								GameData.displaySpecialPoint = GameData.displaySpecialPoint - needSpecialPoint;
								// The level rises only after payment; the Refresh that follows
								// shows the cost and bonus for the new level.
								userUnlockItem.setLevel (userUnlockItem.getLevel () + 1);
								Refresh ();
								TowerViewHandler.instance.Refresh ();
								BattleManager.instance.RefreshTowerBonus ();
						} else {
								PopupMessageHandler.instance.PopupNotEnoughSpecialPoint ();
						}
				}
		}

		public void RemoveButton ()
		{
				SoundHandler.SelectButtonSound ();
				// Writing -1 marks the floor as having no buddy, so the Refresh below hides the
				// buddy icon, remove button and bonus text.
				GameData.localTowerMap [TowerViewHandler.instance.buildingInfoHandler.selectedFloor].setAssignId (-1);
				TowerViewHandler.instance.RemoveBuddyModel (TowerViewHandler.instance.buildingInfoHandler.selectedFloor);
				Refresh ();
		}

		public void SelectBuddyButton ()
		{
				SoundHandler.CloseButtonSound ();
				selectBuddyUI.SetActive (true);
				// Cancelling the running tween and resetting scale first keeps repeated clicks
				// from starting the punch from a half-scaled state.
				LeanTween.cancel (selectBuddyGroup);
				selectBuddyGroup.transform.localScale = Vector3.one;
				LeanTween.scale (selectBuddyGroup, Vector3.one * 0.2f, 1f).setEase (LeanTweenType.punch);
				// Every box and its parent is hidden first, so boxes filled on an earlier opening
				// do not linger.
				for (int i = 0; i < boxes.Count; i++) {
						boxes [i].gameObject.SetActive (false);
						boxes [i].transform.parent.gameObject.SetActive (false);
				}
				// Eligible buddies fill boxes in order from index 0, so boxes must hold at least
				// as many entries as there are eligible buddies.
				ObscuredInt counter = 0;
				foreach (UserBuddy userBuddy in GameData.localBuddyMap.Values) {
						// A buddy is listed only when unlocked and not already assigned to any
						// floor, so one buddy cannot occupy two floors.
						if (userBuddy.getHasUnlocked () && !HasUsedBuddyMap (userBuddy.getId ())) {
								boxes [counter].gameObject.SetActive (true);
								boxes [counter].transform.parent.gameObject.SetActive (true);
								boxes [counter].data = GameDatabase.buddyMap [userBuddy.getId ()];
								boxes [counter].level.text = "Lv." + userBuddy.getLevel ();
								boxes [counter].teammateIcon.sprite = InterfaceManager.getBuddyIconSprite (userBuddy.getId ());
								boxes [counter].starIcon.sprite = InterfaceManager.getStarsIcon (GameDatabase.buddyMap [userBuddy.getId ()].getQuality ());
								counter++;
						}
				}
		}

		/// <summary>
		/// Only type 0 buildings have a description popup; for other types the button does nothing.
		/// </summary>
		public void BonusDiscriptionButton ()
		{
				UserUnlockItem userUnlockItem = GameData.localTowerMap [selectedFloor];
				TowerBuildingDatabase data = GameDatabase.towerBuildingMap [userUnlockItem.getItemId ()];
				if (data.getBuildingType () == 0) {
						PopupMessageHandler.instance.PopupMiniMessage (InterfaceManager.getTowerBonusRewardText (userUnlockItem.getItemId ()));
				}
		}

		/// <summary>
		/// Scans every floor and returns true at the first one whose assign id matches the buddy
		/// id; false if none does, including when the map is empty.
		/// </summary>
		bool HasUsedBuddyMap (ObscuredInt in_index)
		{
				foreach (UserUnlockItem userUnlockItem in GameData.localTowerMap.Values) {
						if ((int)userUnlockItem.getAssignId () == (int)in_index) {
								return true;
						}
				}
				return false;
		}

		/// <summary>
		/// Refresh runs after closing so the panel picks up any assignment made while the picker
		/// was open.
		/// </summary>
		public void CloseSelectBuddyButton ()
		{
				SoundHandler.CloseButtonSound ();
				selectBuddyUI.SetActive (false);
				Refresh ();
		}

		public void StartButton (ObscuredInt in_selectedFloor)
		{
				// The tap is ignored while the drag handler's hold value is above 0.1, so dragging
				// the tower view does not open the panel.
				if (TowerViewHandler.instance.dragHandler.isHold <= 0.1) {
						SoundHandler.SelectButtonSound ();
						selectedFloor = in_selectedFloor;
						Refresh ();
						// Refresh runs before the panel is activated, so it never shows the
						// previous floor's data.
						gameObject.SetActive (true);
						group.SetActive (true);
						LeanTween.cancel (group);
						group.transform.localScale = Vector3.one;
						LeanTween.scale (group, Vector3.one * 0.2f, 1f).setEase (LeanTweenType.punch);
				}
		}

		public void CloseButton ()
		{
				SoundHandler.CloseButtonSound ();
				// The buddy picker is closed too, so it does not reappear the next time the panel
				// opens.
				selectBuddyUI.SetActive (false);
				group.SetActive (false);
				gameObject.SetActive (false);
		}
}
