/*
 * Decimal arithmetic helpers. Most operations have two overloads: a decimal one that does the
 * math, and an object one that normalizes loosely typed input and then delegates to it. The object
 * overloads use ConvertUtility.IsBlank to spot null, DBNull or whitespace input. By default
 * (nullCastZero true) such input becomes 0 through ConvertUtility.ToDecimal; with nullCastZero
 * false they throw ArgumentNullException naming the blank argument. Division and remainder also
 * return 0 for a zero divisor unless divideByZero is false. Ceiling and Floor scale by a power of
 * ten from Pow, so their precision is limited to decimal's 0..28 scale.
 */
using System;

namespace Velmeren.Common.Utility
{
    /// <summary>
    /// All members are static and share no state, so no call depends on an earlier one.
    /// </summary>
    public class Calculation
    {
        /// <summary>
        /// 加算
        /// </summary>
        /// <param name="value1"></param>
        /// <param name="value2"></param>
        /// <returns></returns>
        public static decimal Add(decimal value1, decimal value2)
        {
            // Decimal arithmetic is always checked: a sum beyond about ±7.9e28 throws
            // OverflowException rather than wrapping.
            return value1 + value2;
        }

        /// <summary>
        /// 加算
        /// </summary>
        /// <param name="value1"></param>
        /// <param name="value2"></param>
        /// <param name="nullCastZero"></param>
        /// <returns></returns>
        public static decimal Add(object value1, object value2, bool nullCastZero = true)
        {
            // The blank checks run only in strict mode. In the default mode a blank input falls
            // through, and ToDecimal's fallback of 0 replaces it, so Add(null, "5") returns 5.
            if (!nullCastZero)
            {
                // value1 is checked first, so when both arguments are blank the exception names
                // value1.
                if (ConvertUtility.IsBlank(value1))
                {
                    throw new ArgumentNullException("value1");
                }
                if (ConvertUtility.IsBlank(value2))
                {
                    throw new ArgumentNullException("value2");
                }
            }

            // A value that is not blank but not numeric fails whatever nullCastZero is.
            // Convert.ToDecimal throws FormatException for a string such as "abc" and
            // InvalidCastException for a type such as DateTime.
            return Add(ConvertUtility.ToDecimal(value1, 0), ConvertUtility.ToDecimal(value2, 0));
        }

        /// <summary>
        /// 減算
        /// </summary>
        /// <param name="value1"></param>
        /// <param name="value2"></param>
        /// <returns></returns>
        public static decimal Subtract(decimal value1, decimal value2)
        {
            return value1 - value2;
        }

        /// <summary>
        /// 減算
        /// </summary>
        /// <param name="value1"></param>
        /// <param name="value2"></param>
        /// <param name="nullCastZero"></param>
        /// <returns></returns>
        public static decimal Subtract(object value1, object value2, bool nullCastZero = true)
        {
            // Strict and lenient modes work as in Add; by default Subtract(null, 3) becomes 0 - 3
            // = -3.
            if (!nullCastZero)
            {
                if (ConvertUtility.IsBlank(value1))
                {
                    throw new ArgumentNullException("value1");
                }
                if (ConvertUtility.IsBlank(value2))
                {
                    throw new ArgumentNullException("value2");
                }
            }

            return Subtract(ConvertUtility.ToDecimal(value1, 0), ConvertUtility.ToDecimal(value2, 0));
        }

        /// <summary>
        /// 乗算
        /// </summary>
        /// <param name="value1"></param>
        /// <param name="value2"></param>
        /// <returns></returns>
        public static decimal Multiply(decimal value1, decimal value2)
        {
            return value1 * value2;
        }

