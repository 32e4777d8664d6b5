/*
 * Static balance formulas turn the current floor, levels, counts and bonus multipliers read from
 * GameData and GameDatabase into damage, coin, experience, diamond, special point, timer and stat
 * values. It also has small vector, color, list-string and sorting helpers. Values are kept in
 * ObscuredInt, ObscuredLong, ObscuredDouble and related anti-cheat types, which convert implicitly
 * to and from plain numbers in the arithmetic. Many methods read shared static state, chiefly
 * GameData.currentFloor and the local bonus multipliers, so their results change as that state
 * changes. The city and database helpers all depend on totalCityFloor, and some rewards build on
 * others, as getVideoOfferCoin does on the shop and human coin values.
 */
using UnityEngine; using CodeStage.AntiCheat.ObscuredTypes; using System.Collections.Generic;

public class Formula
{
	#region Characters

	public static ObscuredInt maxCharacterLevel = 120;
	public static ObscuredInt travelLevel = 5;
	public static ObscuredInt towerShopGetCoinTime = 60 * 15;
	
	/// <summary>
	/// Damage is squared over damage plus defense, then scaled by the count type's rate. Type 0 and
	/// any unlisted type use 1, so damage 100 against defense 100 at type 1 gives 100/200*100*1.5 =
	/// 75. Any result at or below 1 is raised to exactly 1.
	/// </summary>
	public static ObscuredDouble getRealDamage( ObscuredDouble in_damage, ObscuredDouble in_defense, ObscuredInt in_countType)
	{
		ObscuredFloat damageRate=1f;
		switch( in_countType){
		case -2: damageRate=0.1f; break;
		case -1: damageRate=0.01f; break;
		default:
		case 0: damageRate=1f; break;
		case 1: damageRate=1.5f; break;
		case 2: damageRate=2f; break;
		}
		ObscuredDouble realDamage = (ObscuredDouble)(( in_damage / (in_damage+in_defense))*in_damage*damageRate);
		if( realDamage <= 1.0){
			return 1.0;
		}
		return realDamage;
	}
	
	/// <summary>
	/// Returns a copy with only y replaced; the Vector3 passed in is a struct, so the caller's
	/// value is untouched.
	/// </summary>
	public static Vector3 FixVector3YPosition( Vector3 in_vector3, ObscuredFloat in_y)
	{
		Vector3 _vector3 = in_vector3;
		_vector3.y = in_y;
		return _vector3;
	}
	
	// Snaps a point down to the street level, y = 0.
	public static Vector3 FixVector3YPosition( Vector3 in_vector3)
	{
		return FixVector3YPosition(in_vector3, 0f);
	}
	
	/// <summary>
	/// Same as the y version but replaces z, leaving x and y as given.
	/// </summary>
	public static Vector3 FixVector3ZPosition( Vector3 in_vector3, ObscuredFloat in_z)
	{
		Vector3 _vector3 = in_vector3;
		_vector3.z = in_z;
		return _vector3;
	}

	/// <summary>
	/// Returns a copy of the color with only alpha replaced; r, g and b are kept.
	/// </summary>
	public static Color ChangeSpriteAlphaColor( Color in_color, float in_a)
	{
		Color _color = in_color;
		_color.a = in_a;
		return _color;
	}

	#endregion

	#region City

	public static ObscuredInt getRandomNumberOfEnemy()
	{
		ObscuredInt randomNumber = 5;
		return randomNumber;
	}

	public static ObscuredInt getNextFloorTargetCount()
	{
		ObscuredInt count = 3;
		return count;
	}

	/// <summary>
	/// The base is currentFloor+7, and the local coin bonus adds its floored share. Floor 3 with
	/// bonus 0.5 gives 10+5 = 15.
	/// </summary>
	public static ObscuredLong getFinishedShopTargetCoin()
	{
		ObscuredLong coin = (long)(GameData.currentFloor+7);
		return coin+Mathf.FloorToInt(coin*GameData.localCoinBonus);
	}

