// The tutorial from the introduction to the capture tutorial, and the start of the Game
// scene (GameController.InitGame reaching the city with the tutorial or the offline reward).
using System;
using UnityEngine;
using Xunit;

public class TutorialTests : GameTest
{
	TutorialScene scene;
	TutorialManager tutorial;

	/// <summary>Starts the app on the saved profile (or a new one) with the Game scene.</summary>
	void Start()
	{
		StartGame();
		scene = new TutorialScene();
		tutorial = scene.tutorial;
	}

	/// <summary>Quits (the profile is saved) and starts the app again.</summary>
	void Restart()
	{
		Engine.Quit();
		Engine.Reset();
		NewProcess();
		StaticHelper.UpdateUserProfile(null);
		Start();
	}

	/// <summary>A saved profile that has played up to the given tutorial index and left an hour ago.</summary>
	void SavedPlayer(int index)
	{
		StartGame();
		StaticHelper.GetUserProfile().setUserNewPlayer(false);
		GameData.localTutorialIndex = index;
		StaticHelper.GetUserProfile().setUserLastLogoutTime(DateTime.Now.AddHours(-1).ToString());
		StaticHelper.SaveUserProfile_Locally();
		Engine.Reset();
		StaticHelper.UpdateUserProfile(null);
		Start();
	}

	/// <summary>Taps Next whenever the overlay shows a Next button, until the overlay closes.</summary>
	void TapThrough()
	{
		for (int i = 0; i < 40 && tutorial.group.activeSelf; i++)
		{
			Engine.RunSeconds(1.1f);
			if (tutorial.focusNextButton.gameObject.activeInHierarchy || tutorial.msgBoxNextButton.gameObject.activeInHierarchy)
				tutorial.NextButton();
		}
		Engine.RunSeconds(1.1f);
		Assert.False(tutorial.group.activeSelf);
	}

	void NoExceptions()
	{
		string exception = System.Linq.Enumerable.FirstOrDefault(Debug.messages, m => m.StartsWith("Exception"));
		Assert.True(exception == null, exception);
	}

	[Fact]
	public void FirstPlayWalksEveryStepFromTheIntroductionToTheAutoBossButtonAndSavesIt()
	{
		Start();
		Engine.RunSeconds(1f);
		SetupNewAccountHandler.instance.nameInputField.text = "Tony";
		SetupNewAccountHandler.instance.ConfirmButton();
		Engine.RunSeconds(1f);
		Assert.True(tutorial.storyCamera.gameObject.activeSelf);
		Assert.Equal((int)TutorialType.Introduction, (int)GameData.localTutorialIndex);
		TapThrough();
		// the introduction, the character opening and the top bar are done, and play has started
		Assert.Equal((int)TutorialType.OpenUICityLevel, (int)GameData.localTutorialIndex);
		Assert.True(scene.hud[(int)TutorialType.OpenUIPlayerValue].activeSelf);
		Assert.NotEqual(BattleManager.Status.StopBattle, BattleManager.instance.status);

		// each step as play reaches it, floors in order (the last four after the travel back to the
		// first city): the street fight's start on the car's arrival, or the city banner
		int[] floors = { 1, 2, 3, 4, 6, 7, 9, 10, 12, 15, 18, 1, 3, 5, 6 };
		CarController car = BattleManager.instance.car;
		for (TutorialType t = TutorialType.OpenUICityLevel; t <= TutorialType.OpenUIAutoAttackBossButton; t++)
		{
			int floor = floors[t - TutorialType.OpenUICityLevel];
			// the gun, mask and bag that robbed shops drop before the tutorials that equip them
			if (t == TutorialType.HowToUseAndLevelUpWeapon || t == TutorialType.HowToUseMask || t == TutorialType.HowToUseAndLevelUpBag)
				EquipmentGeneratorManager.RandomGeneratorEquipment();
			if (t == TutorialType.OpenUICityLevel || t == TutorialType.OpenTalent_1 || t == TutorialType.OpenTalent_2 || t == TutorialType.OpenTalent_3)
			{
				BattleManager.instance.ResetTheFloor();	// ends the fight under way and holds the car
				GameData.SetCurrentFloor(floor);
				GameData.targetShopCount = 1;
				car.StartAI();
				Assert.True(FightScene.RunUntil(() => tutorial.group.activeSelf, 30f), t.ToString());
			}
			else
			{
				GameData.SetCurrentFloor(floor);
				GameData.targetShopCount = 0;
				CityNameAnimationHandler.instance.DisplayCityName();
				GameData.targetShopCount = 99;	// no next day while the step runs
				// (the auto boss button step only saves and closes)
				Assert.True(tutorial.group.activeSelf || t == TutorialType.OpenUIAutoAttackBossButton, t.ToString());
			}
			TapThrough();
			Assert.Equal((int)t + 1, (int)GameData.localTutorialIndex);
			// the dropped gun and bag equipped with three free levels each (the travel sets them back to 1)
			if (t == TutorialType.HowToUseAndLevelUpBag)
				Assert.Equal(new[] { 13, 13 }, new[] { (int)GameData.localCurrentGun.getLevel(), (int)GameData.localCurrentBag.getLevel() });
		}
		NoExceptions();
		Assert.Equal(LocalTutorialIndex.TUTORIAL_FINISH, (int)GameData.localTutorialIndex);
		// what the steps gave: the first floor and room of the tower paid by the tutorial, the free
		// car and buddy bought and seated
		Assert.True(GameData.localTowerMap[0].getHasUnlocked());
		Assert.Equal(1, (int)GameData.localCurrentCar);
		Assert.Equal(0, (int)GameData.localCurrentTeammateMap[0].getIntValue());

		Restart();
		Assert.Equal(LocalTutorialIndex.TUTORIAL_FINISH, (int)GameData.localTutorialIndex);
	}