        /// <summary>
        /// 乗算
        /// </summary>
        /// <param name="value1"></param>
        /// <param name="value2"></param>
        /// <param name="nullCastZero"></param>
        /// <returns></returns>
        public static decimal Multiply(object value1, object value2, bool nullCastZero = true)
        {
            // In the default mode a blank factor becomes 0, so Multiply(null, 7) returns 0 instead
            // of failing.
            if (!nullCastZero)
            {
                if (ConvertUtility.IsBlank(value1))
                {
                    throw new ArgumentNullException("value1");
                }
                if (ConvertUtility.IsBlank(value2))
                {
                    throw new ArgumentNullException("value2");
                }
            }

            return Multiply(ConvertUtility.ToDecimal(value1, 0), ConvertUtility.ToDecimal(value2, 0));
        }

        /// <summary>
        /// 除算
        /// </summary>
        /// <param name="value1"></param>
        /// <param name="value2"></param>
        /// <param name="divideByZero"></param>
        /// <returns></returns>
        public static decimal Divide(decimal value1, decimal value2, bool divideByZero = true)
        {
            // With divideByZero true (the default), a zero divisor yields 0 instead of an
            // exception, so Divide(5, 0) returns 0. The test compares by value, so 0.00m also
            // counts as zero.
            if (divideByZero && value2 == 0)
            {
                return 0;
            }
            // A zero divisor reaches this line only when divideByZero is false, and then decimal
            // division throws DivideByZeroException. Results are limited to decimal's 28–29
            // significant digits: 1 / 3 gives 0.3333333333333333333333333333.
            return value1 / value2;
        }

        /// <summary>
        /// 除算
        /// </summary>
        /// <param name="value1"></param>
        /// <param name="value2"></param>
        /// <returns></returns>
        public static decimal Divide(object value1, object value2)
        {
            // Both flags default to true: blank inputs become 0 and a zero divisor yields 0, so
            // Divide("8", null) returns 0 rather than throwing.
            return Divide(value1, value2, true, true);
        }

        /// <summary>
        /// 除算
        /// </summary>
        /// <param name="value1"></param>
        /// <param name="value2"></param>
        /// <param name="divideByZero"></param>
        /// <returns></returns>
        public static decimal Divide(object value1, object value2, bool divideByZero)
        {
            // Blank handling stays lenient while the caller chooses the zero-divisor behaviour.
            // Divide(null, "4", false) is 0 / 4 = 0, but Divide("4", null, false) throws
            // DivideByZeroException because the blank divisor became 0.
            return Divide(value1, value2, divideByZero, true);
        }

        /// <summary>
        /// 除算
        /// </summary>
        /// <param name="value1"></param>
        /// <param name="value2"></param>
        /// <param name="divideByZero"></param>
        /// <param name="nullCastZero"></param>
        /// <returns></returns>
        public static decimal Divide(object value1, object value2, bool divideByZero, bool nullCastZero)
        {
            // The blank checks come before conversion, so in strict mode a blank divisor raises
            // ArgumentNullException before the zero-divisor rule is reached.
            if (!nullCastZero)
            {
                if (ConvertUtility.IsBlank(value1))
                {
                    throw new ArgumentNullException("value1");
                }
                if (ConvertUtility.IsBlank(value2))
                {
                    throw new ArgumentNullException("value2");
                }
            }

            return Divide(ConvertUtility.ToDecimal(value1, 0), ConvertUtility.ToDecimal(value2, 0), divideByZero);
        }

        /// <summary>
        /// 剰余
        /// </summary>
        /// <param name="value1"></param>
        /// <param name="value2"></param>
        /// <param name="divideByZero"></param>
        /// <returns></returns>
        public static decimal Remainder(decimal value1, decimal value2, bool divideByZero = true)
        {
            // Same zero-divisor rule as Divide: by default Remainder(7, 0) returns 0.
            if (divideByZero && value2 == 0)
            {
                return 0;
            }
            // The result takes the sign of the dividend: 7 % 3 = 1, -7 % 3 = -1, 7 % -3 = 1.
            // Fractions work too: 5.5 % 2 = 1.5.
            return value1 % value2;
        }

