// Int constants, not an enum: CaptureViewDefenderDetailBox switches over an ObscuredInt with them.
public static class UnlockType
{
	public const int Normal = -1;
	public const int Coin = 0;
	public const int Diamond = 1;
}
