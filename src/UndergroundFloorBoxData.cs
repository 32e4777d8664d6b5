/*
 * Holds one floor's row of room images, buttons and frames, which the main view binds to its
 * UserUnderground, and routes a tap on a room to the matching popup of
 * UndergroundViewHandler.instance.
 */
using UnityEngine;
using DataObject;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class UndergroundFloorBoxData : MonoBehaviour
{
    public UserUnderground data;
    public Text floorText;
    public Image[] roomImages;
    public Button[] roomButtons;
    public Button[] actionButtons;
    public Image[] roomFrames;

    /// <summary>
    /// A locked room opens the create-room popup. An unlocked room with item id 0 or above opens
    /// the building info popup, id -2 opens the stock view, and any other id, such as -1, does
    /// nothing.
    /// </summary>
    public void SelectRoom(int in_index)
    {
        if(data.getUserRoomMap()[in_index].getHasUnlocked() == true)
        {
            int room = data.getUserRoomMap()[in_index].getItemId();
            if (room >= 0)
            {
                UndergroundViewHandler.instance.buildingInfoHandler.StartButton(data.getId(), in_index);
            }
            else if (room == -2)
            {
                UndergroundViewHandler.instance.stockViewHandler.OpenButton();
            }
        }
        else
        {
            UndergroundViewHandler.instance.createRoomHandler.StartButton(data.getId(), in_index);
        }
    }

    public void SelectAction(int in_index)
    {
    }
}
