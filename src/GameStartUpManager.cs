/*
 * Runs once at startup as a persistent singleton. It sets the frame rate, initializes the game
 * database and the tween pool, and keeps mobile screens awake. It then loads the saved profile or
 * builds a new one. A new profile gets a tick-based game id, a new value key, a default name, and
 * one basic gun, mask and bag, each added to its map and equipped. It also gets floor 1 with that
 * floor's target count and a shadow setting chosen per platform. It is saved before language
 * detection and GameData.LoadSave run. On quit the profile is saved locally again.
 */
using UnityEngine;
using SA.Common.Pattern;
using CodeStage.AntiCheat.ObscuredTypes;
using SA.Common.Models;

public class GameStartUpManager : MonoBehaviour {

	public static GameStartUpManager instance;

	public bool isTesting = false;

	public bool isSkipTutor = false;
	public bool isSecondIntro = false;
	public bool isHasUpgrade = false;
	public bool isMuchMoney = false;
	public bool isTrendReady = false;
	public bool isOpenAllShop = false;

	// Use this for initialization
	void Awake () {

		instance = this;
		DontDestroyOnLoad (this.gameObject);

		Application.targetFrameRate = 60;
		GameDatabase.Init();


		Debug.Log ("GameStartUpManager awake : ");


		// Sets LeanTween's capacity to 1200 tweens running at the same time.
		LeanTween.init (1200);

		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
			Screen.sleepTimeout = SleepTimeout.NeverSleep;
		}

		// With isTesting ticked, no profile is loaded or created and GameData.LoadSave is skipped.
		if (isTesting == false) {

			if (StaticHelper.LoadUserProfile_Locally () == false) {
				//can't load locally save
				print ("Create new Profile");

				StaticHelper.CreateNewProfile();

				print("UnbiasedTime.Instance.Now().Ticks: " + UnbiasedTime.Instance.Now().Ticks);
				StaticHelper.GetUserProfile().setUserGameID(UnbiasedTime.Instance.Now().Ticks);

				StaticHelper.GetUserProfile().setUserValueKey(SpecialValue.CreateKey());
				StaticHelper.GetUserProfile().setUserDisplayName("Player");

				// Each item is added to its map under its own id before that id is equipped, so
				// the current gun, mask and bag ids always refer to entries in their maps;
				// newEquipment is reused for all three slots.
				DataObject.UserItemEquipment newEquipment = EquipmentGeneratorManager.GeneratorBasicEquipment(EquipmentType.Gun);
				StaticHelper.GetUserProfile().getUserGunMap().Add(newEquipment.getId(), newEquipment);
				StaticHelper.GetUserProfile().setUserCurrentGun(newEquipment.getId());

				newEquipment = EquipmentGeneratorManager.GeneratorBasicEquipment (EquipmentType.Mask);
				StaticHelper.GetUserProfile().getUserMaskMap().Add(newEquipment.getId(), newEquipment);
				StaticHelper.GetUserProfile().setUserCurrentMask(newEquipment.getId());


				newEquipment = EquipmentGeneratorManager.GeneratorBasicEquipment (EquipmentType.Bag);
				StaticHelper.GetUserProfile().getUserBagMap().Add(newEquipment.getId(), newEquipment);
				StaticHelper.GetUserProfile().setUserCurrentBag(newEquipment.getId());

				StaticHelper.GetUserProfile().setUserCurrentFloor(1);
				StaticHelper.GetUserProfile().setUserCurrentTargetCount(Formula.getNextFloorTargetCount());

				// On platforms other than iPhone and Android, such as the editor, the shadow
				// setting keeps whatever CreateNewProfile gave it.
				if(Application.platform == RuntimePlatform.IPhonePlayer) {
					StaticHelper.GetUserProfile().setUserSettingOnShadow(true);
				} else if(Application.platform == RuntimePlatform.Android) {
					StaticHelper.GetUserProfile().setUserSettingOnShadow(false);
				}

				// The new profile is written to disk before language detection and
				// GameData.LoadSave run.
				StaticHelper.SaveUserProfile_Locally();

				GameLanguageManager.DetectAndSetupLanguage();

				GameData.LoadSave();

			} else {
				print ("GGY");
				print("name : " + StaticHelper.GetUserProfile().getUserDisplayName());
				GameData.LoadSave();
			}
		}
	}

	void OnApplicationQuit () {
		StaticHelper.SaveUserProfile_Locally();
	}
}
