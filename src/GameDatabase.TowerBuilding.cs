/*
 * Fills the shared towerBuildingMap with fifteen fixed tower building entries, keyed 0 through 14.
 * Each entry is a new TowerBuildingDatabase whose fields are set through its setters and then
 * added under the same key as its id. The map holds these entries only after this method has run.
 */
using UnityEngine;
using DataObject;
using CodeStage.AntiCheat.ObscuredTypes;


public partial class GameDatabase
{
    public static void InitTowerBuildingDatabase()
    {
        // One variable is reused for every entry, but each block assigns a fresh object first, so
        // adding a later entry leaves earlier map entries unchanged.
        TowerBuildingDatabase t;
        t = new TowerBuildingDatabase();
        t.setId(0);
        // Name and description values follow the id: id plus 80001 for the name and id plus 90001
        // for the description, so id 0 gets 80001 and 90001.
        t.setName(80001);
        t.setDescription(90001);
        t.setAddValue(80);
        t.setMaxLevel(50);
        // Across the type 0 entries the unlock values rise with the id: 5, 15, 25, 50, 100, 200,
        // 350 and 500.
        t.setUnlockValue(5);
        t.setBuildingType(0);      // 0:공격력, 1:체력
        t.setBuddyAddValue(40);     // 짝꿍타워 업그레이드시 자신의 강화일단계당 추가치
        // The key given to Add always matches the id set above, so a lookup by key and the entry's
        // own id agree.
        towerBuildingMap.Add(0, t);

        t = new TowerBuildingDatabase();
        t.setId(1);
        t.setName(80002);
        t.setDescription(90002);
        t.setAddValue(80);
        t.setMaxLevel(50);
        t.setUnlockValue(15);
        t.setBuildingType(0);
        t.setBuddyAddValue(40);
        towerBuildingMap.Add(1, t);

        t = new TowerBuildingDatabase();
        t.setId(2);
        t.setName(80003);
        t.setDescription(90003);
        t.setAddValue(80);
        t.setMaxLevel(50);
        t.setUnlockValue(25);
        t.setBuildingType(0);
        t.setBuddyAddValue(40);
        towerBuildingMap.Add(2, t);

        // Type 1 entries (ids 3, 13 and 14) all have add value 0, max level 1 and buddy value 0,
        // so their level cannot rise above one.
        t = new TowerBuildingDatabase();
        t.setId(3);
        t.setName(80004);
        t.setDescription(90004);
        t.setAddValue(0);
        t.setMaxLevel(1);
        t.setUnlockValue(50);
        t.setBuildingType(1);
        t.setBuddyAddValue(0);
        towerBuildingMap.Add(3, t);

        t = new TowerBuildingDatabase();
        t.setId(4);
        t.setName(80005);
        t.setDescription(90005);
        t.setAddValue(20);
        t.setMaxLevel(50);
        t.setUnlockValue(50);
        t.setBuildingType(0);
        t.setBuddyAddValue(10);
        towerBuildingMap.Add(4, t);

        t = new TowerBuildingDatabase();
        t.setId(5);
        t.setName(80006);
        t.setDescription(90006);
        // From here the add values of type 0 entries drop sharply (5, then 1, 1 and 10), and the
        // max level falls to 20 from id 6 on.
        t.setAddValue(5);
        t.setMaxLevel(50);
        t.setUnlockValue(100);
        t.setBuildingType(0);
        t.setBuddyAddValue(2);
        towerBuildingMap.Add(5, t);

        t = new TowerBuildingDatabase();
        t.setId(6);
        t.setName(80007);
        t.setDescription(90007);
        t.setAddValue(1);
        t.setMaxLevel(20);
        t.setUnlockValue(200);
        t.setBuildingType(0);
        t.setBuddyAddValue(3);
        towerBuildingMap.Add(6, t);

        t = new TowerBuildingDatabase();
        t.setId(7);
        t.setName(80008);
        t.setDescription(90008);
        t.setAddValue(1);
        t.setMaxLevel(20);
        t.setUnlockValue(350);
        t.setBuildingType(0);
        t.setBuddyAddValue(3);
        towerBuildingMap.Add(7, t);

        t = new TowerBuildingDatabase();
        t.setId(8);
        t.setName(80009);
        t.setDescription(90009);
        t.setAddValue(10);
        t.setMaxLevel(20);
        t.setUnlockValue(500);
        t.setBuildingType(0);
        t.setBuddyAddValue(5);
        towerBuildingMap.Add(8, t);

        // Type 2 entries (ids 9 to 12) use max level 100 and a buddy value equal to their add
        // value. Add value and unlock value both double at each step, so the add values run 100,
        // 200, 400 and 800.
        t = new TowerBuildingDatabase();
        t.setId(9);
        t.setName(80010);
        t.setDescription(90010);
        t.setAddValue(100);
        t.setMaxLevel(100);
        t.setUnlockValue(50);
        t.setBuildingType(2);
        t.setBuddyAddValue(100);
        towerBuildingMap.Add(9, t);

        t = new TowerBuildingDatabase();
        t.setId(10);
        t.setName(80011);
        t.setDescription(90011);
        t.setAddValue(200);
        t.setMaxLevel(100);
        t.setUnlockValue(100);
        t.setBuildingType(2);
        t.setBuddyAddValue(200);
        towerBuildingMap.Add(10, t);

        t = new TowerBuildingDatabase();
        t.setId(11);
        t.setName(80012);
        t.setDescription(90012);
        t.setAddValue(400);
        t.setMaxLevel(100);
        t.setUnlockValue(200);
        t.setBuildingType(2);
        t.setBuddyAddValue(400);
        towerBuildingMap.Add(11, t);

        t = new TowerBuildingDatabase();
        t.setId(12);
        t.setName(80013);
        t.setDescription(90013);
        t.setAddValue(800);
        t.setMaxLevel(100);
        t.setUnlockValue(400);
        t.setBuildingType(2);
        t.setBuddyAddValue(800);
        towerBuildingMap.Add(12, t);

        t = new TowerBuildingDatabase();
        t.setId(13);
        t.setName(80014);
        t.setDescription(90014);
        t.setAddValue(0);
        t.setMaxLevel(1);
        t.setUnlockValue(150);
        t.setBuildingType(1);
        t.setBuddyAddValue(0);
        towerBuildingMap.Add(13, t);

        // The last entry uses type 1 again and has the highest unlock value together with id 8, at
        // 500.
        t = new TowerBuildingDatabase();
        t.setId(14);
        t.setName(80015);
        t.setDescription(90015);
        t.setAddValue(0);
        t.setMaxLevel(1);
        t.setUnlockValue(500);
        t.setBuildingType(1);
        t.setBuddyAddValue(0);
        towerBuildingMap.Add(14, t);
    }
}
