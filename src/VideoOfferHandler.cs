/*
 * Runs a popup that offers a reward for watching a video ad. StartButton resets the UI, rolls a
 * reward type and amount, and then plays a chain of LeanTween animations: the frame widens, the
 * icon punches in, the glow starts spinning, the value counts up, and finally the buttons appear.
 * VideoButton shows an ad and passes GetReward as the callback, which closes the popup and credits
 * the reward to GameData. The rewardType and rewardValue set by StartButton are what GetReward
 * later pays out.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class VideoOfferHandler : MonoBehaviour {

	public enum RewardType {
		Coin = 0,
		Diamond = 1,
		SpecialPoint = 2
	}

	/// <summary>
	/// Awake sets this, so the last instance to wake up is the one other code reaches.
	/// </summary>
	public static VideoOfferHandler instance;

	//UI
	public GameObject group;
	public Image frame;
	public Image itemIcon;
	public Text itemValueText;

	//REWARD
	public RewardType rewardType;
	/// <summary>
	/// This array is indexed by (int)rewardType, so it needs at least three sprites in the order
	/// Coin, Diamond, SpecialPoint.
	/// </summary>
	public Sprite[] rewardImages;
	public ObscuredInt rewardValue = 0;

	//BUTTON
	public Button rewardButton;
	public Button closeButton;

	//TEMP
	public GameObject tutorialEnableGroup;
	public GameObject imageEffect;
	ObscuredInt _cdPopupTime = 0;
	ObscuredBool _isDone = true;

	void Awake() {
		instance = this;

		_cdPopupTime = 300;
	}

	public void StartButton() {
		// Pending tweens are cancelled first so that a restart during a running sequence cannot
		// let old callbacks overwrite the freshly reset UI.
		imageEffect.SetActive (false);
		LeanTween.cancel (imageEffect);
		//RESET UI
		LeanTween.cancel (frame.gameObject);
		LeanTween.cancel (itemIcon.gameObject);
		LeanTween.cancel (itemValueText.gameObject);
		LeanTween.cancel (rewardButton.gameObject);
		group.SetActive (true);
		// The frame starts at zero width, and the tween below widens it to 2000.
		frame.rectTransform.sizeDelta = new Vector2 (0f, 400f);
		itemIcon.gameObject.SetActive (false);
		itemValueText.text = string.Empty;
		rewardButton.gameObject.SetActive (false);
		closeButton.gameObject.SetActive (false);
		//ROLL NEW REWARD
		ObscuredInt rollResult = (int)Random.Range (0, 12);
		switch (rollResult) {
		case 0:
		case 1:
		case 2:
			rewardType = RewardType.Diamond;
			break;
		case 3:
		case 4:
			if (GameData.localTutorialIndex >= 14)
				rewardType = RewardType.SpecialPoint;
			else
				rewardType = RewardType.Coin;
			break;
		default:
			rewardType = RewardType.Coin;
			break;
		}
		// This call must come after rewardType is chosen, because getRewardValue switches on it.
		rewardValue = getRewardValue ();
		itemIcon.sprite = rewardImages [(int)rewardType];
		LeanTween.value (frame.gameObject, 0, 2000, 0.3f).setOnUpdate ((float in_float) => {
			frame.rectTransform.sizeDelta = new Vector2(in_float, 400f);
		}).setOnComplete (()=>{
			itemIcon.gameObject.SetActive(true);
			LeanTween.scale(itemIcon.gameObject, Vector3.one, 0.3f).setEase(LeanTweenType.punch).setOnComplete(()=>{
				imageEffect.SetActive(true);
				imageEffect.transform.localEulerAngles = Vector3.zero;
				LeanTween.value(imageEffect, 0f, 360.0f, 10f).setOnUpdate((float in_float) => {
					imageEffect.transform.localEulerAngles = new Vector3(0f, 0f, in_float);
				}).setLoopClamp();
				// The text counts from 0 up to rewardValue over 0.2 seconds. CeilToInt makes the
				// last frame show the exact amount; for example, 3 diamonds end on "x 3".
				LeanTween.value(itemValueText.gameObject, 0, rewardValue, 0.2f).setOnUpdate((float in_float) => {
					switch(rewardType) {
					case RewardType.Coin:
						itemValueText.text = "$ " + Mathf.CeilToInt(in_float);
						break;
					case RewardType.Diamond:
						itemValueText.text = "x " + Mathf.CeilToInt(in_float);
						break;
					case RewardType.SpecialPoint:
						itemValueText.text = "x " + Mathf.CeilToInt(in_float);
						break;
					default:
						itemValueText.text = "x " + Mathf.CeilToInt(in_float);
						break;
					}
				}).setOnComplete(()=>{
					// The reward and close buttons stay hidden until the whole animation chain has
					// finished.
					rewardButton.gameObject.SetActive(true);
					closeButton.gameObject.SetActive(true);
					LeanTween.scale(rewardButton.gameObject, Vector3.one, 0.2f).setEase(LeanTweenType.punch);
				});
			});
		});
	}

	public void VideoButton() {
		// If no ad is ready, no reward is given and a message popup opens instead.
		if (CombineAdsManager.instance.IsAdsAvailable()) {
			SoundHandler.SmallSuccessSound();
			// The reward is granted only when the ads manager invokes GetReward.
			CombineAdsManager.instance.ShowAdsAndGetReward(GetReward);
		} else {
			(PopupMessageHandler.instance as PopupMessageHandler).PopupNotEnoughAds();
		}
	}

	public void CloseButton() {
		SoundHandler.CloseButtonSound();
		_isDone = true;
	    group.SetActive (false);
		imageEffect.SetActive (false);
		LeanTween.cancel (imageEffect);
	}

	void GetReward() {
		// The popup closes first, and then the reward is paid using the type and value rolled by
		// the most recent StartButton.
		CloseButton ();
		switch (rewardType) {
		case RewardType.Coin:
			GameData.AddCoin ((int)rewardValue);
			VisualEffectManager.instance.BigCoinShopReward (false, rewardButton.transform.position, (int)rewardValue);
			UnityAnalyticsManager.UserVideoOfferDataEvent (UserVideoOfferDataEventType.Coin);
			break;
		case RewardType.Diamond:
			GameData.AddDiamond (rewardValue);
			VisualEffectManager.instance.BigDiamondReward (false, rewardButton.transform.position, rewardValue);
			UnityAnalyticsManager.UserVideoOfferDataEvent (UserVideoOfferDataEventType.Diamond);
			break;
		case RewardType.SpecialPoint:
			GameData.AddSpecialPoint (rewardValue);
			VisualEffectManager.instance.BigSpecialPointReward (false, rewardButton.transform.position, rewardValue);
			UnityAnalyticsManager.UserVideoOfferDataEvent (UserVideoOfferDataEventType.Chip);
			break;
		default:
			break;
		}
	}

	ObscuredInt getRewardValue() {
		switch (rewardType) {
		case RewardType.Coin:
			return (int)Formula.getVideoOfferCoin ();
		case RewardType.Diamond:
			// Max is exclusive for ints, so diamonds are 2 or 3.
			return (int)Random.Range (2, 4);
		case RewardType.SpecialPoint:
			return (int)Random.Range(GameData.level, GameData.level + 5);
		default:
			return 1;
		}
	}
}
