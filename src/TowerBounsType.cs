// Values are tower building ids; id 3 is a mini-game room with no bonus.
public enum TowerBounsType
{
	Attack = 0,
	Defense = 1,
	Talent = 2,
	Coins = 4,
	OfflineCoins = 5,
	Dodge = 6,
	Critcal = 7,
	SpecialPoint = 8,
}
