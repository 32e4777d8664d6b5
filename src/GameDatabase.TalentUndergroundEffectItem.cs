/*
 * Fills four static lookup tables of the partial GameDatabase class with fixed records: talents,
 * underground buildings, equipment special effects and items. Each Init method builds one record
 * per brace block, sets its fields through setters, then adds it to its map under the record's own
 * getId() value, so ids double as lookup keys. The blocks share no state besides those maps, and a
 * block-scoped temp keeps each record a separate object. Each method has to run before code reads
 * its map. All of them use Add rather than an indexer, so what a second call does depends on how
 * that map's Add treats an existing key.
 */
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using DataObject;

public partial class GameDatabase  {
	
	////////////////////////
	//// 天赋数据
	///////////////////////

	public static void  InitTalent()
	{
		{
			// Talent ids run 0 to 15 in block order, and name and description are stored as
			// numbers rather than text. Talent n gets 500001+n and 600001+n, so id 4 uses 500005
			// and 600005; keep that pairing when inserting a talent.
			TalentDatabase temp=new TalentDatabase();
			temp.setId(0);
			temp.setName(500001);
			temp.setDescription(600001);
			// Value 0 appears only with the "player_self" and "none" targets (talent types 2 and
			// 3), while types 0 and 1 always carry a nonzero value such as this 1.2.
			temp.setTalentValue(1.2);
			temp.setTarget("enemy_all");
			// Every talent in this table is created with isActive set to true.
			temp.setIsActive(true);
			temp.setCdTime(5);
			// Unlock levels never fall as the id rises: 0 for ids 0 to 2, then 6, 9, 14 and so on
			// up to 96 for id 15.
			temp.setUnlockedLevel(0);
			// Talent types used here are 0 to 3, and every type 1 talent targets "enemy_all".
			temp.setTalentType(1);
			// The key is read back with getId() after setId, so it always equals the id set at the
			// top of the block and the two cannot drift apart.
			talentMap.Add(temp.getId(), temp);
		}
		{
			TalentDatabase temp=new TalentDatabase();
			temp.setId(1);
			temp.setName(500002);
			temp.setDescription(600002);
			temp.setTalentValue(0);
			temp.setTarget("player_self");
			temp.setIsActive(true);
			temp.setCdTime(8);
			temp.setUnlockedLevel(0);
			temp.setTalentType(2);
			talentMap.Add(temp.getId(), temp);
		}
		{
			TalentDatabase temp=new TalentDatabase();
			temp.setId(2);
			temp.setName(500003);
			temp.setDescription(600003);
			temp.setTalentValue(0.8);
			temp.setTarget("enemy_all");
			temp.setIsActive(true);
			temp.setCdTime(6);
			temp.setUnlockedLevel(0);
			temp.setTalentType(1);
			talentMap.Add(temp.getId(), temp);
		}
		{
			TalentDatabase temp=new TalentDatabase();
			temp.setId(3);
			temp.setName(500004);
			temp.setDescription(600004);
			temp.setTalentValue(0);
			// Type 3 talents (ids 3 and 9) both use target "none" with value 0.
			temp.setTarget("none");
			temp.setIsActive(true);
			temp.setCdTime(8);
			temp.setUnlockedLevel(6);
			temp.setTalentType(3);
			talentMap.Add(temp.getId(), temp);
		}
		{
			TalentDatabase temp=new TalentDatabase();
			temp.setId(4);
			temp.setName(500005);
			temp.setDescription(600005);
			temp.setTalentValue(1.5);
			// Target "enemy_self" appears only on type 0 talents (ids 4 and 5); the third type 0
			// talent, id 14, targets "enemy_all" instead.
			temp.setTarget("enemy_self");
			temp.setIsActive(true);
			temp.setCdTime(6);
			temp.setUnlockedLevel(9);
			temp.setTalentType(0);
			talentMap.Add(temp.getId(), temp);
		}
		{
			TalentDatabase temp=new TalentDatabase();
			temp.setId(5);
			temp.setName(500006);
			temp.setDescription(600006);
			temp.setTalentValue(6);
			temp.setTarget("enemy_self");
			temp.setIsActive(true);
			temp.setCdTime(6);
			temp.setUnlockedLevel(14);
			temp.setTalentType(0);
			talentMap.Add(temp.getId(), temp);
		}
		{
			TalentDatabase temp=new TalentDatabase();
			temp.setId(6);
			temp.setName(500007);
			temp.setDescription(600007);
			temp.setTalentValue(1.2);
			temp.setTarget("enemy_all");
			temp.setIsActive(true);
			temp.setCdTime(6);
			temp.setUnlockedLevel(18);
			temp.setTalentType(1);
			talentMap.Add(temp.getId(), temp);
		}
		{
			TalentDatabase temp=new TalentDatabase();
			temp.setId(7);
			temp.setName(500008);
			temp.setDescription(600008);
			temp.setTalentValue(4.5);
			temp.setTarget("enemy_all");
			temp.setIsActive(true);
			temp.setCdTime(8);
			temp.setUnlockedLevel(26);
			temp.setTalentType(1);
			talentMap.Add(temp.getId(), temp);
		}
		{
			TalentDatabase temp=new TalentDatabase();
			temp.setId(8);
			temp.setName(500009);
			temp.setDescription(600009);
			temp.setTalentValue(0);
			temp.setTarget("player_self");
			temp.setIsActive(true);
			// Type 2 talents (ids 1, 8 and 15) all target "player_self" with value 0, and their
			// cooldowns grow from 8 to 10 to 20.
			temp.setCdTime(10);
			temp.setUnlockedLevel(34);
			temp.setTalentType(2);
			talentMap.Add(temp.getId(), temp);
		}
		{
			TalentDatabase temp=new TalentDatabase();
			temp.setId(9);
			temp.setName(500010);
			temp.setDescription(600010);
			temp.setTalentValue(0);
			temp.setTarget("none");
			temp.setIsActive(true);
			temp.setCdTime(10);
			temp.setUnlockedLevel(42);
			temp.setTalentType(3);
			talentMap.Add(temp.getId(), temp);
		}
		{
			TalentDatabase temp=new TalentDatabase();
			temp.setId(10);
			temp.setName(500011);
			temp.setDescription(600011);
			temp.setTalentValue(0.48);
			temp.setTarget("enemy_all");
			temp.setIsActive(true);
			temp.setCdTime(12);
			temp.setUnlockedLevel(52);
			temp.setTalentType(1);
			talentMap.Add(temp.getId(), temp);
		}
		{
			TalentDatabase temp=new TalentDatabase();
			temp.setId(11);
			temp.setName(500012);
			temp.setDescription(600012);
			temp.setTalentValue(2);
			temp.setTarget("enemy_all");
			temp.setIsActive(true);
			temp.setCdTime(8);
			temp.setUnlockedLevel(62);
			temp.setTalentType(1);
			talentMap.Add(temp.getId(), temp);
		}
		{
			TalentDatabase temp=new TalentDatabase();
			temp.setId(12);
			temp.setName(500013);
			temp.setDescription(600013);
			temp.setTalentValue(7.5);
			temp.setTarget("enemy_all");
			temp.setIsActive(true);
			temp.setCdTime(8);
			temp.setUnlockedLevel(74);
			temp.setTalentType(1);
			talentMap.Add(temp.getId(), temp);
		}
		{
			TalentDatabase temp=new TalentDatabase();
			temp.setId(13);
			temp.setName(500014);
			temp.setDescription(600014);
			temp.setTalentValue(8);
			temp.setTarget("enemy_all");
			temp.setIsActive(true);
			temp.setCdTime(8);
			temp.setUnlockedLevel(84);
			temp.setTalentType(1);
			talentMap.Add(temp.getId(), temp);
		}
		{
			TalentDatabase temp=new TalentDatabase();
			temp.setId(14);
			temp.setName(500015);
			temp.setDescription(600015);
			temp.setTalentValue(9);
			temp.setTarget("enemy_all");
			temp.setIsActive(true);
			temp.setCdTime(15);
			temp.setUnlockedLevel(92);
			temp.setTalentType(0);
			talentMap.Add(temp.getId(), temp);
		}
		{
			TalentDatabase temp=new TalentDatabase();
			temp.setId(15);
			temp.setName(500016);
			temp.setDescription(600016);
			temp.setTalentValue(0);
			temp.setTarget("player_self");
			temp.setIsActive(true);
			// The longest cooldown in the table; every other talent sits between 5 and 15.
			temp.setCdTime(20);
			temp.setUnlockedLevel(96);
			temp.setTalentType(2);
			talentMap.Add(temp.getId(), temp);
		}
	}