	/// <summary>
	/// Uses the floor itself as the base, so floor 3 with bonus 0.5 gives 3+1 = 4.
	/// </summary>
	public static ObscuredLong getKilledHumanTargetCoin()
	{
		ObscuredLong coin = (long)GameData.currentFloor;
		return coin+Mathf.FloorToInt(coin*GameData.localCoinBonus);
	}

	/// <summary>
	/// Grows by 5 per earlier death: 0 deaths cost 5, 2 deaths cost 15.
	/// </summary>
	public static ObscuredInt getRespawningDiamondCount( ObscuredInt in_deadCount)
	{
		ObscuredInt count = 5+in_deadCount*5;
		return count;
	}

	#endregion

	#region Level Design

	/// <summary>
	/// Quadratic in currentFloor. Floor 10 gives Hp 41, Attack 11 and BossDefense 26. Plain Defense
	/// and any other type return 0.
	/// </summary>
	public static ObscuredDouble getEnemyAbility( AbilityType in_type)
	{
		switch( in_type){
		case AbilityType.Hp:
			return (ObscuredDouble)(0.3f*Mathf.Pow(GameData.currentFloor,2)+1*GameData.currentFloor+1);
		case AbilityType.Attack:
			return (ObscuredDouble)(0.05f*Mathf.Pow(GameData.currentFloor,2)+0.5f*GameData.currentFloor+1);
		case AbilityType.Defense:
			return (ObscuredDouble)0;
		case AbilityType.BossDefense:
			return (ObscuredDouble)(0.2f*Mathf.Pow(GameData.currentFloor,2)+0.5f*GameData.currentFloor+1);
		default: break;
		}
		return 0;
	}

	/// <summary>
	/// Only days 3, 6, 9 and so on are boss days; day 0 and negative days are not.
	/// </summary>
	public static ObscuredBool getIsBossStage( ObscuredInt in_day)
	{
		if( in_day > 0 && in_day %3 == 0)
			return true;		
		return false;	
	}

	#endregion

	#region Items

	/// <summary>
	/// Floor of (1+level)^1.8, so level 1 costs 3 coins.
	/// </summary>
	public static ObscuredLong getUpEquipmentLevelCoinCount( ObscuredInt in_level)
	{
		return Mathf.FloorToInt(Mathf.Pow( 1+in_level, 1.8f));
	}

	/// <summary>
	/// Sums the single-level cost for levels in_level through in_level+9, the price of ten steps
	/// taken one at a time.
	/// </summary>
	public static ObscuredLong getUpEquipment10LevelCoinCount( ObscuredInt in_level)
	{
		ObscuredLong coin = 0;
		for( int i=0; i<10; i++){
			coin += getUpEquipmentLevelCoinCount( in_level+i);
		}
		return coin;
	}

	/// <summary>
	/// Casts the int to EquipmentType and defers to the enum overload below.
	/// </summary>
	public static ObscuredInt getEquipmentValueByLevel( ObscuredInt in_type, ObscuredInt in_level)
	{
		return getEquipmentValueByLevel( (EquipmentType)(int)in_type, in_level);
	}

	/// <summary>
	/// Each kind rounds (1+level) to its own power. At level 9, Gun gives 20, Mask 25 and Bag 14;
	/// any other type gives 0.
	/// </summary>
	public static ObscuredInt getEquipmentValueByLevel( EquipmentType in_type, ObscuredInt in_level)
	{
		switch( in_type){
		case EquipmentType.Gun:
			return (int)Mathf.RoundToInt(Mathf.Pow( (1+in_level), 1.3f));
		case EquipmentType.Mask:
			return (int)Mathf.RoundToInt(Mathf.Pow( (1+in_level), 1.4f));
		case EquipmentType.Bag:
			return (int)Mathf.RoundToInt(Mathf.Pow( (1+in_level), 1.15f));
		default: break;
		}
		return 0;
	}

	#endregion

	#region Character Level

	public static ObscuredInt getPlayerMaxHpByLevel( ObscuredInt in_level)
	{
		// Level 1 gives floor(12^1.6) = 53.
		ObscuredInt hp = (int)Mathf.FloorToInt(Mathf.Pow(10+in_level*2, 1.6f));
		return hp;
	}

	#endregion

	#region Buddy

