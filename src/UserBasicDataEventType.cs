/// <summary>
/// Four basic user data events: Level 0, Coin 1, Diamond 2, Chip 3.
/// </summary>
public enum UserBasicDataEventType
{
	Level,
	Coin,
	Diamond,
	Chip,
}