	///////////////////////////
	//// 副本建筑
	//////////////////////////
	
	
	public static void InitUndergroundBuilding()
	{
		{
			// Building ids 0 to 6 use 80001+id for the name and 90001+id for the description, so
			// id 3 uses 80004 and 90004.
			UndergroundBuildingDatabase temp=new UndergroundBuildingDatabase();
			temp.setId(0);
			temp.setName(80001);
			temp.setDescription(90001);
			// Ids 0 to 2 share the lowest unlock floor, 0; the later buildings unlock at floors 3,
			// 5, 7 and 8 in id order.
			temp.setUnlockFloor(0);
			// Ids 0 to 4 all share an add value of 40 and a max count of 50.
			temp.setAddValue(40);
			temp.setMaxCount(50);
			undergroundBuildingMap.Add(temp.getId(), temp);
		}

		{
			UndergroundBuildingDatabase temp=new UndergroundBuildingDatabase();
			temp.setId(1);
			temp.setName(80002);
			temp.setDescription(90002);
			temp.setUnlockFloor(0);
			temp.setAddValue(40);
			temp.setMaxCount(50);
			undergroundBuildingMap.Add(temp.getId(), temp);
		}

		{
			UndergroundBuildingDatabase temp=new UndergroundBuildingDatabase();
			temp.setId(2);
			temp.setName(80003);
			temp.setDescription(90003);
			temp.setUnlockFloor(0);
			temp.setAddValue(40);
			temp.setMaxCount(50);
			undergroundBuildingMap.Add(temp.getId(), temp);
		}

		{
			UndergroundBuildingDatabase temp=new UndergroundBuildingDatabase();
			temp.setId(3);
			temp.setName(80004);
			temp.setDescription(90004);
			temp.setUnlockFloor(3);
			temp.setAddValue(40);
			temp.setMaxCount(50);
			undergroundBuildingMap.Add(temp.getId(), temp);
		}

		{
			UndergroundBuildingDatabase temp=new UndergroundBuildingDatabase();
			temp.setId(4);
			temp.setName(80005);
			temp.setDescription(90005);
			temp.setUnlockFloor(5);
			temp.setAddValue(40);
			temp.setMaxCount(50);
			undergroundBuildingMap.Add(temp.getId(), temp);
		}

		{
			UndergroundBuildingDatabase temp=new UndergroundBuildingDatabase();
			temp.setId(5);
			temp.setName(80006);
			temp.setDescription(90006);
			temp.setUnlockFloor(7);
			// Ids 5 and 6 switch to an add value of 1 with a max count of 20.
			temp.setAddValue(1);
			temp.setMaxCount(20);
			undergroundBuildingMap.Add(temp.getId(), temp);
		}

		{
			UndergroundBuildingDatabase temp=new UndergroundBuildingDatabase();
			temp.setId(6);
			temp.setName(80007);
			temp.setDescription(90007);
			temp.setUnlockFloor(8);
			temp.setAddValue(1);
			temp.setMaxCount(20);
			undergroundBuildingMap.Add(temp.getId(), temp);
		}
	}

/////////////////////////
/////装备特效数据
//////////////////////////


