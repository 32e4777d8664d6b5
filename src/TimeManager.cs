/*
 * Runs the game's clock and offline time as a lazily created singleton that survives scene loads.
 * Init measures the seconds since the logout time stored in the user profile, takes them off each
 * stored countdown (bonus potions, capture locations, free spin wheel, shop ad offer, daily
 * reward, cooldown towers) clamped at zero, and hands the same seconds to the offline reward.
 * Losing focus stores a new logout time and schedules local notifications; regaining focus runs
 * Init again. Update advances an in-game time of day and raises OnRefreshSec when its whole second
 * changes. After quitting, instance returns null instead of creating a new object.
 */
using UnityEngine;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

public class TimeManager : MonoBehaviour {

	/* ********************************************
	 * Constant variables
	 * ******************************************** */
	const int _leaveNotificationTime = 4 * 3600;

	/* ********************************************
	 * Singleton variables
	 * ******************************************** */
	private static TimeManager _instance = null;

	/* ********************************************
	 * Private variables
	 * ******************************************** */
	private static ObscuredBool isInitTime = true;
	/// <summary>
	/// Set on quit so later instance calls return null rather than creating a new singleton while
	/// the app shuts down.
	/// </summary>
	private static bool isClosed = false;

	/* ********************************************
	 * Public variables
	 * ******************************************** */
	public static ObscuredInt countNextDayMin = 9 * 60;
	/// <summary>
	/// 24 × 60 = 1440; currentTime wraps to 0 on reaching this value.
	/// </summary>
	public static ObscuredInt countDayNightMin = 24 * 60;

	/// <summary>
	/// Time of day advanced by real seconds in GameTime, starting at 540.
	/// </summary>
	public ObscuredFloat currentTime = 9 * 60;
	public ObscuredInt currentHour = 0;
	public ObscuredInt currentMin = 0;
	public ObscuredInt currentSec = 0;

	/// <summary>
	/// Moment of the last logout, parsed from the profile in Init and used as the start of the
	/// offline span.
	/// </summary>
	private DateTime _preLoginTime;
	public DateTime _currentLoginTime;

	/* ********************************************
	* Setter & Getter
	* ******************************************** */
	public static TimeManager instance {
		get {
			if (isClosed) {return null;}
			// First access builds a new GameObject carrying this component and marks it
			// DontDestroyOnLoad.
			if (_instance == null) {
				GameObject ob = new GameObject();
				_instance = ob.AddComponent<TimeManager>();
				ob.name = "singleton : TimeManager";
				DontDestroyOnLoad(ob);
			} return _instance;
		} set {
			_instance = value;
		}
	}

	// Events to be rasied at once sec is refreshed
	public delegate void RefreshSec ();
	/// <summary>
	/// Raised by SetSecToDayTime each time the whole second of currentTime changes.
	/// </summary>
	public event RefreshSec OnRefreshSec;

	/* ********************************************
	 * Public functions
	 * ******************************************** */
	
