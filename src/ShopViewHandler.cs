/*
 * Runs a shop panel that offers three ways to get goods: watching a rewarded ad for a per-slot
 * offer, spending diamonds on fixed bundles after a confirmation popup, and starting a real-money
 * store purchase. The button handlers store the player's choice in a private field before passing
 * a callback to the ad manager or popup. That callback later reads the field rather than receiving
 * the choice as an argument. Ad offer slots are read by position from GameData.localShopAdsItemMap
 * and mirrored into the adsItems widgets by Refresh, which runs again after each ad reward.
 * Opening and closing tween the frame's height between 0 and 750 with LeanTween.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class ShopViewHandler : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it points at the most recently awakened instance; a second instance in
    /// the scene would replace the first.
    /// </summary>
    public static ShopViewHandler instance;

    /// <summary>
    /// The active state of group serves as the panel's open flag for both menu buttons.
    /// </summary>
    public GameObject group;
    public Image frame;

    public BaseBoxData[] adsItems;
    public Text adsOfferTimeText;

    /// <summary>
    /// Slot chosen in AdsOfferButton and read by getAdsOfferReward when the ad completes; it holds
    /// only one pending choice at a time.
    /// </summary>
    int _selectedAdsOfferIndex;

    /// <summary>
    /// Set by PurchaseItemByDiamondButton and read by PurchaseItemReward when the popup's action
    /// runs, so the price and goods come from the same stored type.
    /// </summary>
    UserUseDiamondDataEventType _selectedPurchaseItemType;

    public Button closeButton;
    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Uses one index i for both adsItems and GameData.localShopAdsItemMap, so the map needs an
    /// entry for every index from 0 to adsItems.Length - 1. Unlocked slots are fully opaque and
    /// clickable and show sprite, count and name. Locked slots drop to 0.4 alpha, stop taking
    /// input, hide the icon and blank both texts.
    /// </summary>
    public void Refresh()
    {
        for(int i=0;i<adsItems.Length;i++)
        {
            if(GameData.localShopAdsItemMap[i].getHasUnlocked())
            {
                adsItems[i].canavsGroup.alpha = 1;
                adsItems[i].canavsGroup.interactable = true;

                adsItems[i].baseImage.gameObject.SetActive(true);

                // Coin offers have their stored count overwritten from Formula.getVideoOfferCoin
                // on every refresh, so the reward follows the formula's current result; other item
                // types keep their stored count.
                if(GameData.localShopAdsItemMap[i].getItemId() == (int)ShopAdsItem.Coin)
                    GameData.localShopAdsItemMap[i].setCount(Formula.getVideoOfferCoin());

                adsItems[i].baseImage.sprite = InterfaceManager.getShopAdsItemSprite(GameData.localShopAdsItemMap[i].getItemId());
                // The count is shown as "x " followed by UnitValue's value for that count.
                adsItems[i].baseText.text = "x " + new UnitValue(GameData.localShopAdsItemMap[i].getCount()).value;
                adsItems[i].baseText_2.text = InterfaceManager.getShopAdsItemText((ShopAdsItem)(int)GameData.localShopAdsItemMap[i].getItemId());
            }
            else
            {
                adsItems[i].canavsGroup.alpha = 0.4f;
                adsItems[i].canavsGroup.interactable = false;

                adsItems[i].baseImage.gameObject.SetActive(false);
                adsItems[i].baseText.text = string.Empty;
                adsItems[i].baseText_2.text = string.Empty;
            }
        }
    }

    /// <summary>
    /// Formats GameData.localShopAdsOfferTime, taken as seconds by TimeManager.SecToStringTime;
    /// here it is called each time the menu opens.
    /// </summary>
    public void RefreshAdsTime()
    {
        adsOfferTimeText.text = TimeManager.instance.SecToStringTime(GameData.localShopAdsOfferTime);
    }

    /// <summary>
    /// in_type is a slot index into adsItems, not an item type. The index is stored only when an ad
    /// is available; otherwise the not-enough-ads popup appears and nothing else changes.
    /// </summary>
    public void AdsOfferButton(int in_type)
    {
        if(CombineAdsManager.instance.IsAdsAvailable())
        {
            _selectedAdsOfferIndex = in_type;
            CombineAdsManager.instance.ShowAdsAndGetReward(getAdsOfferReward);
        }
        else
        {
            PopupMessageHandler.instance.PopupNotEnoughAds();
        }
    }

    /// <summary>
    /// Callback given to ShowAdsAndGetReward. The slot is locked first, so the Refresh at the end
    /// shows it dimmed and unclickable. Coins and diamonds go through VisualEffectManager, starting
    /// at the slot icon's position on uiLayer5; the coin count is cast to long. Potions are added
    /// to consumable stock and raise the new-item tip. Each branch logs its own analytics event. An
    /// item type with no case is still locked but grants nothing.
    /// </summary>
    void getAdsOfferReward()
    {
        ShopAdsItem mType = (ShopAdsItem)(int)GameData.localShopAdsItemMap[_selectedAdsOfferIndex].getItemId();

        GameData.localShopAdsItemMap[_selectedAdsOfferIndex].setHasUnlocked(false);

        switch (mType)
        {
        case ShopAdsItem.Coin:
            VisualEffectManager.instance.BigCoinReward(true, adsItems[_selectedAdsOfferIndex].baseImage.transform.position, (long)GameData.localShopAdsItemMap[_selectedAdsOfferIndex].getCount(), InterfaceManager.instance.uiLayer5);
            UnityAnalyticsManager.UserVideoOfferDataEvent(UserVideoOfferDataEventType.Coin);
            break;
        case ShopAdsItem.Diamond:
            VisualEffectManager.instance.BigDiamondReward(true, adsItems[_selectedAdsOfferIndex].baseImage.transform.position, GameData.localShopAdsItemMap[_selectedAdsOfferIndex].getCount(), InterfaceManager.instance.uiLayer5);
            UnityAnalyticsManager.UserVideoOfferDataEvent(UserVideoOfferDataEventType.Diamond);
            break;
        case ShopAdsItem.RespawningPotion:
            GameData.AddConsumeItemValue(ConsumeItemType.RespawningPotion, GameData.localShopAdsItemMap[_selectedAdsOfferIndex].getCount());
            MenuManager.instance.SetupNewItemTips(EquipmentType.Item);
            UnityAnalyticsManager.UserVideoOfferDataEvent(UserVideoOfferDataEventType.RespawningPotion);
            break;
        case ShopAdsItem.ExpBonusPotion:
            GameData.AddConsumeItemValue(ConsumeItemType.ExpBonusPotion, GameData.localShopAdsItemMap[_selectedAdsOfferIndex].getCount());
            MenuManager.instance.SetupNewItemTips(EquipmentType.Item);
            UnityAnalyticsManager.UserVideoOfferDataEvent(UserVideoOfferDataEventType.ExpPotion);
            break;
        case ShopAdsItem.AttackBonusPotion:
            GameData.AddConsumeItemValue(ConsumeItemType.AttackBonusPotion, GameData.localShopAdsItemMap[_selectedAdsOfferIndex].getCount());
            MenuManager.instance.SetupNewItemTips(EquipmentType.Item);
            UnityAnalyticsManager.UserVideoOfferDataEvent(UserVideoOfferDataEventType.AttackPotion);
            break;   
        case ShopAdsItem.DefenseBonusPotion:
            GameData.AddConsumeItemValue(ConsumeItemType.DefenseBonusPotion, GameData.localShopAdsItemMap[_selectedAdsOfferIndex].getCount());
            MenuManager.instance.SetupNewItemTips(EquipmentType.Item);
            UnityAnalyticsManager.UserVideoOfferDataEvent(UserVideoOfferDataEventType.DefensePotion);
            break;
        case ShopAdsItem.TalentBonusPotion:
            GameData.AddConsumeItemValue(ConsumeItemType.TalentBonusPotion, GameData.localShopAdsItemMap[_selectedAdsOfferIndex].getCount());
            MenuManager.instance.SetupNewItemTips(EquipmentType.Item);
            UnityAnalyticsManager.UserVideoOfferDataEvent(UserVideoOfferDataEventType.TalentPotion);
            break;
        }

        Refresh();
    }

    /// <summary>
    /// in_index is cast to UserUseDiamondDataEventType and kept for PurchaseItemReward. The prompt
    /// is a localized lead-in plus the item name in a yellow rich-text tag plus " ?". Coin bundles
    /// add a second line wrapped in a red tag. For Chip_450 the text reads lead-in, then
    /// "&lt;color=yellow&gt;", the chip name, " x 450&lt;/color&gt; ?". A value with no case leaves
    /// only the lead-in.
    /// </summary>
    public void PurchaseItemByDiamondButton(int in_index)
    {
        _selectedPurchaseItemType = (UserUseDiamondDataEventType)in_index;

        string mMessage = GameLanguageManager.languageMap[5014] + " ";

        string mItemColor = "<color=yellow>";
        string mEndTag = "</color>";

        switch((UserUseDiamondDataEventType)in_index)
        {
        case UserUseDiamondDataEventType.AttackPotion:
            mMessage += mItemColor + GameLanguageManager.languageMap[7003] + mEndTag + " ?";
            break;
        case UserUseDiamondDataEventType.DefensePotion:
            mMessage += mItemColor + GameLanguageManager.languageMap[7004] + mEndTag + " ?";
            break;
        case UserUseDiamondDataEventType.TalentPotion:
            mMessage += mItemColor + GameLanguageManager.languageMap[7005] + mEndTag + " ?";
            break;
        case UserUseDiamondDataEventType.Chip_75:
            mMessage += mItemColor + GameLanguageManager.languageMap[1003] + " x " + 75 + mEndTag + " ?";
            break;
        case UserUseDiamondDataEventType.Chip_450:
            mMessage += mItemColor + GameLanguageManager.languageMap[1003] + " x " + 450 + mEndTag + " ?";
            break;
        case UserUseDiamondDataEventType.Chip_900:
            mMessage += mItemColor + GameLanguageManager.languageMap[1003] + " x " + 900 + mEndTag + " ?";
            break;
        case UserUseDiamondDataEventType.Coin_12000:
            mMessage += mItemColor + GameLanguageManager.languageMap[1001] + " x " + 12000 + mEndTag + " ?" + "\n" + "<color=red> " + GameLanguageManager.languageMap[5041] + "</color>";
            break;
        case UserUseDiamondDataEventType.Coin_24000:
            mMessage += mItemColor + GameLanguageManager.languageMap[1001] + " x " + 24000 + mEndTag + " ?" + "\n" + "<color=red> " + GameLanguageManager.languageMap[5041] + "</color>";
            break;
        case UserUseDiamondDataEventType.Coin_48000:
            mMessage += mItemColor + GameLanguageManager.languageMap[1001] + " x " + 48000 + mEndTag + " ?" + "\n" + "<color=red> " + GameLanguageManager.languageMap[5041] + "</color>";
            break;
        case UserUseDiamondDataEventType.Coin_115200:
            mMessage += mItemColor + GameLanguageManager.languageMap[1001] + " x " + 115200 + mEndTag + " ?" + "\n" + "<color=red> " + GameLanguageManager.languageMap[5041] + "</color>";
            break;
        case UserUseDiamondDataEventType.Coin_260000:
            mMessage += mItemColor + GameLanguageManager.languageMap[1001] + " x " + 260000 + mEndTag + " ?" + "\n" + "<color=red> " + GameLanguageManager.languageMap[5041] + "</color>";
            break;
        case UserUseDiamondDataEventType.Coin_560000:
            mMessage += mItemColor + GameLanguageManager.languageMap[1001] + " x " + 560000 + mEndTag + " ?" + "\n" + "<color=red> " + GameLanguageManager.languageMap[5041] + "</color>";
            break;
        }

        // The price shown beside the diamond icon comes from the same table PurchaseItemReward
        // charges. PurchaseItemReward is passed as the popup's action callback, and both button
        // labels are localized strings.
        PopupMessageHandler.instance.ActionMessage(mMessage, GameLanguageManager.languageMap[1014], GameLanguageManager.languageMap[1015], PurchaseItemReward, new PopupMessageHandler.ValueType[] { PopupMessageHandler.ValueType.Diamond }, new ObscuredString[] { getPurchaseItemDiamondValue(in_index).ToString() });
    }

    /// <summary>
    /// The price is looked up again from the stored type, and the balance is checked when this
    /// runs, not when the popup opened. With enough diamonds, the price is taken off both the
    /// display counter and the stored balance, the spend is logged, and the goods are granted. Each
    /// stored value and its display counter move by the same amount. Example: Coin_48000 costs 120
    /// diamonds and adds 48000 to both coin values. Without enough diamonds, only the
    /// not-enough-diamond popup shows.
    /// </summary>
    void PurchaseItemReward()
    {
        ObscuredInt mValue = getPurchaseItemDiamondValue(_selectedPurchaseItemType);
        // The ObscuredInt price is passed in, and the result is cast to bool before branching.
        if((bool)GameData.HasEnoughDiamond(mValue))
        {
            GameData.displayDiamond -= mValue;
            GameData.AddDiamond(-mValue);
            UnityAnalyticsManager.UserUseDiamondDataEvent(_selectedPurchaseItemType);

            switch(_selectedPurchaseItemType)
            {
            // Each potion purchase adds exactly one potion, whatever the ad offer counts are.
            case UserUseDiamondDataEventType.AttackPotion:
                GameData.AddConsumeItemValue(ConsumeItemType.AttackBonusPotion, 1);
                MenuManager.instance.SetupNewItemTips(EquipmentType.Item);
                break;
            case UserUseDiamondDataEventType.DefensePotion:
                GameData.AddConsumeItemValue(ConsumeItemType.DefenseBonusPotion, 1);
                MenuManager.instance.SetupNewItemTips(EquipmentType.Item);
                break;
            case UserUseDiamondDataEventType.TalentPotion:
                GameData.AddConsumeItemValue(ConsumeItemType.TalentBonusPotion, 1);
                MenuManager.instance.SetupNewItemTips(EquipmentType.Item);
                break;
            case UserUseDiamondDataEventType.Chip_75:
                GameData.AddSpecialPoint(75);
                GameData.displaySpecialPoint += 75;
                break;
            case UserUseDiamondDataEventType.Chip_450:
                GameData.AddSpecialPoint(450);
                GameData.displaySpecialPoint += 450;
                break;
            case UserUseDiamondDataEventType.Chip_900:
                GameData.AddSpecialPoint(900);
                GameData.displaySpecialPoint += 900;
                break;
            case UserUseDiamondDataEventType.Coin_12000:
                GameData.AddCoin(12000);
                GameData.displayCoin += 12000;
                break;
            case UserUseDiamondDataEventType.Coin_24000:
                GameData.AddCoin(24000);
                GameData.displayCoin += 24000;
                break;
            case UserUseDiamondDataEventType.Coin_48000:
                GameData.AddCoin(48000);
                GameData.displayCoin += 48000;
                break;
            case UserUseDiamondDataEventType.Coin_115200:
                GameData.AddCoin(115200);
                GameData.displayCoin += 115200;
                break;
            case UserUseDiamondDataEventType.Coin_260000:
                GameData.AddCoin(260000);
                GameData.displayCoin += 260000;
                break;
            case UserUseDiamondDataEventType.Coin_560000:
                GameData.AddCoin(560000);
                GameData.displayCoin += 560000;
                break;
            }
        }
        else
        {
            PopupMessageHandler.instance.PopupNotEnoughDiamond();
        }
    }

    /// <summary>
    /// Diamond price table: each potion costs 10, the chip bundles 25, 150 and 300, and the coin
    /// bundles 30 up to 1000. For example, Chip_75 returns 25. Any value with no case returns 999.
    /// </summary>
    int getPurchaseItemDiamondValue(UserUseDiamondDataEventType in_type)
    {
        switch(in_type)
        {
        case UserUseDiamondDataEventType.AttackPotion:
        case UserUseDiamondDataEventType.DefensePotion:
        case UserUseDiamondDataEventType.TalentPotion:
            return 10;
        case UserUseDiamondDataEventType.Chip_75:
            return 25;
        case UserUseDiamondDataEventType.Chip_450:
            return 150;
        case UserUseDiamondDataEventType.Chip_900:
            return 300;
        case UserUseDiamondDataEventType.Coin_12000:
            return 30;
        case UserUseDiamondDataEventType.Coin_24000:
            return 60;
        case UserUseDiamondDataEventType.Coin_48000:
            return 120;
        case UserUseDiamondDataEventType.Coin_115200:
            return 240;
        case UserUseDiamondDataEventType.Coin_260000:
            return 500;
        case UserUseDiamondDataEventType.Coin_560000:
            return 1000;
        default:
            return 999;
        }
    }

    /// <summary>
    /// Overload for the raw button index, letting PurchaseItemByDiamondButton price the popup
    /// before any cast; it maps exactly like the enum version.
    /// </summary>
    int getPurchaseItemDiamondValue(int in_type)
    {
        return getPurchaseItemDiamondValue((UserUseDiamondDataEventType)in_type);
    }

    /// <summary>
    /// Maps the button index through UserInAppPurchaseDataEventType to the matching PurchaseItem
    /// product and hands it to InAppPurchaseManager. No goods are granted here. A value with no
    /// case does nothing.
    /// </summary>
    public void InAppPurchaseButton(int in_type)
    {
        switch ((UserInAppPurchaseDataEventType)in_type)
        {
        case UserInAppPurchaseDataEventType.StarterPackA:
            InAppPurchaseManager.GetInstance().InAppPurchaseRequest(PurchaseItem.starter_pack_a);
            break;
        case UserInAppPurchaseDataEventType.StarterPackB:
            InAppPurchaseManager.GetInstance().InAppPurchaseRequest(PurchaseItem.starter_pack_b);
            break;
        case UserInAppPurchaseDataEventType.Diamond_40:
            InAppPurchaseManager.GetInstance().InAppPurchaseRequest(PurchaseItem.diamond_40);
            break;
        case UserInAppPurchaseDataEventType.Diamond_75:
            InAppPurchaseManager.GetInstance().InAppPurchaseRequest(PurchaseItem.diamond_75);
            break;
        case UserInAppPurchaseDataEventType.Diamond_190:
            InAppPurchaseManager.GetInstance().InAppPurchaseRequest(PurchaseItem.diamond_190);
            break;
        case UserInAppPurchaseDataEventType.Diamond_348:
            InAppPurchaseManager.GetInstance().InAppPurchaseRequest(PurchaseItem.diamond_348);
            break;
        case UserInAppPurchaseDataEventType.Diamond_832:
            InAppPurchaseManager.GetInstance().InAppPurchaseRequest(PurchaseItem.diamond_832);
            break;
        case UserInAppPurchaseDataEventType.Diamond_1806:
            InAppPurchaseManager.GetInstance().InAppPurchaseRequest(PurchaseItem.diamond_1806);
            break;
        }
    }

    //-------------MENU---------------------------
    public void OpenMenuButton()
    {
        // The open sequence runs only while the panel is hidden, so repeated presses don't replay
        // the sound or restart the tween. Contents and timer are refreshed before the panel
        // appears.
        if(!group.activeSelf)
        {
            SoundHandler.SelectButtonSound();
            Refresh();
            RefreshAdsTime();

            // If IsOpenedTopUI reports another top UI open, the panel snaps straight to 750 height
            // with no camera move or tween. Otherwise the camera's OpenMenu runs with 0.5 and the
            // height tweens from 0 to 750 over 0.1 seconds.
            if(InterfaceManager.instance.IsOpenedTopUI())
            {
                group.SetActive(true);
                frame.rectTransform.sizeDelta = new Vector2(frame.rectTransform.sizeDelta.x, 750);
            }
            else
            {
                // Cancelling tweens on the frame first stops an unfinished close tween from later
                // running its completion callback and deactivating the panel just opened.
                LeanTween.cancel(frame.gameObject);

                group.SetActive(true);
                SmoothCamera.instance.OpenMenu(0.5f);

                LeanTween.value(frame.gameObject, 0, 750, 0.1f).setOnUpdate((float in_float) =>
                    {
                        frame.rectTransform.sizeDelta = new Vector2(frame.rectTransform.sizeDelta.x, in_float);
                    });
            }
        }

        // Runs whether or not the panel was already open.
        InterfaceManager.instance.CloseTopUIInterface(TopUIViewType.Shop);
    }

    /// <summary>
    /// The tween shrinks the height from 750 to 0 over 0.1 seconds. group is deactivated only in
    /// the completion callback, so activeSelf stays true while it shrinks. A second press in that
    /// window cancels the tween and restarts it from 750.
    /// </summary>
    public void CloseMenuButton()
    {
        if(group.activeSelf)
        {
            SoundHandler.CloseButtonSound();

            // Stops a running open tween so it cannot keep writing the height during the shrink.
            LeanTween.cancel(frame.gameObject);

            SmoothCamera.instance.CloseMenu(0.5f);

            LeanTween.value(frame.gameObject, 750, 0, 0.1f)
                .setOnUpdate((float in_float) =>
                {
                    frame.rectTransform.sizeDelta = new Vector2(frame.rectTransform.sizeDelta.x, in_float);
                })
                .setOnComplete(() =>
                    {
                        group.SetActive(false);

                        // Called only after group is inactive, once the close tween has finished.
                        InterfaceManager.instance.EnableDisableEmptyScreenButton();
                    });
        }
    }
}
