/*
 * Wraps a double, kept in an ObscuredDouble, as an amount that can be built from most numeric
 * types, combined with operators and rendered as text. The static formatters turn the truncated
 * whole part into a comma-grouped string. The short form also cuts the value to millions, billions
 * or trillions with two truncated decimals and appends the suffix inside a red color tag. Every
 * arithmetic operator builds a new UnitValue from the operands' realValue without changing either
 * operand. The + and - operators floor float operands, while * and / keep their fractions.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class UnitValue {

    /// <summary>
    /// The only instance state. Every constructor, property and operator reads or writes it, and
    /// because it is public, callers can also change it in place.
    /// </summary>
    public ObscuredDouble realValue;

    public UnitValue()
    {
        realValue = 0;
    }

    /// <summary>
    /// A null argument throws NullReferenceException when its realValue is read.
    /// </summary>
    public UnitValue(UnitValue in_value)
    {
        realValue = in_value.realValue;
    }

    /// <summary>
    /// The float, int and ObscuredInt constructors all pass through float before
    /// widening to double, so those inputs keep only float precision.
    /// </summary>
    public UnitValue(float in_value)
    {
        realValue = in_value;
    }

    public UnitValue(ObscuredFloat in_value)
    {
        realValue = (float)in_value;
    }

    /// <summary>
    /// For example, 16777217 becomes 16777216, since a float holds integers exactly only up to
    /// 2^24.
    /// </summary>
    public UnitValue(int in_value)
    {
        realValue = (float)in_value;
    }

    public UnitValue(ObscuredInt in_value)
    {
        realValue = (float)(int)in_value;
    }

    /// <summary>
    /// The long overloads convert straight to double, which is exact only for magnitudes up to
    /// 2^53.
    /// </summary>
    public UnitValue(long in_value)
    {
        realValue = in_value;
    }

    public UnitValue(ObscuredLong in_value)
    {
        realValue = (long)in_value;
    }

    public UnitValue(double in_value)
    {
        realValue = in_value;
    }

    public UnitValue(ObscuredDouble in_value)
    {
        realValue = in_value;
    }

    private static ObscuredInt _maxIntValue = 3;
    private static ObscuredInt _maxFloatValue = 2;

    /// <summary>
    /// Recomputed on every read. For example, 1234567 reads as 1.23 followed by m inside a red
    /// color tag.
    /// </summary>
    public string value
    {
        get
        {
            return LongToRealMoneyValue(realValue);
        }
    }

    /// <summary>
    /// Recomputed on every read, with commas and no suffix or tag. For example, 1234567.9 gives
    /// 1,234,567.
    /// </summary>
    public string FullValue
    {
        get
        {
            return LongToFullRealMoneyValue(realValue);
        }
    }

    public static string LongToRealMoneyValue(ObscuredDouble in_double)
    {
        // Truncate drops the fraction toward zero, so 1234567.9 becomes 1234567 and -2.5 becomes
        // -2. F0 then prints the result with no decimal point.
        string current_value = System.Math.Truncate(in_double).ToString("F0");

        string real_value = string.Empty;
        string float_value = string.Empty;

        string value_string = string.Empty;
        string lock_str = string.Empty;

        // F0 output contains no '.', so this copies the whole string. real_value keeps this uncut
        // copy for reading the decimals later.
        for(int i = 0; i < current_value.Length; ++i)
        {
            if(current_value[i] == '.')
                break;

            value_string += current_value[i];
        }

        current_value = real_value = value_string;

        int digit_count = in_double < 0 ? value_string.Length - 1 : value_string.Length;

        // The thresholds count digits rather than magnitude, leaving out a leading '-'. 13 or more
        // digits means trillions, 10 or more billions, and 7 or more millions.
        if(digit_count >= 13)
        {
            lock_str = "T";

            // A negative value carries a leading '-' in the string, which stays in front when the
            // same number of characters is cut from the end.
            value_string = value_string.Substring(0, value_string.Length - 12);

            float_value = "." + real_value.Substring(real_value.Length - 12, 2);
        }
        else if(digit_count >= 10)
        {
            lock_str = "B";

            value_string = value_string.Substring(0, value_string.Length - 9);

            // For 10 to 12 digits the kept part has 1 to 3 digits, so the grouping loop adds no
            // comma. Only 16 or more digits in the T branch leave more than three; for example,
            // 1234560000000000 gives 1,234.56 with T.
            float_value = "." + real_value.Substring(real_value.Length - 9, 2);
        }
        else if(digit_count >= 7)
        {
            lock_str = "m";

            value_string = value_string.Substring(0, value_string.Length - 6);

            // The two digits right after the kept part become the decimals, truncated rather than
            // rounded. For example, 1239999 keeps "1" and takes "23", giving 1.23 with the m
            // suffix.
            float_value = "." + real_value.Substring(real_value.Length - 6, 2);
        }

        

        // Digits are read right to left and a comma goes in before every fourth digit, so retFinal
        // is built reversed and flipped at the end. For example, 12345 collects 543,21 and becomes
        // 12,345.
        string retFinal = string.Empty;

        ObscuredDouble comma_count_value = 0;

        for(int i = value_string.Length - 1; i >= 0; --i)
        {
            // Grouping applies only when there are more than three digits, allowing one extra
            // character for the '-'. Zero never qualifies, since it is neither above nor below 0.
            if(in_double > 0 && value_string.Length > 3 || in_double < 0 && value_string.Length > 4)
            {
                // The '-' check keeps -123456 as -123,456 instead of placing a comma directly
                // after the sign.
                if(comma_count_value >= 3 && value_string[i] != '-')
                {
                    retFinal += ",";

                    comma_count_value = 0;
                }
            }

            retFinal += value_string[i];

            comma_count_value++;
        }

        // The color tag is appended even when lock_str is empty, so 12345 yields 12,345 followed
        // by an empty red tag pair.
        retFinal = ReverseString(retFinal) + float_value + "<color=red>" + lock_str + "</color>";

        return retFinal;
    }

    /// <summary>
    /// Uses the same truncation and grouping as LongToRealMoneyValue, without the suffix cut,
    /// decimals or color tag.
    /// </summary>
    public static string LongToFullRealMoneyValue(ObscuredDouble in_double)
    {
        string current_value = System.Math.Truncate(in_double).ToString("F0");

        string real_value = string.Empty;

        string value_string = string.Empty;

        ObscuredDouble comma_count_value = 0;

        for(int i = 0; i < current_value.Length; ++i)
        {
            if(current_value[i] == '.')
                break;

            value_string += current_value[i];
        }



        string retFinal = string.Empty;

        for(int i = value_string.Length - 1; i >= 0; --i)
        {
            if(in_double > 0 && value_string.Length > 3 || in_double < 0 && value_string.Length > 4)
            {
                if(comma_count_value >= 3 && value_string[i] != '-')
                {
                    retFinal += ",";

                    comma_count_value = 0;
                }
            }

            retFinal += value_string[i];

            comma_count_value++;
        }

        return ReverseString(retFinal);
    }

    /// <summary>
    /// Builds the result one character at a time from the end. An empty input returns an empty
    /// string.
    /// </summary>
    static string ReverseString(string in_string)
    {
        string retValue = string.Empty;

        for(int i = in_string.Length - 1; i >= 0; --i)
        {
            retValue += in_string[i];
        }

        return retValue;
    }

    #region Operator

    /// <summary>
    /// Both operands must be non-null, because each one's realValue is read.
    /// </summary>
    public static UnitValue operator +(UnitValue in_value_a, UnitValue in_value_b)
    {
        return new UnitValue(in_value_a.realValue + in_value_b.realValue);
    }

    /// <summary>
    /// Integer operands are widened to long and then added in double arithmetic.
    /// </summary>
    public static UnitValue operator +(UnitValue in_value_a, long in_value_b)
    {
        return new UnitValue(in_value_a.realValue + (ObscuredLong)in_value_b);
    }

    public static UnitValue operator +(UnitValue in_value_a, ObscuredLong in_value_b)
    {
        return new UnitValue(in_value_a.realValue + (long)in_value_b);
    }

    public static UnitValue operator +(UnitValue in_value_a, int in_value_b)
    {
        return new UnitValue(in_value_a.realValue + (ObscuredLong)(long)in_value_b);
    }

    public static UnitValue operator +(UnitValue in_value_a, ObscuredInt in_value_b)
    {
        return new UnitValue(in_value_a.realValue + (ObscuredLong)(long)(int)in_value_b);
    }

    /// <summary>
    /// The float is floored first, so 10 + 2.7f gives 12 and 10 + (-2.3f) gives 7, because the
    /// floor of -2.3 is -3.
    /// </summary>
    public static UnitValue operator +(UnitValue in_value_a, float in_value_b)
    {
        return new UnitValue(in_value_a.realValue + (ObscuredLong)(long)Mathf.FloorToInt(in_value_b));
    }

    public static UnitValue operator +(UnitValue in_value_a, ObscuredFloat in_value_b)
    {
        return new UnitValue(in_value_a.realValue + (ObscuredLong)(long)Mathf.FloorToInt(in_value_b));
    }

    public static UnitValue operator -(UnitValue in_value_a, UnitValue in_value_b)
    {
        return new UnitValue(in_value_a.realValue - in_value_b.realValue);
    }

    public static UnitValue operator -(UnitValue in_value_a, long in_value_b)
    {
        return new UnitValue(in_value_a.realValue - (ObscuredLong)in_value_b);
    }

    public static UnitValue operator -(UnitValue in_value_a, ObscuredLong in_value_b)
    {
        return new UnitValue(in_value_a.realValue - (long)in_value_b);
    }

    public static UnitValue operator -(UnitValue in_value_a, int in_value_b)
    {
        return new UnitValue(in_value_a.realValue - (ObscuredLong)(long)in_value_b);
    }

    public static UnitValue operator -(UnitValue in_value_a, ObscuredInt in_value_b)
    {
        return new UnitValue(in_value_a.realValue - (ObscuredLong)(long)(int)in_value_b);
    }

    /// <summary>
    /// Floored in the same way as +, so 10 - 2.7f gives 8.
    /// </summary>
    public static UnitValue operator -(UnitValue in_value_a, float in_value_b)
    {
        return new UnitValue(in_value_a.realValue - (ObscuredLong)(long)Mathf.FloorToInt(in_value_b));
    }

    public static UnitValue operator -(UnitValue in_value_a, ObscuredFloat in_value_b)
    {
        return new UnitValue(in_value_a.realValue - (ObscuredLong)(long)Mathf.FloorToInt(in_value_b));
    }

    public static UnitValue operator *(UnitValue in_value_a, UnitValue in_value_b)
    {
        return new UnitValue(in_value_a.realValue * in_value_b.realValue);
    }

    public static UnitValue operator *(UnitValue in_value_a, long in_value_b)
    {
        return new UnitValue(in_value_a.realValue * (ObscuredLong)in_value_b);
    }

    public static UnitValue operator *(UnitValue in_value_a, ObscuredLong in_value_b)
    {
        return new UnitValue(in_value_a.realValue * (long)in_value_b);
    }

    public static UnitValue operator *(UnitValue in_value_a, int in_value_b)
    {
        return new UnitValue(in_value_a.realValue * (ObscuredLong)(long)in_value_b);
    }

    public static UnitValue operator *(UnitValue in_value_a, ObscuredInt in_value_b)
    {
        return new UnitValue(in_value_a.realValue * (ObscuredLong)(long)(int)in_value_b);
    }

    /// <summary>
    /// Unlike + and -, the float is not floored, so 10 * 2.5f gives 25.
    /// </summary>
    public static UnitValue operator *(UnitValue in_value_a, float in_value_b)
    {
        return new UnitValue(in_value_a.realValue * in_value_b);
    }

    public static UnitValue operator *(UnitValue in_value_a, ObscuredFloat in_value_b)
    {
        return new UnitValue(in_value_a.realValue * (float)in_value_b);
    }

    /// <summary>
    /// Double division does not throw. A zero divisor gives positive or negative infinity, or NaN
    /// when the dividend is also 0, and the same holds for the other / overloads.
    /// </summary>
    public static UnitValue operator /(UnitValue in_value_a, UnitValue in_value_b)
    {
        return new UnitValue(in_value_a.realValue / in_value_b.realValue);
    }

    public static UnitValue operator /(UnitValue in_value_a, long in_value_b)
    {
        return new UnitValue(in_value_a.realValue / (ObscuredLong)in_value_b);
    }

    public static UnitValue operator /(UnitValue in_value_a, ObscuredLong in_value_b)
    {
        return new UnitValue(in_value_a.realValue / (long)in_value_b);
    }

    /// <summary>
    /// The division is done in double, so 10 / 4 gives 2.5, not 2.
    /// </summary>
    public static UnitValue operator /(UnitValue in_value_a, int in_value_b)
    {
        return new UnitValue(in_value_a.realValue / (ObscuredLong)(long)in_value_b);
    }

    public static UnitValue operator /(UnitValue in_value_a, ObscuredInt in_value_b)
    {
        return new UnitValue(in_value_a.realValue / (ObscuredLong)(long)(int)in_value_b);
    }

    public static UnitValue operator /(UnitValue in_value_a, float in_value_b)
    {
        return new UnitValue(in_value_a.realValue / in_value_b);
    }

    public static UnitValue operator /(UnitValue in_value_a, ObscuredFloat in_value_b)
    {
        return new UnitValue(in_value_a.realValue / (float)in_value_b);
    }

    /// <summary>
    /// The value starts at the base and each pass from 1 up to the exponent multiplies the base in
    /// once more, so 3 with exponent 2 gives 9. An exponent of 0 or less returns the base unchanged.
    /// </summary>
    public static UnitValue operator ^(UnitValue in_value_a, int in_value_b)
    {
        ObscuredDouble ret_double = in_value_a.realValue;

        for(int i = 1; i < in_value_b; ++i)
        {
            ret_double = ret_double * in_value_a.realValue;
        }

        return new UnitValue(ret_double);
    }

    /// <summary>
    /// Performs the same repeated multiplication as the int overload above.
    /// </summary>
    public static UnitValue operator ^(UnitValue in_value_a, ObscuredInt in_value_b)
    {
        ObscuredDouble ret_double = in_value_a.realValue;

        for(int i = 1; i < in_value_b; ++i)
        {
            ret_double = ret_double * in_value_a.realValue;
        }

        return new UnitValue(ret_double);
    }

    public static UnitValue operator ^(UnitValue in_value_a, float in_value_b)
    {
        ObscuredDouble ret_double = in_value_a.realValue;
        
        ObscuredInt floor_part = Mathf.FloorToInt(in_value_b);
        // remain_part is the fractional part in [0, 1). For example, it is 0.5 for 2.5, and also
        // 0.5 for -0.5, because the floor of -0.5 is -1.
        ObscuredFloat remain_part = in_value_b - floor_part;

        // The loop runs while i is below the unfloored exponent. For 2 ^ 2.5f it multiplies for i
        // = 1 and 2 and reaches 8, while for 2 ^ 2.0f it runs only for i = 1 and reaches 4.
        for(int i = 1; i < in_value_b; ++i)
        {
            ret_double = ret_double * in_value_a.realValue;
        }

        // The fraction scales the looped result, so 2 ^ 2.5f adds 8 * 0.5 to 8 for a result of 12.
        // An integral float exponent adds nothing.
        return new UnitValue(ret_double + ret_double * (float)remain_part);
    }

    /// <summary>
    /// Follows the same steps as the float overload above.
    /// </summary>
    public static UnitValue operator ^(UnitValue in_value_a, ObscuredFloat in_value_b)
    {
        ObscuredDouble ret_double = in_value_a.realValue;

        ObscuredInt floor_part = Mathf.FloorToInt(in_value_b);
        ObscuredFloat remain_part = in_value_b - floor_part;

        for(int i = 1; i < in_value_b; ++i)
        {
            ret_double = ret_double * in_value_a.realValue;
        }

        return new UnitValue(ret_double + ret_double * (float)remain_part);
    }

    /// <summary>
    /// Comparisons read realValue from both operands, so neither operand may be null.
    /// </summary>
    public static bool operator >(UnitValue in_value_a, UnitValue in_value_b)
    {
        if(in_value_a.realValue > in_value_b.realValue)
            return true;

        return false;
    }

    public static bool operator <(UnitValue in_value_a, UnitValue in_value_b)
    {
        if(in_value_a.realValue < in_value_b.realValue)
            return true;

        return false;
    }

    public static bool operator >=(UnitValue in_value_a, UnitValue in_value_b)
    {
        if(in_value_a.realValue >= in_value_b.realValue)
            return true;

        return false;
    }

    public static bool operator <=(UnitValue in_value_a, UnitValue in_value_b)
    {
        if(in_value_a.realValue <= in_value_b.realValue)
            return true;

        return false;
    }

    /// <summary>
    /// Uses exact double equality. After 0 / 0 the NaN result is not == to itself, and != reports
    /// true for it.
    /// </summary>
    public static bool operator ==(UnitValue in_value_a, UnitValue in_value_b)
    {
        if(in_value_a.realValue == in_value_b.realValue)
            return true;

        return false;
    }

    public static bool operator !=(UnitValue in_value_a, UnitValue in_value_b)
    {
        if(in_value_a.realValue != in_value_b.realValue)
            return true;

        return false;
    }



    /// <summary>
    /// Compared as double, so longs beyond 2^53 are rounded to the nearest double first and
    /// neighbouring longs can compare equal.
    /// </summary>
    public static bool operator >(UnitValue in_value_a, long in_value_b)
    {
        if(in_value_a.realValue > in_value_b)
            return true;

        return false;
    }

    public static bool operator <(UnitValue in_value_a, long in_value_b)
    {
        if(in_value_a.realValue < in_value_b)
            return true;

        return false;
    }

    public static bool operator >=(UnitValue in_value_a, long in_value_b)
    {
        if(in_value_a.realValue >= in_value_b)
            return true;

        return false;
    }

    public static bool operator <=(UnitValue in_value_a, long in_value_b)
    {
        if(in_value_a.realValue <= in_value_b)
            return true;

        return false;
    }

    public static bool operator ==(UnitValue in_value_a, long in_value_b)
    {
        if(in_value_a.realValue == in_value_b)
            return true;

        return false;
    }

    public static bool operator !=(UnitValue in_value_a, long in_value_b)
    {
        if(in_value_a.realValue != in_value_b)
            return true;

        return false;
    }



    public static bool operator >(UnitValue in_value_a, ObscuredLong in_value_b)
    {
        if(in_value_a.realValue > in_value_b)
            return true;

        return false;
    }

    public static bool operator <(UnitValue in_value_a, ObscuredLong in_value_b)
    {
        if(in_value_a.realValue < in_value_b)
            return true;

        return false;
    }

    public static bool operator >=(UnitValue in_value_a, ObscuredLong in_value_b)
    {
        if(in_value_a.realValue >= in_value_b)
            return true;

        return false;
    }

    public static bool operator <=(UnitValue in_value_a, ObscuredLong in_value_b)
    {
        if(in_value_a.realValue <= in_value_b)
            return true;

        return false;
    }

    public static bool operator ==(UnitValue in_value_a, ObscuredLong in_value_b)
    {
        if(in_value_a.realValue == in_value_b)
            return true;

        return false;
    }

    public static bool operator !=(UnitValue in_value_a, ObscuredLong in_value_b)
    {
        if(in_value_a.realValue != in_value_b)
            return true;

        return false;
    }



    public static bool operator >(UnitValue in_value_a, int in_value_b)
    {
        if(in_value_a.realValue > in_value_b)
            return true;

        return false;
    }

    public static bool operator <(UnitValue in_value_a, int in_value_b)
    {
        if(in_value_a.realValue < in_value_b)
            return true;

        return false;
    }

    public static bool operator >=(UnitValue in_value_a, int in_value_b)
    {
        if(in_value_a.realValue >= in_value_b)
            return true;

        return false;
    }

    public static bool operator <=(UnitValue in_value_a, int in_value_b)
    {
        if(in_value_a.realValue <= in_value_b)
            return true;

        return false;
    }

    public static bool operator ==(UnitValue in_value_a, int in_value_b)
    {
        if(in_value_a.realValue == in_value_b)
            return true;

        return false;
    }

    public static bool operator !=(UnitValue in_value_a, int in_value_b)
    {
        if(in_value_a.realValue != in_value_b)
            return true;

        return false;
    }



    /// <summary>
    /// Behaves like the int overloads once the ObscuredInt is read as an int.
    /// </summary>
    public static bool operator >(UnitValue in_value_a, ObscuredInt in_value_b)
    {
        if(in_value_a.realValue > in_value_b)
            return true;

        return false;
    }

    public static bool operator <(UnitValue in_value_a, ObscuredInt in_value_b)
    {
        if(in_value_a.realValue < in_value_b)
            return true;

        return false;
    }

    public static bool operator >=(UnitValue in_value_a, ObscuredInt in_value_b)
    {
        if(in_value_a.realValue >= in_value_b)
            return true;

        return false;
    }

    public static bool operator <=(UnitValue in_value_a, ObscuredInt in_value_b)
    {
        if(in_value_a.realValue <= in_value_b)
            return true;

        return false;
    }

    public static bool operator ==(UnitValue in_value_a, ObscuredInt in_value_b)
    {
        if(in_value_a.realValue == in_value_b)
            return true;

        return false;
    }

    public static bool operator !=(UnitValue in_value_a, ObscuredInt in_value_b)
    {
        if(in_value_a.realValue != in_value_b)
            return true;

        return false;
    }



    public static bool operator >(UnitValue in_value_a, float in_value_b)
    {
        if(in_value_a.realValue > in_value_b)
            return true;

        return false;
    }

    public static bool operator <(UnitValue in_value_a, float in_value_b)
    {
        if(in_value_a.realValue < in_value_b)
            return true;

        return false;
    }

    public static bool operator >=(UnitValue in_value_a, float in_value_b)
    {
        if(in_value_a.realValue >= in_value_b)
            return true;

        return false;
    }

    public static bool operator <=(UnitValue in_value_a, float in_value_b)
    {
        if(in_value_a.realValue <= in_value_b)
            return true;

        return false;
    }

    /// <summary>
    /// The float is widened to double before comparing, so new UnitValue(0.1) == 0.1f is false
    /// while new UnitValue(0.1f) == 0.1f is true.
    /// </summary>
    public static bool operator ==(UnitValue in_value_a, float in_value_b)
    {
        if(in_value_a.realValue == in_value_b)
            return true;

        return false;
    }

    public static bool operator !=(UnitValue in_value_a, float in_value_b)
    {
        if(in_value_a.realValue != in_value_b)
            return true;

        return false;
    }



    /// <summary>
    /// Uses the same float-to-double widening as the float overloads.
    /// </summary>
    public static bool operator >(UnitValue in_value_a, ObscuredFloat in_value_b)
    {
        if(in_value_a.realValue > in_value_b)
            return true;

        return false;
    }

    public static bool operator <(UnitValue in_value_a, ObscuredFloat in_value_b)
    {
        if(in_value_a.realValue < in_value_b)
            return true;

        return false;
    }

    public static bool operator >=(UnitValue in_value_a, ObscuredFloat in_value_b)
    {
        if(in_value_a.realValue >= in_value_b)
            return true;

        return false;
    }

    public static bool operator <=(UnitValue in_value_a, ObscuredFloat in_value_b)
    {
        if(in_value_a.realValue <= in_value_b)
            return true;

        return false;
    }

    public static bool operator ==(UnitValue in_value_a, ObscuredFloat in_value_b)
    {
        if(in_value_a.realValue == in_value_b)
            return true;

        return false;
    }

    public static bool operator !=(UnitValue in_value_a, ObscuredFloat in_value_b)
    {
        if(in_value_a.realValue != in_value_b)
            return true;

        return false;
    }

    #endregion
}
