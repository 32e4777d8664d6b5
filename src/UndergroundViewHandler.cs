/*
 * Drives the underground panel, which other scripts reach through a static instance set in Awake.
 * Refresh redraws each floor box from GameData.localUndergroundMap together with the floor prices,
 * and taps on rooms lead to the create-room, building info and stock handlers held here. Buying a
 * floor goes through a confirmation popup to PurchaseFloor, which unlocks and animates one locked
 * floor. Buying a room ends in UnlockRoomAnimation, which flies a coloured dot to that building's
 * bonus text. getUndergroundSpriteIndex and SetRoomFrame draw neighbouring rooms with the same
 * building as one.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DataObject;
using CodeStage.AntiCheat.ObscuredTypes;

public class UndergroundViewHandler : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it is null until this component wakes, and a later instance overwrites
    /// it.
    /// </summary>
    public static UndergroundViewHandler instance;

    public GameObject group;
    public Image frame;

    public List<UndergroundFloorBoxData> boxes = new List<UndergroundFloorBoxData>();

    /// <summary>
    /// bonusText and visualColors are indexed directly by building id, so each needs an entry for
    /// every id that can reach them.
    /// </summary>
    public Text[] bonusText;

    public GameObject addFloorGroup;
    public Text addFloorCoinText;
    public Text addFloorSpecialPointText;

    public UndergroundViewCreateRoomHandler createRoomHandler;
    public UndergroundBuildingInfoHandler buildingInfoHandler;
    public StockViewHandler stockViewHandler;

    public ScrollRect scrollRect;

    public Image visualPoint;
    public Image visualPointColor;
    public Color[] visualColors;

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Binds every floor box to its floor, shows its rooms and the next floor's price; only
    /// unlocked floors are shown.
    /// </summary>
    public void Refresh()
    {
        // Both prices come from the current max floor count, the same value PurchaseFloor uses
        // when it charges.
        ObscuredInt undergroundCount = GameData.localCurrentUndergroundMaxFloor;
        addFloorCoinText.text = new UnitValue(Formula.getUndergroundPurchaseFloorByCoin(undergroundCount)).value;
        addFloorSpecialPointText.text = new UnitValue(Formula.getUndergroundPurchaseFloorBySpecialPoint(undergroundCount)).value;
        // The box position doubles as the floor key, so localUndergroundMap needs keys 0 to
        // boxes.Count - 1; floor 0 is labelled 1/F.
        for (int floor = 0; floor < boxes.Count; floor++)
        {
            UserUnderground data = GameData.localUndergroundMap[floor];
            boxes[floor].data = data;
            boxes[floor].floorText.text = (floor + 1) + "/F";
            for (int i = 0; i < boxes[floor].roomImages.Length; i++)
            {
                // Locked rooms are hidden, though their sprite is still assigned from the item id.
                boxes[floor].roomImages[i].gameObject.SetActive(data.getUserRoomMap()[i].getHasUnlocked());
                boxes[floor].roomImages[i].sprite = InterfaceManager.getUndergroundRoomIcon(data.getUserRoomMap()[i].getItemId(), getUndergroundSpriteIndex(data.getUserRoomMap(), i));
            }
            SetRoomFrame(boxes[floor], data.getUserRoomMap());
            boxes[floor].gameObject.SetActive(data.getHasUnlocked());
        }
        RefreshBonusText();
    }

    /// <summary>
    /// Each building kind's text shows its room count times the kind's add value, in the tower's
    /// format: "0 %" while no room of that kind is built.
    /// </summary>
    public void RefreshBonusText()
    {
        foreach (UndergroundBuildingDatabase building in GameDatabase.undergroundBuildingMap.Values)
        {
            ObscuredInt count = GameData.getUndergroundBonusTypeTotalCount(building.getId());
            // For 3 rooms of a kind with add value 5 the text reads 15%, with no space.
            bonusText[building.getId()].text = count > 0 ? (count * building.getAddValue()) + "%" : "0 %";
        }
    }
    
    /// <summary>
    /// Shows a confirmation popup with both prices. PurchaseFloor is the callback, and it
    /// recomputes the prices when it runs.
    /// </summary>
    public void PurchaseFloorButton()
    {
        ObscuredInt undergroundCount = GameData.localCurrentUndergroundMaxFloor;

        ObscuredInt specialPoint = Formula.getUndergroundPurchaseFloorBySpecialPoint(undergroundCount);
        ObscuredLong coin = Formula.getUndergroundPurchaseFloorByCoin(undergroundCount);

        PopupMessageHandler.instance.ActionMessage(GameLanguageManager.languageMap[5005], GameLanguageManager.languageMap[1014], GameLanguageManager.languageMap[1015],
            PurchaseFloor, new PopupMessageHandler.ValueType[] { PopupMessageHandler.ValueType.Coin, PopupMessageHandler.ValueType.SpecialPoint }, new ObscuredString[] { new UnitValue(coin).value, new UnitValue(specialPoint).value }
        );
    }

    private void PurchaseFloor()
    {
        ObscuredInt undergroundCount = GameData.localCurrentUndergroundMaxFloor;

        ObscuredInt specialPoint = Formula.getUndergroundPurchaseFloorBySpecialPoint(undergroundCount);
        ObscuredLong coin = Formula.getUndergroundPurchaseFloorByCoin(undergroundCount);

        // Past 100 floors the purchase does nothing and shows no popup.
        if (undergroundCount <= 100)
        {
            // Special points are checked before coin, so when both are short only the special
            // point popup appears.
            if(GameData.HasEnoughSpecialPoint(specialPoint) == true)
            {
                if(GameData.HasEnoughCoin(coin) == true)
                {
                    // Charges for and unlocks only the first locked floor the enumeration yields,
                    // then stops. If every floor is already unlocked, nothing is charged.
                    foreach (UserUnderground data in GameData.localUndergroundMap.Values)
                    {
                        if (data.getHasUnlocked() == false)
                        {
                            GameData.displayCoin -= coin;
                            GameData.AddCoin(-coin);
                            GameData.displaySpecialPoint -= specialPoint;
                            GameData.AddSpecialPoint(-specialPoint);
                            data.setHasUnlocked(true);
                            UnlockFloorAnimation(data.getId());
                            break;
                        }
                    }
                }
                else
                {
                    PopupMessageHandler.instance.PopupNotEnoughCoin();
                }
            }
            else
            {
                PopupMessageHandler.instance.PopupNotEnoughSpecialPoint();
            }
        }
    }
    
    public void UnlockRoomAnimation(ObscuredInt in_floor, ObscuredInt in_index)
    {
        // The item id is read before Refresh and indexes visualColors and bonusText, so the room
        // must hold a building id.
        ObscuredInt itemId = boxes[in_floor].data.getUserRoomMap()[in_index].getItemId();

        // Stopping its tweens and resetting the scale makes the room image start from its normal
        // size.
        LeanTween.cancel(boxes[in_floor].roomImages[in_index].gameObject);
        boxes[in_floor].roomImages[in_index].transform.localScale = Vector3.one;
        boxes[in_floor].roomImages[in_index].gameObject.SetActive(true);

        // Refresh also rewrites the bonus texts, so they already show the new count before the dot
        // arrives.
        Refresh();
        visualPoint.transform.position = boxes[in_floor].roomImages[in_index].transform.position;
        visualPointColor.color = visualColors[itemId];
        visualPoint.gameObject.SetActive(true);

        LeanTween.cancel(bonusText[itemId].gameObject);
        LeanTween.cancel(visualPoint.gameObject);
        bonusText[itemId].transform.localScale = Vector3.one;

        VisualEffectManager.instance.PSVisualEffect(UIParticleSystemType.SmallSuccess, boxes[in_floor].roomImages[in_index].transform.position);

        // The dot moves from the room to the bonus text over 0.5 s and hides. The text then gets a
        // 0.3 s punch, after which the bonus texts are redrawn once more.
        LeanTween.move(visualPoint.gameObject, bonusText[itemId].transform.position, 0.5f).setEase(LeanTweenType.easeInExpo).setOnComplete(() =>
        {
            visualPoint.gameObject.SetActive(false);
            LeanTween.scale(bonusText[itemId].gameObject, Vector3.one, 0.3f).setEase(LeanTweenType.punch).setOnComplete(() =>
            {
                RefreshBonusText();
            });
        });
    }

    /// <summary>
    /// Redraws only the given floor's box and the price texts, then punch-scales that box. Unlike
    /// Refresh, it shows the box without checking the floor's unlocked flag.
    /// </summary>
    private void UnlockFloorAnimation(ObscuredInt in_floor)
    {
        ObscuredInt undergroundCount = GameData.localCurrentUndergroundMaxFloor;

        ObscuredInt specialPoint = Formula.getUndergroundPurchaseFloorBySpecialPoint(undergroundCount);
        ObscuredLong coin = Formula.getUndergroundPurchaseFloorByCoin(undergroundCount);

        addFloorCoinText.text = new UnitValue(coin).value;
        addFloorSpecialPointText.text = new UnitValue(specialPoint).value;

        ObscuredInt floor = in_floor;
        UserUnderground data = GameData.localUndergroundMap[in_floor];

        boxes[floor].data = data;
        boxes[floor].floorText.text = (floor + 1) + "/F";

        for (int i = 0; i < boxes[floor].roomImages.Length; i++)
        {
            if (data.getUserRoomMap()[i].getHasUnlocked() == true)
            {
                boxes[floor].roomImages[i].gameObject.SetActive(true);
                boxes[floor].roomImages[i].sprite = InterfaceManager.getUndergroundRoomIcon(data.getUserRoomMap()[i].getItemId(), getUndergroundSpriteIndex(data.getUserRoomMap(), i));
            }
            else
            {
                boxes[floor].roomImages[i].gameObject.SetActive(false);
            }
        }
        SetRoomFrame(boxes[floor], data.getUserRoomMap());

        boxes[floor].gameObject.SetActive(true);

        LeanTween.cancel(boxes[floor].gameObject);
        boxes[floor].transform.localScale = Vector3.one;

        LeanTween.scale(boxes[floor].gameObject, Vector3.one * 0.2f, 1f).setEase(LeanTweenType.punch);
    }

    /// <summary>
    /// Opens only when the group is hidden. If another top UI is already open, the frame jumps
    /// straight to 750 high without moving the camera; otherwise the camera opens the menu and the
    /// frame grows from 0 to 750 over 0.1 s.
    /// </summary>
    public void OpenMenuButton()
    {
        if (group.activeSelf == false)
        {
            Refresh();

            if (InterfaceManager.instance.IsOpenedTopUI() == true)
            {
                this.group.SetActive(true);
                frame.rectTransform.sizeDelta = new Vector2(frame.rectTransform.sizeDelta.x, 750f);
            }
            else
            {
                LeanTween.cancel(frame.gameObject);

                this.group.SetActive(true);
                SmoothCamera.instance.OpenMenu(0.5f);
                LeanTween.value(frame.gameObject, 0f, 750f, 0.1f).setOnUpdate((float in_float) =>
                {
                    frame.rectTransform.sizeDelta = new Vector2(frame.rectTransform.sizeDelta.x, in_float);
                }
                );
            }
        }

        // Runs on every call, even when the panel was already open.
        InterfaceManager.instance.CloseTopUIInterface(TopUIViewType.Underground);
    }

    /// <summary>
    /// Shrinks the frame from 750 to 0 over 0.1 s while the camera closes the menu, and deactivates
    /// the group only when the shrink completes.
    /// </summary>
    public void CloseMenuButton()
    {
        if (group.activeSelf == true)
        {
            LeanTween.cancel(frame.gameObject);

            SmoothCamera.instance.CloseMenu(0.5f);
            LeanTween.value(frame.gameObject, 750f, 0f, 0.1f).setOnUpdate((float in_float) =>
            {
                frame.rectTransform.sizeDelta = new Vector2(frame.rectTransform.sizeDelta.x, in_float);
            }
            ).setOnComplete(()=>
            {
                this.group.SetActive(false);
            });
        }
    }

    /// <summary>
    /// Picks one of three sprite variants for a room. Room 1 is always variant 1, while room 0 gets
    /// 0 and room 2 gets 2 when their item id equals room 1's; anything else falls back to 1. For
    /// item ids 4, 4, 7 the variants are 0, 1, 1.
    /// </summary>
    public ObscuredInt getUndergroundSpriteIndex(Dictionary<ObscuredInt, DataObject.UserUnlockItem> rooms, ObscuredInt in_index)
    {
        switch((int)in_index)
        {
            case 0:
                if(rooms[0].getItemId() == rooms[1].getItemId())
                {
                    return 0;
                }
                break;

            case 1:
                return 1;

            case 2:
                if (rooms[2].getItemId() == rooms[1].getItemId())
                {
                    return 2;
                }
                break;
        }
        return 1;
    }

    /// <summary>
    /// Both frames start visible. Frame 0 is hidden when rooms 0 and 1 hold the same item id, and
    /// frame 1 when rooms 1 and 2 do, unless that id is -1. Item ids 4, 4, 7 hide frame 0 only; -1,
    /// -1, 5 hide neither.
    /// </summary>
    public void SetRoomFrame(UndergroundFloorBoxData in_box, Dictionary<ObscuredInt, DataObject.UserUnlockItem> rooms)
    {
        in_box.roomFrames[0].gameObject.SetActive(true);
        in_box.roomFrames[1].gameObject.SetActive(true);

        if (rooms[0].getItemId() != -1 && rooms[0].getItemId() == rooms[1].getItemId())
        {
            in_box.roomFrames[0].gameObject.SetActive(false);
        }
        if (rooms[1].getItemId() != -1 && rooms[1].getItemId() == rooms[2].getItemId())
        {
            in_box.roomFrames[1].gameObject.SetActive(false);
        }
    }
}
