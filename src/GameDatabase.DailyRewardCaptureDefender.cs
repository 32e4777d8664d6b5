/*
 * Fills two static lookup maps of the partial GameDatabase class with fixed entries: 28 daily
 * rewards keyed 0 to 27 and 12 capture defenders keyed 0 to 11. Each entry is built by creating a
 * new record, setting its fields through setters and adding it under a key equal to its id. A
 * lookup by key therefore returns the record whose getId matches. Both methods only add and never
 * clear, so running one twice against the same map adds keys that are already present.
 */
using UnityEngine;
using DataObject;
using CodeStage.AntiCheat.ObscuredTypes;

public partial class GameDatabase{
    
    //デイリーボーナスのDB
    public static void InitDailyRewardDatabase(){
        // One variable is reused for every entry, but each block assigns a fresh
        // DailyRewardDatabase before setting fields, so no two keys share an object.
        DailyRewardDatabase database;
        
        // The 28 entries form four blocks of seven (ids 0-6, 7-13, 14-20, 21-27). Each block opens
        // with a type 0 amount of 500, 5000, 10000 or 15000, then has a second entry, four type 1
        // entries and a closing entry with its own type.
        database = new DailyRewardDatabase();
        database.setId ( 0 );
        database.setRewardType( 0 );
        database.setRewardValue( 500 );
        // Ids 0 and 1 are both type 0, so the first block's second entry is another type 0 amount,
        // 2500. Later blocks put type 2 there instead, with 100, 250 and 500.
        dailyRewardMap.Add( 0, database );
        
        database = new DailyRewardDatabase();
        database.setId ( 1 );
        database.setRewardType( 0 );
        database.setRewardValue( 2500 );
        dailyRewardMap.Add( 1, database );
        
        // Ids 2 to 5 carry type 1 with value 2. The same run appears at ids 9-12 with 3, 16-19
        // with 4 and 23-26 with 5, so for example id 16 yields type 1, value 4.
        database = new DailyRewardDatabase();
        database.setId ( 2 );
        database.setRewardType( 1 );
        database.setRewardValue( 2 );
        dailyRewardMap.Add( 2, database );
        
        database = new DailyRewardDatabase();
        database.setId ( 3 );
        database.setRewardType( 1 );
        database.setRewardValue( 2 );
        dailyRewardMap.Add( 3, database );
        
        database = new DailyRewardDatabase();
        database.setId ( 4 );
        database.setRewardType( 1 );
        database.setRewardValue( 2 );
        dailyRewardMap.Add( 4, database );
        
        database = new DailyRewardDatabase();
        database.setId ( 5 );
        database.setRewardType( 1 );
        database.setRewardValue( 2 );
        dailyRewardMap.Add( 5, database );
        
        // Each block's seventh entry uses a type found nowhere else in the table: 3 here, then 7
        // at id 13, 8 at id 20 and 6 at id 27.
        database = new DailyRewardDatabase();
        database.setId ( 6 );
        database.setRewardType( 3 );
        database.setRewardValue( 3 );
        dailyRewardMap.Add( 6, database );
        
        // Id 7's 5000 is ten times id 0's 500; the later block openers rise to 10000 and then
        // 15000.
        database = new DailyRewardDatabase();
        database.setId ( 7 );
        database.setRewardType( 0 );
        database.setRewardValue( 5000 );
        dailyRewardMap.Add( 7, database );
        
        database = new DailyRewardDatabase();
        database.setId ( 8 );
        database.setRewardType( 2 );
        database.setRewardValue( 100 );
        dailyRewardMap.Add( 8, database );
        
        database = new DailyRewardDatabase();
        database.setId ( 9 );
        database.setRewardType( 1 );
        database.setRewardValue( 3 );
        dailyRewardMap.Add( 9, database );
        
        database = new DailyRewardDatabase();
        database.setId ( 10 );
        database.setRewardType( 1 );
        database.setRewardValue( 3 );
        dailyRewardMap.Add( 10, database );
        
        database = new DailyRewardDatabase();
        database.setId ( 11 );
        database.setRewardType( 1 );
        database.setRewardValue( 3 );
        dailyRewardMap.Add( 11, database );
        
        database = new DailyRewardDatabase();
        database.setId ( 12 );
        database.setRewardType( 1 );
        database.setRewardValue( 3 );
        dailyRewardMap.Add( 12, database );
        
        database = new DailyRewardDatabase();
        database.setId ( 13 );
        database.setRewardType( 7 );
        database.setRewardValue( 4 );
        dailyRewardMap.Add( 13, database );
        
        database = new DailyRewardDatabase();
        database.setId ( 14 );
        database.setRewardType( 0 );
        database.setRewardValue( 10000 );
        dailyRewardMap.Add( 14, database );
        
        database = new DailyRewardDatabase();
        database.setId ( 15 );
        database.setRewardType( 2 );
        database.setRewardValue( 250 );
        dailyRewardMap.Add( 15, database );
        
        database = new DailyRewardDatabase();
        database.setId ( 16 );
        database.setRewardType( 1 );
        database.setRewardValue( 4 );
        dailyRewardMap.Add( 16, database );
        
        database = new DailyRewardDatabase();
        database.setId ( 17 );
        database.setRewardType( 1 );
        database.setRewardValue( 4 );
        dailyRewardMap.Add( 17, database );
        
        database = new DailyRewardDatabase();
        database.setId ( 18 );
        database.setRewardType( 1 );
        database.setRewardValue( 4 );
        dailyRewardMap.Add( 18, database );
        
        database = new DailyRewardDatabase();
        database.setId ( 19 );
        database.setRewardType( 1 );
        database.setRewardValue( 4 );
        dailyRewardMap.Add( 19, database );
        
        database = new DailyRewardDatabase();
        database.setId ( 20 );
        database.setRewardType( 8 );
        database.setRewardValue( 4 );
        dailyRewardMap.Add( 20, database );
        
        database = new DailyRewardDatabase();
        database.setId ( 21 );
        database.setRewardType( 0 );
        database.setRewardValue( 15000 );
        dailyRewardMap.Add( 21, database );
        
        database = new DailyRewardDatabase();
        database.setId ( 22 );
        database.setRewardType( 2 );
        database.setRewardValue( 500 );
        dailyRewardMap.Add( 22, database );
        
        database = new DailyRewardDatabase();
        database.setId ( 23 );
        database.setRewardType( 1 );
        database.setRewardValue( 5 );
        dailyRewardMap.Add( 23, database );
        
        database = new DailyRewardDatabase();
        database.setId ( 24 );
        database.setRewardType( 1 );
        database.setRewardValue( 5 );
        dailyRewardMap.Add( 24, database );
        
        database = new DailyRewardDatabase();
        database.setId ( 25 );
        database.setRewardType( 1 );
        database.setRewardValue( 5 );
        dailyRewardMap.Add( 25, database );
        
        database = new DailyRewardDatabase();
        database.setId ( 26 );
        database.setRewardType( 1 );
        database.setRewardValue( 5 );
        dailyRewardMap.Add( 26, database );
        
        database = new DailyRewardDatabase();
        database.setId ( 27 );
        database.setRewardType( 6 );
        database.setRewardValue( 4 );
        // No key above 27 is added, so lookups into this map must stay within 0 to 27.
        dailyRewardMap.Add( 27, database );
    }
    
