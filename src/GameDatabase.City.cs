/*
 * Fills the static cityMap with 92 CityDatabase records under the keys 0 through 91, with no gaps.
 * Each record is built on a new instance through ten setter calls and then added under the same
 * number it was given as its id. Nothing is computed: every value is a literal, so the code itself
 * is the data table, and cityMap holds none of these keys until InitCityDatabase has run. The
 * records follow a repeating layout: each id divisible by 9, from 9 to 90, holds one of the types
 * Boss_A to Boss_J in letter order. The ids between them hold the soldier types Soldier_1,
 * Soldier_3, Soldier_0 and Soldier_2 in a repeating cycle. Records that share a soldier type also
 * share their boss name, weapon, strength, police and stage values.
 */
using DataObject;
using UnityEngine;

public partial class GameDatabase : MonoBehaviour
{


    /// <summary>
    /// Takes no input and returns nothing; its only effect is 92 Add calls on cityMap. A call adds
    /// every key from 0 to 91 again, so calling it twice in one run hands cityMap keys it already
    /// holds, and what happens then is decided by cityMap's Add. Being static, it needs no
    /// GameDatabase instance, and code that reads cityMap after it returns finds all 92 entries.
    /// </summary>
    public static void InitCityDatabase ()
    {
        // One local variable is reused for every record, and each record starts from a new
        // CityDatabase so that no value set for the previous city stays on the next one. All ten
        // setters run before the Add, so each record is complete when it enters the map. In every
        // record the key passed to Add equals the value passed to setId, which keeps the map key
        // and the record's own id in agreement.
        CityDatabase citydb = new CityDatabase ();
        // Ids 0 through 8 are the first run of Soldier_1 records and the only soldier run with
        // nine entries rather than eight. Every Soldier_1 record in the table pairs boss name
        // 70002 with weapon 1, strength 0, police 0, no second stage and stage change "None".
        // Country 0 covers ids 0 to 15.
        citydb.setId (0);citydb.setCountryId (0);citydb.setCityName (400001);citydb.setBossName (70002);citydb.setBossType ("Soldier_1");citydb.setWeaponType (1);citydb.setStrengthType (0);citydb.setPoliceCount (0);citydb.setHasSecondStage (false);citydb.setStageChange ("None");cityMap.Add(0,citydb);
        citydb = new CityDatabase ();
        // From id 1 onward, the city name argument is 400000 plus the id. For example, id 1 gives
        // 400001, id 57 gives 400057 and id 91 gives 400091. A new city added after id 91 keeps
        // this scheme only if its name value is set the same way.
        citydb.setId (1);citydb.setCountryId (0);citydb.setCityName (400001);citydb.setBossName (70002);citydb.setBossType ("Soldier_1");citydb.setWeaponType (1);citydb.setStrengthType (0);citydb.setPoliceCount (0);citydb.setHasSecondStage (false);citydb.setStageChange ("None");cityMap.Add(1,citydb);
        citydb = new CityDatabase ();
        citydb.setId (2);citydb.setCountryId (0);citydb.setCityName (400002);citydb.setBossName (70002);citydb.setBossType ("Soldier_1");citydb.setWeaponType (1);citydb.setStrengthType (0);citydb.setPoliceCount (0);citydb.setHasSecondStage (false);citydb.setStageChange ("None");cityMap.Add(2,citydb);
        citydb = new CityDatabase ();
        citydb.setId (3);citydb.setCountryId (0);citydb.setCityName (400003);citydb.setBossName (70002);citydb.setBossType ("Soldier_1");citydb.setWeaponType (1);citydb.setStrengthType (0);citydb.setPoliceCount (0);citydb.setHasSecondStage (false);citydb.setStageChange ("None");cityMap.Add(3,citydb);
        citydb = new CityDatabase ();
        citydb.setId (4);citydb.setCountryId (0);citydb.setCityName (400004);citydb.setBossName (70002);citydb.setBossType ("Soldier_1");citydb.setWeaponType (1);citydb.setStrengthType (0);citydb.setPoliceCount (0);citydb.setHasSecondStage (false);citydb.setStageChange ("None");cityMap.Add(4,citydb);
        citydb = new CityDatabase ();
        citydb.setId (5);citydb.setCountryId (0);citydb.setCityName (400005);citydb.setBossName (70002);citydb.setBossType ("Soldier_1");citydb.setWeaponType (1);citydb.setStrengthType (0);citydb.setPoliceCount (0);citydb.setHasSecondStage (false);citydb.setStageChange ("None");cityMap.Add(5,citydb);
        citydb = new CityDatabase ();
        citydb.setId (6);citydb.setCountryId (0);citydb.setCityName (400006);citydb.setBossName (70002);citydb.setBossType ("Soldier_1");citydb.setWeaponType (1);citydb.setStrengthType (0);citydb.setPoliceCount (0);citydb.setHasSecondStage (false);citydb.setStageChange ("None");cityMap.Add(6,citydb);
        citydb = new CityDatabase ();
        citydb.setId (7);citydb.setCountryId (0);citydb.setCityName (400007);citydb.setBossName (70002);citydb.setBossType ("Soldier_1");citydb.setWeaponType (1);citydb.setStrengthType (0);citydb.setPoliceCount (0);citydb.setHasSecondStage (false);citydb.setStageChange ("None");cityMap.Add(7,citydb);
        citydb = new CityDatabase ();
        citydb.setId (8);citydb.setCountryId (0);citydb.setCityName (400008);citydb.setBossName (70002);citydb.setBossType ("Soldier_1");citydb.setWeaponType (1);citydb.setStrengthType (0);citydb.setPoliceCount (0);citydb.setHasSecondStage (false);citydb.setStageChange ("None");cityMap.Add(8,citydb);
        citydb = new CityDatabase ();
        // Id 9 is the first boss record. For the boss at id 9k, with k from 1 to 10, the type is
        // the k-th letter and the boss name is 70004 plus k. Here k is 1, giving Boss_A and 70005.
        // Boss records do not copy a soldier template: each carries its own weapon, strength and
        // police values, here 3, 0 and 0, and this boss has no second stage.
        citydb.setId (9);citydb.setCountryId (0);citydb.setCityName (400009);citydb.setBossName (70005);citydb.setBossType ("Boss_A");citydb.setWeaponType (3);citydb.setStrengthType (0);citydb.setPoliceCount (0);citydb.setHasSecondStage (false);citydb.setStageChange ("None");cityMap.Add(9,citydb);
        citydb = new CityDatabase ();
        // Ids 10 to 17 are the first Soldier_3 run; the same values return at 46 to 53 and 82 to
        // 89. Soldier boss names are 70001 plus the digit in the type, so Soldier_3 gets 70004.
        // Every Soldier_3 record also has weapon 3, strength 0, police 1 and no second stage.
        citydb.setId (10);citydb.setCountryId (0);citydb.setCityName (400010);citydb.setBossName (70004);citydb.setBossType ("Soldier_3");citydb.setWeaponType (3);citydb.setStrengthType (0);citydb.setPoliceCount (1);citydb.setHasSecondStage (false);citydb.setStageChange ("None");cityMap.Add(10,citydb);
        citydb = new CityDatabase ();
        citydb.setId (11);citydb.setCountryId (0);citydb.setCityName (400011);citydb.setBossName (70004);citydb.setBossType ("Soldier_3");citydb.setWeaponType (3);citydb.setStrengthType (0);citydb.setPoliceCount (1);citydb.setHasSecondStage (false);citydb.setStageChange ("None");cityMap.Add(11,citydb);
        citydb = new CityDatabase ();
        citydb.setId (12);citydb.setCountryId (0);citydb.setCityName (400012);citydb.setBossName (70004);citydb.setBossType ("Soldier_3");citydb.setWeaponType (3);citydb.setStrengthType (0);citydb.setPoliceCount (1);citydb.setHasSecondStage (false);citydb.setStageChange ("None");cityMap.Add(12,citydb);
        citydb = new CityDatabase ();
        citydb.setId (13);citydb.setCountryId (0);citydb.setCityName (400013);citydb.setBossName (70004);citydb.setBossType ("Soldier_3");citydb.setWeaponType (3);citydb.setStrengthType (0);citydb.setPoliceCount (1);citydb.setHasSecondStage (false);citydb.setStageChange ("None");cityMap.Add(13,citydb);
        citydb = new CityDatabase ();
        citydb.setId (14);citydb.setCountryId (0);citydb.setCityName (400014);citydb.setBossName (70004);citydb.setBossType ("Soldier_3");citydb.setWeaponType (3);citydb.setStrengthType (0);citydb.setPoliceCount (1);citydb.setHasSecondStage (false);citydb.setStageChange ("None");cityMap.Add(14,citydb);
        citydb = new CityDatabase ();
        citydb.setId (15);citydb.setCountryId (0);citydb.setCityName (400015);citydb.setBossName (70004);citydb.setBossType ("Soldier_3");citydb.setWeaponType (3);citydb.setStrengthType (0);citydb.setPoliceCount (1);citydb.setHasSecondStage (false);citydb.setStageChange ("None");cityMap.Add(15,citydb);
        citydb = new CityDatabase ();
        // The country id changes from 0 to 1 here. Country 1 covers ids 16 to 26 and 28 to 30, so
        // it spans this soldier run, the boss at id 18 and the start of the next run.
        citydb.setId (16);citydb.setCountryId (1);citydb.setCityName (400016);citydb.setBossName (70004);citydb.setBossType ("Soldier_3");citydb.setWeaponType (3);citydb.setStrengthType (0);citydb.setPoliceCount (1);citydb.setHasSecondStage (false);citydb.setStageChange ("None");cityMap.Add(16,citydb);
        citydb = new CityDatabase ();
        citydb.setId (17);citydb.setCountryId (1);citydb.setCityName (400017);citydb.setBossName (70004);citydb.setBossType ("Soldier_3");citydb.setWeaponType (3);citydb.setStrengthType (0);citydb.setPoliceCount (1);citydb.setHasSecondStage (false);citydb.setStageChange ("None");cityMap.Add(17,citydb);
        citydb = new CityDatabase ();
        // Boss_B sits at id 18, so k is 2 and its boss name is 70004 plus 2, which is 70006. It is
        // the first record with setHasSecondStage(true). Across the table, true appears only at
        // ids 18, 36, 45, 54, 63, 72 and 81, and exactly those records have a stage change other
        // than "None"; every false record passes "None". Two of these values, here and at id 81,
        // end in an underscore, while the others end in a digit.
        citydb.setId (18);citydb.setCountryId (1);citydb.setCityName (400018);citydb.setBossName (70006);citydb.setBossType ("Boss_B");citydb.setWeaponType (0);citydb.setStrengthType (0);citydb.setPoliceCount (0);citydb.setHasSecondStage (true);citydb.setStageChange ("Texture_Attack_");cityMap.Add(18,citydb);
        citydb = new CityDatabase ();
        // Ids 19 to 26 are the first Soldier_0 run; the same values return at 55 to 62 and at 91.
        // Soldier_0 maps to boss name 70001 plus 0, which is 70001. Every Soldier_0 record has
        // weapon 0, strength 1, police 2 and no second stage.
        citydb.setId (19);citydb.setCountryId (1);citydb.setCityName (400019);citydb.setBossName (70001);citydb.setBossType ("Soldier_0");citydb.setWeaponType (0);citydb.setStrengthType (1);citydb.setPoliceCount (2);citydb.setHasSecondStage (false);citydb.setStageChange ("None");cityMap.Add(19,citydb);
        citydb = new CityDatabase ();
        citydb.setId (20);citydb.setCountryId (1);citydb.setCityName (400020);citydb.setBossName (70001);citydb.setBossType ("Soldier_0");citydb.setWeaponType (0);citydb.setStrengthType (1);citydb.setPoliceCount (2);citydb.setHasSecondStage (false);citydb.setStageChange ("None");cityMap.Add(20,citydb);
        citydb = new CityDatabase ();
        citydb.setId (21);citydb.setCountryId (1);citydb.setCityName (400021);citydb.setBossName (70001);citydb.setBossType ("Soldier_0");citydb.setWeaponType (0);citydb.setStrengthType (1);citydb.setPoliceCount (2);citydb.setHasSecondStage (false);citydb.setStageChange ("None");cityMap.Add(21,citydb);
        citydb = new CityDatabase ();
        citydb.setId (22);citydb.setCountryId (1);citydb.setCityName (400022);citydb.setBossName (70001);citydb.setBossType ("Soldier_0");citydb.setWeaponType (0);citydb.setStrengthType (1);citydb.setPoliceCount (2);citydb.setHasSecondStage (false);citydb.setStageChange ("None");cityMap.Add(22,citydb);
        citydb = new CityDatabase ();
        citydb.setId (23);citydb.setCountryId (1);citydb.setCityName (400023);citydb.setBossName (70001);citydb.setBossType ("Soldier_0");citydb.setWeaponType (0);citydb.setStrengthType (1);citydb.setPoliceCount (2);citydb.setHasSecondStage (false);citydb.setStageChange ("None");cityMap.Add(23,citydb);
        citydb = new CityDatabase ();
        citydb.setId (24);citydb.setCountryId (1);citydb.setCityName (400024);citydb.setBossName (70001);citydb.setBossType ("Soldier_0");citydb.setWeaponType (0);citydb.setStrengthType (1);citydb.setPoliceCount (2);citydb.setHasSecondStage (false);citydb.setStageChange ("None");cityMap.Add(24,citydb);
        citydb = new CityDatabase ();
        citydb.setId (25);citydb.setCountryId (1);citydb.setCityName (400025);citydb.setBossName (70001);citydb.setBossType ("Soldier_0");citydb.setWeaponType (0);citydb.setStrengthType (1);citydb.setPoliceCount (2);citydb.setHasSecondStage (false);citydb.setStageChange ("None");cityMap.Add(25,citydb);
        citydb = new CityDatabase ();
        citydb.setId (26);citydb.setCountryId (1);citydb.setCityName (400026);citydb.setBossName (70001);citydb.setBossType ("Soldier_0");citydb.setWeaponType (0);citydb.setStrengthType (1);citydb.setPoliceCount (2);citydb.setHasSecondStage (false);citydb.setStageChange ("None");cityMap.Add(26,citydb);
        citydb = new CityDatabase ();
        // Boss_C sits at id 27, so k is 3 and its boss name is 70007. Its country id is 3, while
        // ids 26 and 28 on either side carry 1. The other country 3 records are ids 46 to 60, so
        // any grouping by country id places this boss with those. It has weapon 3, strength 3,
        // police 1 and no second stage.
        citydb.setId (27);citydb.setCountryId (3);citydb.setCityName (400027);citydb.setBossName (70007);citydb.setBossType ("Boss_C");citydb.setWeaponType (3);citydb.setStrengthType (3);citydb.setPoliceCount (1);citydb.setHasSecondStage (false);citydb.setStageChange ("None");cityMap.Add(27,citydb);
        citydb = new CityDatabase ();
        // Ids 28 to 35 are the first Soldier_2 run; the same values return at 64 to 71. Soldier_2
        // maps to boss name 70003. Every Soldier_2 record has weapon 2, strength 3, police 2 and
        // no second stage. It is the only soldier type with a nonzero strength above 1.
        citydb.setId (28);citydb.setCountryId (1);citydb.setCityName (400028);citydb.setBossName (70003);citydb.setBossType ("Soldier_2");citydb.setWeaponType (2);citydb.setStrengthType (3);citydb.setPoliceCount (2);citydb.setHasSecondStage (false);citydb.setStageChange ("None");cityMap.Add(28,citydb);
        citydb = new CityDatabase ();
        citydb.setId (29);citydb.setCountryId (1);citydb.setCityName (400029);citydb.setBossName (70003);citydb.setBossType ("Soldier_2");citydb.setWeaponType (2);citydb.setStrengthType (3);citydb.setPoliceCount (2);citydb.setHasSecondStage (false);citydb.setStageChange ("None");cityMap.Add(29,citydb);
        citydb = new CityDatabase ();
        citydb.setId (30);citydb.setCountryId (1);citydb.setCityName (400030);citydb.setBossName (70003);citydb.setBossType ("Soldier_2");citydb.setWeaponType (2);citydb.setStrengthType (3);citydb.setPoliceCount (2);citydb.setHasSecondStage (false);citydb.setStageChange ("None");cityMap.Add(30,citydb);
        citydb = new CityDatabase ();
        // Country 2 begins at id 31, partway through the Soldier_2 run, and runs through id 45.
        // Country boundaries therefore do not line up with boss ids or with the start of a soldier
        // run.
        citydb.setId (31);citydb.setCountryId (2);citydb.setCityName (400031);citydb.setBossName (70003);citydb.setBossType ("Soldier_2");citydb.setWeaponType (2);citydb.setStrengthType (3);citydb.setPoliceCount (2);citydb.setHasSecondStage (false);citydb.setStageChange ("None");cityMap.Add(31,citydb);
        citydb = new CityDatabase ();
        citydb.setId (32);citydb.setCountryId (2);citydb.setCityName (400032);citydb.setBossName (70003);citydb.setBossType ("Soldier_2");citydb.setWeaponType (2);citydb.setStrengthType (3);citydb.setPoliceCount (2);citydb.setHasSecondStage (false);citydb.setStageChange ("None");cityMap.Add(32,citydb);
        citydb = new CityDatabase ();
        citydb.setId (33);citydb.setCountryId (2);citydb.setCityName (400033);citydb.setBossName (70003);citydb.setBossType ("Soldier_2");citydb.setWeaponType (2);citydb.setStrengthType (3);citydb.setPoliceCount (2);citydb.setHasSecondStage (false);citydb.setStageChange ("None");cityMap.Add(33,citydb);
        citydb = new CityDatabase ();
        citydb.setId (34);citydb.setCountryId (2);citydb.setCityName (400034);citydb.setBossName (70003);citydb.setBossType ("Soldier_2");citydb.setWeaponType (2);citydb.setStrengthType (3);citydb.setPoliceCount (2);citydb.setHasSecondStage (false);citydb.setStageChange ("None");cityMap.Add(34,citydb);
        citydb = new CityDatabase ();
        citydb.setId (35);citydb.setCountryId (2);citydb.setCityName (400035);citydb.setBossName (70003);citydb.setBossType ("Soldier_2");citydb.setWeaponType (2);citydb.setStrengthType (3);citydb.setPoliceCount (2);citydb.setHasSecondStage (false);citydb.setStageChange ("None");cityMap.Add(35,citydb);
        citydb = new CityDatabase ();
        // Boss_D sits at id 36, so k is 4 and its boss name is 70008. It has weapon 0, strength 0
        // and police 0, the same three values as Boss_B. Its second-stage value "Weapon_1" is also
        // used by Boss_F at id 54.
        citydb.setId (36);citydb.setCountryId (2);citydb.setCityName (400036);citydb.setBossName (70008);citydb.setBossType ("Boss_D");citydb.setWeaponType (0);citydb.setStrengthType (0);citydb.setPoliceCount (0);citydb.setHasSecondStage (true);citydb.setStageChange ("Weapon_1");cityMap.Add(36,citydb);
        citydb = new CityDatabase ();
        // The soldier cycle restarts here. The run after boss k uses entry k mod 4 of the list
        // Soldier_1, Soldier_3, Soldier_0, Soldier_2, and the run before Boss_A also uses
        // Soldier_1. After Boss_D, k is 4, and 4 mod 4 is 0, so ids 37 to 44 are Soldier_1, with
        // the same values as ids 0 to 8.
        citydb.setId (37);citydb.setCountryId (2);citydb.setCityName (400037);citydb.setBossName (70002);citydb.setBossType ("Soldier_1");citydb.setWeaponType (1);citydb.setStrengthType (0);citydb.setPoliceCount (0);citydb.setHasSecondStage (false);citydb.setStageChange ("None");cityMap.Add(37,citydb);
        citydb = new CityDatabase ();
        citydb.setId (38);citydb.setCountryId (2);citydb.setCityName (400038);citydb.setBossName (70002);citydb.setBossType ("Soldier_1");citydb.setWeaponType (1);citydb.setStrengthType (0);citydb.setPoliceCount (0);citydb.setHasSecondStage (false);citydb.setStageChange ("None");cityMap.Add(38,citydb);
        citydb = new CityDatabase ();
        citydb.setId (39);citydb.setCountryId (2);citydb.setCityName (400039);citydb.setBossName (70002);citydb.setBossType ("Soldier_1");citydb.setWeaponType (1);citydb.setStrengthType (0);citydb.setPoliceCount (0);citydb.setHasSecondStage (false);citydb.setStageChange ("None");cityMap.Add(39,citydb);
        citydb = new CityDatabase ();
        citydb.setId (40);citydb.setCountryId (2);citydb.setCityName (400040);citydb.setBossName (70002);citydb.setBossType ("Soldier_1");citydb.setWeaponType (1);citydb.setStrengthType (0);citydb.setPoliceCount (0);citydb.setHasSecondStage (false);citydb.setStageChange ("None");cityMap.Add(40,citydb);
        citydb = new CityDatabase ();
        citydb.setId (41);citydb.setCountryId (2);citydb.setCityName (400041);citydb.setBossName (70002);citydb.setBossType ("Soldier_1");citydb.setWeaponType (1);citydb.setStrengthType (0);citydb.setPoliceCount (0);citydb.setHasSecondStage (false);citydb.setStageChange ("None");cityMap.Add(41,citydb);
        citydb = new CityDatabase ();
        citydb.setId (42);citydb.setCountryId (2);citydb.setCityName (400042);citydb.setBossName (70002);citydb.setBossType ("Soldier_1");citydb.setWeaponType (1);citydb.setStrengthType (0);citydb.setPoliceCount (0);citydb.setHasSecondStage (false);citydb.setStageChange ("None");cityMap.Add(42,citydb);
        citydb = new CityDatabase ();
        citydb.setId (43);citydb.setCountryId (2);citydb.setCityName (400043);citydb.setBossName (70002);citydb.setBossType ("Soldier_1");citydb.setWeaponType (1);citydb.setStrengthType (0);citydb.setPoliceCount (0);citydb.setHasSecondStage (false);citydb.setStageChange ("None");cityMap.Add(43,citydb);
        citydb = new CityDatabase ();
        citydb.setId (44);citydb.setCountryId (2);citydb.setCityName (400044);citydb.setBossName (70002);citydb.setBossType ("Soldier_1");citydb.setWeaponType (1);citydb.setStrengthType (0);citydb.setPoliceCount (0);citydb.setHasSecondStage (false);citydb.setStageChange ("None");cityMap.Add(44,citydb);
        citydb = new CityDatabase ();
        // Boss_E sits at id 45, so k is 5 and its boss name is 70009. It is the last country 2
        // record. Its "Weapon_2" stage change appears nowhere else in the table. Its values are
        // weapon 0, strength 1 and police 0.
        citydb.setId (45);citydb.setCountryId (2);citydb.setCityName (400045);citydb.setBossName (70009);citydb.setBossType ("Boss_E");citydb.setWeaponType (0);citydb.setStrengthType (1);citydb.setPoliceCount (0);citydb.setHasSecondStage (true);citydb.setStageChange ("Weapon_2");cityMap.Add(45,citydb);
        citydb = new CityDatabase ();
        // Country 3 runs from here through id 60, besides the single record at id 27. After
        // Boss_E, k is 5, and 5 mod 4 is 1, so ids 46 to 53 are Soldier_3, with boss name 70004,
        // weapon 3, strength 0 and police 1.
        citydb.setId (46);citydb.setCountryId (3);citydb.setCityName (400046);citydb.setBossName (70004);citydb.setBossType ("Soldier_3");citydb.setWeaponType (3);citydb.setStrengthType (0);citydb.setPoliceCount (1);citydb.setHasSecondStage (false);citydb.setStageChange ("None");cityMap.Add(46,citydb);
        citydb = new CityDatabase ();
        citydb.setId (47);citydb.setCountryId (3);citydb.setCityName (400047);citydb.setBossName (70004);citydb.setBossType ("Soldier_3");citydb.setWeaponType (3);citydb.setStrengthType (0);citydb.setPoliceCount (1);citydb.setHasSecondStage (false);citydb.setStageChange ("None");cityMap.Add(47,citydb);
        citydb = new CityDatabase ();
        citydb.setId (48);citydb.setCountryId (3);citydb.setCityName (400048);citydb.setBossName (70004);citydb.setBossType ("Soldier_3");citydb.setWeaponType (3);citydb.setStrengthType (0);citydb.setPoliceCount (1);citydb.setHasSecondStage (false);citydb.setStageChange ("None");cityMap.Add(48,citydb);
        citydb = new CityDatabase ();
        citydb.setId (49);citydb.setCountryId (3);citydb.setCityName (400049);citydb.setBossName (70004);citydb.setBossType ("Soldier_3");citydb.setWeaponType (3);citydb.setStrengthType (0);citydb.setPoliceCount (1);citydb.setHasSecondStage (false);citydb.setStageChange ("None");cityMap.Add(49,citydb);
        citydb = new CityDatabase ();
        citydb.setId (50);citydb.setCountryId (3);citydb.setCityName (400050);citydb.setBossName (70004);citydb.setBossType ("Soldier_3");citydb.setWeaponType (3);citydb.setStrengthType (0);citydb.setPoliceCount (1);citydb.setHasSecondStage (false);citydb.setStageChange ("None");cityMap.Add(50,citydb);
        citydb = new CityDatabase ();
        citydb.setId (51);citydb.setCountryId (3);citydb.setCityName (400051);citydb.setBossName (70004);citydb.setBossType ("Soldier_3");citydb.setWeaponType (3);citydb.setStrengthType (0);citydb.setPoliceCount (1);citydb.setHasSecondStage (false);citydb.setStageChange ("None");cityMap.Add(51,citydb);
        citydb = new CityDatabase ();
        citydb.setId (52);citydb.setCountryId (3);citydb.setCityName (400052);citydb.setBossName (70004);citydb.setBossType ("Soldier_3");citydb.setWeaponType (3);citydb.setStrengthType (0);citydb.setPoliceCount (1);citydb.setHasSecondStage (false);citydb.setStageChange ("None");cityMap.Add(52,citydb);
        citydb = new CityDatabase ();
        citydb.setId (53);citydb.setCountryId (3);citydb.setCityName (400053);citydb.setBossName (70004);citydb.setBossType ("Soldier_3");citydb.setWeaponType (3);citydb.setStrengthType (0);citydb.setPoliceCount (1);citydb.setHasSecondStage (false);citydb.setStageChange ("None");cityMap.Add(53,citydb);
        citydb = new CityDatabase ();
        // Boss_F sits at id 54, so k is 6 and its boss name is 70010. It has weapon 0, strength 3
        // and police 1, and it has a second stage with "Weapon_1", the same value Boss_D uses.
        citydb.setId (54);citydb.setCountryId (3);citydb.setCityName (400054);citydb.setBossName (70010);citydb.setBossType ("Boss_F");citydb.setWeaponType (0);citydb.setStrengthType (3);citydb.setPoliceCount (1);citydb.setHasSecondStage (true);citydb.setStageChange ("Weapon_1");cityMap.Add(54,citydb);
        citydb = new CityDatabase ();
        // After Boss_F, k is 6, and 6 mod 4 is 2, so ids 55 to 62 are Soldier_0, with boss name
        // 70001, weapon 0, strength 1 and police 2. This run straddles a country change: ids 55 to
        // 60 are country 3 and ids 61 and 62 are country 4.
        citydb.setId (55);citydb.setCountryId (3);citydb.setCityName (400055);citydb.setBossName (70001);citydb.setBossType ("Soldier_0");citydb.setWeaponType (0);citydb.setStrengthType (1);citydb.setPoliceCount (2);citydb.setHasSecondStage (false);citydb.setStageChange ("None");cityMap.Add(55,citydb);
        citydb = new CityDatabase ();
        citydb.setId (56);citydb.setCountryId (3);citydb.setCityName (400056);citydb.setBossName (70001);citydb.setBossType ("Soldier_0");citydb.setWeaponType (0);citydb.setStrengthType (1);citydb.setPoliceCount (2);citydb.setHasSecondStage (false);citydb.setStageChange ("None");cityMap.Add(56,citydb);
        citydb = new CityDatabase ();
        citydb.setId (57);citydb.setCountryId (3);citydb.setCityName (400057);citydb.setBossName (70001);citydb.setBossType ("Soldier_0");citydb.setWeaponType (0);citydb.setStrengthType (1);citydb.setPoliceCount (2);citydb.setHasSecondStage (false);citydb.setStageChange ("None");cityMap.Add(57,citydb);
        citydb = new CityDatabase ();
        citydb.setId (58);citydb.setCountryId (3);citydb.setCityName (400058);citydb.setBossName (70001);citydb.setBossType ("Soldier_0");citydb.setWeaponType (0);citydb.setStrengthType (1);citydb.setPoliceCount (2);citydb.setHasSecondStage (false);citydb.setStageChange ("None");cityMap.Add(58,citydb);
        citydb = new CityDatabase ();
        citydb.setId (59);citydb.setCountryId (3);citydb.setCityName (400059);citydb.setBossName (70001);citydb.setBossType ("Soldier_0");citydb.setWeaponType (0);citydb.setStrengthType (1);citydb.setPoliceCount (2);citydb.setHasSecondStage (false);citydb.setStageChange ("None");cityMap.Add(59,citydb);
        citydb = new CityDatabase ();
        citydb.setId (60);citydb.setCountryId (3);citydb.setCityName (400060);citydb.setBossName (70001);citydb.setBossType ("Soldier_0");citydb.setWeaponType (0);citydb.setStrengthType (1);citydb.setPoliceCount (2);citydb.setHasSecondStage (false);citydb.setStageChange ("None");cityMap.Add(60,citydb);
        citydb = new CityDatabase ();
        // Country 4 begins at id 61, in the middle of a Soldier_0 run, and runs through id 75.
        // Apart from the country id, ids 61 and 62 are identical to ids 55 to 60.
        citydb.setId (61);citydb.setCountryId (4);citydb.setCityName (400061);citydb.setBossName (70001);citydb.setBossType ("Soldier_0");citydb.setWeaponType (0);citydb.setStrengthType (1);citydb.setPoliceCount (2);citydb.setHasSecondStage (false);citydb.setStageChange ("None");cityMap.Add(61,citydb);
        citydb = new CityDatabase ();
        citydb.setId (62);citydb.setCountryId (4);citydb.setCityName (400062);citydb.setBossName (70001);citydb.setBossType ("Soldier_0");citydb.setWeaponType (0);citydb.setStrengthType (1);citydb.setPoliceCount (2);citydb.setHasSecondStage (false);citydb.setStageChange ("None");cityMap.Add(62,citydb);
        citydb = new CityDatabase ();
        // Boss_G sits at id 63, so k is 7 and its boss name is 70011. It has weapon 2, strength 2
        // and police 3, and a second stage with "Weapon_3", a value it shares with Boss_H at id
        // 72.
        citydb.setId (63);citydb.setCountryId (4);citydb.setCityName (400063);citydb.setBossName (70011);citydb.setBossType ("Boss_G");citydb.setWeaponType (2);citydb.setStrengthType (2);citydb.setPoliceCount (3);citydb.setHasSecondStage (true);citydb.setStageChange ("Weapon_3");cityMap.Add(63,citydb);
        citydb = new CityDatabase ();
        // After Boss_G, k is 7, and 7 mod 4 is 3, so ids 64 to 71 are Soldier_2, with boss name
        // 70003, weapon 2, strength 3 and police 2. These are the same values as ids 28 to 35.
        citydb.setId (64);citydb.setCountryId (4);citydb.setCityName (400064);citydb.setBossName (70003);citydb.setBossType ("Soldier_2");citydb.setWeaponType (2);citydb.setStrengthType (3);citydb.setPoliceCount (2);citydb.setHasSecondStage (false);citydb.setStageChange ("None");cityMap.Add(64,citydb);
        citydb = new CityDatabase ();
        citydb.setId (65);citydb.setCountryId (4);citydb.setCityName (400065);citydb.setBossName (70003);citydb.setBossType ("Soldier_2");citydb.setWeaponType (2);citydb.setStrengthType (3);citydb.setPoliceCount (2);citydb.setHasSecondStage (false);citydb.setStageChange ("None");cityMap.Add(65,citydb);
        citydb = new CityDatabase ();
        citydb.setId (66);citydb.setCountryId (4);citydb.setCityName (400066);citydb.setBossName (70003);citydb.setBossType ("Soldier_2");citydb.setWeaponType (2);citydb.setStrengthType (3);citydb.setPoliceCount (2);citydb.setHasSecondStage (false);citydb.setStageChange ("None");cityMap.Add(66,citydb);
        citydb = new CityDatabase ();
        citydb.setId (67);citydb.setCountryId (4);citydb.setCityName (400067);citydb.setBossName (70003);citydb.setBossType ("Soldier_2");citydb.setWeaponType (2);citydb.setStrengthType (3);citydb.setPoliceCount (2);citydb.setHasSecondStage (false);citydb.setStageChange ("None");cityMap.Add(67,citydb);
        citydb = new CityDatabase ();
        citydb.setId (68);citydb.setCountryId (4);citydb.setCityName (400068);citydb.setBossName (70003);citydb.setBossType ("Soldier_2");citydb.setWeaponType (2);citydb.setStrengthType (3);citydb.setPoliceCount (2);citydb.setHasSecondStage (false);citydb.setStageChange ("None");cityMap.Add(68,citydb);
        citydb = new CityDatabase ();
        citydb.setId (69);citydb.setCountryId (4);citydb.setCityName (400069);citydb.setBossName (70003);citydb.setBossType ("Soldier_2");citydb.setWeaponType (2);citydb.setStrengthType (3);citydb.setPoliceCount (2);citydb.setHasSecondStage (false);citydb.setStageChange ("None");cityMap.Add(69,citydb);
        citydb = new CityDatabase ();
        citydb.setId (70);citydb.setCountryId (4);citydb.setCityName (400070);citydb.setBossName (70003);citydb.setBossType ("Soldier_2");citydb.setWeaponType (2);citydb.setStrengthType (3);citydb.setPoliceCount (2);citydb.setHasSecondStage (false);citydb.setStageChange ("None");cityMap.Add(70,citydb);
        citydb = new CityDatabase ();
        citydb.setId (71);citydb.setCountryId (4);citydb.setCityName (400071);citydb.setBossName (70003);citydb.setBossType ("Soldier_2");citydb.setWeaponType (2);citydb.setStrengthType (3);citydb.setPoliceCount (2);citydb.setHasSecondStage (false);citydb.setStageChange ("None");cityMap.Add(71,citydb);
        citydb = new CityDatabase ();
        // Boss_H sits at id 72, so k is 8 and its boss name is 70012. It has weapon 0, strength 2
        // and police 3, and it has a second stage with "Weapon_3", like Boss_G.
        citydb.setId (72);citydb.setCountryId (4);citydb.setCityName (400072);citydb.setBossName (70012);citydb.setBossType ("Boss_H");citydb.setWeaponType (0);citydb.setStrengthType (2);citydb.setPoliceCount (3);citydb.setHasSecondStage (true);citydb.setStageChange ("Weapon_3");cityMap.Add(72,citydb);
        citydb = new CityDatabase ();
        // After Boss_H, k is 8, and 8 mod 4 is 0, so the cycle is back at Soldier_1 for ids 73 to
        // 80. These use boss name 70002, weapon 1, strength 0 and police 0. Ids 73 to 75 fall in
        // country 4 and ids 76 to 80 in country 5.
        citydb.setId (73);citydb.setCountryId (4);citydb.setCityName (400073);citydb.setBossName (70002);citydb.setBossType ("Soldier_1");citydb.setWeaponType (1);citydb.setStrengthType (0);citydb.setPoliceCount (0);citydb.setHasSecondStage (false);citydb.setStageChange ("None");cityMap.Add(73,citydb);
        citydb = new CityDatabase ();
        citydb.setId (74);citydb.setCountryId (4);citydb.setCityName (400074);citydb.setBossName (70002);citydb.setBossType ("Soldier_1");citydb.setWeaponType (1);citydb.setStrengthType (0);citydb.setPoliceCount (0);citydb.setHasSecondStage (false);citydb.setStageChange ("None");cityMap.Add(74,citydb);
        citydb = new CityDatabase ();
        citydb.setId (75);citydb.setCountryId (4);citydb.setCityName (400075);citydb.setBossName (70002);citydb.setBossType ("Soldier_1");citydb.setWeaponType (1);citydb.setStrengthType (0);citydb.setPoliceCount (0);citydb.setHasSecondStage (false);citydb.setStageChange ("None");cityMap.Add(75,citydb);
        citydb = new CityDatabase ();
        // Country 5 begins at id 76 and runs through id 90, including the last two bosses.
        citydb.setId (76);citydb.setCountryId (5);citydb.setCityName (400076);citydb.setBossName (70002);citydb.setBossType ("Soldier_1");citydb.setWeaponType (1);citydb.setStrengthType (0);citydb.setPoliceCount (0);citydb.setHasSecondStage (false);citydb.setStageChange ("None");cityMap.Add(76,citydb);
        citydb = new CityDatabase ();
        citydb.setId (77);citydb.setCountryId (5);citydb.setCityName (400077);citydb.setBossName (70002);citydb.setBossType ("Soldier_1");citydb.setWeaponType (1);citydb.setStrengthType (0);citydb.setPoliceCount (0);citydb.setHasSecondStage (false);citydb.setStageChange ("None");cityMap.Add(77,citydb);
        citydb = new CityDatabase ();
        citydb.setId (78);citydb.setCountryId (5);citydb.setCityName (400078);citydb.setBossName (70002);citydb.setBossType ("Soldier_1");citydb.setWeaponType (1);citydb.setStrengthType (0);citydb.setPoliceCount (0);citydb.setHasSecondStage (false);citydb.setStageChange ("None");cityMap.Add(78,citydb);
        citydb = new CityDatabase ();
        citydb.setId (79);citydb.setCountryId (5);citydb.setCityName (400079);citydb.setBossName (70002);citydb.setBossType ("Soldier_1");citydb.setWeaponType (1);citydb.setStrengthType (0);citydb.setPoliceCount (0);citydb.setHasSecondStage (false);citydb.setStageChange ("None");cityMap.Add(79,citydb);
        citydb = new CityDatabase ();
        citydb.setId (80);citydb.setCountryId (5);citydb.setCityName (400080);citydb.setBossName (70002);citydb.setBossType ("Soldier_1");citydb.setWeaponType (1);citydb.setStrengthType (0);citydb.setPoliceCount (0);citydb.setHasSecondStage (false);citydb.setStageChange ("None");cityMap.Add(80,citydb);
        citydb = new CityDatabase ();
        // Boss_I sits at id 81, so k is 9 and its boss name is 70013. Its strength of 4 is the
        // highest strength value in the table, and it has weapon 3 and police 3. It is the second
        // record whose stage change ends in an underscore, "Texture_Defense_", after Boss_B.
        citydb.setId (81);citydb.setCountryId (5);citydb.setCityName (400081);citydb.setBossName (70013);citydb.setBossType ("Boss_I");citydb.setWeaponType (3);citydb.setStrengthType (4);citydb.setPoliceCount (3);citydb.setHasSecondStage (true);citydb.setStageChange ("Texture_Defense_");cityMap.Add(81,citydb);
        citydb = new CityDatabase ();
        // After Boss_I, k is 9, and 9 mod 4 is 1, so ids 82 to 89 are Soldier_3, with boss name
        // 70004, weapon 3, strength 0 and police 1. This is the third and last Soldier_3 run.
        citydb.setId (82);citydb.setCountryId (5);citydb.setCityName (400082);citydb.setBossName (70004);citydb.setBossType ("Soldier_3");citydb.setWeaponType (3);citydb.setStrengthType (0);citydb.setPoliceCount (1);citydb.setHasSecondStage (false);citydb.setStageChange ("None");cityMap.Add(82,citydb);
        citydb = new CityDatabase ();
        citydb.setId (83);citydb.setCountryId (5);citydb.setCityName (400083);citydb.setBossName (70004);citydb.setBossType ("Soldier_3");citydb.setWeaponType (3);citydb.setStrengthType (0);citydb.setPoliceCount (1);citydb.setHasSecondStage (false);citydb.setStageChange ("None");cityMap.Add(83,citydb);
        citydb = new CityDatabase ();
        citydb.setId (84);citydb.setCountryId (5);citydb.setCityName (400084);citydb.setBossName (70004);citydb.setBossType ("Soldier_3");citydb.setWeaponType (3);citydb.setStrengthType (0);citydb.setPoliceCount (1);citydb.setHasSecondStage (false);citydb.setStageChange ("None");cityMap.Add(84,citydb);
        citydb = new CityDatabase ();
        citydb.setId (85);citydb.setCountryId (5);citydb.setCityName (400085);citydb.setBossName (70004);citydb.setBossType ("Soldier_3");citydb.setWeaponType (3);citydb.setStrengthType (0);citydb.setPoliceCount (1);citydb.setHasSecondStage (false);citydb.setStageChange ("None");cityMap.Add(85,citydb);
        citydb = new CityDatabase ();
        citydb.setId (86);citydb.setCountryId (5);citydb.setCityName (400086);citydb.setBossName (70004);citydb.setBossType ("Soldier_3");citydb.setWeaponType (3);citydb.setStrengthType (0);citydb.setPoliceCount (1);citydb.setHasSecondStage (false);citydb.setStageChange ("None");cityMap.Add(86,citydb);
        citydb = new CityDatabase ();
        citydb.setId (87);citydb.setCountryId (5);citydb.setCityName (400087);citydb.setBossName (70004);citydb.setBossType ("Soldier_3");citydb.setWeaponType (3);citydb.setStrengthType (0);citydb.setPoliceCount (1);citydb.setHasSecondStage (false);citydb.setStageChange ("None");cityMap.Add(87,citydb);
        citydb = new CityDatabase ();
        citydb.setId (88);citydb.setCountryId (5);citydb.setCityName (400088);citydb.setBossName (70004);citydb.setBossType ("Soldier_3");citydb.setWeaponType (3);citydb.setStrengthType (0);citydb.setPoliceCount (1);citydb.setHasSecondStage (false);citydb.setStageChange ("None");cityMap.Add(88,citydb);
        citydb = new CityDatabase ();
        citydb.setId (89);citydb.setCountryId (5);citydb.setCityName (400089);citydb.setBossName (70004);citydb.setBossType ("Soldier_3");citydb.setWeaponType (3);citydb.setStrengthType (0);citydb.setPoliceCount (1);citydb.setHasSecondStage (false);citydb.setStageChange ("None");cityMap.Add(89,citydb);
        citydb = new CityDatabase ();
        // Boss_J sits at id 90, so k is 10 and its boss name is 70014. Its police value of 4 is
        // the highest in the table, and it has weapon 2 and strength 2. Like Boss_A and Boss_C, it
        // has no second stage and passes "None".
        citydb.setId (90);citydb.setCountryId (5);citydb.setCityName (400090);citydb.setBossName (70014);citydb.setBossType ("Boss_J");citydb.setWeaponType (2);citydb.setStrengthType (2);citydb.setPoliceCount (4);citydb.setHasSecondStage (false);citydb.setStageChange ("None");cityMap.Add(90,citydb);
        citydb = new CityDatabase ();
        // Id 91 is the last record and the highest key added. It is the only one with country 6.
        // After Boss_J, k is 10, and 10 mod 4 is 2, so the cycle gives Soldier_0, and the record
        // carries the same boss name, weapon, strength and police values as every other Soldier_0
        // record.
        citydb.setId (91);citydb.setCountryId (6);citydb.setCityName (400091);citydb.setBossName (70001);citydb.setBossType ("Soldier_0");citydb.setWeaponType (0);citydb.setStrengthType (1);citydb.setPoliceCount (2);citydb.setHasSecondStage (false);citydb.setStageChange ("None");cityMap.Add(91,citydb);
    }
}
