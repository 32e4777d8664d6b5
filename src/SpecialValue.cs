using System;
using System.Globalization;

/// <summary>
/// Turns the numbers of GameData.localValueMap into the strings saved in UserValue and back.
/// Ints and longs share one decimal form, so either reader takes what either writer wrote.
/// </summary>
public static class SpecialValue
{
	public static string IntValueToString(int in_value)
	{
		return in_value.ToString(CultureInfo.InvariantCulture);
	}

	public static string LongValueToString(long in_value)
	{
		return in_value.ToString(CultureInfo.InvariantCulture);
	}

	public static int StringToIntValue(string in_value)
	{
		return int.Parse(in_value, CultureInfo.InvariantCulture);
	}

	public static long StringToLongValue(string in_value)
	{
		return long.Parse(in_value, CultureInfo.InvariantCulture);
	}

	/// <summary>A new account's value key: 20 random digits, the length of UserProfile's default key.</summary>
	public static string CreateKey()
	{
		Random random = new Random();
		char[] digits = new char[20];
		for (int i = 0; i < digits.Length; i++)
		{
			digits[i] = (char)('0' + random.Next(10));
		}
		return new string(digits);
	}
}
