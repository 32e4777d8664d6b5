/// <summary>
/// Ten video offer events in declared order, Coin 0 through RefreshPvpPlayers 9.
/// </summary>
public enum UserVideoOfferDataEventType
{
	Coin,
	Diamond,
	Chip,
	RespawningPotion,
	ExpPotion,
	AttackPotion,
	DefensePotion,
	TalentPotion,
	BossStageRespawning,
	RefreshPvpPlayers,
}
