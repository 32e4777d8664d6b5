/*
 * Plays the full-screen day-transition overlay. The group fades in, the world is reset while it is
 * covered, the day number animates, and then the overlay fades out. Each public entry point chains
 * LeanTween callbacks, so each step runs only after the previous tween ends. StartAnimation moves
 * to the next day in the same city. StartBossAnimation does the same after a boss, or switches
 * city at once on a switch floor. BackToFirstCityButton resets to floor 1 and switches city once
 * the fade-out ends. Other code reaches this object through the static instance set in Awake.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class NextDayAnimationHandler : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so it points at the last handler to wake.
	/// </summary>
	public static NextDayAnimationHandler instance;

	public GameObject group;

	public CanvasGroup canvasGroup;

	public Text dayText;

	public Image characterIcon;

	public AnimatorHandler animatorHandler;

	public List<Image> locationNodes = new List<Image>();

	private void Awake()
	{
		NextDayAnimationHandler.instance = this;
	}

	private void InitMiniMapFixedValue(ObscuredInt in_value)
	{
		// Offsets the current floor's position within its city by in_value and places the
		// character icon on that node.
		ObscuredInt index = Formula.getCurrentCityLevelFloor(GameData.currentFloor) + in_value;
		this.characterIcon.transform.localPosition = this.locationNodes[index].transform.localPosition;
	}

	private void InitMiniMap(ObscuredInt in_value)
	{
		// The city-floor value is used directly as the node index, so locationNodes needs a node
		// for every value the formula can return.
		ObscuredInt currentCityLevelFloor = Formula.getCurrentCityLevelFloor(in_value);
		this.characterIcon.transform.localPosition = this.locationNodes[currentCityLevelFloor].transform.localPosition;
	}

	private void setMiniMap()
	{
		// Starts from the previous floor's node and takes the icon to the next node in three
		// steps: grow, move, shrink. It then punches the node it arrived at.
		ObscuredInt in_currentIndex = Formula.getCurrentCityLevelFloor(GameData.currentFloor - 1);
		LeanTween.cancel(this.characterIcon.gameObject);
		LeanTween.scale(this.characterIcon.gameObject, Vector3.one * 1.2f, 0.3f).setEase(LeanTweenType.easeInQuad).setOnComplete(delegate
		{
			LeanTween.move(this.characterIcon.gameObject, this.locationNodes[in_currentIndex + 1].transform.position, 0.9f).setEase(LeanTweenType.easeInQuad).setOnComplete(delegate
			{
				LeanTween.scale(this.characterIcon.gameObject, Vector3.one, 0.3f).setEase(LeanTweenType.easeInQuad).setOnComplete(delegate
				{
					LeanTween.cancel(this.locationNodes[in_currentIndex + 1].gameObject);
					LeanTween.scale(this.locationNodes[in_currentIndex + 1].gameObject, Vector3.one * 0.5f, 1f).setEase(LeanTweenType.punch);
				});
			});
		});
	}

	public void BackToFirstCityButton()
	{
		this.animatorHandler.Play("NextDayAnimation_Idle");
		InterfaceManager.instance.ResetTalentCdTime(false);
		// Places the icon using floor value 0 before the overlay appears.
		this.InitMiniMap(0);
		BattleManager.instance.ResetTheFloor();
		this.canvasGroup.alpha = 0f;
		this.group.SetActive(true);
		this.dayText.text = string.Empty;
		// The world changes run inside the fade-in callback, so they happen while the overlay
		// fully covers the screen.
		LeanTween.alphaCanvas(this.canvasGroup, 1f, 0.5f).setOnComplete(delegate
		{
			GameData.SetCurrentFloor(1);
			GameData.targetShopCount = Formula.getNextFloorTargetCount();
			InterfaceManager.instance.RefreshTargetShopInterface();
			BattleManager.instance.car.navMeshAgent.Stop();
			this.dayText.text = GameData.currentFloor.ToString();
			this.animatorHandler.Play("NextDayAnimation");
			// Tweens a dummy value for the clip's length as a timer, so the fade-out waits until
			// the day animation has finished.
			LeanTween.value(this.dayText.gameObject, 0f, 1f, this.animatorHandler.Length("NextDayAnimation")).setOnComplete(delegate
			{
				LoadingViewHandler.instance.EnableLoading();
				LeanTween.alphaCanvas(this.canvasGroup, 0f, 0.5f).setDelay(0.5f).setOnComplete(delegate
				{
					this.group.SetActive(false);
					GameController.instance.SwitchCity();
					this.animatorHandler.Stop();
				});
			});
		});
	}

	public void StartAnimation()
	{
		this.animatorHandler.Play("NextDayAnimation_Idle");
		InterfaceManager.instance.ResetTalentCdTime(false);
		this.UnlockNativeAchievement();
		this.canvasGroup.alpha = 0f;
		this.group.SetActive(true);
		this.dayText.text = string.Empty;
		LeanTween.alphaCanvas(this.canvasGroup, 1f, 0.5f).setOnComplete(delegate
		{
			GameData.policeAttentionValue = 0;
			InterfaceManager.instance.RefreshPoliceStars();
			WeatherManager.instance.RandomWeather();
			MapBuildingManager.instance.RefreshMapShop();
			InterfaceManager.instance.FinishedBoss(true);
			BattleManager.instance.car.navMeshAgent.Stop();
			BattleManager.instance.TeleportToSpawningPosition();
			SmoothCamera.instance.isFollow = true;
			this.dayText.text = GameData.currentFloor.ToString();
			this.animatorHandler.Play("NextDayAnimation");
			LeanTween.value(this.dayText.gameObject, 0f, 1f, this.animatorHandler.Length("NextDayAnimation")).setOnComplete(delegate
			{
				SoundHandler.PunchMessageSound();
				LeanTween.alphaCanvas(this.canvasGroup, 0f, 0.5f).setDelay(0f).setOnComplete(delegate
				{
					// Turns the teleport effect object off and then on so it plays again when the
					// car arrives.
					BattleManager.instance.car.teleportPs.gameObject.SetActive(false);
					BattleManager.instance.car.teleportPs.gameObject.SetActive(true);
					BattleManager.instance.car.model.gameObject.SetActive(true);
					BattleManager.instance.car.status = AIStatus.Idle;
					BattleManager.instance.status = BattleManager.Status.NonBattle;
					BattleManager.instance.players[0].RegenAllHp();
					BattleManager.instance.players[0].RefreshWeapon();
					// The talent cooldown reset runs both at the start and at the end of the
					// transition.
					InterfaceManager.instance.ResetTalentCdTime(false);
					this.group.SetActive(false);
					CityNameAnimationHandler.instance.DisplayCityName();
					this.animatorHandler.Stop();
				});
			});
		});
	}

	public void StartBossAnimation()
	{
		this.animatorHandler.Play("NextDayAnimation_Idle");
		SoundHandler.CityBackgroundMusic();
		InterfaceManager.instance.ResetTalentCdTime(false);
		this.UnlockNativeAchievement();
		// On a city-switch floor the overlay is skipped and SwitchCity runs at once.
		if (Formula.getIsSwitchCityFloor())
		{
			BattleManager.instance.car.navMeshAgent.Stop();
			GameController.instance.SwitchCity();
		}
		else
		{
			this.canvasGroup.alpha = 0f;
			this.group.SetActive(true);
			this.dayText.text = string.Empty;
			LeanTween.alphaCanvas(this.canvasGroup, 1f, 0.5f).setOnComplete(delegate
			{
				// Unlike StartAnimation, this path refreshes the target shop display. It does not
				// call FinishedBoss or replay the car's teleport effect.
				InterfaceManager.instance.RefreshTargetShopInterface();
				GameData.policeAttentionValue = 0;
				InterfaceManager.instance.RefreshPoliceStars();
				WeatherManager.instance.RandomWeather();
				MapBuildingManager.instance.RefreshMapShop();
				BattleManager.instance.car.navMeshAgent.Stop();
				BattleManager.instance.TeleportToSpawningPosition();
				SmoothCamera.instance.isFollow = true;
				this.dayText.text = GameData.currentFloor.ToString();
				this.animatorHandler.Play("NextDayAnimation");
				LeanTween.value(this.dayText.gameObject, 0f, 1f, this.animatorHandler.Length("NextDayAnimation")).setOnComplete(delegate
				{
					SoundHandler.PunchMessageSound();
					LeanTween.alphaCanvas(this.canvasGroup, 0f, 0.5f).setDelay(0f).setOnComplete(delegate
					{
						BattleManager.instance.car.status = AIStatus.Idle;
						BattleManager.instance.status = BattleManager.Status.NonBattle;
						BattleManager.instance.players[0].RegenAllHp();
						BattleManager.instance.players[0].RefreshWeapon();
						InterfaceManager.instance.ResetTalentCdTime(false);
						this.group.SetActive(false);
						CityNameAnimationHandler.instance.DisplayCityName();
						this.animatorHandler.Stop();
					});
				});
			});
		}
	}

	/// <summary>
	/// Runs at the start of every day transition and passes the three achievement types to
	/// AchievementManager.
	/// </summary>
	private void UnlockNativeAchievement()
	{
		AchievementManager.instance.UnlockNativeAchievement(NativeAchievementType.RichMan);
		AchievementManager.instance.UnlockNativeAchievement(NativeAchievementType.Traveler);
		AchievementManager.instance.UnlockNativeAchievement(NativeAchievementType.SuperKiller);
	}
}
