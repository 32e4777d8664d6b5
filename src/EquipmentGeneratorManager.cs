/*
 * Builds gun, mask and bag equipment items and re-rolls the bonus effects on an existing item. A
 * random drop picks its type by a weighted roll, its star quality from a floor-based weight table
 * (RandQuality), and its level from the best level already owned of that type. It then gives the
 * item one bonus effect per star through RandSpecialEffect, with each effect's ceiling scaled by
 * RandMaxValue. Generated items are stored in the GameData map for their type, keyed by
 * GameData.localAssetEquipmentUID, and getEquipmentMaxLevel reads that same map before the new
 * item is added.
 */
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using DataObject;

public class EquipmentGeneratorManager {
	
	/// <summary>
	/// Returns a plain starter item with quality 0, level 1, no effect map and not flagged as new;
	/// unlike the generators below, it is not added to any GameData map.
	/// </summary>
	public static UserItemEquipment GeneratorBasicEquipment(EquipmentType in_type) {
		UserItemEquipment equipment = new UserItemEquipment();
		equipment.setId (GameData.localAssetEquipmentUID);
		equipment.setIndex (0);
		equipment.setType ((int)in_type);
		equipment.setGunType (0);
		equipment.setLevel (1);
		equipment.setQuality (0);
		equipment.setRefreshCount (0);
		equipment.setSpecialEffectMap (null);
		equipment.setIsNewItem (false);

		return equipment;
	}
	
	public static UserItemEquipment RandomGeneratorEquipment() {
		EquipmentType type = EquipmentType.Gun;
		// Reseeds Unity's shared random state from the clock's millisecond, so there are only 1000
		// possible seeds.
		Random.seed = System.DateTime.Now.Millisecond;
		// The integer Range excludes its upper bound, so rand is 0 to 100: 41 values give a gun,
		// 30 a mask, and 30 a bag.
		int rand = Random.Range (0, 101);
		if (rand <= 40) {
			type = EquipmentType.Gun;
		} else if (rand <= 70) {
			type = EquipmentType.Mask;
		} else {
			type = EquipmentType.Bag;
		}

		UserItemEquipment equipment = new UserItemEquipment();
		int uid = GameData.localAssetEquipmentUID;
        // Gun type is 0 to 3; the index range depends on the type: 0 to 9 for guns, 0 to 14 for
        // masks, 0 to 10 for bags.
        int gun = Random.Range(0, 4);
        int index = 0;
        switch ( type ) {
		case EquipmentType.Gun:
                index = Random.Range(0, 10);
                break;
		case EquipmentType.Mask:
                index = Random.Range(0, 15);
                break;
		case EquipmentType.Bag:
                index = Random.Range(0, 11);
                break;
        }
		int quality = RandQuality();
		// Level is worked out from the rolled type before the tutorial override below, which then
		// replaces it with 10.
		int level = getEquipmentMaxLevel(type, quality);
		// 教學期間 固定物品等級=10 與索引=1
		if (GameData.localTutorialIndex <= 6) {
			// Tutorial steps up to 6 force a gun with gun type 0, steps up to 8 a mask, and steps
			// up to 10 a bag; the rolled quality is kept in every case.
			type = EquipmentType.Gun;
			level = 10;
			index = 1;
			gun = 0;
		} else if (GameData.localTutorialIndex <= 8) {
			type = EquipmentType.Mask;
			level = 10;
			index = 1;
		} else if (GameData.localTutorialIndex <= 10) {
			type = EquipmentType.Bag;
			level = 10;
			index = 1;
		}
		equipment.setId (uid);
		equipment.setIndex (index);
		equipment.setType ((int)type);
		equipment.setGunType (gun);
		equipment.setQuality(quality);
		equipment.setLevel (level);
		equipment.setRefreshCount (0);
		equipment.setIsNewItem (true);
		// One effect per star, keyed 0 to quality-1; each chosen effect id goes into
		// indexCheckIsRepeat so that non-repeatable effects are not picked twice on the same item.
		if (equipment.getQuality () > 0) {
			Dictionary<ObscuredInt, UserItemEquipmentType> specialEffectMap = new Dictionary<ObscuredInt, UserItemEquipmentType>();
			List<ObscuredInt> indexCheckIsRepeat = new List<ObscuredInt>();
            for (int i = 0; i < equipment.getQuality(); i++) {
				UserItemEquipmentType itemSpecialEffect = new UserItemEquipmentType();
                int seed = RandSpecialEffect(indexCheckIsRepeat);
                itemSpecialEffect.setId (i);
                itemSpecialEffect.setSpecialtype (GameDatabase.equirpmentSpecialEffectMap [seed].getId ());
				// The integer Range gives a value from the effect's minimum up to one below its
				// quality-scaled maximum.
				itemSpecialEffect.setSpecialValue (Random.Range(GameDatabase.equirpmentSpecialEffectMap [seed].getMinValue (), RandMaxValue(GameDatabase.equirpmentSpecialEffectMap [seed].getMaxValue(), equipment.getQuality())));

                indexCheckIsRepeat.Add(seed);
                specialEffectMap.Add(i, itemSpecialEffect);
            }
            equipment.setSpecialEffectMap (specialEffectMap);
		} else {
            equipment.setSpecialEffectMap (null);
        }

		// The item is stored under its uid; Dictionary.Add throws if that uid is already in the
		// map.
		switch (type) {
		case EquipmentType.Gun:
			GameData.localGunMap.Add (equipment.getId(), equipment);
			break;
		case EquipmentType.Mask:
			GameData.localMaskMap.Add (equipment.getId(), equipment);
			break;
		case EquipmentType.Bag:
			GameData.localBagMap.Add (equipment.getId(), equipment);
			break;
		}
		

		return equipment;
	}


