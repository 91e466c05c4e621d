/*
 * Exercises the Calculation helpers, which take object operands (numbers, numeric strings, null or
 * DBNull) and return decimals. The first test runs a whole invoice line through them. The others
 * pin down the rules that follow from that: a blank operand (null, DBNull, empty or whitespace
 * string) counts as zero, and a zero divisor yields zero. A trailing false argument turns the
 * blank rule into an ArgumentNullException. On Divide and Remainder, an earlier false flag turns
 * the zero-divisor rule into a DivideByZeroException. Further tests cover midpoint rounding modes,
 * ceiling and floor at a decimal precision, and Pow.
 */
using System;
using Velmeren.Common.Utility;
using Xunit;

namespace Velmeren.Tests.Common
{
    public class CalculationTests
    {
        [Fact]
        public void ProgramTotalsAnInvoiceLine()
        {
            // The price arrives as text and the discount as DBNull, so conversion runs inside the
            // arithmetic: "1280" parses to 1280 and DBNull counts as zero.
            object price = "1280", quantity = 3, discount = DBNull.Value;

            // 1280 × 3 = 3840, less a zero discount, gives 3840.
            decimal amount = Calculation.Subtract(Calculation.Multiply(price, quantity), discount);
            // 3840 × 0.08 = 307.2, floored at 0 decimal places to 307.
            decimal tax = Calculation.Floor(Calculation.Multiply(amount, 0.08m), 0);
            // (3840 + 307) / 7 = 4147 / 7 = 592.4285…, rounded to 2 places gives 592.43.
            decimal unit = Calculation.Round(Calculation.Divide(amount + tax, 7), 2);

            Assert.Equal(3840m, amount);
            Assert.Equal(307m, tax);
            Assert.Equal(592.43m, unit);
            // 307 / 3840 = 0.07994…, which is 7.994 as a percent and rounds to 8.0 at one place;
            // decimal equality treats 8.0 and 8 as equal.
            Assert.Equal(8m, Calculation.Round(Calculation.ConvertNumberToPercent(Calculation.Divide(tax, amount)), 1));
        }

        [Fact]
        public void BlankOperandsCountAsZero()
        {
            Assert.Equal(5m, Calculation.Add(null, "5"));
            // DBNull becomes 0, and 0 − 5 gives −5.
            Assert.Equal(-5m, Calculation.Subtract(DBNull.Value, 5));
            Assert.Equal(0m, Calculation.Multiply(" ", 7));
            // The blank operand becomes 0 before comparing, so Min returns 0 rather than ignoring
            // it and returning 3; Max below likewise returns 0 over −3.
            Assert.Equal(0m, Calculation.Min(null, 3));
            Assert.Equal(0m, Calculation.Max("", -3));
            // Abs parses the string before taking the magnitude.
            Assert.Equal(3m, Calculation.Abs("-3"));
            Assert.Equal(0m, Calculation.Negate(null));
            Assert.Equal(0m, Calculation.Round(null, 2));
            Assert.Equal(0m, Calculation.Ceiling(null, 2));
            Assert.Equal(0m, Calculation.Floor(DBNull.Value, 2));
            Assert.Equal(0m, Calculation.ConvertNumberToPercent(null));
            // The text is read as a percent, so 12.5 / 100 = 0.125.
            Assert.Equal(0.125m, Calculation.ConvertPercentToNumber("12.5"));
        }

        [Fact]
        public void BlankOperandThrowsWhenNullCastZeroIsOff()
        {
            // ParamName identifies which operand was blank, here the second.
            Assert.Equal("value2", Assert.Throws<ArgumentNullException>(() => Calculation.Add(1, null, false)).ParamName);
            // A whitespace string is blank too, and is reported as the first operand.
            Assert.Equal("value1", Assert.Throws<ArgumentNullException>(() => Calculation.Max(" ", 1, false)).ParamName);
            Assert.Throws<ArgumentNullException>(() => Calculation.Subtract(1, DBNull.Value, false));
            Assert.Throws<ArgumentNullException>(() => Calculation.Multiply(null, 1, false));
            // The third argument keeps zero-divisor-as-zero on, yet a blank divisor with the blank
            // flag off still raises ArgumentNullException.
            Assert.Throws<ArgumentNullException>(() => Calculation.Divide(1, null, true, false));
            Assert.Throws<ArgumentNullException>(() => Calculation.Remainder(null, 1, true, false));
            Assert.Throws<ArgumentNullException>(() => Calculation.Min(1, "", false));
            Assert.Throws<ArgumentNullException>(() => Calculation.Round(null, 2, false));
            // The overload that takes an explicit MidpointRounding also accepts the blank flag.
            Assert.Throws<ArgumentNullException>(() => Calculation.Round(null, 2, MidpointRounding.ToEven, false));
            Assert.Throws<ArgumentNullException>(() => Calculation.Floor(null, 2, false));
            Assert.Throws<ArgumentNullException>(() => Calculation.Ceiling(null, 2, false));
            Assert.Throws<ArgumentNullException>(() => Calculation.Abs(null, false));
            Assert.Throws<ArgumentNullException>(() => Calculation.Negate(null, false));
            Assert.Throws<ArgumentNullException>(() => Calculation.ConvertNumberToPercent(null, false));
            Assert.Throws<ArgumentNullException>(() => Calculation.ConvertPercentToNumber(null, false));
        }

