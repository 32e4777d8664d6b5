/*
 * Holds the player's runtime state as static members: currencies, level, floors, counters,
 * equipment, unlocks, teams and capture locations. Numeric progress values live in localValueMap
 * as strings that the getters decode through SpecialValue and the Add methods read, change and
 * write back. Other properties forward straight to the profile returned by
 * StaticHelper.GetUserProfile(). LoadSave must run first: it builds every map from defaults,
 * overlays the saved entries, passes each map to the matching profile setter and saves locally.
 * Until then localValueMap is empty, and any value getter throws KeyNotFoundException.
 */
using System.Collections.Generic;
using UnityEngine;
using DataObject;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Every member is static, so there is only one copy of this state for the whole game.
/// </summary>
public class GameData {

    public static CaptureMapPvpData capturePvpLocationData;

    /// <summary>
    /// Runtime-only values: nothing in this class reads them, and LoadSave neither sets nor
    /// restores them.
    /// </summary>
    public static ObscuredFloat tempTimeScale = 1.0f;
    public static ObscuredBool isAutoCallBoss = false;
    public static ObscuredInt policeAttentionValue = 0;

    /// <summary>
    /// Keyed by ItemDatabase id. LoadSave gives every item an int value of 0 and then restores
    /// saved values.
    /// </summary>
    public static Dictionary<ObscuredInt, UserSetting> localBonusPotionTimeMap = new Dictionary<ObscuredInt, UserSetting>();
    /// <summary>
    /// The gun, mask and bag maps are keyed by equipment id and get no defaults. They hold only
    /// what the save contains, and the localCurrent* properties index into them.
    /// </summary>
    public static Dictionary<ObscuredInt, UserItemEquipment> localGunMap = new Dictionary<ObscuredInt, UserItemEquipment>();
    public static Dictionary<ObscuredInt, UserItemEquipment> localMaskMap = new Dictionary<ObscuredInt, UserItemEquipment>();
    public static Dictionary<ObscuredInt, UserItemEquipment> localBagMap = new Dictionary<ObscuredInt, UserItemEquipment>();
    /// <summary>
    /// One entry per CountingDataType, keyed by its ordinal and holding a long. The counting
    /// methods at the end of the class read and write it.
    /// </summary>
    public static Dictionary<ObscuredInt, UserSetting> localCountingMap = new Dictionary<ObscuredInt, UserSetting>();

    /// <summary>
    /// Unlike the other maps, LoadSave does not rebuild this one field by field. It takes the saved
    /// dictionary as it is, or an empty one when there is none.
    /// </summary>
    public static Dictionary<ObscuredInt, UserBattleLog> localUserBattleLogMap = new Dictionary<ObscuredInt, UserBattleLog>();

    /// <summary>
    /// Keyed 0 to talentMap.Count-1. Only the isNew flag is loaded: slots 0 to 2 start as not new.
    /// </summary>
    public static Dictionary<ObscuredInt, UserUnlockItem> localTalentMap = new Dictionary<ObscuredInt, UserUnlockItem>();
    /// <summary>
    /// Three slots whose values default to their own index (0, 1, 2).
    /// </summary>
    public static Dictionary<ObscuredInt, UserSetting> localCurrentTalentIndexMap = new Dictionary<ObscuredInt, UserSetting>();
    /// <summary>
    /// Four capture location slots that LoadSave fills with placeholder players before applying
    /// saved ones.
    /// </summary>
    public static Dictionary<ObscuredInt, UserCaptureLocation> localCaptureLocation = new Dictionary<ObscuredInt, UserCaptureLocation>();
    /// <summary>
    /// Keyed by car id from GameDatabase.carMap. Car 0 starts unlocked, and every other car starts
    /// locked and marked new.
    /// </summary>
    public static Dictionary<ObscuredInt, UserUnlockItem> localCarMap = new Dictionary<ObscuredInt, UserUnlockItem>();
    /// <summary>
    /// 100 underground floors, each with a room map keyed 0 to 2. Floors 0 and 1 start unlocked.
    /// </summary>
    public static Dictionary<ObscuredInt, UserUnderground> localUndergroundMap = new Dictionary<ObscuredInt, UserUnderground>();
    /// <summary>
    /// Four teammate slots. An int value of -1 marks an empty slot.
    /// </summary>
    public static Dictionary<ObscuredInt, UserSetting> localCurrentTeammateMap = new Dictionary<ObscuredInt, UserSetting>();
    public static Dictionary<ObscuredInt, UserBuddy> localBuddyMap = new Dictionary<ObscuredInt, UserBuddy>();
    /// <summary>
    /// One entry per ValueType, keyed by the enum's int value. Each holds a string that
    /// SpecialValue converts to and from int or long.
    /// </summary>
    public static Dictionary<ObscuredInt, UserValue> localValueMap = new Dictionary<ObscuredInt, UserValue>();
    public static Dictionary<ObscuredInt, UserUnlockItem> localShopAdsItemMap = new Dictionary<ObscuredInt, UserUnlockItem>();
    /// <summary>
    /// Two stock entries, with starting values of 20 and 40.
    /// </summary>
    public static Dictionary<ObscuredInt, UserStock> localStockMap = new Dictionary<ObscuredInt, UserStock>();
    /// <summary>
    /// Twenty tower slots. Both itemId and assignId default to -1.
    /// </summary>
    public static Dictionary<ObscuredInt, UserUnlockItem> localTowerMap = new Dictionary<ObscuredInt, UserUnlockItem>();
    public static Dictionary<ObscuredInt, UserPlayerInfo> localPlayerInfoMap = new Dictionary<ObscuredInt, UserPlayerInfo>();
    /// <summary>
    /// Keyed by capture defender id. A defender starts unlocked only when its database unlockType
    /// is -1.
    /// </summary>
    public static Dictionary<ObscuredInt, UserUnlockItem> localCaptureDefenderMap = new Dictionary<ObscuredInt, UserUnlockItem>();
    /// <summary>
    /// Four team slots whose assignId is a capture defender id, or -1 when the slot is empty. Slot
    /// 0 defaults to defender 0.
    /// </summary>
    public static Dictionary<ObscuredInt, UserUnlockItem> localCaptureDefenderTeamMap = new Dictionary<ObscuredInt, UserUnlockItem>();

    /// <summary>
    /// Reads and writes the profile directly. AddLevel shows its unlock notices only once this
    /// index is at least 15.
    /// </summary>
    public static ObscuredInt localTutorialIndex {
        get {
            return StaticHelper.GetUserProfile().getUserTutorialIndex();
        }
        set {
            StaticHelper.GetUserProfile().setUserTutorialIndex(value);
        }
    }
     

    /// <summary>
    /// Decoded on every read from the Level entry, which defaults to 1 in LoadSave.
    /// </summary>
    public static ObscuredInt level {
        get {
            return SpecialValue.StringToIntValue(localValueMap[(ObscuredInt)(int)ValueType.Level].getStringValue());
        }
    }

