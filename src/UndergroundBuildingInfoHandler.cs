/*
 * Popup that shows one built underground room. StartButton stores the floor and room index,
 * Refresh fills the shared info box from the user's room and the building database, and the group
 * then opens with a punch scale. RemoveButton empties that same room, redraws the main underground
 * view and closes, so it relies on the indices StartButton set.
 */
using UnityEngine;
using UnityEngine.UI;
using DataObject;
using CodeStage.AntiCheat.ObscuredTypes;

public class UndergroundBuildingInfoHandler : MonoBehaviour
{
    public GameObject group;
    public UndergroundViewCreateRoomBoxData boxes;

    public ObscuredInt selectedFloor = 0;
    public ObscuredInt selectedIndex = 0;

    private void Refresh()
    {
        UserUnlockItem room = GameData.localUndergroundMap[selectedFloor].getUserRoomMap()[selectedIndex];
        UndergroundBuildingDatabase building = GameDatabase.undergroundBuildingMap[room.getItemId()];

        boxes.buildingIcon.sprite = InterfaceManager.getUndergroundRoomIcon(room.getItemId(), 1);
        boxes.nameText.text = GameLanguageManager.languageMap[building.getName()];
        boxes.descriptionText.text = GameLanguageManager.languageMap[building.getDescription()];

        int totalCount = GameData.getUndergroundBonusTypeTotalCount(building.getId());
        // The price depends on how many rooms of this building kind already exist, and is kept on
        // the box for its purchase button.
        boxes.purchaseValue = Formula.getUndergroundPurchaseRoomBySpecialPoint(totalCount);
        boxes.limitedText.text = totalCount + " / " + building.getMaxCount();

        // With 3 / 3 built the button is hidden; with 2 / 3 it stays visible.
        if (building.getMaxCount() > totalCount)
        {
            boxes.purchaseButton.gameObject.SetActive(true);
        }
        else
        {
            boxes.purchaseButton.gameObject.SetActive(false);
        }   
    }

    public void RemoveButton()
    {
        UserUnlockItem room = GameData.localUndergroundMap[selectedFloor].getUserRoomMap()[selectedIndex];
        // An item id of -1 marks the room as empty, and SetRoomFrame never merges frames around
        // -1.
        room.setHasUnlocked(false);
        room.setItemId(-1);
        UndergroundViewHandler.instance.Refresh();
        CloseButton();
    }

    public void StartButton(ObscuredInt in_floor, ObscuredInt in_index)
    {
        selectedFloor = in_floor;
        selectedIndex = in_index;

        Refresh();
        this.gameObject.SetActive(true);

        group.SetActive(true);
        // Cancelling and resetting the scale first keeps repeated opens from stacking a new punch
        // tween on a half-finished one.
        LeanTween.cancel(group);
        group.transform.localScale = Vector3.one;
        LeanTween.scale(group, Vector3.one * 0.2f, 1f).setEase(LeanTweenType.punch);
    }

    public void CloseButton()
    {
        group.SetActive(false);
        this.gameObject.SetActive(false);
    }
}
