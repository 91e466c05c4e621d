/*
 * Reports whether a value can be parsed as int, long, float, double, uint, ulong or decimal. Each
 * type has four overloads. The shorter ones fill in a default NumberStyles and a null provider
 * (meaning the current culture) and forward to the four-argument version. That version rejects
 * null, parses value.ToString() with the matching Parse method inside a try block, and turns any
 * exception into false. Isfew separately reports whether a decimal has a fractional part, using
 * Calculation.Remainder.
 */
using System;
using System.Globalization;

namespace Velmeren.Common.Utility
{
    public class NumberUtility
    {
        /// <summary>
        /// 文字整数に変換できるかどうか判定
        /// </summary>
        /// <param name="value">文字列変数</param>
        /// <returns></returns>
        public static bool IsIntParse(object value)
        {
            // NumberStyles.Integer allows only leading and trailing whitespace and a leading sign.
            // " -42 " passes; "1,000" and "4.0" do not.
            return IsIntParse(value, NumberStyles.Integer, null);
        }

        /// <summary>
        /// 文字整数に変換できるかどうか判定
        /// </summary>
        /// <param name="value">文字列変数</param>
        /// <param name="provider"></param>
        /// <returns></returns>
        public static bool IsIntParse(object value, IFormatProvider provider)
        {
            // The provider supplies culture-specific signs; null falls back to the current
            // culture.
            return IsIntParse(value, NumberStyles.Integer, provider);
        }

        /// <summary>
        /// 文字整数に変換できるかどうか判定
        /// </summary>
        /// <param name="value">文字列変数</param>
        /// <param name="style"></param>
        /// <returns></returns>
        public static bool IsIntParse(object value, NumberStyles style)
        {
            // A style chosen by the caller replaces Integer entirely, so it must include the
            // whitespace or sign flags itself if those should still pass.
            return IsIntParse(value, style, null);
        }

