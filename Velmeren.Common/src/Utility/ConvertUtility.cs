/*
 * Converts loosely typed objects to primitive values; Calculation uses these conversions. IsBlank
 * is the gate every To* converter passes through. Null, DBNull and values whose ToString is empty
 * or whitespace count as blank and yield the caller's default. Anything else goes to the matching
 * System.Convert method, which throws on text or types it cannot convert. The Equals* helpers
 * convert both sides with a fixed fallback and compare the results, and the converters are
 * extension methods, so value.ToInt() works.
 */
using System;

namespace Velmeren.Common.Utility
{
    /// <summary>
    /// Static so that its To* methods can be extension methods on object.
    /// </summary>
    public static class ConvertUtility
    {
        /// <summary>
        /// 変数が空かどうか
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool IsEmpty(object value)
        {
            // Unlike IsBlank, whitespace does not count as empty here, so " " is blank but not
            // empty. The test uses the object's own ToString override; a collection, for example,
            // renders its type name and is never empty.
            return value == null || Convert.IsDBNull(value) || string.IsNullOrEmpty(value.ToString());
        }

        /// <summary>
        /// 変数が空白かどうか
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool IsBlank(object value)
        {
            // This is the test behind every converter below and behind Calculation's strict mode:
            // a string of spaces or tabs is treated like null.
            return value == null || Convert.IsDBNull(value) || string.IsNullOrWhiteSpace(value.ToString());
        }

        /// <summary>
        /// 文字列が数値文字に変更できるかどうか
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool IsNumeric(object value)
        {
            // Blank input is not numeric, so " " returns false before any parsing.
            if (IsBlank(value))
            {
                return false;
            }
            if (value is string)
            {
                decimal r = 0;
                // Strings are checked with decimal.TryParse, using the current culture and its
                // default Number style. "1,234.5" passes under a culture with those separators,
                // but "1e3" does not.
                return decimal.TryParse(Convert.ToString(value), out r);
            }
            // Non-strings are judged by runtime type, and only the nine listed types count. A
            // boxed byte or bool therefore returns false, even though ToDecimal can convert a
            // byte.
            return value is Int16 ||
                    value is Int32 ||
                    value is Int64 ||
                    value is Single ||
                    value is Double ||
                    value is UInt16 ||
                    value is UInt32 ||
                    value is UInt64 ||
                    value is Decimal;
        }

        /// <summary>
        /// 変数を文字列として等値比較
        /// </summary>
        /// <param name="value1"></param>
        /// <param name="value2"></param>
        /// <param name="defaultValue">nullを変わらる時デフォルト値</param>
        /// <returns></returns>
        public static bool EqualsToString(object value1, object value2, string defaultValue = null)
        {
            // Both sides fall back to the same default, so null, DBNull and a whitespace string
            // all compare equal. Other values compare by their Convert.ToString text with ordinal
            // equality: 1 and "1" are equal, but "A" and "a" are not.
            return ToString(value1, "") == ToString(value2, "");
        }

        /// <summary>
        /// 変数を整数として等値比較
        /// </summary>
        /// <param name="value1"></param>
        /// <param name="value2"></param>
        /// <param name="defaultValue">nullを変わらる時デフォルト値</param>
        /// <returns></returns>
        public static bool EqualsToInt(object value1, object value2, int defaultValue = 0)
        {
            // Both sides go through ToInt with 0 as the fallback, so a blank value equals 0 and
            // "5" equals 5. Text that is not an integer throws FormatException from
            // Convert.ToInt32.
            return ToInt(value1, 0) == ToInt(value2, 0);
        }

        /// <summary>
        /// 変数を長整数として等値比較
        /// </summary>
        /// <param name="value1"></param>
        /// <param name="value2"></param>
        /// <param name="defaultValue">nullを変わらる時デフォルト値</param>
        /// <returns></returns>
        public static bool EqualsToLong(object value1, object value2, Int64 defaultValue = 0)
        {
            // Same pattern as EqualsToInt, on the Int64 range.
            return ToLong(value1, 0) == ToLong(value2, 0);
        }

        /// <summary>
        /// 変数を小数として等値比較
        /// </summary>
        /// <param name="value1"></param>
        /// <param name="value2"></param>
        /// <param name="defaultValue">nullを変わらる時デフォルト値</param>
        /// <returns></returns>
        public static bool EqualsToDecimal(object value1, object value2, decimal defaultValue = 0)
        {
            // Compares numeric values, and decimal equality ignores scale, so 1.0 and "1.00" are
            // equal.
            return ToDecimal(value1, 0) == ToDecimal(value2, 0);
        }

