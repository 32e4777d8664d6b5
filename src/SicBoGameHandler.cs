/*
 * Runs a three-dice Sic Bo betting panel where the player picks a chip value, stakes it on bet
 * boxes, rolls, and is paid or charged per box. SelectInvestBox adds stakes to investments and
 * flies pooled chip objects to the box. StartButton plays the dice animation, scores the roll,
 * credits GameData each round and accumulates the net in _tempRevenue. EndGameButton folds that
 * net into the shown coin and session revenue, while CleanButton and CloseButton reset the board.
 * The _isDone flag blocks betting, clearing, ending and rolling while a roll's tweens are still
 * running.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class SicBoGameHandler : MonoBehaviour
{
    public GameObject group;
    public Transform chipStartPoint;
    public Transform chipGroup;
    public BaseBoxData chip;
    public Text coinText;
    public Text revenueText;
    /// <summary>
    /// Coin total shown by coinText; it is taken from GameData.displayCoin on clean and raised by
    /// _tempRevenue on end.
    /// </summary>
    public ObscuredLong _coin;
    /// <summary>
    /// Net result of the session since the panel was last closed; its sign picks the revenue text
    /// colour.
    /// </summary>
    public ObscuredLong _revenue;
    public GameObject animationGroup;
    public RectTransform animationFrame;
    public Text diceResult;
    /// <summary>
    /// Faces of the current roll, each 1 to 6, rewritten by the dice tweens until they finish.
    /// </summary>
    private ObscuredInt[] diceValues;
    private DiceResult _diceResult;
    /// <summary>
    /// Net won or lost over all rounds since the last end or clean; each round is credited to
    /// GameData at once, and this total only moves the displayed coin later.
    /// </summary>
    private ObscuredLong _tempRevenue;
    public Text maxBetAmountText;
    public Text[] bonusValueText;
    public List<Button> selectCoinButtons = new List<Button>();
    private ObscuredInt _selectedCoinIndex = 0;
    public List<Button> investButtons = new List<Button>();
    public List<Text> investmentTexts = new List<Text>();
    /// <summary>
    /// Values currently shown on each investment text while its count-up tween runs, so a new tween
    /// starts from what is on screen.
    /// </summary>
    private List<ObscuredLong> _tempInvestments = new List<ObscuredLong>();
    /// <summary>
    /// Stake per bet box, indexed like investButtons and investmentTexts; the entry whose index
    /// equals the roll result's integer value is the winning one.
    /// </summary>
    public List<ObscuredLong> investments = new List<ObscuredLong>();
    public List<BaseBoxData> chips = new List<BaseBoxData>();
    /// <summary>
    /// False from the start of a roll until half a second after it is scored.
    /// </summary>
    private ObscuredBool _isDone = true;
    public List<Image> diceImages = new List<Image>();
    public List<Sprite> diceSprites = new List<Sprite>();
    /// <summary>
    /// Cap on the total of all stakes in one round.
    /// </summary>
    private ObscuredLong _maxBetAmount = 10000;
    /// <summary>
    /// Payout multiplier per bet box, indexed like investments; a winning stake of 200 on the third
    /// box adds 600.
    /// </summary>
    private ObscuredInt[] bonusRates = new ObscuredInt[3] { 1, 1, 3 };
    /// <summary>
    /// Sum of all stakes; 0 when the list is empty.
    /// </summary>
    public ObscuredLong totalInvest
    {
        get
        {
            ObscuredLong totalInvest = 0;
            for (int i = 0; i < investments.Count; i++)
            {
                totalInvest += investments[i];
            }
            return totalInvest;
        }
    }
    /// <summary>
    /// Reuses the first inactive chip in the pool, or instantiates one under chipGroup and appends
    /// it; either way the sprite is the icon named after the value, such as chip_500. Chips return
    /// to the pool by being deactivated on clean or end.
    /// </summary>
    public BaseBoxData getChip(ObscuredInt in_value)
    {
        for (int i = 0; i < chips.Count; i++)
        {
            if (!chips[i].gameObject.activeSelf)
            {
                chips[i].baseImage.sprite = InterfaceManager.getOtherIconSprite("chip_" + in_value);
                chips[i].gameObject.SetActive(true);
                return chips[i];
            }
        }
        BaseBoxData baseBoxData = Instantiate(chip);
        baseBoxData.baseImage.sprite = InterfaceManager.getOtherIconSprite("chip_" + in_value);
        baseBoxData.gameObject.SetActive(true);
        baseBoxData.transform.SetParent(chipGroup);
        baseBoxData.transform.localScale = Vector3.one;
        chips.Add(baseBoxData);
        return baseBoxData;
    }
    /// <summary>
    /// Stores the chosen chip slot and gives that button the highlighted sprite and every other
    /// button the plain one.
    /// </summary>
    public void SwitchSelectedCoinButton(int in_index)
    {
        SoundHandler.SelectButtonSound();
        _selectedCoinIndex = in_index;
        for (int i = 0; i < selectCoinButtons.Count; i++)
        {
            if (i == _selectedCoinIndex)
            {
                selectCoinButtons[i].image.sprite = InterfaceManager.getEnoughButtonSprite(true);
            }
            else
            {
                selectCoinButtons[i].image.sprite = InterfaceManager.getEnoughButtonSprite(false);
            }
        }
    }
    public void SelectInvestBox(int in_index)
    {
        if (!_isDone) return;
        // Checks the new total, not just this chip: with 9,500 already staked, a 1,000 chip makes
        // 10,500 and is refused for exceeding the cap.
        ObscuredLong in_coin = totalInvest + getSelectCoinValue(_selectedCoinIndex);
        if (GameData.HasEnoughCoin(in_coin))
        {
            if (in_coin <= _maxBetAmount)
            {
                SoundHandler.DropCoinSound();
                // Copies captured by the tween callback below.
                ObscuredInt index = in_index;
                ObscuredInt selectCoin = _selectedCoinIndex;
                ObscuredInt chipValue = getSelectCoinValue(selectCoin);
                investments[index] += chipValue;
                // Cancelling first lets repeated taps restart the count-up from the currently
                // shown value toward the new total.
                LeanTween.cancel(investmentTexts[index].gameObject);
                LeanTween.value(investmentTexts[index].gameObject, _tempInvestments[index], investments[index], 0.5f).setOnUpdate((float in_float) =>
                {
                    _tempInvestments[index] = Mathf.CeilToInt(in_float);
                    investmentTexts[index].text = "$" + _tempInvestments[index];
                });
                BaseBoxData tempChip = getChip(chipValue);
                tempChip.transform.position = chipStartPoint.position;
                // The chip lands at a random offset of -0.2 to 0.3 units on each axis around the
                // box, so stacked chips do not sit exactly on top of each other.
                LeanTween.move(tempChip.gameObject, investButtons[index].transform.position + Vector3.up * UnityEngine.Random.Range(-0.2f, 0.3f) + Vector3.left * UnityEngine.Random.Range(-0.2f, 0.3f), 0.5f).setEase(LeanTweenType.easeOutExpo);
            }
            else
            {
                PopupMessageHandler.instance.PopupMiniMessage(GameLanguageManager.languageMap[5011] + ": " + _maxBetAmount);
            }
        }
        else
        {
            PopupMessageHandler.instance.PopupNotEnoughCoin();
        }
    }
    /// <summary>
    /// Does nothing while a roll is running; otherwise resets stakes and visuals and brings the
    /// display up to the revenue already credited. investments must end up with one entry per
    /// investment text, since both lists are indexed by box.
    /// </summary>
    public void CleanButton()
    {
        if (!_isDone) return;
        SoundHandler.SelectButtonSound();
        investments = new List<ObscuredLong>();
        _tempInvestments = new List<ObscuredLong>();
        GameData.displayCoin += _tempRevenue;
        _coin = GameData.displayCoin;
        coinText.text = new UnitValue(_coin).value;
        for (int i = 0; i < investmentTexts.Count; i++)
        {
            investments.Add(0);
            _tempInvestments.Add(0);
            LeanTween.cancel(investmentTexts[i].gameObject);
            investmentTexts[i].text = "0";
        }
        for (int i = 0; i < chips.Count; i++)
        {
            LeanTween.cancel(chips[i].gameObject);
            chips[i].gameObject.SetActive(false);
        }
        animationGroup.SetActive(false);
        for (int i = 0; i < diceImages.Count; i++)
        {
            diceImages[i].gameObject.SetActive(false);
        }
        diceResult.text = string.Empty;
        _tempRevenue = 0;
        maxBetAmountText.text = GameLanguageManager.languageMap[5011] + ": " + _maxBetAmount;
        // Each multiplier label reads like X 3.
        for (int i = 0; i < bonusValueText.Length; i++)
        {
            bonusValueText[i].text = "X " + bonusRates[i].ToString();
        }
    }
    /// <summary>
    /// Only acts when the panel is hidden: resets the board, zeroes the revenue text, shows the
    /// panel and plays a punch scale.
    /// </summary>
    public void OpenButton()
    {
        if (!gameObject.activeSelf)
        {
            CleanButton();
            revenueText.text = "0";
            revenueText.color = InterfaceManager.getNumberValueColor(_revenue);
            gameObject.SetActive(true);
            LeanTween.cancel(group);
            LeanTween.scale(group, Vector3.one * 0.2f, 0.5f).setEase(LeanTweenType.punch);
        }
    }
    /// <summary>
    /// Maps chip slot 0, 1, 2 to 100, 500, 1000; any other slot gives 0.
    /// </summary>
    private ObscuredInt getSelectCoinValue(ObscuredInt in_type)
    {
        switch (in_type)
        {
            case 0: return 100;
            case 1: return 500;
            case 2: return 1000;
            default: return 0;
        }
    }
    /// <summary>
    /// 100 is green, 500 blue, 1000 yellow, and any other value falls back to green.
    /// </summary>
    private Color getChipColor(ObscuredInt in_type)
    {
        switch (in_type)
        {
            case 100: return Color.green;
            case 500: return Color.blue;
            case 1000: return Color.yellow;
            default: return Color.green;
        }
    }
    /// <summary>
    /// Needs at least one stake; otherwise a message is shown and nothing rolls.
    /// </summary>
    public void StartButton()
    {
        if (_isDone)
        {
            if (totalInvest > 0)
            {
                SoundHandler.SelectButtonSound();
                diceValues = new ObscuredInt[3];
                _isDone = false;
                animationGroup.SetActive(true);
                LeanTween.cancel(animationFrame.gameObject);
                // Opens the animation frame from 0 to 400 high over 0.5 s; the dice start only
                // once it is open.
                LeanTween.value(animationFrame.gameObject, 0f, 400f, 0.5f).setOnUpdate((float in_float) =>
                {
                    animationFrame.sizeDelta = new Vector2(2000f, in_float);
                }).setOnComplete(() =>
                {
                    for (int i = 0; i < diceImages.Count; i++)
                    {
                        ObscuredInt _index = i;
                        LeanTween.cancel(diceImages[_index].gameObject);
                        diceImages[_index].gameObject.SetActive(true);
                        // Each die flickers through random faces for 2.4 s plus 0.2 s per index
                        // (2.4, 2.6 and 2.8 s for three dice); the face written on the last update
                        // is the one kept.
                        LeanTween.value(diceImages[_index].gameObject, 0f, 12f, 2.4f + 0.2f * _index).setEase(LeanTweenType.easeInExpo).setOnUpdate((float in_float) =>
                        {
                            UnityEngine.Random.seed = DateTime.Now.Millisecond;
                            diceValues[_index] = UnityEngine.Random.Range(1, 7);
                            diceImages[_index].sprite = diceSprites[diceValues[_index] - 1];
                        }).setOnComplete(() =>
                         {
                             SoundHandler.SpinWheelingSound();
                             LeanTween.scale(diceImages[_index].gameObject, Vector3.one * 0.5f, 0.4f).setEase(LeanTweenType.punch);
                         });
                    }
                    // A 3 s tween used as a timer, started together with the dice, so scoring
                    // happens after the longest die (2.8 s) has settled.
                    LeanTween.value(diceResult.gameObject, 0f, 10f, 3f).setOnComplete(() =>
                    {
                        ObscuredInt v = 0;
                        ObscuredLong roundRevenue = 0;
                        for (int i = 0; i < diceValues.Length; i++)
                        {
                            v += diceValues[i];
                        }
                        // A triple is tested first, so 4-4-4 counts as a triple even though its
                        // sum of 12 would be Big; otherwise a sum over 10 is Big and 10 or less is
                        // Small.
                        if (diceValues[0] == diceValues[1] && diceValues[0] == diceValues[2])
                        {
                            diceResult.text = diceValues[0].ToString() + "  x3 - " + GameLanguageManager.languageMap[2022];
                            _diceResult = DiceResult.AnyTriple;
                        }
                        else if (v > 10)
                        {
                            diceResult.text = v.ToString() + " - " + GameLanguageManager.languageMap[2021];
                            _diceResult = DiceResult.Big;
                        }
                        else
                        {
                            diceResult.text = v.ToString() + " - " + GameLanguageManager.languageMap[2020];
                            _diceResult = DiceResult.Small;
                        }
                        // The box whose index equals the result's integer value pays stake times
                        // its rate, and every other box loses its stake. With stakes 100, 500, 0
                        // and a result of 1, the round gives 500 × 1 − 100 − 0 = 400.
                        for (int i = 0; i < investments.Count; i++)
                        {
                            if ((int)_diceResult == i)
                            {
                                roundRevenue += investments[i] * bonusRates[i];
                            }
                            else
                            {
                                roundRevenue -= investments[i];
                            }
                        }
                        _tempRevenue += roundRevenue;
                        // Coins are credited here each round; the displayed coin catches up only
                        // at end or clean.
                        GameData.AddCoin(roundRevenue);
                        // Keeps the board locked for another 0.5 s after scoring.
                        LeanTween.value(diceResult.gameObject, 0f, 1f, 0.5f).setOnComplete(() =>
                        {
                            _isDone = true;
                        });
                    });
                });
            }
            else
            {
                PopupMessageHandler.instance.PopupMiniMessage(GameLanguageManager.languageMap[5010]);
            }
        }
    }
    /// <summary>
    /// Settles the unsettled net: the shown coin counts from the old to the new value, session
    /// revenue and its colour update, a floating text and a sound mark the sign, the net is
    /// recorded in counting data, and the board resets for a new round.
    /// </summary>
    public void EndGameButton()
    {
        if (_isDone)
        {
            GameData.displayCoin += _tempRevenue;
            LeanTween.cancel(coinText.gameObject);
            ObscuredLong oldCoin = _coin;
            _coin += _tempRevenue;
            LeanTween.value(coinText.gameObject, oldCoin, _coin, 0.5f).setOnUpdate((float in_float) =>
            {
                coinText.text = new UnitValue(in_float).value;
            });
            _revenue += _tempRevenue;
            revenueText.text = _revenue.ToString();
            revenueText.color = InterfaceManager.getNumberValueColor(_revenue);
            VisualEffectManager.instance.TextEffect(coinText.transform.position, _tempRevenue.ToString(), InterfaceManager.getNumberValueColor(_tempRevenue), TowerViewHandler.instance.sicBoGameHandler.transform, 30f);
            GameData.AddCountingData(CountingDataType.SicBoGameRevenue, _tempRevenue);
            if (_tempRevenue > 0)
            {
                SoundHandler.Play("TalentCoin");
            }
            else if (_tempRevenue < 0)
            {
                SoundHandler.Play("Dying");
            }
            // Same per-box reset as CleanButton, rebuilt to one zero entry per investment text.
            investments = new List<ObscuredLong>();
            _tempInvestments = new List<ObscuredLong>();
            coinText.text = new UnitValue(GameData.displayCoin).value;
            for (int i = 0; i < investmentTexts.Count; i++)
            {
                investments.Add(0);
                _tempInvestments.Add(0);
                LeanTween.cancel(investmentTexts[i].gameObject);
                investmentTexts[i].text = "0";
            }
            for (int i = 0; i < chips.Count; i++)
            {
                LeanTween.cancel(chips[i].gameObject);
                chips[i].gameObject.SetActive(false);
            }
            animationGroup.SetActive(false);
            for (int i = 0; i < diceImages.Count; i++)
            {
                diceImages[i].gameObject.SetActive(false);
            }
            diceResult.text = string.Empty;
            _tempRevenue = 0;
            // Both achievements are unlocked on every end, whatever the outcome.
            AchievementManager.instance.UnlockNativeAchievement(NativeAchievementType.SicBoMaster);
            AchievementManager.instance.UnlockNativeAchievement(NativeAchievementType.SuperGambler);
        }
    }
    /// <summary>
    /// Also zeroes the session revenue; CleanButton still returns early if a roll is in progress,
    /// leaving stakes and chips in place.
    /// </summary>
    public void CloseButton()
    {
        SoundHandler.CloseButtonSound();
        gameObject.SetActive(false);
        _revenue = 0;
        revenueText.text = "0";
        revenueText.color = InterfaceManager.getNumberValueColor(_revenue);
        CleanButton();
    }
}
