/*
 * Runs a daily prize-wheel panel. Opening it refreshes the weekday jackpot display and the
 * free-spin countdown, and starts a looping chase of border lights. A spin either uses the free
 * spin, which restarts the countdown, or takes the diamond price. It then tweens the wheel's z
 * rotation for five seconds, maps the final angle to one of seven segments and grants that
 * segment's reward. The shared flag _wheelIsDone blocks new spins and closing the panel until the
 * winning segment's punch animation ends. The jackpot is worked out again from the clock's weekday
 * for the display and again at payout.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class SpinDrawHandler : MonoBehaviour {

	/// <summary>
	/// Assigned in Awake, so it points at whichever instance woke last.
	/// </summary>
	public static SpinDrawHandler instance;
	public GameObject group;
	public Image frame;
	public Image[] wheelPartsImages;
	public Text[] wheelPartsValueTexts;
	public Transform wheelRotateNode;
	public Text freeTimeText;
	public GameObject freeText;
	public GameObject diamondText;
	public Image jackpotItemIcon;
	public Image jackpotStars;
	public Text jackpotText;
	public Text todayText;
	public GameObject uiHelp;
	public GameObject uiHelpGroup;
	public GameObject tutorialEnableGroup;
	public GameObject lightingGroup;
	public List<Image> lightingImages = new List<Image>();
	public Sprite lineOnLightImage;
	public Sprite lineOffLightImage;
	public Sprite onLightImage;
	public Sprite offLightImage;
	/// <summary>
	/// True while idle. It turns false when a spin starts and true again only after the result's
	/// punch-scale finishes.
	/// </summary>
	private ObscuredBool _wheelIsDone = true;
	/// <summary>
	/// Set only by RefreshFreeTime: true when the countdown is zero or below.
	/// </summary>
	private ObscuredBool _isFree = false;
	/// <summary>
	/// Recorded at spin start because RefreshFreeTime resets _isFree before the spin ends, and
	/// getReward still needs to know how the spin was paid for.
	/// </summary>
	private ObscuredBool _currentIsFreeSpin = false;
	/// <summary>
	/// Used both for the jackpot shown in Refresh and for the one paid in getReward, so the two
	/// stay in step.
	/// </summary>
	private ObscuredInt _maxStars = 6;
	private ObscuredLong _maxCoins = 100000000;
	/// <summary>
	/// Position of the lit border light in lightingImages.
	/// </summary>
	private ObscuredInt _lightingIndex = 0;
	/// <summary>
	/// Last ceiling of the lighting tween value. Starting at -1 makes the first update always step.
	/// </summary>
	private ObscuredInt _tempLightingIndex = -1;

	/// <summary>
	/// Wraps backwards. With 28 lights, index 0 gives 27.
	/// </summary>
	private ObscuredInt getPreIndex(){
		if (_lightingIndex - 1 >= 0) {
			return _lightingIndex - 1;
		} else {
			return lightingImages.Count - 1;	
		}
	}

	/// <summary>
	/// Wraps forwards. With 28 lights, index 27 gives 0.
	/// </summary>
	private ObscuredInt getNextIndex(){
		if (_lightingIndex + 1 < lightingImages.Count) {
			return _lightingIndex + 1;
		} else {
			return 0;
		}
	}

	public Sprite getLightSprite(bool in_on, int index){
		// Indices 0, 10, 17 and 27 get the plain on/off sprites. All other indices get the line
		// variants.
		if (index == 0 || index == 10 || index == 17 || index == 27) {
			if (in_on) {
				return onLightImage;
			} else {
				return offLightImage;
			}
		} else {
			if (in_on) {
				return lineOnLightImage;
			} else {
				return lineOffLightImage;
			}
		}
	}

	void Awake () {
		instance = this;
	}

	void Refresh(){
		todayText.text = InterfaceManager.getDayOfWeekText (UnbiasedTime.Instance.Now ().DayOfWeek) + " " + GameLanguageManager.languageMap [2016];

		// Equipment jackpots show their icon with the _maxStars star icon and empty text. The coin
		// jackpot shows zero stars and the coin amount instead.
		switch (getJackpotType ()) {
		case JackpotType.HandGun:
			jackpotItemIcon.sprite = InterfaceManager.getEquipmentTypeIconSprite (EquipmentType.Gun, 0);
			jackpotStars.sprite = InterfaceManager.getStarsIcon (_maxStars);
			jackpotText.text = string.Empty;
			break;
		case JackpotType.Mask:
			jackpotItemIcon.sprite = InterfaceManager.getEquipmentTypeIconSprite (EquipmentType.Mask, 0);
			jackpotStars.sprite = InterfaceManager.getStarsIcon (_maxStars);
			jackpotText.text = string.Empty;
			break;
		case JackpotType.LightMachineGun:
			jackpotItemIcon.sprite = InterfaceManager.getEquipmentTypeIconSprite (EquipmentType.Gun, 1);
			jackpotStars.sprite = InterfaceManager.getStarsIcon (_maxStars);
			jackpotText.text = string.Empty;
			break;
		case JackpotType.Bag:
			jackpotItemIcon.sprite = InterfaceManager.getEquipmentTypeIconSprite (EquipmentType.Bag, 0);
			jackpotStars.sprite = InterfaceManager.getStarsIcon (_maxStars);
			jackpotText.text = string.Empty;
			break;
		case JackpotType.Sniper:
			jackpotItemIcon.sprite = InterfaceManager.getEquipmentTypeIconSprite (EquipmentType.Gun, 2);
			jackpotStars.sprite = InterfaceManager.getStarsIcon (_maxStars);
			jackpotText.text = string.Empty;
			break;
		case JackpotType.ShotGun:
			jackpotItemIcon.sprite = InterfaceManager.getEquipmentTypeIconSprite (EquipmentType.Gun, 3);
			jackpotStars.sprite = InterfaceManager.getStarsIcon (_maxStars);
			jackpotText.text = string.Empty;
			break;
		case JackpotType.Coin:
			jackpotItemIcon.sprite = InterfaceManager.getCoinSprite ();
			jackpotStars.sprite = InterfaceManager.getStarsIcon (0);
			jackpotText.text = _maxCoins.ToString ();
			break;
		}

		// Called last so the free/diamond labels match the current countdown whenever the panel
		// opens.
		RefreshFreeTime ();
	}

	public void RefreshFreeTime(){
		// A positive countdown means the spin costs diamonds, and the remaining time is shown
		// after a localized prefix. Otherwise the free label shows and the time text is cleared.
		if (GameData.localFreeSpinWheelTime > 0) {
			freeText.SetActive (false);
			diamondText.SetActive (true);
			_isFree = false;
			freeTimeText.text = "[ " + GameLanguageManager.languageMap [1018] + " ]   " +  TimeManager.instance.SecToStringTime(GameData.localFreeSpinWheelTime);
		} else {
			freeText.SetActive (true);
			diamondText.SetActive (false);
			_isFree = true;
			freeTimeText.text = string.Empty;
		}
	}

	public void PlayWheelButton(){
		// Taps during a running spin fall through to the final return and do nothing.
		if (_wheelIsDone) {
			ObscuredInt price = Formula.getSpinWheelByDiamond ();
			// A free spin skips the diamond check entirely.
			if (_isFree || GameData.HasEnoughDiamond (price)) {
				SoundHandler.SelectButtonSound ();
				if (!_isFree) {
					_currentIsFreeSpin = false;
					// Both the displayed balance and the stored balance are lowered by the same
					// price.
					GameData.displayDiamond -= price;
					GameData.AddDiamond (-price);
					UnityAnalyticsManager.UserUseDiamondDataEvent(UserUseDiamondDataEventType.SpinWheel);
					UnityAnalyticsManager.UserSpinWheelDataEvent(UserSpinWheelDataEventType.SpinWheelByDiamond);
				} else {
					_currentIsFreeSpin = true;
					// Restarts the countdown at 86400 seconds. RefreshFreeTime then sets _isFree
					// to false, so the next tap is charged.
					GameData.localFreeSpinWheelTime = 86400;
					RefreshFreeTime ();
					UnityAnalyticsManager.UserSpinWheelDataEvent(UserSpinWheelDataEventType.SpinWheelByFree);
				}

				// Cleared before the tween starts, so taps during the five-second spin are
				// ignored.
				_wheelIsDone = false;

				// The spin starts from the current angle, so the wheel keeps its orientation
				// between spins.
				ObscuredFloat angle = wheelRotateNode.eulerAngles.z;
				float _tempSound = 0.0f;
				// The target is the start angle minus a random 1440 to 1800 degrees, which gives
				// four to five extra turns plus a random landing point.
				LeanTween.value (
					wheelRotateNode.gameObject,
					angle,
					angle - Random.Range (1440f, 1440f + 360f),
					5f
				).setEase (LeanTweenType.easeInOutQuad)
					.setOnUpdate ((float in_float) => {
						// Ticks once the absolute value has grown 40 degrees past the last tick's
						// absolute value. Starting at 0, the ticks fall near -40, -80 and -120.
						if (Mathf.Abs (in_float) - Mathf.Abs (_tempSound) >= 40f) {
							SoundHandler.SpinWheelingSound ();
							_tempSound = in_float;
						}
						wheelRotateNode.eulerAngles = new Vector3 (0f, 0f, in_float);
					}).setOnComplete (() => {
						// Reads the rotation back through eulerAngles, which Unity reports in the
						// 0 to 360 range. This lets getWheelResult's thresholds apply even though
						// the tweened value went negative.
						ObscuredInt resultIndex = getWheelResult (wheelRotateNode.eulerAngles.z);
						// The cast treats the segment index as both the SpinWheelType value and
						// the wheelPartsImages index, so those two orders must match.
						SpinWheelType resultType = (SpinWheelType)(int)resultIndex;
						getReward (resultType, wheelPartsImages [resultIndex].transform.position);
						if (resultType == SpinWheelType.Jackpot) {
							SoundHandler.BigSuccessSound ();
							SoundHandler.FireworkSound ();
							VisualEffectManager.instance.PSVisualEffect (UIParticleSystemType.BigSuccess, wheelPartsImages [resultIndex].transform.position);
						} else {
							SoundHandler.SmallSuccessSound ();
							VisualEffectManager.instance.PSVisualEffect (UIParticleSystemType.SmallSuccess, wheelPartsImages [resultIndex].transform.position);
						}

						// _wheelIsDone is restored only when this punch finishes, so closing and
						// re-spinning wait for it.
						LeanTween.scale (wheelPartsImages [resultIndex].gameObject, Vector3.one * 0.3f, 0.5f).setEase (LeanTweenType.punch).setOnComplete (() => {
							_wheelIsDone = true;
						});
					});

			} else {
				PopupMessageHandler.instance.PopupNotEnoughDiamond ();
			}
		} else {
			return;
		}
	}

	/// <summary>
	/// Segments 1 to 6 are each 58.32 degrees wide, segment 0 covers only 0 to 10.08, and segment 6
	/// runs to 360. For example, 200 degrees exceeds 185.04 but not 243.36, so it returns 4.
	/// </summary>
	ObscuredInt getWheelResult(ObscuredFloat in_value){
		ObscuredInt result = 0;
		if (in_value <= 10.08f) {
			result = 0;
		} else if (in_value <= 68.4f) {
			result = 1;
		} else if (in_value <= 126.72f) {
			result = 2;
		} else if (in_value <= 185.04f) {
			result = 3;
		} else if (in_value <= 243.36f) {
			result = 4;
		} else if (in_value <= 301.68f) {
			result = 5;
		} else {
			result = 6;
		}
		return result;
	}

	/// <summary>
	/// in_position is used only by the coin jackpot and travel-point effects. Each potion segment
	/// gives exactly one item.
	/// </summary>
	void getReward(SpinWheelType in_type, Vector3 in_position){
		switch (in_type) {
		case SpinWheelType.Jackpot:
			if (_currentIsFreeSpin) {
				UnityAnalyticsManager.UserSpinWheelDataEvent(UserSpinWheelDataEventType.JackpotByFree);
			} else {
				UnityAnalyticsManager.UserSpinWheelDataEvent(UserSpinWheelDataEventType.JackpotByDiamond);
			}
			// The weekday is read again here. A spin that ends after midnight pays the new day's
			// jackpot even if the panel showed the previous one.
			switch (getJackpotType ()) {
			case JackpotType.HandGun:
				UnityAnalyticsManager.UserSpinWheelDataEvent(UserSpinWheelDataEventType.MondayJackpot);
				EquipmentGeneratorManager.RandomCustomEquipment (_maxStars, 0, EquipmentType.Gun);
				break;
			case JackpotType.Mask:
				UnityAnalyticsManager.UserSpinWheelDataEvent(UserSpinWheelDataEventType.TusedayJackpot);
				EquipmentGeneratorManager.RandomCustomEquipment (_maxStars, 0, EquipmentType.Mask);
				break;
			case JackpotType.LightMachineGun:
				UnityAnalyticsManager.UserSpinWheelDataEvent(UserSpinWheelDataEventType.WednesdayJackpot);
				EquipmentGeneratorManager.RandomCustomEquipment (_maxStars, 1, EquipmentType.Gun);
				break;
			case JackpotType.Bag:
				UnityAnalyticsManager.UserSpinWheelDataEvent(UserSpinWheelDataEventType.ThursdayJackpot);
				EquipmentGeneratorManager.RandomCustomEquipment (_maxStars, 0, EquipmentType.Bag);
				break;
			case JackpotType.Sniper:
				UnityAnalyticsManager.UserSpinWheelDataEvent(UserSpinWheelDataEventType.FridayJackpot);
				EquipmentGeneratorManager.RandomCustomEquipment (_maxStars, 2, EquipmentType.Gun);
				break;
			case JackpotType.ShotGun:
				UnityAnalyticsManager.UserSpinWheelDataEvent(UserSpinWheelDataEventType.SaturdayJackpot);
				EquipmentGeneratorManager.RandomCustomEquipment (_maxStars, 3, EquipmentType.Gun);
				break;
			case JackpotType.Coin:
				UnityAnalyticsManager.UserSpinWheelDataEvent(UserSpinWheelDataEventType.SundayJackpot);
				VisualEffectManager.instance.BigCoinReward(true, in_position, _maxCoins);
				break;
			}
			break;
		case SpinWheelType.TravelPoint:
			// Each travel-point win awards a fixed 35.
			VisualEffectManager.instance.BigSpecialPointReward(true, in_position, 35);
			break;
		case SpinWheelType.RespwaningPotion:
			MenuManager.instance.SetupNewItemTips(EquipmentType.Item);
			GameData.AddConsumeItemValue (ConsumeItemType.RespawningPotion, 1);
			break;
		case SpinWheelType.ExpPotion:
			MenuManager.instance.SetupNewItemTips(EquipmentType.Item);
			GameData.AddConsumeItemValue (ConsumeItemType.ExpBonusPotion, 1);
			break;
		case SpinWheelType.AttackPotion:
			MenuManager.instance.SetupNewItemTips(EquipmentType.Item);
			GameData.AddConsumeItemValue (ConsumeItemType.AttackBonusPotion, 1);
			break;
		case SpinWheelType.DefensePotion:
			MenuManager.instance.SetupNewItemTips(EquipmentType.Item);
			GameData.AddConsumeItemValue (ConsumeItemType.DefenseBonusPotion, 1);
			break;
		case SpinWheelType.TalentPotion:
			MenuManager.instance.SetupNewItemTips(EquipmentType.Item);
			GameData.AddConsumeItemValue (ConsumeItemType.TalentBonusPotion, 1);
			break;
		}
	}

	public void OpenMenuButton(){
		// Does nothing if the panel is already open, which avoids stacking a second lighting
		// tween.
		if (!group.activeSelf) {
			SoundHandler.PopupMessageSound ();
			uiHelp.SetActive (false);
			Refresh ();
			group.SetActive (true);
			// Cancels any running punch and resets the scale first, so a reopen never punches from
			// a half-scaled frame.
			LeanTween.cancel (frame.gameObject);
			frame.transform.localScale = Vector3.one;
			LeanTween.scale (frame.gameObject, Vector3.one * 0.3f, 1.0f).setEase (LeanTweenType.punch);
			// Loops a 0-to-50 value every second. Each change in its ceiling moves the lit light
			// one step, so the light moves up to about 50 times a second, limited by frame rate.
			LeanTween.value (lightingGroup, 0.0f, 50.0f, 1.0f).setOnUpdate (
				(float in_float) => {
					if (_tempLightingIndex != Mathf.CeilToInt(in_float)) {
						_tempLightingIndex = Mathf.CeilToInt(in_float);
						_lightingIndex = getNextIndex();
						// After advancing, getPreIndex is the light just left, so it switches off
						// while the new one switches on.
						lightingImages[getPreIndex()].sprite = getLightSprite(false, getPreIndex());
						lightingImages[_lightingIndex].sprite = getLightSprite(true, _lightingIndex);
					}
				}
			).setLoopClamp();
		}
	}

	public void CloseMenuButton(){
		// Closing is refused mid-spin. Cancelling on lightingGroup stops the light loop started in
		// OpenMenuButton.
		if (_wheelIsDone) {
			SoundHandler.CloseButtonSound ();
			group.SetActive (false);
			LeanTween.cancel (lightingGroup);
		}
	}

	public void OpenHelpButton(){
		SoundHandler.PopupMessageSound ();
		uiHelp.SetActive (true);
		// Uses the same cancel, reset and punch order as the main frame, so repeated opens start
		// from full scale.
		LeanTween.cancel (uiHelpGroup);
		uiHelpGroup.transform.localScale = Vector3.one;
		LeanTween.scale (uiHelpGroup, Vector3.one * 0.3f, 1.0f).setEase (LeanTweenType.punch);
	}

	public void CloseHelpButton(){
		SoundHandler.CloseButtonSound ();
		uiHelp.SetActive (false);
	}

	JackpotType getJackpotType(){
		// Maps each weekday to a fixed jackpot, with Sunday paying coins.
		switch (UnbiasedTime.Instance.Now ().DayOfWeek) {
		case System.DayOfWeek.Monday:
			return JackpotType.HandGun;
		case System.DayOfWeek.Tuesday:
			return JackpotType.Mask;
		case System.DayOfWeek.Wednesday:
			return JackpotType.LightMachineGun;
		case System.DayOfWeek.Thursday:
			return JackpotType.Bag;
		case System.DayOfWeek.Friday:
			return JackpotType.Sniper;
		case System.DayOfWeek.Saturday:
			return JackpotType.ShotGun;
		case System.DayOfWeek.Sunday:
			return JackpotType.Coin;
		}
		// Reached only for values outside the seven named days, and falls back to the coin
		// jackpot.
		return JackpotType.Coin;
	}
}
