/// <summary>
/// Five values pinned to 0 to 4; RespawningPotion is zero, the enum's default.
/// </summary>
public enum ConsumeItemType
{
	RespawningPotion = 0,
	ExpBonusPotion = 1,
	AttackBonusPotion = 2,
	DefenseBonusPotion = 3,
	TalentBonusPotion = 4,
}