	[Fact]
	public void ARestartResumesTheTutorialAtTheSavedStep()
	{
		SavedPlayer(1);  // saved when the introduction ended
		Engine.RunSeconds(2f);
		// the introduction is not replayed: the character opening runs, then the top bar
		Assert.False(tutorial.storyCamera.gameObject.activeSelf);
		TapThrough();
		Assert.Equal((int)TutorialType.OpenUICityLevel, (int)GameData.localTutorialIndex);
		Assert.True(scene.hud[(int)TutorialType.OpenUIPlayerValue].activeSelf);
		Assert.False(scene.hud[(int)TutorialType.OpenUICityLevel].activeSelf);

		// a later step only shows the UI unlocked so far; its trigger starts it
		GameData.localTutorialIndex = (int)TutorialType.OpenUIShop;
		Restart();
		Engine.RunSeconds(2f);
		Assert.True(scene.hud[(int)TutorialType.OpenUIShop].activeSelf);
		Assert.False(scene.hud[(int)TutorialType.OpenUITowerAndTravel].activeSelf);
		Assert.False(tutorial.group.activeSelf);
		tutorial.InitTutorial(TutorialType.OpenUITowerAndTravel);
		Assert.False(tutorial.group.activeSelf);
		GameData.AddCurrentFloor(15 - GameData.currentFloor);
		CityNameAnimationHandler.instance.DisplayCityName();
		Assert.True(tutorial.group.activeSelf);
		TapThrough();
		Assert.Equal((int)TutorialType.OpenUITowerAndTravel, (int)GameData.localTutorialIndex);
		NoExceptions();
	}

	[Fact]
	public void APlayerPastTheTutorialEntersTheCityWithTheOfflineRewardAndNoTutorial()
	{
		SavedPlayer(LocalTutorialIndex.TUTORIAL_FINISH);
		long coin = GameData.coin;
		Engine.RunSeconds(2f);
		Assert.NotNull(BattleManager.instance.cityGroup);
		Assert.StartsWith("City_", BattleManager.instance.cityGroup.name);
		Assert.False(tutorial.group.activeSelf);
		Assert.False(LoadingViewHandler.instance.loadingGroup.activeSelf);
		// an hour away: the offline reward shows, and closing it pays it and opens the daily reward
		Assert.True(TreasureBoxRewardHandler.instance.group.activeSelf);
		TreasureBoxRewardHandler.instance.CloseButton();
		Engine.RunSeconds(3f);
		Assert.True(GameData.coin > coin);
		Assert.True(DailyRewardViewHandler.instance.group.activeSelf);
		NoExceptions();
	}

	[Fact]
	public void TheCaptureTutorialsStartAtTheCaptureUnlockAndNotBefore()
	{
		SavedPlayer(LocalTutorialIndex.TUTORIAL_FINISH - 1);
		Engine.RunSeconds(2f);
		tutorial.InitOpenUIPvpTutorial();
		tutorial.InitCapturePvpTutorial();
		Assert.False(tutorial.group.activeSelf);

		GameData.localTutorialIndex = LocalTutorialIndex.TUTORIAL_FINISH;
		GameData.AddCurrentFloor(37 - GameData.currentFloor);
		CityNameAnimationHandler.instance.DisplayCityName();
		Assert.True(tutorial.group.activeSelf);
		Assert.True(CaptureViewHandler.instance.pvpWorldButton.gameObject.activeSelf);
		TapThrough();
		Assert.Equal((int)TutorialType.HowToPvp, (int)GameData.localTutorialIndex);

		// the first opening of the capture map
		tutorial.InitCapturePvpTutorial();
		Assert.True(GameData.localPlayerInfoMap[0].getUserPvpTutorial());
		TapThrough();
		Assert.Equal((int)TutorialType.HowToPvp, (int)GameData.localTutorialIndex);
		NoExceptions();
	}

	[Fact]
	public void TheWeatherChangesOnlyOnceTheTutorialIsFinished()
	{
		SavedPlayer(LocalTutorialIndex.TUTORIAL_FINISH - 1);
		WeatherManager weather = WeatherManager.instance;
		weather.psFog.SetActive(true);
		for (int i = 0; i < 20; i++) weather.RandomWeather();
		Assert.Equal(WeatherType.Sun, weather.weatherType);
		Assert.True(weather.psFog.activeSelf);

		GameData.localTutorialIndex = LocalTutorialIndex.TUTORIAL_FINISH;
		UnityEngine.Random.seed = 1;
		bool rained = false, fog = false;
		for (int i = 0; i < 40; i++)
		{
			weather.RandomWeather();
			rained |= weather.weatherType == WeatherType.Raining && weather.psRaining.activeSelf && !weather.psFog.activeSelf;
			fog |= weather.weatherType == WeatherType.Fog && weather.psFog.activeSelf && !weather.psRaining.activeSelf;
		}
		Assert.True(rained && fog);
	}
}
