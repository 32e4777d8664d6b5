/// <summary>
/// Keeps the pieces of the store's licence key that InAppPurchase_An joins in the order A1, B2,
/// A3, A4, B5. The key itself is not part of this code: each piece is a placeholder.
/// </summary>
public static class An_Key_keeper
{
	public static string A1() { return "KEY_PART_A1_PLACEHOLDER"; }
	public static string B2() { return "KEY_PART_B2_PLACEHOLDER"; }
	public static string A3() { return "KEY_PART_A3_PLACEHOLDER"; }
	public static string A4() { return "KEY_PART_A4_PLACEHOLDER"; }
	public static string B5() { return "KEY_PART_B5_PLACEHOLDER"; }
}
