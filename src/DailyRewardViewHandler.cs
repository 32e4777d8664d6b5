/*
 * Shows the daily reward calendar and grants the next reward once its cooldown has run out.
 * Opening the view rebuilds the boxes from GameDatabase.dailyRewardMap in enumeration order and
 * then calls GetReward, so viewing and claiming happen together. The claimed index is kept in
 * _dailyRewardDay, so the delayed tick animation targets the right box after the shared day
 * counter has moved on. Closing the view, including when every reward has already been claimed,
 * calls GameController.GameStart.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class DailyRewardViewHandler : MonoBehaviour
{
    public static DailyRewardViewHandler instance;

    public GameObject group;
    public GameObject frame;
    public Text timeText;
    public List<DailyRewardBoxData> boxes = new List<DailyRewardBoxData>();
    public ScrollRect scrollRect;

    public Color normalDayColor;
    public Color specialDayColor;

    /// <summary>
    /// Holds the index of the box being claimed. It is stored in an anti-cheat type and read by
    /// UnlockAnimation one second after GetReward.
    /// </summary>
    ObscuredInt _dailyRewardDay = 0;

    private void Awake()
    {
        instance = this;
    }

    public void OpenButton()
    {
        // Once every day in the map has been claimed, the view is not shown; CloseButton runs
        // instead and starts the game.
        if (GameData.localDailyRewardDay < GameDatabase.dailyRewardMap.Count)
        {
            // Skips rebuilding and replaying the pop-in when the view is already open.
            if (!group.activeSelf)
            {
                Refresh();

                RefreshTimeText();

                SoundHandler.PopupMessageSound();

                group.SetActive(true);

                LeanTween.cancel(frame.gameObject);
                frame.transform.localScale = Vector3.one;
                // Scrolling is clamped while the frame punches in, and is set back to elastic when
                // the tween ends.
                scrollRect.movementType = ScrollRect.MovementType.Clamped;
                LeanTween.scale(frame.gameObject, Vector3.one * 0.3f, 1).setEase(LeanTweenType.punch).setOnComplete(() =>
                {
                    scrollRect.movementType = ScrollRect.MovementType.Elastic;
                });
            }
        }
        else
        {
            CloseButton();
        }
    }

    void Refresh()
    {

        // The day is capped at 13 and divided by 4 to pick a vertical offset in steps of 160. For
        // example, day 9 gives floor(9/4)*160 = 320, and day 20 is capped to give floor(13/4)*160
        // = 480.
        float t_day = GameData.localDailyRewardDay;
        if (t_day > 13)
            t_day = 13;

        scrollRect.content.position = new Vector3(-150, Mathf.FloorToInt(t_day / 4) * 160, 0);

        // Every box is hidden first, so boxes beyond the number of rewards stay off.
        for (int i = 0; i < boxes.Count; i++) {
            boxes[i].gameObject.SetActive(false);
        }

        int t_currentReward = 0;
        foreach (var order in GameDatabase.dailyRewardMap.Values)
        {
            // Rewards beyond the number of boxes are still counted but are not shown.
            if (boxes.Count > t_currentReward)
            {
                boxes[t_currentReward].dayText.text = GameLanguageManager.languageMap[1072] + " " + (t_currentReward + 1);

                // For the Chinese languages, the number goes before the day word instead of after
                // it.
                switch ((LanguageType)(int)GameData.localGameLanguage)
                {
                    case LanguageType.ChineseTraditional:
                    case LanguageType.ChineseSimplified:
                        boxes[t_currentReward].dayText.text = (t_currentReward + 1) + " " + GameLanguageManager.languageMap[1072];
                        break;
                }

                boxes[t_currentReward].uiValueGroup.SetActive(false);
                boxes[t_currentReward].uiItemGroup.SetActive(false);
                boxes[t_currentReward].gameObject.SetActive(true);

                // Boxes below the claimed day count are marked as received.
                if (GameData.localDailyRewardDay > t_currentReward)
                {
                    boxes[t_currentReward].gotGroup.SetActive(true);
                }
                else
                {
                    boxes[t_currentReward].gotGroup.SetActive(false);
                }

                // Every seventh day, such as the 7th and 14th, gets the special title colour.
                if ((t_currentReward + 1) % 7 == 0)
                {
                    boxes[t_currentReward].titleImage.color = specialDayColor;
                }
                else
                {
                    boxes[t_currentReward].titleImage.color = normalDayColor;
                }

                // Currency rewards show an icon and the amount. Equipment rewards show the icon
                // for their equipment type and index, with a star icon chosen by the reward value.
                switch (order.getRewardType())
                {
                    case TypeOfDailyReward.Coin:
                        boxes[t_currentReward].uiValueGroup.SetActive(true);
                        boxes[t_currentReward].valueIcon.sprite = InterfaceManager.getCoinSprite();
                        boxes[t_currentReward].valueText.text = "$ " + order.getRewardValue();
                        break;

                    case TypeOfDailyReward.Diamond:
                        boxes[t_currentReward].uiValueGroup.SetActive(true);
                        boxes[t_currentReward].valueIcon.sprite = InterfaceManager.getDiamondSprite();
                        boxes[t_currentReward].valueText.text = "x " + order.getRewardValue();
                        break;

                    case TypeOfDailyReward.SpecialPoint:
                        boxes[t_currentReward].uiValueGroup.SetActive(true);
                        boxes[t_currentReward].valueIcon.sprite = InterfaceManager.getSpecialPointSprite();
                        boxes[t_currentReward].valueText.text = "x " + order.getRewardValue();
                        break;

                    case TypeOfDailyReward.GunUnused_01:
                        boxes[t_currentReward].uiItemGroup.SetActive(true);
                        boxes[t_currentReward].itemIcon.sprite = InterfaceManager.getEquipmentTypeIconSprite(EquipmentType.Gun, 0);
                        boxes[t_currentReward].itemStarsIcon.sprite = InterfaceManager.getStarsIcon(order.getRewardValue());
                        break;

                    case TypeOfDailyReward.GunUnused_02:
                        boxes[t_currentReward].uiItemGroup.SetActive(true);
                        boxes[t_currentReward].itemIcon.sprite = InterfaceManager.getEquipmentTypeIconSprite(EquipmentType.Gun, 1);
                        boxes[t_currentReward].itemStarsIcon.sprite = InterfaceManager.getStarsIcon(order.getRewardValue());
                        break;

                    case TypeOfDailyReward.GunUnused_03:
                        boxes[t_currentReward].uiItemGroup.SetActive(true);
                        boxes[t_currentReward].itemIcon.sprite = InterfaceManager.getEquipmentTypeIconSprite(EquipmentType.Gun, 2);
                        boxes[t_currentReward].itemStarsIcon.sprite = InterfaceManager.getStarsIcon(order.getRewardValue());
                        break;

                    case TypeOfDailyReward.GunUnused_04:
                        boxes[t_currentReward].uiItemGroup.SetActive(true);
                        boxes[t_currentReward].itemIcon.sprite = InterfaceManager.getEquipmentTypeIconSprite(EquipmentType.Gun, 3);
                        boxes[t_currentReward].itemStarsIcon.sprite = InterfaceManager.getStarsIcon(order.getRewardValue());
                        break;

                    case TypeOfDailyReward.MaskUnused:
                        boxes[t_currentReward].uiItemGroup.SetActive(true);
                        boxes[t_currentReward].itemIcon.sprite = InterfaceManager.getEquipmentTypeIconSprite(EquipmentType.Mask, 0);
                        boxes[t_currentReward].itemStarsIcon.sprite = InterfaceManager.getStarsIcon(order.getRewardValue());
                        break;

                    case TypeOfDailyReward.BagUnused:
                        boxes[t_currentReward].uiItemGroup.SetActive(true);
                        boxes[t_currentReward].itemIcon.sprite = InterfaceManager.getEquipmentTypeIconSprite(EquipmentType.Bag, 0);
                        boxes[t_currentReward].itemStarsIcon.sprite = InterfaceManager.getStarsIcon(order.getRewardValue());
                        break;
                }
            }
            t_currentReward++;
        }

        GetReward();
    }

    public void GetReward()
    {
        // Claims only when the cooldown has reached zero and an unclaimed day remains.
        if (GameData.localDailyRewardTime <= 0 &&
            GameData.localDailyRewardDay < GameDatabase.dailyRewardMap.Count)
        {
            // Keeps the day before the increment, which is both the map key for this reward and
            // the index of its box.
            _dailyRewardDay = GameData.localDailyRewardDay;

            // The tick animation runs one second later and reads _dailyRewardDay rather than the
            // counter, which has already advanced.
            LeanTween.delayedCall(1, UnlockAnimation);

            GameData.localDailyRewardDay++;
            // Restarts the cooldown at 86400 seconds, which is 24 hours.
            GameData.localDailyRewardTime = 86400;

            RefreshTimeText();

            switch (GameDatabase.dailyRewardMap[_dailyRewardDay].getRewardType())
            {
                // Currency rewards play a reward effect starting at the box icon's position, with
                // the frame transform passed along. The coin amount is cast to int before being
                // widened to long.
                case TypeOfDailyReward.Coin:
                    VisualEffectManager.instance.BigCoinReward(true, boxes[_dailyRewardDay].itemIcon.transform.position, (long)(int)GameDatabase.dailyRewardMap[_dailyRewardDay].getRewardValue(), frame.transform);
                    break;

                case TypeOfDailyReward.Diamond:
                    VisualEffectManager.instance.BigDiamondReward(true, boxes[_dailyRewardDay].itemIcon.transform.position, GameDatabase.dailyRewardMap[_dailyRewardDay].getRewardValue(), frame.transform);
                    break;

                case TypeOfDailyReward.SpecialPoint:
                    VisualEffectManager.instance.BigSpecialPointReward(true, boxes[_dailyRewardDay].itemIcon.transform.position, GameDatabase.dailyRewardMap[_dailyRewardDay].getRewardValue(), frame.transform);
                    break;

                // Equipment rewards generate a piece from the reward value and a type index that
                // matches the icon shown in Refresh.
                case TypeOfDailyReward.GunUnused_01:
                    EquipmentGeneratorManager.RandomCustomEquipment(GameDatabase.dailyRewardMap[_dailyRewardDay].getRewardValue(), 0, EquipmentType.Gun);
                    break;

                case TypeOfDailyReward.GunUnused_02:
                    EquipmentGeneratorManager.RandomCustomEquipment(GameDatabase.dailyRewardMap[_dailyRewardDay].getRewardValue(), 1, EquipmentType.Gun);
                    break;

                case TypeOfDailyReward.GunUnused_03:
                    EquipmentGeneratorManager.RandomCustomEquipment(GameDatabase.dailyRewardMap[_dailyRewardDay].getRewardValue(), 2, EquipmentType.Gun);
                    break;

                case TypeOfDailyReward.GunUnused_04:
                    EquipmentGeneratorManager.RandomCustomEquipment(GameDatabase.dailyRewardMap[_dailyRewardDay].getRewardValue(), 3, EquipmentType.Gun);
                    break;

                case TypeOfDailyReward.MaskUnused:
                    EquipmentGeneratorManager.RandomCustomEquipment(GameDatabase.dailyRewardMap[_dailyRewardDay].getRewardValue(), 0, EquipmentType.Mask);
                    break;

                case TypeOfDailyReward.BagUnused:
                    EquipmentGeneratorManager.RandomCustomEquipment(GameDatabase.dailyRewardMap[_dailyRewardDay].getRewardValue(), 0, EquipmentType.Bag);
                    break;
            }
        }
    }

    void UnlockAnimation()
    {
        SoundHandler.SmallSuccessSound();

        // Shows the received mark on the claimed box and punches its tick icon for two seconds.
        boxes[_dailyRewardDay].gotGroup.SetActive(true);
        LeanTween.cancel(boxes[_dailyRewardDay].tickIcon.gameObject);
        LeanTween.scale(boxes[_dailyRewardDay].tickIcon, Vector3.one * 0.3f, 2).setEase(LeanTweenType.punch);
    }

    public void RefreshTimeText()
    {
        // Shows the remaining cooldown, formatted by TimeManager, after a localised label.
        timeText.text = GameLanguageManager.languageMap[1074] + ": " + TimeManager.instance.SecToStringTime(GameData.localDailyRewardTime);
    }

    public void CloseButton()
    {
        SoundHandler.CloseButtonSound();

        group.SetActive(false);
        // Closing this view starts the game.
        GameController.instance.GameStart();
    }
}