        /// <summary>
        /// 剰余
        /// </summary>
        /// <param name="value1"></param>
        /// <param name="value2"></param>
        /// <returns></returns>
        public static decimal Remainder(object value1, object value2)
        {
            // Lenient on both counts, like the two-argument Divide.
            return Remainder(value1, value2, true, true);
        }

        /// <summary>
        /// 剰余
        /// </summary>
        /// <param name="value1"></param>
        /// <param name="value2"></param>
        /// <param name="divideByZero"></param>
        /// <returns></returns>
        public static decimal Remainder(object value1, object value2, bool divideByZero)
        {
            // Blank inputs still become 0 here, so a blank divisor falls under the divideByZero
            // rule.
            return Remainder(value1, value2, divideByZero, true);
        }

        /// <summary>
        /// 剰余
        /// </summary>
        /// <param name="value1"></param>
        /// <param name="value2"></param>
        /// <param name="divideByZero"></param>
        /// <param name="nullCastZero"></param>
        /// <returns></returns>
        public static decimal Remainder(object value1, object value2, bool divideByZero, bool nullCastZero)
        {
            if (!nullCastZero)
            {
                if (ConvertUtility.IsBlank(value1))
                {
                    throw new ArgumentNullException("value1");
                }
                if (ConvertUtility.IsBlank(value2))
                {
                    throw new ArgumentNullException("value2");
                }
            }

            return Remainder(ConvertUtility.ToDecimal(value1, 0), ConvertUtility.ToDecimal(value2, 0), divideByZero);
        }

        /// <summary>
        /// 数値→パーセント単位
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static decimal ConvertNumberToPercent(decimal value)
        {
            // 0.125 becomes 12.5. The scale of the input is kept, so 0.10m becomes 10.00m.
            return value * 100;
        }

        /// <summary>
        /// 数値→パーセント単位
        /// </summary>
        /// <param name="value"></param>
        /// <param name="nullCastZero"></param>
        /// <returns></returns>
        public static decimal ConvertNumberToPercent(object value, bool nullCastZero = true)
        {
            // Strict mode applies to the single argument; by default a blank value converts to 0
            // and the method returns 0.
            if (!nullCastZero && ConvertUtility.IsBlank(value))
            {
                throw new ArgumentNullException("value");
            }

            return ConvertNumberToPercent(ConvertUtility.ToDecimal(value, 0));
        }

        /// <summary>
        /// パーセント単位→数値
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static decimal ConvertPercentToNumber(decimal value)
        {
            // Inverse of ConvertNumberToPercent: 12.5 becomes 0.125.
            return value / 100;
        }

        /// <summary>
        /// パーセント単位→数値
        /// </summary>
        /// <param name="value"></param>
        /// <param name="nullCastZero"></param>
        /// <returns></returns>
        public static decimal ConvertPercentToNumber(object value, bool nullCastZero = true)
        {
            if (!nullCastZero && ConvertUtility.IsBlank(value))
            {
                throw new ArgumentNullException("value");
            }

            return ConvertPercentToNumber(ConvertUtility.ToDecimal(value, 0));
        }

        /// <summary>
        /// 累乗
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public static decimal Pow(decimal x, int y)
        {
            // Starting from 1 makes y = 0 return 1. The loop handles only non-negative exponents,
            // so any negative y also returns 1.
            decimal result = 1;
            for (int i = 0; i < y; i++)
            {
                // Repeated multiplication: Pow(10, 3) is 1 × 10 × 10 × 10 = 1000. A result beyond
                // decimal's range throws OverflowException; 10 to the 28th, the largest power
                // Ceiling and Floor ask for, still fits.
                result *= x;
            }
            return result;
        }

