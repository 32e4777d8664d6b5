/*
 * Stores the player profile in iCloud under one fixed key and restores it from there. init has to
 * run first so the handlers are subscribed. UploadSaveToCloud turns the profile into bytes and
 * writes them. LoadSavedGames only sends a request; the answer arrives in
 * OnCloudDataReceivedAction, which replaces the profile, saves it locally and quits. OnDestroy
 * removes both subscriptions.
 */
using UnityEngine;
using SA.Common.Pattern;

public class CloudSave_IOS : MonoBehaviour {

	private bool initSuccess;

    private Texture2D imageRef;

	private string saveKey = "MyUserProfile_LiveTuberStory";
	
	public void init(Texture2D img) {
		imageRef = img; //save reference.

		// subscribe to cloud events
        iCloudManager.OnCloudInitAction += OnCloundInitAction;
		iCloudManager.OnCloudDataReceivedAction += OnCloudDataReceivedAction;
	}

	public bool UploadSaveToCloud(){
		byte[] userProfileByte = StaticHelper.UserProfileToByteArray ();

        Singleton<iCloudManager>.Instance.setData (saveKey, userProfileByte);

		return true;
	}

	public void LoadSavedGames(){
		
            Singleton<iCloudManager>.Instance.requestDataForKey(saveKey);
	}
	
	private void OnCloundInitAction(SA.Common.Models.Result result) {
		initSuccess = result.IsSucceeded;
		Debug.Log("iCloud initSuccess = " + result.IsSucceeded);
	}

	private void OnCloudDataReceivedAction(iCloudData data) {
		if (data.IsEmpty) {
			
		} else {
			// A null result means the bytes did not turn back into a profile, so a popup is shown
			// and the local profile stays as it was.
			DataObject.UserProfile profile = StaticHelper.ByteArrayToUserProfile (data.bytesValue);

			if (profile == null) {
				IOSNativePopUpManager.showMessage ("Load Save", "Load save file.");
				return;
			}

			StaticHelper.UpdateUserProfile(profile);
			SaveDataManager.SaveGame_Now ();

			// The restored profile is already written locally here, so the next launch loads it
			// through GameStartUpManager.
			Application.Quit ();
		}
	}

	private void OnCloundDataChangedAction() {
		Debug.Log("save change");
	}
	
	void OnDestroy() {
		iCloudManager.OnCloudInitAction -= OnCloundInitAction;
		iCloudManager.OnCloudDataReceivedAction -= OnCloudDataReceivedAction;
	}
}
