/*
 * Tests the conversion and check helpers. These cover the To… extension methods on object,
 * ConvertUtility's blank, empty and numeric checks and its EqualsTo… comparisons, and
 * NumberUtility's parse checks with per-type styles. They also cover ArrayUtility checks on 1D
 * arrays and 2D rows, and Compare, which orders null before any value. A shared set of blank
 * values is run through every conversion to confirm that each one returns the default supplied by
 * the caller. Non-blank input that cannot convert is shown to throw rather than fall back to that
 * default.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Velmeren.Common.Utility;
using Xunit;

namespace Velmeren.Tests.Common
{
    public class ConvertTests
    {
        /// <summary>
        /// All four values are treated as blank, so every assertion in BlankInputGivesTheDefault
        /// expects the supplied default, or null from nullable conversions.
        /// </summary>
        public static TheoryData<object> Blanks => new TheoryData<object> { null, DBNull.Value, "", "  " };

        [Fact]
        public void ProgramChecksAndConvertsARow()
        {
            // The row holds a padded number, a DBNull and non-numeric text.
            object[] row = { " 12 ", DBNull.Value, "abc" };

            // The row is not blank because at least one field has content.
            Assert.False(ArrayUtility.Is1DArrayBlank(row));
            // Surrounding spaces are accepted, so " 12 " parses as an int.
            Assert.True(NumberUtility.IsIntParse(row[0]));
            Assert.False(ConvertUtility.IsNumeric(row[2]));
            int quantity = row[0].ToInt();
            Assert.Equal(12, quantity);
            // DBNull gives null from the nullable conversion rather than 0.
            Assert.Null(row[1].ToIntNullable());
            Assert.True(Compare.IsSmall(quantity, 20));
        }

        [Theory]
        [MemberData(nameof(Blanks))]
        public void BlankInputGivesTheDefault(object value)
        {
            // Even a whitespace-only string is replaced by the default, so blank input never comes
            // back as itself.
            Assert.Equal("d", value.ToString("d"));
            Assert.Equal(7, value.ToInt(7));
            Assert.Equal(7L, value.ToLong(7));
            Assert.Equal(1.5m, value.ToDecimal(1.5m));
            Assert.Null(value.ToDecimalNullable());
            Assert.Null(value.ToDateTimeNullable());
            Assert.True(value.ToBoolean(true));
            Assert.True(ConvertUtility.IsBlank(value));
            Assert.False(ConvertUtility.IsNumeric(value));
        }

        [Fact]
        public void ExtensionFormConvertsValuesAndEnums()
        {
            object text = "1.25";
            Assert.Equal(1.25m, text.ToDecimal());
            Assert.Equal(1.25, text.ToDouble());
            Assert.Equal(1.25f, text.ToFloatNullable());
            // Non-blank input ignores the default "x".
            Assert.Equal("1.25", text.ToString("x"));
            // An enum converts to its underlying value, so Monday gives 1.
            Assert.Equal(1, DayOfWeek.Monday.ToInt());
            // A boxed double of 2.5 converts to 2.
            Assert.Equal(2, ((object)2.5).ToInt());
            Assert.Equal(42u, ((object)"42").ToUInt());
            Assert.Equal(42ul, ((object)42L).ToULongNullable());
            Assert.Equal(new DateTime(2024, 3, 5), ((object)new DateTime(2024, 3, 5)).ToDateTime());
        }

        [Theory]
        [InlineData("abc", typeof(FormatException))]
        [InlineData("-1", typeof(OverflowException))]
        public void BadInputThrows(string value, Type exception)
        {
            // Only blanks fall back to a default: unreadable text throws FormatException, and a
            // negative value for an unsigned target throws OverflowException.
            Assert.Throws(exception, () => value.ToUInt());
        }

        [Theory]
        [InlineData(" ", false, true)]
        [InlineData("", true, true)]
        [InlineData("x", false, false)]
        public void EmptyDiffersFromBlankOnlyForWhitespace(string value, bool empty, bool blank)
        {
            // Whitespace is blank but not empty; only "" is both.
            Assert.Equal(empty, ConvertUtility.IsEmpty(value));
            Assert.Equal(blank, ConvertUtility.IsBlank(value));
        }

        [Theory]
        [InlineData("-1,234.5", true)]
        [InlineData("1e3", false)]
        [InlineData(3, true)]
        [InlineData((byte)3, false)]
        public void IsNumericAcceptsNumberStringsAndNumericTypes(object value, bool expected)
        {
            // Sign, thousands separator and decimal point are accepted, an exponent is not, and a
            // boxed int counts as numeric while a boxed byte does not.
            Assert.Equal(expected, ConvertUtility.IsNumeric(value));
        }

        [Theory]
        [InlineData("2", true)]
        [InlineData("true", false)]
        [InlineData(true, true)]
        [InlineData(0.5, true)]
        public void ToBooleanReadsNumbersAndBoxedBool(object value, bool expected)
        {
            // Numeric text is true when non-zero, so "2" and 0.5 are true, while the word "true"
            // is false; a boxed bool is read as is.
            Assert.Equal(expected, value.ToBoolean());
        }

        [Fact]
        public void EqualsComparesAfterConversion()
        {
            // Both sides are converted before comparing, so null and whitespace match, but "a "
            // keeps its trailing space and differs from "a".
            Assert.True(ConvertUtility.EqualsToString(null, "  "));
            Assert.False(ConvertUtility.EqualsToString("a", "a "));
            // DBNull converts to 0, which equals "0".
            Assert.True(ConvertUtility.EqualsToInt(DBNull.Value, "0"));
            Assert.True(ConvertUtility.EqualsToLong("12", 12));
            // Decimal comparison ignores trailing zeros, so 1.50 equals 1.5, but 1.5 and 1.51
            // differ.
            Assert.True(ConvertUtility.EqualsToDecimal("1.50", 1.5));
            Assert.False(ConvertUtility.EqualsToDecimal("1.5", 1.51));
        }

        [Theory]
        [InlineData(" -5 ", true, true, false, true, true)]
        [InlineData("1,000", false, false, false, true, true)]
        [InlineData("3000000000", false, true, true, true, true)]
        [InlineData("1e3", false, false, false, false, true)]
        [InlineData("x", false, false, false, false, false)]
        [InlineData(null, false, false, false, false, false)]
        public void ParseChecksFollowEachTypesStyleAndRange(string value, bool isInt, bool isLong, bool isUInt, bool isDecimal, bool isDouble)
        {
            // Each type uses its own style and range. " -5 " fits int and long but no unsigned
            // type; "1,000" parses only as decimal or floating point. "3000000000" exceeds int but
            // fits long and uint, "1e3" needs an exponent so only double and float accept it, and
            // null is always false.
            Assert.Equal(isInt, NumberUtility.IsIntParse(value));
            Assert.Equal(isLong, NumberUtility.IsLongParse(value));
            Assert.Equal(isUInt, NumberUtility.IsUIntParse(value));
            Assert.Equal(isUInt, NumberUtility.IsULongParse(value));
            Assert.Equal(isDecimal, NumberUtility.IsDecimalParse(value));
            Assert.Equal(isDouble, NumberUtility.IsDoubleParse(value));
            Assert.Equal(isDouble, NumberUtility.IsFloatParse(value));
        }

        [Fact]
        public void ParseChecksUseTheGivenStyleAndProvider()
        {
            var german = CultureInfo.GetCultureInfo("de-DE");
            // de-DE uses "." for thousands and "," for decimals, so the same text fails under the
            // invariant culture.
            Assert.True(NumberUtility.IsDecimalParse("1.234,5", german));
            Assert.False(NumberUtility.IsDecimalParse("1.234,5", CultureInfo.InvariantCulture));
            // An explicit style lets the int check accept a thousands separator it rejects by
            // default.
            Assert.True(NumberUtility.IsIntParse("1,000", NumberStyles.AllowThousands));
            // With HexNumber style, "FF" is accepted (255); a null provider is allowed.
            Assert.True(NumberUtility.IsLongParse("FF", NumberStyles.HexNumber, null));
        }

        [Theory]
        [InlineData("1.5", true)]
        [InlineData("2.00", false)]
        public void IsfewIsTrueForAFractionalPart(string value, bool expected)
        {
            // Only a non-zero fraction counts, so 2.00 is false despite its two decimal places.
            Assert.Equal(expected, NumberUtility.Isfew(decimal.Parse(value, CultureInfo.InvariantCulture)));
        }

        [Fact]
        public void ArrayEmptyAndBlankChecks()
        {
            // Null and an empty list count as empty; a 1×1 array holds one element, so it is not
            // empty even though that element is a default.
            Assert.True(ArrayUtility.IsNullOrEmpty(null));
            Assert.True(ArrayUtility.IsNullOrEmpty(new List<int>()));
            Assert.False(ArrayUtility.IsNullOrEmpty(new int[1, 1]));

            object[] spaces = { null, DBNull.Value, " " };
            // The whitespace field makes the array non-empty but still blank; null and DBNull pass
            // both checks.
            Assert.False(ArrayUtility.Is1DArrayEmpty(spaces));
            Assert.True(ArrayUtility.Is1DArrayBlank(spaces));
            Assert.True(ArrayUtility.Is1DArrayEmpty(new object[] { null, "" }));
        }

        [Fact]
        public void ArrayTwoDimensionalRowsRoundTrip()
        {
            // A 1D array becomes a single-row 2D array, and row 0 gives back the original items.
            object[,] single = ArrayUtility.Convert1DTo2D(new object[] { "a", 1 });
            Assert.Equal(new object[] { "a", 1 }, ArrayUtility.Get2DArrayLine(single, 0));
            Assert.Empty(ArrayUtility.Convert1DTo2D(null));

            object[,] grid = { { "x", "y" }, { " ", null }, { "", DBNull.Value } };
            // Get2DArrayLine copies one row of the grid into a 1D array.
            Assert.Equal(new object[] { " ", null }, ArrayUtility.Get2DArrayLine(grid, 1));
            Assert.False(ArrayUtility.Is2DArrayLineEmpty(grid, 1));
            Assert.True(ArrayUtility.Is2DArrayLineBlank(grid, 1));
            // Row 2 holds "" and DBNull, which both count as empty.
            Assert.True(ArrayUtility.Is2DArrayLineEmpty(grid, 2));
            Assert.False(ArrayUtility.Is2DArrayLineBlank(grid, 0));
            // A row index past the last row throws IndexOutOfRangeException.
            Assert.Throws<IndexOutOfRangeException>(() => ArrayUtility.Get2DArrayLine(grid, 3));
        }

        [Theory]
        [InlineData(null, null, 0)]
        [InlineData(null, 1, -1)]
        [InlineData(1, null, 1)]
        [InlineData(2, 10, -1)]
        public void CompareSortsNullFirst(object value1, object value2, int sign)
        {
            // The casts keep nulls as null references.
            IComparable a = (IComparable)value1, b = (IComparable)value2;
            // Null sorts before any value, two nulls compare equal, and 2 is below 10 by value.
            Assert.Equal(sign, Math.Sign(Compare.CompareTo(a, b)));
            // Each predicate must agree with the sign that CompareTo returns.
            Assert.Equal(sign == 0, Compare.Equals(a, b));
            Assert.Equal(sign < 0, Compare.IsSmall(a, b));
            Assert.Equal(sign <= 0, Compare.IsSmallOrEquals(a, b));
            Assert.Equal(sign > 0, Compare.IsLarge(a, b));
            Assert.Equal(sign >= 0, Compare.IsLargeOrEquals(a, b));
        }
    }
}