        [Fact]
        public void DivisionByZeroGivesZeroUnlessAsked()
        {
            // By default, a zero divisor yields 0 instead of throwing.
            Assert.Equal(0m, Calculation.Divide(10m, 0m));
            // A blank divisor becomes 0 first, then the zero-division rule returns 0.
            Assert.Equal(0m, Calculation.Divide("10", null));
            Assert.Equal(0m, Calculation.Remainder(10m, 0m));
            Assert.Equal(0m, Calculation.Remainder("10", " "));
            // Passing false as the third argument makes a zero divisor throw.
            Assert.Throws<DivideByZeroException>(() => Calculation.Divide(10m, 0m, false));
            // A divisor given as the string "0" counts as zero division just like a numeric zero.
            Assert.Throws<DivideByZeroException>(() => Calculation.Divide("10", "0", false));
            Assert.Throws<DivideByZeroException>(() => Calculation.Remainder("10", 0, false));
            Assert.Equal(2.5m, Calculation.Divide("5", "2"));
            // The remainder keeps the dividend's sign, as C#'s % operator does: −7 % 3 = −1.
            Assert.Equal(-1m, Calculation.Remainder(-7, 3));
        }

        [Theory]
        [InlineData("2.5", 0, MidpointRounding.AwayFromZero, "3")]
        [InlineData("2.5", 0, MidpointRounding.ToEven, "2")]
        [InlineData("-2.345", 2, MidpointRounding.AwayFromZero, "-2.35")]
        [InlineData("2.345", 2, MidpointRounding.ToEven, "2.34")]
        public void RoundFollowsTheMode(string value, int precision, MidpointRounding mode, string expected)
        {
            // With ToEven, 2.5 goes to 2 and 2.345 to 2.34; with AwayFromZero, 2.5 goes to 3 and
            // −2.345 to −2.35.
            Assert.Equal(decimal.Parse(expected), Calculation.Round(value, precision, mode));
            // The two-argument Round is checked only on AwayFromZero rows, which pins its default
            // midpoint handling to AwayFromZero for both decimal and string input.
            if (mode == MidpointRounding.AwayFromZero)
            {
                Assert.Equal(decimal.Parse(expected), Calculation.Round(decimal.Parse(value), precision));
                Assert.Equal(decimal.Parse(expected), Calculation.Round(value, precision));
            }
        }

        [Theory]
        [InlineData("1.231", 2, "1.24", "1.23")]
        [InlineData("-1.239", 2, "-1.23", "-1.24")]
        [InlineData("1.5", 0, "2", "1")]
        [InlineData("1.2", 28, "1.2", "1.2")]
        public void CeilingAndFloorAtAPrecision(string value, int precision, string ceiling, string floor)
        {
            // Ceiling moves toward positive infinity at the given place (−1.239 → −1.23) and Floor
            // toward negative infinity (−1.239 → −1.24); precision 28, the largest decimal scale,
            // leaves 1.2 unchanged.
            Assert.Equal(decimal.Parse(ceiling), Calculation.Ceiling(decimal.Parse(value), precision));
            Assert.Equal(decimal.Parse(floor), Calculation.Floor(value, precision));
        }

        [Theory]
        [InlineData(-1)]
        [InlineData(29)]
        public void CeilingAndFloorRejectPrecisionOutsideDecimalScale(int precision)
        {
            // Precisions outside 0..28 raise ArgumentOutOfRangeException for both directions.
            Assert.Throws<ArgumentOutOfRangeException>(() => Calculation.Ceiling(1m, precision));
            Assert.Throws<ArgumentOutOfRangeException>(() => Calculation.Floor(1m, precision));
        }

        [Fact]
        public void PowMultipliesRepeatedly()
        {
            // 2^10 = 1024, and an exponent of 0 gives 1.
            Assert.Equal(1024m, Calculation.Pow(2, 10));
            Assert.Equal(1m, Calculation.Pow(5, 0));
        }
    }
}
