/// <summary>
/// Four roles numbered in declared order: Player 0, Buddy 1, Emeny 2, Boss 3.
/// </summary>
public enum RoleType
{
	Player,
	Buddy,
	Emeny,
	Boss,
}
