/// <summary>
/// Spin and jackpot events 0 to 3, then weekday jackpots from MondayJackpot 4 to SundayJackpot 10.
/// </summary>
public enum UserSpinWheelDataEventType
{
	SpinWheelByDiamond,
	SpinWheelByFree,
	JackpotByFree,
	JackpotByDiamond,
	MondayJackpot,
	TusedayJackpot,
	WednesdayJackpot,
	ThursdayJackpot,
	FridayJackpot,
	SaturdayJackpot,
	SundayJackpot,
}
