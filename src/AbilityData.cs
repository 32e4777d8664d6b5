/*
 * Holds a combatant's base stats and merges them with four bonus sources (car, tower, equipment
 * and potion) into the effective values the public properties return. Derived code calls
 * InitPlayer or InitEnemy to load base stats, then RefreshEquipmentBonusValue and
 * RefreshPotionBonus to rebuild bonuses from the global GameData state. The properties recompute
 * on every read, so they reflect whatever the bonus fields hold at that moment. Current HP is
 * stored apart and only moves to the maximum through InitEnemy or ResetCurrentHp. Values use the
 * anti-cheat library's obscured types, which keep them encoded in memory.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class AbilityData : MonoBehaviour
{
    /// <summary>
    /// Set only by InitEnemy and ResetCurrentHp here, so it stays behind maxHp after an equipment
    /// refresh until a reset.
    /// </summary>
    protected ObscuredDouble    _currentHp;

    public ObscuredDouble currentHp                { get { return _currentHp; } }
    /// <summary>
    /// Equipment adds a flat amount to HP, and no percentage bonus applies to it.
    /// </summary>
    public ObscuredDouble maxHp                    { get { return _baseHp + _equipmentBonus.extraHp; } }
    /// <summary>
    /// Flat equipment attack is added first, then the summed percentage points scale that total:
    /// base 100 plus extra 20 gives 120, and tower 10, car 5, equipment 15 and potion 20 make 50
    /// points, so 120 + 120 * 50 * 0.01 = 180.
    /// </summary>
    public ObscuredDouble   currentAttack          { get { ObscuredDouble baseAttack = _baseAttack + _equipmentBonus.extraAttack; return baseAttack + baseAttack * ((_towerBonus.attack + _carBonus.attack + _equipmentBonus.attackBonus) + _potionBonus.attackBonus) * 0.01; } }
    /// <summary>
    /// Uses the same scheme as attack, with the flat equipment defense added before the percentage
    /// bonuses.
    /// </summary>
    public ObscuredDouble   currentDefense         { get { ObscuredDouble baseDefense = _baseDefense + _equipmentBonus.extraDefense; return baseDefense + baseDefense * ((_towerBonus.defense + _carBonus.defense + _equipmentBonus.defenseBonus) + _potionBonus.defenseBonus) * 0.01; } }
    /// <summary>
    /// Talent damage has no flat part, so it stays zero whenever the base is zero, as it is after
    /// InitEnemy.
    /// </summary>
    public ObscuredDouble   currentTalentDamage    { get { ObscuredDouble baseTalentDamage = _baseTalentDamage; return baseTalentDamage + baseTalentDamage * ((_towerBonus.talent + _carBonus.talent + _equipmentBonus.talentBonus) + _potionBonus.talentBonus) * 0.01; } }
    /// <summary>
    /// Critical rate adds points instead of scaling, always starts one above the base, and ignores
    /// potions: base 4 with tower 2, car 0 and equipment 3 gives 10.
    /// </summary>
    public ObscuredInt      currentCriticalRate    { get { ObscuredInt baseCriticalRate = 1 + _baseCriticalRate; return baseCriticalRate + _towerBonus.criticalRate + _carBonus.criticalRate + _equipmentBonus.criticalRate; } }
    public ObscuredInt      currentCriticalDamage  { get { return _baseCriticalDamage + _equipmentBonus.criticalDamage; } }
    public ObscuredInt      currentAttackSpeed     { get { return _baseAttackSpeed; } }
    public ObscuredInt      currentDodgeRate       { get { ObscuredInt baseDodgeRate = _baseDodgeRate; return baseDodgeRate + _towerBonus.dodgeRate + _carBonus.dodgeRate + _equipmentBonus.dodgeRate; } }
    /// <summary>
    /// Percentage points become a fraction: tower 10, car 0 and equipment 25 give 0.35.
    /// </summary>
    public ObscuredFloat    currnetCoinBonus       { get { return (_towerBonus.coin + _carBonus.coin + _equipmentBonus.coinBonus) * 0.01f; } }
    public ObscuredFloat    currentOfflineCoinBonus{ get { return (_towerBonus.offlineCoin + _carBonus.offlineCoin) * 0.01f; } }
    public ObscuredFloat    currentSpecialPointBonus{ get { return _towerBonus.specialPoint * 0.01f; } }
    /// <summary>
    /// Only potions feed the experience bonus.
    /// </summary>
    public ObscuredFloat    currentExpBonus        { get { return _potionBonus.expBonus * 0.01f; } }

    private ObscuredDouble    _baseHp;
    private ObscuredDouble    _baseAttack;
    private ObscuredDouble    _baseDefense;
    private ObscuredDouble    _baseTalentDamage;
    private ObscuredInt       _baseCriticalRate;
    private ObscuredInt       _baseCriticalDamage;
    private ObscuredInt       _baseAttackSpeed;
    private ObscuredInt       _baseDodgeRate;

    /// <summary>
    /// No method here writes the tower bonus, so it holds whatever derived code sets; equipment and
    /// potion bonuses are rebuilt from zero by their refresh methods.
    /// </summary>
    protected BonusValueClass       _carBonus       = new BonusValueClass();
    protected BonusValueClass       _towerBonus     = new BonusValueClass();
    protected EquipmentValueClass   _equipmentBonus = new EquipmentValueClass();
    protected PotionBonusClass      _potionBonus    = new PotionBonusClass();

    protected void ResetCurrentHp()
    {
        _currentHp = maxHp;
    }

    /// <summary>
    /// Writes only attack and defense and ignores every other type; a repeated call overwrites the
    /// value rather than adding to it.
    /// </summary>
    protected void SetEnemyCarBonus(EquipmentSpecialType in_type, ObscuredInt in_value)
    {
        switch(in_type)
        {
            case EquipmentSpecialType.AttackBonus:      { _carBonus.attack = in_value; break; }
            case EquipmentSpecialType.DefenseBonus:     { _carBonus.defense = in_value; break; }
        }
    }

    /// <summary>
    /// Base stats and the car bonus are zeroed before the new values go in, so enemy car bonuses
    /// must be set with SetEnemyCarBonus after this call. Talent damage stays zero because no
    /// parameter sets it. HP is filled at the end to a maximum that includes the equipment extraHp
    /// this instance currently holds.
    /// </summary>
    protected void InitEnemy(ObscuredDouble in_baseHp, ObscuredDouble in_baseAttack, ObscuredDouble in_baseDefense, ObscuredInt in_baseCriticalRate, ObscuredInt in_baseCriticalDamage, ObscuredInt in_baseAttackSpeed, ObscuredInt in_baseDodge)
    {

        Clear();
        ClearBonusValue(_carBonus);

        _baseHp = in_baseHp;
        _baseAttack = in_baseAttack;
        _baseDefense = in_baseDefense;
        _baseCriticalRate = in_baseCriticalRate;
        _baseCriticalDamage = in_baseCriticalDamage;
        _baseAttackSpeed = in_baseAttackSpeed;
        _baseDodgeRate = in_baseDodge;

        _currentHp = maxHp;
    }

    /// <summary>
    /// Unlike InitEnemy, this keeps the car bonus and current HP, so ResetCurrentHp is needed
    /// afterwards for HP to match the new maximum.
    /// </summary>
    protected void InitPlayer(ObscuredDouble in_baseHp, ObscuredDouble in_baseAttack, ObscuredDouble in_baseDefense, ObscuredInt in_baseItemDamage, ObscuredInt in_baseCriticalRate, ObscuredInt in_baseCriticalDamage, ObscuredInt in_baseAttackSpeed, ObscuredInt in_baseDodge)
    {

        Clear();

        _baseHp = in_baseHp;
        _baseAttack = in_baseAttack;
        _baseDefense = in_baseDefense;
        // The item damage parameter becomes the base talent damage.
        _baseTalentDamage = (int)in_baseItemDamage;
        _baseCriticalRate = in_baseCriticalRate;
        _baseCriticalDamage = in_baseCriticalDamage;
        _baseAttackSpeed = in_baseAttackSpeed;
        _baseDodgeRate = in_baseDodge;
    }

    /// <summary>
    /// Zeroes only the base stats; the bonus objects and current HP keep their values.
    /// </summary>
    protected void Clear()
    {
        _baseHp = 0;
        _baseAttack = 0;
        _baseDefense = 0;
        _baseTalentDamage = 0;
        _baseCriticalRate = 0;
        _baseCriticalDamage = 0;
        _baseAttackSpeed = 0;
        _baseDodgeRate = 0;
    }

    protected void ClearBonusValue(BonusValueClass in_class)
    {
        // The chained assignment zeroes all eight fields of the given object.
        in_class.attack = in_class.defense = in_class.talent = in_class.coin = in_class.offlineCoin = in_class.dodgeRate = in_class.criticalRate = in_class.specialPoint = 0;
    }

    protected void RefreshEquipmentBonusValue()
    {
        // The reset must come first because the loop adds with +=, and without it each refresh
        // would stack on the previous totals.
        _equipmentBonus.attackBonus = _equipmentBonus.defenseBonus = _equipmentBonus.talentBonus = _equipmentBonus.dodgeRate = _equipmentBonus.criticalRate = _equipmentBonus.criticalDamage = 0;
        _equipmentBonus.coinBonus = _equipmentBonus.extraHp = _equipmentBonus.extraAttack = _equipmentBonus.extraDefense = 0;

        Dictionary<ObscuredInt, DataObject.UserItemEquipmentType> map = new Dictionary<ObscuredInt, DataObject.UserItemEquipmentType>();
        map = GameData.localCurrentGun.getSpecialEffectMap();

        // Passes 0, 1 and 2 read the special effects of the gun, mask and bag in turn.
        for(int i = 0; i < 3; ++i)
        {

            switch(i){
                case 0:     { map = GameData.localCurrentGun.getSpecialEffectMap(); break; }
                case 1:     { map = GameData.localCurrentMask.getSpecialEffectMap(); break; }
                case 2:     { map = GameData.localCurrentBag.getSpecialEffectMap(); break; }
            }

            // A slot whose map is null adds nothing.
            if(map != null)
            {
                // Entries are fetched by key j from 0 to Count-1, so each map must use consecutive
                // keys from zero. Effects of the same type add up across entries and items, and
                // types without a case are skipped.
                for(int j = 0; j < map.Count; ++j)
                {

                    switch((EquipmentSpecialType)(int)map[(ObscuredInt)j].getSpecialtype())
                    {
                        case EquipmentSpecialType.AttackBonus:      { _equipmentBonus.attackBonus += map[(ObscuredInt)j].getSpecialValue(); break; }
                        case EquipmentSpecialType.DefenseBonus:     { _equipmentBonus.defenseBonus += map[(ObscuredInt)j].getSpecialValue(); break; }
                        case EquipmentSpecialType.TalentBonus:      { _equipmentBonus.talentBonus += map[(ObscuredInt)j].getSpecialValue(); break; }
                        case EquipmentSpecialType.DodgeRate:        { _equipmentBonus.dodgeRate += map[(ObscuredInt)j].getSpecialValue(); break; }
                        case EquipmentSpecialType.CriticalRate:     { _equipmentBonus.criticalRate += map[(ObscuredInt)j].getSpecialValue(); break; }
                        case EquipmentSpecialType.CriticalDamage:   { _equipmentBonus.criticalDamage += map[(ObscuredInt)j].getSpecialValue(); break; }
                        case EquipmentSpecialType.CoinBonus:        { _equipmentBonus.coinBonus += map[(ObscuredInt)j].getSpecialValue(); break; }
                        case EquipmentSpecialType.ExtraHp:          { _equipmentBonus.extraHp += map[(ObscuredInt)j].getSpecialValue(); break; }
                        case EquipmentSpecialType.ExtraAttack:          { _equipmentBonus.extraAttack += map[(ObscuredInt)j].getSpecialValue(); break; }
                        case EquipmentSpecialType.ExtraDefense:          { _equipmentBonus.extraDefense += map[(ObscuredInt)j].getSpecialValue(); break; }
                    }
                }
            }
        }

    }

    /// <summary>
    /// Zeroes the potion bonuses, then each potion whose timer value is above zero supplies its
    /// item's reward value.
    /// </summary>
    public void RefreshPotionBonus()
    {
        _potionBonus.expBonus = _potionBonus.attackBonus = _potionBonus.defenseBonus = _potionBonus.talentBonus = 0;
        // The loop index serves at once as the timer map key, the item database index and the
        // ConsumeItemType value, so all three must line up.
        for(int i = 0; i < Enum.GetValues(typeof(ConsumeItemType)).Length; ++i)
        {
            if(GameData.localBonusPotionTimeMap[i].getIntValue() > 0)
            {
                ObscuredInt rewardValue = GameDatabase.itemDatabase[i].getRewardValue();

                // This is plain assignment, so each bonus holds a single potion's value, and
                // consume types without a case add nothing.
                switch((ConsumeItemType)i)
                {
                    case ConsumeItemType.ExpBonusPotion:            { _potionBonus.expBonus = rewardValue; break; }
                    case ConsumeItemType.AttackBonusPotion:         { _potionBonus.attackBonus = rewardValue; break; }
                    case ConsumeItemType.DefenseBonusPotion:        { _potionBonus.defenseBonus = rewardValue; break; }
                    case ConsumeItemType.TalentBonusPotion:         { _potionBonus.talentBonus = rewardValue; break; }
                }
            }
        }
    }
}