	public static ObscuredLong getUpBuddyLevelCoinCount( ObscuredInt in_level)
	{
		// Floor of (1+level)^2.5, so level 3 costs 32.
		return Mathf.FloorToInt(Mathf.Pow( 1+in_level, 2.5f));
	}

	/// <summary>
	/// The result depends only on the level and is level-1, so level 10 gives 9. The base value
	/// argument does not enter.
	/// </summary>
	public static ObscuredInt getBuddyAbilityByLevel( ObscuredInt in_baseValue, ObscuredInt in_level)
	{
		ObscuredInt abilityValue = (int)Mathf.CeilToInt((in_level-1)*1);
		return abilityValue;
	}

	#endregion

	#region Spin Wheel

	public static ObscuredInt getSpinWheelByDiamond()
	{
		ObscuredInt rollCount = 20;
		return rollCount;
	}

	#endregion

	#region Get Class

	/// <summary>
	/// Builds a fresh BuddyClass from the static buddy table and the player's local buddy map, both
	/// looked up with the same index. Each stat is base plus getBuddyAbilityByLevel, so a level 5
	/// buddy gets 4 added to hp, attack and defense.
	/// </summary>
	public static BuddyClass getBuddyClass( int in_index)
	{
		BuddyClass _class = new BuddyClass();
		DataObject.BuddyDatabase _database = GameDatabase.buddyMap[in_index];
		_class.id = in_index;
		_class.weaponIndex = _database.getGunType();
		_class.level = GameData.localBuddyMap[in_index].getLevel();
		_class.baseHp = _database.getBaseHp();
		_class.baseAttack = _database.getBaseAttack();
		// baseDefense holds the database value, and defense below adds the level amount as
		// extraDefense, as with hp and attack.
		_class.baseDefense = (int)_database.getBaseDefense();
		_class.extraHp = getBuddyAbilityByLevel( _database.getBaseHp(), _class.level);
		_class.extraAttack = getBuddyAbilityByLevel( _database.getBaseAttack(), _class.level);
		_class.extraDefense = getBuddyAbilityByLevel( _database.getBaseDefense(), _class.level);
		_class.hp = _class.baseHp+_class.extraHp;
		_class.attack = _class.baseAttack+_class.extraAttack;
		_class.defense = _class.baseDefense+_class.extraDefense;
		return _class;
	}

	#endregion

	#region Special Point
	
	/// <summary>
	/// Ceiling of floor/4 before the bonus, so floors 5 to 8 all give a base of 2.
	/// </summary>
	public static ObscuredInt getKilledShopExp()
	{
		ObscuredInt exp = Mathf.CeilToInt(GameData.currentFloor/4f);
		return exp+Mathf.FloorToInt(exp*GameData.localExpBonus);
	}

	public static ObscuredInt getKilledBossExp()
	{
		// Base is three times the floor, then the floored share of the experience bonus is added.
		ObscuredInt exp = (int)GameData.currentFloor*3;
		return exp+Mathf.FloorToInt(exp*GameData.localExpBonus);
	}

	public static ObscuredInt getKilledPoliceExp()
	{
		// This starts from the boss base value, before the experience bonus, and the bonus
		// is applied once here.
		ObscuredInt exp = Mathf.FloorToInt((int)GameData.currentFloor*3*1.5f);
		return exp+Mathf.FloorToInt(exp*GameData.localExpBonus);
	}

	#endregion

	#region Expericence

	/// <summary>
	/// Rounds 5 + level^2.55, so level 2 needs 11.
	/// </summary>
	public static ObscuredInt getCharacterNextLevelExp()
	{
		ObscuredInt exp = (int)Mathf.RoundToInt( 5+Mathf.Pow( GameData.level, 2.55f));
		return exp;
	}

	#endregion

	#region Sell Equipment

	public static ObscuredLong getSellEquipmentCoin( ObscuredInt in_level)
	{
		return (long)in_level*2;
	}

	#endregion

	#region Reset Equipment Bonus

	/// <summary>
	/// The first reset (count 0) costs 5, the next 10, rising by 5 each time.
	/// </summary>
	public static ObscuredInt getResetEquipmentBonusByDiamond( ObscuredInt in_count)
	{
		ObscuredInt diamond = (in_count+1)*5;
		return diamond;
	}

