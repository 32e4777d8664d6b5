using System;
using UnityEngine;
using SA.Common.Pattern;

// Cloud save of the user profile for the settings screen's upload and load buttons: iCloud through
// CloudSave_IOS on iOS, Google Play saved games on Android (signing in first if needed). A load
// replaces the profile, saves it and quits, as CloudSave_IOS does.
public class CloudSaveManager {

	private static CloudSaveManager instance;

	private const string snapshotName = "UserProfile";

	private CloudSave_IOS cloudSave_IOS;
	private Action afterConnect;

	public static CloudSaveManager GetInstance() {
		if (instance == null) {
			instance = new CloudSaveManager();
		}
		return instance;
	}

	public void UploadSaveToCloud() {
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			GetCloudSave_IOS().UploadSaveToCloud();
		} else if (Application.platform == RuntimePlatform.Android) {
			ConnectGoogleThen(UploadSave_An);
		}
	}

	public void LoadSaveFromCloud() {
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			GetCloudSave_IOS().LoadSavedGames();
		} else if (Application.platform == RuntimePlatform.Android) {
			ConnectGoogleThen(LoadSave_An);
		}
	}

	// The cover image of a save: a blank screen-sized texture.
	private static Texture2D CoverImage() {
		return new Texture2D(Screen.width, Screen.height);
	}

	private CloudSave_IOS GetCloudSave_IOS() {
		if (cloudSave_IOS == null) {
			GameObject go = new GameObject("CloudSave_IOS");
			UnityEngine.Object.DontDestroyOnLoad(go);
			cloudSave_IOS = go.AddComponent<CloudSave_IOS>();
			cloudSave_IOS.init(CoverImage());
		}
		return cloudSave_IOS;
	}

	private void ConnectGoogleThen(Action action) {
		if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED) {
			action();
			return;
		}
		afterConnect = action;
		GooglePlayConnection.ActionPlayerConnected -= OnGoogleConnected;
		GooglePlayConnection.ActionPlayerConnected += OnGoogleConnected;
		Singleton<GooglePlayConnection>.Instance.Connect();
	}

	private void OnGoogleConnected() {
		GooglePlayConnection.ActionPlayerConnected -= OnGoogleConnected;
		afterConnect();
	}

	private void UploadSave_An() {
		// played time is not tracked by the game
		Singleton<GooglePlaySavedGamesManager>.Instance.CreateNewSnapshot(snapshotName, "User profile", CoverImage(), StaticHelper.UserProfileToByteArray(), 0);
	}

	private void LoadSave_An() {
		GooglePlaySavedGamesManager.ActionGameSaveLoaded -= OnGameSaveLoaded_An;
		GooglePlaySavedGamesManager.ActionGameSaveLoaded += OnGameSaveLoaded_An;
		Singleton<GooglePlaySavedGamesManager>.Instance.LoadSpanshotByName(snapshotName);
	}

	private void OnGameSaveLoaded_An(GP_SpanshotLoadResult result) {
		GooglePlaySavedGamesManager.ActionGameSaveLoaded -= OnGameSaveLoaded_An;

		if (!result.IsSucceeded) {
			AndroidMessage.Create("Load Save", result.Message);
			return;
		}

		DataObject.UserProfile profile = StaticHelper.ByteArrayToUserProfile(result.Snapshot.bytes);
		if (profile == null) {
			AndroidMessage.Create("Load Save", "Load save file.");
			return;
		}

		StaticHelper.UpdateUserProfile(profile);
		SaveDataManager.SaveGame_Now();
		Application.Quit();
	}
}