	/// <summary>
	/// Like the random drop, but the caller supplies the star count, gun type and equipment type;
	/// the index is always 0 to 9 whatever the type, and there is no tutorial override.
	/// </summary>
	public static UserItemEquipment RandomCustomEquipment( ObscuredInt in_stars, ObscuredInt in_gun, EquipmentType in_equipType ) {
		EquipmentType type = in_equipType;

		UserItemEquipment equipment = new UserItemEquipment();
		int uid = GameData.localAssetEquipmentUID;
		int gun = in_gun;
		equipment.setId (uid);
		equipment.setIndex ( Random.Range(0, 10) );
		equipment.setType ((int)type);
		equipment.setGunType (gun);
		equipment.setQuality(in_stars);
		equipment.setLevel (getEquipmentMaxLevel(type, equipment.getQuality()));
		equipment.setRefreshCount (0);
		equipment.setIsNewItem (true);
		if (equipment.getQuality () > 0) {
			Dictionary<ObscuredInt, UserItemEquipmentType> specialEffectMap = new Dictionary<ObscuredInt, UserItemEquipmentType>();
			List<ObscuredInt> indexCheckIsRepeat = new List<ObscuredInt>();
			for (int i = 0; i < equipment.getQuality(); i++) {
				UserItemEquipmentType itemSpecialEffect = new UserItemEquipmentType();
				int seed = RandSpecialEffect(indexCheckIsRepeat);
				itemSpecialEffect.setId (i);
				itemSpecialEffect.setSpecialtype (GameDatabase.equirpmentSpecialEffectMap [seed].getId ());
				itemSpecialEffect.setSpecialValue (Random.Range(GameDatabase.equirpmentSpecialEffectMap [seed].getMinValue (), RandMaxValue(GameDatabase.equirpmentSpecialEffectMap [seed].getMaxValue(), equipment.getQuality())));

				indexCheckIsRepeat.Add(seed);
				specialEffectMap.Add(i, itemSpecialEffect);
			}
			equipment.setSpecialEffectMap (specialEffectMap);
		} else {
			equipment.setSpecialEffectMap (null);
		}
		
		switch (type) {
		case EquipmentType.Gun:
			GameData.localGunMap.Add (equipment.getId(), equipment);
			break;
		case EquipmentType.Mask:
			GameData.localMaskMap.Add (equipment.getId(), equipment);
			break;
		case EquipmentType.Bag:
			GameData.localBagMap.Add (equipment.getId(), equipment);
			break;
		}

		// Needs MenuManager.instance to exist, since the menu list and the new-item hint are
		// refreshed straight after the item is stored.
		MenuManager.instance.RefreshScrollRect();
		MenuManager.instance.SetupNewItemTips ( type );

		return equipment;
	}

	
	/// <summary>
	/// Re-rolls every effect slot while keeping the slot count and quality, and increments the
	/// refresh count first; the effect map must not be null, which is what the generators store for
	/// quality 0 items.
	/// </summary>
	public static void RefreshEquipmentSpecialEffect(UserItemEquipment in_equirpment) {
		int newRefreshCount = in_equirpment.getRefreshCount()+1;

		in_equirpment.setRefreshCount (newRefreshCount);

        Dictionary<ObscuredInt, UserItemEquipmentType> specialEffectMap = new Dictionary<ObscuredInt, UserItemEquipmentType>();
        List<ObscuredInt> indexCheckIsRepeat = new List<ObscuredInt>();
		for (int i = 0; i < in_equirpment.getSpecialEffectMap().Count; i++) {
			UserItemEquipmentType itemSpecialEffect = new UserItemEquipmentType();
            int seed = RandSpecialEffect(indexCheckIsRepeat);
            itemSpecialEffect.setId (i);
			itemSpecialEffect.setSpecialtype (GameDatabase.equirpmentSpecialEffectMap [seed].getId ());
			itemSpecialEffect.setSpecialValue (Random.Range(GameDatabase.equirpmentSpecialEffectMap [seed].getMinValue (), RandMaxValue(GameDatabase.equirpmentSpecialEffectMap [seed].getMaxValue(), in_equirpment.getQuality())));

			indexCheckIsRepeat.Add(seed);
            specialEffectMap.Add(i, itemSpecialEffect);
        }
        in_equirpment.setSpecialEffectMap (specialEffectMap);
    }

