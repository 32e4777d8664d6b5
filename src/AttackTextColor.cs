/// <summary>
/// Four values numbered 0 to 3 by order; default(AttackTextColor) is Normal.
/// </summary>
public enum AttackTextColor
{
	Normal,
	Critical,
	Miss,
	Weak,
}
