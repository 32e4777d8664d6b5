/// <summary>
/// Ten top views in alphabetical order, Buddy 0 through Underground 9.
/// </summary>
public enum TopUIViewType
{
	Buddy,
	Car,
	Map,
	Menu,
	Setting,
	Shop,
	Talent,
	Teammate,
	Tower,
	Underground,
}
