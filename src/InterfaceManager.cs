/*
 * Drives the main game screen: it keeps the coin, diamond and special-point counters, the floor
 * and progress strip, the ammo and reload display, police stars, potion timers and the top menu
 * panels in step with the global GameData values. Awake publishes the component and its canvas as
 * statics, so the static helpers and other handlers rely on Awake having run first. While enabled,
 * OnRefreshSec runs on each TimeManager tick and counts down every timed value (potions, free
 * spin, daily reward, shop ads, capture timers, video offer, autosave), writing the results back
 * to GameData. Update eases the three currency counters toward their target values every frame.
 * The static half of the class resolves sprites, localized strings and equipment prefabs from
 * Resources by building names from indices.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using DataObject;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public class InterfaceManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; other scripts and the static helpers reach this component through it, so only
    /// one instance is expected in a scene.
    /// </summary>
    public static InterfaceManager instance;
    /// <summary>
    /// Copy of the canvas field made static so the static position converters can use its world
    /// camera.
    /// </summary>
    public static Canvas uiCanvas;

    public Canvas canvas;
    [Header("通用UI")]
    public Text levelText;

    public Text coinText;
    public Text diamondText;
    public Text specialPointText;
    public Image expBar;
    public Text expText;
    public GameObject expGroup;

    public GameObject topGroupPvp;
    public GameObject topGroupBase;
    public Text floorCountryName;
    public Text vsText;
    public GameObject progressGroup;
    public Image progressBar;
    public Text progressText;
    public AnimatorHandler[] prgressImages;

    // 目標按鈕及進度條
    public Button challengeButton;
    public CanvasGroup challengeCanvasGroup;
    public Text maxFloorComingSoonText;

    public Image weaponTypeIcon;
    public Image reloadingBar;
    public List<BaseBoxData> floorGroups = new List<BaseBoxData>(); // 底下國旗
    public List<Image> gunBullets = new List<Image>(); // 底部子彈UI

    public TalentButtonData[] talentButtons;

    [Header("介面開關")]
    public GameObject uiBase;

    public GameObject uiBattle;
    public GameObject uiTower;

    [Header("通緝星星")]
    public GameObject policeStarsGroup;
    public Image[] policeStars;

    //-狀態
    private ObscuredFloat _lerpScale = 15; // 文字跳動時數值
    /// <summary>
    /// Starts at -1 so the first Update always differs from the display value and writes the text,
    /// even when the real value is 0. The diamond and special-point fields below use -1 the same
    /// way.
    /// </summary>
    private ObscuredLong _coin = -1; // 文字目前數值
    private ObscuredInt _diamond = -1;
    private ObscuredInt _specialPoint = -1;

    [Header("頭上提示")]
    public Image[] topButtonTips;

    [Header("場上狀態顯示")]
    public InterfaceInfoData playerInfo;

    public InterfaceInfoData bossInfo;

    [Header("自動挑戰老闆按鈕")]
    public GameObject autoCallBossGroup;

    public Image autoCallBossFrame;
    public GameObject autoCallBossOn;
    public GameObject autoCallBossOff;

    public List<BaseBoxData> potionBuffBoxes = new List<BaseBoxData>(); // 藥水Buff圖片

    /// <summary>
    /// One flag per potion slot, five in all. A flag stays true while that potion's timer is
    /// running, so that when the timer reaches zero OnRefreshSec calls RefreshPotionBonus exactly
    /// once.
    /// </summary>
    private ObscuredBool[] _needRefreshPotion =
    {
        false,
        false,
        false,
        false,
        false
    };

    /// <summary>
    /// Stock refresh countdown. Starting from 1, it drops to 0 on one tick and triggers
    /// RefreshStock on the next, so stock refreshes every second tick while the stock view is
    /// closed.
    /// </summary>
    private ObscuredInt _refreshStockTime = 1;

    #region 頭上介面開關(隱藏/顯示)

    //-UI
    public GameObject uiTopValue;

    public GameObject uiTopData;
    public GameObject uiGunGroup;
    public GameObject uiBossButton;

    //-右側按鈕

    public CanvasGroup shopButton; //-商店
    public CanvasGroup settingButton; //-設置
    public CanvasGroup talentButton; //-技能
    public CanvasGroup carButton; //-汽車
    public CanvasGroup towerButton; //-塔
    public CanvasGroup buddyButton; //-夥伴
    public Button characterButton; //封面
    public Button teamButton;

    #endregion

    #region 特效層(Tap圖片、怪物特效)

    public Transform uiLayer5;
    public Transform uiLayer6;

    #endregion

    /// <summary>
    /// Faded out by BrokenGlassEffect; the group's alpha is driven separately from the image it
    /// holds.
    /// </summary>
    public CanvasGroup brokenGlassCanvasGroup;
    public Image brokenGlassImage;

    public AimHandler aimHandler;
    public GameObject emptyScreenButton;

    /// <summary>
    /// Plays the sound, then shows the overlay at full alpha. It holds for 1 s, fades to 0 over 0.5
    /// s and is then deactivated.
    /// </summary>
    public void BrokenGlassEffect()
    {
        SoundHandler.BrokenGlassSound();

        brokenGlassCanvasGroup.alpha = 1;
        // Cancels any fade still running from an earlier hit so a repeat hit restarts the full
        // hold-and-fade instead of being cut short by the old completion callback.
        LeanTween.cancel(brokenGlassCanvasGroup.gameObject);
        brokenGlassCanvasGroup.gameObject.SetActive(true);

        LeanTween.alphaCanvas(brokenGlassCanvasGroup, 0, 0.5f).setDelay((float) 1f).setOnComplete(() =>
        {
            brokenGlassCanvasGroup.gameObject.SetActive(false);
        });
    }

    /// <summary>
    /// Once this is true the countdown in OnRefreshSec stops; only the two ResetAutoVideoOffer
    /// overloads clear it and restart the count.
    /// </summary>
    public ObscuredBool
        onVideoOffer = false; // 值為True ，叫出影片獎勵，減少影片獎勵的程序，如果最大值時，會彈介面，並且開放影片獎勵

    /// <summary>
    /// Number of ticks left before onVideoOffer turns on. The first round starts at 120 and the
    /// parameterless reset uses 300.
    /// </summary>
    private ObscuredInt _autoVideoOffer = 120;

    public void ResetAutoVideoOffer()
    {
        onVideoOffer = false;
        _autoVideoOffer = 300;
    }

    public void ResetAutoVideoOffer(ObscuredInt in_sec)
    {
        onVideoOffer = false;
        _autoVideoOffer = in_sec;
    }

    /// <summary>
    /// Toggle for the auto-call button; all visual updates happen in SetAutoCallBoss.
    /// </summary>
    public void AutoCallBossButton()
    {
        SetAutoCallBoss(!GameData.isAutoCallBoss);
    }

    /// <summary>
    /// Writes the global flag first, then shows the matching on/off object and swaps the frame
    /// sprite from the second main-menu sheet to match.
    /// </summary>
    public void SetAutoCallBoss(ObscuredBool in_value)
    {
        GameData.isAutoCallBoss = in_value;
        autoCallBossOn.SetActive(GameData.isAutoCallBoss);
        autoCallBossOff.SetActive(!GameData.isAutoCallBoss);
        autoCallBossFrame.sprite = GameData.isAutoCallBoss
            ? getMainMenu2Sprite("AutoFrame_On")
            : getMainMenu2Sprite("AutoFrame_Off");
    }

    /// <summary>
    /// Autosave countdown in ticks; OnRefreshSec saves locally when it hits zero and sets it back
    /// to 120.
    /// </summary>
    private ObscuredInt _countSaveTimes = 120;

    /// <summary>
    /// Turns on the tutorialEnableGroup of the spin, treasure-box and video-offer handlers
    /// together; DisablePopMessageCanvas undoes all three.
    /// </summary>
    public void EnablePopMessageCanvas()
    {
        SpinDrawHandler.instance.tutorialEnableGroup.SetActive(true);
        TreasureBoxRewardHandler.instance.tutorialEnableGroup.SetActive(true);
        VideoOfferHandler.instance.tutorialEnableGroup.SetActive(true);
    }

    public void DisablePopMessageCanvas()
    {
        SpinDrawHandler.instance.tutorialEnableGroup.SetActive(false);
        TreasureBoxRewardHandler.instance.tutorialEnableGroup.SetActive(false);
        VideoOfferHandler.instance.tutorialEnableGroup.SetActive(false);
    }

    /// <summary>
    /// 介面功能介紹按鈕提示
    /// </summary>
    public void EnableTopButtonTips(TopUIViewType in_type)
    {
        // Tips are only shown once the local tutorial index has reached 12; earlier calls do
        // nothing.
        if (GameData.localTutorialIndex >= (ObscuredInt) 12)
        {
            // -1 marks a type with no tip slot. Types not listed in the switch, such as Menu or
            // Teammate, leave it at -1 and no tip is shown.
            var targetIndex = (ObscuredInt) (-1);
            switch (in_type)
            {
                case TopUIViewType.Shop:
                    targetIndex = (ObscuredInt) 0;
                    break;
                case TopUIViewType.Talent:
                    targetIndex = (ObscuredInt) 1;
                    break;
                case TopUIViewType.Car:
                    targetIndex = (ObscuredInt) 2;
                    break;
                case TopUIViewType.Setting:
                    targetIndex = (ObscuredInt) 3;
                    break;
                case TopUIViewType.Tower:
                    targetIndex = (ObscuredInt) 4;
                    break;
                case TopUIViewType.Buddy:
                    targetIndex = (ObscuredInt) 5;
                    break;
                default:
                    break;
            }

            // The chosen index addresses topButtonTips directly, so that array needs at least six
            // entries in Shop, Talent, Car, Setting, Tower, Buddy order.
            if (targetIndex >= (ObscuredInt) 0)
            {
                topButtonTips[targetIndex].gameObject.SetActive(true);
                // Scale is reset before the tween is cancelled and restarted so a tip interrupted
                // mid-punch does not keep a distorted size; the new punch loops until
                // DiableTopButtonTips cancels it.
                topButtonTips[targetIndex].transform.localScale = Vector3.one;
                LeanTween.cancel(topButtonTips[targetIndex].gameObject);
                LeanTween.scale(topButtonTips[targetIndex].gameObject, Vector3.one * 0.3f, 2f)
                    .setEase(LeanTweenType.punch)
                    .setLoopClamp();
            }
        }
    }

    /// <summary>
    /// 關閉介面介紹按鈕提示
    /// </summary>
    public void DiableTopButtonTips(int in_index)
    {
        // Takes a raw slot index, using the same 0–5 numbering that EnableTopButtonTips assigns by
        // type.
        LeanTween.cancel(topButtonTips[in_index].gameObject);
        topButtonTips[in_index].gameObject.SetActive(false);
    }

    /// <summary>
    /// Star count last shown. It is only updated when a blink animation completes, so it can lag
    /// behind the computed count while stars are blinking.
    /// </summary>
    private ObscuredInt _currentStars = 0;

    /// <summary>
    /// Nothing is updated while a police chase is active. Otherwise stars follow the attention
    /// value, and at five stars a police battle is started.
    /// </summary>
    public void RefreshPoliceStars()
    {
        if (!BattleManager.instance.policeCar.hasPolice)
        {
            // One star per 5 attention points, capped at 5. For example, attention 17 gives
            // floor(3.4) = 3 stars, and attention 40 gives 8, which is capped to 5.
            ObscuredInt numberOfStars = Mathf.FloorToInt(GameData.policeAttentionValue / 5f);

            if (numberOfStars > 5)
            {
                numberOfStars = 5;
            }

            if (_currentStars != numberOfStars)
            {
                // Stars below the count blink and then stay on. The rest are hidden at once. The
                // loop runs over every image in policeStars, so images past index 4 are always
                // hidden.
                for (int i = 0; i < policeStars.Length; i++)
                {
                    // A per-iteration copy, so each tween callback keeps its own star index
                    // instead of sharing the loop variable.
                    ObscuredInt index = i;
                    if (numberOfStars > index)
                    {
                        ObscuredBool _bool = true;
                        ObscuredInt _temp = 0;
                        LeanTween.cancel(policeStars[index].gameObject);
                        // Tweens a value from 1 to 7 over 0.9 s. Each time its ceiling changes,
                        // the star's visibility flips. _temp starts at 0, so the first update
                        // turns the star on and later changes alternate it off and on.
                        LeanTween.value(policeStars[index].gameObject, 1, 7, 0.9f).setOnUpdate((float in_float) =>
                        {
                            if (_temp != Mathf.CeilToInt(in_float))
                            {
                                _temp = Mathf.CeilToInt(in_float);
                                policeStars[index].gameObject.SetActive(_bool);
                                _bool = !_bool;
                            }
                        }).setOnComplete(() =>
                        {
                            // After blinking, the star is forced visible. Only here does
                            // _currentStars catch up to the new count.
                            LeanTween.cancel(policeStars[index].gameObject);
                            policeStars[index].gameObject.SetActive(true);
                            _currentStars = numberOfStars;
                        });
                    }
                    else
                    {
                        policeStars[index].gameObject.SetActive(false);
                    }
                }
            }
            else if (_currentStars == 5)
            {
                if (BattleManager.instance.car.status == AIStatus.Wait ||
                    BattleManager.instance.car.status == AIStatus.Move)
                {
                    BattleManager.instance.PoliceBattleButton();
                    GameData.policeAttentionValue = 0;
                }
            }
        }
    }

    /// <summary>
    /// Shows one of the battle or tower roots and hides the other; any other value leaves both as
    /// they are.
    /// </summary>
    public void SwitchInterface(InterfaceType in_type)
    {
        switch (in_type)
        {
            case InterfaceType.Battle:
            {
                uiBattle.SetActive(true);
                uiTower.SetActive(false);
            }
                break;
            case InterfaceType.Tower:
            {
                uiBattle.SetActive(false);
                uiTower.SetActive(true);
            }
                break;
        }
    }

    /// <summary>
    /// Must run before any static helper that uses uiCanvas and before other scripts read instance.
    /// </summary>
    private void Awake()
    {
        instance = this;
        uiCanvas = canvas;
    }

    /// <summary>
    /// Subscribes the per-tick countdown. If TimeManager.instance does not exist yet when this
    /// runs, no subscription is made and OnRefreshSec will not run until the component is enabled
    /// again.
    /// </summary>
    private void OnEnable()
    {
        if (TimeManager.instance != null)
            TimeManager.instance.OnRefreshSec += OnRefreshSec;
    }

    /// <summary>
    /// Removes the same handler so a disabled or destroyed manager is not ticked.
    /// </summary>
    private void OnDisable()
    {
        if (TimeManager.instance != null)
            TimeManager.instance.OnRefreshSec -= OnRefreshSec;
    }

    #region 動畫

    /// <summary>
    /// Each punch method sets the scale back to one and cancels the old tween first. Without this,
    /// a punch that starts while another is mid-way would grow from the distorted scale.
    /// </summary>
    public void PunchCoinText()
    {
        coinText.transform.localScale = Vector3.one;
        LeanTween.cancel(coinText.gameObject);
        LeanTween.scale(coinText.gameObject, Vector3.one * 0.5f, 0.8f).setEase(LeanTweenType.punch);
    }

    public void PunchDiamondText()
    {
        diamondText.transform.localScale = Vector3.one;
        LeanTween.cancel(diamondText.gameObject);
        LeanTween.scale(diamondText.gameObject, Vector3.one * 0.5f, 0.8f).setEase(LeanTweenType.punch);
    }

    public void PunchSpecialPointText()
    {
        specialPointText.transform.localScale = Vector3.one;
        LeanTween.cancel(specialPointText.gameObject);
        LeanTween.scale(specialPointText.gameObject, Vector3.one * 0.5f, 0.8f).setEase(LeanTweenType.punch);
    }

    /// <summary>
    /// Punches the whole experience group rather than just the text.
    /// </summary>
    public void PunchExpText()
    {
        expGroup.transform.localScale = Vector3.one;
        LeanTween.cancel(expGroup.gameObject);
        LeanTween.scale(expGroup.gameObject, Vector3.one * 0.5f, 0.8f).setEase(LeanTweenType.punch);
    }

    #endregion

    private void Start()
    {
        // 設置角色頭上資訊
        levelText.text = GameData.level.ToString();
        // Both values are cast to int before dividing as floats. For example, exp 250 with 1000
        // needed gives a fill of 0.25 and the text "25 %".
        expBar.fillAmount = (int) GameData.exp / (float) (int) Formula.getCharacterNextLevelExp();
        expText.text = Mathf.FloorToInt(expBar.fillAmount * 100).ToString() + " %";
        playerInfo.nameText.text = StaticHelper.GetUserProfile().getUserDisplayName();
    }

    /// <summary>
    /// Per-tick bookkeeping. Every timer below is decremented once per call and written back to
    /// GameData, and each open view is asked to redraw its timer. Steps are independent of each
    /// other except that all use the same tick.
    /// </summary>
    private void OnRefreshSec()
    {
        RefreshPoliceStars();
        TowerViewHandler.instance.RefreshShopTime();

        //補貨
        if (!TowerViewHandler.instance.stockViewHandler.gameObject.activeSelf)
        {
            if (_refreshStockTime > 0)
            {
                _refreshStockTime--;
            }
            else
            {
                _refreshStockTime = 1;
                TowerViewHandler.instance.stockViewHandler.RefreshStock();
            }
        }

        // 計算藥水時間
        ObscuredInt indexBox = 0;
        // For example, with only potions 0 and 2 running: i = 0 hides box 0 and then fills it with
        // potion 0. i = 1 hides box 1. i = 2 hides box 2 and fills box 1 with potion 2.
        for (int i = 0; i < GameData.localBonusPotionTimeMap.Count; i++)
        {
            var timeInt = GameData.localBonusPotionTimeMap[i].getIntValue();
            if (potionBuffBoxes.Count > i)
            {
                potionBuffBoxes[i].gameObject.SetActive(false);
            }

            if (timeInt > 0)
            {
                _needRefreshPotion[i] = true;
                potionBuffBoxes[indexBox].gameObject.SetActive(true);
                potionBuffBoxes[indexBox].baseImage.sprite = getPotionBuffIcon(i);

                // Shows the remaining time before it is decremented, so a potion at 1 displays "1"
                // on its last tick and is hidden on the next.
                potionBuffBoxes[indexBox].baseText.text = timeInt.ToString();

                GameData.localBonusPotionTimeMap[i].setIntValue(timeInt - 1);
                indexBox++;
            }
            else
            {
                // Timer is at zero. If it was running on the previous tick, the bonus is
                // recomputed once and the flag is cleared so this does not repeat.
                if (_needRefreshPotion[i])
                {
                    _needRefreshPotion[i] = false;

                    BattleManager.instance.RefreshPotionBonus();
                }
            }
        }

        // 計算免費轉輪轉蛋時間
        if (GameData.localFreeSpinWheelTime > 0)
        {
            GameData.localFreeSpinWheelTime = GameData.localFreeSpinWheelTime - 1;
            if (SpinDrawHandler.instance.group.gameObject.activeSelf)
                SpinDrawHandler.instance.RefreshFreeTime();
        }

        // 計算日常獎勵時間
        if (GameData.localDailyRewardTime > 0)
        {
            GameData.localDailyRewardTime = GameData.localDailyRewardTime - 1;
            if (DailyRewardViewHandler.instance.group.gameObject.activeSelf)
                DailyRewardViewHandler.instance.RefreshTimeText();
        }

        // 計算商店廣告物品時間
        if (GameData.localShopAdsItemMap.Count > 0)
        {
            if (GameData.localShopAdsOfferTime > 0)
            {
                GameData.localShopAdsOfferTime = GameData.localShopAdsOfferTime - 1;
                if (ShopViewHandler.instance.group.gameObject.activeSelf)
                    ShopViewHandler.instance.RefreshAdsTime();
            }
            else
            {
                // When the offer runs out, the timer restarts at 7200 ticks and slots 0 and 1 are
                // rerolled. The shop is redrawn if it is open, and the shop tip is shown to flag
                // the new offer.
                GameData.localShopAdsOfferTime = 7200;
                for (int i = 0; i < 2; i++)
                {
                    UserUnlockItem _userUnlockItem = GameData.RandomShopAdsItem(i);
                    GameData.localShopAdsItemMap[i].setHasUnlocked(true);
                    GameData.localShopAdsItemMap[i].setItemId(_userUnlockItem.getItemId());
                    GameData.localShopAdsItemMap[i].setLevel(_userUnlockItem.getLevel());
                    GameData.localShopAdsItemMap[i].setCount(_userUnlockItem.getCount());
                }

                if (ShopViewHandler.instance.group.gameObject.activeSelf)
                {
                    ShopViewHandler.instance.Refresh();
                    ShopViewHandler.instance.RefreshAdsTime();
                }

                instance.EnableTopButtonTips(TopUIViewType.Shop);
            }
        }

        // Each capture location's reset, attack and reward timers drop by one and are clamped at
        // zero. The capture view, if open, is redrawn once per location.
        if (GameData.localCaptureLocation != null)
        {
            foreach (var _userCaptureLocationMap in GameData.localCaptureLocation.Values)
            {
                var _nextResetTime = _userCaptureLocationMap.getNextResetTime() - 1;
                var _nextAttackTime = _userCaptureLocationMap.getNextAttackTime() - 1;
                var _rewardTime = _userCaptureLocationMap.getRewardTime() - 1;
                if (_nextResetTime < 0)
                {
                    _nextResetTime = 0;
                }

                if (_nextAttackTime < 0)
                {
                    _nextAttackTime = 0;
                }

                if (_rewardTime < 0)
                {
                    _rewardTime = 0;
                }

                _userCaptureLocationMap.setNextResetTime(_nextResetTime);
                _userCaptureLocationMap.setNextAttackTime(_nextAttackTime);
                _userCaptureLocationMap.setRewardTime(_rewardTime);

                if (CaptureViewHandler.instance.group.gameObject.activeSelf)
                    CaptureViewHandler.instance.RefreshTime();
            }
        }

        // Counts down to zero, then raises onVideoOffer on the next tick. The count then stays put
        // until a reset.
        if (!onVideoOffer)
        {
            if (_autoVideoOffer > 0)
            {
                _autoVideoOffer--;
            }
            else
            {
                onVideoOffer = true;
            }
        }


        // Saves locally every 120 ticks. The greater-than-zero guard means a count set to zero or
        // below elsewhere would stop autosaving.
        if (_countSaveTimes > 0)
        {
            _countSaveTimes--;
            if (_countSaveTimes <= 0)
            {
                StaticHelper.SaveUserProfile_Locally();
                _countSaveTimes = 2 * 60;
            }
        }
    }

    public void AddEquipment()
    {
        EquipmentGeneratorManager.RandomGeneratorEquipment();
    }

    /// <summary>
    /// Eases each shown currency toward its display value. Each frame it moves by ceil(|gap| / 15),
    /// so large gaps close quickly and the last steps are 1. For example, a coin gap of 1000 moves
    /// 67, then 63, and so on.
    /// </summary>
    private void Update()
    {
        if (_coin != GameData.displayCoin)
        {
            // The ceiling keeps the step at least 1 for any non-zero gap, so the counter always
            // reaches the target. The clamps below stop it from overshooting.
            ObscuredInt needMath =
                Mathf.CeilToInt(Mathf.Abs((GameData.displayCoin - _coin) / _lerpScale));
            if (_coin < GameData.displayCoin)
            {
                _coin += needMath;
                if (_coin >= GameData.displayCoin)
                {
                    _coin = GameData.displayCoin;
                }
            }
            else if (_coin > GameData.displayCoin)
            {
                _coin -= needMath;
                if (_coin <= GameData.displayCoin)
                {
                    _coin = GameData.displayCoin;
                }
            }

            // Text is only rebuilt while the value is still changing.
            coinText.text = new UnitValue(_coin).value;
        }

        if (_diamond != GameData.displayDiamond)
        {
            ObscuredInt needMath =
                Mathf.CeilToInt(Mathf.Abs((GameData.displayDiamond - _diamond) / _lerpScale));
            if (_diamond < GameData.displayDiamond)
            {
                _diamond += needMath;
                if (_diamond >= GameData.displayDiamond)
                {
                    _diamond = GameData.displayDiamond;
                }
            }
            else if (_diamond > GameData.displayDiamond)
            {
                _diamond -= needMath;
                if (_diamond <= GameData.displayDiamond)
                {
                    _diamond = GameData.displayDiamond;
                }
            }

            diamondText.text = new UnitValue(_diamond).value;
        }


        if (_specialPoint != GameData.displaySpecialPoint)
        {
            ObscuredInt needMath =
                Mathf.CeilToInt(Mathf.Abs((GameData.displaySpecialPoint - _specialPoint) / _lerpScale));
            if (_specialPoint < GameData.displaySpecialPoint)
            {
                _specialPoint += needMath;
                if (_specialPoint >= GameData.displaySpecialPoint)
                {
                    _specialPoint = GameData.displaySpecialPoint;
                }
            }
            else if (_specialPoint > GameData.displaySpecialPoint)
            {
                _specialPoint -= needMath;
                if (_specialPoint <= GameData.displaySpecialPoint)
                {
                    _specialPoint = GameData.displaySpecialPoint;
                }
            }

            specialPointText.text = new UnitValue(_specialPoint).value;
        }
    }

    /// <summary>
    /// Passes the effect flag to every talent button's ResetTalentTime.
    /// </summary>
    public void ResetTalentCdTime(ObscuredBool in_hasEffect)
    {
        for (int i = 0; i < talentButtons.Length; i++)
        {
            talentButtons[i].ResetTalentTime(in_hasEffect);
        }
    }

    /// <summary>
    /// True if any of the five top panels (buddy, car, talent, shop, setting) is open. IsOpenedUI
    /// also checks the teammate and menu panels.
    /// </summary>
    public bool IsOpenedTopUI()
    {
        if (BuddyViewHandler.instance.group.activeSelf)
            return true;
        if (CarViewHandler.instance.group.activeSelf)
            return true;
        if (TalentViewHandler.instance.group.activeSelf)
            return true;
        if (ShopViewHandler.instance.group.activeSelf)
            return true;
        if (SettingViewHandler.instance.group.activeSelf)
            return true;
        return false;
    }

    public bool IsOpenedUI()
    {
        if (BuddyViewHandler.instance.group.activeSelf)
            return true;
        if (CarViewHandler.instance.group.activeSelf)
            return true;
        if (TalentViewHandler.instance.group.activeSelf)
            return true;
        if (ShopViewHandler.instance.group.activeSelf)
            return true;
        if (SettingViewHandler.instance.group.activeSelf)
            return true;
        if (TeammateViewHandler.instance.group.activeSelf)
            return true;
        if (MenuManager.instance.group.activeSelf)
            return true;

        return false;
    }

    /// <summary>
    /// Keeps the empty-screen button visible exactly while IsOpenedUI reports an open panel.
    /// </summary>
    public void EnableDisableEmptyScreenButton()
    {
        if (IsOpenedUI())
        {
            instance.emptyScreenButton.SetActive(true);
        }
        else
        {
            instance.emptyScreenButton.SetActive(false);
        }
    }

    /// <summary>
    /// Closes every top panel except the one of the given type. The first five are deactivated
    /// directly. Menu and teammate go through their own CloseMenuButton, and only when open. The
    /// empty-screen button is then left on.
    /// </summary>
    public void CloseTopUIInterface(TopUIViewType in_type)
    {
        if (in_type != TopUIViewType.Buddy)
            BuddyViewHandler.instance.group.SetActive(false);
        if (in_type != TopUIViewType.Car)
            CarViewHandler.instance.group.SetActive(false);
        if (in_type != TopUIViewType.Talent)
            TalentViewHandler.instance.group.SetActive(false);
        if (in_type != TopUIViewType.Shop)
            ShopViewHandler.instance.group.SetActive(false);
        if (in_type != TopUIViewType.Setting)
            SettingViewHandler.instance.group.SetActive(false);

        if (in_type != TopUIViewType.Menu)
            if (MenuManager.instance.group.activeSelf)
                MenuManager.instance.CloseMenuButton();

        if (in_type != TopUIViewType.Teammate)
            if (TeammateViewHandler.instance.group.activeSelf)
                TeammateViewHandler.instance.CloseMenuButton();

        instance.emptyScreenButton.SetActive(true);
    }

    /// <summary>
    /// Closes all seven panels through their CloseMenuButton, whether open or not, and then hides
    /// the empty-screen button.
    /// </summary>
    public void CloseTopUIInterface()
    {
        SettingViewHandler.instance.CloseMenuButton();
        ShopViewHandler.instance.CloseMenuButton();
        CarViewHandler.instance.CloseMenuButton();
        BuddyViewHandler.instance.CloseMenuButton();
        TeammateViewHandler.instance.CloseMenuButton();
        MenuManager.instance.CloseMenuButton();
        TalentViewHandler.instance.CloseMenuButton();
        instance.emptyScreenButton.SetActive(false);
    }

    /// <summary>
    /// Adds 50,000,000 to both the displayed and the real experience in one call.
    /// </summary>
    public void AddExpButton()
    {
        GameData.displayExp = GameData.displayExp + 50000000;
        GameData.AddExp(50000000);
    }

    /// <summary>
    /// Always counts the robbery. The remaining target is only decremented below max floor and
    /// never goes below zero. The strip is then redrawn.
    /// </summary>
    public void FinishedTargetShop()
    {
        GameData.AddCountingData(CountingDataType.TotalShopRobbery, 1);

        if (!Formula.IsMaxFloor() && GameData.targetShopCount > 0)
        {
            GameData.targetShopCount--;
        }

        RefreshTargetShopInterface();
    }

    /// <summary>
    /// Order matters: the highest city level records the floor just finished, and the next target
    /// count is fetched before AddCurrentFloor advances the floor by one. Callers that redraw
    /// separately can pass false to skip RefreshTargetShopInterface.
    /// </summary>
    public void FinishedBoss(bool in_isRefresh)
    {
        GameData.AddCountingData(CountingDataType.TotalVisitedCities, 1);

        GameData.SetCountingData(CountingDataType.HighestCityLevel, (int) GameData.currentFloor);

        GameData.targetShopCount = Formula.getNextFloorTargetCount();

        GameData.AddCurrentFloor(1);

        if (in_isRefresh)
        {
            RefreshTargetShopInterface();
        }
    }

    public void RefreshTalentButtonIcon()
    {
        for (int i = 0; i < talentButtons.Length; i++)
        {
            talentButtons[i].RefreshTalent();
        }
    }

    /// <summary>
    /// Plays the reload sound here, then hands the reload itself to BattleManager.
    /// </summary>
    public void PlayerReloadingButton()
    {
        SoundHandler.ReloadingSound();
        BattleManager.instance.PlayerReloadingButton();
    }

    public void BossBattleButton()
    {
        BattleManager.instance.BossBattleButton();
    }

    /// <summary>
    /// Redraws the top strip for the current mode. In QuickMission this means floor flags and the
    /// target-shop progress; in PvP capture it means the versus line and defender progress. It also
    /// chooses between the auto-call group and the challenge button. At max floor only the
    /// coming-soon text is shown.
    /// </summary>
    public void RefreshTargetShopInterface()
    {
        if (!Formula.IsMaxFloor())
        {
            // Repeats the auto-call visuals from SetAutoCallBoss so the group matches the flag
            // whenever the strip is redrawn.
            autoCallBossGroup.gameObject.SetActive(true);
            autoCallBossOn.gameObject.SetActive(GameData.isAutoCallBoss);
            autoCallBossOff.gameObject.SetActive(!GameData.isAutoCallBoss);
            autoCallBossFrame.sprite = GameData.isAutoCallBoss
                ? getMainMenu2Sprite("AutoFrame_On")
                : getMainMenu2Sprite("AutoFrame_Off");

            maxFloorComingSoonText.gameObject.SetActive(false);

            ObscuredFloat
                totalValue = 3; // 由於目前畫面不支援圖片超出界線，所以每格子長短時要轉換成固定的一格值，其中有三個格子，1 = 一個格子
            // Fraction done, from 0 to 1. It stays at 1 for any game mode other than the two
            // handled below.
            ObscuredFloat lastPercentage = 1; // 預設為100%也就是紅色
            topGroupBase.SetActive(false);
            topGroupPvp.SetActive(false);
            if (BattleManager.instance.gameMode == GameModeStatus.QuickMission)
            {
                // On floor 1 there is no previous floor, so slot 0 is hidden. Each slot i then
                // shows level i, and the flag lookup by i is the same as lookup by level.
                if (GameData.currentFloor == 1)
                {
                    floorGroups[0].gameObject.SetActive(false);
                    for (int i = 1; i < floorGroups.Count; i++)
                    {
                        floorGroups[i].gameObject.SetActive(true);
                        ObscuredInt level = -1 + i + GameData.currentFloor;
                        if (Formula.getIsBossStage(level))
                        {
                            floorGroups[i].baseImage_2.gameObject.SetActive(true);
                            floorGroups[i].baseText.text = string.Empty;
                        }
                        else
                        {
                            floorGroups[i].baseImage_2.gameObject.SetActive(false);
                            floorGroups[i].baseText.text = level.ToString();
                        }

                        floorGroups[i].baseImage.sprite =
                            getCountryFlagSprite(
                                Formula.getDatabaseCurrentFloorIndex(i));
                    }
                }
                else
                {
                    for (int i = 0; i < floorGroups.Count; i++)
                    {
                        floorGroups[i].gameObject.SetActive(true);
                        // Slot i shows floor currentFloor - 1 + i, so slot 0 is the previous floor
                        // and slot 1 is the current one. For example, on floor 7 the slots show 6,
                        // 7, 8 and so on. Boss floors show the second image and no number.
                        ObscuredInt level = -1 + i + GameData.currentFloor;
                        if (Formula.getIsBossStage(level))
                        {
                            floorGroups[i].baseImage_2.gameObject.SetActive(true);
                            floorGroups[i].baseText.text = string.Empty;
                        }
                        else
                        {
                            floorGroups[i].baseImage_2.gameObject.SetActive(false);
                            floorGroups[i].baseText.text = level.ToString();
                        }

                        // Flags are only shown up to the end of the next block of nine above the
                        // highest city reached; later floors get flag_0. For example, with highest
                        // level 10, ceil(11/9) = 2, so level 18 (2.0) shows its flag and level 19
                        // (2.11) gets flag_0.
                        if (level / 9f <=
                            Mathf.CeilToInt((GameData.getCountingData(CountingDataType.HighestCityLevel) + 1) / 9f))
                        {
                            floorGroups[i].baseImage.sprite =
                                getCountryFlagSprite(Formula.getDatabaseCurrentFloorIndex(level));
                        }
                        else
                        {
                            floorGroups[i].baseImage.sprite = getCountryFlagSprite(0);
                        }
                    }
                }

                // Localized country name, keyed at 51000 plus the floor's database index, followed
                // by the animated city name.
                floorCountryName.text = GameLanguageManager.languageMap[51000 + Formula.getDatabaseCurrentFloorIndex(GameData.currentFloor)] + " - " + CityNameAnimationHandler.instance.getCityName();
                topGroupBase.SetActive(true);
                vsText.text = string.Empty;
                totalValue = (int) Formula.getNextFloorTargetCount();
                // For example, a target of 10 shops with 4 remaining gives (10 - 4) / 10 = 0.6,
                // which tweens the bar to 0.6 * 190 = 114 px wide.
                lastPercentage = (totalValue - GameData.targetShopCount) / totalValue;
            }
            else if (BattleManager.instance.gameMode == GameModeStatus.CaptureMap_PvpEmemy)
            {
                topGroupPvp.SetActive(true);
                floorCountryName.text = string.Empty;
                // Also reuses targetShopCount as the remaining count, here measured against the
                // defender count.
                vsText.text = StaticHelper.GetUserProfile().getUserDisplayName() + " vs " +
                              GameData.capturePvpLocationData.playerName;
                totalValue = GameData.capturePvpLocationData.defenderCount;
                lastPercentage = (totalValue - GameData.targetShopCount) / totalValue;
            }


            // Cancels the old bar tween so two width tweens never fight over the bar.
            LeanTween.cancel(progressBar.gameObject);
            LeanTween.cancel(progressText.gameObject);
            // At zero the bar is snapped to no width, the text is set to "0 %", and all three slot
            // animations are turned off.
            if (lastPercentage == 0)
            {
                progressBar.rectTransform.sizeDelta = new Vector2(0, progressBar.rectTransform.sizeDelta.y);
                progressText.text = lastPercentage.ToString() + " %";

                for (int i = 0; i < 3; i++)
                {
                    prgressImages[i].gameObject.SetActive(false);
                    prgressImages[i].Stop();
                }
            }
            else
            {
                // Tweens the width from where it is now to fraction * 190 over 0.3 s, with 190 px
                // as the full bar. Lighting is checked on each update.
                LeanTween.value(progressBar.gameObject, (float) progressBar.rectTransform.sizeDelta.x,
                    lastPercentage * 190, 0.3f).setOnUpdate((float in_float) =>
                {
                    ObscuredFloat value = in_float;
                    if (value > 190)
                    {
                        value = 190;
                    }

                    if (value <= 190)
                    {
                        progressBar.rectTransform.sizeDelta =
                            new Vector2(value, progressBar.rectTransform.sizeDelta.y);
                        // The three slot images light up by width band. At 190 px all three light.
                        // From 125.4 px (66% of 190) the first two light and the third turns off.
                        // From 62.7 px (33%) the first lights, and when it does the other two turn
                        // off.
                        if (value >= 190)
                        {
                            if (!(prgressImages[2].gameObject.activeSelf))
                            {
                                prgressImages[0].gameObject.SetActive(true);
                                prgressImages[0].Play("ProgressSlot");
                                prgressImages[1].gameObject.SetActive(true);
                                prgressImages[1].Play("ProgressSlot");
                                prgressImages[2].gameObject.SetActive(true);
                                prgressImages[2].Play("ProgressSlot");
                            }
                        }
                        else if (value >= 125.4f)
                        {
                            if (!(prgressImages[0].gameObject.activeSelf))
                            {
                                prgressImages[0].gameObject.SetActive(true);
                                prgressImages[0].Play("ProgressSlot");
                            }

                            if (!(prgressImages[1].gameObject.activeSelf))
                            {
                                prgressImages[1].gameObject.SetActive(true);
                                prgressImages[1].Play("ProgressSlot");
                            }

                            if (prgressImages[2].gameObject.activeSelf)
                            {
                                prgressImages[2].gameObject.SetActive(false);
                                prgressImages[2].Stop();
                            }
                        }
                        else if (value >= 62.7f)
                        {
                            if (!(prgressImages[0].gameObject.activeSelf))
                            {
                                prgressImages[0].gameObject.SetActive(true);
                                prgressImages[0].Play("ProgressSlot");

                                prgressImages[1].gameObject.SetActive(false);
                                prgressImages[1].Stop();

                                prgressImages[2].gameObject.SetActive(false);
                                prgressImages[2].Stop();
                            }
                        }
                    }
                });
            }


            if (BattleManager.instance.gameMode == GameModeStatus.QuickMission)
            {
                // Shops still left to rob: the progress group and auto-call group are shown, and
                // the challenge button is hidden with its pulse cancelled and scale reset.
                if (GameData.targetShopCount > 0)
                {
                    autoCallBossGroup.SetActive(true);
                    challengeButton.gameObject.SetActive(false);
                    progressGroup.SetActive(true);
                    LeanTween.cancel(challengeButton.gameObject);
                    challengeButton.transform.localScale = Vector3.one;
                }
                else if (Formula.getIsBossStage(GameData.currentFloor))
                {
                    autoCallBossGroup.SetActive(false);
                    if (!challengeButton.gameObject.activeSelf)
                    {
                        LeanTween.cancel(challengeButton.gameObject);
                        challengeButton.transform.localScale = Vector3.one;
                        LeanTween.scale(challengeButton.gameObject, Vector3.one * 0.2f, 1.5f)
                            .setEase(LeanTweenType.punch)
                            .setLoopClamp();
                        challengeButton.gameObject.SetActive(true);
                    }
                }
            }
            else if (BattleManager.instance.gameMode == GameModeStatus.CaptureMap_PvpEmemy)
            {
                autoCallBossGroup.SetActive(false);
                challengeButton.gameObject.SetActive(false);
                LeanTween.cancel(challengeButton.gameObject);
                challengeButton.transform.localScale = Vector3.one;
            }
        }
        else
        {
            autoCallBossGroup.gameObject.SetActive(false);
            maxFloorComingSoonText.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Fill is current over total. For example, 0.5 of a 2 s reload gives a fill of 0.25.
    /// </summary>
    public void RefreshReloadingTime(ObscuredFloat in_total, ObscuredFloat in_current)
    {
        reloadingBar.fillAmount = in_current / in_total;
    }

    /// <summary>
    /// Slots below in_total are shown: opaque if under in_current, 30% alpha otherwise. Slots past
    /// in_total are hidden. For example, total 6 and current 2 gives slots 0–1 opaque, 2–5 faded
    /// and the rest hidden.
    /// </summary>
    public void RefreshNumberOfBullet(ObscuredInt in_total, ObscuredInt in_current)
    {
        for (int i = 0; i < gunBullets.Count; i++)
        {
            if (in_total > i)
            {
                gunBullets[i].gameObject.SetActive(true);
                if (in_current > i)
                {
                    gunBullets[i].color = Formula.ChangeSpriteAlphaColor(gunBullets[i].color, 1);
                }
                else
                {
                    gunBullets[i].color = Formula.ChangeSpriteAlphaColor(gunBullets[i].color, 0.3f);
                }
            }
            else
            {
                gunBullets[i].gameObject.SetActive(false);
            }
        }

        // A full magazine clears the reload bar.
        if (in_total == in_current)
        {
            reloadingBar.fillAmount = 0;
        }
    }

    /// <summary>
    /// Projects a world point to the screen through the main game camera, then back through the UI
    /// canvas camera. This needs a canvas with a world camera. Z is zeroed so the result sits on
    /// the UI plane.
    /// </summary>
    public static Vector3 WorldPositionToUIPosition(Vector3 in_vector3)
    {
        Vector3 _vector3 = uiCanvas.worldCamera.ScreenToWorldPoint(SmoothCamera.mainCamera.WorldToScreenPoint(in_vector3));
        _vector3.z = 0;
        return _vector3;
    }

    /// <summary>
    /// Same conversion as WorldPositionToUIPosition, but projecting through the tower view's
    /// camera.
    /// </summary>
    public static Vector3 TowerWorldPositionToUIPosition(Vector3 in_vector3)
    {
        Vector3 _vector3 =
            uiCanvas.worldCamera.ScreenToWorldPoint(
                TowerViewHandler.instance.towerCamera.WorldToScreenPoint(in_vector3));
        _vector3.z = 0;
        return _vector3;
    }

    public static Sprite getCharacterDialog(string in_string)
    {
        return getSpritePackerAtlasTexture("OtherIcon/OtherIcon", in_string);
    }

    public static Sprite getTalentIcon(ObscuredInt in_index)
    {
        return getSpritePackerAtlasTexture("TalentIcon/TalentIcon", "talent_" + in_index.ToString());
    }

    public static Sprite getCoinSprite()
    {
        return getSpritePackerAtlasTexture("MainMenu/MainMenu", "Coin");
    }

    public static Sprite getDiamondSprite()
    {
        return getSpritePackerAtlasTexture("MainMenu/MainMenu", "Diamond");
    }

    public static Sprite getExpSprite()
    {
        return getSpritePackerAtlasTexture("MainMenu/MainMenu", "EXP_green");
    }

    public static Sprite getSpecialPointSprite()
    {
        return getSpritePackerAtlasTexture("MainMenu/MainMenu", "SpecialPoint");
    }

    public static Sprite getGunTypeSprite(ObscuredInt in_type)
    {
        return getSpritePackerAtlasTexture("MainMenu/MainMenu", "gun_" + in_type);
    }

    public static Sprite getMainMenuSprite(ObscuredString in_string)
    {
        return getSpritePackerAtlasTexture("MainMenu/MainMenu", in_string);
    }

    public static Sprite getMainMenu2Sprite(ObscuredString in_string)
    {
        return getSpritePackerAtlasTexture("MainMenu/MainMenu_2", in_string);
    }

    public static Sprite getOtherIconSprite(ObscuredString in_string)
    {
        return getSpritePackerAtlasTexture("OtherIcon/OtherIcon", in_string);
    }

    /// <summary>
    /// Loads every sprite under "Sprites/" + in_string and returns the first whose name matches
    /// exactly, or null if none does. Nothing is cached here, so each call repeats the load and the
    /// scan. Almost every sprite getter in this class goes through this method.
    /// </summary>
    public static Sprite getSpritePackerAtlasTexture(string in_string, string in_name)
    {
        Sprite[] _icon = Resources.LoadAll<Sprite>("Sprites/" + in_string);
        for (int i = 0; i < _icon.Length; i++)
        {
            if (_icon[i].name == in_name)
            {
                return _icon[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Builds "flag_" plus the index. Index 0 is the flag used for floors not yet reached in
    /// RefreshTargetShopInterface.
    /// </summary>
    public static Sprite getCountryFlagSprite(ObscuredInt in_type)
    {
        return getSpritePackerAtlasTexture("OtherIcon/OtherIcon", "flag_" + in_type);
    }

    /// <summary>
    /// Types 1 to 10 map to language keys 50001 to 50010; any other value gives an empty string.
    /// </summary>
    public static string getCountryFlagText(ObscuredInt in_type)
    {
        switch (in_type)
        {
            case 1:
                return GameLanguageManager.languageMap[50001];
            case 2:
                return GameLanguageManager.languageMap[50002];
            case 3:
                return GameLanguageManager.languageMap[50003];
            case 4:
                return GameLanguageManager.languageMap[50004];
            case 5:
                return GameLanguageManager.languageMap[50005];
            case 6:
                return GameLanguageManager.languageMap[50006];
            case 7:
                return GameLanguageManager.languageMap[50007];
            case 8:
                return GameLanguageManager.languageMap[50008];
            case 9:
                return GameLanguageManager.languageMap[50009];
            case 10:
                return GameLanguageManager.languageMap[50010];
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Unlike the atlas getters, this loads one sprite file named by the number, for example
    /// "Sprites/CollectionItemIcon/5".
    /// </summary>
    public static Sprite getCollectionItemSprite(ObscuredInt in_type)
    {
        return Resources.Load<Sprite>("Sprites/CollectionItemIcon/" + in_type);
    }

    public static Sprite getStarsIcon(ObscuredInt in_stars)
    {
        // Builds names such as "3stars" from the count.
        return getSpritePackerAtlasTexture("OtherIcon/OtherIcon", in_stars + "stars");
    }

    /// <summary>
    /// Loads a single file named "&lt;room&gt;_&lt;index&gt;", for example
    /// "Sprites/UndergroundRoomIcon/3_1".
    /// </summary>
    public static Sprite getUndergroundRoomIcon(ObscuredInt in_roomIcon, ObscuredInt in_Index)
    {
        return Resources.Load<Sprite>("Sprites/UndergroundRoomIcon/" + in_roomIcon + "_" + in_Index);
    }

    public static Sprite getTowerIcon(ObscuredInt in_icon)
    {
        return getSpritePackerAtlasTexture("OtherIcon/OtherIcon", "tower_" + in_icon);
    }

    /// <summary>
    /// Each bonus type maps to "towerBonus_0" through "towerBonus_7"; unlisted values return null.
    /// getCarBonusIcon below reuses the same sprite names for the car bonus types.
    /// </summary>
    public static Sprite getTowerBonusIcon(ObscuredInt in_index)
    {
        switch ((TowerBounsType) (int) in_index)
        {
            case TowerBounsType.Attack:
                return getSpritePackerAtlasTexture("OtherIcon/OtherIcon", "towerBonus_0");
            case TowerBounsType.Defense:
                return getSpritePackerAtlasTexture("OtherIcon/OtherIcon", "towerBonus_1");
            case TowerBounsType.Talent:
                return getSpritePackerAtlasTexture("OtherIcon/OtherIcon", "towerBonus_2");
            case TowerBounsType.Coins:
                return getSpritePackerAtlasTexture("OtherIcon/OtherIcon", "towerBonus_3");
            case TowerBounsType.OfflineCoins:
                return getSpritePackerAtlasTexture("OtherIcon/OtherIcon", "towerBonus_4");
            case TowerBounsType.Dodge:
                return getSpritePackerAtlasTexture("OtherIcon/OtherIcon", "towerBonus_5");
            case TowerBounsType.Critcal:
                return getSpritePackerAtlasTexture("OtherIcon/OtherIcon", "towerBonus_6");
            case TowerBounsType.SpecialPoint:
                return getSpritePackerAtlasTexture("OtherIcon/OtherIcon", "towerBonus_7");
        }

        return null;
    }

    public static Sprite getCarBonusIcon(ObscuredInt in_index)
    {
        switch ((CarBounsType) (int) in_index)
        {
            case CarBounsType.Attack:
                return getSpritePackerAtlasTexture("OtherIcon/OtherIcon", "towerBonus_0");
            case CarBounsType.Defense:
                return getSpritePackerAtlasTexture("OtherIcon/OtherIcon", "towerBonus_1");
            case CarBounsType.Talent:
                return getSpritePackerAtlasTexture("OtherIcon/OtherIcon", "towerBonus_2");
            case CarBounsType.Coins:
                return getSpritePackerAtlasTexture("OtherIcon/OtherIcon", "towerBonus_3");
            case CarBounsType.OfflineCoins:
                return getSpritePackerAtlasTexture("OtherIcon/OtherIcon", "towerBonus_4");
            case CarBounsType.Dodge:
                return getSpritePackerAtlasTexture("OtherIcon/OtherIcon", "towerBonus_5");
            case CarBounsType.Critcal:
                return getSpritePackerAtlasTexture("OtherIcon/OtherIcon", "towerBonus_6");
            case CarBounsType.SpecialPoint:
                return getSpritePackerAtlasTexture("OtherIcon/OtherIcon", "towerBonus_7");
        }

        return null;
    }

    /// <summary>
    /// Built from the potion index, as in "potionBuff_2"; OnRefreshSec passes the loop index of the
    /// potion time map.
    /// </summary>
    public static Sprite getPotionBuffIcon(ObscuredInt in_type)
    {
        return getSpritePackerAtlasTexture("OtherIcon/OtherIcon", "potionBuff_" + in_type);
    }

    public static Sprite getPotionBuffIcon(ConsumeItemType in_type)
    {
        return getPotionBuffIcon((ObscuredInt) (int) in_type);
    }

    public static Sprite getTreasureBoxSprite()
    {
        return getSpritePackerAtlasTexture("MainMenu/MainMenu", "TreasureBox");
    }

    public static string getBossStrengthText(int in_type)
    {
        return getBossStrengthText((StrengthType) in_type);
    }

    /// <summary>
    /// Strength values 1 to 4 map to keys 60002 to 60005; any other value gives an empty string.
    /// </summary>
    public static string getBossStrengthText(StrengthType in_type)
    {
        switch ((int) in_type)
        {
            case 1:
                return GameLanguageManager.languageMap[60002];
            case 2:
                return GameLanguageManager.languageMap[60003];
            case 3:
                return GameLanguageManager.languageMap[60004];
            case 4:
                return GameLanguageManager.languageMap[60005];
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Compares the argument against the integer values of BonusType; values not listed give an
    /// empty string.
    /// </summary>
    public static string getGunRecommendText(int in_gunType)
    {
        switch (in_gunType)
        {
            case (int) BonusType.Strength:
                return GameLanguageManager.languageMap[2046];
            case (int) BonusType.Agility:
                return GameLanguageManager.languageMap[2048];
            case (int) BonusType.Intellect:
                return GameLanguageManager.languageMap[2047];
            case (int) BonusType.Luck:
                return GameLanguageManager.languageMap[2048];
            default:
                return string.Empty;
        }
    }


    public List<Color> strengthTypeColors = new List<Color>();

    /// <summary>
    /// Green for positive, red for negative, white for zero. The long overload below applies the
    /// same rule.
    /// </summary>
    public static Color getNumberValueColor(ObscuredInt in_value)
    {
        if (in_value > 0)
            return Color.green;
        if (in_value < 0)
            return Color.red;
        return Color.white;
    }

    public static Color getNumberValueColor(ObscuredLong in_value)
    {
        if (in_value > 0)
            return Color.green;
        if (in_value < 0)
            return Color.red;
        return Color.white;
    }

    /// <summary>
    /// Coin and diamond use the main-menu icons. The five potion entries use equipment item icons
    /// Item_0 to Item_4; the gun-type argument of 0 has no effect for items.
    /// </summary>
    public static Sprite getShopAdsItemSprite(ShopAdsItem in_type)
    {
        switch (in_type)
        {
            case ShopAdsItem.Coin:
                return getCoinSprite();
            case ShopAdsItem.Diamond:
                return getDiamondSprite();
            case ShopAdsItem.RespawningPotion:
                return getEquipmentIconSprite(EquipmentType.Item, 0, 0);
            case ShopAdsItem.ExpBonusPotion:
                return getEquipmentIconSprite(EquipmentType.Item, 0, 1);
            case ShopAdsItem.AttackBonusPotion:
                return getEquipmentIconSprite(EquipmentType.Item, 0, 2);
            case ShopAdsItem.DefenseBonusPotion:
                return getEquipmentIconSprite(EquipmentType.Item, 0, 3);
            case ShopAdsItem.TalentBonusPotion:
                return getEquipmentIconSprite(EquipmentType.Item, 0, 4);
            default:
                return null;
        }
    }

    public static Sprite getShopAdsItemSprite(ObscuredInt in_type)
    {
        return getShopAdsItemSprite((ShopAdsItem) (int) in_type);
    }

    public static Sprite getEmptyItemSprite()
    {
        return null;
    }


    /// <summary>
    /// 0 is coin, 1 is diamond and 2 is special point; other values return null.
    /// </summary>
    public static Sprite getCostTypeSprite(ObscuredInt in_type)
    {
        switch (in_type)
        {
            case 0:
                return getCoinSprite();
            case 1:
                return getDiamondSprite();
            case 2:
                return getSpecialPointSprite();
            default:
                return null;
        }
    }

    /// <summary>
    /// Maps bonus types to language keys in the 90000 range; unlisted values give an empty string.
    /// getCarBonusRewardText below maps the car types to the same keys.
    /// </summary>
    public static string getTowerBonusRewardText(ObscuredInt in_type)
    {
        switch ((TowerBounsType) (int) in_type)
        {
            case TowerBounsType.Attack:
                return GameLanguageManager.languageMap[90001];
            case TowerBounsType.Defense:
                return GameLanguageManager.languageMap[90002];
            case TowerBounsType.Talent:
                return GameLanguageManager.languageMap[90003];
            case TowerBounsType.Coins:
                return GameLanguageManager.languageMap[90005];
            case TowerBounsType.OfflineCoins:
                return GameLanguageManager.languageMap[90006];
            case TowerBounsType.Dodge:
                return GameLanguageManager.languageMap[90007];
            case TowerBounsType.Critcal:
                return GameLanguageManager.languageMap[90008];
            case TowerBounsType.SpecialPoint:
                return GameLanguageManager.languageMap[90009];
        }

        return string.Empty;
    }

    public static string getCarBonusRewardText(ObscuredInt in_type)
    {
        switch ((CarBounsType) (int) in_type)
        {
            case CarBounsType.Attack:
                return GameLanguageManager.languageMap[90001];
            case CarBounsType.Defense:
                return GameLanguageManager.languageMap[90002];
            case CarBounsType.Talent:
                return GameLanguageManager.languageMap[90003];
            case CarBounsType.Coins:
                return GameLanguageManager.languageMap[90005];
            case CarBounsType.OfflineCoins:
                return GameLanguageManager.languageMap[90006];
            case CarBounsType.Dodge:
                return GameLanguageManager.languageMap[90007];
            case CarBounsType.Critcal:
                return GameLanguageManager.languageMap[90008];
            case CarBounsType.SpecialPoint:
                return GameLanguageManager.languageMap[90009];
        }

        return string.Empty;
    }

    /// <summary>
    /// Gun types 0 to 3 map to keys 100001 to 100004; the same type numbers select the hand gun,
    /// machine gun, sniper and shotgun sprites and prefabs below.
    /// </summary>
    public static string getGunTypeName(ObscuredInt in_type)
    {
        switch (in_type)
        {
            case 0:
                return GameLanguageManager.languageMap[100001];
            case 1:
                return GameLanguageManager.languageMap[100002];
            case 2:
                return GameLanguageManager.languageMap[100003];
            case 3:
                return GameLanguageManager.languageMap[100004];
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Monday to Sunday map in order to keys 1019 to 1025.
    /// </summary>
    public static string getDayOfWeekText(DayOfWeek in_type)
    {
        switch (in_type)
        {
            case DayOfWeek.Monday:
                return GameLanguageManager.languageMap[1019];
            case DayOfWeek.Tuesday:
                return GameLanguageManager.languageMap[1020];
            case DayOfWeek.Wednesday:
                return GameLanguageManager.languageMap[1021];
            case DayOfWeek.Thursday:
                return GameLanguageManager.languageMap[1022];
            case DayOfWeek.Friday:
                return GameLanguageManager.languageMap[1023];
            case DayOfWeek.Saturday:
                return GameLanguageManager.languageMap[1024];
            case DayOfWeek.Sunday:
                return GameLanguageManager.languageMap[1025];
            default:
                return string.Empty;
        }
    }

    public static ObscuredString getShopAdsItemText(ShopAdsItem in_shopAdsItem)
    {
        switch (in_shopAdsItem)
        {
            case ShopAdsItem.Coin:
                return GameLanguageManager.languageMap[1001];
            case ShopAdsItem.Diamond:
                return GameLanguageManager.languageMap[1002];
            case ShopAdsItem.RespawningPotion:
                return GameLanguageManager.languageMap[7001];
            case ShopAdsItem.ExpBonusPotion:
                return GameLanguageManager.languageMap[7002];
            case ShopAdsItem.AttackBonusPotion:
                return GameLanguageManager.languageMap[7003];
            case ShopAdsItem.DefenseBonusPotion:
                return GameLanguageManager.languageMap[7004];
            case ShopAdsItem.TalentBonusPotion:
                return GameLanguageManager.languageMap[7005];
            default:
                return string.Empty;
        }
    }

    public static Sprite getEquipmentIconSprite(ObscuredInt in_equipType, ObscuredInt in_gunType, ObscuredInt in_index)
    {
        return getEquipmentIconSprite((EquipmentType) (int) in_equipType, in_gunType, in_index);
    }

    public static Sprite getBuddyIconSprite(ObscuredInt in_index)
    {
        return getSpritePackerAtlasTexture("BuddyIcon/BuddyIcon", "buddy_" + in_index.ToString());
    }

    public static Sprite getCarIconSprite(ObscuredInt in_index)
    {
        return getSpritePackerAtlasTexture("CarIcon/CarIcon", "car_" + in_index.ToString());
    }

    /// <summary>
    /// Indices 0 to 11 pick their own icon; any other index falls back to character_icon_0 instead
    /// of returning null.
    /// </summary>
    public static Sprite getCharacterIconSprite(ObscuredInt in_index)
    {
        if (in_index >= 0 && in_index <= 11)
        {
            return getSpritePackerAtlasTexture("CharacterIcon/CharacterIcon", "character_icon_" + in_index.ToString());
        }
        else
        {
            return getSpritePackerAtlasTexture("CharacterIcon/CharacterIcon", "character_icon_0");
        }
    }

    public static Sprite getDefenderIconSprite(ObscuredInt in_index)
    {
        return getSpritePackerAtlasTexture("DefenderIcon/DefenderIcon", "defender_" + in_index.ToString());
    }

    /// <summary>
    /// Guns choose a name prefix from the gun type, and masks, bags and items use their own prefix.
    /// All of them then append the index. An unknown gun type breaks out of the switch and returns
    /// null.
    /// </summary>
    public static Sprite getEquipmentIconSprite(EquipmentType in_equipType, ObscuredInt in_gunType, ObscuredInt in_index)
    {
        switch (in_equipType)
        {
            case EquipmentType.Gun:
            {
                switch (in_gunType)
                {
                    case 0:
                        return getSpritePackerAtlasTexture("EquipmentIcon/EquipmentIcon",
                            "HandGun_" + in_index.ToString());
                    case 1:
                        return getSpritePackerAtlasTexture("EquipmentIcon/EquipmentIcon",
                            "MachineGun_" + in_index.ToString());
                    case 2:
                        return getSpritePackerAtlasTexture("EquipmentIcon/EquipmentIcon",
                            "Sniper_" + in_index.ToString());
                    case 3:
                        return getSpritePackerAtlasTexture("EquipmentIcon/EquipmentIcon",
                            "Shotgun_" + in_index.ToString());
                }
            }
                break;
            case EquipmentType.Mask:
                return getSpritePackerAtlasTexture("EquipmentIcon/EquipmentIcon", "Mask_" + in_index.ToString());
            case EquipmentType.Bag:
                return getSpritePackerAtlasTexture("EquipmentIcon/EquipmentIcon", "Bag_" + in_index.ToString());
            case EquipmentType.Item:
                return getSpritePackerAtlasTexture("EquipmentIcon/EquipmentIcon", "Item_" + in_index.ToString());
        }

        return null;
    }

    /// <summary>
    /// Instantiates the prefab at the path for the type and index, and returns null when there is
    /// no prefab or the type is not listed. The new object belongs to the caller, and its whole
    /// hierarchy is moved to the named layer first.
    /// </summary>
    public static GameObject getEquipmentModel(EquipmentType in_equipType, ObscuredInt in_gunType, ObscuredInt in_index,
        string in_layerName)
    {
        GameObject obj = null;
        switch (in_equipType)
        {
            case EquipmentType.Gun:
                switch (in_gunType)
                {
                    case 0:
                        // The prefab is loaded once to test that it exists and again to
                        // instantiate it; the same pattern repeats for each type.
                        if (Resources.Load("Prefabs/Equipment/Gun/HandGun/" + in_index.ToString()))
                        {
                            obj =
                                Instantiate(
                                    Resources.Load("Prefabs/Equipment/Gun/HandGun/" + in_index.ToString())) as
                                    GameObject;
                        }

                        break;
                    case 1:
                        if (Resources.Load("Prefabs/Equipment/Gun/MachineGun/" + in_index.ToString()))
                        {
                            obj =
                                Instantiate(
                                    Resources.Load("Prefabs/Equipment/Gun/MachineGun/" + in_index.ToString())) as
                                    GameObject;
                        }

                        break;
                    case 2:
                        if (Resources.Load("Prefabs/Equipment/Gun/Sniper/" + in_index.ToString()))
                        {
                            obj =
                                Instantiate(
                                    Resources.Load("Prefabs/Equipment/Gun/Sniper/" + in_index.ToString())) as
                                    GameObject;
                        }

                        break;
                    case 3:
                        if (Resources.Load("Prefabs/Equipment/Gun/Shotgun/" + in_index.ToString()))
                        {
                            obj =
                                Instantiate(
                                    Resources.Load("Prefabs/Equipment/Gun/Shotgun/" + in_index.ToString())) as
                                    GameObject;
                        }

                        break;
                }

                break;
            case EquipmentType.Mask:
                if (Resources.Load("Prefabs/Equipment/Mask/" + in_index.ToString()))
                {
                    obj =
                        Instantiate(Resources.Load("Prefabs/Equipment/Mask/" + in_index.ToString())) as
                            GameObject;
                }

                break;
            case EquipmentType.Bag:
                if (Resources.Load("Prefabs/Equipment/Bag/" + in_index.ToString()))
                {
                    obj =
                        Instantiate(Resources.Load("Prefabs/Equipment/Bag/" + in_index.ToString())) as
                            GameObject;
                }

                break;
            case EquipmentType.Item:
                if (Resources.Load("Prefabs/Equipment/Item/" + in_index.ToString()))
                {
                    obj =
                        Instantiate(Resources.Load("Prefabs/Equipment/Item/" + in_index.ToString())) as
                            GameObject;
                }

                break;
        }

        if (obj != null)
        {
            Change3DModelLayerMask(obj, in_layerName);
            return obj;
        }

        return null;
    }

    public static GameObject getEquipmentModel(ObscuredInt in_equipType, ObscuredInt in_gunType, ObscuredInt in_index,
        string in_layerName)
    {
        return getEquipmentModel((EquipmentType) (int) in_equipType, in_gunType, in_index, in_layerName);
    }

    /// <summary>
    /// GetComponentsInChildren with true includes the root and inactive children, so the whole
    /// hierarchy, hidden parts included, gets the layer.
    /// </summary>
    public static void Change3DModelLayerMask(GameObject in_gameObject, string in_layerName)
    {
        Transform[] _childs = in_gameObject.transform.GetComponentsInChildren<Transform>(true);
        for (int i = 0; i < _childs.Length; i++)
        {
            _childs[i].gameObject.layer = LayerMask.NameToLayer(in_layerName);
        }

        return;
    }

    /// <summary>
    /// Gun, mask and bag each map to their effect icon (attack, defense, item damage); other types
    /// return null.
    /// </summary>
    public static Sprite getEquipmentEffectTypeIconSprite(EquipmentType in_equipType)
    {
        switch (in_equipType)
        {
            case EquipmentType.Gun:
                return getSpritePackerAtlasTexture("MainMenu/MainMenu", "Attack");
            case EquipmentType.Mask:
                return getSpritePackerAtlasTexture("MainMenu/MainMenu", "Defense");
            case EquipmentType.Bag:
                return getSpritePackerAtlasTexture("MainMenu/MainMenu", "itemDamage");
        }

        return null;
    }

    public static Sprite getEquipmentEffectTypeIconSprite(ObscuredInt in_equipType)
    {
        return getEquipmentEffectTypeIconSprite((EquipmentType) (int) in_equipType);
    }

    /// <summary>
    /// Guns defer to the gun-type icon, and masks and bags have fixed icons. Items and anything
    /// else return null.
    /// </summary>
    public static Sprite getEquipmentTypeIconSprite(EquipmentType in_equipType, ObscuredInt in_gunType)
    {
        switch (in_equipType)
        {
            case EquipmentType.Gun:
                return getGunTypeSprite(in_gunType);
            case EquipmentType.Mask:
                return getSpritePackerAtlasTexture("MainMenu/MainMenu", "Mask");
            case EquipmentType.Bag:
                return getSpritePackerAtlasTexture("MainMenu/MainMenu", "Bag");
            case EquipmentType.Item:
                break;
        }

        return null;
    }

    public static Sprite getEquipmentTypeIconSprite(ObscuredInt in_equipType, ObscuredInt in_gunType)
    {
        return getEquipmentTypeIconSprite((EquipmentType) (int) in_equipType, in_gunType);
    }

    /// <summary>
    /// Guns use the gun-type name, and masks and bags use keys 1011 and 1012. Items and anything
    /// else give an empty string.
    /// </summary>
    public static string getEquipmentTypeText(EquipmentType in_equipType, ObscuredInt in_gunType)
    {
        switch (in_equipType)
        {
            case EquipmentType.Gun:
                return getGunTypeName(in_gunType);
            case EquipmentType.Mask:
                return GameLanguageManager.languageMap[1011];
            case EquipmentType.Bag:
                return GameLanguageManager.languageMap[1012];
            case EquipmentType.Item:
                break;
        }

        return string.Empty;
    }

    public static string getEquipmentTypeText(ObscuredInt in_equipType, ObscuredInt in_gunType)
    {
        return getEquipmentTypeText((EquipmentType) (int) in_equipType, in_gunType);
    }

    /// <summary>
    /// Yellow button sprite when the flag is true, gray otherwise.
    /// </summary>
    public static Sprite getEnoughButtonSprite(ObscuredBool in_bool)
    {
        if (in_bool)
        {
            return getSpritePackerAtlasTexture("MainMenu/MainMenu", "Button_yellow");
        }

        return getSpritePackerAtlasTexture("MainMenu/MainMenu", "Button_gray");
    }
}
