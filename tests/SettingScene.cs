// The objects the settings screen's scene holds: SettingViewHandler with its widgets and rank handler,
// SoundHandler with its music source, the popup, the loading view, the city props and traffic; and
// the sign-in and cloud stand-ins signed out and empty.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each object below is created inactive, given its fields, then activated, so its Awake and
/// OnEnable run with the references already set; the view comes last, after the handlers it is
/// placed beside.
/// </summary>
public class SettingScene
{
	/// <summary>
	/// The tests read these back: the view to press its buttons, the loading view to check its
	/// connecting group, and props and car to see whether the toggles deactivate them.
	/// </summary>
	public readonly SettingViewHandler view;
	public readonly LoadingViewHandler loading;
	public readonly GameObject props;
	public readonly GameObject car;

	public SettingScene()
	{
		GooglePlayConnection.State = GPConnectionState.STATE_DISCONNECTED;
		GameCenterManager.IsPlayerAuthenticated = false;
		GooglePlayManager.SubmittedScores.Clear();
		GooglePlayManager.LeaderBoardsUIShown = GooglePlayManager.AchievementsUIShown = 0;
		GameCenterManager.ReportedScores.Clear();
		GameCenterManager.LeaderboardsShown = GameCenterManager.AchievementsShown = 0;
		GooglePlaySavedGamesManager.Snapshots.Clear();
		iCloudManager.Data.Clear();
		Application.openedUrls.Clear();
		Application.quitRequested = false;
		AudioSource.played.Clear();
		SoundHandler.soundDatas.Clear();
		// the few texts these screens read
		GameLanguageManager.languageMap = new Dictionary<int, string> {
			{ (int)GameTextCVSType.VersionInformation, "Version" }, { 1014, "Yes" }, { 1015, "No" },
			{ 1051, "Connecting" }, { 5015, "Upload?" }, { 5016, "Load?" } };

		GameObject s = Inactive("SoundHandler");
		SoundHandler sound = s.AddComponent<SoundHandler>();
		// The music source is assigned before activation, so it is already set when SoundHandler's
		// Awake runs.
		sound.audioBgm = s.AddComponent<AudioSource>();
		s.SetActive(true);

		GameObject p = Inactive("PopupMessageHandler");
		PopupMessageBoxData box = Child<PopupMessageBoxData>(p);
		box.group = new GameObject("group");
		box.contant = Child<Text>(p); box.confirmText = Child<Text>(p); box.cancelText = Child<Text>(p);
		box.confirmButton = Child<Button>(p); box.cancelButton = Child<Button>(p); box.closeButton = Child<Button>(p);
		box.valueImage = new Image[0];
		box.singleValueImage = Child<Image>(p);
		p.AddComponent<PopupMessageHandler>().actionMessage = box;
		p.SetActive(true);

		GameObject l = Inactive("LoadingViewHandler");
		loading = l.AddComponent<LoadingViewHandler>();
		loading.connectingLoadingGroup = new GameObject("connecting");
		// The group starts hidden; the leaderboard tests expect it to be hidden again once a
		// sign-in finishes.
		loading.connectingLoadingGroup.SetActive(false);
		loading.connectingLoadingText = Child<Text>(l);
		loading.connectingCharacterLoadingImage = Child<Animator>(l);
		l.SetActive(true);

		GameObject m = Inactive("MapBuildingManager");
		props = new GameObject("props");
		m.AddComponent<MapBuildingManager>().propsGroup = props;
		m.SetActive(true);
		GameObject t = Inactive("TransportHandler");
		car = new GameObject("car");
		// The car's agent goes into TransportHandler's cars list, and the traffic test expects
		// turning traffic off to deactivate this car.
		t.AddComponent<TransportHandler>().cars.Add(car.AddComponent<NavMeshAgent>());
		t.SetActive(true);

		GameObject v = Inactive("SettingViewHandler");
		view = v.AddComponent<SettingViewHandler>();
		view.group = new GameObject("group");
		view.frame = Child<Image>(v);
		view.versionText = Child<Text>(v);
		view.musicImage = Child<Image>(v);
		view.soundImage = Child<Image>(v);
		// Each sprite is its own instance, because the tests compare them by reference with the
		// sprite shown on musicImage and soundImage.
		view.musicOn = new Sprite(); view.musicOff = new Sprite();
		view.soundOn = new Sprite(); view.soundOff = new Sprite();
		view.languageMenu = Child<Dropdown>(v);
		view.onEffect = Child<Toggle>(v);
		view.onCityProps = Child<Toggle>(v);
		view.onCityTraffic = Child<Toggle>(v);
		view.onShadow = Child<Toggle>(v);
		view.rankHandler = Child<SettingViewRankHandler>(v);
		view.saveLoadGroup = new GameObject("saveLoad");
		v.SetActive(true);
	}

	/// <summary>
	/// Creates an object that is inactive from the start, so a component added to it does not wake
	/// until the caller activates it.
	/// </summary>
	static GameObject Inactive(string name)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		return go;
	}

	/// <summary>
	/// The child is named after its component type and keeps its world position, since SetParent is
	/// called without a second argument.
	/// </summary>
	static T Child<T>(GameObject parent) where T : Component
	{
		GameObject go = new GameObject(typeof(T).Name);
		go.transform.SetParent(parent.transform);
		return go.AddComponent<T>();
	}

	/// <summary>Presses "yes" on the popup the last button opened.</summary>
	public void Confirm()
	{
		// This calls the callback directly because this scene adds no click listener to
		// confirmButton, so invoking the button would do nothing.
		PopupMessageHandler.instance.ActionMessageCallBack(true);
	}
}
