/// <summary>
/// Two values: Coin is 0 and the default, Diamond is 1.
/// </summary>
public enum CostType
{
	Coin = 0,
	Diamond = 1,
}