	/// <summary>
	/// Weighted pick: repeatable effects are always eligible, and other effects are eligible only
	/// if their id is not already in the list. For example, rates 50, 30 and 20 give a total of
	/// 100; a roll of 65 leaves 15 after the first and -15 after the second, so the second is
	/// returned.
	/// </summary>
	static ObscuredInt RandSpecialEffect(List<ObscuredInt> in_currentIndexs) {
		List<int> canRepeatIndex = new List<int> ();
        int totalRandRate = 0;
        foreach (EquirpmentSpecialEffectDatabase database in GameDatabase.equirpmentSpecialEffectMap.Values) {
            if ( database.getCanRepeat() ) {
                totalRandRate += database.getRandRate();
                canRepeatIndex.Add( database.getId() );
                continue;
            }
            bool result = true;
            for (int i = 0; i < in_currentIndexs.Count; i++) {
                if ( in_currentIndexs[i] == database.getId() ){
                    result = false;
                }
            }
            if ( result ) {
                totalRandRate += database.getRandRate();
                canRepeatIndex.Add( database.getId() );
            }
        }
        int randrate = Random.Range(0, totalRandRate);
        for (int i = 0; i < canRepeatIndex.Count; i++) {
            // Each candidate is looked up again by its id, so an effect's id must equal its key in
            // the map.
            randrate -= GameDatabase.equirpmentSpecialEffectMap[canRepeatIndex[i]].getRandRate();
			if ( randrate < 0 ) {
				return canRepeatIndex[i];
			}
        }
	
		// Reached when no effect is eligible, because the total rate is then 0 and the loop has
		// nothing to subtract.
		return 0;
	}

	/// <summary>
	/// Returns the highest owned level of this type plus two, capped by Formula's limit for the
	/// quality. For example, a best owned level of 7 gives 9, or 8 if the cap is 8. An empty map
	/// gives 2 and a null map gives 1.
	/// </summary>
	static ObscuredInt getEquipmentMaxLevel(EquipmentType in_type, ObscuredInt in_quality) {
		Dictionary<ObscuredInt, UserItemEquipment> userItemMap = new Dictionary<ObscuredInt, UserItemEquipment>();
		switch (in_type) {
		case EquipmentType.Gun:
			userItemMap = GameData.localGunMap;
			break;
		case EquipmentType.Mask:
			userItemMap = GameData.localMaskMap;
			break;
		case EquipmentType.Bag:
			userItemMap = GameData.localBagMap;
			break;
		}

		int maxLevel = 0;

		if (userItemMap != null) {
			foreach (UserItemEquipment equipment in userItemMap.Values) {
				if (equipment.getLevel() > maxLevel) {
					maxLevel = equipment.getLevel();
				}
			}
			maxLevel += 2;

			if (maxLevel > Formula.getEquipmentMaxLevel(in_quality)) {
				return Formula.getEquipmentMaxLevel(in_quality);
			}
			return maxLevel;
		}
		return 1;
	}


    private static ObscuredInt RandQuality() {
		// Random drops take their quality from the floor the player is currently on.
		int starFloor = GameData.currentFloor;
		return RandQuality (starFloor);
    }


