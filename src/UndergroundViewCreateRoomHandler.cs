/*
 * Lists every building kind as a purchasable card for one chosen room. StartButton stores the
 * floor and room index, which a card reads back when bought, then Refresh fills the cards and the
 * group opens with a punch scale. Refresh hides all cards first and fills one per entry of the
 * building database in its enumeration order. So boxes needs at least as many entries as there are
 * buildings, and any extra cards stay hidden.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DataObject;
using CodeStage.AntiCheat.ObscuredTypes;

public class UndergroundViewCreateRoomHandler : MonoBehaviour
{
    public GameObject group;
    public List<UndergroundViewCreateRoomBoxData> boxes = new List<UndergroundViewCreateRoomBoxData>();

    public ObscuredInt selectedFloor = 0;
    public ObscuredInt selectedIndex = 0;
    
    private void Refresh()
    {
        for(int i = 0; i < boxes.Count; i++)
        {
            boxes[i].gameObject.SetActive(false);
        }

        // count is the next card to fill, advanced once per building.
        ObscuredInt count = 0;
        ObscuredInt floorLimit = GameData.localCurrentUndergroundMaxFloor;

        foreach(UndergroundBuildingDatabase buildingData in GameDatabase.undergroundBuildingMap.Values)
        {
            boxes[count].data = buildingData;
            boxes[count].gameObject.SetActive(true);

            boxes[count].buildingIcon.sprite = InterfaceManager.getUndergroundRoomIcon(buildingData.getId(), 1);
            boxes[count].nameText.text = GameLanguageManager.languageMap[buildingData.getName()];
            boxes[count].descriptionText.text = GameLanguageManager.languageMap[buildingData.getDescription()];

            int totalCount = GameData.getUndergroundBonusTypeTotalCount(buildingData.getId());
            boxes[count].purchaseValue = Formula.getUndergroundPurchaseRoomBySpecialPoint(totalCount);
            boxes[count].limitedText.text = totalCount + " / " + buildingData.getMaxCount();

            // The price text is written only for buildings still under their cap; capped ones keep
            // their previous text while the button is hidden.
            if (buildingData.getMaxCount() > totalCount)
            {
                boxes[count].purchaseButton.gameObject.SetActive(true);
                boxes[count].specialPointText.text = boxes[count].purchaseValue.ToString();
            }
            else
            {
                boxes[count].purchaseButton.gameObject.SetActive(false);
            }

            // The comparison is strict: with a max floor of 3, a building unlocking at floor 2 is
            // open, but one at floor 3 shows the lock group with its floor number.
            if (buildingData.getUnlockFloor() < floorLimit)
            {
                boxes[count].lockGroup.SetActive(false);
            }
            else
            {
                boxes[count].lockGroup.SetActive(true);
                boxes[count].lockText.text = GameLanguageManager.languageMap[1013] + " " + buildingData.getUnlockFloor();
            }

            count++;
        }
    }

    public void StartButton(ObscuredInt in_floor, ObscuredInt in_index)
    {
        selectedFloor = in_floor;
        selectedIndex = in_index;

        Refresh();
        this.gameObject.SetActive(true);
        
        group.SetActive(true);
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
