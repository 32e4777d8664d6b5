/*
 * Fills the static carMap with twenty fixed car records, keyed 0 to 19, by building each
 * DataObject.CarDatabase through its setters and then adding it. Entries are visible to readers of
 * carMap only after InitCar has run. Records are added in ascending id order, and each later id
 * has equal or higher speed, acceleration, angular speed, quality, seat size and unlock level. Ids
 * 0 to 6 use cost type 0 and ids 7 to 19 use cost type 1.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public partial class GameDatabase
{
	/// <summary>
	/// Each call adds keys 0 to 19 again, so a second call meets keys that carMap already holds.
	/// </summary>
	public static void InitCar()
	{
		// The one local variable is reused for every record. Each block must start with a fresh
		// instance, or every key would point at the same object holding the last record's values.
		DataObject.CarDatabase carDb=new DataObject.CarDatabase();
		carDb.setId(0);
		// The name value is always 300001 plus the id, so id 0 gives 300001 and id 19 gives
		// 300020.
		carDb.setName(300001);
		carDb.setSpeed(22);
		carDb.setAcceleration(48);
		carDb.setAngularSpeed(235);
		carDb.setSeatSize(0);
		carDb.setUnlockLevel(0);
		// Reward types run in the repeating order 3, 2, 1, 0, then 5 or 6, over ids 0 to 19.
		carDb.setRewardType(3);
		carDb.setRewardValue(10);
		carDb.setQuality(1);
		// Cost type 0 with a cost value of 0 appears only on ids 0 and 1, which also have unlock
		// level 0.
		carDb.setCostType(0);
		carDb.setCostValue(0);
		// The map key is the same literal as setId, so a new record must keep the two equal.
		carMap.Add(0,carDb);

		carDb=new DataObject.CarDatabase();
		carDb.setId(1);
		carDb.setName(300002);
		carDb.setSpeed(22);
		carDb.setAcceleration(48);
		carDb.setAngularSpeed(235);
		carDb.setSeatSize(1);
		carDb.setUnlockLevel(0);
		carDb.setRewardType(2);
		carDb.setRewardValue(20);
		carDb.setQuality(1);
		carDb.setCostType(0);
		carDb.setCostValue(0);
		carMap.Add(1,carDb);

		carDb=new DataObject.CarDatabase();
		carDb.setId(2);
		carDb.setName(300003);
		carDb.setSpeed(22);
		carDb.setAcceleration(48);
		carDb.setAngularSpeed(235);
		carDb.setSeatSize(1);
		// From id 2 onward the unlock level is four times the id, for example id 2 gives 8 and id
		// 19 gives 76.
		carDb.setUnlockLevel(8);
		carDb.setRewardType(1);
		carDb.setRewardValue(20);
		carDb.setQuality(1);
		carDb.setCostType(0);
		// Under cost type 0 the cost jumps irregularly: 5000, 10000, 30000, 90000 and 180000 for
		// ids 2 to 6.
		carDb.setCostValue(5000);
		carMap.Add(2,carDb);

		carDb=new DataObject.CarDatabase();
		carDb.setId(3);
		carDb.setName(300004);
		carDb.setSpeed(25);
		carDb.setAcceleration(50);
		carDb.setAngularSpeed(240);
		carDb.setSeatSize(1);
		carDb.setUnlockLevel(12);
		carDb.setRewardType(0);
		carDb.setRewardValue(20);
		carDb.setQuality(2);
		carDb.setCostType(0);
		carDb.setCostValue(10000);
		carMap.Add(3,carDb);

		carDb=new DataObject.CarDatabase();
		carDb.setId(4);
		carDb.setName(300005);
		carDb.setSpeed(25);
		carDb.setAcceleration(50);
		carDb.setAngularSpeed(240);
		carDb.setSeatSize(1);
		carDb.setUnlockLevel(16);
		carDb.setRewardType(5);
		carDb.setRewardValue(5);
		carDb.setQuality(2);
		carDb.setCostType(0);
		carDb.setCostValue(30000);
		carMap.Add(4,carDb);

		carDb=new DataObject.CarDatabase();
		carDb.setId(5);
		carDb.setName(300006);
		carDb.setSpeed(25);
		carDb.setAcceleration(50);
		carDb.setAngularSpeed(240);
		carDb.setSeatSize(1);
		carDb.setUnlockLevel(20);
		carDb.setRewardType(3);
		carDb.setRewardValue(30);
		carDb.setQuality(2);
		carDb.setCostType(0);
		carDb.setCostValue(90000);
		carMap.Add(5,carDb);

		carDb=new DataObject.CarDatabase();
		carDb.setId(6);
		carDb.setName(300007);
		// Speed, acceleration and angular speed move up in steps shared by small groups of ids; id
		// 6 is the first with acceleration 138 and angular speed 344.
		carDb.setSpeed(29);
		carDb.setAcceleration(138);
		carDb.setAngularSpeed(344);
		carDb.setSeatSize(1);
		carDb.setUnlockLevel(24);
		carDb.setRewardType(2);
		carDb.setRewardValue(40);
		carDb.setQuality(3);
		carDb.setCostType(0);
		carDb.setCostValue(180000);
		carMap.Add(6,carDb);

		carDb=new DataObject.CarDatabase();
		carDb.setId(7);
		carDb.setName(300008);
		carDb.setSpeed(29);
		carDb.setAcceleration(138);
		carDb.setAngularSpeed(344);
		carDb.setSeatSize(2);
		carDb.setUnlockLevel(28);
		carDb.setRewardType(1);
		carDb.setRewardValue(40);
		carDb.setQuality(3);
		// From here the cost type switches to 1, and the cost follows 100 plus 20 for each id
		// after 7, so id 7 gives 100 and id 19 gives 340.
		carDb.setCostType(1);
		carDb.setCostValue(100);
		carMap.Add(7,carDb);

		carDb=new DataObject.CarDatabase();
		carDb.setId(8);
		carDb.setName(300009);
		carDb.setSpeed(29);
		carDb.setAcceleration(138);
		carDb.setAngularSpeed(344);
		carDb.setSeatSize(2);
		carDb.setUnlockLevel(32);
		carDb.setRewardType(0);
		carDb.setRewardValue(40);
		carDb.setQuality(3);
		carDb.setCostType(1);
		carDb.setCostValue(120);
		carMap.Add(8,carDb);

		carDb=new DataObject.CarDatabase();
		carDb.setId(9);
		carDb.setName(300010);
		carDb.setSpeed(29);
		carDb.setAcceleration(226);
		carDb.setAngularSpeed(448);
		carDb.setSeatSize(2);
		carDb.setUnlockLevel(36);
		// Reward types 5 and 6 carry smaller values than the other types at the same tier, for
		// example 10 here against 40 on ids 6 to 8.
		carDb.setRewardType(6);
		carDb.setRewardValue(10);
		carDb.setQuality(3);
		carDb.setCostType(1);
		carDb.setCostValue(140);
		carMap.Add(9,carDb);

		carDb=new DataObject.CarDatabase();
		carDb.setId(10);
		carDb.setName(300011);
		carDb.setSpeed(33);
		carDb.setAcceleration(226);
		carDb.setAngularSpeed(448);
		carDb.setSeatSize(2);
		carDb.setUnlockLevel(40);
		carDb.setRewardType(3);
		carDb.setRewardValue(60);
		carDb.setQuality(4);
		carDb.setCostType(1);
		carDb.setCostValue(160);
		carMap.Add(10,carDb);

		carDb=new DataObject.CarDatabase();
		carDb.setId(11);
		carDb.setName(300012);
		carDb.setSpeed(33);
		carDb.setAcceleration(226);
		carDb.setAngularSpeed(448);
		carDb.setSeatSize(2);
		carDb.setUnlockLevel(44);
		carDb.setRewardType(2);
		carDb.setRewardValue(60);
		carDb.setQuality(4);
		carDb.setCostType(1);
		carDb.setCostValue(180);
		carMap.Add(11,carDb);

		carDb=new DataObject.CarDatabase();
		carDb.setId(12);
		carDb.setName(300013);
		carDb.setSpeed(33);
		carDb.setAcceleration(270);
		carDb.setAngularSpeed(500);
		carDb.setSeatSize(2);
		carDb.setUnlockLevel(48);
		carDb.setRewardType(1);
		carDb.setRewardValue(60);
		carDb.setQuality(4);
		carDb.setCostType(1);
		carDb.setCostValue(200);
		carMap.Add(12,carDb);

		carDb=new DataObject.CarDatabase();
		carDb.setId(13);
		carDb.setName(300014);
		carDb.setSpeed(35);
		carDb.setAcceleration(270);
		carDb.setAngularSpeed(500);
		// Seat size 3 starts at id 13 and stays for the remaining records. Ids 7 to 12 use seat
		// size 2.
		carDb.setSeatSize(3);
		carDb.setUnlockLevel(52);
		carDb.setRewardType(0);
		carDb.setRewardValue(60);
		carDb.setQuality(5);
		carDb.setCostType(1);
		carDb.setCostValue(220);
		carMap.Add(13,carDb);

		carDb=new DataObject.CarDatabase();
		carDb.setId(14);
		carDb.setName(300015);
		carDb.setSpeed(35);
		carDb.setAcceleration(270);
		carDb.setAngularSpeed(500);
		carDb.setSeatSize(3);
		carDb.setUnlockLevel(56);
		carDb.setRewardType(5);
		carDb.setRewardValue(10);
		carDb.setQuality(5);
		carDb.setCostType(1);
		carDb.setCostValue(240);
		carMap.Add(14,carDb);

		carDb=new DataObject.CarDatabase();
		carDb.setId(15);
		carDb.setName(300016);
		carDb.setSpeed(35);
		carDb.setAcceleration(270);
		carDb.setAngularSpeed(500);
		carDb.setSeatSize(3);
		carDb.setUnlockLevel(60);
		carDb.setRewardType(3);
		carDb.setRewardValue(100);
		carDb.setQuality(5);
		carDb.setCostType(1);
		carDb.setCostValue(260);
		carMap.Add(15,carDb);

		carDb=new DataObject.CarDatabase();
		carDb.setId(16);
		carDb.setName(300017);
		carDb.setSpeed(38);
		carDb.setAcceleration(300);
		carDb.setAngularSpeed(550);
		carDb.setSeatSize(3);
		carDb.setUnlockLevel(64);
		carDb.setRewardType(2);
		carDb.setRewardValue(80);
		carDb.setQuality(6);
		carDb.setCostType(1);
		carDb.setCostValue(280);
		carMap.Add(16,carDb);

		carDb=new DataObject.CarDatabase();
		carDb.setId(17);
		carDb.setName(300018);
		carDb.setSpeed(38);
		carDb.setAcceleration(300);
		carDb.setAngularSpeed(550);
		carDb.setSeatSize(3);
		carDb.setUnlockLevel(68);
		carDb.setRewardType(1);
		carDb.setRewardValue(80);
		carDb.setQuality(6);
		carDb.setCostType(1);
		carDb.setCostValue(300);
		carMap.Add(17,carDb);

		carDb=new DataObject.CarDatabase();
		carDb.setId(18);
		carDb.setName(300019);
		carDb.setSpeed(38);
		carDb.setAcceleration(300);
		carDb.setAngularSpeed(550);
		carDb.setSeatSize(3);
		carDb.setUnlockLevel(72);
		carDb.setRewardType(0);
		carDb.setRewardValue(80);
		carDb.setQuality(6);
		carDb.setCostType(1);
		carDb.setCostValue(320);
		carMap.Add(18,carDb);

		carDb=new DataObject.CarDatabase();
		carDb.setId(19);
		carDb.setName(300020);
		carDb.setSpeed(42);
		carDb.setAcceleration(300);
		carDb.setAngularSpeed(550);
		carDb.setSeatSize(3);
		carDb.setUnlockLevel(76);
		// The last record, id 19, is the only one with quality 7 and speed 42. It repeats the
		// acceleration and angular speed of ids 16 to 18.
		carDb.setRewardType(6);
		carDb.setRewardValue(20);
		carDb.setQuality(7);
		carDb.setCostType(1);
		carDb.setCostValue(340);
		carMap.Add(19,carDb);
	}
}