        /// <summary>
        /// 変数を文字列に変更
        /// </summary>
        /// <param name="value"></param>
        /// <param name="defaultValue">nullを変わらる時デフォルト値</param>
        /// <returns></returns>
        public static string ToString(this object value, string defaultValue = "")
        {
            if (!IsBlank(value))
            {
                // Convert.ToString formats numbers and dates with the current culture, so 1.5 may
                // render with a comma as the decimal separator.
                return Convert.ToString(value);
            }

            return defaultValue;
        }

        /// <summary>
        /// 変数をブール値に変更
        /// </summary>
        /// <param name="value"></param>
        /// <param name="defaultValue">nullを変わらる時デフォルト値</param>
        /// <returns></returns>
        public static bool ToBoolean(this object value, bool defaultValue = false)
        {
            if (IsBlank(value))
            {
                return defaultValue;
            }

            if (value is Int16 ||
                    value is Int32 ||
                    value is Int64 ||
                    value is Single ||
                    value is Double ||
                    value is UInt16 ||
                    value is UInt32 ||
                    value is UInt64 ||
                    value is Decimal)
            {
                // Numbers convert as non-zero means true: 0 and 0.0 give false, while 2 and -1
                // give true.
                return Convert.ToBoolean(value);
            }

            int intValue = -1;
            // Other values are tried next as integer text, so "1" gives true and "0" gives false.
            // A boxed bool renders as "True" or "False", fails this parse and reaches the Boolean
            // check.
            if (Int32.TryParse(Convert.ToString(value), out intValue))
            {
                return Convert.ToBoolean(intValue);
            }

            if (value is Boolean)
            {
                return (bool)value;
            }
            // Text such as "true" or "yes" is a string, not a Boolean, so it ends here with
            // defaultValue.
            return defaultValue;
        }

        /// <summary>
        /// 変数を整数に変更
        /// </summary>
        /// <param name="value"></param>
        /// <param name="defaultValue">nullを変わらる時デフォルト値</param>
        /// <returns></returns>
        public static int ToInt(this object value, int defaultValue = 0)
        {
            if (!IsBlank(value))
            {
                // Convert.ToInt32 rounds floating values to the nearest even integer at .5, so 2.5
                // gives 2 and 3.5 gives 4. It throws FormatException for text like "2.5" and
                // OverflowException beyond the Int32 range.
                return Convert.ToInt32(value);
            }

            return defaultValue;
        }

        /// <summary>
        /// 変数をNullable整数に変更
        /// </summary>
        /// <param name="value"></param>
        /// <param name="defaultValue">nullを変わらる時デフォルト値</param>
        /// <returns></returns>
        public static int? ToIntNullable(this object value, int? defaultValue = default(int?))
        {
            if (!IsBlank(value))
            {
                // Unlike ToInt, the fallback defaults to null, so callers can tell blank input
                // from a real 0.
                return Convert.ToInt32(value);
            }

            return defaultValue;
        }

        /// <summary>
        /// 変数を長整数に変更
        /// </summary>
        /// <param name="value"></param>
        /// <param name="defaultValue">nullを変わらる時デフォルト値</param>
        /// <returns></returns>
        public static Int64 ToLong(this object value, Int64 defaultValue = 0)
        {
            if (!IsBlank(value))
            {
                return Convert.ToInt64(value);
            }

            return defaultValue;
        }

        /// <summary>
        /// 変数をNullable長整数に変更
        /// </summary>
        /// <param name="value"></param>
        /// <param name="defaultValue">nullを変わらる時デフォルト値</param>
        /// <returns></returns>
        public static Int64? ToLongNullable(this object value, Int64? defaultValue = default(Int64?))
        {
            if (!IsBlank(value))
            {
                return Convert.ToInt64(value);
            }

            return defaultValue;
        }

        /// <summary>
        /// 変数を単精度浮動小数に変更
        /// </summary>
        /// <param name="value"></param>
        /// <param name="defaultValue">nullを変わらる時デフォルト値</param>
        /// <returns></returns>
        public static Single ToFloat(this object value, Single defaultValue = 0)
        {
            if (!IsBlank(value))
            {
                return Convert.ToSingle(value);
            }

            return defaultValue;
        }

        /// <summary>
        /// 変数をNullable単精度浮動小数に変更
        /// </summary>
        /// <param name="value"></param>
        /// <param name="defaultValue">nullを変わらる時デフォルト値</param>
        /// <returns></returns>
        public static Single? ToFloatNullable(this object value, Single? defaultValue = default(Single?))
        {
            if (!IsBlank(value))
            {
                return Convert.ToSingle(value);
            }

            return defaultValue;
        }

