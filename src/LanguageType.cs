// Languages are dropdown indices 0..6; NoAdsAvailable and Fifty are text ids (2099 is a free id for the combo label).
public enum LanguageType
{
	English = 0,
	ChineseTraditional = 1,
	ChineseSimplified = 2,
	Japanese = 3,
	Spanish = 4,
	German = 5,
	Portuguese = 6,
	NoAdsAvailable = 5003,
	Fifty = 2099,
}
