/*
 * Builds static, in-memory lookup tables of game data, each keyed by an ObscuredInt, a Code Stage
 * Anti-Cheat type that keeps its value encoded in memory. Init fills every table once by calling
 * the loaders in a fixed sequence, then sets a shared flag so later calls do nothing. The gun
 * loader adds four records with keys 0 to 3.
 */
using System.Collections.Generic;

using CodeStage.AntiCheat.ObscuredTypes;

public partial class GameDatabase {
    /// <summary>
    /// Set only after every loader has returned, so if one throws, the flag stays false and a later
    /// Init re-runs loaders whose keys are already present.
    /// </summary>
    private static ObscuredBool _hasInit = false ;
    /// <summary>
    /// Int literals convert implicitly to ObscuredInt, which is how calls such as Add(0, temp)
    /// compile; these maps are public and mutable, shared by all callers.
    /// </summary>
    public static Dictionary<ObscuredInt , DataObject.GunInformationDatabase > gunInformationMap = new Dictionary<ObscuredInt, DataObject.GunInformationDatabase>() ;
    public static Dictionary<ObscuredInt , DataObject.BuddyDatabase > buddyMap = new Dictionary<ObscuredInt, DataObject.BuddyDatabase>() ;
    public static Dictionary<ObscuredInt , DataObject.CarDatabase > carMap = new Dictionary<ObscuredInt, DataObject.CarDatabase>() ;
    public static Dictionary<ObscuredInt , DataObject.TalentDatabase > talentMap = new Dictionary<ObscuredInt, DataObject.TalentDatabase>() ;
    public static Dictionary<ObscuredInt , DataObject.UndergroundBuildingDatabase > undergroundBuildingMap = new Dictionary<ObscuredInt, DataObject.UndergroundBuildingDatabase>() ;
    public static Dictionary<ObscuredInt , DataObject.EquirpmentSpecialEffectDatabase > equirpmentSpecialEffectMap = new Dictionary<ObscuredInt, DataObject.EquirpmentSpecialEffectDatabase>() ;
    public static Dictionary<ObscuredInt , DataObject.ItemDatabase > itemDatabase = new Dictionary<ObscuredInt, DataObject.ItemDatabase>() ;
    public static Dictionary<ObscuredInt , DataObject.TowerBuildingDatabase > towerBuildingMap = new Dictionary<ObscuredInt, DataObject.TowerBuildingDatabase>() ;
    public static Dictionary<ObscuredInt , DataObject.CityDatabase > cityMap = new Dictionary<ObscuredInt, DataObject.CityDatabase>() ;
    public static Dictionary<ObscuredInt , DataObject.DailyRewardDatabase > dailyRewardMap = new Dictionary<ObscuredInt, DataObject.DailyRewardDatabase>() ;
    public static Dictionary<ObscuredInt , DataObject.CaptureDefenderDatabase > captureDefenderMap = new Dictionary<ObscuredInt, DataObject.CaptureDefenderDatabase>() ;
    /// <summary>
    /// Calling Init more than once is harmless because of the flag, but calling a loader directly
    /// after Init adds duplicate keys.
    /// </summary>
    public static void Init () {
        if ( ! _hasInit ) {
            InitGunInformation () ;
            InitBuddy () ;
            InitCar () ;
            InitTalent () ;
            InitUndergroundBuilding () ;
            InitEquirpmentSpecialEffect () ;
            InitItemDatabase () ;
            InitTowerBuildingDatabase () ;
            InitCityDatabase () ;
            InitDailyRewardDatabase () ;
            InitCaptureDefenderDatabase ();
            _hasInit = true ;
        }
    }
    public static void InitGunInformation () {

        // One variable is reused for every record, and each is stored by reference, so a new
        // object must be created before filling the next record or the stored entry would be
        // overwritten.
        DataObject.GunInformationDatabase temp = new DataObject.GunInformationDatabase () ;
        temp.setId ( 0 ) ;
        temp.setName ( "Hand gun" ) ;
        temp.setBulletCount ( 10 ) ;
        temp.setHitTime ( 0.25 ) ;
        temp.setReloadingTime ( 0.25 ) ;
        temp.setDamageRate ( 1.0 ) ;
        temp.setTargets ( 1 ) ;
        // The key equals the value passed to setId; Dictionary.Add throws ArgumentException on a
        // duplicate key, so this method must run only once.
        gunInformationMap.Add ( 0 , temp ) ;
        temp = new DataObject.GunInformationDatabase () ;
        temp.setId ( 1 ) ;
        temp.setName ( "Light machine gun" ) ;
        temp.setBulletCount ( 16 ) ;
        temp.setHitTime ( 0.125 ) ;
        temp.setReloadingTime ( 0.6 ) ;
        temp.setDamageRate ( 0.65 ) ;
        temp.setTargets ( 1 ) ;
        gunInformationMap.Add ( 1 , temp ) ;
        temp = new DataObject.GunInformationDatabase () ;
        temp.setId ( 2 ) ;
        temp.setName ( "Sniper" ) ;
        temp.setBulletCount ( 3 ) ;
        temp.setHitTime ( 0.5 ) ;
        temp.setReloadingTime ( 1.0 ) ;
        temp.setDamageRate ( 2.0 ) ;
        temp.setTargets ( 1 ) ;
        gunInformationMap.Add ( 2 , temp ) ;
        temp = new DataObject.GunInformationDatabase () ;
        temp.setId ( 3 ) ;
        temp.setName ( "Shot gun" ) ;
        temp.setBulletCount ( 8 ) ;
        temp.setHitTime ( 0.35 ) ;
        temp.setReloadingTime ( 0.75 ) ;
        temp.setDamageRate ( 0.9 ) ;
        // This record targets 3, while the other three target 1.
        temp.setTargets ( 3 ) ;
        gunInformationMap.Add ( 3 , temp ) ;
    }
}