    //キャプチャ防衛者DB
    public static void InitCaptureDefenderDatabase(){
        // Id 0 is the only entry with unlock type -1 and unlock value 0. It also has the lowest
        // stats and level-up cost: 150 HP, 5 attack, 3 DP and a cost of 100.
        CaptureDefenderDatabase database = new CaptureDefenderDatabase();
        database.setId ( 0 );
        // setName takes an integer rather than text. The values run from 700001 for id 0 to 700012
        // for id 11, always id plus 700001.
        database.setName( 700001 );
        database.setBaseHp( 150 );
        database.setBaseAttack( 5 );
        database.setBaseDp( 3 );
        database.setUnlockType( -1 );
        database.setUnlockValue( 0 );
        // Level-up cost climbs with every id, from 100 here through 1200, 3000 and 5000 to 36000
        // at id 11. Base HP, attack and DP also rise with every id.
        database.setLevelUpCost( 100 );
        captureDefenderMap.Add ( 0, database );
        
        // From id 1 on, base HP stays about 31 to 32 times base attack, and base attack about
        // twice base DP. Here 504 / 16 = 31.5 and 16 / 8 = 2; at id 11, 13049 / 413 ≈ 31.6 and 413
        // / 193 ≈ 2.1.
        database = new CaptureDefenderDatabase();
        database.setId ( 1 );
        database.setName( 700002 );
        database.setBaseHp( 504 );
        database.setBaseAttack( 16 );
        database.setBaseDp( 8 );
        // Ids 1 to 3 use unlock type 0, with unlock values 300, 5000 and 12000.
        database.setUnlockType( 0 );
        database.setUnlockValue( 300 );
        database.setLevelUpCost( 1200 );
        captureDefenderMap.Add ( 1, database );
        
        database = new CaptureDefenderDatabase();
        database.setId ( 2 );
        database.setName( 700003 );
        database.setBaseHp( 1150 );
        database.setBaseAttack( 37 );
        database.setBaseDp( 18 );
        database.setUnlockType( 0 );
        database.setUnlockValue( 5000 );
        database.setLevelUpCost( 3000 );
        captureDefenderMap.Add ( 2, database );
        
        database = new CaptureDefenderDatabase();
        database.setId ( 3 );
        database.setName( 700004 );
        database.setBaseHp( 1987 );
        database.setBaseAttack( 63 );
        database.setBaseDp( 30 );
        database.setUnlockType( 0 );
        database.setUnlockValue( 12000 );
        database.setLevelUpCost( 5000 );
        captureDefenderMap.Add ( 3, database );
        
        database = new CaptureDefenderDatabase();
        database.setId ( 4 );
        database.setName( 700005 );
        database.setBaseHp( 2978 );
        database.setBaseAttack( 94 );
        database.setBaseDp( 45 );
        // Ids 4 to 11 switch to unlock type 1, whose values start over much smaller and rise 40,
        // 60, 80, 120, 150, 200, 250, 300.
        database.setUnlockType( 1 );
        database.setUnlockValue( 40 );
        database.setLevelUpCost( 8000 );
        captureDefenderMap.Add ( 4, database );
        
        database = new CaptureDefenderDatabase();
        database.setId ( 5 );
        database.setName( 700006 );
        database.setBaseHp( 4103 );
        database.setBaseAttack( 130 );
        database.setBaseDp( 61 );
        database.setUnlockType( 1 );
        database.setUnlockValue( 60 );
        database.setLevelUpCost( 12000 );
        captureDefenderMap.Add ( 5, database );
        
        database = new CaptureDefenderDatabase();
        database.setId ( 6 );
        database.setName( 700007 );
        database.setBaseHp( 5346 );
        database.setBaseAttack( 169 );
        database.setBaseDp( 79 );
        database.setUnlockType( 1 );
        database.setUnlockValue( 80 );
        database.setLevelUpCost( 15000 );
        captureDefenderMap.Add ( 6, database );
        
       database = new CaptureDefenderDatabase();
        database.setId ( 7 );
        database.setName( 700008 );
        database.setBaseHp( 6698 );
        database.setBaseAttack( 212 );
        database.setBaseDp( 99 );
        database.setUnlockType( 1 );
        database.setUnlockValue( 120 );
        database.setLevelUpCost( 18000 );
        captureDefenderMap.Add ( 7, database );
        
        database = new CaptureDefenderDatabase();
        database.setId ( 8 );
        database.setName( 700009 );
        database.setBaseHp( 8150 );
        database.setBaseAttack( 258 );
        database.setBaseDp( 121 );
        database.setUnlockType( 1 );
        database.setUnlockValue( 150 );
        database.setLevelUpCost( 22000 );
        captureDefenderMap.Add ( 8, database );
        
        database = new CaptureDefenderDatabase();
        database.setId ( 9 );
        database.setName( 700010 );
        database.setBaseHp( 9696 );
        database.setBaseAttack( 307 );
        database.setBaseDp( 143 );
        database.setUnlockType( 1 );
        database.setUnlockValue( 200 );
        database.setLevelUpCost( 28000 );
        captureDefenderMap.Add ( 9, database );
        
        database = new CaptureDefenderDatabase();
        database.setId ( 10 );
        database.setName( 700011 );
        database.setBaseHp( 11330 );
        database.setBaseAttack( 359 );
        database.setBaseDp( 167 );
        database.setUnlockType( 1 );
        database.setUnlockValue( 250 );
        database.setLevelUpCost( 32000 );
        captureDefenderMap.Add ( 10, database );
        
        database = new CaptureDefenderDatabase();
        database.setId ( 11 );
        database.setName( 700012 );
        database.setBaseHp( 13049 );
        database.setBaseAttack( 413 );
        database.setBaseDp( 193 );
        database.setUnlockType( 1 );
        database.setUnlockValue( 300 );
        database.setLevelUpCost( 36000 );
        // Key 11 is the highest one added, so valid keys for this map run from 0 to 11.
        captureDefenderMap.Add ( 11, database );
    }
}
