/// <summary>
/// None is 0, so a default-valued field reads None; the four guns run 1 to 4.
/// </summary>
public enum StrengthType
{
	None = 0,
	HandGun = 1,
	MachineGun = 2,
	SniperGun = 3,
	ShotGun = 4,
}