	public static void InitEquirpmentSpecialEffect()
	{
		{
			// Effect names count up from 6001 by id, so id 9 uses 6010. Every effect has a min
			// value of 1, while the max varies from 16 to 2001.
			EquirpmentSpecialEffectDatabase temp = new EquirpmentSpecialEffectDatabase();
			temp.setId(0);
			temp.setName(6001);
			temp.setMinValue(1);
			temp.setMaxValue(101);
			// CanRepeat is false only for ids 3 and 4, which also have the narrowest range, 1 to
			// 16.
			temp.setCanRepeat(true);
			// RandRate takes only the values 120, 100, 80 or 40 across the table; the ten entries
			// add up to 860.
			temp.setRandRate(120);
			// CanReset is false for every effect in this table.
			temp.setCanReset(false);
			equirpmentSpecialEffectMap.Add(temp.getId(), temp);
		}

		{
			EquirpmentSpecialEffectDatabase temp = new EquirpmentSpecialEffectDatabase();
			temp.setId(1);
			temp.setName(6002);
			temp.setMinValue(1);
			temp.setMaxValue(101);
			temp.setCanRepeat(true);
			temp.setRandRate(120);
			temp.setCanReset(false);
			equirpmentSpecialEffectMap.Add(temp.getId(), temp);
		}

		{
			EquirpmentSpecialEffectDatabase temp = new EquirpmentSpecialEffectDatabase();
			temp.setId(2);
			temp.setName(6003);
			temp.setMinValue(1);
			temp.setMaxValue(101);
			temp.setCanRepeat(true);
			temp.setRandRate(120);
			temp.setCanReset(false);
			equirpmentSpecialEffectMap.Add(temp.getId(), temp);
		}

		{
			EquirpmentSpecialEffectDatabase temp = new EquirpmentSpecialEffectDatabase();
			temp.setId(3);
			temp.setName(6004);
			temp.setMinValue(1);
			temp.setMaxValue(16);
			temp.setCanRepeat(false);
			temp.setRandRate(40);
			temp.setCanReset(false);
			equirpmentSpecialEffectMap.Add(temp.getId(), temp);
		}

		{
			EquirpmentSpecialEffectDatabase temp = new EquirpmentSpecialEffectDatabase();
			temp.setId(4);
			temp.setName(6005);
			temp.setMinValue(1);
			temp.setMaxValue(16);
			temp.setCanRepeat(false);
			temp.setRandRate(40);
			temp.setCanReset(false);
			equirpmentSpecialEffectMap.Add(temp.getId(), temp);
		}

		{
			EquirpmentSpecialEffectDatabase temp = new EquirpmentSpecialEffectDatabase();
			temp.setId(5);
			temp.setName(6006);
			temp.setMinValue(1);
			// Id 5 pairs a max of 151 with the lowest RandRate, 40, the same rate as the two
			// non-repeating effects.
			temp.setMaxValue(151);
			temp.setCanRepeat(true);
			temp.setRandRate(40);
			temp.setCanReset(false);
			equirpmentSpecialEffectMap.Add(temp.getId(), temp);
		}

		{
			EquirpmentSpecialEffectDatabase temp = new EquirpmentSpecialEffectDatabase();
			temp.setId(6);
			temp.setName(6007);
			temp.setMinValue(1);
			temp.setMaxValue(51);
			temp.setCanRepeat(true);
			temp.setRandRate(80);
			temp.setCanReset(false);
			equirpmentSpecialEffectMap.Add(temp.getId(), temp);
		}

		{
			EquirpmentSpecialEffectDatabase temp = new EquirpmentSpecialEffectDatabase();
			temp.setId(7);
			temp.setName(6008);
			temp.setMinValue(1);
			// Id 7 has by far the widest range, a max of 2001 against at most 151 elsewhere.
			temp.setMaxValue(2001);
			temp.setCanRepeat(true);
			temp.setRandRate(100);
			temp.setCanReset(false);
			equirpmentSpecialEffectMap.Add(temp.getId(), temp);
		}

		{
			EquirpmentSpecialEffectDatabase temp = new EquirpmentSpecialEffectDatabase();
			temp.setId(8);
			temp.setName(6009);
			temp.setMinValue(1);
			temp.setMaxValue(101);
			temp.setCanRepeat(true);
			temp.setRandRate(100);
			temp.setCanReset(false);
			equirpmentSpecialEffectMap.Add(temp.getId(), temp);
		}
		{
			EquirpmentSpecialEffectDatabase temp = new EquirpmentSpecialEffectDatabase();
			temp.setId(9);
			temp.setName(6010);
			temp.setMinValue(1);
			temp.setMaxValue(101);
			temp.setCanRepeat(true);
			temp.setRandRate(100);
			temp.setCanReset(false);
			equirpmentSpecialEffectMap.Add(temp.getId(), temp);
		}
	}

/// ///////////////
//// item道具数据表
/// ///////////////