        /// <summary>
        /// まるめ
        /// </summary>
        /// <param name="value"></param>
        /// <param name="precision"></param>
        /// <param name="mode"></param>
        /// <returns></returns>
        public static decimal Round(decimal value, int precision, MidpointRounding mode = MidpointRounding.AwayFromZero)
        {
            // AwayFromZero is the default here, not Math.Round's own default of ToEven.
            // Round(2.5m, 0) gives 3 and Round(-2.5m, 0) gives -3, where ToEven would give 2 and
            // -2. Math.Round throws ArgumentOutOfRangeException for a precision outside 0..28.
            return Math.Round(value, precision, mode);
        }

        /// <summary>
        /// まるめ
        /// </summary>
        /// <param name="value"></param>
        /// <param name="precision"></param>
        /// <param name="nullCastZero"></param>
        /// <returns></returns>
        public static decimal Round(object value, int precision, bool nullCastZero = true)
        {
            // Fixes the mode to AwayFromZero, so callers can pass nullCastZero without naming a
            // mode.
            return Round(value, precision, MidpointRounding.AwayFromZero, nullCastZero);
        }

        /// <summary>
        /// まるめ
        /// </summary>
        /// <param name="value"></param>
        /// <param name="precision"></param>
        /// <param name="mode"></param>
        /// <param name="nullCastZero"></param>
        /// <returns></returns>
        public static decimal Round(object value, int precision, MidpointRounding mode, bool nullCastZero = true)
        {
            if (!nullCastZero && ConvertUtility.IsBlank(value))
            {
                throw new ArgumentNullException("value");
            }
            return Round(ConvertUtility.ToDecimal(value, 0), precision, mode);
        }

        /// <summary>
        /// 切り上げ
        /// </summary>
        /// <param name="value"></param>
        /// <param name="precision"></param>
        /// <returns></returns>
        public static decimal Ceiling(decimal value, int precision)
        {
            // The 0..28 range matches decimal's maximum scale and keeps Pow(10, precision) within
            // range; anything else throws before any arithmetic.
            if (precision < 0 || 28 < precision)
            {
                throw new ArgumentOutOfRangeException("value");
            }
            if (precision == 0)
            {
                return Math.Ceiling(value);
            }
            else
            {
                // pow is 10 to the precision, for example 100 when precision is 2.
                decimal pow = Pow(10, precision);
                // The wanted digits are shifted left of the point, rounded toward positive
                // infinity, then shifted back. Ceiling(1.231m, 2) goes 123.1 → 124 → 1.24, and
                // Ceiling(-1.239m, 2) goes -123.9 → -123 → -1.23. value * pow throws
                // OverflowException when the scaled value leaves decimal range, for example 1e20
                // with precision 10.
                return Math.Ceiling(value * pow) / pow;
            }
        }

        /// <summary>
        /// 切り上げ
        /// </summary>
        /// <param name="value"></param>
        /// <param name="precision"></param>
        /// <param name="nullCastZero"></param>
        /// <returns></returns>
        public static decimal Ceiling(object value, int precision, bool nullCastZero = true)
        {
            if (!nullCastZero && ConvertUtility.IsBlank(value))
            {
                throw new ArgumentNullException("value");
            }
            return Ceiling(ConvertUtility.ToDecimal(value, 0), precision);
        }

        /// <summary>
        /// 切り捨て
        /// </summary>
        /// <param name="value"></param>
        /// <param name="precision"></param>
        /// <returns></returns>
        public static decimal Floor(decimal value, int precision)
        {
            // Same 0..28 limit as Ceiling.
            if (precision < 0 || 28 < precision)
            {
                throw new ArgumentOutOfRangeException("value");
            }
            if (precision == 0)
            {
                return Math.Floor(value);
            }
            else
            {
                decimal pow = Pow(10, precision);
                // Rounds toward negative infinity after scaling. Floor(1.239m, 2) goes 123.9 → 123
                // → 1.23, while Floor(-1.231m, 2) goes -123.1 → -124 → -1.24, so negative values
                // move away from zero.
                return Math.Floor(value * pow) / pow;
            }
        }

