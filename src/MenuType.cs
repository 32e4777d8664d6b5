// Int constants compared with MenuManager.currentView (an ObscuredInt); 3 is the consumables tab.
public static class MenuType
{
	public const int Facility = 3;
}
