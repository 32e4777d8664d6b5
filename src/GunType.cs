// Int constants, not an enum: HumanBodyNode switches over an ObscuredInt with them.
public static class GunType
{
	public const int Pistol = 0;
	public const int Machinegun = 1;
	public const int Sniper = 2;
	public const int Submachinegun = 3;
}