    /// <summary>
    /// Both the displayed balance and the stored balance must cover the cost. For example, coin
    /// 500, displayCoin 300 and cost 400 gives false, because the display value can lag behind the
    /// stored one.
    /// </summary>
    public static ObscuredBool HasEnoughCoin(ObscuredLong in_value) {
        if ((long)displayCoin >= (long)in_value &&  (long)coin >= (long)in_value) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Same two-sided check for an int cost, with both balances compared as long.
    /// </summary>
    public static ObscuredBool HasEnoughCoin(ObscuredInt in_value) {
        if ((long)displayCoin >=  (int)in_value &&  (long)coin >=  (int)in_value) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Same rule as HasEnoughCoin: displayDiamond and the stored diamond count must both reach the
    /// cost.
    /// </summary>
    public static ObscuredBool HasEnoughDiamond(ObscuredInt in_value) {
        if ((int)displayDiamond >= (int)in_value &&  (int)diamond >= (int)in_value) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// The displayed and stored special points must both reach the cost.
    /// </summary>
    public static ObscuredBool HasEnoughSpecialPoint(ObscuredInt in_value) {
        if ((int)displaySpecialPoint >= (int)in_value && (int)specialPoint >= (int)in_value) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Starts from the boss DP for the current capture boss level. For each team slot with an
    /// assigned defender, it adds that defender's level times its database base DP. Example: boss
    /// DP 50, slot 0 holds defender 0 at level 3 with base DP 10, and the other slots are -1,
    /// giving 80. Throws KeyNotFoundException if an assigned id is in neither defender map.
    /// </summary>
    public static ObscuredInt TotalCaptureTeamDp {
        get {
            ObscuredInt totalCaptureTeamDp = Formula.getCaptureBossDP(captureBossLevel);
            foreach (UserUnlockItem data in GameData.localCaptureDefenderTeamMap.Values) {
                if((int)data.getAssignId() != -1) {
                    totalCaptureTeamDp += localCaptureDefenderMap[data.getAssignId()].getLevel() * GameDatabase.captureDefenderMap[data.getAssignId()].getBaseDp();
                }
            }
            return totalCaptureTeamDp;
        }
    }

    /// <summary>
    /// Stored as a long string, so the coin balance can go beyond the int range that the other
    /// currencies use.
    /// </summary>
    public static ObscuredLong coin {
        get {
            return SpecialValue.StringToLongValue(localValueMap[(ObscuredInt)(int)ValueType.Coin].getStringValue());
        }
    }

    public static ObscuredInt diamond {
        get {
            return SpecialValue.StringToIntValue(localValueMap[(ObscuredInt)(int)ValueType.Diamond].getStringValue());
        }
    }

    public static ObscuredInt specialPoint {
        get {
            return SpecialValue.StringToIntValue(localValueMap[(ObscuredInt)(int)ValueType.SpecialPoint].getStringValue());
        }
    }

    public static ObscuredInt exp {
        get {
            return SpecialValue.StringToIntValue(localValueMap[(ObscuredInt)(int)ValueType.Exp].getStringValue());
        }
    }

    /// <summary>
    /// The boss level defaults to 1 and the max boss level to 10 in LoadSave. Only
    /// AddCaptureBossMaxLevel clamps, to Formula.maxCaptureBossLevel.
    /// </summary>
    public static ObscuredInt captureBossLevel {
        get {
            return SpecialValue.StringToIntValue(localValueMap[(ObscuredInt)(int)ValueType.CaptureBossLevel].getStringValue());
        }
    }

    public static ObscuredInt captureBossMaxLevel {
        get {
            return SpecialValue.StringToIntValue(localValueMap[(ObscuredInt)(int)ValueType.CaptureMaxBossLevel].getStringValue());
        }
    }

    public static ObscuredInt captureAttackPoint {
        get {
            return SpecialValue.StringToIntValue(localValueMap[(ObscuredInt)(int)ValueType.CaptureAttackPoint].getStringValue());
        }
    }

    /// <summary>
    /// UI-facing balances. LoadSave sets them from the stored values, ResetCoinToZero zeroes
    /// displayCoin, and AddExp's tweens write displayExp as a whole percentage.
    /// </summary>
    public static ObscuredLong displayCoin;
    public static ObscuredInt displayDiamond, displaySpecialPoint, displayExp;

    /// <summary>
    /// Reading this has a side effect. Each get increments the profile's counter, stores it and
    /// returns the new value: a stored 7 returns 8 and leaves 8 saved. Reading it twice therefore
    /// uses up two ids.
    /// </summary>
    public static ObscuredInt localAssetEquipmentUID {
        get {
            ObscuredInt temp = StaticHelper.GetUserProfile().getUserAssetEquipmentUID();
            temp++;
            StaticHelper.GetUserProfile().setUserAssetEquipmentUID(temp);
            return temp;
        }
    }

    /// <summary>
    /// This property and the other pass-throughs below keep no copy here. Every get and set goes to
    /// whatever profile StaticHelper.GetUserProfile() returns at call time.
    /// </summary>
    public static ObscuredInt localFreeSpinWheelTime {
        get {
            return StaticHelper.GetUserProfile().getUserFreeSpinWheelTime();
        }
        set {
            StaticHelper.GetUserProfile().setUserFreeSpinWheelTime(value);
        }
    }

    public static ObscuredInt localShopAdsOfferTime {
        get {
            return StaticHelper.GetUserProfile().getUserShopAdsOfferTime();
        }
        set {
            StaticHelper.GetUserProfile().setUserShopAdsOfferTime(value);
        }
    }

    public static ObscuredInt localDailyRewardTime {
        get {
            return StaticHelper.GetUserProfile().getUserDailyRewardTime();
        }
        set {
            StaticHelper.GetUserProfile().setUserDailyRewardTime(value);
        }
    }

    public static ObscuredInt localDailyRewardDay {
        get {
            return StaticHelper.GetUserProfile().getUserDailyRewardDay();
        }
        set {
            StaticHelper.GetUserProfile().setUserDailyRewardDay(value);
        }
    }

    /// <summary>
    /// Counts buddies flagged unlocked. A null map gives 0.
    /// </summary>
    public static ObscuredInt UnlockedBuddyCount {
        get {
            ObscuredInt count = 0;
            if(localBuddyMap != null) {
                foreach (UserBuddy data in localBuddyMap.Values) {
                    if(data.getHasUnlocked()) {
                        count++;
                    }
                }
            }
            return count;
        }
    }

    /// <summary>
    /// Counts cars flagged unlocked. A fresh load gives 1, because car 0 is unlocked by default.
    /// </summary>
    public static ObscuredInt UnlockedCarCount {
        get {
            ObscuredInt count = 0;
            if (localCarMap != null) {
                foreach (UserUnlockItem data in localCarMap.Values) {
                    if (data.getHasUnlocked()) {
                        count++;
                    }
                }
            }
            return count;
        }
    }

    /// <summary>
    /// Counts every tower slot flagged unlocked, wherever it sits. localCurrentTowerMaxFloor
    /// instead stops at the first locked slot.
    /// </summary>
    public static ObscuredInt UnlockedTowerCount {
        get {
            ObscuredInt count = 0;
            if (localTowerMap != null) {
                foreach (UserUnlockItem data in localTowerMap.Values) {
                    if (data.getHasUnlocked()) {
                        count++;
                    }
                }
            }
            return count;
        }
    }

    /// <summary>
    /// The stored current car id. LoadSave does not check it against localCarMap.
    /// </summary>
    public static ObscuredInt localCurrentCar {
        get {
            return StaticHelper.GetUserProfile().getUserCurrentCar();
        }

        set {
            StaticHelper.GetUserProfile().setUserCurrentCar(value);
        }
    }

    /// <summary>
    /// Decoded from localValueMap, with a default of 1. topFloor below is a separate value held in
    /// the profile, and the floor setters here never update it.
    /// </summary>
    public static ObscuredInt currentFloor {
        get {
            return SpecialValue.StringToIntValue(localValueMap[(ObscuredInt)(int)ValueType.CurrentFloor].getStringValue());
        }
    }

    public static ObscuredInt topFloor {
        get {
            return StaticHelper.GetUserProfile().getUserTopFloor();
        }

        set {
            StaticHelper.GetUserProfile().setUserTopFloor(value);
        }
    }

    /// <summary>
    /// Reads and writes the profile's current target count.
    /// </summary>
    public static ObscuredInt targetShopCount {
        get {
            return StaticHelper.GetUserProfile().getUserCurrentTargetCount();
        }

        set {
            StaticHelper.GetUserProfile().setUserCurrentTargetCount(value);
        }
    }

    public static ObscuredInt localGameLanguage {
        get {
            return StaticHelper.GetUserProfile().getUserGameLanguage();
        }
        set {
            StaticHelper.GetUserProfile().setUserGameLanguage(value);
        }
    }

    /// <summary>
    /// The audio and graphics toggles below are plain profile pass-throughs. Nothing in this class
    /// acts on a change.
    /// </summary>
    public static ObscuredBool localMusic {
        get {
            return StaticHelper.GetUserProfile().getUserMusic();
        }
        set {
            StaticHelper.GetUserProfile().setUserMusic(value);
        }
    }

    public static ObscuredBool localSound {
        get {
            return StaticHelper.GetUserProfile().getUserSound();
        }
        set {
            StaticHelper.GetUserProfile().setUserSound(value);
        }
    }

    public static ObscuredBool localOnEffect {
        get {
            return StaticHelper.GetUserProfile().getUserSettingOnEffect();
        }
        set {
            StaticHelper.GetUserProfile().setUserSettingOnEffect(value);
        }
    }

    public static ObscuredBool localOnCityProps {
        get {
            return StaticHelper.GetUserProfile().getUserSettingOnCityProps();
        }
        set {
            StaticHelper.GetUserProfile().setUserSettingOnCityProps(value);
        }
    }

    public static ObscuredBool localOnCityTraffic {
        get {
            return StaticHelper.GetUserProfile().getUserSettingOnCityTraffic();
        }
        set {
            StaticHelper.GetUserProfile().setUserSettingOnCityTraffic(value);
        }
    }

    public static ObscuredBool localOnShadow {
        get {
            return StaticHelper.GetUserProfile().getUserSettingOnShadow();
        }
        set {
            StaticHelper.GetUserProfile().setUserSettingOnShadow(value);
        }
    }

    /// <summary>
    /// Looks up the profile's current gun id in localGunMap. Throws KeyNotFoundException when that
    /// id is not loaded, for example when the save has no guns.
    /// </summary>
    public static UserItemEquipment localCurrentGun {
        get {
            return localGunMap[StaticHelper.GetUserProfile().getUserCurrentGun()];
        }
    }

    /// <summary>
    /// Same lookup as localCurrentGun, using the profile's current mask id in localMaskMap.
    /// </summary>
    public static UserItemEquipment localCurrentMask {
        get {
            return localMaskMap[StaticHelper.GetUserProfile().getUserCurrentMask()];
        }
    }

    /// <summary>
    /// Same lookup, using the profile's current bag id in localBagMap.
    /// </summary>
    public static UserItemEquipment localCurrentBag {
        get {
            return localBagMap[StaticHelper.GetUserProfile().getUserCurrentBag()];
        }
    }

    /// <summary>
    /// Counts unlocked floors in enumeration order and stops at the first locked one, so only a
    /// leading run of unlocked floors counts. With the defaults (floors 0 and 1 unlocked) the
    /// result is 2.
    /// </summary>
    public static ObscuredInt localCurrentUndergroundMaxFloor {
        get {
            ObscuredInt count = 0;
            foreach (UserUnderground data in GameData.localUndergroundMap.Values) {
                if (data.getHasUnlocked()) {
                    count++;
                } else {
                    break;
                }
            }
            return count;
        }
    }

    /// <summary>
    /// The count starts at 1, not 0. No unlocked leading slots gives 1, and three leading unlocked
    /// slots give 4.
    /// </summary>
    public static ObscuredInt localCurrentTowerMaxFloor {
        get {
            ObscuredInt count = 1;
            foreach (UserUnlockItem data in GameData.localTowerMap.Values) {
                if (data.getHasUnlocked()) {
                    count++;
                } else {
                    break;
                }
            }
            return count;
        }
    }

    /// <summary>
    /// Refreshes the car and tower bonuses on the player before reading the total, so the value
    /// reflects the current unlocks. Returns 0 when no BattleManager exists.
    /// </summary>
    public static ObscuredFloat localCoinBonus {
        get {
            if (BattleManager.instance != null) {
                BattleManager.instance.RefreshCarBonus();
                BattleManager.instance.RefreshTowerBonus();
                return BattleManager.instance.player.currnetCoinBonus;
            }
            return 0.0f;
        }
    }

    /// <summary>
    /// Refreshes the same car and tower bonuses as localCoinBonus, then returns the player's
    /// offline coin bonus, or 0 without a BattleManager.
    /// </summary>
    public static ObscuredFloat localOfflineCoinBonus {
        get {
            if (BattleManager.instance != null) {
                BattleManager.instance.RefreshCarBonus();
                BattleManager.instance.RefreshTowerBonus();
                return BattleManager.instance.player.currentOfflineCoinBonus;
            }
            return 0.0f;
        }
    }

    /// <summary>
    /// Only the potion bonus is refreshed before the player's exp bonus is read.
    /// </summary>
    public static ObscuredFloat localExpBonus {
        get {
            if (BattleManager.instance != null) {
                BattleManager.instance.RefreshPotionBonus();
                return BattleManager.instance.player.currentExpBonus;
            }
            return 0.0f;
        }
    }

    /// <summary>
    /// Only the tower bonus is refreshed before the player's special point bonus is read.
    /// </summary>
    public static ObscuredFloat localSpecialPointBonus {
        get {
            if (BattleManager.instance != null) {
                BattleManager.instance.RefreshTowerBonus();
                return BattleManager.instance.player.currentSpecialPointBonus;
            }
            return 0.0f;
        }
    }

    /// <summary>
    /// The int overload casts to EquipmentType and defers to the enum version below.
    /// </summary>
    public static ObscuredInt getLocalEquipmentId(ObscuredInt in_type) {
        return getLocalEquipmentId((EquipmentType)(int)in_type);
    }

    /// <summary>
    /// TryGetValue overwrites the item created on the line above. The result is the slot's assigned
    /// defender id: -1 when the slot is empty, and also -1 when the slot index does not exist.
    /// </summary>
    public static ObscuredInt getCaptureTeamIndex(ObscuredInt in_index) {
        UserUnlockItem data = new UserUnlockItem();
        if (localCaptureDefenderTeamMap.TryGetValue(in_index, out data)) {
            return data.getAssignId();
        }
        return -1;
    }

    /// <summary>
    /// Walks the leading run of unlocked floors, in the same way as
    /// localCurrentUndergroundMaxFloor. It counts every room whose item id equals in_type. Example:
    /// floors 0 and 1 unlocked, with item 4 in floor 0 room 1 and in floor 1 room 2, gives 2 for
    /// type 4.
    /// </summary>
    public static ObscuredInt getUndergroundBonusTypeTotalCount(ObscuredInt in_type) {
        ObscuredInt count = 0;

        foreach (UserUnderground data in GameData.localUndergroundMap.Values) {
            if (data.getHasUnlocked()) {
                // Rooms are read by key from 0 to Count-1, which matches the 0 to 2 keys that
                // LoadSave creates for each floor.
                for(int iii = 0;iii < data.getUserRoomMap().Count;iii++) {
                    if((int)data.getUserRoomMap()[iii].getItemId() == (int)in_type) {
                        count++;
                    }
                }
            } else {
                break;
            }
        }

        return count;
    }

    /// <summary>
    /// Returns the id of the currently equipped item of that type, or -1 for any type other than
    /// Gun, Mask or Bag.
    /// </summary>
    public static ObscuredInt getLocalEquipmentId(EquipmentType in_type) {
        switch (in_type) {
            case EquipmentType.Gun:
            return localCurrentGun.getId();
            case EquipmentType.Mask:
            return localCurrentMask.getId();
            case EquipmentType.Bag:
            return localCurrentBag.getId();
        }
        return -1;
    }

    /// <summary>
    /// Casts to EquipmentType and defers to the enum overload.
    /// </summary>
    public static void setLocalEquipmentId(ObscuredInt in_type, ObscuredInt in_id) {
        setLocalEquipmentId((EquipmentType)(int)in_type, in_id);
    }

    /// <summary>
    /// Only updates the profile's current-item id. A type other than Gun, Mask or Bag changes
    /// nothing, and the id is not checked against the equipment maps.
    /// </summary>
    public static void setLocalEquipmentId(EquipmentType in_type, ObscuredInt in_id) {
        switch (in_type) {
            case EquipmentType.Gun:
            StaticHelper.GetUserProfile().setUserCurrentGun(in_id);
            break;
            case EquipmentType.Mask:
            StaticHelper.GetUserProfile().setUserCurrentMask(in_id);
            break;
            case EquipmentType.Bag:
            StaticHelper.GetUserProfile().setUserCurrentBag(in_id);
            break;
        }
    }

    /// <summary>
    /// Overwrites the floor directly with no bounds, unlike AddCurrentFloor, which adds to the
    /// current value.
    /// </summary>
    public static void SetCurrentFloor(ObscuredInt in_value) {
        localValueMap[(ObscuredInt)(int)ValueType.CurrentFloor].setStringValue(SpecialValue.IntValueToString(in_value));
    }

    /// <summary>
    /// Adds to the boss level with no cap. Only the max boss level below is clamped.
    /// </summary>
    public static void AddCaptureBossLevel(ObscuredInt in_value) {
        ObscuredInt value = (captureBossLevel + in_value);
        localValueMap[(ObscuredInt)(int)ValueType.CaptureBossLevel].setStringValue(SpecialValue.IntValueToString(value));
    }

    /// <summary>
    /// The sum is clamped to Formula.maxCaptureBossLevel. Example: a max of 10 plus 5 with a cap of
    /// 12 stores 12.
    /// </summary>
    public static void AddCaptureBossMaxLevel(ObscuredInt in_value) {
        ObscuredInt value = (captureBossMaxLevel + in_value);
        if ((int)value > (int)Formula.maxCaptureBossLevel) value = Formula.maxCaptureBossLevel;
        localValueMap[(ObscuredInt)(int)ValueType.CaptureMaxBossLevel].setStringValue(SpecialValue.IntValueToString(value));
    }

    /// <summary>
    /// Read-modify-write on the capture attack point entry, with no bounds applied.
    /// </summary>
    public static void AddCaptureAttackPoint(ObscuredInt in_value) {
        ObscuredInt value = (captureAttackPoint + in_value);
        localValueMap[(ObscuredInt)(int)ValueType.CaptureAttackPoint].setStringValue(SpecialValue.IntValueToString(value));
    }

    /// <summary>
    /// Adds to the current floor with no bounds, and leaves topFloor unchanged.
    /// </summary>
    public static void AddCurrentFloor(ObscuredInt in_value) {
        ObscuredInt value = (currentFloor + in_value);
        localValueMap[(ObscuredInt)(int)ValueType.CurrentFloor].setStringValue(SpecialValue.IntValueToString(value));
    }

    /// <summary>
    /// Stores coin plus in_value as a long string. displayCoin is not changed here, so
    /// HasEnoughCoin keeps using the old displayed amount until something else updates it.
    /// </summary>
    public static void AddCoin(ObscuredLong in_value) {
        ObscuredLong value = (coin + in_value);
        localValueMap[(ObscuredInt)(int)ValueType.Coin].setStringValue(SpecialValue.LongValueToString(value));

        // Both UI singletons must exist when coin changes, because their instances are called
        // without a null check.
        TeammateViewHandler.instance.CheckEnoughToLevelUpEquipment();
        MenuManager.instance.CheckEnoughToLevelUpEquipment();
    }

    /// <summary>
    /// Unlike AddCoin, sets both the stored and the displayed coin to 0, then runs the same
    /// equipment checks.
    /// </summary>
    public static void ResetCoinToZero() {
        ObscuredLong value = 0;
        localValueMap[(ObscuredInt)(int)ValueType.Coin].setStringValue(SpecialValue.LongValueToString(value));
        displayCoin = 0;
        TeammateViewHandler.instance.CheckEnoughToLevelUpEquipment();
        MenuManager.instance.CheckEnoughToLevelUpEquipment();
    }

    /// <summary>
    /// Changes only the stored diamond count. displayDiamond and the UI are not touched.
    /// </summary>
    public static void AddDiamond(ObscuredInt in_value) {
        ObscuredInt value = (diamond + in_value);
        localValueMap[(ObscuredInt)(int)ValueType.Diamond].setStringValue(SpecialValue.IntValueToString(value));
    }

    /// <summary>
    /// Unlike AddLevel, writes the sum with no max-level check, and runs no effect, notice or
    /// achievement call.
    /// </summary>
    public static void TestAddLevel(ObscuredInt in_value) {
        ObscuredInt value = (level + in_value);
        localValueMap[(ObscuredInt)(int)ValueType.Level].setStringValue(SpecialValue.IntValueToString(value));
    }

    /// <summary>
    /// The new level is applied only when it is at most Formula.maxCharacterLevel. A larger result
    /// leaves the level and everything else unchanged.
    /// </summary>
    public static void AddLevel(ObscuredInt in_value) {
        ObscuredInt value = (level + in_value);
        if ((int)value <= (int)Formula.maxCharacterLevel) {
            localValueMap[(ObscuredInt)(int)ValueType.Level].setStringValue(SpecialValue.IntValueToString(value));
            VisualEffectManager.instance.LevelUpPSEffect();
            NoticeManager.instance.AddNoticeList(NoticeType.Levelup, value);

            // All seven achievement ids are submitted on every level-up, whatever the new level
            // is.
            AchievementManager.instance.UnlockNativeAchievement(NativeAchievementType.JuniorLooter);
            AchievementManager.instance.UnlockNativeAchievement(NativeAchievementType.JuniorLooter2);

            AchievementManager.instance.UnlockNativeAchievement(NativeAchievementType.SeniorLooter);
            AchievementManager.instance.UnlockNativeAchievement(NativeAchievementType.SeniorLooter2);

            AchievementManager.instance.UnlockNativeAchievement(NativeAchievementType.MasterLooter);
            AchievementManager.instance.UnlockNativeAchievement(NativeAchievementType.MasterLooter2);
            AchievementManager.instance.UnlockNativeAchievement(NativeAchievementType.MasterLooter3);

            // The three loops rely on each database map enumerating in ascending unlock level.
            // Each loop stops at the first entry above the new level, and only an exact match
            // raises a tip and notice. Example: unlock levels 1, 5 and 10 with a new level of 5
            // announce only the level-5 entry, then stop at 10.
            if((int)localTutorialIndex >= 15) {
                foreach (CarDatabase data in GameDatabase.carMap.Values) {
                    if ((int)value >= (int)data.getUnlockLevel()) {
                        if ((int)value == (int)data.getUnlockLevel()) {
                            InterfaceManager.instance.EnableTopButtonTips(TopUIViewType.Car);
                            NoticeManager.instance.AddNoticeList(NoticeType.NewCar, data.getId());
                        } 
                    } else {
                        break;
                    }
                }
                foreach (BuddyDatabase data in GameDatabase.buddyMap.Values) {
                    if ((int)value >= (int)data.getUnlockLevel()) {
                        if ((int)value == (int)data.getUnlockLevel()) {
                            InterfaceManager.instance.EnableTopButtonTips(TopUIViewType.Buddy);
                            NoticeManager.instance.AddNoticeList(NoticeType.NewBuddy, data.getId());
                        }
                    } else {
                        break;
                    }
                }
                // The talent loop uses getUnlockedLevel instead of getUnlockLevel, but follows the
                // same stop-at-first-higher rule.
                foreach (TalentDatabase data in GameDatabase.talentMap.Values) {
                    if ((int)value >= (int)data.getUnlockedLevel()) {
                        if ((int)value == (int)data.getUnlockedLevel()) {
                            InterfaceManager.instance.EnableTopButtonTips(TopUIViewType.Talent);
                            NoticeManager.instance.AddNoticeList(NoticeType.NewTalent, data.getId());
                        }
                    } else {
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Changes the stored value only. displaySpecialPoint is left as it was.
    /// </summary>
    public static void AddSpecialPoint(ObscuredInt in_value) {
        ObscuredInt value = (specialPoint + in_value);
        localValueMap[(ObscuredInt)(int)ValueType.SpecialPoint].setStringValue(SpecialValue.IntValueToString(value));
    }

    /// <summary>
    /// Does nothing at max level. Otherwise it stores the new exp and cancels any running tweens on
    /// the exp text and bar, so the animation started here does not compete with an earlier one.
    /// </summary>
    public static void AddExp(ObscuredInt in_exp) {
        if ((int)level < (int)Formula.maxCharacterLevel) {
            ObscuredInt value = (exp + in_exp);
            localValueMap[(ObscuredInt)(int)ValueType.Exp].setStringValue(SpecialValue.IntValueToString(value));
            LeanTween.cancel(InterfaceManager.instance.expText.gameObject);
            LeanTween.cancel(InterfaceManager.instance.expBar.gameObject);
            // Level-up path: the bar and percentage animate to full over 0.3 s. Any exp above the
            // threshold is discarded, because exp is reset to 0 afterwards: 130 exp against a need
            // of 100 ends at the next level with 0 exp.
            if ((int)exp >= (int)Formula.getCharacterNextLevelExp()) {
                LeanTween.value(InterfaceManager.instance.expBar.gameObject, InterfaceManager.instance.expBar.fillAmount, 1, 0.3f).setOnUpdate((float in_float) => {
                    InterfaceManager.instance.expBar.fillAmount = in_float;
                });
                // The text tween starts from the bar's fill before the bar tween has moved, so
                // both animate over the same range.
                LeanTween.value(InterfaceManager.instance.expText.gameObject, InterfaceManager.instance.expBar.fillAmount, 1, 0.3f).setOnUpdate((float in_float) => {
                    displayExp = Mathf.FloorToInt(in_float * 100);
                    InterfaceManager.instance.expText.text = displayExp.ToString() + " %";
                }).setOnComplete(() => {
                    // Runs when the text tween completes. AddLevel comes first, so the threshold
                    // for the next level applies afterwards. Exp is still reset to 0 even if
                    // AddLevel declines at max level.
                    AddLevel(1);
                    localValueMap[(ObscuredInt)(int)ValueType.Exp].setStringValue(SpecialValue.IntValueToString(0));
                    InterfaceManager.instance.expText.text = "0 %";
                    InterfaceManager.instance.levelText.text = level.ToString();
                    InterfaceManager.instance.expBar.fillAmount = 0;
                });
            } else {
                // Float division gives the bar fraction: 30 exp of 120 needed gives 0.25, and the
                // text tweens to 25 %. Integer division would give 0.
                ObscuredFloat expFill = ((float)(int)exp / (float)(int)Formula.getCharacterNextLevelExp());
                LeanTween.value(InterfaceManager.instance.expBar.gameObject, InterfaceManager.instance.expBar.fillAmount, expFill, 0.3f).setOnUpdate((float in_float) => {
                    InterfaceManager.instance.expBar.fillAmount = in_float;
                });
                LeanTween.value(InterfaceManager.instance.expText.gameObject, InterfaceManager.instance.expBar.fillAmount, expFill, 0.3f).setOnUpdate((float in_float) => {
                    displayExp = Mathf.FloorToInt(in_float * 100);
                    InterfaceManager.instance.expText.text = displayExp.ToString() + " %";
                });
            }
        }
    }

    /// <summary>
    /// Casts the int to ConsumeItemType and defers to the enum overload.
    /// </summary>
    public static ObscuredInt getConsumeItemValue(ObscuredInt in_type) {
        return getConsumeItemValue((ConsumeItemType)(int)in_type);
    }

    /// <summary>
    /// Each handled potion type maps to its own ValueType entry. Any other type returns 0.
    /// </summary>
    public static ObscuredInt getConsumeItemValue(ConsumeItemType in_type) {
        switch (in_type) {
            case ConsumeItemType.RespawningPotion:
            return SpecialValue.StringToIntValue(localValueMap[(ObscuredInt)(int)ValueType.RespawningPotion].getStringValue());
            case ConsumeItemType.ExpBonusPotion:
            return SpecialValue.StringToIntValue(localValueMap[(ObscuredInt)(int)ValueType.ExpBonusPotion].getStringValue());
            case ConsumeItemType.AttackBonusPotion:
            return SpecialValue.StringToIntValue(localValueMap[(ObscuredInt)(int)ValueType.AttackBonusPotion].getStringValue());
            case ConsumeItemType.DefenseBonusPotion:
            return SpecialValue.StringToIntValue(localValueMap[(ObscuredInt)(int)ValueType.DefenseBonusPotion].getStringValue());
            case ConsumeItemType.TalentBonusPotion:
            return SpecialValue.StringToIntValue(localValueMap[(ObscuredInt)(int)ValueType.TalentBonusPotion].getStringValue());
        }
        return 0;
    }

    /// <summary>
    /// Casts the int to ConsumeItemType and defers to the enum overload.
    /// </summary>
    public static void AddConsumeItemValue(ObscuredInt in_type, ObscuredInt in_value) {
        AddConsumeItemValue((ConsumeItemType)(int)in_type, in_value);
    }

    /// <summary>
    /// Reads the current count through getConsumeItemValue, so an unhandled type computes 0 +
    /// in_value and then writes nothing. Negative amounts are stored as they are.
    /// </summary>
    public static void AddConsumeItemValue(ConsumeItemType in_type, ObscuredInt in_value) {
        ObscuredInt value = (getConsumeItemValue(in_type) + in_value);
        switch (in_type) {
            case ConsumeItemType.RespawningPotion:
            localValueMap[(ObscuredInt)(int)ValueType.RespawningPotion].setStringValue(SpecialValue.IntValueToString(value));
            break;
            case ConsumeItemType.ExpBonusPotion:
            localValueMap[(ObscuredInt)(int)ValueType.ExpBonusPotion].setStringValue(SpecialValue.IntValueToString(value));
            break;
            case ConsumeItemType.AttackBonusPotion:
            localValueMap[(ObscuredInt)(int)ValueType.AttackBonusPotion].setStringValue(SpecialValue.IntValueToString(value));
            break;
            case ConsumeItemType.DefenseBonusPotion:
            localValueMap[(ObscuredInt)(int)ValueType.DefenseBonusPotion].setStringValue(SpecialValue.IntValueToString(value));
            break;
            case ConsumeItemType.TalentBonusPotion:
            localValueMap[(ObscuredInt)(int)ValueType.TalentBonusPotion].setStringValue(SpecialValue.IntValueToString(value));
            break;
        }
    }

    /// <summary>
    /// Rebuilds every local map in the same pattern: create defaults, overlay the saved profile
    /// entries, then pass the map back to the profile. A saved entry whose id is missing from the
    /// defaults throws KeyNotFoundException and stops the load part way.
    /// </summary>
    public static void LoadSave() {
        Debug.Log("<b><color=green>[Start to Load Save.....]</color></b>");

        // One entry for each loop index 0 to N-1, cast to ValueType, so the enum's values must run
        // 0 to N-1. Level, CurrentFloor and CaptureBossLevel start at 1, CaptureMaxBossLevel at
        // 10, and the rest at 0.
        localValueMap = new Dictionary<ObscuredInt, UserValue>();
        for(int iii = 0; iii < Enum.GetValues(typeof(ValueType)).Length; iii++) {
            UserValue data = new UserValue();
            data.setId(iii);
            switch ((ValueType)iii) {
                case ValueType.Diamond:
                data.setStringValue(SpecialValue.LongValueToString(0));
                break;
                case ValueType.Level:
                data.setStringValue(SpecialValue.IntValueToString(1));
                break;
                case ValueType.CurrentFloor:
                data.setStringValue(SpecialValue.IntValueToString(1));
                break;
                case ValueType.CaptureBossLevel:
                data.setStringValue(SpecialValue.IntValueToString(1));
                break;
                case ValueType.CaptureMaxBossLevel:
                data.setStringValue(SpecialValue.IntValueToString(10));
                break;
                default:
                data.setStringValue(SpecialValue.IntValueToString(0));
                break;
            }
            localValueMap.Add(iii, data);
        }

        // Overlays the saved strings by id, and logs each value.
        if (StaticHelper.GetUserProfile().getUserValue() != null) {
            foreach (UserValue data in StaticHelper.GetUserProfile().getUserValue().Values) {
                localValueMap[data.getId()].setStringValue(data.getStringValue());
                Debug.Log("data.getStringValue(): " + data.getStringValue());
            }
        }
        StaticHelper.GetUserProfile().setUserValue(localValueMap);
        // The display values are seeded after the overlay, so they start equal to the loaded
        // values.
        displayCoin = coin;
        displayDiamond = diamond;
        displaySpecialPoint = specialPoint;
        displayExp = exp;

        // No defaults here: each saved gun is copied field by field into a new object. A missing
        // save leaves the map empty.
        localGunMap = new Dictionary<ObscuredInt, UserItemEquipment>();
        if (StaticHelper.GetUserProfile().getUserGunMap() != null) {
            foreach (UserItemEquipment data in StaticHelper.GetUserProfile().getUserGunMap().Values) {
                UserItemEquipment slot = new UserItemEquipment();
                slot.setId(data.getId());
                slot.setIndex(data.getIndex());
                slot.setType(data.getType());
                slot.setGunType(data.getGunType());
                slot.setLevel(data.getLevel());
                slot.setQuality(data.getQuality());
                slot.setRefreshCount(data.getRefreshCount());
                slot.setSpecialEffectMap(data.getSpecialEffectMap());
                slot.setIsNewItem(data.getIsNewItem());
                localGunMap.Add(data.getId(), slot);
            }
        }
        StaticHelper.GetUserProfile().setUserGunMap(localGunMap);

        // Masks use the same field-by-field copy as guns, with no defaults.
        localMaskMap = new Dictionary<ObscuredInt, UserItemEquipment>();
        if (StaticHelper.GetUserProfile().getUserMaskMap() != null) {
            foreach (UserItemEquipment data in StaticHelper.GetUserProfile().getUserMaskMap().Values) {
                UserItemEquipment slot = new UserItemEquipment();
                slot.setId(data.getId());
                slot.setIndex(data.getIndex());
                slot.setType(data.getType());
                slot.setGunType(data.getGunType());
                slot.setLevel(data.getLevel());
                slot.setQuality(data.getQuality());
                slot.setRefreshCount(data.getRefreshCount());
                slot.setSpecialEffectMap(data.getSpecialEffectMap());
                slot.setIsNewItem(data.getIsNewItem());
                localMaskMap.Add(data.getId(), slot);
            }
        }
        StaticHelper.GetUserProfile().setUserMaskMap(localMaskMap);

        // Bags use the same field-by-field copy, with no defaults.
        localBagMap = new Dictionary<ObscuredInt, UserItemEquipment>();
        if (StaticHelper.GetUserProfile().getUserBagMap() != null) {
            foreach (UserItemEquipment data in StaticHelper.GetUserProfile().getUserBagMap().Values) {
                UserItemEquipment slot = new UserItemEquipment();
                slot.setId(data.getId());
                slot.setIndex(data.getIndex());
                slot.setType(data.getType());
                slot.setGunType(data.getGunType());
                slot.setLevel(data.getLevel());
                slot.setQuality(data.getQuality());
                slot.setRefreshCount(data.getRefreshCount());
                slot.setSpecialEffectMap(data.getSpecialEffectMap());
                slot.setIsNewItem(data.getIsNewItem());
                localBagMap.Add(data.getId(), slot);
            }
        }
        StaticHelper.GetUserProfile().setUserBagMap(localBagMap);

        // One default buddy per database entry: level 1, locked and new. The overlay replaces all
        // five fields.
        localBuddyMap = new Dictionary<ObscuredInt, UserBuddy>();
        foreach (BuddyDatabase data in GameDatabase.buddyMap.Values) {
            UserBuddy item = new UserBuddy();
            item.setId(data.getId());
            item.setLevel(1);
            item.setTypeLevel(1);
            item.setTalentLevel(1);
            item.setHasUnlocked(false);
            item.setIsNew(true);
            localBuddyMap.Add(data.getId(), item);
        }
        if (StaticHelper.GetUserProfile().getUserBuddyMap() != null) {
            foreach (UserBuddy data in StaticHelper.GetUserProfile().getUserBuddyMap().Values) {
                localBuddyMap[data.getId()].setLevel(data.getLevel());
                localBuddyMap[data.getId()].setTypeLevel(data.getTypeLevel());
                localBuddyMap[data.getId()].setTalentLevel(data.getTalentLevel());
                localBuddyMap[data.getId()].setHasUnlocked(data.getHasUnlocked());
                localBuddyMap[data.getId()].setIsNew(data.getIsNew());
            }
        }
        StaticHelper.GetUserProfile().setUserBuddyMap(localBuddyMap);

        // Four teammate slots start empty (-1). Saved slot ids must be 0 to 3.
        localCurrentTeammateMap = new Dictionary<ObscuredInt, UserSetting>();
        for (int iii = 0; iii < 4; iii++) {
            UserSetting setting = new UserSetting();
            setting.setId(iii);
            setting.setIntValue(-1);
            localCurrentTeammateMap.Add(iii, setting);
        }
        if (StaticHelper.GetUserProfile().getUserCurrentTeammateMap() != null) {
            foreach (UserSetting setting in StaticHelper.GetUserProfile().getUserCurrentTeammateMap().Values) {
                localCurrentTeammateMap[setting.getId()].setIntValue(setting.getIntValue());
            }
        }
        StaticHelper.GetUserProfile().setUserCurrentTeammateMap(localCurrentTeammateMap);

        // Defaults come from GameDatabase.carMap. Only id 0 starts unlocked and not new.
        localCarMap = new Dictionary<ObscuredInt, UserUnlockItem>();
        foreach (CarDatabase data in GameDatabase.carMap.Values) {
            UserUnlockItem item = new UserUnlockItem();
            item.setId(data.getId());
            item.setLevel(1);
            item.setCount(0);
            if(item.getId() == 0) {
                item.setHasUnlocked(true);
                item.setIsNew(false);
            }else {
                item.setHasUnlocked(false);
                item.setIsNew(true);
            }
            localCarMap.Add(data.getId(), item);
        }
        if (StaticHelper.GetUserProfile().getUserCarMap() != null) {
            foreach (UserUnlockItem data in StaticHelper.GetUserProfile().getUserCarMap().Values) {
                localCarMap[data.getId()].setLevel(data.getLevel());
                localCarMap[data.getId()].setHasUnlocked(data.getHasUnlocked());
                localCarMap[data.getId()].setCount(data.getCount());
                localCarMap[data.getId()].setIsNew(data.getIsNew());
            }
        }
        StaticHelper.GetUserProfile().setUserCarMap(localCarMap);

        // Three talent index slots, whose values default to 0, 1 and 2.
        localCurrentTalentIndexMap = new Dictionary<ObscuredInt, UserSetting>();
        for (int iii = 0; iii < 3; iii++) {
            UserSetting data = new UserSetting();
            data.setId(iii);
            data.setIntValue(iii);
            localCurrentTalentIndexMap.Add(data.getId(), data);
        }
        if (StaticHelper.GetUserProfile().getUserCurrentTalentIndexMap() != null) {
            foreach (UserSetting data in StaticHelper.GetUserProfile().getUserCurrentTalentIndexMap().Values) {
                localCurrentTalentIndexMap[data.getId()].setIntValue(data.getIntValue());
            }
        }
        StaticHelper.GetUserProfile().setUserCurrentTalentIndexMap(localCurrentTalentIndexMap);

        // 100 floors with three rooms each. Only floor 0 room 0 starts unlocked, with itemId -2.
        // Every other room starts locked with itemId -1. Saved room ids must be 0 to 2.
        localUndergroundMap = new Dictionary<ObscuredInt, UserUnderground>();
        for (int iii = 0; iii < 100; iii++) {
            UserUnderground item = new UserUnderground();
            item.setId(iii);
            if(iii < 2) {
                item.setHasUnlocked(true);
            }else {
                item.setHasUnlocked(false);
            }
            Dictionary<ObscuredInt, UserUnlockItem> roomMap = new Dictionary<ObscuredInt, UserUnlockItem>();
            for (int jjj = 0; jjj < 3; jjj++) {
                UserUnlockItem room = new UserUnlockItem();
                room.setId(jjj);
                if(iii == 0 && jjj == 0) {
                    room.setItemId(-2);
                    room.setHasUnlocked(true);
                }else {
                    room.setItemId(-1);
                    room.setHasUnlocked(false);
                }
                room.setCount(0);
                room.setLevel(1);
                roomMap.Add(jjj, room);
            }
            item.setUserRoomMap(roomMap);
            localUndergroundMap.Add(item.getId(), item);
        }
        if (StaticHelper.GetUserProfile().getUserUndergroundMap() != null) {
            foreach (UserUnderground data in StaticHelper.GetUserProfile().getUserUndergroundMap().Values) {
                localUndergroundMap[data.getId()].setHasUnlocked(data.getHasUnlocked());
                foreach (UserUnlockItem room in data.getUserRoomMap().Values) {
                    localUndergroundMap[data.getId()].getUserRoomMap()[room.getId()].setItemId(room.getItemId());
                    localUndergroundMap[data.getId()].getUserRoomMap()[room.getId()].setCount(room.getCount());
                    localUndergroundMap[data.getId()].getUserRoomMap()[room.getId()].setLevel(room.getLevel());
                    localUndergroundMap[data.getId()].getUserRoomMap()[room.getId()].setHasUnlocked(room.getHasUnlocked());
                }
            }
        }
        StaticHelper.GetUserProfile().setUserUndergroundMap(localUndergroundMap);

        // Every ItemDatabase id gets a 0 value, so saved ids must exist in that database.
        localBonusPotionTimeMap = new Dictionary<ObscuredInt, UserSetting>();
        foreach (ItemDatabase items in GameDatabase.itemDatabase.Values) {
            UserSetting data = new UserSetting();
            data.setId(items.getId());
            data.setIntValue(0);
            localBonusPotionTimeMap.Add(items.getId(), data);
        }
        if (StaticHelper.GetUserProfile().getUserBonusPotionTime() != null) {
            foreach (UserSetting data in StaticHelper.GetUserProfile().getUserBonusPotionTime().Values) {
                localBonusPotionTimeMap[data.getId()].setIntValue(data.getIntValue());
            }
        }
        StaticHelper.GetUserProfile().setUserBonusPotionTime(localBonusPotionTimeMap);

        // Both offer slots are rolled at random on every load. Saved offers then overwrite every
        // rolled field, so a roll only sticks when the save has no offers.
        localShopAdsItemMap = new Dictionary<ObscuredInt, UserUnlockItem>();
        for (int iii = 0; iii < 2; iii++) {
            UserUnlockItem itemData = new UserUnlockItem();
            UserUnlockItem newOffer = RandomShopAdsItem(iii);
            itemData.setId(iii);
            itemData.setHasUnlocked(true);
            itemData.setItemId(newOffer.getItemId());
            itemData.setLevel(newOffer.getLevel());
            itemData.setCount(newOffer.getCount());
            localShopAdsItemMap.Add(itemData.getId(), itemData);
        }
        if (StaticHelper.GetUserProfile().getUserShopAdsOfferItems() != null) {
            foreach (UserUnlockItem data in StaticHelper.GetUserProfile().getUserShopAdsOfferItems().Values) {
                localShopAdsItemMap[data.getId()].setHasUnlocked(data.getHasUnlocked());
                localShopAdsItemMap[data.getId()].setItemId(data.getItemId());
                localShopAdsItemMap[data.getId()].setLevel(data.getLevel());
                localShopAdsItemMap[data.getId()].setCount(data.getCount());
            }
        }
        StaticHelper.GetUserProfile().setUserShopAdsOfferItems(localShopAdsItemMap);

        // Two stocks start at (index + 1) * 20, that is 20 and 40, not bought, with zero counts
        // and values.
        localStockMap = new Dictionary<ObscuredInt, UserStock>();
        for (int iii = 0; iii < 2; iii++) {
            UserStock item = new UserStock();
            item.setId(iii);
            item.setCurrentValue((iii + 1) * 20);
            item.setHasBought(false);
            item.setBoughtCount(0);
            item.setBoughtValue(0);
            localStockMap.Add(item.getId(), item);
        }
        if (StaticHelper.GetUserProfile().getUserStockMap() != null) {
            foreach (UserStock data in StaticHelper.GetUserProfile().getUserStockMap().Values) {
                localStockMap[data.getId()].setCurrentValue(data.getCurrentValue());
                localStockMap[data.getId()].setHasBought(data.getHasBought());
                localStockMap[data.getId()].setBoughtCount(data.getBoughtCount());
                localStockMap[data.getId()].setBoughtValue(data.getBoughtValue());
            }
        }
        StaticHelper.GetUserProfile().setUserStockMap(localStockMap);

        // Twenty tower slots, locked and unassigned, before the saved overlay.
        localTowerMap = new Dictionary<ObscuredInt, UserUnlockItem>();
        for (int iii = 0; iii < 20; iii++) {
            UserUnlockItem item = new UserUnlockItem();
            item.setId(iii);
            item.setItemId(-1);
            item.setLevel(1);
            item.setCount(0);
            item.setHasUnlocked(false);
            item.setAssignId(-1);
            localTowerMap.Add(item.getId(), item);
        }
        if (StaticHelper.GetUserProfile().getUserTowerMap() != null) {
            foreach (UserUnlockItem data in StaticHelper.GetUserProfile().getUserTowerMap().Values) {
                localTowerMap[data.getId()].setItemId(data.getItemId());
                localTowerMap[data.getId()].setLevel(data.getLevel());
                localTowerMap[data.getId()].setCount(data.getCount());
                localTowerMap[data.getId()].setHasUnlocked(data.getHasUnlocked());
                localTowerMap[data.getId()].setAssignId(data.getAssignId());
            }
        }
        StaticHelper.GetUserProfile().setUserTowerMap(localTowerMap);

        // One zero long entry for each CountingDataType value, which assumes the enum runs 0 to
        // N-1.
        localCountingMap = new Dictionary<ObscuredInt, UserSetting>();
        for (int iii = 0; iii < Enum.GetValues(typeof(CountingDataType)).Length; iii++) {
            UserSetting item = new UserSetting();
            item.setId(iii);
            item.setLongValue(0);
            localCountingMap.Add(item.getId(), item);
        }
        if (StaticHelper.GetUserProfile().getUserCountingMap() != null) {
            foreach (UserSetting data in StaticHelper.GetUserProfile().getUserCountingMap().Values) {
                localCountingMap[data.getId()].setLongValue(data.getLongValue());
            }
        }
        StaticHelper.GetUserProfile().setUserCountingMap(localCountingMap);
        // Sent after the counting map is loaded, so the event can read the restored counters.
        UnityAnalyticsManager.UserBasicDataEvent();


        // Only id 0 exists, so every saved player info entry must use id 0.
        localPlayerInfoMap = new Dictionary<ObscuredInt, UserPlayerInfo>();
        UserPlayerInfo tempData = new UserPlayerInfo();
        tempData.setId(0);
        tempData.setUserIcon(0);
        tempData.setUserCountryFlag(0);
        tempData.setUserCountryIndex(0);
        tempData.setUserLastLoginTick(0);
        tempData.setUserPvpTutorial(false);
        localPlayerInfoMap.Add(tempData.getId(), tempData);
        if (StaticHelper.GetUserProfile().getUserPlayerInfoMap() != null) {
            foreach (UserPlayerInfo data in StaticHelper.GetUserProfile().getUserPlayerInfoMap().Values) {
                localPlayerInfoMap[data.getId()].setUserIcon(data.getUserIcon());
                localPlayerInfoMap[data.getId()].setUserCountryFlag(data.getUserCountryFlag());
                localPlayerInfoMap[data.getId()].setUserCountryIndex(data.getUserCountryIndex());
                localPlayerInfoMap[data.getId()].setUserLastLoginTick(data.getUserLastLoginTick());
                localPlayerInfoMap[data.getId()].setUserPvpTutorial(data.getUserPvpTutorial());
            }
        }
        StaticHelper.GetUserProfile().setUserPlayerInfoMap(localPlayerInfoMap);

        // The defaults follow the defender database. The overlay restores only level and the
        // unlocked flag.
        localCaptureDefenderMap = new Dictionary<ObscuredInt, UserUnlockItem>();
        foreach (CaptureDefenderDatabase data in GameDatabase.captureDefenderMap.Values) {
            UserUnlockItem item = new UserUnlockItem();
            item.setId(data.getId());
            item.setLevel(1);
            if (data.getUnlockType() == -1) {
                item.setHasUnlocked(true);
            } else {
                item.setHasUnlocked(false);
            }
            localCaptureDefenderMap.Add(item.getId(), item);
        }
        if (StaticHelper.GetUserProfile().getUserCaptureDefenderMap() != null) {
            foreach (UserUnlockItem data in StaticHelper.GetUserProfile().getUserCaptureDefenderMap().Values) {
                localCaptureDefenderMap[data.getId()].setLevel(data.getLevel());
                localCaptureDefenderMap[data.getId()].setHasUnlocked(data.getHasUnlocked());
            }
        }
        StaticHelper.GetUserProfile().setUserCaptureDefenderMap(localCaptureDefenderMap);

        // Slot 0 holds defender 0 and the rest are -1. TotalCaptureTeamDp skips the -1 slots.
        localCaptureDefenderTeamMap = new Dictionary<ObscuredInt, UserUnlockItem>();
        for (int iii = 0; iii < 4; iii++) {
            UserUnlockItem item = new UserUnlockItem();
            item.setId(iii);
            if (iii == 0) {
                item.setAssignId(0);
            } else {
                item.setAssignId(-1);
            }
            localCaptureDefenderTeamMap.Add(item.getId(), item);
        }
        if (StaticHelper.GetUserProfile().getUserCaptureDefenderTeamIds() != null) {
            foreach (UserUnlockItem data in StaticHelper.GetUserProfile().getUserCaptureDefenderTeamIds().Values) {
                localCaptureDefenderTeamMap[data.getId()].setAssignId(data.getAssignId());
            }
        }
        StaticHelper.GetUserProfile().setUserCaptureDefenderTeamIds(localCaptureDefenderTeamMap);

        // Four placeholder locations whose team strings mirror the default team: defender 0 in the
        // first slot and -1 elsewhere.
        localCaptureLocation = new Dictionary<ObscuredInt, UserCaptureLocation>();
        for (int iii = 0; iii < 4; iii++) {
            UserCaptureLocation location = new UserCaptureLocation();
            location.setId(iii);
            location.setPlayerId(0);
            location.setPlayerName("name");
            location.setDefensePower(3);
            location.setAttackScore(0);
            location.setPlayerIcon(0);
            location.setCountryId(0);
            location.setBossLevel(1);
            location.setLevel(1);
            location.setTeamIds("0,-1,-1,-1");
            location.setTeamLevels("1,1,1,1");
            location.setEquipmentIds("0,0,0,0");
            location.setNextResetTime(0);
            location.setNextAttackTime(0);
            location.setRewardTime(0);
            localCaptureLocation.Add(location.getId(), location);
        }
        if (StaticHelper.GetUserProfile().getUserCaptureMap() != null) {
            foreach (UserCaptureLocation data in StaticHelper.GetUserProfile().getUserCaptureMap().Values) {
                localCaptureLocation[data.getId()].setPlayerId(data.getPlayerId());
                localCaptureLocation[data.getId()].setPlayerName(data.getPlayerName());
                localCaptureLocation[data.getId()].setDefensePower(data.getDefensePower());
                localCaptureLocation[data.getId()].setAttackScore(data.getAttackScore());
                localCaptureLocation[data.getId()].setPlayerIcon(data.getPlayerIcon());
                localCaptureLocation[data.getId()].setCountryId(data.getCountryId());
                localCaptureLocation[data.getId()].setLevel(data.getLevel());
                localCaptureLocation[data.getId()].setBossLevel(data.getBossLevel());
                localCaptureLocation[data.getId()].setTeamIds(data.getTeamIds());
                localCaptureLocation[data.getId()].setTeamLevels(data.getTeamLevels());
                localCaptureLocation[data.getId()].setEquipmentIds(data.getEquipmentIds());
                localCaptureLocation[data.getId()].setNextResetTime(data.getNextResetTime());
                localCaptureLocation[data.getId()].setNextAttackTime(data.getNextAttackTime());
                localCaptureLocation[data.getId()].setRewardTime(data.getRewardTime());
            }
        }
        StaticHelper.GetUserProfile().setUserCaptureMap(localCaptureLocation);

        localUserBattleLogMap = new Dictionary<ObscuredInt, UserBattleLog>();
        if (StaticHelper.GetUserProfile().getUserBattleLogMap() != null) {
            localUserBattleLogMap = StaticHelper.GetUserProfile().getUserBattleLogMap();
        }
        StaticHelper.GetUserProfile().setUserBattleLogMap(localUserBattleLogMap);

        // Keys are generated from 0 to talentMap.Count-1, not taken from talent ids, so saved
        // talent ids must fall in that range.
        localTalentMap = new Dictionary<ObscuredInt, UserUnlockItem>();
        for (int iii = 0; iii < GameDatabase.talentMap.Count; iii++) {
            UserUnlockItem item = new UserUnlockItem();
            item.setId(iii);
            if(iii < 3) {
                item.setIsNew(false);
            }else {
                item.setIsNew(true);
            }
            localTalentMap.Add(item.getId(), item);
        }
        if (StaticHelper.GetUserProfile().getUserTalentMap() != null) {
            foreach (UserUnlockItem data in StaticHelper.GetUserProfile().getUserTalentMap().Values) {
                localTalentMap[data.getId()].setIsNew(data.getIsNew());
            }
        }
        StaticHelper.GetUserProfile().setUserTalentMap(localTalentMap);

        // Written only after every map has been passed back to the profile.
        StaticHelper.SaveUserProfile_Locally();

        Debug.Log("<b><color=green>[Load save done.....]</color></b>");
    }

    /// <summary>
    /// UnityEngine.Random.Range with ints excludes the upper bound. Slot 0 picks a ShopAdsItem
    /// value from 0 to 2, and slot 1 a value from 3 to 6. Any other in_type keeps Coin. The count
    /// is the formula value for Coin, 2 for Diamond, and 1 for each potion.
    /// </summary>
    public static UserUnlockItem RandomShopAdsItem(ObscuredInt in_type) {
        UserUnlockItem data = new UserUnlockItem();
        ShopAdsItem item = ShopAdsItem.Coin;
        switch ((int)in_type) {
            case 0:
            item = (ShopAdsItem)UnityEngine.Random.Range(0, 3);
            break;
            case 1:
            item = (ShopAdsItem)UnityEngine.Random.Range(3, 7);
            break;
        }
        data.setItemId((int)item);

        switch (item) {
            case ShopAdsItem.Coin:
            data.setCount(Formula.getVideoOfferCoin());
            break;
            case ShopAdsItem.Diamond:
            data.setCount(2);
            break;
            case ShopAdsItem.RespawningPotion:
            data.setCount(1);
            break;
            case ShopAdsItem.ExpBonusPotion:
            data.setCount(1);
            break;
            case ShopAdsItem.AttackBonusPotion:
            data.setCount(1);
            break;
            case ShopAdsItem.DefenseBonusPotion:
            data.setCount(1);
            break;
            case ShopAdsItem.TalentBonusPotion:
            data.setCount(1);
            break;
        }
        return data;
    }

    /// <summary>
    /// Throws KeyNotFoundException if called before LoadSave fills localCountingMap.
    /// </summary>
    public static ObscuredLong getCountingData(CountingDataType in_type) {
        return localCountingMap[(ObscuredInt)(int)in_type].getLongValue();
    }

    /// <summary>
    /// Every type takes the default branch, so the value is always added to the stored counter.
    /// </summary>
    public static void AddCountingData(CountingDataType in_type, ObscuredLong in_value) {
        switch (in_type) {
            default:
            localCountingMap[(ObscuredInt)(int)in_type].setLongValue(localCountingMap[(ObscuredInt)(int)in_type].getLongValue() + in_value);
            break;
        }
    }

    /// <summary>
    /// HighestCityLevel and MaximunDamage only ever rise: a stored 12 stays 12 when 9 is passed.
    /// Any other type is overwritten directly, even with a smaller value.
    /// </summary>
    public static void SetCountingData(CountingDataType in_type, ObscuredLong in_value) {
        switch (in_type) {
            case CountingDataType.HighestCityLevel:
            if(in_value > getCountingData(CountingDataType.HighestCityLevel)) {
                localCountingMap[(ObscuredInt)(int)in_type].setLongValue(in_value);
            }
            break;
            case CountingDataType.MaximunDamage:
            if (in_value > getCountingData(CountingDataType.MaximunDamage)) {
                localCountingMap[(ObscuredInt)(int)in_type].setLongValue(in_value);
            }
            break;
            default:
            localCountingMap[(ObscuredInt)(int)in_type].setLongValue(in_value);
            break;
        }
    }
}
