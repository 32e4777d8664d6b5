/*
 * Decides when each of seventeen game achievements is earned and reports it to the platform's
 * achievement service. Awake stores the component in the static instance. LoginCheckAchievement
 * clears every unlock flag and then runs UnlockNativeAchievement once per achievement type; that
 * method is public, so other code can also check a single type at any time. On Android a reached
 * threshold unlocks the achievement through the GooglePlayManager singleton, while on iPhone it
 * goes to GameCenterManager as a percentage, with partial progress for some types. The flags stop
 * repeat submissions after completion until the next login check resets them, and on any other
 * platform nothing is sent.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class AchievementManager : MonoBehaviour {
	public static AchievementManager instance;

	/// <summary>
	/// Achievement identifiers, each passed unchanged to GooglePlayManager.UnlockAchievementById on
	/// Android and to GameCenterManager.SubmitAchievement on iPhone, so one string serves both
	/// services.
	/// </summary>
	private string _juniorLooterAchievementID = "YOUR_JUNIOR_LOOTER_ACHIEVEMENT_ID";
	private string _juniorLooter2AchievementID = "YOUR_JUNIOR_LOOTER_2_ACHIEVEMENT_ID";
	private string _seniorLooterAchievementID = "YOUR_SENIOR_LOOTER_ACHIEVEMENT_ID";
	private string _seniorLooter2AchievementID = "YOUR_SENIOR_LOOTER_2_ACHIEVEMENT_ID";
	private string _masterLooterAchievementID = "YOUR_MASTER_LOOTER_ACHIEVEMENT_ID";
	private string _masterLooter2AchievementID = "YOUR_MASTER_LOOTER_2_ACHIEVEMENT_ID";
	private string _masterLooter3AchievementID = "YOUR_MASTER_LOOTER_3_ACHIEVEMENT_ID";
	private string _iLoveBuddiesAchievementID = "YOUR_I_LOVE_BUDDIES_ACHIEVEMENT_ID";
	private string _carCollectorAchievementID = "YOUR_CAR_COLLECTOR_ACHIEVEMENT_ID";
	private string _richManAchievementID = "YOUR_RICH_MAN_ACHIEVEMENT_ID";
	private string _towerBuilderAchievementID = "YOUR_TOWER_BUILDER_ACHIEVEMENT_ID";
	private string _superGamblerAchievementID = "YOUR_SUPER_GAMBLER_ACHIEVEMENT_ID";
	private string _stockMasterAchievementID = "YOUR_STOCK_MASTER_ACHIEVEMENT_ID";
	private string _sicBoMasterAchievementID = "YOUR_SIC_BO_MASTER_ACHIEVEMENT_ID";
	private string _travelerAchievementID = "YOUR_TRAVELER_ACHIEVEMENT_ID";
	private string _slotMachineMasterAchievementID = "YOUR_SLOT_MACHINE_MASTER_ACHIEVEMENT_ID";
	private string _superKillerAchievementID = "YOUR_SUPER_KILLER_ACHIEVEMENT_ID";

	/// <summary>
	/// One flag per achievement, set only after a completed unlock is sent; while it is true, that
	/// achievement's case makes no check and no submission. ObscuredBool keeps the value in an
	/// obscured form in memory. The flags are not saved here, so they start false for every new
	/// instance.
	/// </summary>
	private ObscuredBool _hasUnlockJuniorLooter = false;
	private ObscuredBool _hasUnlockJuniorLooter2 = false;
	private ObscuredBool _hasUnlockSeniorLooter = false;
	private ObscuredBool _hasUnlockSeniorLooter2 = false;
	private ObscuredBool _hasUnlockMasterLooter = false;
	private ObscuredBool _hasUnlockMasterLooter2 = false;
	private ObscuredBool _hasUnlockMasterLooter3 = false;
	private ObscuredBool _hasUnlockILoveBuddy = false;
	private ObscuredBool _hasUnlockCarCollector = false;
	private ObscuredBool _hasUnlockRichMan = false;
	private ObscuredBool _hasUnlockTowerBuilder = false;
	private ObscuredBool _hasUnlockSuperGambler = false;
	private ObscuredBool _hasUnlockStockMaster = false;
	private ObscuredBool _hasUnlockSicBoMaster = false;
	private ObscuredBool _hasUnlockTraveler = false;
	private ObscuredBool _hasUnlockSlotMachineMaster = false;
	private ObscuredBool _hasUnlockSuperKiller = false;
	
	/// <summary>
	/// Each Awake overwrites the static instance, so if several AchievementManager objects exist,
	/// the last one to wake is the one other code reaches.
	/// </summary>
	void Awake() {
		instance = this;
	}

	/// <summary>
	/// The flags are cleared before the checks, so every achievement already met is sent again as
	/// complete on each login check. On iPhone, every unmet achievement that has a partial case
	/// also gets its current percentage. Each call reads only its own counters, so the order of the
	/// calls does not change the outcome.
	/// </summary>
	public void LoginCheckAchievement() {
		_hasUnlockJuniorLooter = false;
		_hasUnlockJuniorLooter2 = false;
		_hasUnlockSeniorLooter = false;
		_hasUnlockSeniorLooter2 = false;
		_hasUnlockMasterLooter = false;
		_hasUnlockMasterLooter2 = false;
		_hasUnlockMasterLooter3 = false;
		_hasUnlockILoveBuddy = false;
		_hasUnlockCarCollector = false;
		_hasUnlockRichMan = false;
		_hasUnlockTowerBuilder = false;
		_hasUnlockSuperGambler = false;
		_hasUnlockStockMaster = false;
		_hasUnlockSicBoMaster = false;
		_hasUnlockTraveler = false;
		_hasUnlockSlotMachineMaster = false;
		_hasUnlockSuperKiller = false;
		this.UnlockNativeAchievement(NativeAchievementType.JuniorLooter);
		this.UnlockNativeAchievement(NativeAchievementType.JuniorLooter2);
		this.UnlockNativeAchievement(NativeAchievementType.SeniorLooter);
		this.UnlockNativeAchievement(NativeAchievementType.SeniorLooter2);
		this.UnlockNativeAchievement(NativeAchievementType.MasterLooter);
		this.UnlockNativeAchievement(NativeAchievementType.MasterLooter2);
		this.UnlockNativeAchievement(NativeAchievementType.MasterLooter3);
		this.UnlockNativeAchievement(NativeAchievementType.ILoveBuddies);
		this.UnlockNativeAchievement(NativeAchievementType.CarCollector);
		this.UnlockNativeAchievement(NativeAchievementType.RichMan);
		this.UnlockNativeAchievement(NativeAchievementType.TowerBuilder);
		this.UnlockNativeAchievement(NativeAchievementType.SuperGambler);
		this.UnlockNativeAchievement(NativeAchievementType.StockMaster);
		this.UnlockNativeAchievement(NativeAchievementType.SicBoMaster);
		this.UnlockNativeAchievement(NativeAchievementType.Traveler);
		this.UnlockNativeAchievement(NativeAchievementType.SlotMachineMaster);
		this.UnlockNativeAchievement(NativeAchievementType.SuperKiller);
	}

	/// <summary>
	/// Runs the check for one achievement type on the current platform only; the Android and iPhone
	/// blocks are separate ifs. A type missing from a switch has no effect. A flag is set only in
	/// the branch that sends a full unlock, so a failed condition leaves it false and the next call
	/// checks again.
	/// </summary>
	public void UnlockNativeAchievement(NativeAchievementType in_type) {
		if (Application.platform == RuntimePlatform.Android) {
			switch (in_type) {
				case NativeAchievementType.JuniorLooter:
					// Level thresholds rise through the looter tiers as 5, 15, 30, 45, 60, 80 and
					// 100. Each tier is checked on its own, so at level 32 the first three tiers
					// unlock and SeniorLooter2 waits for level 45.
					if (!_hasUnlockJuniorLooter && GameData.level >= 5) {
						SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.UnlockAchievementById(this._juniorLooterAchievementID);
						_hasUnlockJuniorLooter = true;
					}
					break;
				case NativeAchievementType.JuniorLooter2:
					if (!_hasUnlockJuniorLooter2 && GameData.level >= 15) {
						SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.UnlockAchievementById(this._juniorLooter2AchievementID);
						_hasUnlockJuniorLooter2 = true;
					}
					break;
				case NativeAchievementType.SeniorLooter:
					if (!_hasUnlockSeniorLooter && GameData.level >= 30) {
						SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.UnlockAchievementById(this._seniorLooterAchievementID);
						_hasUnlockSeniorLooter = true;
					}
					break;
				case NativeAchievementType.SeniorLooter2:
					if (!_hasUnlockSeniorLooter2 && GameData.level >= 45) {
						SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.UnlockAchievementById(this._seniorLooter2AchievementID);
						_hasUnlockSeniorLooter2 = true;
					}
					break;
				case NativeAchievementType.MasterLooter:
					if (!_hasUnlockMasterLooter && GameData.level >= 60) {
						SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.UnlockAchievementById(this._masterLooterAchievementID);
						_hasUnlockMasterLooter = true;
					}
					break;
				case NativeAchievementType.MasterLooter2:
					if (!_hasUnlockMasterLooter2 && GameData.level >= 80) {
						SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.UnlockAchievementById(this._masterLooter2AchievementID);
						_hasUnlockMasterLooter2 = true;
					}
					break;
				case NativeAchievementType.MasterLooter3:
					if (!_hasUnlockMasterLooter3 && GameData.level >= 100) {
						SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.UnlockAchievementById(this._masterLooter3AchievementID);
						_hasUnlockMasterLooter3 = true;
					}
					break;
				case NativeAchievementType.ILoveBuddies:
					// Buddies, cars and towers each need an unlocked count of at least 5.
					if (!_hasUnlockILoveBuddy && GameData.UnlockedBuddyCount >= 5) {
						SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.UnlockAchievementById(this._iLoveBuddiesAchievementID);
						_hasUnlockILoveBuddy = true;
					}
					break;
				case NativeAchievementType.CarCollector:
					if (!_hasUnlockCarCollector && GameData.UnlockedCarCount >= 5) {
						SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.UnlockAchievementById(this._carCollectorAchievementID);
						_hasUnlockCarCollector = true;
					}
					break;
				case NativeAchievementType.RichMan:
					// Passes 100000 to GameData.HasEnoughCoin and unlocks when it returns true; no
					// coin total is read here.
					if (!_hasUnlockRichMan && GameData.HasEnoughCoin(100000L)) {
						SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.UnlockAchievementById(this._richManAchievementID);
						_hasUnlockRichMan = true;
					}
					break;
				case NativeAchievementType.TowerBuilder:
					if (!_hasUnlockTowerBuilder && GameData.UnlockedTowerCount >= 5) {
						SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.UnlockAchievementById(this._towerBuilderAchievementID);
						_hasUnlockTowerBuilder = true;
					}
					break;
				case NativeAchievementType.SuperGambler:
					// Adds the stock, sic bo and slot machine revenue counters, each cast to long
					// first, and needs 500000 in total. Example: 40000 stock + 140000 sic bo +
					// 320000 slot machine = 500000, which unlocks it.
					if (!_hasUnlockSuperGambler && (long)GameData.getCountingData(CountingDataType.StockRevenue) + (long)GameData.getCountingData(CountingDataType.SicBoGameRevenue) + (long)GameData.getCountingData(CountingDataType.SlotMachineRevenue) >= 500000) {
						SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.UnlockAchievementById(this._superGamblerAchievementID);
						_hasUnlockSuperGambler = true;
					}
					break;
				case NativeAchievementType.StockMaster:
					// The single-game thresholds are separate from the combined one above: stock
					// 50000, sic bo 150000 and slot machine 20000.
					if (!_hasUnlockStockMaster && (long)GameData.getCountingData(CountingDataType.StockRevenue) >= 50000) {
						SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.UnlockAchievementById(this._stockMasterAchievementID);
						_hasUnlockStockMaster = true;
					}
					break;
				case NativeAchievementType.SicBoMaster:
					if (!_hasUnlockSicBoMaster && (long)GameData.getCountingData(CountingDataType.SicBoGameRevenue) >= 150000) {
						SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.UnlockAchievementById(this._sicBoMasterAchievementID);
						_hasUnlockSicBoMaster = true;
					}
					break;
				case NativeAchievementType.SlotMachineMaster:
					if (!_hasUnlockSlotMachineMaster && (long)GameData.getCountingData(CountingDataType.SlotMachineRevenue) >= 20000) {
						SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.UnlockAchievementById(this._slotMachineMasterAchievementID);
						_hasUnlockSlotMachineMaster = true;
					}
					break;
				case NativeAchievementType.Traveler:
					// Traveler needs 150 visited cities and SuperKiller needs 10000 killed
					// enemies, both read from the counting data.
					if (!_hasUnlockTraveler && (long)GameData.getCountingData(CountingDataType.TotalVisitedCities) >= 150) {
						SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.UnlockAchievementById(this._travelerAchievementID);
						_hasUnlockTraveler = true;
					}
					break;
				case NativeAchievementType.SuperKiller:
					if (!_hasUnlockSuperKiller && (long)GameData.getCountingData(CountingDataType.TotalKilledEnemies) >= 10000) {
						SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.UnlockAchievementById(this._superKillerAchievementID);
						_hasUnlockSuperKiller = true;
					}
					break;
			}
		}
		// On iPhone every completion sends 100. Levels, buddies, cars, towers, cities and kills
		// also send partial progress while below their threshold. Partial sends leave the flag
		// false, so the next call sends an updated value.
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			switch (in_type) {
				case NativeAchievementType.JuniorLooter:
					if (!_hasUnlockJuniorLooter) {
						if (GameData.level >= 5) {
							// Game Center takes percent: 100 when done, and the partial
							// submissions below scale their fraction to percent. For example,
							// level 3 of 5 submits 60.
							GameCenterManager.SubmitAchievement(100, this._juniorLooterAchievementID, true);
							_hasUnlockJuniorLooter = true;
						} else {
							GameCenterManager.SubmitAchievement(100f*(float)GameData.level/5.0f, this._juniorLooterAchievementID, true);
						}
					}
					break;
				case NativeAchievementType.JuniorLooter2:
					if (!_hasUnlockJuniorLooter2) {
						if (GameData.level >= 15) {
							GameCenterManager.SubmitAchievement(100, this._juniorLooter2AchievementID, true);
							_hasUnlockJuniorLooter2 = true;
						} else {
							// Example: level 6 gives 100 * 6 / 15 = 40.
							GameCenterManager.SubmitAchievement(100f*(float)GameData.level/15.0f, this._juniorLooter2AchievementID, true);
						}
					}
					break;
				case NativeAchievementType.SeniorLooter:
					if (!_hasUnlockSeniorLooter) {
						if (GameData.level >= 30) {
							GameCenterManager.SubmitAchievement(100, this._seniorLooterAchievementID, true);
							_hasUnlockSeniorLooter = true;
						} else {
							GameCenterManager.SubmitAchievement(100f*(float)GameData.level/30.0f, this._seniorLooterAchievementID, true);
						}
					}
					break;
				case NativeAchievementType.SeniorLooter2:
					if (!_hasUnlockSeniorLooter2) {
						if (GameData.level >= 45) {
							GameCenterManager.SubmitAchievement(100, this._seniorLooter2AchievementID, true);
							_hasUnlockSeniorLooter2 = true;
						} else {
							GameCenterManager.SubmitAchievement(100f*(float)GameData.level/45.0f, this._seniorLooter2AchievementID, true);
						}
					}
					break;
				case NativeAchievementType.MasterLooter:
					if (!_hasUnlockMasterLooter) {
						if (GameData.level >= 60) {
							GameCenterManager.SubmitAchievement(100, this._masterLooterAchievementID, true);
							_hasUnlockMasterLooter = true;
						} else {
							// Example: level 45 gives 100 * 45 / 60 = 75.
							GameCenterManager.SubmitAchievement(100f*(float)GameData.level/60.0f, this._masterLooterAchievementID, true);
						}
					}
					break;
				case NativeAchievementType.MasterLooter2:
					if (!_hasUnlockMasterLooter2) {
						if (GameData.level >= 80) {
							GameCenterManager.SubmitAchievement(100, this._masterLooter2AchievementID, true);
							_hasUnlockMasterLooter2 = true;
						} else {
							// Example: level 20 gives 100 * 20 / 80 = 25.
							GameCenterManager.SubmitAchievement(100f*(float)GameData.level/80.0f, this._masterLooter2AchievementID, true);
						}
					}
					break;
				case NativeAchievementType.MasterLooter3:
					if (!_hasUnlockMasterLooter3) {
						if (GameData.level >= 100) {
							GameCenterManager.SubmitAchievement(100, this._masterLooter3AchievementID, true);
							_hasUnlockMasterLooter3 = true;
						} else {
							GameCenterManager.SubmitAchievement(100f*(float)GameData.level/100.0f, this._masterLooter3AchievementID, true);
						}
					}
					break;
				case NativeAchievementType.ILoveBuddies:
					if (!_hasUnlockILoveBuddy) {
						if (GameData.UnlockedBuddyCount >= 5) {
							GameCenterManager.SubmitAchievement(100, this._iLoveBuddiesAchievementID, true);
							_hasUnlockILoveBuddy = true;
						} else {
							// Example: 2 buddies gives 100 * 2 / 5 = 40; the car and tower cases
							// below use the same scale.
							GameCenterManager.SubmitAchievement(100f*(float)GameData.UnlockedBuddyCount/5.0f, this._iLoveBuddiesAchievementID, true);
						}
					}
					break;
				case NativeAchievementType.CarCollector:
					if (!_hasUnlockCarCollector) {
						if (GameData.UnlockedCarCount >= 5) {
							GameCenterManager.SubmitAchievement(100, this._carCollectorAchievementID, true);
							_hasUnlockCarCollector = true;
						} else {
							GameCenterManager.SubmitAchievement(100f*(float)GameData.UnlockedCarCount/5.0f, this._carCollectorAchievementID, true);
						}
					}
					break;
				case NativeAchievementType.RichMan:
					// RichMan has no partial case on iPhone, so nothing is sent until
					// HasEnoughCoin(100000L) returns true.
					if (!_hasUnlockRichMan && GameData.HasEnoughCoin(100000L)) {
						GameCenterManager.SubmitAchievement(100, this._richManAchievementID, true);
						_hasUnlockRichMan = true;
					}
					break;
				case NativeAchievementType.TowerBuilder:
					if (!_hasUnlockTowerBuilder) {
						if (GameData.UnlockedTowerCount >= 5) {
							GameCenterManager.SubmitAchievement(100, this._towerBuilderAchievementID, true);
							_hasUnlockTowerBuilder = true;
						} else {
							GameCenterManager.SubmitAchievement(100f*(float)GameData.UnlockedTowerCount/5.0f, this._towerBuilderAchievementID, true);
						}
					}
					break;
				case NativeAchievementType.SuperGambler:
					// The revenue achievements here, combined and single-game, send only 100 on
					// completion and nothing before it. They use the same thresholds as on
					// Android.
					if (!_hasUnlockSuperGambler && (long)GameData.getCountingData(CountingDataType.StockRevenue) + (long)GameData.getCountingData(CountingDataType.SicBoGameRevenue) + (long)GameData.getCountingData(CountingDataType.SlotMachineRevenue) >= 500000) {
						GameCenterManager.SubmitAchievement(100, this._superGamblerAchievementID, true);
						_hasUnlockSuperGambler = true;
					}
					break;
				case NativeAchievementType.StockMaster:
					if (!_hasUnlockStockMaster && (long)GameData.getCountingData(CountingDataType.StockRevenue) >= 50000) {
						GameCenterManager.SubmitAchievement(100, this._stockMasterAchievementID, true);
						_hasUnlockStockMaster = true;
					}
					break;
				case NativeAchievementType.SicBoMaster:
					if (!_hasUnlockSicBoMaster && (long)GameData.getCountingData(CountingDataType.SicBoGameRevenue) >= 150000) {
						GameCenterManager.SubmitAchievement(100, this._sicBoMasterAchievementID, true);
						_hasUnlockSicBoMaster = true;
					}
					break;
				case NativeAchievementType.SlotMachineMaster:
					if (!_hasUnlockSlotMachineMaster && (long)GameData.getCountingData(CountingDataType.SlotMachineRevenue) >= 20000) {
						GameCenterManager.SubmitAchievement(100, this._slotMachineMasterAchievementID, true);
						_hasUnlockSlotMachineMaster = true;
					}
					break;
				case NativeAchievementType.Traveler:
					if (!_hasUnlockTraveler) {
						if ((long)GameData.getCountingData(CountingDataType.TotalVisitedCities) >= 150) {
							GameCenterManager.SubmitAchievement(100, this._travelerAchievementID, true);
							_hasUnlockTraveler = true;
						} else {
							// The counter is cast to long first, then to float, before dividing.
							// For example, 45 cities / 150 gives 30.
							GameCenterManager.SubmitAchievement(100f*(float)(long)GameData.getCountingData(CountingDataType.TotalVisitedCities)/150.0f, this._travelerAchievementID, true);
						}
					}
					break;
				case NativeAchievementType.SuperKiller:
					if (!_hasUnlockSuperKiller) {
						if ((long)GameData.getCountingData(CountingDataType.TotalKilledEnemies) >= 10000) {
							GameCenterManager.SubmitAchievement(100, this._superKillerAchievementID, true);
							_hasUnlockSuperKiller = true;
						} else {
							// For example, 2500 kills gives 25. The flag stays false, so each
							// call resubmits progress until 10000 kills is reached.
							GameCenterManager.SubmitAchievement(100f*(float)(long)GameData.getCountingData(CountingDataType.TotalKilledEnemies)/10000.0f, this._superKillerAchievementID, true);
						}
					}
					break;
			}
		}
	}
}
