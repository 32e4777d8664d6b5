/*
 * Plain containers of obscured integers that AbilityData reads: BonusValueClass holds car and
 * tower points, EquipmentValueClass holds totals summed from equipped items, and PotionBonusClass
 * holds the values of active potions.
 */
using CodeStage.AntiCheat.ObscuredTypes;


public class BonusValueClass
{
    public ObscuredInt      attack;
    public ObscuredInt      defense;
    public ObscuredInt      talent;
    public ObscuredInt      coin;
    public ObscuredInt      offlineCoin;
    public ObscuredInt      dodgeRate;
    public ObscuredInt      criticalRate;
    public ObscuredInt      specialPoint;
}

public class EquipmentValueClass
{
	public ObscuredInt		attackBonus;
	public ObscuredInt		defenseBonus;
	public ObscuredInt		talentBonus;
	public ObscuredInt		dodgeRate;
	public ObscuredInt		criticalRate;
	public ObscuredInt		criticalDamage;
	public ObscuredInt		coinBonus;
	/// <summary>
	/// These three are flat amounts added to base stats before percentages apply, unlike the
	/// percentage point fields above.
	/// </summary>
	public ObscuredInt		extraHp;
	public ObscuredInt		extraAttack;
    public ObscuredInt      extraDefense;
};

public class PotionBonusClass
{
	public ObscuredInt		expBonus;
	public ObscuredInt		attackBonus;
	public ObscuredInt		defenseBonus;
	public ObscuredInt		talentBonus;
}
