/// <summary>
/// Eight values pinned to 0 to 7, from Attack through SpecialPoint, by explicit numbers.
/// </summary>
public enum CarBounsType
{
	Attack = 0,
	Defense = 1,
	Talent = 2,
	Coins = 3,
	OfflineCoins = 4,
	Dodge = 5,
	Critcal = 6,
	SpecialPoint = 7,
}
