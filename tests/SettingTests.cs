// The settings screen (music, sound and option toggles, links, leaderboard and achievements,
// cloud save) and SoundHandler, through the plug-in stand-ins on Android and iOS.
using System.Linq;
using UnityEngine;
using Xunit;

public class SettingTests : GameTest
{
	/// <summary>
	/// The platform is set before the game starts and before the scene is built, and one frame is
	/// then run, so code that waits for the first frame has run before the test acts.
	/// </summary>
	SettingScene StartScene(RuntimePlatform platform)
	{
		Application.platform = platform;
		StartGame();
		SettingScene scene = new SettingScene();
		Engine.RunFrames(1);
		return scene;
	}

	// Leaves the players signed out, as other tests' stand-ins start.
	public override void Dispose()
	{
		// Sets the connection to unconfigured rather than the disconnected state that SettingScene
		// sets, so a later test that builds no SettingScene also starts signed out.
		GooglePlayConnection.State = GPConnectionState.STATE_UNCONFIGURED;
		GameCenterManager.IsPlayerAuthenticated = false;
		Application.quitRequested = false;
		base.Dispose();
	}

	static DataObject.UserProfile SavedProfile()
	{
		// The in-memory profile is dropped first, so what GetUserProfile returns comes from the
		// local load and shows what was actually saved.
		StaticHelper.UpdateUserProfile(null);
		Assert.True(StaticHelper.LoadUserProfile_Locally());
		return StaticHelper.GetUserProfile();
	}

	[Fact]
	public void MusicAndSoundButtonsFlipTheFlagsAndMusicAndTheChoiceIsSaved()
	{
		SettingScene scene = StartScene(RuntimePlatform.Android);

		// Trace: the first music press turns music off and shows musicOff, the second turns it
		// back on and plays the clip named "10000", the third turns it off again, and one sound
		// press turns sound off.
		scene.view.MusicButton();
		Assert.False((bool)GameData.localMusic);
		Assert.False(SoundHandler.backgourdMusic.isPlaying);
		Assert.Same(scene.view.musicOff, scene.view.musicImage.sprite);
		scene.view.MusicButton();
		Assert.True(SoundHandler.backgourdMusic.isPlaying);
		Assert.Equal("10000", SoundHandler.backgourdMusic.clip.name);
		scene.view.MusicButton();
		scene.view.SoundButton();
		Assert.Same(scene.view.soundOff, scene.view.soundImage.sprite);

		// The test expects quitting to save the profile, and both choices are then read back as
		// off from the stored copy.
		Engine.Quit();
		DataObject.UserProfile saved = SavedProfile();
		Assert.False(saved.getUserMusic());
		Assert.False(saved.getUserSound());
	}

	[Fact]
	public void OptionTogglesSetTheirFlagsPropsTrafficAndQuality()
	{
		SettingScene scene = StartScene(RuntimePlatform.Android);
		// Refresh comes first, so the toggles hold the current flags; setting isOn afterwards
		// raises each toggle's change event.
		scene.view.Refresh();

		scene.view.onEffect.isOn = false;
		scene.view.onCityProps.isOn = false;
		scene.view.onCityTraffic.isOn = false;
		scene.view.onShadow.isOn = true;

		Assert.False((bool)GameData.localOnEffect);
		Assert.False((bool)GameData.localOnCityProps);
		Assert.False(scene.props.activeSelf);
		Assert.False((bool)GameData.localOnCityTraffic);
		Assert.False(scene.car.activeSelf);
		Assert.True((bool)GameData.localOnShadow);
		// Turning shadows on is expected to give quality level 0, and turning them off level 1.
		Assert.Equal(0, QualitySettings.level);
		scene.view.onShadow.isOn = false;
		Assert.Equal(1, QualitySettings.level);
	}

	[Fact]
	public void CityPropsOffIsAppliedAgainAtTheNextStart()
	{
		SettingScene scene = StartScene(RuntimePlatform.Android);
		scene.view.Refresh();
		scene.view.onCityProps.isOn = false;
		// Quit saves the choice, Reset clears the engine, and the profile is dropped from memory,
		// so the second StartScene can only take props-off from the saved profile.
		Engine.Quit();
		Engine.Reset();
		StaticHelper.UpdateUserProfile(null);

		scene = StartScene(RuntimePlatform.Android);
		Assert.False((bool)GameData.localOnCityProps);
		Assert.False(scene.props.activeSelf);
	}

	[Fact]
	public void LinkButtonsOpenTheirAddresses()
	{
		SettingScene scene = StartScene(RuntimePlatform.Android);

		scene.view.FacebookButton();
		scene.view.TwitterButton();
		scene.view.InstagramButton();

		Assert.Equal(new[] { "https://www.facebook.com/examplegame/", "https://twitter.com/examplestudio",
			"https://instagram.com/examplestudio/" }, Application.openedUrls);
	}

