/*
 * Drives the defeat overlay. Each Start method stops the music, plays the lose sound and resets
 * the overlay to a closed frame. It then chains LeanTween animations through nested completion
 * callbacks, so each step begins only when the previous one ends. StartAnimation runs a countdown,
 * then asks BattleManager for an automatic respawn and hides everything. StartBossAnimation and
 * StartCapturePvpAnimation stop after the title and reveal the respawn choice with its diamond
 * cost. Which respawn button is shown depends on RespawningPotion stock and, in
 * RefreshRespwaningButton and StartBossAnimation, also on ad availability and a random draw.
 */
using UnityEngine;
using UnityEngine.UI;
using DataObject;
using CodeStage.AntiCheat.ObscuredTypes;

public class DeadAnimationHandler : MonoBehaviour {
    /// <summary>
    /// Set by Awake, so it stays null until this component has woken. If there are several
    /// handlers, it holds whichever woke last.
    /// </summary>
    public static DeadAnimationHandler instance; 
    /// <summary>
    /// Its alpha is reset to 1 at every start because StartAnimation ends by fading it to 0.
    /// </summary>
    public CanvasGroup canvasGroup;
    /// <summary>
    /// Both objects are shown at the start of each sequence and hidden at the end of StartAnimation
    /// or by DisableAnimation.
    /// </summary>
    public GameObject group,
                        deadGroup;
    /// <summary>
    /// Shown while a sequence plays. The boss and PvP paths hide it when the respawn group appears,
    /// and StartAnimation hides it only in its final callback.
    /// </summary>
    public Image block;
    /// <summary>
    /// Only its height is animated: 0 to 150 to open, and 150 back to 0 to close. The width is kept
    /// as set.
    /// </summary>
    public Image frame;
    public Text titleText, supTitleText;
    public GameObject respwaningGroup;
    public Text diamondCostText;
    /// <summary>
    /// Filled from BattleManager.getRespwaningDiamondCost when the boss or PvP respawn group is
    /// revealed. Until then it keeps its previous value.
    /// </summary>
    public ObscuredInt diamondCost;
    /// <summary>
    /// After any button-selection step, exactly one of these is active, except on the PvP path,
    /// which chooses only between free and diamond.
    /// </summary>
    public Button diamondButton, freeButton, videoButton;
    public Text heartText;

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Timeline: 0.5 s to open the frame, 0.3 s delay plus 0.15 s for the title, the same for the
    /// subtitle, 3 s of countdown, then 1.3 s to close. That is about 5.7 s before the respawn
    /// call.
    /// </summary>
    public void StartAnimation () {
        SoundHandler.StopBackgroundMusic();
        SoundHandler.LoseSound();
        group.SetActive(true);
        block.gameObject.SetActive(true);

        // The respawn choice is not offered on this path, so a group left open by an earlier boss
        // or PvP sequence is hidden.
        respwaningGroup.SetActive(false);
        // The previous StartAnimation run faded the canvas to 0, so without this reset the overlay
        // would stay invisible.
        canvasGroup.alpha = 1f;
        // Zero height lets the first tween open the frame from closed.
        frame.rectTransform.sizeDelta = new Vector2(frame.rectTransform.sizeDelta.x, 0f);
        frame.gameObject.SetActive(true);
        // Both texts stay hidden until their own tweens begin, so they do not appear at the wrong
        // size during the delays.
        titleText.gameObject.SetActive(false);
        supTitleText.gameObject.SetActive(false);
        deadGroup.SetActive(true);

        LeanTween.value(frame.gameObject, 0f, 150f, 0.5f).setOnUpdate(
            (float in_float)=>
            {
                frame.rectTransform.sizeDelta = new Vector2(frame.rectTransform.sizeDelta.x, in_float);
            }
        ).setOnComplete(
            ()=>
            {
                titleText.text = GameLanguageManager.languageMap[2007];
                titleText.fontSize = 200;
                // After a 0.3 s delay the size shrinks from 200 to 25 over 0.15 s. The text is
                // activated on the first update, so it appears only when the shrink starts.
                LeanTween.value(titleText.gameObject, 200f, 25f, 0.15f).setDelay(0.3f).setOnUpdate(
                    (float in_float)=>
                    {
                        titleText.gameObject.SetActive(true);
                        titleText.fontSize = Mathf.FloorToInt(in_float);
                    }
                ).setOnComplete(
                    ()=>
                    {
                        // Cleared so that no digit from a previous countdown shows while the
                        // subtitle shrinks from 200 to 22.
                        supTitleText.text = string.Empty;
                        supTitleText.fontSize = 200;
                        LeanTween.value(supTitleText.gameObject, 200f, 22f, 0.15f).setDelay(0.3f).setOnUpdate(
                            (float in_float)=>
                            {
                                supTitleText.gameObject.SetActive(true);
                                supTitleText.fontSize = Mathf.FloorToInt(in_float);
                            }
                        ).setOnComplete(
                            ()=>
                            {
                                // Counts from 3 down to 1 over 3 s. CeilToInt shows "3" while the
                                // value is above 2 (2.4 shows "3"), "2" while it is above 1, and
                                // "1" only at the end.
                                LeanTween.value(supTitleText.gameObject, 3f, 1f, 3f).setOnUpdate(
                                    (float in_float)=>
                                    {
                                        supTitleText.text = Mathf.CeilToInt(in_float).ToString();
                                    }
                                ).setOnComplete(
                                    ()=>
                                    {
                                        // The fade ends at 1.1 s (0.8 s delay plus 0.3 s), before
                                        // the frame finishes closing at 1.3 s (1 s delay plus 0.3
                                        // s). The respawn below therefore runs after the overlay
                                        // is invisible.
                                        LeanTween.alphaCanvas(canvasGroup, 0f, 0.3f).setDelay(0.8f);
                                        LeanTween.value(frame.gameObject, 150f, 0f, 0.3f).setDelay(1f).setOnUpdate(
                                            (float in_float)=>
                                            {
                                                frame.rectTransform.sizeDelta = new Vector2(frame.rectTransform.sizeDelta.x, in_float);
                                            }
                                        ).setOnComplete(
                                            ()=>
                                            {
                                                // The automatic respawn is requested first. The
                                                // overlay is then torn down and city music resumes.
                                                BattleManager.instance.RandomAutoRespwaning();
                                                deadGroup.SetActive(false);
                                                group.SetActive(false);
                                                block.gameObject.SetActive(false);
                                                SoundHandler.CityBackgroundMusic();
                                            }
                                        );
                                    }
                                );
                            }
                        );
                    }
                );
            }
        );
    }

