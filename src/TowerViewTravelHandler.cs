/*
 * Shows the travel panel, and on confirm sends the player back to the first city. It resets every
 * gun, mask and bag to level 1, grants special points, sets coins to zero and saves the profile
 * locally.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class TowerViewTravelHandler : MonoBehaviour
{ 
    public GameObject group;

    public Text cityCountText;
    public Text bonusText;
    public Text rewardText;

    public Button travelButton;

    /// <summary>
    /// Fills the panel with the current city count, the special point bonus as a rounded-up percent
    /// and the travel reward.
    /// </summary>
    void Refresh()
    {
        cityCountText.text = GameData.currentFloor.ToString();
        // The bonus is a fraction, rounded up: 0.153 becomes 15.3, shown as "16%".
        bonusText.text = Mathf.CeilToInt((float)BattleManager.instance.player.currentSpecialPointBonus * 100).ToString() + "%";
            
        rewardText.text = Formula.getReturnStartCityTravelPoint().ToString();
    }

    public void TravelButton()
    {
        // Travel needs city 5 or later. Otherwise only the languageMap[5008] message is shown.
        if (GameData.currentFloor >= 5)
        {
            SoundHandler.SelectButtonSound();

            NextDayAnimationHandler.instance.BackToFirstCityButton();

            // Reset all gun/mask/bag level to one.

            foreach (DataObject.UserItemEquipment item in GameData.localGunMap.Values)
            {
                item.setLevel(1);
            }

            foreach (DataObject.UserItemEquipment item in GameData.localMaskMap.Values)
            {
                item.setLevel(1);
            }

            foreach (DataObject.UserItemEquipment item in GameData.localBagMap.Values)
            {
                item.setLevel(1);
            }


            group.SetActive(false);

            gameObject.SetActive(false);

            TowerViewHandler.instance.CloseButtonToOtherCity();

            // The reward is computed here, after BackToFirstCityButton has already run, and is
            // granted as special points before coins are zeroed.
            ObscuredInt reward = Formula.getReturnStartCityTravelPoint();
            GameData.AddSpecialPoint(reward);

            NoticeManager.instance.AddNoticeList(NoticeType.TravelChip, reward);

            GameData.ResetCoinToZero();
            // Saved only after the levels, special points and coins have all changed, so the local
            // profile holds the result of the trip.
            StaticHelper.SaveUserProfile_Locally();

        }
        else
        {
            PopupMessageHandler.instance.PopupMiniMessage(GameLanguageManager.languageMap[5008]);
        }
    }


    public void StartButton()
    {
        // Like PurchaseFloorButton, this ignores a press when dragHandler.isHold is above 0.1.
        if (TowerViewHandler.instance.dragHandler.isHold <= 0.1)
        {
            SoundHandler.SelectButtonSound();

            // Filled before the panel is shown, so it opens with current values.
            Refresh();

            gameObject.SetActive(true);

            group.SetActive(true);
            LeanTween.cancel(group);
            group.transform.localScale = Vector3.one;
            LeanTween.scale(group, Vector3.one * 0.2f, 1).setEase(LeanTweenType.punch);
        }
    }

    /// <summary>
    /// Also called from TowerViewHandler's close methods to make sure this panel is hidden.
    /// </summary>
    public void CloseButton()
    {
        SoundHandler.CloseButtonSound();

        group.SetActive(false);
        gameObject.SetActive(false);
    }



}
