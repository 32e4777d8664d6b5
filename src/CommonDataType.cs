public static class CommonDataType
{
	// Values are the tower building ids of the three mini-game rooms (building type 1).
	public enum TowerUnLockType
	{
		XWS = 3,
		GXSZ = 13,
		HJJ = 14,
	}
}
