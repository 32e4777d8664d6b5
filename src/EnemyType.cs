/// <summary>
/// Five values numbered 0 to 4; an unset field holds None (0).
/// </summary>
public enum EnemyType
{
	None,
	Staff,
	Police,
	Soldier,
	Boss,
}
