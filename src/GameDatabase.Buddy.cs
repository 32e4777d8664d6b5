/*
 * Builds the static buddy table by filling buddyMap with twenty hard-coded BuddyDatabase records,
 * keyed 0 to 19. Every record follows one pattern. Gun type cycles 0, 1, 2, 3 with the id. Quality
 * rises by one every four ids. Base attack and cost are set per quality tier. Base hp and defense
 * take fixed offsets from the gun-type-0 record of the same tier.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
public partial class GameDatabase
{
	/// <summary>
	/// Takes no input and only adds to buddyMap, so buddyMap must already exist when this runs.
	/// Quality works out as id / 4 + 1 in integer division; for example, id 13 gives 13 / 4 = 3,
	/// plus 1, which is quality 4.
	/// </summary>
	public static void InitBuddy()
	{
		// A fresh instance is created before each record is filled. Without the new, every key
		// would point at one shared object, and the last record's values would appear under all
		// twenty keys.
		DataObject.BuddyDatabase database = new DataObject.BuddyDatabase ();
		database.setId (0);
		// The name value is always 200001 plus the id, so id 0 maps to 200001 and id 19 maps to
		// 200020.
		database.setName (200001);
		database.setGunType (0);
		database.setTalentType (0);
		// Talent type and value are 0 on every record in this table.
		database.setTalentValue (0);
		// Within each tier, hp is offset from the gun-type-0 record by +20 for gun 1, -20 for gun
		// 2 and +10 for gun 3. Defense is offset by +4, -1 and +1. Here 100 and 4 give 120/8, 80/3
		// and 110/5.
		database.setBaseHp (100);
		// Base attack is 2 for every quality-1 record, then 105, 210, 325 and 450 for qualities 2
		// to 5.
		database.setBaseAttack (2);
		database.setBaseDefense (4);
		// Unlock level is 0 only for id 0. From id 1 on it is id * 5 + 5, so id 1 gives 10 and id
		// 19 gives 100.
		database.setUnlockLevel (0);
		database.setQuality(1);
		// Cost type 0 is used for ids 0 to 4 only, and its value grows by 2500 per id up to id 3.
		database.setCostType (0);
		database.setCostValue (0);
		// Each key equals the id set on its record, so a lookup by key and the record's own id
		// agree.
		buddyMap.Add(0, database);

		database = new DataObject.BuddyDatabase ();
		database.setId (1);
		database.setName (200002);
		database.setGunType (1);
		database.setTalentType (0);
		database.setTalentValue (0);
		database.setBaseHp (120);
		database.setBaseAttack (2);
		database.setBaseDefense (8);
		database.setUnlockLevel (10);
		database.setQuality(1);
		database.setCostType (0);
		database.setCostValue (2500);
		buddyMap.Add(1, database);

		database = new DataObject.BuddyDatabase ();
		database.setId (2);
		database.setName (200003);
		database.setGunType (2);
		database.setTalentType (0);
		database.setTalentValue (0);
		database.setBaseHp (80);
		database.setBaseAttack (2);
		database.setBaseDefense (3);
		database.setUnlockLevel (15);
		database.setQuality(1);
		database.setCostType (0);
		database.setCostValue (5000);
		buddyMap.Add(2, database);

		database = new DataObject.BuddyDatabase ();
		database.setId (3);
		database.setName (200004);
		database.setGunType (3);
		database.setTalentType (0);
		database.setTalentValue (0);
		database.setBaseHp (110);
		database.setBaseAttack (2);
		database.setBaseDefense (5);
		database.setUnlockLevel (20);
		database.setQuality(1);
		database.setCostType (0);
		database.setCostValue (7500);
		buddyMap.Add(3, database);

		// Id 4 opens quality 2 with the higher attack and stats of that tier, but it still uses
		// cost type 0, at 22500.
		database = new DataObject.BuddyDatabase ();
		database.setId (4);
		database.setName (200005);
		database.setGunType (0);
		database.setTalentType (0);
		database.setTalentValue (0);
		database.setBaseHp (106);
		database.setBaseAttack (105);
		database.setBaseDefense (8);
		database.setUnlockLevel (25);
		database.setQuality(2);
		database.setCostType (0);
		database.setCostValue (22500);
		buddyMap.Add(4, database);

		database = new DataObject.BuddyDatabase ();
		database.setId (5);
		database.setName (200006);
		database.setGunType (1);
		database.setTalentType (0);
		database.setTalentValue (0);
		database.setBaseHp (126);
		database.setBaseAttack (105);
		database.setBaseDefense (12);
		database.setUnlockLevel (30);
		database.setQuality(2);
		// From id 5 on, every record uses cost type 1. Its value is flat within a tier: 60 for
		// quality 2, 100 for quality 3, 150 for quality 4 and 200 for quality 5.
		database.setCostType (1);
		database.setCostValue (60);
		buddyMap.Add(5, database);

		database = new DataObject.BuddyDatabase ();
		database.setId (6);
		database.setName (200007);
		database.setGunType (2);
		database.setTalentType (0);
		database.setTalentValue (0);
		database.setBaseHp (86);
		database.setBaseAttack (105);
		database.setBaseDefense (7);
		database.setUnlockLevel (35);
		database.setQuality(2);
		database.setCostType (1);
		database.setCostValue (60);
		buddyMap.Add(6, database);

		database = new DataObject.BuddyDatabase ();
		database.setId (7);
		database.setName (200008);
		database.setGunType (3);
		database.setTalentType (0);
		database.setTalentValue (0);
		database.setBaseHp (116);
		database.setBaseAttack (105);
		database.setBaseDefense (9);
		database.setUnlockLevel (40);
		database.setQuality(2);
		database.setCostType (1);
		database.setCostValue (60);
		buddyMap.Add(7, database);

		// Quality 3 starts here. Hp 132 and defense 20 are the base values that the next three
		// records offset by gun type.
		database = new DataObject.BuddyDatabase ();
		database.setId (8);
		database.setName (200009);
		database.setGunType (0);
		database.setTalentType (0);
		database.setTalentValue (0);
		database.setBaseHp (132);
		database.setBaseAttack (210);
		database.setBaseDefense (20);
		database.setUnlockLevel (45);
		database.setQuality(3);
		database.setCostType (1);
		database.setCostValue (100);
		buddyMap.Add(8, database);

		database = new DataObject.BuddyDatabase ();
		database.setId (9);
		database.setName (200010);
		database.setGunType (1);
		database.setTalentType (0);
		database.setTalentValue (0);
		database.setBaseHp (152);
		database.setBaseAttack (210);
		database.setBaseDefense (24);
		database.setUnlockLevel (50);
		database.setQuality(3);
		database.setCostType (1);
		database.setCostValue (100);
		buddyMap.Add(9, database);

		database = new DataObject.BuddyDatabase ();
		database.setId (10);
		database.setName (200011);
		database.setGunType (2);
		database.setTalentType (0);
		database.setTalentValue (0);
		database.setBaseHp (112);
		database.setBaseAttack (210);
		database.setBaseDefense (19);
		database.setUnlockLevel (55);
		database.setQuality(3);
		database.setCostType (1);
		database.setCostValue (100);
		buddyMap.Add(10, database);

		database = new DataObject.BuddyDatabase ();
		database.setId (11);
		database.setName (200012);
		database.setGunType (3);
		database.setTalentType (0);
		database.setTalentValue (0);
		database.setBaseHp (142);
		database.setBaseAttack (210);
		database.setBaseDefense (21);
		database.setUnlockLevel (60);
		database.setQuality(3);
		database.setCostType (1);
		database.setCostValue (100);
		buddyMap.Add(11, database);

		// Quality 4 starts here, with base hp 188 and defense 40 for gun type 0.
		database = new DataObject.BuddyDatabase ();
		database.setId (12);
		database.setName (200013);
		database.setGunType (0);
		database.setTalentType (0);
		database.setTalentValue (0);
		database.setBaseHp (188);
		database.setBaseAttack (325);
		database.setBaseDefense (40);
		database.setUnlockLevel (65);
		database.setQuality(4);
		database.setCostType (1);
		database.setCostValue (150);
		buddyMap.Add(12, database);

		database = new DataObject.BuddyDatabase ();
		database.setId (13);
		database.setName (200014);
		database.setGunType (1);
		database.setTalentType (0);
		database.setTalentValue (0);
		database.setBaseHp (208);
		database.setBaseAttack (325);
		database.setBaseDefense (44);
		database.setUnlockLevel (70);
		database.setQuality(4);
		database.setCostType (1);
		database.setCostValue (150);
		buddyMap.Add(13, database);

		database = new DataObject.BuddyDatabase ();
		database.setId (14);
		database.setName (200015);
		database.setGunType (2);
		database.setTalentType (0);
		database.setTalentValue (0);
		database.setBaseHp (168);
		database.setBaseAttack (325);
		database.setBaseDefense (39);
		database.setUnlockLevel (75);
		database.setQuality(4);
		database.setCostType (1);
		database.setCostValue (150);
		buddyMap.Add(14, database);

		database = new DataObject.BuddyDatabase ();
		database.setId (15);
		database.setName (200016);
		database.setGunType (3);
		database.setTalentType (0);
		database.setTalentValue (0);
		database.setBaseHp (198);
		database.setBaseAttack (325);
		database.setBaseDefense (41);
		database.setUnlockLevel (80);
		database.setQuality(4);
		database.setCostType (1);
		database.setCostValue (150);
		buddyMap.Add(15, database);

		// Quality 5 starts here. Base hp 281 and defense 68 keep the same per-gun offsets as the
		// lower tiers.
		database = new DataObject.BuddyDatabase ();
		database.setId (16);
		database.setName (200017);
		database.setGunType (0);
		database.setTalentType (0);
		database.setTalentValue (0);
		database.setBaseHp (281);
		database.setBaseAttack (450);
		database.setBaseDefense (68);
		database.setUnlockLevel (85);
		database.setQuality(5);
		database.setCostType (1);
		database.setCostValue (200);
		buddyMap.Add(16, database);

		database = new DataObject.BuddyDatabase ();
		database.setId (17);
		database.setName (200018);
		database.setGunType (1);
		database.setTalentType (0);
		database.setTalentValue (0);
		database.setBaseHp (301);
		database.setBaseAttack (450);
		database.setBaseDefense (72);
		database.setUnlockLevel (90);
		database.setQuality(5);
		database.setCostType (1);
		database.setCostValue (200);
		buddyMap.Add(17, database);

		database = new DataObject.BuddyDatabase ();
		database.setId (18);
		database.setName (200019);
		database.setGunType (2);
		database.setTalentType (0);
		database.setTalentValue (0);
		database.setBaseHp (261);
		database.setBaseAttack (450);
		database.setBaseDefense (67);
		database.setUnlockLevel (95);
		database.setQuality(5);
		database.setCostType (1);
		database.setCostValue (200);
		buddyMap.Add(18, database);

		database = new DataObject.BuddyDatabase ();
		database.setId (19);
		database.setName (200020);
		database.setGunType (3);
		database.setTalentType (0);
		database.setTalentValue (0);
		database.setBaseHp (291);
		database.setBaseAttack (450);
		database.setBaseDefense (69);
		// This is the highest unlock level in the table, and it comes from 19 * 5 + 5.
		database.setUnlockLevel (100);
		database.setQuality(5);
		database.setCostType (1);
		database.setCostValue (200);
		// This is the last key added, so after the call buddyMap holds keys 0 through 19 with no
		// gaps.
		buddyMap.Add(19, database);
	}
}
