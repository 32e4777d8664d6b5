/// <summary>
/// Three values pinned to 0, 1 and 2: Small, Big and AnyTriple.
/// </summary>
public enum DiceResult
{
	Small = 0,
	Big = 1,
	AnyTriple = 2,
}
