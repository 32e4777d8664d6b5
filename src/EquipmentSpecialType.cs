/// <summary>
/// Ten values pinned to 0 to 9, AttackBonus first through ExtraDefense.
/// </summary>
public enum EquipmentSpecialType
{
	AttackBonus = 0,
	DefenseBonus = 1,
	TalentBonus = 2,
	DodgeRate = 3,
	CriticalRate = 4,
	CriticalDamage = 5,
	CoinBonus = 6,
	ExtraHp = 7,
	ExtraAttack = 8,
	ExtraDefense = 9,
}
