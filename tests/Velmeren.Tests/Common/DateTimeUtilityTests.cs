/*
 * Tests DateTimeUtility's string-in, string-out date helpers, which use the DateFormat constants.
 * They cover exact-format parsing with an optional provider and styles, and conversion from one
 * format to another. They also cover adding months, which clamp to the month end, and adding days,
 * which cross year ends and leap days. Input that cannot be parsed, or null, is returned unchanged
 * instead of raising an error.
 */
using System.Globalization;
using Velmeren.Common.Utility;
using Xunit;
using DateFormat = Velmeren.Common.Utility.DateTimeUtility.DateFormat;

namespace Velmeren.Tests.Common
{
    public class DateTimeUtilityTests
    {
        [Fact]
        public void ProgramStepsThroughBillingMonths()
        {
            string month = "202412";

            Assert.True(DateTimeUtility.IsParseExact(month, DateFormat.YM));
            // The month steps across the year boundary, 202412 to 202501.
            Assert.Equal("202501", DateTimeUtility.GetNextMonth(month, DateFormat.YM));
            Assert.Equal("202411", DateTimeUtility.GetPreviousMonth(month, DateFormat.YM));
            Assert.Equal("2024年12月", DateTimeUtility.ConvertFormatString(month, DateFormat.YM, DateFormat.YMJapanese));
            // Ten days after 31 December 2024 lands on 10 January 2025.
            Assert.Equal("2025/01/10", DateTimeUtility.AddDaysToString("2024/12/31", DateFormat.YMDSlash, 10));
        }

        [Theory]
        [InlineData("2024/03/05", "yyyy/MM/dd", true)]
        [InlineData("2024/3/5", "yyyy/MM/dd", false)]
        [InlineData("20240229", "yyyyMMdd", true)]
        [InlineData("20230229", "yyyyMMdd", false)]
        [InlineData(null, "yyyyMMdd", false)]
        [InlineData("20240229", null, false)]
        public void IsParseExactNeedsTheWholeFormatAndARealDate(string value, string format, bool expected)
        {
            // The exact format needs two-digit month and day, so "2024/3/5" fails; 2023 has no 29
            // February; a null value or a null format returns false.
            Assert.Equal(expected, DateTimeUtility.IsParseExact(value, format));
        }

        [Fact]
        public void IsParseExactUsesTheGivenProviderAndStyle()
        {
            var german = CultureInfo.GetCultureInfo("de-DE");
            // A "/" in a custom format matches the culture's date separator, which is "." for
            // de-DE.
            Assert.True(DateTimeUtility.IsParseExact("05.03.2024", "dd/MM/yyyy", german));
            // A leading space is rejected unless AllowLeadingWhite is passed.
            Assert.False(DateTimeUtility.IsParseExact(" 20240305", DateFormat.YMD, CultureInfo.InvariantCulture));
            Assert.True(DateTimeUtility.IsParseExact(" 20240305", DateFormat.YMD, CultureInfo.InvariantCulture, DateTimeStyles.AllowLeadingWhite));
        }

        [Theory]
        [InlineData("20240131", 1, 0, "20240229")]
        [InlineData("20230131", 1, 0, "20230228")]
        [InlineData("20240229", 12, 0, "20250228")]
        [InlineData("20240331", -1, 0, "20240229")]
        [InlineData("20240228", 0, 1, "20240229")]
        [InlineData("20230228", 0, 1, "20230301")]
        [InlineData("20240301", 0, -1, "20240229")]
        public void MonthsClampToTheMonthEndAndDaysCrossLeapDays(string value, int months, int days, string expected)
        {
            // Jan 31 + 1 month clamps to Feb 29 in 2024 and Feb 28 in 2023, Feb 29 2024 + 12
            // months gives Feb 28 2025, and Mar 31 − 1 month gives Feb 29; adding days steps onto
            // or over Feb 29.
            Assert.Equal(expected, days == 0
                ? DateTimeUtility.AddMonthsToString(value, DateFormat.YMD, months)
                : DateTimeUtility.AddDaysToString(value, DateFormat.YMD, days));
        }

        [Fact]
        public void OutputKeepsOnlyTheFormatsFields()
        {
            // Fields the output format lacks, here the time of day, are dropped.
            Assert.Equal("20240305", DateTimeUtility.ConvertFormatString("2024/03/05 14:40:30", DateFormat.YMDHMISSlash, DateFormat.YMD));
            Assert.Equal("2024年03月05日 14時40分30秒", DateTimeUtility.ConvertFormatString("20240305144030", DateFormat.YMDHMIS, DateFormat.YMDHMISJapanese));
        }

        [Theory]
        [InlineData("2024-03-05")]
        [InlineData(null)]
        public void UnparsableInputIsReturnedUnchanged(string value)
        {
            // The dash-separated text does not match YMD, so all three helpers hand it back as is.
            Assert.Equal(value, DateTimeUtility.ConvertFormatString(value, DateFormat.YMD, DateFormat.YMDSlash));
            Assert.Equal(value, DateTimeUtility.AddMonthsToString(value, DateFormat.YMD, 1));
            Assert.Equal(value, DateTimeUtility.AddDaysToString(value, DateFormat.YMD, 1));
        }
    }
}
