/*
 * Binds one tower-view slot to its unlock item and handles taps on it. SelectButton sends a tap to
 * room creation for an empty slot (itemId −1), to the stock, sic bo or slot machine views for
 * those unlock types, and to building info otherwise. ActionButton collects coins from a cooldown
 * building: it restarts the cooldown, adds the coins to shop revenue, plays a coin effect, hides
 * the button and shows the countdown. Both ignore taps when the drag handler's hold value is above
 * 0.1, so a drag does not count as a tap.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using DataObject;

public class TowerBuildingBoxData : MonoBehaviour {
    
    /* ********************************************
	 * Public variables
	 * ******************************************** */
	public UserUnlockItem data;
	public MeshFilter mesh;
	public MeshRenderer meshRenderer;
    public Text nameText;
    public Text levelText;
    public Image starImage;
    public Button selectButton;
    public Button actionButton;
    public Text timeText;
    public GameObject timeGroup;
    public TowerViewCharacterMoveNodeController moveNode = null;
    
    /* ********************************************
	 * Public functions
	 * ******************************************** */
    public void SelectButton() {
		if(TowerViewHandler.instance.dragHandler.isHold <= 0.1) {
			if(data.getItemId() == -1) {
				TowerViewHandler.instance.createRoomHandler.StartButton(data.getId());
			} else {
                // The item id is cast to the unlock type enum; ids that match none of the three
                // cases open building info.
                switch ((CommonDataType.TowerUnLockType)(int)data.getItemId()) {
                    case CommonDataType.TowerUnLockType.XWS:
                        TowerViewHandler.instance.stockViewHandler.OpenButton();
                        break;
                    case CommonDataType.TowerUnLockType.GXSZ:
                        TowerViewHandler.instance.sicBoGameHandler.OpenButton();
                        break;
                    case CommonDataType.TowerUnLockType.HJJ:
                        TowerViewHandler.instance.slotMachineHandler.OpenButton();
                        break;
                    default:
                        TowerViewHandler.instance.buildingInfoHandler.StartButton(data.getId());
                        break;
                }
			}
		}

	}

	public void ActionButton () {
        if(TowerViewHandler.instance.dragHandler.isHold > 0.1f) {
            return;
        }
        // Only placed buildings of cooldown type pay coins.
        if(data.getItemId() < 0 || GameDatabase.towerBuildingMap[data.getItemId()].getBuildingType() != TowerBuildingType.CD) {
            return;
        }

        // Restarts the cooldown; TimeManager.Init also lowers this count by the time spent
        // offline.
        data.setCount(Formula.towerShopGetCoinTime);
        ObscuredInt buddyValue = 0;
        // An assign id of 0 or more adds the building's buddy bonus.
        if (data.getAssignId() >= 0) {
            buddyValue = GameDatabase.towerBuildingMap[data.getItemId()].getBuddyAddValue();
        }
        // Example: add value 50, level 3 and buddy bonus 20 give 50 × 3 + 20 = 170 coins.
        ObscuredLong addCoin = (long)((GameDatabase.towerBuildingMap[data.getItemId()].getAddValue() * data.getLevel()) + buddyValue);
        GameData.AddCountingData(CountingDataType.ShopRevenus, addCoin);
        VisualEffectManager.instance.BigCoinReward(true, InterfaceManager.TowerWorldPositionToUIPosition(this.actionButton.transform.position), addCoin);
        this.actionButton.gameObject.SetActive(false);
        // Shows the restarted cooldown in the SecToStringTime format.
        this.timeText.text = TimeManager.instance.SecToStringTime(data.getCount());
	}
}
