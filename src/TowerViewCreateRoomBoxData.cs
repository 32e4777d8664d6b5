/*
 * One entry in the create-room list, holding a building row and its display fields. SelectButton
 * opens a confirmation showing the price in special points, with Buy as the confirm action. Buy
 * pays and sets the building on the floor held by TowerViewHandler.instance.createRoomHandler,
 * builds the room and closes the list.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using DataObject;

public class TowerViewCreateRoomBoxData : MonoBehaviour
{
		public TowerBuildingDatabase data;
		public Text nameText;
		public Image imageIcon;
		public Text valueText;
		public Text descriptionText;

		public void SelectButton ()
		{
				// Buy is handed to the popup as its action, and the unlock price is passed as the
				// special-point value to display.
				PopupMessageHandler.instance.ActionMessage (GameLanguageManager.languageMap [5014] + " <color=yellow>" + GameLanguageManager.languageMap [data.getName ()] + "</color> ?", 
						GameLanguageManager.languageMap [1014], 
						GameLanguageManager.languageMap [1015], 
						Buy, 
						new PopupMessageHandler.ValueType[]{ PopupMessageHandler.ValueType.SpecialPoint }, 
						new ObscuredString[]{ data.getUnlockValue ().ToString () });
		}

		void Buy ()
		{
				// Affordability is checked again at confirm time, since the balance can change
				// after the list was drawn.
				if (GameData.HasEnoughSpecialPoint (data.getUnlockValue ())) {
						SoundHandler.SelectButtonSound ();
						GameData.displaySpecialPoint = GameData.displaySpecialPoint - data.getUnlockValue ();
						GameData.AddSpecialPoint (-data.getUnlockValue ());
						// The floor's item id is set before CreateRoom is called with the same
						// floor and id.
						GameData.localTowerMap [TowerViewHandler.instance.createRoomHandler.selectedFloor].setItemId (data.getId ());
						TowerViewHandler.instance.CreateRoom (TowerViewHandler.instance.createRoomHandler.selectedFloor, data.getId ());
						TowerViewHandler.instance.createRoomHandler.CloseButton ();
						// Bonus text is refreshed after the new room exists, so it can count the
						// new room.
						TowerViewHandler.instance.RefreshBonusText ();
				} else {
						PopupMessageHandler.instance.PopupNotEnoughSpecialPoint ();
				}
		}
}