	public void Init () {
		Debug.Log ("TimeManager: Init");

		// Taken before the offline span is measured, so it is the span's end point.
		_currentLoginTime = UnbiasedTime.Instance.Now();
		// Login
		if (StaticHelper.GetUserProfile ().getUserLastLogoutTime () != string.Empty) {
			// Parses the string stored by setUserLastLogoutTime on focus loss or quit.
			_preLoginTime = Convert.ToDateTime (StaticHelper.GetUserProfile ().getUserLastLogoutTime ());
			// Example: logout at 10:00:00 and login at 10:05:30 gives 330 seconds.
			int travelTime = CalculateTravelTimeToSecond ();

			//Offline add time:
			//1.1 currentBonus tome
			for (int i = 0; i < GameData.localBonusPotionTimeMap.Count; i++) {
				var time = GameData.localBonusPotionTimeMap [i].getIntValue ();
				if (time > 0) {
					time -= travelTime;
					if (time < 0) {
						time = 0;
					}
					GameData.localBonusPotionTimeMap [i].setIntValue (time);
				}
			}

			//Offline region add time:
			foreach (var capture in GameData.localCaptureLocation.Values) {
				// All three capture timers are reduced together and each is clamped at zero.
				int resetTime = capture.getNextResetTime () - travelTime;
				int nextAtkTime = capture.getNextAttackTime () - travelTime;
				int rewardTime = capture.getRewardTime () - travelTime;
				
				if (resetTime < 0) { resetTime = 0;}
				if (nextAtkTime < 0) { nextAtkTime = 0;}
				if (rewardTime < 0) { rewardTime = 0;}
				
				capture.setNextResetTime (resetTime);
				capture.setNextAttackTime (nextAtkTime);
				capture.setRewardTime (rewardTime);
			}

			//Offline freeSpinWheel add time:
			if (GameData.localFreeSpinWheelTime > 0) {
				GameData.localFreeSpinWheelTime -= travelTime;
				if (GameData.localFreeSpinWheelTime < 0) {
					GameData.localFreeSpinWheelTime = 0;
				}
			}

			//Offline ads offer(Shop) add time:
			if (GameData.localShopAdsOfferTime > 0) {
				GameData.localShopAdsOfferTime -= travelTime;
				if (GameData.localShopAdsOfferTime < 0) {
					GameData.localShopAdsOfferTime = 0;
				}
			}

			//Offline dailyReward add time:
			if (GameData.localDailyRewardTime > 0) {
				GameData.localDailyRewardTime -= travelTime;
				if (GameData.localDailyRewardTime < 0) {
					GameData.localDailyRewardTime = 0;
				}
			}

			//Offline shop add time:
			foreach (var tower in GameData.localTowerMap.Values) {
				//If CD type add time.
				if ((int)tower.getItemId () >= 0 && GameDatabase.towerBuildingMap [tower.getItemId ()].getBuildingType () == TowerBuildingType.CD) {
					ObscuredInt cooldownTime = tower.getCount ();
					
					cooldownTime -= travelTime;
					if (cooldownTime < 0) {
						cooldownTime = 0;
					}
					tower.setCount (cooldownTime);
				}
			}

			// The first Init after launch only stores the offline seconds on GameController; later
			// resumes grant the offline reward at once.
			if (isInitTime) {
				isInitTime = false;
				Debug.Log ("TimeManager: Init OfflineRewardHandler StartButton");
				GameController.instance.offlineTime = travelTime;
			} else {
				Debug.Log ("TimeManager: Init OfflineRewardHandler GetRewardDirectly");
				OfflineRewardHandler.instance.GetRewardDirectly(travelTime);
			}
			Debug.Log ("totalOfflineSec: " + travelTime);
			Debug.Log ("<color=yellow><b> Logout TravelTime: " + travelTime + "</b></color>");
		} else {
			// First time Login

			if (!_preLoginTime.IsDaylightSavingTime ()) {
				_preLoginTime = UnbiasedTime.Instance.Now();
			}
			// Stores the current time as logout time so the next Init has a start point for the
			// offline span.
			StaticHelper.GetUserProfile ().setUserLastLogoutTime (UnbiasedTime.Instance.Now().ToString());
			Debug.Log ("New account init time");
			isInitTime = false; // Set isInitTime to false when finish the first time init
		}
	}

	void Update () {
		GameTime ();
	}

	void GameTime () {
		// deltaTime capped at 1, so one long frame adds at most one second.
		ObscuredFloat speed = 1 * Time.deltaTime;
		currentTime += speed <= 1 ? speed : 1;

		// Check if it has to refresh daytime
		currentTime = currentTime >= countDayNightMin ? 0 : currentTime;

		SetSecToDayTime (currentTime);
	}

	public void SetSecToDayTime(float in_time)
	{
		ObscuredInt oldSec = currentSec;
		ObscuredFloat time = in_time;
		// Whole seconds within the minute, e.g. 125.7 gives 5; the event fires only when this
		// value changes.
		currentSec = (int)(time % 60);
		if(OnRefreshSec != null && (int)oldSec != (int)currentSec)
		{
			OnRefreshSec();
		}

	}
	
