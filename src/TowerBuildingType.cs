// Int constants compared with ObscuredInt. Shop and CD are the same coin rooms (building type 2).
public static class TowerBuildingType
{
	public const int Shop = 2;
	public const int CD = 2;
}