	#endregion

	#region Buy Equipment

	/// <summary>
	/// Count 0 costs 5, and each earlier purchase adds 15.
	/// </summary>
	public static ObscuredInt getUndergroundPurchaseRoomBySpecialPoint( ObscuredInt in_count)
	{
		ObscuredInt count = 5+in_count*15;
		return count;
	}
	
	public static ObscuredInt getUndergroundPurchaseFloorBySpecialPoint( ObscuredInt in_floor)
	{
		ObscuredInt count = 20+in_floor*40;
		return count;
	}
	
	/// <summary>
	/// Floor 1 costs 1620 coins.
	/// </summary>
	public static ObscuredLong getUndergroundPurchaseFloorByCoin( ObscuredInt in_floor)
	{
		ObscuredLong count = 20+in_floor*1600;
		return count;
	}

	#endregion

	#region Tower Buy Equipment

	public static ObscuredInt getTowerCreateRoomBySpecialPoint( ObscuredInt in_count)
	{
		ObscuredInt count = 5+in_count*15;
		return count;
	}

	/// <summary>
	/// Counted from floor 1, which costs 5; floor 3 costs 25.
	/// </summary>
	public static ObscuredInt getTowerPurchaseFloorBySpecialPoint( ObscuredInt in_floor)
	{
		ObscuredInt special = 5+(in_floor-1)*10;
		return special;
	}
	
	/// <summary>
	/// Floor 1 costs 100 coins and each further floor adds 200.
	/// </summary>
	public static ObscuredLong getTowerPurchaseFloorByCoin( ObscuredInt in_floor)
	{
		ObscuredLong coin = 100+(in_floor-1)*200;
		return coin;
	}

	public static ObscuredInt getTowerLevelUpBySpecialPoint( ObscuredInt in_level)
	{
		ObscuredInt special = in_level*20;
		return special;
	}
	#endregion

	#region Upgrade

	/// <summary>
	/// Quality 0 caps at 50 and quality 2 at 150.
	/// </summary>
	public static ObscuredInt getEquipmentMaxLevel( ObscuredInt in_quality)
	{
		ObscuredInt maxLevel = (int)(in_quality+1)*50;
		return maxLevel;
	}

	/// <summary>
	/// Returns 100 for every quality.
	/// </summary>
	public static ObscuredInt getBuddyMaxLevel( ObscuredInt in_quality)
	{
		ObscuredInt maxLevel = 100;
		return maxLevel;
	}

	#endregion

	#region City Travel

	/// <summary>
	/// Sums 0 through currentFloor and takes the ceiling of a third. Floor 5 gives 15, then 5, and
	/// bonus 0.2 rounds 5+1 to 6.
	/// </summary>
	public static ObscuredInt getReturnStartCityTravelPoint()
	{
		ObscuredInt levelCount = 0;
		for( int i=0; i<=GameData.currentFloor; i++){
			levelCount += i;
		}
		levelCount = (int)Mathf.CeilToInt(levelCount/3f);
		return (int)Mathf.RoundToInt(levelCount+levelCount*GameData.localSpecialPointBonus);
	}
	#endregion

	#region City

	/// <summary>
	/// Floors per city; the city, model and database index helpers below all divide or wrap by this
	/// value.
	/// </summary>
	public static ObscuredInt totalCityFloor = 9;

	/// <summary>
	/// Subtracts 9 repeatedly from currentFloor-1, which is a modulo for non-negative values, so
	/// floors 1, 10, 19 return true. Floor 0 gives -1, skips the loop and returns false.
	/// </summary>
	public static ObscuredBool getIsSwitchCityFloor()
	{
		ObscuredInt maxFloor = totalCityFloor;
		ObscuredInt floor = (int)GameData.currentFloor-1;
		for( ; floor>=maxFloor;){
			floor -= maxFloor;
		}
		if( floor == 0){
			return true;
		}
		return false;
	}

	/// <summary>
	/// Wraps a non-negative value into 0..8 by repeated subtraction; a negative value comes back
	/// unchanged.
	/// </summary>
	public static ObscuredInt getCurrentCityLevelFloor( ObscuredInt in_value)
	{
		ObscuredInt level = in_value;
		for( ; level >= totalCityFloor;){
			level -= totalCityFloor;
		}
		return level;
	}
	
