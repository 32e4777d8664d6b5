/// <summary>
/// Seven spin wheel kinds with explicit values, Jackpot 0 through TalentPotion 6.
/// </summary>
public enum SpinWheelType
{
	Jackpot = 0,
	TravelPoint = 1,
	RespwaningPotion = 2,
	ExpPotion = 3,
	AttackPotion = 4,
	DefensePotion = 5,
	TalentPotion = 6,
}
