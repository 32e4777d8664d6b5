/// <summary>
/// Seven shop ad items with explicit values, Coin 0 through TalentBonusPotion 6.
/// </summary>
public enum ShopAdsItem
{
	Coin = 0,
	Diamond = 1,
	RespawningPotion = 2,
	ExpBonusPotion = 3,
	AttackBonusPotion = 4,
	DefenseBonusPotion = 5,
	TalentBonusPotion = 6,
}