	public static void InitItemDatabase()
	{
		{
			// Item ids 0 to 4 take names 7001 to 7005. This map is called itemDatabase, not a name
			// ending in Map like the other three.
			ItemDatabase temp =new ItemDatabase();
			temp.setId (0);
			temp.setName (7001);
			// Id 0 rewards 1, id 1 rewards 200, and ids 2 to 4 each reward 100.
			temp.setRewardValue (1);
			itemDatabase.Add (temp.getId(),temp);
		}
		{
			ItemDatabase temp =new ItemDatabase();
			temp.setId (1);
			temp.setName (7002);
			temp.setRewardValue (200);
			itemDatabase.Add (temp.getId(),temp);
		}
		{
			ItemDatabase temp =new ItemDatabase();
			temp.setId (2);
			temp.setName (7003);
			temp.setRewardValue (100);
			itemDatabase.Add (temp.getId(),temp);
		}
		{
			ItemDatabase temp =new ItemDatabase();
			temp.setId (3);
			temp.setName (7004);
			temp.setRewardValue (100);
			itemDatabase.Add (temp.getId(),temp);
		}

		{
			ItemDatabase temp =new ItemDatabase();
			temp.setId (4);
			temp.setName (7005);
			temp.setRewardValue (100);
			itemDatabase.Add (temp.getId(),temp);
		}
	}


}
