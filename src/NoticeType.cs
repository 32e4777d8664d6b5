/// <summary>
/// Ten notice kinds numbered in declared order, Levelup 0 through RatingOurApps 9.
/// </summary>
public enum NoticeType
{
	Levelup,
	NewCar,
	NewBuddy,
	NewTalent,
	TravelChip,
	OfflineReward,
	VideoOffer,
	StaffTreasure,
	SpinWheel,
	RatingOurApps,
}