        /// <summary>
        /// 切り捨て
        /// </summary>
        /// <param name="value"></param>
        /// <param name="precision"></param>
        /// <param name="nullCastZero"></param>
        /// <returns></returns>
        public static decimal Floor(object value, int precision, bool nullCastZero = true)
        {
            if (!nullCastZero && ConvertUtility.IsBlank(value))
            {
                throw new ArgumentNullException("value");
            }
            return Floor(ConvertUtility.ToDecimal(value, 0), precision);
        }

        /// <summary>
        /// 絶対値
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static decimal Abs(decimal value)
        {
            return Math.Abs(value);
        }

        /// <summary>
        /// 絶対値
        /// </summary>
        /// <param name="value"></param>
        /// <param name="nullCastZero"></param>
        /// <returns></returns>
        public static decimal Abs(object value, bool nullCastZero = true)
        {
            if (!nullCastZero && ConvertUtility.IsBlank(value))
            {
                throw new ArgumentNullException("value");
            }
            return Abs(ConvertUtility.ToDecimal(value, 0));
        }

        /// <summary>
        /// 正負反転
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static decimal Negate(decimal value)
        {
            // Only the sign flips; Negate(0) is still 0.
            return decimal.Negate(value);
        }

        /// <summary>
        /// 正負反転
        /// </summary>
        /// <param name="value"></param>
        /// <param name="nullCastZero"></param>
        /// <returns></returns>
        public static decimal Negate(object value, bool nullCastZero = true)
        {
            if (!nullCastZero && ConvertUtility.IsBlank(value))
            {
                throw new ArgumentNullException("value");
            }
            return Negate(ConvertUtility.ToDecimal(value, 0));
        }

        /// <summary>
        /// 小さい値
        /// </summary>
        /// <param name="value1"></param>
        /// <param name="value2"></param>
        /// <returns></returns>
        public static decimal Min(decimal value1, decimal value2)
        {
            return Math.Min(value1, value2);
        }

        /// <summary>
        /// 小さい値
        /// </summary>
        /// <param name="value1"></param>
        /// <param name="value2"></param>
        /// <param name="nullCastZero"></param>
        /// <returns></returns>
        public static decimal Min(object value1, object value2, bool nullCastZero = true)
        {
            // In the default mode a blank side becomes 0 before comparing, so Min(null, 5) returns
            // 0 while Min(null, -3) returns -3.
            if (!nullCastZero)
            {
                if (ConvertUtility.IsBlank(value1))
                {
                    throw new ArgumentNullException("value1");
                }
                if (ConvertUtility.IsBlank(value2))
                {
                    throw new ArgumentNullException("value2");
                }
            }

            return Min(ConvertUtility.ToDecimal(value1, 0), ConvertUtility.ToDecimal(value2, 0));
        }

        /// <summary>
        /// 大きい値
        /// </summary>
        /// <param name="value1"></param>
        /// <param name="value2"></param>
        /// <returns></returns>
        public static decimal Max(decimal value1, decimal value2)
        {
            return Math.Max(value1, value2);
        }

        /// <summary>
        /// 大きい値
        /// </summary>
        /// <param name="value1"></param>
        /// <param name="value2"></param>
        /// <param name="nullCastZero"></param>
        /// <returns></returns>
        public static decimal Max(object value1, object value2, bool nullCastZero = true)
        {
            // Blank sides become 0 as in Min, so Max(null, -3) returns 0.
            if (!nullCastZero)
            {
                if (ConvertUtility.IsBlank(value1))
                {
                    throw new ArgumentNullException("value1");
                }
                if (ConvertUtility.IsBlank(value2))
                {
                    throw new ArgumentNullException("value2");
                }
            }

            return Max(ConvertUtility.ToDecimal(value1, 0), ConvertUtility.ToDecimal(value2, 0));
        }
    }
}