	/// <summary>
	/// Floors 1 to 9 give city 1, and floor 10 gives city 2.
	/// </summary>
	public static ObscuredInt getCurrentCityIndex()
	{
		ObscuredInt _cityIndex = (int)Mathf.CeilToInt(GameData.currentFloor/(float)totalCityFloor);
		return _cityIndex;
	}

	/// <summary>
	/// Floor 3 with no coin bonus gives (10*5 + 3*5)*10 = 650, then casts to int.
	/// </summary>
	public static ObscuredInt getVideoOfferCoin()
	{
		return (int)((getFinishedShopTargetCoin()*5 + getKilledHumanTargetCoin()*5) * (ObscuredInt)10);
	}

	public static ObscuredInt getCityModelIndex()
	{
		return getDatabaseCurrentFloorIndex();
	}

	#endregion

	#region Database Index

	public static bool IsMaxFloor()
	{
		return false;
	}

	/// <summary>
	/// Wraps currentFloor into 1..90 for positive floors. The test is strict, so floor 90 stays 90
	/// and floor 91 becomes 1.
	/// </summary>
	public static ObscuredInt getDatabaseCurrentFloor()
	{
		ObscuredInt maxDatabaseFloor = totalCityFloor*10;
		ObscuredInt currentFloor = GameData.currentFloor;
		for( ; currentFloor>maxDatabaseFloor;){
			currentFloor -= maxDatabaseFloor;
		}
		return currentFloor;
	}

	/// <summary>
	/// Turns the wrapped floor into a 1..10 index by ceiling of floor/9, so floor 95 wraps to 5 and
	/// gives index 1.
	/// </summary>
	public static ObscuredInt getDatabaseCurrentFloorIndex()
	{
		ObscuredInt floorIndex = (int)Mathf.CeilToInt(getDatabaseCurrentFloor()/(float)totalCityFloor);
		return floorIndex;
	}

	/// <summary>
	/// Same wrap as the parameterless version, but on the given value instead of
	/// GameData.currentFloor.
	/// </summary>
	public static ObscuredInt getDatabaseCurrentFloor( ObscuredInt in_value)
	{
		ObscuredInt maxDatabaseFloor = totalCityFloor*10;
		ObscuredInt currentFloor = in_value;
		for( ; currentFloor>maxDatabaseFloor;){
			currentFloor -= maxDatabaseFloor;
		}
		return currentFloor;
	}
	
	public static ObscuredInt getDatabaseCurrentFloorIndex( ObscuredInt in_value)
	{
		ObscuredInt floorIndex = (int)Mathf.CeilToInt(getDatabaseCurrentFloor( in_value)/(float)totalCityFloor);
		return floorIndex;
	}

	#endregion

	#region Capture

	#region Boss

	public static ObscuredInt maxCaptureDefenderLevel = 20;
	public static ObscuredInt maxCaptureBossLevel = 999;
	public static ObscuredInt maxCaptureTeamDp = 100000;

	/// <summary>
	/// Rounds (3*level)^1.3, so level 10 gives 83.
	/// </summary>
	public static ObscuredInt getCaptureBossDP( ObscuredInt in_level)
	{
		return Mathf.RoundToInt( Mathf.Pow( (in_level*3), 1.3f));
	}

	/// <summary>
	/// Rounds (6*level)^1.4, so level 1 costs 12.
	/// </summary>
	public static ObscuredLong getCaptureBossLevelupByCoin( ObscuredInt in_level)
	{
		return Mathf.RoundToInt( Mathf.Pow( (in_level*6), 1.4f));
	}

	/// <summary>
	/// A win scores the ceiling of 2.5% of the DP, at least 1, so DP 100 gives 3 and DP 0 gives 1.
	/// A loss ignores in_dp and subtracts the ceiling of 1% of the player's total team DP, so 250
	/// gives -3.
	/// </summary>
	public static ObscuredInt getCaptureAttackScoreByDP( ObscuredBool in_isWin, ObscuredInt in_dp)
	{
		ObscuredInt score = 0;
		if( in_isWin){
			score = Mathf.CeilToInt(in_dp*0.025f);
			if( score <= 0){
				score = 1;
			}
			return score;
		}
		return -Mathf.CeilToInt(GameData.TotalCaptureTeamDp*0.01f);
	}

