/*
 * Holds a player's saved profile as one AbstractContent record: scalar values, on/off flags and
 * many ObscuredInt-keyed maps of other content objects, each reached through a get/set pair.
 * serialize writes the base data and then every field in a fixed order to a BinaryWriter, with
 * each map as an Int32 count followed by key/value pairs. deserialize reads that same order back,
 * clearing and refilling each map in place. copyFrom fills this instance from another UserProfile,
 * rebuilding map entries through each element's own copyFrom, and NewInstance supplies a blank
 * profile for such copies. The stream carries no field tags, so the write order in serialize and
 * the read order in deserialize must stay identical.
 */
namespace DataObject
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Text;

	using CodeStage.AntiCheat.ObscuredTypes;

    /// <summary>
    /// A mutable profile record built on AbstractContent. serialize and deserialize call their base
    /// versions first, so the base data always comes before the profile fields in the stream.
    /// </summary>
    [Serializable]
    public class UserProfile : AbstractContent
    {
        //------------------------------------======[private ] ======------------------------------------

        private long userGameID = 0L;
		/// <summary>
		/// userCreateAccountTime and userCoins are plain longs, not ObscuredInt. Both are written
		/// as 8-byte Int64 values directly after userSettingMap, creation time first.
		/// </summary>
		private long userCreateAccountTime = 0L;
		private long userCoins = 0L;

		/// <summary>
		/// Starts as a fixed literal until setUserValueKey or deserialize replaces it. serialize
		/// writes it with putString. deserialize reads it back as an Int32 byte count followed by
		/// that many bytes decoded as UTF-8.
		/// </summary>
		private String userValueKey = "12345678901234567890";
		/// <summary>
		/// Every map in this class is created empty with the object. A new profile therefore
		/// serializes each map as a single 4-byte zero count. Keys are ObscuredInt in memory but go
		/// to the stream as plain int.
		/// </summary>
		private Dictionary<ObscuredInt, UserValue> userValue = new Dictionary<ObscuredInt, UserValue>();
        /// <summary>
        /// Written second among the maps, right after userValue and before the creation time, with
        /// UserSetting values.
        /// </summary>
        private Dictionary<ObscuredInt, UserSetting> userSettingMap = new Dictionary<ObscuredInt, UserSetting>();
		/// <summary>
		/// Each ObscuredInt scalar takes 4 bytes in the stream. It is written through an (int) cast
		/// and restored by casting the result of ReadInt32 to ObscuredInt.
		/// </summary>
		private ObscuredInt userDiamond = 0;
		private ObscuredInt userTalentValue = 0;
		/// <summary>
		/// The only ObscuredInt scalar that starts at 1 instead of 0, so a new profile from the
		/// constructor or NewInstance reports level 1 until a stream or copy overwrites it.
		/// </summary>
		private ObscuredInt userLevel = 1;
		private ObscuredInt userExp = 0;
    	private ObscuredInt userSkinIndex = 0;
    	private ObscuredInt userMaskIndex = 0;
		/// <summary>
		/// Both strings start as String.Empty rather than null. They are written with putString
		/// right after userMaskIndex, logout time first and display name second.
		/// </summary>
		private String userLastLogoutTime = String.Empty;
		private String userDisplayName = String.Empty;
		/// <summary>
		/// These six flags all default to true. BinaryWriter.Write(bool) stores each as one byte,
		/// in declared order from userMusic through userSettingOnShadow.
		/// </summary>
		private bool userMusic = true;
		private bool userSound = true;
		private bool userSettingOnEffect = true;
		private bool userSettingOnCityProps = true;
		private bool userSettingOnCityTraffic = true;
		private bool userSettingOnShadow = true;

		/// <summary>
		/// Written on its own as a 4-byte int between the six flags and the floor block.
		/// </summary>
		private ObscuredInt userAssetEquipmentUID = 0;

		/// <summary>
		/// userTopFloor through userCurrentBag form a block of six ints, written in declared order
		/// straight after userAssetEquipmentUID.
		/// </summary>
		private ObscuredInt userTopFloor = 0;
		private ObscuredInt userCurrentFloor = 0;
		private ObscuredInt userCurrentTargetCount = 0;
		private ObscuredInt userCurrentGun = 0;
		private ObscuredInt userCurrentMask = 0;
		private ObscuredInt userCurrentBag = 0;
		/// <summary>
		/// The next two maps are written right after userCurrentBag: UserSetting entries first,
		/// then the UserUnlockItem entries of userTalentMap.
		/// </summary>
		private Dictionary<ObscuredInt, UserSetting> userCurrentTalentIndexMap = new Dictionary<ObscuredInt, UserSetting>();
		private Dictionary<ObscuredInt, UserUnlockItem> userTalentMap = new Dictionary<ObscuredInt, UserUnlockItem>();

		/// <summary>
		/// Follows userTalentMap in the stream. userCurrentCar comes after it as a single int,
		/// before userGunMap.
		/// </summary>
		private Dictionary<ObscuredInt, UserSetting> userCurrentTeammateMap = new Dictionary<ObscuredInt, UserSetting>();
		private ObscuredInt userCurrentCar = 0;

		/// <summary>
		/// The three UserItemEquipment maps are written gun, mask, bag, each as its own count and
		/// entries.
		/// </summary>
		private Dictionary<ObscuredInt, UserItemEquipment> userGunMap = new Dictionary<ObscuredInt, UserItemEquipment>();
		private Dictionary<ObscuredInt, UserItemEquipment> userMaskMap = new Dictionary<ObscuredInt, UserItemEquipment>();
		private Dictionary<ObscuredInt, UserItemEquipment> userBagMap = new Dictionary<ObscuredInt, UserItemEquipment>();
		/// <summary>
		/// userBuddyMap, userCarMap and userUndergroundMap follow the bag map in that order, each
		/// with its own element type.
		/// </summary>
		private Dictionary<ObscuredInt, UserBuddy> userBuddyMap = new Dictionary<ObscuredInt, UserBuddy>();
		private Dictionary<ObscuredInt, UserUnlockItem> userCarMap = new Dictionary<ObscuredInt, UserUnlockItem>();
		private Dictionary<ObscuredInt, UserUnderground> userUndergroundMap = new Dictionary<ObscuredInt, UserUnderground>();

		/// <summary>
		/// A map of UserSetting values, not a scalar. It is encoded as a count plus entries
		/// directly after userUndergroundMap.
		/// </summary>
		private Dictionary<ObscuredInt, UserSetting> userBonusPotionTime = new Dictionary<ObscuredInt, UserSetting>();
		/// <summary>
		/// Four ints written in this order after userBonusPotionTime: spin wheel time, daily reward
		/// time, daily reward day, shop ads offer time.
		/// </summary>
		private ObscuredInt userFreeSpinWheelTime = 0;
		private ObscuredInt userDailyRewardTime = 0;
		private ObscuredInt userDailyRewardDay = 0;
		private ObscuredInt userShopAdsOfferTime = 0;
		/// <summary>
		/// Written right after userShopAdsOfferTime and read back into fresh UserUnlockItem
		/// objects.
		/// </summary>
		private Dictionary<ObscuredInt, UserUnlockItem> userShopAdsOfferItems = new Dictionary<ObscuredInt, UserUnlockItem>();

		/// <summary>
		/// Encoded after userShopAdsOfferItems and before userTowerMap and userCountingMap.
		/// </summary>
		private Dictionary<ObscuredInt, UserStock> userStockMap = new Dictionary<ObscuredInt, UserStock>();

		private Dictionary<ObscuredInt, UserUnlockItem> userTowerMap = new Dictionary<ObscuredInt, UserUnlockItem>();

		private Dictionary<ObscuredInt, UserSetting> userCountingMap = new Dictionary<ObscuredInt, UserSetting>();

		/// <summary>
		/// The two notification ints and userNewPlayer are written together after userCountingMap.
		/// userNewPlayer defaults to true and is stored as one byte.
		/// </summary>
		private ObscuredInt userNotificationTimeByNeedYouBack = 0;
		private ObscuredInt userNotificationTimeByCoinFull = 0;

		private bool userNewPlayer = true;

		/// <summary>
		/// Written after userNewPlayer. The language and tutorial ints come next, then the
		/// capture-related maps.
		/// </summary>
		private Dictionary<ObscuredInt, UserPlayerInfo> userPlayerInfoMap = new Dictionary<ObscuredInt, UserPlayerInfo>();
		private ObscuredInt userGameLanguage = 0;
		private ObscuredInt userTutorialIndex = 0;
		/// <summary>
		/// The last four maps in the stream are written in declared order: defender map, defender
		/// team ids, capture map, battle log map.
		/// </summary>
		private Dictionary<ObscuredInt, UserUnlockItem> userCaptureDefenderMap = new Dictionary<ObscuredInt, UserUnlockItem>();
		private Dictionary<ObscuredInt, UserUnlockItem> userCaptureDefenderTeamIds = new Dictionary<ObscuredInt, UserUnlockItem>();

		private Dictionary<ObscuredInt, UserCaptureLocation> userCaptureMap = new Dictionary<ObscuredInt, UserCaptureLocation>();

		private Dictionary<ObscuredInt, UserBattleLog> userBattleLogMap = new Dictionary<ObscuredInt, UserBattleLog>();

        /// <summary>
        /// Leaves every field at its initializer, so all maps exist and are empty. deserialize and
        /// copyFrom call Clear or Add on the maps directly and rely on that.
        /// </summary>
        public UserProfile() { }

        /// <summary>
        /// Like every scalar getter below, returns the stored value unchanged. Conversions to int
        /// happen only inside serialize.
        /// </summary>
        public long getUserGameID()
        {
           return this.userGameID;
        }


        public void setUserGameID(long value)
        {
            this.userGameID = value;
        }


		/// <summary>
		/// Returns the current key string, either the initial literal or the last value set or read
		/// from a stream.
		/// </summary>
		public String getUserValueKey() {
			return this.userValueKey;
		}


		public void setUserValueKey(String value) {
			this.userValueKey = value;
		}


        /// <summary>
        /// Returns the live dictionary, not a snapshot. Entries a caller adds or removes change
        /// what serialize writes next and what copyFrom copies into another profile.
        /// </summary>
        public Dictionary<ObscuredInt, UserValue> getUserValue()
        {
           return this.userValue;
        }


        /// <summary>
        /// Replaces the stored reference, so the caller's dictionary becomes this profile's map and
        /// later changes on either side are shared. A null here makes serialize, deserialize and
        /// copyFrom fail with NullReferenceException when they reach this map.
        /// </summary>
        public void setUserValue(Dictionary<ObscuredInt, UserValue> value)
        {
            this.userValue = value;
        }
        

        /// <summary>
        /// Same sharing rule as getUserValue: the returned map is the one serialize writes.
        /// </summary>
        public Dictionary<ObscuredInt, UserSetting> getUserSettingMap()
        {
           return this.userSettingMap;
        }


        public void setUserSettingMap(Dictionary<ObscuredInt, UserSetting> value)
        {
            this.userSettingMap = value;
        }
        

		public long getUserCreateAccountTime() {
			return this.userCreateAccountTime;
		}


		public void setUserCreateAccountTime(long value) {
			this.userCreateAccountTime = value;
		}


		/// <summary>
		/// Coins stay a plain long through both accessors and the stream, unlike diamonds and the
		/// other counters, which are ObscuredInt.
		/// </summary>
		public long getUserCoins() {
			return this.userCoins;
		}


		public void setUserCoins(long value) {
			this.userCoins = value;
		}


		/// <summary>
		/// Passes the ObscuredInt through as is. Callers that need a number convert it themselves,
		/// as serialize does with an (int) cast.
		/// </summary>
		public ObscuredInt getUserDiamond() {
			return this.userDiamond;
		}


		public void setUserDiamond(ObscuredInt value) {
			this.userDiamond = value;
		}


		public ObscuredInt getUserTalentValue() {
			return this.userTalentValue;
		}


		public void setUserTalentValue(ObscuredInt value) {
			this.userTalentValue = value;
		}


		/// <summary>
		/// A newly built profile returns 1 here, not 0; see the field initializer.
		/// </summary>
		public ObscuredInt getUserLevel() {
			return this.userLevel;
		}


		public void setUserLevel(ObscuredInt value) {
			this.userLevel = value;
		}


		public ObscuredInt getUserExp() {
			return this.userExp;
		}


		public void setUserExp(ObscuredInt value) {
			this.userExp = value;
		}


		public ObscuredInt getUserSkinIndex() {
			return this.userSkinIndex;
		}


		public void setUserSkinIndex(ObscuredInt value) {
			this.userSkinIndex = value;
		}


		public ObscuredInt getUserMaskIndex() {
			return this.userMaskIndex;
		}


		public void setUserMaskIndex(ObscuredInt value) {
			this.userMaskIndex = value;
		}


		/// <summary>
		/// No parsing happens here. The string is whatever was last set or decoded from the
		/// stream's UTF-8 bytes.
		/// </summary>
		public String getUserLastLogoutTime() {
			return this.userLastLogoutTime;
		}


		public void setUserLastLogoutTime(String value) {
			this.userLastLogoutTime = value;
		}


        public String getUserDisplayName()
        {
           return this.userDisplayName;
        }


        public void setUserDisplayName(String value)
        {
            this.userDisplayName = value;
        }

         
		/// <summary>
		/// Each flag accessor reads or writes a bool field directly. Defaults are true until a
		/// stream or copy changes them.
		/// </summary>
		public bool getUserMusic() {
			return this.userMusic;
		}


		public void setUserMusic(bool value) {
			this.userMusic = value;
		}


		public bool getUserSound() {
			return this.userSound;
		}


		public void setUserSound(bool value) {
			this.userSound = value;
		}


		public bool getUserSettingOnEffect() {
			return this.userSettingOnEffect;
		}


		public void setUserSettingOnEffect(bool value) {
			this.userSettingOnEffect = value;
		}


		public bool getUserSettingOnCityProps() {
			return this.userSettingOnCityProps;
		}


		public void setUserSettingOnCityProps(bool value) {
			this.userSettingOnCityProps = value;
		}


		public bool getUserSettingOnCityTraffic() {
			return this.userSettingOnCityTraffic;
		}


		public void setUserSettingOnCityTraffic(bool value) {
			this.userSettingOnCityTraffic = value;
		}


		public bool getUserSettingOnShadow() {
			return this.userSettingOnShadow;
		}


		public void setUserSettingOnShadow(bool value) {
			this.userSettingOnShadow = value;
		}


		/// <summary>
		/// Plain pass-through. The value goes to the stream as one int between the flags and the
		/// floor block.
		/// </summary>
		public ObscuredInt getUserAssetEquipmentUID() {
			return this.userAssetEquipmentUID;
		}


		public void setUserAssetEquipmentUID(ObscuredInt value) {
			this.userAssetEquipmentUID = value;
		}


		public ObscuredInt getUserTopFloor() {
			return this.userTopFloor;
		}


		public void setUserTopFloor(ObscuredInt value) {
			this.userTopFloor = value;
		}


		public ObscuredInt getUserCurrentFloor() {
			return this.userCurrentFloor;
		}


		public void setUserCurrentFloor(ObscuredInt value) {
			this.userCurrentFloor = value;
		}


		public ObscuredInt getUserCurrentTargetCount() {
			return this.userCurrentTargetCount;
		}


		public void setUserCurrentTargetCount(ObscuredInt value) {
			this.userCurrentTargetCount = value;
		}


		public ObscuredInt getUserCurrentGun() {
			return this.userCurrentGun;
		}


		public void setUserCurrentGun(ObscuredInt value) {
			this.userCurrentGun = value;
		}


    	public ObscuredInt getUserCurrentMask() {
			return this.userCurrentMask;
		}


		public void setUserCurrentMask(ObscuredInt value) {
			this.userCurrentMask = value;
		}


		public ObscuredInt getUserCurrentBag() {
			return this.userCurrentBag;
		}


		public void setUserCurrentBag(ObscuredInt value) {
			this.userCurrentBag = value;
		}


		/// <summary>
		/// Returns the live map. Edits made through it persist in this profile and in its next
		/// serialize output.
		/// </summary>
		public Dictionary<ObscuredInt, UserSetting> getUserCurrentTalentIndexMap() {
			return this.userCurrentTalentIndexMap;
		}


		public void setUserCurrentTalentIndexMap(Dictionary<ObscuredInt, UserSetting> value) {
			this.userCurrentTalentIndexMap = value;
		}


		public Dictionary<ObscuredInt, UserUnlockItem> getUserTalentMap() {
			return this.userTalentMap;
		}


		public void setUserTalentMap(Dictionary<ObscuredInt, UserUnlockItem> value) {
			this.userTalentMap = value;
		}


		public Dictionary<ObscuredInt, UserSetting> getUserCurrentTeammateMap() {
			return this.userCurrentTeammateMap;
		}


		public void setUserCurrentTeammateMap(Dictionary<ObscuredInt, UserSetting> value) {
			this.userCurrentTeammateMap = value;
		}


		/// <summary>
		/// Pass-through for the single int that sits between userCurrentTeammateMap and userGunMap
		/// in the stream.
		/// </summary>
		public ObscuredInt getUserCurrentCar() {
			return this.userCurrentCar;
		}


		public void setUserCurrentCar(ObscuredInt value) {
			this.userCurrentCar = value;
		}


        /// <summary>
        /// The gun, mask and bag map accessors all share references with their callers in the same
        /// way as getUserValue and setUserValue.
        /// </summary>
        public Dictionary<ObscuredInt, UserItemEquipment> getUserGunMap()
        {
           return this.userGunMap;
        }


        public void setUserGunMap(Dictionary<ObscuredInt, UserItemEquipment> value)
        {
            this.userGunMap = value;
        }


        public Dictionary<ObscuredInt, UserItemEquipment> getUserMaskMap()
        {
           return this.userMaskMap;
        }


        public void setUserMaskMap(Dictionary<ObscuredInt, UserItemEquipment> value)
        {
            this.userMaskMap = value;
        }


        public Dictionary<ObscuredInt, UserItemEquipment> getUserBagMap()
        {
           return this.userBagMap;
        }


        public void setUserBagMap(Dictionary<ObscuredInt, UserItemEquipment> value)
        {
            this.userBagMap = value;
        }


		public Dictionary<ObscuredInt, UserBuddy> getUserBuddyMap()
        {
           return this.userBuddyMap;
        }


        public void setUserBuddyMap(Dictionary<ObscuredInt, UserBuddy> value)
        {
            this.userBuddyMap = value;
        }


        public Dictionary<ObscuredInt, UserUnlockItem> getUserCarMap()
        {
           return this.userCarMap;
        }


        public void setUserCarMap(Dictionary<ObscuredInt, UserUnlockItem> value)
        {
            this.userCarMap = value;
        }


        public Dictionary<ObscuredInt, UserUnderground> getUserUndergroundMap()
        {
           return this.userUndergroundMap;
        }


        public void setUserUndergroundMap(Dictionary<ObscuredInt, UserUnderground> value)
        {
            this.userUndergroundMap = value;
        }


        /// <summary>
        /// Returns the UserSetting map itself. Setting it to another dictionary shares that
        /// dictionary with the caller.
        /// </summary>
        public Dictionary<ObscuredInt, UserSetting> getUserBonusPotionTime()
        {
           return this.userBonusPotionTime;
        }


        public void setUserBonusPotionTime(Dictionary<ObscuredInt, UserSetting> value)
        {
            this.userBonusPotionTime = value;
        }

        public ObscuredInt getUserFreeSpinWheelTime() {
			return this.userFreeSpinWheelTime;
		}


		public void setUserFreeSpinWheelTime(ObscuredInt value) {
			this.userFreeSpinWheelTime = value;
		}


		public ObscuredInt getUserDailyRewardTime() {
			return this.userDailyRewardTime;
		}


		public void setUserDailyRewardTime(ObscuredInt value) {
			this.userDailyRewardTime = value;
		}


		public ObscuredInt getUserDailyRewardDay() {
			return this.userDailyRewardDay;
		}


		public void setUserDailyRewardDay(ObscuredInt value) {
			this.userDailyRewardDay = value;
		}


		public ObscuredInt getUserShopAdsOfferTime() {
			return this.userShopAdsOfferTime;
		}


		public void setUserShopAdsOfferTime(ObscuredInt value) {
			this.userShopAdsOfferTime = value;
		}


		public Dictionary<ObscuredInt, UserUnlockItem> getUserShopAdsOfferItems() {
			return this.userShopAdsOfferItems;
		}


		public void setUserShopAdsOfferItems(Dictionary<ObscuredInt, UserUnlockItem> value) {
			this.userShopAdsOfferItems = value;
		}

		public Dictionary<ObscuredInt, UserStock> getUserStockMap()
        {
           return this.userStockMap;
        }


        public void setUserStockMap(Dictionary<ObscuredInt, UserStock> value)
        {
            this.userStockMap = value;
        }

		public Dictionary<ObscuredInt, UserUnlockItem> getUserTowerMap() {
			return this.userTowerMap;
		}


		public void setUserTowerMap(Dictionary<ObscuredInt, UserUnlockItem> value) {
			this.userTowerMap = value;
		}


		public Dictionary<ObscuredInt, UserSetting> getUserCountingMap() {
			return this.userCountingMap;
		}


		public void setUserCountingMap(Dictionary<ObscuredInt, UserSetting> value) {
			this.userCountingMap = value;
		}


		public ObscuredInt getUserNotificationTimeByNeedYouBack() {
			return this.userNotificationTimeByNeedYouBack;
		}


		public void setUserNotificationTimeByNeedYouBack(ObscuredInt value) {
			this.userNotificationTimeByNeedYouBack = value;
		}


		public ObscuredInt getUserNotificationTimeByCoinFull() {
			return this.userNotificationTimeByCoinFull;
		}


		public void setUserNotificationTimeByCoinFull(ObscuredInt value) {
			this.userNotificationTimeByCoinFull = value;
		}


		/// <summary>
		/// A fresh profile returns true. The value is persisted as one byte after the notification
		/// ints.
		/// </summary>
		public bool getUserNewPlayer() {
			return this.userNewPlayer;
		}


		public void setUserNewPlayer(bool value) {
			this.userNewPlayer = value;
		}


		/// <summary>
		/// Live reference, as with the other map getters. setUserPlayerInfoMap swaps the reference
		/// without copying entries.
		/// </summary>
		public Dictionary<ObscuredInt, UserPlayerInfo> getUserPlayerInfoMap() {
			return this.userPlayerInfoMap;
		}


		public void setUserPlayerInfoMap(Dictionary<ObscuredInt, UserPlayerInfo> value) {
			this.userPlayerInfoMap = value;
		}


		public ObscuredInt getUserGameLanguage() {
			return this.userGameLanguage;
		}


		public void setUserGameLanguage(ObscuredInt value) {
			this.userGameLanguage = value;
		}


		public ObscuredInt getUserTutorialIndex() {
			return this.userTutorialIndex;
		}


		public void setUserTutorialIndex(ObscuredInt value) {
			this.userTutorialIndex = value;
		}


		public Dictionary<ObscuredInt, UserUnlockItem> getUserCaptureDefenderMap() {
			return this.userCaptureDefenderMap;
		}


		public void setUserCaptureDefenderMap(Dictionary<ObscuredInt, UserUnlockItem> value) {
			this.userCaptureDefenderMap = value;
		}


		public Dictionary<ObscuredInt, UserUnlockItem> getUserCaptureDefenderTeamIds() {
			return this.userCaptureDefenderTeamIds;
		}


		public void setUserCaptureDefenderTeamIds(Dictionary<ObscuredInt, UserUnlockItem> value) {
			this.userCaptureDefenderTeamIds = value;
		}


		/// <summary>
		/// Returns the UserCaptureLocation map that serialize writes just before the battle log
		/// map.
		/// </summary>
		public Dictionary<ObscuredInt, UserCaptureLocation> getUserCaptureMap() {
			return this.userCaptureMap;
		}


		public void setUserCaptureMap(Dictionary<ObscuredInt, UserCaptureLocation> value) {
			this.userCaptureMap = value;
		}


		/// <summary>
		/// Returns the last map written by serialize and read by deserialize.
		/// </summary>
		public Dictionary<ObscuredInt, UserBattleLog> getUserBattleLogMap() {
			return this.userBattleLogMap;
		}


		public void setUserBattleLogMap(Dictionary<ObscuredInt, UserBattleLog> value) {
			this.userBattleLogMap = value;
		}

        /// <summary>
        /// Writes the profile in one fixed order. Every field here has a matching read at the same
        /// position in deserialize, and moving, adding or removing a write without mirroring it
        /// there misaligns every later read. Each map is written as a count and then key/value
        /// pairs, so an empty map costs exactly 4 bytes.
        /// </summary>
        public override void serialize(BinaryWriter writer) {
			// Base data goes first, so a reader must consume it before userGameID. deserialize
			// keeps the same order by calling base.deserialize first.
			base.serialize(writer);

			writer.Write(this.userGameID);
			// Written through the base putString helper. deserialize reads it as an Int32 byte
			// count followed by UTF-8 bytes, so the two must agree on that layout.
			putString(this.userValueKey, writer);

			//userValue
			writer.Write(this.userValue.Count);

			// Each entry is its key as a 4-byte int followed by whatever UserValue.serialize
			// writes. The count written just above tells deserialize how many pairs to read. For
			// two entries the stream holds a count of 2, then key, value, key, value.
			foreach(KeyValuePair<ObscuredInt, UserValue> item in this.userValue)
			{
				writer.Write((int)item.Key);
        		item.Value.serialize(writer);
			}
			//------

            //userSettingMap
            writer.Write(this.userSettingMap.Count);

			// Same layout as userValue, with UserSetting values. Entries follow the dictionary's
			// enumeration order.
			foreach(KeyValuePair<ObscuredInt, UserSetting> item in this.userSettingMap)
			{
				writer.Write((int)item.Key);
        		item.Value.serialize(writer);
			}
            //------

			writer.Write(this.userCreateAccountTime);
			// Coins follow the creation time as a second 8-byte long. The ObscuredInt counters
			// after it are 4 bytes each.
			writer.Write(this.userCoins);
			// The (int) cast turns each ObscuredInt into its plain value before writing, so the
			// stream holds ordinary 32-bit integers.
			writer.Write((int)this.userDiamond);
			writer.Write((int)this.userTalentValue);
			writer.Write((int)this.userLevel);
			writer.Write((int)this.userExp);
			writer.Write((int)this.userSkinIndex);
			writer.Write((int)this.userMaskIndex);
			// Logout time and then display name, both through putString and so both
			// length-prefixed.
			putString(this.userLastLogoutTime, writer);
			putString(this.userDisplayName, writer);
			// The six flags take one byte each, six bytes in total, in this exact order.
			writer.Write(this.userMusic);
			writer.Write(this.userSound);
			writer.Write(this.userSettingOnEffect);
			writer.Write(this.userSettingOnCityProps);
			writer.Write(this.userSettingOnCityTraffic);
			writer.Write(this.userSettingOnShadow);

			// Single int between the flag bytes and the block of six floor and equipment ints.
			writer.Write((int)this.userAssetEquipmentUID);

			// Six consecutive 4-byte ints, 24 bytes in all, read back in the same order by
			// deserialize.
			writer.Write((int)this.userTopFloor);
			writer.Write((int)this.userCurrentFloor);
			writer.Write((int)this.userCurrentTargetCount);
			writer.Write((int)this.userCurrentGun);
			writer.Write((int)this.userCurrentMask);
			writer.Write((int)this.userCurrentBag);

			//userCurrentTalentIndexMap
			writer.Write(this.userCurrentTalentIndexMap.Count);

			// First map after the scalar block; its UserSetting values serialize themselves after
			// each key.
			foreach(KeyValuePair<ObscuredInt, UserSetting> item in this.userCurrentTalentIndexMap)
			{
				writer.Write((int)item.Key);
        		item.Value.serialize(writer);
			}
			//------

			//userTalentMap
			writer.Write(this.userTalentMap.Count);

			// UserUnlockItem values follow the current talent index map.
			foreach(KeyValuePair<ObscuredInt, UserUnlockItem> item in this.userTalentMap)
			{
				writer.Write((int)item.Key);
				item.Value.serialize(writer);
			}
			//------

			//userCurrentTeammateMap
			writer.Write(this.userCurrentTeammateMap.Count);

			// After this map, userCurrentCar goes out as a single int before the gun map.
			foreach(KeyValuePair<ObscuredInt, UserSetting> item in this.userCurrentTeammateMap)
			{
				writer.Write((int)item.Key);
				item.Value.serialize(writer);
			}
			//------

			writer.Write((int)this.userCurrentCar);

			//userGunMap
			writer.Write(this.userGunMap.Count);

			// Gun map entries come after userCurrentCar. Mask and bag maps follow with the
			// identical UserItemEquipment layout.
			foreach(KeyValuePair<ObscuredInt, UserItemEquipment> item in this.userGunMap)
			{
				writer.Write((int)item.Key);
        		item.Value.serialize(writer);
			}
			//------

			//userMaskMap
			writer.Write(this.userMaskMap.Count);

			foreach(KeyValuePair<ObscuredInt, UserItemEquipment> item in this.userMaskMap)
			{
				writer.Write((int)item.Key);
        		item.Value.serialize(writer);
			}
			//------

			//userBagMap
			writer.Write(this.userBagMap.Count);

			foreach(KeyValuePair<ObscuredInt, UserItemEquipment> item in this.userBagMap)
			{
				writer.Write((int)item.Key);
        		item.Value.serialize(writer);
			}
			//------

			//userBuddyMap
			writer.Write(this.userBuddyMap.Count);

			// UserBuddy entries. Their byte size depends entirely on UserBuddy.serialize.
			foreach(KeyValuePair<ObscuredInt, UserBuddy> item in this.userBuddyMap)
			{
				writer.Write((int)item.Key);
        		item.Value.serialize(writer);
			}
			//------

			//userCarMap
			writer.Write(this.userCarMap.Count);

			// Car map, then underground map, then bonus potion map, each with its own count.
			foreach(KeyValuePair<ObscuredInt, UserUnlockItem> item in this.userCarMap)
			{
				writer.Write((int)item.Key);
				item.Value.serialize(writer);
			}
			//------

			//userUndergroundMap
			writer.Write(this.userUndergroundMap.Count);

			foreach(KeyValuePair<ObscuredInt, UserUnderground> item in this.userUndergroundMap)
			{
				writer.Write((int)item.Key);
				item.Value.serialize(writer);
			}
			//------

			//userBonusPotionTime
			writer.Write(this.userBonusPotionTime.Count);

			// The four timing and offer ints are written right after this map finishes.
			foreach(KeyValuePair<ObscuredInt, UserSetting> item in this.userBonusPotionTime)
			{
				writer.Write((int)item.Key);
        		item.Value.serialize(writer);
			}
            //------

			writer.Write((int)this.userFreeSpinWheelTime);
			// Daily reward time and day, then the shop offer time, continue the four-int group
			// begun by the spin wheel time.
			writer.Write((int)this.userDailyRewardTime);
			writer.Write((int)this.userDailyRewardDay);
			writer.Write((int)this.userShopAdsOfferTime);

			//userShopAdsOfferItems
			writer.Write(this.userShopAdsOfferItems.Count);

			// UserUnlockItem entries that follow the shop offer time.
			foreach(KeyValuePair<ObscuredInt, UserUnlockItem> item in this.userShopAdsOfferItems)
			{
				writer.Write((int)item.Key);
				item.Value.serialize(writer);
			}
			//------

			//userStock
			writer.Write(this.userStockMap.Count);

			// Stock map, then tower map, then counting map, each as count and pairs.
			foreach(KeyValuePair<ObscuredInt, UserStock> item in this.userStockMap)
			{
				writer.Write((int)item.Key);
				item.Value.serialize(writer);
			}
			//------

			//userTowerMap
			writer.Write(this.userTowerMap.Count);

			foreach(KeyValuePair<ObscuredInt, UserUnlockItem> item in this.userTowerMap)
			{
				writer.Write((int)item.Key);
				item.Value.serialize(writer);
			}
			//------

			//userCountingMap
			writer.Write(this.userCountingMap.Count);

			foreach(KeyValuePair<ObscuredInt, UserSetting> item in this.userCountingMap)
			{
				writer.Write((int)item.Key);
				item.Value.serialize(writer);
			}
			//------

			writer.Write((int)this.userNotificationTimeByNeedYouBack);
			// The second notification int, followed by the one-byte userNewPlayer flag.
			writer.Write((int)this.userNotificationTimeByCoinFull);
			writer.Write(this.userNewPlayer);

			//userPlayerInfoMap
			writer.Write(this.userPlayerInfoMap.Count);

			// UserPlayerInfo entries. The language and tutorial ints come right after.
			foreach(KeyValuePair<ObscuredInt, UserPlayerInfo> item in this.userPlayerInfoMap)
			{
				writer.Write((int)item.Key);
				item.Value.serialize(writer);
			}
			//------

			writer.Write((int)this.userGameLanguage);
			// Tutorial index closes the scalar run before the capture-related maps.
			writer.Write((int)this.userTutorialIndex);

			//userCaptureDefenderMap
			writer.Write(this.userCaptureDefenderMap.Count);

			// The two UserUnlockItem capture maps are written back to back: defender map, then
			// defender team ids.
			foreach(KeyValuePair<ObscuredInt, UserUnlockItem> item in this.userCaptureDefenderMap)
			{
				writer.Write((int)item.Key);
				item.Value.serialize(writer);
			}
			//------

			//userCaptureDefenderTeamIds
			writer.Write(this.userCaptureDefenderTeamIds.Count);

			foreach(KeyValuePair<ObscuredInt, UserUnlockItem> item in this.userCaptureDefenderTeamIds)
			{
				writer.Write((int)item.Key);
				item.Value.serialize(writer);
			}
			//------

			//userCaptureMap
			writer.Write(this.userCaptureMap.Count);

			// UserCaptureLocation entries, then the battle log map as the final block of the
			// stream.
			foreach(KeyValuePair<ObscuredInt, UserCaptureLocation> item in this.userCaptureMap)
			{
				writer.Write((int)item.Key);
				item.Value.serialize(writer);
			}
			//------

			//userBattleLogMap
			writer.Write(this.userBattleLogMap.Count);

			// The last block written. Nothing follows it, so any data after it in the stream is
			// left unread by deserialize.
			foreach(KeyValuePair<ObscuredInt, UserBattleLog> item in this.userBattleLogMap)
			{
				writer.Write((int)item.Key);
				item.Value.serialize(writer);
			}
			//------

        }

        /// <summary>
        /// Reads fields in exactly the order serialize wrote them. ReadInt32, ReadInt64 and
        /// ReadBoolean throw EndOfStreamException if the stream ends early, leaving this profile
        /// partly overwritten.
        /// </summary>
        public override void deserialize(BinaryReader reader) { 
			// Consumes the base class's data first so the reader sits at userGameID before the
			// profile reads begin.
			base.deserialize(reader);

			// Eight bytes as a long, matching writer.Write(long).
			this.userGameID = reader.ReadInt64();
			// A raw Int32 byte count. ReadBytes returns fewer bytes if the stream ends early, and
			// a negative count makes it throw ArgumentOutOfRangeException.
			ObscuredInt userValueKeyLength = (ObscuredInt)reader.ReadInt32();
			// Decodes the bytes as UTF-8. Invalid sequences become replacement characters rather
			// than raising an error.
			this.userValueKey = Encoding.UTF8.GetString(reader.ReadBytes(userValueKeyLength));

			//userValue
			ObscuredInt userValueLength = (ObscuredInt)reader.ReadInt32();
			// Clearing before refilling makes deserialize replace the map's contents instead of
			// merging into them. If setUserValue handed in a caller's dictionary, that dictionary
			// is emptied here too.
			this.userValue.Clear();

			// A count of zero or less skips the loop and leaves the map empty. Each pass must
			// consume exactly the bytes one serialize iteration wrote.
			for(ObscuredInt i = 0; i < userValueLength; i++)
			{
				// Reads the 4-byte key, then builds a new UserValue that reads its own bytes from
				// the same reader.
				ObscuredInt index = (ObscuredInt)reader.ReadInt32();
				UserValue newObj = new UserValue();
            	newObj.deserialize(reader);
				// Dictionary.Add throws ArgumentException if the stream repeats a key, ending the
				// read partway through.
				this.userValue.Add(index, newObj);
			}
			//------

            //userSettingMap
			ObscuredInt userSettingMapLength = (ObscuredInt)reader.ReadInt32();
			// Same clear-then-fill pattern as userValue, creating UserSetting objects.
			this.userSettingMap.Clear();

			for(ObscuredInt i = 0; i < userSettingMapLength; i++)
			{
				ObscuredInt index = (ObscuredInt)reader.ReadInt32();
				UserSetting newObj = new UserSetting();
            	newObj.deserialize(reader);
				this.userSettingMap.Add(index, newObj);
			}
            //------

			this.userCreateAccountTime = reader.ReadInt64();
			// Second 8-byte long, read right after the creation time just as serialize wrote it.
			this.userCoins = reader.ReadInt64();
        	// Each ObscuredInt scalar is read as a plain Int32 and cast back, mirroring the (int)
        	// casts in serialize.
        	this.userDiamond = (ObscuredInt)reader.ReadInt32();
        	this.userTalentValue = (ObscuredInt)reader.ReadInt32();
        	this.userLevel = (ObscuredInt)reader.ReadInt32();
			this.userExp = (ObscuredInt)reader.ReadInt32();
			this.userSkinIndex = (ObscuredInt)reader.ReadInt32();
			this.userMaskIndex = (ObscuredInt)reader.ReadInt32();
			// Logout time uses the same length-then-UTF-8 read as userValueKey, and the display
			// name follows.
			ObscuredInt userLastLogoutTimeLength = (ObscuredInt)reader.ReadInt32();
			this.userLastLogoutTime = Encoding.UTF8.GetString(reader.ReadBytes(userLastLogoutTimeLength));
			ObscuredInt userDisplayNameLength = (ObscuredInt)reader.ReadInt32();
			this.userDisplayName = Encoding.UTF8.GetString(reader.ReadBytes(userDisplayNameLength));
			// Six one-byte flags, read in the same order they were written.
			this.userMusic = reader.ReadBoolean();
			this.userSound = reader.ReadBoolean();
			this.userSettingOnEffect = reader.ReadBoolean();
			this.userSettingOnCityProps = reader.ReadBoolean();
			this.userSettingOnCityTraffic = reader.ReadBoolean();
			this.userSettingOnShadow = reader.ReadBoolean();

        	// Single int between the flags and the floor block.
        	this.userAssetEquipmentUID = (ObscuredInt)reader.ReadInt32();

        	// Six ints read back into floor, target count and current gun, mask and bag, in
        	// written order.
        	this.userTopFloor = (ObscuredInt)reader.ReadInt32();
        	this.userCurrentFloor = (ObscuredInt)reader.ReadInt32();
        	this.userCurrentTargetCount = (ObscuredInt)reader.ReadInt32();
        	this.userCurrentGun = (ObscuredInt)reader.ReadInt32();
        	this.userCurrentMask = (ObscuredInt)reader.ReadInt32();
        	this.userCurrentBag = (ObscuredInt)reader.ReadInt32();

			//userCurrentTalentIndexMap
			ObscuredInt userCurrentTalentIndexMapLength = (ObscuredInt)reader.ReadInt32();
			// Each of the remaining maps is cleared first and then refilled from its count, the
			// same way as userValue.
			this.userCurrentTalentIndexMap.Clear();

			for(ObscuredInt i = 0; i < userCurrentTalentIndexMapLength; i++)
			{
				ObscuredInt index = (ObscuredInt)reader.ReadInt32();
				UserSetting newObj = new UserSetting();
            	newObj.deserialize(reader);
				this.userCurrentTalentIndexMap.Add(index, newObj);
			}
			//------

			//userTalentMap
			ObscuredInt userTalentMapLength = (ObscuredInt)reader.ReadInt32();
			// Rebuilds talent entries as fresh UserUnlockItem objects, each reading its own bytes.
			this.userTalentMap.Clear();

			for(ObscuredInt i = 0; i < userTalentMapLength; i++)
			{
				ObscuredInt index = (ObscuredInt)reader.ReadInt32();
				UserUnlockItem newObj = new UserUnlockItem();
				newObj.deserialize(reader);
				this.userTalentMap.Add(index, newObj);
			}
			//------

			//userCurrentTeammateMap
			ObscuredInt userCurrentTeammateMapLength = (ObscuredInt)reader.ReadInt32();
			// After this map the reader expects userCurrentCar as one int, then the gun map.
			this.userCurrentTeammateMap.Clear();

			for(ObscuredInt i = 0; i < userCurrentTeammateMapLength; i++)
			{
				ObscuredInt index = (ObscuredInt)reader.ReadInt32();
				UserSetting newObj = new UserSetting();
				newObj.deserialize(reader);
				this.userCurrentTeammateMap.Add(index, newObj);
			}
			//------

			this.userCurrentCar = (ObscuredInt)reader.ReadInt32();

			//userGunMap
			ObscuredInt userGunMapLength = (ObscuredInt)reader.ReadInt32();
			// The gun, mask and bag loops each create a new UserItemEquipment per entry, so no
			// element is shared between the three maps.
			this.userGunMap.Clear();

			for(ObscuredInt i = 0; i < userGunMapLength; i++)
			{
				ObscuredInt index = (ObscuredInt)reader.ReadInt32();
				UserItemEquipment newObj = new UserItemEquipment();
            	newObj.deserialize(reader);
				this.userGunMap.Add(index, newObj);
			}
			//------

			//userMaskMap
			ObscuredInt userMaskMapLength = (ObscuredInt)reader.ReadInt32();
			this.userMaskMap.Clear();

			for(ObscuredInt i = 0; i < userMaskMapLength; i++)
			{
				ObscuredInt index = (ObscuredInt)reader.ReadInt32();
				UserItemEquipment newObj = new UserItemEquipment();
            	newObj.deserialize(reader);
				this.userMaskMap.Add(index, newObj);
			}
			//------

			//userBagMap
			ObscuredInt userBagMapLength = (ObscuredInt)reader.ReadInt32();
			this.userBagMap.Clear();

			for(ObscuredInt i = 0; i < userBagMapLength; i++)
			{
				ObscuredInt index = (ObscuredInt)reader.ReadInt32();
				UserItemEquipment newObj = new UserItemEquipment();
            	newObj.deserialize(reader);
				this.userBagMap.Add(index, newObj);
			}
			//------

			//userBuddyMap
			ObscuredInt userBuddyMapLength = (ObscuredInt)reader.ReadInt32();
			// UserBuddy entries. A failing UserBuddy.deserialize leaves this map partly filled.
			this.userBuddyMap.Clear();

			for(ObscuredInt i = 0; i < userBuddyMapLength; i++)
			{
				ObscuredInt index = (ObscuredInt)reader.ReadInt32();
				UserBuddy newObj = new UserBuddy();
            	newObj.deserialize(reader);
				this.userBuddyMap.Add(index, newObj);
			}
			//------

			//userCarMap
			ObscuredInt userCarMapLength = (ObscuredInt)reader.ReadInt32();
			// Car and underground maps follow, then the bonus potion map.
			this.userCarMap.Clear();

			for(ObscuredInt i = 0; i < userCarMapLength; i++)
			{
				ObscuredInt index = (ObscuredInt)reader.ReadInt32();
				UserUnlockItem newObj = new UserUnlockItem();
				newObj.deserialize(reader);
				this.userCarMap.Add(index, newObj);
			}
			//------

			//userUndergroundMap
			ObscuredInt userUndergroundMapLength = (ObscuredInt)reader.ReadInt32();
			this.userUndergroundMap.Clear();

			for(ObscuredInt i = 0; i < userUndergroundMapLength; i++)
			{
				ObscuredInt index = (ObscuredInt)reader.ReadInt32();
				UserUnderground newObj = new UserUnderground();
				newObj.deserialize(reader);
				this.userUndergroundMap.Add(index, newObj);
			}
			//------

			//userBonusPotionTime
			ObscuredInt userBonusPotionTimeLength = (ObscuredInt)reader.ReadInt32();
			// After this map the reader takes four ints: spin wheel time, daily reward time and
			// day, shop offer time.
			this.userBonusPotionTime.Clear();

			for(ObscuredInt i = 0; i < userBonusPotionTimeLength; i++)
			{
				ObscuredInt index = (ObscuredInt)reader.ReadInt32();
				UserSetting newObj = new UserSetting();
            	newObj.deserialize(reader);
				this.userBonusPotionTime.Add(index, newObj);
			}
            //------

        	this.userFreeSpinWheelTime = (ObscuredInt)reader.ReadInt32();
        	// These reads continue the four-int group that matches the writes after
        	// userBonusPotionTime.
        	this.userDailyRewardTime = (ObscuredInt)reader.ReadInt32();
        	this.userDailyRewardDay = (ObscuredInt)reader.ReadInt32();
        	this.userShopAdsOfferTime = (ObscuredInt)reader.ReadInt32();

			//userShopAdsOfferItems
			ObscuredInt userShopAdsOfferItemsLength = (ObscuredInt)reader.ReadInt32();
			// Rebuilds offer items as new UserUnlockItem objects after clearing any old ones.
			this.userShopAdsOfferItems.Clear();

			for(ObscuredInt i = 0; i < userShopAdsOfferItemsLength; i++)
			{
				ObscuredInt index = (ObscuredInt)reader.ReadInt32();
				UserUnlockItem newObj = new UserUnlockItem();
				newObj.deserialize(reader);
				this.userShopAdsOfferItems.Add(index, newObj);
			}
			//------

			//userStockMap
			ObscuredInt userStockMapLength = (ObscuredInt)reader.ReadInt32();
			// Stock, tower and counting maps are read in the same order serialize wrote them.
			this.userStockMap.Clear();

			for(ObscuredInt i = 0; i < userStockMapLength; i++)
			{
				ObscuredInt index = (ObscuredInt)reader.ReadInt32();
				UserStock newObj = new UserStock();
				newObj.deserialize(reader);
				this.userStockMap.Add(index, newObj);
			}
			//------

			//userTowerMap
			ObscuredInt userTowerMapLength = (ObscuredInt)reader.ReadInt32();
			this.userTowerMap.Clear();

			for(ObscuredInt i = 0; i < userTowerMapLength; i++)
			{
				ObscuredInt index = (ObscuredInt)reader.ReadInt32();
				UserUnlockItem newObj = new UserUnlockItem();
				newObj.deserialize(reader);
				this.userTowerMap.Add(index, newObj);
			}
			//------

			//userCountingMap
			ObscuredInt userCountingMapLength = (ObscuredInt)reader.ReadInt32();
			this.userCountingMap.Clear();

			for(ObscuredInt i = 0; i < userCountingMapLength; i++)
			{
				ObscuredInt index = (ObscuredInt)reader.ReadInt32();
				UserSetting newObj = new UserSetting();
				newObj.deserialize(reader);
				this.userCountingMap.Add(index, newObj);
			}
			//------

			this.userNotificationTimeByNeedYouBack = (ObscuredInt)reader.ReadInt32();
			// Second notification int, then the one-byte new-player flag.
			this.userNotificationTimeByCoinFull = (ObscuredInt)reader.ReadInt32();
			// ReadBoolean treats any nonzero byte as true, so only a zero byte restores false.
			this.userNewPlayer = reader.ReadBoolean();

			//userPlayerInfoMap
			ObscuredInt userPlayerInfoMapLength = (ObscuredInt)reader.ReadInt32();
			// UserPlayerInfo entries, followed by the language and tutorial ints.
			this.userPlayerInfoMap.Clear();

			for(ObscuredInt i = 0; i < userPlayerInfoMapLength; i++)
			{
				ObscuredInt index = (ObscuredInt)reader.ReadInt32();
				UserPlayerInfo newObj = new UserPlayerInfo();
				newObj.deserialize(reader);
				this.userPlayerInfoMap.Add(index, newObj);
			}
			//------

			this.userGameLanguage = (ObscuredInt)reader.ReadInt32();
			// Last scalar read. Everything after it is one of the four capture or battle maps.
			this.userTutorialIndex = (ObscuredInt)reader.ReadInt32();

			//userCaptureDefenderMap
			ObscuredInt userCaptureDefenderMapLength = (ObscuredInt)reader.ReadInt32();
			// The two capture UserUnlockItem maps are read back to back, as written.
			this.userCaptureDefenderMap.Clear();

			for(ObscuredInt i = 0; i < userCaptureDefenderMapLength; i++)
			{
				ObscuredInt index = (ObscuredInt)reader.ReadInt32();
				UserUnlockItem newObj = new UserUnlockItem();
				newObj.deserialize(reader);
				this.userCaptureDefenderMap.Add(index, newObj);
			}
			//------

			//userCaptureDefenderTeamIds
			ObscuredInt userCaptureDefenderTeamIdsLength = (ObscuredInt)reader.ReadInt32();
			this.userCaptureDefenderTeamIds.Clear();

			for(ObscuredInt i = 0; i < userCaptureDefenderTeamIdsLength; i++)
			{
				ObscuredInt index = (ObscuredInt)reader.ReadInt32();
				UserUnlockItem newObj = new UserUnlockItem();
				newObj.deserialize(reader);
				this.userCaptureDefenderTeamIds.Add(index, newObj);
			}
			//------

			//userCaptureMap
			ObscuredInt userCaptureMapLength = (ObscuredInt)reader.ReadInt32();
			// UserCaptureLocation entries, then the final battle log map.
			this.userCaptureMap.Clear();

			for(ObscuredInt i = 0; i < userCaptureMapLength; i++)
			{
				ObscuredInt index = (ObscuredInt)reader.ReadInt32();
				UserCaptureLocation newObj = new UserCaptureLocation();
				newObj.deserialize(reader);
				this.userCaptureMap.Add(index, newObj);
			}
			//------

			//userBattleLogMap
			ObscuredInt userBattleLogMapLength = (ObscuredInt)reader.ReadInt32();
			// The final map in the stream. After its loop the reader sits at the end of this
			// profile's data.
			this.userBattleLogMap.Clear();

			for(ObscuredInt i = 0; i < userBattleLogMapLength; i++)
			{
				ObscuredInt index = (ObscuredInt)reader.ReadInt32();
				UserBattleLog newObj = new UserBattleLog();
				newObj.deserialize(reader);
				// Any bytes beyond this point are not touched, so a caller can read further
				// records from the same reader.
				this.userBattleLogMap.Add(index, newObj);
			}
			//------
        }

        /// <summary>
        /// Returns a blank profile with field defaults (level 1, flags true, empty maps). copyFrom
        /// can then fill it without meeting pre-existing map keys.
        /// </summary>
        public override IContent NewInstance() {
            IContent newObj = new UserProfile();
            return newObj;
        }


        /// <summary>
        /// Builds a plain concatenation of the scalar fields only; none of the maps appear. It is a
        /// separate method, not an override of Object.ToString.
        /// </summary>
        public String toString() {
            // Starts empty, and each += appends the next value's ToString text with no separator.
            String buffer = String.Empty;

			// With a game id of 7, a key of "abc" and a creation time of 0, the text begins
			// "7abc0". Adjacent numbers run together, so the output cannot be split back into
			// fields.
			buffer += this.userGameID;
			buffer += this.userValueKey;
			buffer += this.userCreateAccountTime;
			buffer += this.userCoins;
			buffer += this.userDiamond;
			buffer += this.userTalentValue;
			buffer += this.userLevel;
			buffer += this.userExp;
			buffer += this.userSkinIndex;
			buffer += this.userMaskIndex;
			buffer += this.userLastLogoutTime;
			buffer += this.userDisplayName;
			// Bools append as "True" or "False", the default bool text.
			buffer += this.userMusic;
			buffer += this.userSound;
			buffer += this.userSettingOnEffect;
			buffer += this.userSettingOnCityProps;
			buffer += this.userSettingOnCityTraffic;
			buffer += this.userSettingOnShadow;

			buffer += this.userAssetEquipmentUID;

			buffer += this.userTopFloor;
			buffer += this.userCurrentFloor;
			buffer += this.userCurrentTargetCount;
			buffer += this.userCurrentGun;
			buffer += this.userCurrentMask;
			buffer += this.userCurrentBag;
			// userCurrentCar follows userCurrentBag here, although serialize writes it only after
			// the teammate map. This text does not follow the stream order.
			buffer += this.userCurrentCar;

    		buffer += this.userFreeSpinWheelTime;
    		buffer += this.userDailyRewardTime;
    		buffer += this.userDailyRewardDay;
    		buffer += this.userShopAdsOfferTime;

			buffer += this.userNotificationTimeByNeedYouBack;
    		buffer += this.userNotificationTimeByCoinFull;

    		buffer += this.userNewPlayer;
    		buffer += this.userGameLanguage;
    		buffer += this.userTutorialIndex;
            // Returns the joined text. For a fresh profile the display name and logout time add
            // nothing, since both are empty.
            return buffer;
        }

        /// <summary>
        /// Fills this profile from another one. Scalars are assigned directly, and each map entry
        /// is rebuilt as a new object through its type's copyFrom, so this profile never holds the
        /// source's element instances.
        /// </summary>
        public override void copyFrom(IContent copyTarget) {
            // Any argument that is not a UserProfile is ignored and this profile stays unchanged.
            if(copyTarget is UserProfile) {

                UserProfile copy = (UserProfile)copyTarget;
				// Reads every value through the source's getters, so it sees whatever those
				// getters return.
				this.userGameID = copy.getUserGameID();
                // Strings are immutable, so sharing the same string instance with the source is
                // harmless.
                this.userValueKey = copy.getUserValueKey();
				//userValue
				Dictionary<ObscuredInt, UserValue> copyUserValue = copy.getUserValue();

				// Iterates the source's live map. Each value is cloned into a new UserValue before
				// it is added here.
				foreach(KeyValuePair<ObscuredInt, UserValue> item in copyUserValue)
				{
					UserValue copyItem = new UserValue();
					copyItem.copyFrom(item.Value);

					// Entries are added to the existing map without clearing it first. A key
					// already present here makes Dictionary.Add throw ArgumentException, so the
					// target is expected to start with empty maps, as NewInstance provides.
					this.userValue.Add(item.Key, copyItem);
				}
				//------

				//userSettingMap
				Dictionary<ObscuredInt, UserSetting> copyUserSettingMap = copy.getUserSettingMap();

				foreach(KeyValuePair<ObscuredInt, UserSetting> item in copyUserSettingMap)
				{
					UserSetting copyItem = new UserSetting();
					copyItem.copyFrom(item.Value);

					this.userSettingMap.Add(item.Key, copyItem);
				}
				//------

				this.userCreateAccountTime = copy.getUserCreateAccountTime();
				// Plain long copies for creation time and coins, then the ObscuredInt scalars.
				this.userCoins = copy.getUserCoins();

				// Counters and indexes are copied as ObscuredInt values straight from the source's
				// getters.
				this.userDiamond = copy.getUserDiamond();
				this.userTalentValue = copy.getUserTalentValue();
				this.userLevel = copy.getUserLevel();
				this.userExp = copy.getUserExp();
				this.userSkinIndex = copy.getUserSkinIndex();
				this.userMaskIndex = copy.getUserMaskIndex();
				this.userLastLogoutTime = copy.getUserLastLogoutTime();
				this.userDisplayName = copy.getUserDisplayName();
				this.userMusic = copy.getUserMusic();
				this.userSound = copy.getUserSound();
				this.userSettingOnEffect = copy.getUserSettingOnEffect();
				this.userSettingOnCityProps = copy.getUserSettingOnCityProps();
				this.userSettingOnCityTraffic = copy.getUserSettingOnCityTraffic();
				this.userSettingOnShadow = copy.getUserSettingOnShadow();

				this.userAssetEquipmentUID = copy.getUserAssetEquipmentUID();

				this.userTopFloor = copy.getUserTopFloor();
				this.userCurrentFloor = copy.getUserCurrentFloor();
				this.userCurrentTargetCount = copy.getUserCurrentTargetCount();
				this.userCurrentGun = copy.getUserCurrentGun();
				this.userCurrentMask = copy.getUserCurrentMask();
				this.userCurrentBag = copy.getUserCurrentBag();

				//userCurrentTalentIndexMap
				Dictionary<ObscuredInt, UserSetting> copyCurrentTalentIndexMap = copy.getUserCurrentTalentIndexMap();

				// Same clone-then-Add pattern for every remaining map; only the element type
				// changes.
				foreach(KeyValuePair<ObscuredInt, UserSetting> item in copyCurrentTalentIndexMap)
				{
					UserSetting copyItem = new UserSetting();
					copyItem.copyFrom(item.Value);

					this.userCurrentTalentIndexMap.Add(item.Key, copyItem);
				}
				//------

				//userTalentMap
				Dictionary<ObscuredInt, UserUnlockItem> copyTalentMap = copy.getUserTalentMap();

				foreach(KeyValuePair<ObscuredInt, UserUnlockItem> item in copyTalentMap)
				{
					UserUnlockItem copyItem = new UserUnlockItem();
					copyItem.copyFrom(item.Value);

					this.userTalentMap.Add(item.Key, copyItem);
				}
				//------

				//userCurrentTeammateMap
				Dictionary<ObscuredInt, UserSetting> copyCurrentTeammateMap = copy.getUserCurrentTeammateMap();

				foreach(KeyValuePair<ObscuredInt, UserSetting> item in copyCurrentTeammateMap)
				{
					UserSetting copyItem = new UserSetting();
					copyItem.copyFrom(item.Value);

					this.userCurrentTeammateMap.Add(item.Key, copyItem);
				}
				//------

				this.userCurrentCar = copy.getUserCurrentCar();

				//userGunMap
				Dictionary<ObscuredInt, UserItemEquipment> copyUserGunMap = copy.getUserGunMap();

				// Gun, mask and bag maps each get their own new UserItemEquipment objects, so
				// changing equipment here leaves the source unchanged.
				foreach(KeyValuePair<ObscuredInt, UserItemEquipment> item in copyUserGunMap)
				{
					UserItemEquipment copyItem = new UserItemEquipment();
					copyItem.copyFrom(item.Value);

					this.userGunMap.Add(item.Key, copyItem);
				}
				//------

				//userMaskMap
				Dictionary<ObscuredInt, UserItemEquipment> copyUserMaskMap = copy.getUserMaskMap();

				foreach(KeyValuePair<ObscuredInt, UserItemEquipment> item in copyUserMaskMap)
				{
					UserItemEquipment copyItem = new UserItemEquipment();
					copyItem.copyFrom(item.Value);

					this.userMaskMap.Add(item.Key, copyItem);
				}
				//------

				//userBagMap
				Dictionary<ObscuredInt, UserItemEquipment> copyUserBagMap = copy.getUserBagMap();

				foreach(KeyValuePair<ObscuredInt, UserItemEquipment> item in copyUserBagMap)
				{
					UserItemEquipment copyItem = new UserItemEquipment();
					copyItem.copyFrom(item.Value);

					this.userBagMap.Add(item.Key, copyItem);
				}
				//------

				//userBuddyMap
				Dictionary<ObscuredInt, UserBuddy> copyUserBuddyMap = copy.getUserBuddyMap();

				foreach(KeyValuePair<ObscuredInt, UserBuddy> item in copyUserBuddyMap)
				{
					UserBuddy copyItem = new UserBuddy();
					copyItem.copyFrom(item.Value);

					this.userBuddyMap.Add(item.Key, copyItem);
				}
				//------

				//userCarMap
				Dictionary<ObscuredInt, UserUnlockItem> copyUserCarMap = copy.getUserCarMap();

				foreach(KeyValuePair<ObscuredInt, UserUnlockItem> item in copyUserCarMap)
				{
					UserUnlockItem copyItem = new UserUnlockItem();
					copyItem.copyFrom(item.Value);

					this.userCarMap.Add(item.Key, copyItem);
				}
				//------

				//userUndergroundMap
				Dictionary<ObscuredInt, UserUnderground> copyUserUndergroundMap = copy.getUserUndergroundMap();

				foreach(KeyValuePair<ObscuredInt, UserUnderground> item in copyUserUndergroundMap)
				{
					UserUnderground copyItem = new UserUnderground();
					copyItem.copyFrom(item.Value);

					this.userUndergroundMap.Add(item.Key, copyItem);
				}
				//------

				//userBonusPotionTime
				Dictionary<ObscuredInt, UserSetting> copyBonusPotionTime = copy.getUserBonusPotionTime();

				foreach(KeyValuePair<ObscuredInt, UserSetting> item in copyBonusPotionTime)
				{
					UserSetting copyItem = new UserSetting();
					copyItem.copyFrom(item.Value);

					this.userBonusPotionTime.Add(item.Key, copyItem);
				}
				//------

   				this.userFreeSpinWheelTime = copy.getUserFreeSpinWheelTime();
   				// The four timing and offer ints are copied in the same grouping used by
   				// serialize.
   				this.userDailyRewardTime = copy.getUserDailyRewardTime();
   				this.userDailyRewardDay = copy.getUserDailyRewardDay();
   				this.userShopAdsOfferTime = copy.getUserShopAdsOfferTime();

				//userShopAdsOfferItems
				Dictionary<ObscuredInt, UserUnlockItem> copyShopAdsOfferItems = copy.getUserShopAdsOfferItems();

				foreach(KeyValuePair<ObscuredInt, UserUnlockItem> item in copyShopAdsOfferItems)
				{
					UserUnlockItem copyItem = new UserUnlockItem();
					copyItem.copyFrom(item.Value);

					this.userShopAdsOfferItems.Add(item.Key, copyItem);
				}
				//------

				//userStockMap
				Dictionary<ObscuredInt, UserStock> copyUserStockMap = copy.getUserStockMap();

				foreach(KeyValuePair<ObscuredInt, UserStock> item in copyUserStockMap)
				{
					UserStock copyItem = new UserStock();
					copyItem.copyFrom(item.Value);

					this.userStockMap.Add(item.Key, copyItem);
				}
				//------

				//userTowerMap
				Dictionary<ObscuredInt, UserUnlockItem> copyUserTowerMap = copy.getUserTowerMap();

				foreach(KeyValuePair<ObscuredInt, UserUnlockItem> item in copyUserTowerMap)
				{
					UserUnlockItem copyItem = new UserUnlockItem();
					copyItem.copyFrom(item.Value);

					this.userTowerMap.Add(item.Key, copyItem);
				}
				//------

				//userCountingMap
				Dictionary<ObscuredInt, UserSetting> copyUserCountingMap = copy.getUserCountingMap();

				foreach(KeyValuePair<ObscuredInt, UserSetting> item in copyUserCountingMap)
				{
					UserSetting copyItem = new UserSetting();
					copyItem.copyFrom(item.Value);

					this.userCountingMap.Add(item.Key, copyItem);
				}
				//------

				this.userNotificationTimeByNeedYouBack = copy.getUserNotificationTimeByNeedYouBack();
				this.userNotificationTimeByCoinFull = copy.getUserNotificationTimeByCoinFull();
   				// Copies the new-player flag between the notification ints and the player info
   				// map.
   				this.userNewPlayer = copy.getUserNewPlayer();

				//userPlayerInfoMap
				Dictionary<ObscuredInt, UserPlayerInfo> copyPlayerInfoMap = copy.getUserPlayerInfoMap();

				foreach(KeyValuePair<ObscuredInt, UserPlayerInfo> item in copyPlayerInfoMap)
				{
					UserPlayerInfo copyItem = new UserPlayerInfo();
					copyItem.copyFrom(item.Value);

					this.userPlayerInfoMap.Add(item.Key, copyItem);
				}
				//------

				this.userGameLanguage = copy.getUserGameLanguage();
				this.userTutorialIndex = copy.getUserTutorialIndex();

				//userCaptureDefenderMap
				Dictionary<ObscuredInt, UserUnlockItem> copyCaptureDefenderMap = copy.getUserCaptureDefenderMap();

				foreach(KeyValuePair<ObscuredInt, UserUnlockItem> item in copyCaptureDefenderMap)
				{
					UserUnlockItem copyItem = new UserUnlockItem();
					copyItem.copyFrom(item.Value);

					this.userCaptureDefenderMap.Add(item.Key, copyItem);
				}
				//------

				//userCaptureDefenderTeamIds
				Dictionary<ObscuredInt, UserUnlockItem> copyCaptureDefenderTeamIds = copy.getUserCaptureDefenderTeamIds();

				foreach(KeyValuePair<ObscuredInt, UserUnlockItem> item in copyCaptureDefenderTeamIds)
				{
					UserUnlockItem copyItem = new UserUnlockItem();
					copyItem.copyFrom(item.Value);

					this.userCaptureDefenderTeamIds.Add(item.Key, copyItem);
				}
				//------

				//userCaptureMap
				Dictionary<ObscuredInt, UserCaptureLocation> copyCaptureMap = copy.getUserCaptureMap();

				foreach(KeyValuePair<ObscuredInt, UserCaptureLocation> item in copyCaptureMap)
				{
					UserCaptureLocation copyItem = new UserCaptureLocation();
					copyItem.copyFrom(item.Value);

					this.userCaptureMap.Add(item.Key, copyItem);
				}
				//------

				//userBattleLogMap
				Dictionary<ObscuredInt, UserBattleLog> copyBattleLogMap = copy.getUserBattleLogMap();

				// Last map copied. Any map added to this class also needs a block here, or copies
				// will silently leave it empty.
				foreach(KeyValuePair<ObscuredInt, UserBattleLog> item in copyBattleLogMap)
				{
					UserBattleLog copyItem = new UserBattleLog();
					copyItem.copyFrom(item.Value);

					// Same duplicate-key rule as the other maps: Add throws if this profile
					// already holds the key.
					this.userBattleLogMap.Add(item.Key, copyItem);
				}
				//------
            }
        }
	}
}
