// Text ids. Country + floor index gives 51001..51010; VersionInformation is a free id, so TextDatabase_*.txt needs a line "51999#...".
public enum GameTextCVSType
{
	Country = 51000,
	VersionInformation = 51999,
}