	/// <summary>
	/// Six times the 60*60 value returned by getCaptureAttackTime.
	/// </summary>
	public static ObscuredInt getCaptureRewardTime()
	{
		return 21600;
	}
	
	public static ObscuredInt getCaptureAttackTime()
	{
		return 60 * 60;
	}

	/// <summary>
	/// Zero and positives get "+ ", negatives "- " with the magnitude, so -3 becomes "- 3".
	/// </summary>
	public static string IntToScoreFormatString( ObscuredInt in_value)
	{
		string value = string.Empty;
		if( in_value >= 0){
			value = "+ "+in_value.ToString();
		}else{
			value = "- "+Mathf.Abs(in_value).ToString();
		}
		return value;
	}

	#endregion

	#region Player

	/// <summary>
	/// maxTime is 3600+dp, capped at 7200, and is added to 3600 again as the exclusive upper bound.
	/// DP 1000 draws from 3600 up to 8199.
	/// </summary>
	public static ObscuredInt getCaptureLocationResetTime( ObscuredInt in_dp)
	{
		ObscuredInt remainTime = 3600;
		ObscuredInt maxTime = remainTime+in_dp;
		if( maxTime >= 7200){
			maxTime = 7200;
		}
		return Random.Range( remainTime, remainTime+maxTime);
	}
	
	/// <summary>
	/// The bounds are 1800+3*dp and 1800+6*dp, capped at 86400 and 172800, and the upper is
	/// exclusive. DP 100 draws from 2100 to 2399; at DP 0 both are 1800, and Unity's Random.Range
	/// returns 1800.
	/// </summary>
	public static ObscuredInt getCaptureLocationPlayerResetTime( ObscuredInt in_dp)
	{
		ObscuredInt remainTime = 30 * 60;
		ObscuredInt maxTime = remainTime+in_dp*3;
		ObscuredInt maxDoubleTime = remainTime+in_dp*3*2;
		if( maxTime > (60*60*24)){
			maxTime = (60*60*24);
		}
		if( maxDoubleTime > (60*60*24)*2){
			maxDoubleTime = (60*60*24)*2;
		}
		return Random.Range( maxTime, maxDoubleTime);
	}

	#endregion

	#region Defender

	/// <summary>
	/// Falls back to 100 when the defender id has no table entry. Otherwise base+base*(level-1), so
	/// level 4 gives four times the base hp.
	/// </summary>
	public static ObscuredDouble getCaptureDefenderHp( ObscuredInt in_defender, ObscuredInt in_level)
	{
		ObscuredDouble hp = 100;
		DataObject.CaptureDefenderDatabase _database = new DataObject.CaptureDefenderDatabase();
		if( GameDatabase.captureDefenderMap.TryGetValue( in_defender, out _database)){
			hp = (double)(_database.getBaseHp()+_database.getBaseHp()*1*(in_level-1));
		}
		return hp;
	}

	/// <summary>
	/// Falls back to 10 when the id is missing. Otherwise each level past 1 adds half the base, so
	/// level 3 doubles the base attack.
	/// </summary>
	public static ObscuredDouble getCaptureDefenderAttack( ObscuredInt in_defender, ObscuredInt in_level)
	{
		ObscuredDouble attack = 10;
		DataObject.CaptureDefenderDatabase _database = new DataObject.CaptureDefenderDatabase();
		if( GameDatabase.captureDefenderMap.TryGetValue( in_defender, out _database)){
			attack = (double)(_database.getBaseAttack()+_database.getBaseAttack()*0.5f*(in_level-1));
		}
		return attack;
	}

	/// <summary>
	/// Uses the same rounded (3*level)^1.3 as getCaptureBossDP, times 50, so level 10 gives 83*50 =
	/// 4150.
	/// </summary>
	public static ObscuredDouble getCaptureSuperDefenderHp( ObscuredInt in_level)
	{
		ObscuredDouble totalValue = Mathf.Round( Mathf.Pow( (in_level*3), 1.3f));
		return 50 * totalValue;
	}
	