	// Format second to string
	public string SecToStringTime (ObscuredInt in_sec) {
		// Example: 3725 gives 1, 2 and 5 and formats as "01:02:05"; 65 gives "01:05"; 5 gives
		// "05", since zero hours and minutes are left out.
		ObscuredInt hour = in_sec / 3600;
		ObscuredInt min = in_sec % 3600 / 60;
		ObscuredInt sec = (in_sec % 3600) % 60;

		return (hour > 0 ? hour.ToString("D2") + ":" : string.Empty) + (min > 0 || hour > 0 ? min.ToString("D2") + ":" : string.Empty) + sec.ToString("D2");
	}

	private int CalculateTravelTimeToSecond() {
		return CalculateTravelTimeToSecond(_preLoginTime, _currentLoginTime);
	}

	private int CalculateTravelTimeToSecond(DateTime in_preDateTime , DateTime in_currentDataTime) {
		// Rounds to the nearest second; a current time earlier than the stored one gives a
		// negative span.
		return Mathf.RoundToInt((float)(in_currentDataTime - in_preDateTime).TotalSeconds);
	}

	private void OnApplicationFocus (bool focusStatus) {
		if(!isInitTime) {
			if (Application.platform == RuntimePlatform.Android) {
				// Every focus change after init clears all pending local notifications before new
				// ones may be scheduled.
				SA.Common.Pattern.Singleton<AndroidNotificationManager>.Instance.CancelAllLocalNotifications();
			}

			if (Application.platform == RuntimePlatform.IPhonePlayer) {
				SA.Common.Pattern.Singleton<ISN_LocalNotificationsController>.Instance.CancelAllLocalNotifications();
			}

			if (focusStatus)
			{
				// Regaining focus reruns Init, which applies the time spent away to all
				// countdowns.
				Init();
			}
			else
			{
				// Losing focus records the logout moment that the next Init measures from.
				_preLoginTime = UnbiasedTime.Instance.Now();
				StaticHelper.GetUserProfile ().setUserLastLogoutTime (UnbiasedTime.Instance.Now().ToString());
				Debug.Log ("Focus (false): " + UnbiasedTime.Instance.Now());

				NotificationTimeByFreeSpinWheel ();
				NotificationTimeByCoinFull ();
			}
		}
		// The profile is saved on every focus change, including before init has finished.
		StaticHelper.SaveUserProfile_Locally();
	}

	private void OnApplicationPause(bool pauseStatus) {
		StaticHelper.SaveUserProfile_Locally();
	}

	private void OnApplicationQuit() {
		isClosed = true;
		_preLoginTime = UnbiasedTime.Instance.Now();
		StaticHelper.GetUserProfile().setUserLastLogoutTime( UnbiasedTime.Instance.Now().ToString());
		// Quitting also stores the current ticks on player info entry 0.
		GameData.localPlayerInfoMap [(ObscuredInt)0].setUserLastLoginTick( UnbiasedTime.Instance.Now().Ticks); // Quit secure time
		Debug.Log ("Quit: " + UnbiasedTime.Instance.Now());

		StaticHelper.SaveUserProfile_Locally();
	}

