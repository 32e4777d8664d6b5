/*
 * Handles one entry in the buddy picker: choosing it assigns this buddy to the floor selected in
 * the building info panel, then updates the model, the bonus texts and the battle bonus.
 */
using UnityEngine;
using UnityEngine.UI;

public class TowerViewSelectBuddyBoxData : MonoBehaviour
{
    public DataObject.BuddyDatabase data;
    public Text level;
    public Image teammateIcon;
    public Image starIcon;

    public void SelectButton()
    {
        SoundHandler.SmallSuccessSound();

        // The target floor comes from buildingInfoHandler.selectedFloor. That floor needs a
        // building, since its item id is used to look up the building database.
        DataObject.UserUnlockItem towerData = GameData.localTowerMap[TowerViewHandler.instance.buildingInfoHandler.selectedFloor];
        DataObject.TowerBuildingDatabase towerBuilder = GameDatabase.towerBuildingMap[towerData.getItemId()];
        

        // The assignment is stored before SetBuddyModel, so RefreshBonusText already shows the
        // buddy's "+value" for this floor.
        towerData.setAssignId(data.getId());

        TowerViewHandler.instance.SetBuddyModel(towerData.getId(), data.getId());
        TowerViewHandler.instance.buildingInfoHandler.CloseSelectBuddyButton();
        TowerViewHandler.instance.RefreshBonusText();

        // The building's database id picks which of the eight bonus texts gets punched, using the
        // same order as RefreshBonusText.
        switch ((TowerBounsType)(int)towerBuilder.getId())
        {
            case TowerBounsType.Attack:TowerViewHandler.instance.PanchBonusText(0);break;
            case TowerBounsType.Defense:TowerViewHandler.instance.PanchBonusText(1);break;
            case TowerBounsType.Talent:TowerViewHandler.instance.PanchBonusText(2);break;
            case TowerBounsType.Coins:TowerViewHandler.instance.PanchBonusText(3);break;
            case TowerBounsType.OfflineCoins:TowerViewHandler.instance.PanchBonusText(4);break;
            case TowerBounsType.Dodge:TowerViewHandler.instance.PanchBonusText(5);break;
            case TowerBounsType.Critcal:TowerViewHandler.instance.PanchBonusText(6);break;
            case TowerBounsType.SpecialPoint:TowerViewHandler.instance.PanchBonusText(7);break;
        }

        // Refresh car bonus
        BattleManager.instance.RefreshTowerBonus();
    }
}
