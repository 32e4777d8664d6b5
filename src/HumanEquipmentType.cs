/// <summary>
/// Six values pinned to 0 to 5; Head is 0 and Shotgun 5.
/// </summary>
public enum HumanEquipmentType
{
	Head = 0,
	Back = 1,
	Hand_Gun = 2,
	Machine_Gun = 3,
	Sniper = 4,
	Shotgun = 5,
}
