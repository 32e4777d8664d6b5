// Global on purpose: GameData has using System, and this must shadow System.ValueType there.
public enum ValueType
{
	Level,
	Coin,
	Diamond,
	SpecialPoint,
	Exp,
	CaptureBossLevel,
	CaptureMaxBossLevel,
	CaptureAttackPoint,
	CurrentFloor,
	RespawningPotion,
	ExpBonusPotion,
	AttackBonusPotion,
	DefenseBonusPotion,
	TalentBonusPotion,
}
