// Weapon is an alias of Gun: EquipmentBoxData swaps the gun model for it, as MenuViewDetailBoxData does for Gun.
public enum EquipmentType
{
	Gun = 0,
	Mask = 1,
	Bag = 2,
	Item = 3,
	Weapon = Gun,
}
