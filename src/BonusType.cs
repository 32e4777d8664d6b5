/// <summary>
/// Explicit values 0 to 3 keep each member's number independent of declaration order.
/// </summary>
public enum BonusType
{
	Strength = 0,
	Agility = 1,
	Intellect = 2,
	Luck = 3,
}
