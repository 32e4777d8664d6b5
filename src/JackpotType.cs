/// <summary>
/// Seven values numbered 0 to 6 by order; Coin, declared last, is 6.
/// </summary>
public enum JackpotType
{
	HandGun,
	Mask,
	LightMachineGun,
	Bag,
	Sniper,
	ShotGun,
	Coin,
}
