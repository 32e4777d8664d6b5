// Int constants, not an enum: DailyRewardViewHandler switches over an ObscuredInt with them.
public static class TypeOfDailyReward
{
	public const int Coin = 0;
	public const int Diamond = 1;
	public const int SpecialPoint = 2;
	public const int GunUnused_01 = 3;
	public const int GunUnused_02 = 4;
	public const int GunUnused_03 = 5;
	public const int GunUnused_04 = 6;
	public const int MaskUnused = 7;
	public const int BagUnused = 8;
}