	public void NotificationTimeByCoinFull () {
		// Cancels the previously stored notification first, so only the latest coin-full
		// notification stays pending.
		ResetNotificationTimeByCoinFull ();
		StaticHelper.GetUserProfile ().setUserNotificationTimeByCoinFull (_leaveNotificationTime);

		if (Application.platform == RuntimePlatform.Android) {
			int notificationId = SA.Common.Pattern.Singleton<AndroidNotificationManager>.Instance.ScheduleLocalNotification(GameLanguageManager.languageMap[100], GameLanguageManager.languageMap[5018], _leaveNotificationTime);
			// The id is kept in PlayerPrefs so ResetNotificationTimeByCoinFull can cancel it
			// later.
			PlayerPrefs.SetInt("NotificationTimeByCoinFull", notificationId);
			PlayerPrefs.Save();
			
		}

		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			// The handler removes itself when the schedule result arrives, so each subscription
			// handles one result.
			ISN_LocalNotificationsController.OnNotificationScheduleResult += ISN_LocalNotificationsController_OnNotificationScheduleResult;
			ISN_LocalNotification notification = new ISN_LocalNotification(DateTime.Now.AddSeconds(_leaveNotificationTime), GameLanguageManager.languageMap[5018], false);
			notification.Schedule();
			PlayerPrefs.SetInt("NotificationTimeByCoinFull", notification.Id);
			PlayerPrefs.Save();
		}
	}

	public void NotificationTimeByFreeSpinWheel () {
		ResetNotificationTimeByFreeSpinWheel ();
		ObscuredInt leaveNotificationTime = GameData.localFreeSpinWheelTime;
		ObscuredString notificationText = string.Empty;
		if (GameData.localFreeSpinWheelTime > 0) {
			leaveNotificationTime = GameData.localFreeSpinWheelTime;
			notificationText = GameLanguageManager.languageMap[5017];
		} else {
			// With no spin wheel countdown running, the notification is set 86400 seconds (one
			// day) ahead with different text.
			leaveNotificationTime = 24 * 60 * 60;
			notificationText = GameLanguageManager.languageMap[5022];
		}

		if (leaveNotificationTime > 0) {
			if (Application.platform == RuntimePlatform.Android) {
				int notificationId = SA.Common.Pattern.Singleton<AndroidNotificationManager>.Instance.ScheduleLocalNotification(GameLanguageManager.languageMap[100], notificationText, (int)leaveNotificationTime);
				PlayerPrefs.SetInt("NotificationTimeByFreeSpinWheel", notificationId);
				PlayerPrefs.Save();
				
			}
			
			if (Application.platform == RuntimePlatform.IPhonePlayer) {
				ISN_LocalNotificationsController.OnNotificationScheduleResult += ISN_LocalNotificationsController_OnNotificationScheduleResult;
				ISN_LocalNotification notification = new ISN_LocalNotification(DateTime.Now.AddSeconds(leaveNotificationTime), notificationText, false);
				notification.Schedule();
				PlayerPrefs.SetInt("NotificationTimeByFreeSpinWheel", notification.Id);
				PlayerPrefs.Save();
			}
		}
	}

	void ResetNotificationTimeByFreeSpinWheel () {
		if (PlayerPrefs.HasKey ("NotificationTimeByFreeSpinWheel")) {
			int id = PlayerPrefs.GetInt("NotificationTimeByFreeSpinWheel");
			// −1 marks that no notification is pending; it is written after every cancel.
			if (id != -1) {
				if (Application.platform == RuntimePlatform.Android) {
					SA.Common.Pattern.Singleton<AndroidNotificationManager>.Instance.CancelLocalNotification(id);
				}
				
				if (Application.platform == RuntimePlatform.IPhonePlayer) {
					SA.Common.Pattern.Singleton<ISN_LocalNotificationsController>.Instance.CancelLocalNotificationById(id);
				}
			}
			PlayerPrefs.SetInt ("NotificationTimeByFreeSpinWheel", -1);
			PlayerPrefs.Save ();
		}
	}

	void ResetNotificationTimeByCoinFull () {
		if (PlayerPrefs.HasKey ("NotificationTimeByCoinFull")) {
			int id = PlayerPrefs.GetInt("NotificationTimeByCoinFull");
			if (id != -1) {
				if (Application.platform == RuntimePlatform.Android) {
					SA.Common.Pattern.Singleton<AndroidNotificationManager>.Instance.CancelLocalNotification(id);
				}
				
				if (Application.platform == RuntimePlatform.IPhonePlayer) {
					SA.Common.Pattern.Singleton<ISN_LocalNotificationsController>.Instance.CancelLocalNotificationById(id);
				}
			}
			PlayerPrefs.SetInt ("NotificationTimeByCoinFull", -1);
			PlayerPrefs.Save ();
		}
	}
	
	private void ISN_LocalNotificationsController_OnNotificationScheduleResult(SA.Common.Models.Result obj) {
		ISN_LocalNotificationsController.OnNotificationScheduleResult -= ISN_LocalNotificationsController_OnNotificationScheduleResult;
	}
}
