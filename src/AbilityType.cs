/// <summary>
/// Four values numbered 0 to 3 by declaration order, Hp first, BossDefense last.
/// </summary>
public enum AbilityType
{
	Hp,
	Attack,
	Defense,
	BossDefense,
}
