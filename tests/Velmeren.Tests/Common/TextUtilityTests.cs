/*
 * Tests TextUtility.LoadFixedLengthText. It reads a Shift_JIS file line by line and cuts each line
 * into fields at byte offsets taken from an enum's values. It returns one dictionary per line,
 * keyed by enum member, with trailing padding trimmed. A line whose byte length does not match the
 * layout raises FixedLengthFormatException, and the message gives the one-based row number. The
 * tests also cover the one-based inclusive row range, stopping at a CP/M end-of-file line,
 * GetLineCount, and IsCPMEndOfFile.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Velmeren.Common.Exception;
using Velmeren.Common.Utility;
using Xunit;

namespace Velmeren.Tests.Common
{
    public class TextUtilityTests : IDisposable
    {
        // 1-based byte offsets; the last member is the record length plus one
        private enum Layout { Code = 1, Name = 6, Amount = 16, End = 21 }

        private static readonly Encoding Sjis = Encoding.GetEncoding("Shift_JIS");
        /// <summary>
        /// In Shift_JIS a kanji takes two bytes and a half-width kana one, so "山田太郎  " (8 + 2),
        /// "ｱｲｳ       " (3 + 7) and "鈴木 一郎 " (4 + 1 + 4 + 1) each fill the 10-byte Name field.
        /// </summary>
        private static readonly string[] Lines = { "00001山田太郎  00100", "00002ｱｲｳ       00200", "00003鈴木 一郎 00300" };
        private readonly string path = Path.GetTempFileName();

        public void Dispose()
        {
            File.Delete(path);
        }

        private void WriteLines(params string[] lines)
        {
            // Every line ends in CRLF, including the last.
            File.WriteAllText(path, string.Join("\r\n", lines) + "\r\n", Sjis);
        }

        private static string Codes(List<Dictionary<Enum, string>> rows)
        {
            return string.Join(",", rows.Select(r => r[Layout.Code]));
        }

        [Fact]
        public void LoadsShiftJisFixedLengthColumnsByByteOffset()
        {
            WriteLines(Lines);
            var rows = TextUtility.LoadFixedLengthText(path, typeof(Layout));
            // The final CRLF does not count as an extra line.
            Assert.Equal(3, TextUtility.GetLineCount(path));
            Assert.Equal(3, rows.Count);
            // The trailing spaces padding Name are trimmed away.
            Assert.Equal(new[] { "00001", "山田太郎", "00100" }, rows[0].Values);
            Assert.Equal(new[] { "00002", "ｱｲｳ", "00200" }, rows[1].Values);
            // Spaces inside a field are kept; only the trailing padding goes.
            Assert.Equal("鈴木 一郎", rows[2][Layout.Name]);
            Assert.Equal("00300", rows[2][Layout.Amount]);
        }

        [Theory]
        [InlineData(2, 4, "00001,00002,00003")]
        [InlineData(3, 4, "00002,00003")]
        [InlineData(2, 3, "00001,00002")]
        [InlineData(4, 4, "00003")]
        public void KeepsOneBasedInclusiveRowRangeAndSkipsCheckOutsideIt(int startRow, int endRow, string expected)
        {
            // The bad lines are rows 1 and 5, so rows 2–4 are the good lines; rows outside the
            // range are never length-checked, or these cases would throw.
            WriteLines(new[] { "bad" }.Concat(Lines).Concat(new[] { "bad" }).ToArray());
            Assert.Equal(expected, Codes(TextUtility.LoadFixedLengthText(path, typeof(Layout), startRow, endRow)));
        }

        [Fact]
        public void CpmEndOfFileLineEndsReadingOnlyWhenAsked()
        {
            WriteLines(Lines.Concat(new[] { "\u001A" }).ToArray());
            // GetLineCount counts the end-of-file line like any other line.
            Assert.Equal(4, TextUtility.GetLineCount(path, Sjis));
            // With true, reading stops at that line; with false, it is parsed as data and its
            // wrong length raises the error for row 4.
            Assert.Equal(3, TextUtility.LoadFixedLengthText(path, Sjis, typeof(Layout), true).Count);
            var ex = Assert.Throws<FixedLengthFormatException>(() => TextUtility.LoadFixedLengthText(path, Sjis, typeof(Layout), false));
            Assert.Contains("row=4", ex.Message);
        }

        [Theory]
        [InlineData("00004山田太郎 00400")]
        [InlineData("00004山田太郎   00400")]
        [InlineData("00004山田ABCDEFGH00400")]
        public void LineOfWrongByteLengthThrowsWithItsRow(string badLine)
        {
            WriteLines(Lines[0], badLine);
            var ex = Assert.Throws<FixedLengthFormatException>(() => TextUtility.LoadFixedLengthText(path, typeof(Layout)));
            Assert.Contains("row=2", ex.Message);
        }

        [Fact]
        public void NonEnumLayoutIsRefused()
        {
            WriteLines(Lines);
            // A layout type that is not an enum raises ArgumentException.
            Assert.Throws<ArgumentException>(() => TextUtility.LoadFixedLengthText(path, typeof(string)));
        }

        [Theory]
        [InlineData("\u001A", true)]
        [InlineData("\u001Aa", false)]
        [InlineData("", false)]
        [InlineData(null, false)]
        public void IsCPMEndOfFileOnlyForTheSingleCharacter(string value, bool expected)
        {
            // Only the single SUB character by itself counts; extra text, empty or null gives
            // false.
            Assert.Equal(expected, TextUtility.IsCPMEndOfFile(value));
        }
    }
}