	[Fact]
	public void LeaderboardAndAchievementsSignInSubmitAndOpenOnAndroid()
	{
		SettingScene scene = StartScene(RuntimePlatform.Android);
		// 42 kills are recorded before the buttons are pressed; three scores are expected in all,
		// one of them this counter with 42.
		GameData.AddCountingData(CountingDataType.TotalKilledEnemies, 42);

		scene.view.LeaderBoardButton();
		scene.view.AchievementButton();
		// One frame lets the sign-in complete, after which the connection is connected and the
		// connecting group is hidden again.
		Engine.RunFrames(1);

		Assert.Equal(GPConnectionState.STATE_CONNECTED, GooglePlayConnection.State);
		Assert.Equal(3, GooglePlayManager.SubmittedScores.Count);
		Assert.Contains(new System.Collections.Generic.KeyValuePair<string, long>("YOUR_TOTAL_KILLED_ENEMIES_LEADERBOARD_ID", 42), GooglePlayManager.SubmittedScores);
		Assert.Equal(1, GooglePlayManager.LeaderBoardsUIShown);
		Assert.Equal(1, GooglePlayManager.AchievementsUIShown);
		Assert.False(scene.loading.connectingLoadingGroup.activeSelf);
	}

	[Fact]
	public void LeaderboardAndAchievementsSignInSubmitAndOpenOnIOS()
	{
		SettingScene scene = StartScene(RuntimePlatform.IPhonePlayer);
		GameData.AddCountingData(CountingDataType.TotalKilledEnemies, 42);

		// Achievements are pressed first and a frame is run; the leaderboard press that follows,
		// with the player already authenticated, is expected to report and open at once, with no
		// further frame.
		scene.view.AchievementButton();
		Engine.RunFrames(1);
		Assert.Equal(1, GameCenterManager.AchievementsShown);
		Assert.False(scene.loading.connectingLoadingGroup.activeSelf);
		scene.view.LeaderBoardButton();

		Assert.True(GameCenterManager.IsPlayerAuthenticated);
		Assert.Equal(3, GameCenterManager.ReportedScores.Count);
		Assert.Contains(new System.Collections.Generic.KeyValuePair<string, long>("YOUR_TOTAL_KILLED_ENEMIES_LEADERBOARD_ID", 42), GameCenterManager.ReportedScores);
		Assert.Equal(1, GameCenterManager.LeaderboardsShown);
	}

	[Theory]
	[InlineData(RuntimePlatform.Android)]
	[InlineData(RuntimePlatform.IPhonePlayer)]
	public void LoginRefreshesTheRankingWhenSignedInWithoutOpeningTheBoard(RuntimePlatform platform)
	{
		Application.platform = platform;
		StartGame();
		GameData.AddCountingData(CountingDataType.TotalVisitedCities, 7);
		SettingScene scene = new SettingScene();
		// Both platforms' sign-in flags are set after the scene exists but before its first frame,
		// so the player is already signed in when it starts; the scores are then expected to be
		// sent with no button pressed.
		GooglePlayConnection.State = GPConnectionState.STATE_CONNECTED;
		GameCenterManager.IsPlayerAuthenticated = true;
		Engine.RunFrames(1);

		var sent = platform == RuntimePlatform.Android ? GooglePlayManager.SubmittedScores : GameCenterManager.ReportedScores;
		Assert.Equal(3, sent.Count);
		Assert.Equal(7, sent.Single(x => x.Key == "YOUR_TOTAL_VISITED_CITIES_LEADERBOARD_ID").Value);
		// The two platforms' leaderboard counters are added together, so a sum of 0 shows that no
		// board was opened on either platform.
		Assert.Equal(0, GooglePlayManager.LeaderBoardsUIShown + GameCenterManager.LeaderboardsShown);
	}

	[Theory]
	[InlineData(RuntimePlatform.Android)]
	[InlineData(RuntimePlatform.IPhonePlayer)]
	public void CloudLoadRestoresTheUploadedProfileSavesItAndQuits(RuntimePlatform platform)
	{
		SettingScene scene = StartScene(platform);
		GameData.AddCountingData(CountingDataType.TotalKilledEnemies, 42);

		// Trace: upload at 42 kills, raise the counter by 100 to 142, then load; the counter must
		// be back to 42 both in memory and in storage, and the app must ask to quit.
		scene.view.CloudUploadSaveButton();
		scene.Confirm();
		GameData.AddCountingData(CountingDataType.TotalKilledEnemies, 100);
		scene.view.CloudLoadSaveButton();
		scene.Confirm();

		Assert.True(Application.quitRequested);
		Assert.Equal(42, Killed(StaticHelper.GetUserProfile()));
		Assert.Equal(42, Killed(SavedProfile()));
	}

	static long Killed(DataObject.UserProfile profile)
	{
		// Reads the counter from whichever profile is passed in, so the same helper checks both
		// the live profile and the reloaded one.
		return profile.getUserCountingMap()[(int)CountingDataType.TotalKilledEnemies].getLongValue();
	}

	[Fact]
	public void SoundHandlerPlaysEffectsOnlyWhenSoundIsOn()
	{
		StartScene(RuntimePlatform.Android);

		// With sound on, one button sound is recorded, and an AudioSource on soundGameObject is
		// playing that clip.
		SoundHandler.SelectButtonSound();
		Assert.Equal(new[] { "SelectButton" }, AudioSource.played);
		Assert.Contains(SoundHandler.soundGameObject.GetComponents<AudioSource>(), a => a.isPlaying && a.clip.name == "SelectButton");

		// After sound is turned off and a second has passed, none of the three further play calls
		// adds an entry, so played still holds only the first one.
		GameData.localSound = false;
		Engine.RunSeconds(1);
		SoundHandler.SelectButtonSound();
		SoundHandler.Play("Victory");
		SoundHandler.Play(7, 0.5f);
		Assert.Single(AudioSource.played);
	}
}
