/*
 * One building card in the create-room list, filled and priced by
 * UndergroundViewCreateRoomHandler.Refresh. PurchaseButton charges the stored special-point price,
 * assigns this card's building to the room picked in the create-room handler, plays the unlock
 * animation and closes the list, or else shows a shortage popup.
 */
using UnityEngine;
using UnityEngine.UI;
using DataObject;
using CodeStage.AntiCheat.ObscuredTypes;

public class UndergroundViewCreateRoomBoxData : MonoBehaviour
{
    public UndergroundBuildingDatabase data;

    public GameObject lockGroup;
    public Text lockText;

    public Image buildingIcon;
    public Text nameText;
    public Text limitedText;
    public Text descriptionText;

    public Text specialPointText;
    public Button purchaseButton;

    public ObscuredInt purchaseValue;

    public void PurchaseButton()
    {
        if(GameData.HasEnoughSpecialPoint(purchaseValue) == true)
        {
            GameData.AddSpecialPoint(-purchaseValue);
            // The shown balance is lowered along with the real one.
            GameData.displaySpecialPoint -= purchaseValue;
            // The target room comes from the create-room handler, so its StartButton must have run
            // before this card is pressed.
            ObscuredInt floor = UndergroundViewHandler.instance.createRoomHandler.selectedFloor;
            ObscuredInt index = UndergroundViewHandler.instance.createRoomHandler.selectedIndex;

            GameData.localUndergroundMap[floor].getUserRoomMap()[index].setHasUnlocked(true);
            // The item id has to be set before UnlockRoomAnimation, which reads it to pick the
            // colour and the bonus text.
            GameData.localUndergroundMap[floor].getUserRoomMap()[index].setItemId(data.getId());
            UndergroundViewHandler.instance.UnlockRoomAnimation(floor, index);

            UndergroundViewHandler.instance.createRoomHandler.CloseButton();
        }
        else
        {
            PopupMessageHandler.instance.PopupNotEnoughSpecialPoint();
        }
    }
}
