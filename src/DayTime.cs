/// <summary>
/// Two values by order: Afternoon is 0 and the default, Night 1.
/// </summary>
public enum DayTime
{
	Afternoon,
	Night,
}