    public void RefreshRespwaningButton()
    {
        // Potion stock decides the button: any positive count offers the free button, and zero or
        // a negative count falls through to the ad or diamond choice.
        ObscuredInt myRespwaningItemValue = GameData.getConsumeItemValue(ConsumeItemType.RespawningPotion);
        // For example, 3 potions show "x 3".
        heartText.text = "x " + myRespwaningItemValue;
        if((int)myRespwaningItemValue > 0)
        {
            diamondButton.gameObject.SetActive(false);
            freeButton.gameObject.SetActive(true);
            videoButton.gameObject.SetActive(false);
        }
        else
        {
            // Reseeds Unity's global generator with the current millisecond (0–999) from
            // UnbiasedTime before the draw.
            UnityEngine.Random.seed = UnbiasedTime.Instance.Now().Millisecond;
            ObscuredFloat result = UnityEngine.Random.Range(0f, 100f);
            // The video button appears only when ads are available and the draw from 0 to 100 is
            // below 20. Otherwise the diamond button is shown.
            if(CombineAdsManager.instance.IsAdsAvailable() && result < 20f )
            {
                diamondButton.gameObject.SetActive(false);
                freeButton.gameObject.SetActive(false);
                videoButton.gameObject.SetActive(true);
            }
            else
            {
                diamondButton.gameObject.SetActive(true);
                freeButton.gameObject.SetActive(false);
                videoButton.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Unlike StartAnimation, this path has no countdown and no automatic respawn. After the title
    /// it reveals the respawn group and leaves the overlay up for the player's choice.
    /// </summary>
    public void StartBossAnimation () {
        SoundHandler.StopBackgroundMusic();
        SoundHandler.LoseSound();
        group.SetActive(true);
        block.gameObject.SetActive(true);

        respwaningGroup.SetActive(false);
        // Uses the same potion, ad and diamond selection as RefreshRespwaningButton, and runs it
        // before the group is revealed.
        ObscuredInt myRespwaningItemValue = GameData.getConsumeItemValue(ConsumeItemType.RespawningPotion);
        heartText.text = "x " + myRespwaningItemValue;
        if((int)myRespwaningItemValue > 0)
        {
            diamondButton.gameObject.SetActive(false);
            freeButton.gameObject.SetActive(true);
            videoButton.gameObject.SetActive(false);
        }
        else
        {
            UnityEngine.Random.seed = UnbiasedTime.Instance.Now().Millisecond;
            ObscuredFloat result = UnityEngine.Random.Range(0f, 100f);
            if(CombineAdsManager.instance.IsAdsAvailable() && result < 20f )
            {
                diamondButton.gameObject.SetActive(false);
                freeButton.gameObject.SetActive(false);
                videoButton.gameObject.SetActive(true);
            }
            else
            {
                diamondButton.gameObject.SetActive(true);
                freeButton.gameObject.SetActive(false);
                videoButton.gameObject.SetActive(false);
            }
        }
        canvasGroup.alpha = 1f;
        frame.rectTransform.sizeDelta = new Vector2(frame.rectTransform.sizeDelta.x, 0f);
        frame.gameObject.SetActive(true);
        titleText.gameObject.SetActive(false);
        supTitleText.gameObject.SetActive(false);
        deadGroup.SetActive(true);

        LeanTween.value(frame.gameObject, 0f, 150f, 0.5f).setOnUpdate(
            (float in_float)=>
            {
                frame.rectTransform.sizeDelta = new Vector2(frame.rectTransform.sizeDelta.x, in_float);
            }
        ).setOnComplete(
            ()=>
            {
                titleText.text = GameLanguageManager.languageMap[2007];
                titleText.fontSize = 200;
                LeanTween.value(titleText.gameObject, 200f, 25f, 0.15f).setDelay(0.3f).setOnUpdate(
                    (float in_float)=>
                    {
                        titleText.gameObject.SetActive(true);
                        titleText.fontSize = Mathf.FloorToInt(in_float);
                    }
                ).setOnComplete(
                    ()=>
                    {
                        // The cost is fetched at the moment the group appears, so it reflects
                        // BattleManager's value at that point.
                        diamondCost = BattleManager.instance.getRespwaningDiamondCost();
                        diamondCostText.text = diamondCost.ToString();
                        // Starting from zero scale lets the elastic tween pop the group in over 1
                        // s. block is hidden at the same moment.
                        respwaningGroup.transform.localScale = Vector3.zero;
                        respwaningGroup.SetActive(true);
                        block.gameObject.SetActive(false);
                        LeanTween.scale(respwaningGroup.gameObject, Vector3.one, 1f)
                        .setEase(LeanTweenType.easeOutElastic);
                    }
                );
            }
        );
    }

    /// <summary>
    /// Never offers the ad option; the video button is always hidden.
    /// </summary>
    public void StartCapturePvpAnimation () {
        SoundHandler.StopBackgroundMusic();
        SoundHandler.LoseSound();
        group.SetActive(true);
        block.gameObject.SetActive(true);

        respwaningGroup.SetActive(false);
        ObscuredInt myRespwaningItemValue = GameData.getConsumeItemValue(ConsumeItemType.RespawningPotion);
        heartText.text = "x " + myRespwaningItemValue;
        // Only the potion stock matters here: a positive count shows the free button, otherwise
        // the diamond button is shown.
        if((int)myRespwaningItemValue > 0)
        {
            diamondButton.gameObject.SetActive(false);
            freeButton.gameObject.SetActive(true);
        }
        else
        {
            diamondButton.gameObject.SetActive(true);
            freeButton.gameObject.SetActive(false);
        }
        videoButton.gameObject.SetActive(false);
        canvasGroup.alpha = 1f;
        frame.rectTransform.sizeDelta = new Vector2(frame.rectTransform.sizeDelta.x, 0f);
        frame.gameObject.SetActive(true);
        titleText.gameObject.SetActive(false);
        supTitleText.gameObject.SetActive(false);
        deadGroup.SetActive(true);

        LeanTween.value(frame.gameObject, 0f, 150f, 0.5f).setOnUpdate(
            (float in_float)=>
            {
                frame.rectTransform.sizeDelta = new Vector2(frame.rectTransform.sizeDelta.x, in_float);
            }
        ).setOnComplete(
            ()=>
            {
                titleText.text = GameLanguageManager.languageMap[2007];
                titleText.fontSize = 200;
                LeanTween.value(titleText.gameObject, 200f, 25f, 0.15f).setDelay(0.3f).setOnUpdate(
                    (float in_float)=>
                    {
                        titleText.gameObject.SetActive(true);
                        titleText.fontSize = Mathf.FloorToInt(in_float);
                    }
                ).setOnComplete(
                    ()=>
                    {
                        // As in the boss path, the cost is read and shown only when the respawn
                        // group is revealed.
                        diamondCost = BattleManager.instance.getRespwaningDiamondCost();
                        diamondCostText.text = diamondCost.ToString();
                        respwaningGroup.transform.localScale = Vector3.zero;
                        respwaningGroup.SetActive(true);
                        block.gameObject.SetActive(false);
                        LeanTween.scale(respwaningGroup.gameObject, Vector3.one, 1f)
                        .setEase(LeanTweenType.easeOutElastic);
                    }
                );
            }
        );
    }
    /// <summary>
    /// Hides the four overlay objects at once. It does not reset canvas alpha or frame height; each
    /// Start method sets those itself.
    /// </summary>
    public void DisableAnimation()
    {
        group.SetActive(false);
        block.gameObject.SetActive(false);
        deadGroup.SetActive(false);
        respwaningGroup.SetActive(false);
    }
}