	/// <summary>
	/// Same rounded term times 1.1, so level 10 gives 91.3.
	/// </summary>
	public static ObscuredDouble getCaptureSuperDefenderAttack( ObscuredInt in_level)
	{
		ObscuredDouble totalValue = Mathf.Round( Mathf.Pow( (in_level*3), 1.3f));
		return 1.1 * totalValue;
	}

	#endregion

	#endregion

	#region String

	/// <summary>
	/// Joins with commas and no spaces, so [1,2,3] becomes "1,2,3" and an empty list becomes an
	/// empty string.
	/// </summary>
	public static ObscuredString IntListToString( List<ObscuredInt> in_lists)
	{
		ObscuredString str = (string.Empty);
		for( int i=0; i<in_lists.Count; i++){
			if( i != 0){
				str += ","+in_lists[i].ToString();
			}
			else{
				str += in_lists[i].ToString();
			}
		}
		return str;
	}

	/// <summary>
	/// Splits on commas and stores 0 for any piece that fails to parse, so "4,x,7" gives [4,0,7].
	/// An empty string splits into one empty piece and yields [0].
	/// </summary>
	public static List<ObscuredInt> StringToIntList( string in_string)
	{
		List<ObscuredInt> values = new List<ObscuredInt>();
		string[] s = in_string.Split( new char[]{ ','});
		for( int i=0; i<s.Length; i++){
			int n = 0;
			if( int.TryParse( s[i] ,out n)){
				values.Add( (ObscuredInt)n);
			}
			else{
				values.Add( 0);
			}
		}
		return values;
	}

	#endregion

	#region Sorting


	/// <summary>
	/// Sorts a copy and leaves the caller's list alone. The inner loop stops once j reaches i, so
	/// each j runs over 0..i-1, and swapping whenever item i passes item j keeps the prefix 0..i
	/// sorted. Higher yields descending order and Lower ascending, and equal values can trade
	/// places. [1,3,2] under Higher becomes [3,2,1].
	/// </summary>
	public static List<ObscuredInt> SortingDictionaryByKey( List<ObscuredInt> in_keys, SortingLayer in_layer)
	{
		List<ObscuredInt> keyLayer = new List<ObscuredInt>();
		for( int i=0; i<in_keys.Count; i++){
			keyLayer.Add( in_keys[i]);
		}
		
		for( int i=0; i<keyLayer.Count; i++){
			for( int j=0; j<keyLayer.Count && i != j; j++){
				switch( in_layer){
				case SortingLayer.Higher:
					if( keyLayer[i] >= keyLayer[j]){
						ObscuredInt change = keyLayer[j];
						keyLayer[j] = keyLayer[i];
						keyLayer[i] = change;
					}
					break;
				case SortingLayer.Lower:
					if( keyLayer[i] <= keyLayer[j]){
						ObscuredInt change = keyLayer[i];
						keyLayer[i] = keyLayer[j];
						keyLayer[j] = change;
					}
					break;
				default: break;
				}
			}
		}

		return keyLayer;
	}

	/// <summary>
	/// Same sort, but it compares the values and moves each key with its value, returning only the
	/// reordered keys. in_values needs at least as many entries as in_keys, as both are read at
	/// each key index.
	/// </summary>
	public static List<ObscuredInt> SortingDictionaryByIntValue( List<ObscuredInt> in_keys, List<ObscuredInt> in_values, SortingLayer in_layer)
	{
		List<ObscuredInt> keyLayer = new List<ObscuredInt>();
		List<ObscuredInt> valueLayer = new List<ObscuredInt>();
		for( int i=0; i<in_keys.Count; i++){
			keyLayer.Add( in_keys[i]);
			valueLayer.Add( in_values[i]);
		}
		
		for( int i=0; i<valueLayer.Count; i++){
			for( int j=0; j<valueLayer.Count && i != j; j++){
				switch( in_layer){
				case SortingLayer.Higher:
					if( valueLayer[i] >= valueLayer[j]){
						ObscuredInt keyLayerChange = keyLayer[j];
						ObscuredInt valueLayerChange = valueLayer[j];
						keyLayer[j] = keyLayer[i];
						valueLayer[j] = valueLayer[i];
						keyLayer[i] = keyLayerChange;
						valueLayer[i] = valueLayerChange;
					}
					break;
				case SortingLayer.Lower:
					if( valueLayer[i] <= valueLayer[j]){
						ObscuredInt keyLayerChange = keyLayer[i];
						ObscuredInt valueLayerChange = valueLayer[i];
						keyLayer[i] = keyLayer[j];
						valueLayer[i] = valueLayer[j];
						keyLayer[j] = keyLayerChange;
						valueLayer[j] = valueLayerChange;
					}
					break;
				default: break;
				}
			}
		}

		return keyLayer;
	}
	
