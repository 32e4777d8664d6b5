/*
 * Builds the list of rooms that can be built on a chosen floor, filtered by a category tab. A
 * building is shown when its type equals currentView and no floor already holds its id.
 * StartButton stores the floor and calls SwitchButton with the current tab, which restyles the
 * tabs and calls Refresh to fill the boxes. currentView is kept between openings, so the list
 * reopens on the last tab used.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using DataObject;

public class TowerViewCreateRoomHandler : MonoBehaviour
{
		public GameObject group;
		public ObscuredInt currentView = 0;
		public ObscuredInt selectedFloor = 0;
		public Button[] switchButtons;
		public Image[] switchButtonIcons;
		public List<TowerViewCreateRoomBoxData> boxes = new List<TowerViewCreateRoomBoxData> ();

		void Refresh ()
		{
				// Every box and its parent is hidden first, so unused boxes from a larger earlier
				// list do not stay visible.
				for (int i = 0; i < boxes.Count; i++) {
						boxes [i].gameObject.SetActive (false);
						boxes [i].transform.parent.gameObject.SetActive (false);
				}
				// Matching buildings fill boxes in order from index 0, so boxes must hold at least
				// as many entries as there are matching buildings.
				ObscuredInt counter = 0;

				foreach (TowerBuildingDatabase data in GameDatabase.towerBuildingMap.Values) {
						// Each building id can be placed only once in the whole tower, since any
						// id found on a floor is left out.
						if ((int)data.getBuildingType () == (int)currentView && !HasBuilding (data.getId ())) {
								boxes [counter].data = data;
								boxes [counter].gameObject.SetActive (true);
								boxes [counter].transform.parent.gameObject.SetActive (true);
								boxes [counter].imageIcon.sprite = InterfaceManager.getTowerIcon (data.getId ());
								boxes [counter].nameText.text = GameLanguageManager.languageMap [data.getName ()];
								boxes [counter].valueText.text = data.getUnlockValue ().ToString ();
								// Type 0 appends e.g. "+ 5%" and type 2 appends " $ 5"; other
								// types add nothing after the description.
								ObscuredString addValueText = ObscuredString.Empty;
								switch ((int)data.getBuildingType ()) {
								case 0:
										addValueText = "+ " + data.getAddValue () + "%";
										break;
								case 2:
										addValueText = " $ " + data.getAddValue ();
										break;
								}
								boxes [counter].descriptionText.text = GameLanguageManager.languageMap [data.getDescription ()] + (string)addValueText;
								counter++;
						}
				}
		}

		public void SwitchButton (int in_index)
		{
				SoundHandler.SelectButtonSound ();
				currentView = in_index;
				// The tab whose index equals currentView gets frame_a and its
				// "TowerBuildingIcon_i" sprite, others a gray frame and the "_Off" icon.
				// switchButtonIcons must be at least as long as switchButtons.
				for (int i = 0; i < switchButtons.Length; i++) {
						if (i == currentView) {
								switchButtons [i].image.sprite = InterfaceManager.getMainMenuSprite ("frame_a");
								switchButtonIcons [i].sprite = InterfaceManager.getOtherIconSprite ("TowerBuildingIcon_" + i);
						} else {
								switchButtons [i].image.sprite = InterfaceManager.getOtherIconSprite ("frame_gray");
								switchButtonIcons [i].sprite = InterfaceManager.getOtherIconSprite ("TowerBuildingIcon_" + i + "_Off");
						}
				}
				Refresh ();
		}

		public void StartButton (ObscuredInt in_selectedFloor)
		{
				SoundHandler.SelectButtonSound ();
				selectedFloor = in_selectedFloor;
				// Routing through SwitchButton restyles the tabs and refills the list for the
				// remembered tab before the panel is shown.
				SwitchButton (currentView);
				gameObject.SetActive (true);
				group.SetActive (true);
				LeanTween.cancel (group);
				group.transform.localScale = Vector3.one;
				LeanTween.scale (group, Vector3.one * 0.2f, 1f).setEase (LeanTweenType.punch);
		}

		public void CloseButton ()
		{
				SoundHandler.CloseButtonSound ();
				group.SetActive (false);
				gameObject.SetActive (false);
		}

		/// <summary>
		/// Scans every floor and returns true at the first one whose item id matches; false if none
		/// does, including when the map is empty.
		/// </summary>
		public ObscuredBool HasBuilding (ObscuredInt in_id)
		{
				foreach (UserUnlockItem userUnlockItem in GameData.localTowerMap.Values) {
						if ((int)userUnlockItem.getItemId () == (int)in_id) {
								return true;
						}
				}
				return false;
		}
}