        /// <summary>
        /// 変数を倍精度浮動小数に変更
        /// </summary>
        /// <param name="value"></param>
        /// <param name="defaultValue">nullを変わらる時デフォルト値</param>
        /// <returns></returns>
        public static double ToDouble(this object value, double defaultValue = 0)
        {
            if (!IsBlank(value))
            {
                return Convert.ToDouble(value);
            }

            return defaultValue;
        }

        /// <summary>
        /// 変数をNullable倍精度浮動小数に変更
        /// </summary>
        /// <param name="value"></param>
        /// <param name="defaultValue">nullを変わらる時デフォルト値</param>
        /// <returns></returns>
        public static double? ToDoubleNullable(this object value, double? defaultValue = default(double?))
        {
            if (!IsBlank(value))
            {
                return Convert.ToDouble(value);
            }

            return defaultValue;
        }

        /// <summary>
        /// 変数を符号なし整数に変更
        /// </summary>
        /// <param name="value"></param>
        /// <param name="defaultValue">nullを変わらる時デフォルト値</param>
        /// <returns></returns>
        public static UInt32 ToUInt(this object value, UInt32 defaultValue = 0)
        {
            if (!IsBlank(value))
            {
                // A negative number throws OverflowException rather than wrapping.
                return Convert.ToUInt32(value);
            }

            return defaultValue;
        }

        /// <summary>
        /// 変数をNullable符号なし整数に変更
        /// </summary>
        /// <param name="value"></param>
        /// <param name="defaultValue">nullを変わらる時デフォルト値</param>
        /// <returns></returns>
        public static UInt32? ToUIntNullable(this object value, UInt32? defaultValue = default(UInt32?))
        {
            if (!IsBlank(value))
            {
                return Convert.ToUInt32(value);
            }

            return defaultValue;
        }

        /// <summary>
        /// 変数を長符号なし整数に変更
        /// </summary>
        /// <param name="value"></param>
        /// <param name="defaultValue">nullを変わらる時デフォルト値</param>
        /// <returns></returns>
        public static UInt64 ToULong(this object value, UInt64 defaultValue = 0)
        {
            if (!IsBlank(value))
            {
                return Convert.ToUInt64(value);
            }

            return defaultValue;
        }

        /// <summary>
        /// 変数をNullable長符号なし整数に変更
        /// </summary>
        /// <param name="value"></param>
        /// <param name="defaultValue">nullを変わらる時デフォルト値</param>
        /// <returns></returns>
        public static UInt64? ToULongNullable(this object value, UInt64? defaultValue = default(UInt64?))
        {
            if (!IsBlank(value))
            {
                return Convert.ToUInt64(value);
            }

            return defaultValue;
        }

        /// <summary>
        /// 変数を小数に変更
        /// </summary>
        /// <param name="value"></param>
        /// <param name="defaultValue">nullを変わらる時デフォルト値</param>
        /// <returns></returns>
        public static decimal ToDecimal(this object value, decimal defaultValue = 0)
        {
            if (!IsBlank(value))
            {
                // Text is parsed with the current culture, and a double converts with at most 15
                // significant digits.
                return Convert.ToDecimal(value);
            }

            return defaultValue;
        }

        /// <summary>
        /// 変数をNullable小数に変更
        /// </summary>
        /// <param name="value"></param>
        /// <param name="defaultValue">nullを変わらる時デフォルト値</param>
        /// <returns></returns>
        public static decimal? ToDecimalNullable(this object value, decimal? defaultValue = default(decimal?))
        {
            if (!IsBlank(value))
            {
                return Convert.ToDecimal(value);
            }

            return defaultValue;
        }

        /// <summary>
        /// 変数を日付に変更
        /// </summary>
        /// <param name="value"></param>
        /// <param name="defaultValue">nullを変わらる時デフォルト値</param>
        /// <returns></returns>
        public static DateTime ToDateTime(this object value, DateTime defaultValue = default(DateTime))
        {
            if (!IsBlank(value))
            {
                // Strings are parsed with the current culture's date formats; a number such as a
                // boxed int throws InvalidCastException.
                return Convert.ToDateTime(value);
            }

            return defaultValue;
        }

        /// <summary>
        /// 変数をNullable日付に変更
        /// </summary>
        /// <param name="value"></param>
        /// <param name="defaultValue">nullを変わらる時デフォルト値</param>
        /// <returns></returns>
        public static DateTime? ToDateTimeNullable(this object value, DateTime? defaultValue = default(DateTime?))
        {
            if (!IsBlank(value))
            {
                // The default is null for blank input, which keeps an unset date distinct from
                // DateTime.MinValue, the fallback of ToDateTime.
                return Convert.ToDateTime(value);
            }

            return defaultValue;
        }
    }
}