	/// <summary>
	/// Same as the int version, with long values.
	/// </summary>
	public static List<ObscuredInt> SortingDictionaryByLongValue( List<ObscuredInt> in_keys, List<ObscuredLong> in_values, SortingLayer in_layer)
	{
		List<ObscuredInt> keyLayer = new List<ObscuredInt>();
		List<ObscuredLong> valueLayer = new List<ObscuredLong>();
		for( int i=0; i<in_keys.Count; i++){
			keyLayer.Add( in_keys[i]);
			valueLayer.Add( in_values[i]);
		}
		
		for( int i=0; i<valueLayer.Count; i++){
			for( int j=0; j<valueLayer.Count && i != j; j++){
				switch( in_layer){
				case SortingLayer.Higher:
					if( valueLayer[i] >= valueLayer[j]){
						ObscuredInt keyLayerChange = keyLayer[j];
						ObscuredLong valueLayerChange = valueLayer[j];
						keyLayer[j] = keyLayer[i];
						valueLayer[j] = valueLayer[i];
						keyLayer[i] = keyLayerChange;
						valueLayer[i] = valueLayerChange;
					}
					break;
				case SortingLayer.Lower:
					if( valueLayer[i] <= valueLayer[j]){
						ObscuredInt keyLayerChange = keyLayer[i];
						ObscuredLong valueLayerChange = valueLayer[i];
						keyLayer[i] = keyLayer[j];
						valueLayer[i] = valueLayer[j];
						keyLayer[j] = keyLayerChange;
						valueLayer[j] = valueLayerChange;
					}
					break;
				default: break;
				}
			}
		}
		
		return keyLayer;
	}
	
	/// <summary>
	/// Same as the int version, with double values.
	/// </summary>
	public static List<ObscuredInt> SortingDictionaryByDoubleValue( List<ObscuredInt> in_keys, List<ObscuredDouble> in_values, SortingLayer in_layer)
	{
		List<ObscuredInt> keyLayer = new List<ObscuredInt>();
		List<ObscuredDouble> valueLayer = new List<ObscuredDouble>();
		for( int i=0; i<in_keys.Count; i++){
			keyLayer.Add( in_keys[i]);
			valueLayer.Add( in_values[i]);
		}
		
		for( int i=0; i<valueLayer.Count; i++){
			for( int j=0; j<valueLayer.Count && i != j; j++){
				switch( in_layer){
				case SortingLayer.Higher:
					if( valueLayer[i] >= valueLayer[j]){
						ObscuredInt keyLayerChange = keyLayer[j];
						ObscuredDouble valueLayerChange = valueLayer[j];
						keyLayer[j] = keyLayer[i];
						valueLayer[j] = valueLayer[i];
						keyLayer[i] = keyLayerChange;
						valueLayer[i] = valueLayerChange;
					}
					break;
				case SortingLayer.Lower:
					if( valueLayer[i] <= valueLayer[j]){
						ObscuredInt keyLayerChange = keyLayer[i];
						ObscuredDouble valueLayerChange = valueLayer[i];
						keyLayer[i] = keyLayer[j];
						valueLayer[i] = valueLayer[j];
						keyLayer[j] = keyLayerChange;
						valueLayer[j] = valueLayerChange;
					}
					break;
				default: break;
				}
			}
		}
		
		return keyLayer;
	}

	#endregion
}