        /// <summary>
        /// 文字整数に変換できるかどうか判定
        /// </summary>
        /// <param name="value">文字列変数</param>
        /// <param name="style"></param>
        /// <param name="provider"></param>
        /// <returns></returns>
        public static bool IsIntParse(object value, NumberStyles style, IFormatProvider provider)
        {
            try
            {
                // Only null is rejected up front. DBNull and other objects are judged by their
                // ToString text, so a boxed 5 passes and DBNull's empty text fails.
                if (value == null)
                {
                    return false;
                }

                // The catch turns every Parse failure into false: FormatException for bad text,
                // OverflowException past the Int32 range (such as "2147483648"), and
                // ArgumentException for an invalid style.
                int result = Int32.Parse(value.ToString(), style, provider);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 文字長整数に変換できるかどうか判定
        /// </summary>
        /// <param name="value">文字列変数</param>
        /// <returns></returns>
        public static bool IsLongParse(object value)
        {
            // Same Integer default, but the wider range means "2147483648" passes here though it
            // fails IsIntParse.
            return IsLongParse(value, NumberStyles.Integer, null);
        }

        /// <summary>
        /// 文字長整数に変換できるかどうか判定
        /// </summary>
        /// <param name="value">文字列変数</param>
        /// <param name="provider"></param>
        /// <returns></returns>
        public static bool IsLongParse(object value, IFormatProvider provider)
        {
            return IsLongParse(value, NumberStyles.Integer, provider);
        }

        /// <summary>
        /// 文字長整数に変換できるかどうか判定
        /// </summary>
        /// <param name="value">文字列変数</param>
        /// <param name="style"></param>
        /// <returns></returns>
        public static bool IsLongParse(object value, NumberStyles style)
        {
            return IsLongParse(value, style, null);
        }

        /// <summary>
        /// 文字長整数に変換できるかどうか判定
        /// </summary>
        /// <param name="value">文字列変数</param>
        /// <param name="style"></param>
        /// <param name="provider"></param>
        /// <returns></returns>
        public static bool IsLongParse(object value, NumberStyles style, IFormatProvider provider)
        {
            try
            {
                if (value == null)
                {
                    return false;
                }

                // Text past about ±9.2e18 throws here, and the catch turns that into false.
                long result = Int64.Parse(value.ToString(), style, provider);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 文字列単精度に変換できるかどうか判定
        /// </summary>
        /// <param name="value">文字列変数</param>
        /// <returns></returns>
        public static bool IsFloatParse(object value)
        {
            // These flags accept whitespace, a leading sign, a decimal point, group separators and
            // an exponent. "-1,234.5e2" passes under a culture with those separators; currency
            // symbols, parentheses and trailing signs do not.
            return IsFloatParse(value,
                NumberStyles.AllowLeadingWhite |
                NumberStyles.AllowTrailingWhite |
                NumberStyles.AllowLeadingSign |
                NumberStyles.AllowDecimalPoint |
                NumberStyles.AllowThousands |
                NumberStyles.AllowExponent, null
                );
        }

        /// <summary>
        /// 文字列単精度に変換できるかどうか判定
        /// </summary>
        /// <param name="value">文字列変数</param>
        /// <param name="provider"></param>
        /// <returns></returns>
        public static bool IsFloatParse(object value, IFormatProvider provider)
        {
            return IsFloatParse(value,
                NumberStyles.AllowLeadingWhite |
                NumberStyles.AllowTrailingWhite |
                NumberStyles.AllowLeadingSign |
                NumberStyles.AllowDecimalPoint |
                NumberStyles.AllowThousands |
                NumberStyles.AllowExponent
                , provider);
        }

        /// <summary>
        /// 文字列単精度に変換できるかどうか判定
        /// </summary>
        /// <param name="value">文字列変数</param>
        /// <param name="style"></param>
        /// <returns></returns>
        public static bool IsFloatParse(object value, NumberStyles style)
        {
            return IsFloatParse(value, style, null);
        }

        /// <summary>
        /// 文字列単精度に変換できるかどうか判定
        /// </summary>
        /// <param name="value">文字列変数</param>
        /// <param name="style"></param>
        /// <param name="provider"></param>
        /// <returns></returns>
        public static bool IsFloatParse(object value, NumberStyles style, IFormatProvider provider)
        {
            try
            {
                if (value == null)
                {
                    return false;
                }

                // The text comes from value.ToString(), which formats a boxed number with the
                // current culture, while parsing uses the given provider. With a provider for
                // another culture, a boxed 1.5 can render with a separator that provider does not
                // read.
                float result = float.Parse(value.ToString(), style, provider);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 文字列倍精度に変換できるかどうか判定
        /// </summary>
        /// <param name="value">文字列変数</param>
        /// <returns></returns>
        public static bool IsDoubleParse(object value)
        {
            // Same style set as IsFloatParse; only the target type's range and precision differ.
            return IsDoubleParse(value,
                NumberStyles.AllowLeadingWhite |
                NumberStyles.AllowTrailingWhite |
                NumberStyles.AllowLeadingSign |
                NumberStyles.AllowDecimalPoint |
                NumberStyles.AllowThousands |
                NumberStyles.AllowExponent
                , null);
        }

        /// <summary>
        /// 文字列倍精度に変換できるかどうか判定
        /// </summary>
        /// <param name="value">文字列変数</param>
        /// <param name="provider"></param>
        /// <returns></returns>
        public static bool IsDoubleParse(object value, IFormatProvider provider)
        {
            return IsDoubleParse(value,
                NumberStyles.AllowLeadingWhite |
                NumberStyles.AllowTrailingWhite |
                NumberStyles.AllowLeadingSign |
                NumberStyles.AllowDecimalPoint |
                NumberStyles.AllowThousands |
                NumberStyles.AllowExponent
                , provider);
        }

        /// <summary>
        /// 文字列倍精度に変換できるかどうか判定
        /// </summary>
        /// <param name="value">文字列変数</param>
        /// <param name="style"></param>
        /// <returns></returns>
        public static bool IsDoubleParse(object value, NumberStyles style)
        {
            return IsDoubleParse(value, style, null);
        }

        /// <summary>
        /// 文字列倍精度に変換できるかどうか判定
        /// </summary>
        /// <param name="value">文字列変数</param>
        /// <param name="style"></param>
        /// <param name="provider"></param>
        /// <returns></returns>
        public static bool IsDoubleParse(object value, NumberStyles style, IFormatProvider provider)
        {
            try
            {
                if (value == null)
                {
                    return false;
                }

                double result = double.Parse(value.ToString(), style, provider);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 文字列符号なし整数に変換できるかどうか判定
        /// </summary>
        /// <param name="value">文字列変数</param>
        /// <returns></returns>
        public static bool IsUIntParse(object value)
        {
            // Integer style reads a leading minus, so "-1" parses as text but overflows the
            // unsigned range and yields false, while "-0" still passes as 0.
            return IsUIntParse(value, NumberStyles.Integer, null);
        }

        /// <summary>
        /// 文字列符号なし整数に変換できるかどうか判定
        /// </summary>
        /// <param name="value">文字列変数</param>
        /// <param name="provider"></param>
        /// <returns></returns>
        public static bool IsUIntParse(object value, IFormatProvider provider)
        {
            return IsUIntParse(value, NumberStyles.Integer, provider);
        }

        /// <summary>
        /// 文字列符号なし整数に変換できるかどうか判定
        /// </summary>
        /// <param name="value">文字列変数</param>
        /// <param name="style"></param>
        /// <returns></returns>
        public static bool IsUIntParse(object value, NumberStyles style)
        {
            return IsUIntParse(value, style, null);
        }

        /// <summary>
        /// 文字列符号なし整数に変換できるかどうか判定
        /// </summary>
        /// <param name="value">文字列変数</param>
        /// <param name="style"></param>
        /// <param name="provider"></param>
        /// <returns></returns>
        public static bool IsUIntParse(object value, NumberStyles style, IFormatProvider provider)
        {
            try
            {
                if (value == null)
                {
                    return false;
                }

                uint result = UInt32.Parse(value.ToString(), style, provider);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 文字列長符号なし整数に変換できるかどうか判定
        /// </summary>
        /// <param name="value">文字列変数</param>
        /// <returns></returns>
        public static bool IsULongParse(object value)
        {
            // Same rules as IsUIntParse, over the wider UInt64 range of up to about 1.8e19.
            return IsULongParse(value, NumberStyles.Integer, null);
        }

        /// <summary>
        /// 文字列長符号なし整数に変換できるかどうか判定
        /// </summary>
        /// <param name="value">文字列変数</param>
        /// <param name="provider"></param>
        /// <returns></returns>
        public static bool IsULongParse(object value, IFormatProvider provider)
        {
            return IsULongParse(value, NumberStyles.Integer, provider);
        }

        /// <summary>
        /// 文字列長符号なし整数に変換できるかどうか判定
        /// </summary>
        /// <param name="value">文字列変数</param>
        /// <param name="style"></param>
        /// <returns></returns>
        public static bool IsULongParse(object value, NumberStyles style)
        {
            return IsULongParse(value, style, null);
        }

        /// <summary>
        /// 文字列長符号なし整数に変換できるかどうか判定
        /// </summary>
        /// <param name="value">文字列変数</param>
        /// <param name="style"></param>
        /// <param name="provider"></param>
        /// <returns></returns>
        public static bool IsULongParse(object value, NumberStyles style, IFormatProvider provider)
        {
            try
            {
                if (value == null)
                {
                    return false;
                }

                ulong result = UInt64.Parse(value.ToString(), style, provider);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 文字列小数に変換できるかどうか判定
        /// </summary>
        /// <param name="value">文字列変数</param>
        /// <returns></returns>
        public static bool IsDecimalParse(object value)
        {
            // NumberStyles.Number allows whitespace, a leading or trailing sign, a decimal point
            // and group separators, but no exponent. "1,000.50" and "5-" pass; "1e3" fails.
            return IsDecimalParse(value, NumberStyles.Number, null);
        }

        /// <summary>
        /// 文字列小数に変換できるかどうか判定
        /// </summary>
        /// <param name="value">文字列変数</param>
        /// <param name="provider"></param>
        /// <returns></returns>
        public static bool IsDecimalParse(object value, IFormatProvider provider)
        {
            return IsDecimalParse(value, NumberStyles.Number, provider);
        }

        /// <summary>
        /// 文字列小数に変換できるかどうか判定
        /// </summary>
        /// <param name="value">文字列変数</param>
        /// <param name="style"></param>
        /// <returns></returns>
        public static bool IsDecimalParse(object value, NumberStyles style)
        {
            return IsDecimalParse(value, style, null);
        }

        /// <summary>
        /// 文字列小数に変換できるかどうか判定
        /// </summary>
        /// <param name="value">文字列変数</param>
        /// <param name="style"></param>
        /// <param name="provider"></param>
        /// <returns></returns>
        public static bool IsDecimalParse(object value, NumberStyles style, IFormatProvider provider)
        {
            try
            {
                if (value == null)
                {
                    return false;
                }

                // A value beyond about ±7.9e28 throws OverflowException, which becomes false.
                decimal result = decimal.Parse(value.ToString(), style, provider);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 小数点かどうか判定
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool Isfew(decimal value)
        {
            // This binds to the decimal Remainder overload, and the divisor 1 is never zero, so
            // the zero guard has no effect. A fractional part leaves a non-zero remainder: 2.5
            // gives 0.5 and -2.5 gives -0.5, both true. 2.000 gives 0.000, which equals 0, so
            // trailing zeros alone do not count as fractional.
            return Calculation.Remainder(value, 1, true) != 0;
        }
    }
}