	/// <summary>
	/// Builds a weight list whose position is the star count. Tiers 4 and up are only appended when
	/// in range, but each later tier starts on a higher floor than the earlier ones and none of
	/// those drop out, so positions never shift. For example, floor 1 gives 0, 400, 0, 0.
	/// </summary>
	public static ObscuredInt RandQuality (ObscuredInt in_floor) {
		List<float> randRate = new List<float>();
		float totalRatio = 0;
		randRate.Add (0);																// 0-0 無星級 固定 (Disable)
		if (in_floor <= 27) {
			float ratio = 400 - ((in_floor - 1) * 3);									// 1星物品 (隨關卡數減少)
			randRate.Add( ratio );													
		} else {
			randRate.Add (0);
		}

		if (in_floor >= 9 && in_floor <= 44) {
			float ratio = 250 - ((in_floor - 9) * 2);									// 2星物品 (隨關卡數減少)
			randRate.Add( ratio );													
		} else {
			randRate.Add (0);
		}

		if (in_floor >= 18 && in_floor <= 63) {
			float ratio = 50 + ((in_floor - 18) * 2);									// 3星物品 (隨關卡數增加)
			randRate.Add( ratio );													
		} else if (in_floor >= 64) {
			randRate.Add( 100 );
		} else {
			randRate.Add (0);
		}

		if (in_floor >= 27 && in_floor <= 82) {
			float ratio = 25 + ((in_floor - 27) * 0.2f);								// 4星物品
			randRate.Add( ratio );
		} else if (in_floor > 82) {
			randRate.Add( 36 );
		}

		if (in_floor >= 36 && in_floor <= 99) {
			float ratio = 8 + ((in_floor - 36) * 0.02f);								// 5星物品
			randRate.Add( ratio );
		} else if (in_floor >= 99) {
			randRate.Add( 13 );
		}

		if (in_floor >= 45 && in_floor <= 300) {
			float ratio = 1 + ((in_floor - 45) * 0.02f);								// 6星物品
			randRate.Add( ratio );
		} else if (in_floor >= 300) {
			randRate.Add( 6 );
		}

		if (in_floor >= 54 && in_floor <= 300) {
			float ratio = 0.1f + ((in_floor - 54) * 0.01f);								// 7星物品
			randRate.Add( ratio );
		}

        if (in_floor >= 63 && in_floor <= 300) {
            float ratio = 0.02f + ((in_floor - 63) * 0.005f);                           // 8星物品
            randRate.Add( ratio );
        }

		foreach (float rate in randRate) {	totalRatio += rate;	}							// 計算總和機率

		// The float Range includes both bounds. For example, floor 9 gives weights 0, 376, 250, 0,
		// a total of 626; a roll of 400 leaves 24 after the 1-star weight and -226 after the
		// 2-star weight, so 2 is returned.
		float other = Random.Range (1, totalRatio);
		for (int i = 0; i < randRate.Count; i++) {										// 排除機率後得到的品質
		    other -= randRate[i];
		    if (other <= 0) { return i; }
		}
		return 1;
	}


	/// <summary>
	/// Samples every floor divisible by 3 below in_value and logs each result, then logs a tally
	/// for each star count from 0 to 8.
	/// </summary>
	public static void RandomGenerateEquipmentTest(ObscuredInt in_value) {
		List<int> stars = new List<int>() { 0, 0, 0, 0, 0, 0, 0, 0, 0 };
		for (int i = 1; i < in_value; i++) {
			if (i%3 == 0) {
				int starIndex = RandQuality (i);
				Debug.Log ("Floor: " + i + "  -  EquipmentGeneratorManager.RandQuality: " + starIndex);
				stars[starIndex]++;
			}
		}
		for (int i = 0; i < stars.Count; i++) {
			Debug.Log ("[ Star: " + i + " - total: " + stars[i] + " ]");
		}
	}

	/// <summary>
	/// Scales an effect's maximum by a percentage set by quality; the level-based start value is
	/// only used for qualities outside 0 to 8, and the percentage is capped at 100. For example, a
	/// maximum of 7 at quality 2 gives 7 * 25% = 1.75, which rounds up to 2.
	/// </summary>
	private static ObscuredInt RandMaxValue(ObscuredInt in_value, ObscuredInt in_quality) {
		float maxValue = (float)in_value;
		float addLevelValue = 10;
		float randMaxValue = 100;
		float ratio = (float)(GameData.level + addLevelValue);
		switch (in_quality) {
		case 0: ratio = 5; 		break;
		case 1: ratio = 10; 	break;
		case 2: ratio = 25; 	break;
		case 3: ratio = 35; 	break;
		case 4: ratio = 45; 	break;
		case 5: ratio = 55; 	break;
		case 6: ratio = 65; 	break;
		case 7: ratio = 80; 	break;
		case 8: ratio = 100; 	break;
		}
        if (ratio > randMaxValue) {
            ratio = randMaxValue;
        }
		return Mathf.CeilToInt (maxValue * ratio * 0.01f);
    }
}
