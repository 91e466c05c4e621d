/*
 * Tests CSV reading and writing with CsvReader, CsvWriter and CsvUtility.LoadCsv, using a
 * Shift_JIS temp file or in-memory text. The reading tests cover quoted fields that hold
 * delimiters, doubled quotes and line breaks, and custom delimiters and newlines. They also cover
 * blank lines, the trailing line after the final newline, and zero-based inclusive row ranges. The
 * writing tests cover automatic and forced quoting, removal of newlines inside fields, append
 * versus overwrite, and dumping IDataReader rows. Join flattens the parsed records into one string
 * so that a single assertion can check every record.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using torsario.Common.Csv;
using Xunit;

namespace Velmeren.Tests.Common
{
    public class CsvTests : IDisposable
    {
        private static readonly Encoding Sjis = Encoding.GetEncoding("Shift_JIS");
        private static readonly string NL = Environment.NewLine;
        /// <summary>
        /// xUnit creates a new instance for each test, so each test gets its own temp file.
        /// </summary>
        private readonly string path = Path.GetTempFileName();

        public void Dispose()
        {
            // Runs after each test to remove that test's file.
            File.Delete(path);
        }

        // records joined by "/", fields by "|"
        private static string Join(IEnumerable<List<string>> rows)
        {
            // An empty record appears as nothing between two slashes, as in "a//b", and no records
            // at all gives "".
            return string.Join("/", rows.Select(r => string.Join("|", r)));
        }

        [Fact]
        public void ReaderReadsShiftJisFileRecordByRecord()
        {
            // The second field is quoted because it contains a comma.
            File.WriteAllText(path, "名前,住所" + NL + "山田,\"東京都,港区\"" + NL, Sjis);
            using (var reader = new CsvReader(path))
            {
                Assert.True(reader.Read());
                // RowIndex is zero-based and advances with each successful Read.
                Assert.Equal(0, reader.RowIndex);
                Assert.Equal("名前", reader[0]);
                Assert.True(reader.Read());
                Assert.Equal(1, reader.RowIndex);
                Assert.Equal(2, reader.FieldCount);
                // The surrounding quotes are removed and the inner comma is kept.
                Assert.Equal("東京都,港区", reader[1]);
                // The final newline does not produce an extra record.
                Assert.False(reader.Read());
            }
        }

        [Theory]
        [InlineData("a,b\r\nc,d\r\n", "\r\n", ",", "a|b/c|d")]
        [InlineData("\"a,b\",c", "\r\n", ",", "a,b|c")]
        [InlineData("\"a\"\"b\",\"\"", "\r\n", ",", "a\"b|")]
        [InlineData("\"x\r\ny\",z\r\nw", "\r\n", ",", "x\r\ny|z/w")]
        [InlineData("a\"b,c,", "\r\n", ",", "a\"b|c|")]
        [InlineData("a\t\"b\nc\"\nd\te", "\n", "\t", "a|b\nc/d|e")]
        [InlineData("a;;b\r\nc\r\n", "\r\n", ";;", "a|b/c")]
        public void QuotesDelimitersAndNewLinesInsideQuotedFields(string text, string newLine, string delimiter, string expected)
        {
            // Across the rows: a doubled quote becomes one quote and "" alone an empty field, and
            // a quoted field may span a newline. A quote inside an unquoted field is kept
            // literally, and a trailing delimiter adds an empty last field. Both newline and
            // delimiter may be multi-character.
            Assert.Equal(expected, Join(CsvUtility.LoadCsv(new StringReader(text), newLine, delimiter, true)));
        }

        [Theory]
        [InlineData(true, "a//b")]
        [InlineData(false, "a//b/")]
        public void BlankLineIsEmptyRecordAndTrailingOneDependsOnIgnoreEofLine(bool ignoreEofLine, string expected)
        {
            // For "a\n\nb\n", the middle blank line is an empty record; with ignoreEofLine false,
            // the text after the last newline adds one more empty record.
            Assert.Equal(expected, Join(CsvUtility.LoadCsv(new StringReader("a\n\nb\n"), "\n", ",", ignoreEofLine)));
        }

        [Theory]
        [InlineData(-1, -1, "r0/r1/r2/r3/r4")]
        [InlineData(2, -1, "r2/r3/r4")]
        [InlineData(1, 3, "r1/r2/r3")]
        [InlineData(4, 4, "r4")]
        [InlineData(5, -1, "")]
        public void LoadCsvKeepsZeroBasedInclusiveRowRange(int startRow, int endRow, string expected)
        {
            File.WriteAllText(path, string.Join(NL, "r0", "r1", "r2", "r3", "r4") + NL, Sjis);
            // −1 leaves an end unbounded, both ends are inclusive (1..3 gives r1, r2, r3), and a
            // start beyond the last row gives no records.
            Assert.Equal(expected, Join(CsvUtility.LoadCsv(path, Sjis, startRow, endRow)));
            // The TextReader overload used here takes only a start row, so it is compared only
            // where the end is unbounded.
            if (endRow == -1)
            {
                Assert.Equal(expected, Join(CsvUtility.LoadCsv(new StringReader(File.ReadAllText(path)), NL, ",", true, startRow)));
            }
        }

        [Fact]
        public void WriterWritesRecordsReaderReadsBack()
        {
            using (var writer = new CsvWriter(path, Sjis))
            {
                writer.WriteLine(new[] { "名前", "住所" });
                writer.Write("山田");
                // The output shows a line break between the pending "山田" and this first record,
                // and the null entry writes an empty line.
                writer.WriteLines(new[] { new[] { "鈴木", "大阪,北区" }, null });
                writer.Write("末尾");
                writer.WriteNewLine();
            }
            // Only the field containing a comma is quoted by default.
            Assert.Equal("名前,住所" + NL + "山田" + NL + "鈴木,\"大阪,北区\"" + NL + NL + "末尾" + NL, File.ReadAllText(path, Sjis));
            // The empty line reads back as an empty record.
            Assert.Equal("名前|住所/山田/鈴木|大阪,北区//末尾", Join(CsvUtility.LoadCsv(path, Sjis)));
        }

        [Theory]
        [InlineData(false, false, "a,b\"c,\"d,e\",\"x\r\ny\",\"q\",\"m\nn\",")]
        [InlineData(true, false, "\"a\",\"b\"\"c\",\"d,e\",\"x\r\ny\",\"q\",\"m\nn\",\"\"")]
        [InlineData(false, true, "a,b\"c,\"d,e\",xy,\"q\",\"m\nn\",")]
        [InlineData(true, true, "\"a\",\"b\"\"c\",\"d,e\",\"xy\",\"q\",\"m\nn\",\"\"")]
        public void WriterSurroundsAndTrimsNewLines(bool surround, bool trimNewLine, string expected)
        {
            var text = new StringWriter();
            using (var writer = new CsvWriter(text, "\r\n", ",", surround, trimNewLine))
            {
                // Without surround, only fields that need it are quoted, a lone inner quote is
                // written as is, and an already-quoted "q" passes through. With surround, every
                // field is quoted, inner quotes are doubled, and null becomes "". Trimming removes
                // the CRLF from x\r\ny but keeps the LF in m\nn, which stays quoted.
                writer.WriteLine(new[] { "a", "b\"c", "d,e", "x\r\ny", "\"q\"", "m\nn", null });
                // The record has already reached the StringWriter before the writer is disposed.
                Assert.Equal(expected + "\r\n", text.ToString());
            }
        }

        [Theory]
        [InlineData(true, "a/b")]
        [InlineData(false, "b")]
        public void WriterAppendsOrOverwrites(bool append, string expected)
        {
            using (var writer = new CsvWriter(path, Sjis))
            {
                writer.WriteLine(new[] { "a" });
            }
            // The boolean selects appending to the existing file rather than overwriting it.
            using (var writer = new CsvWriter(path, append, Sjis))
            {
                writer.WriteLine(new[] { "b" });
            }
            Assert.Equal(expected, Join(CsvUtility.LoadCsv(path, Sjis)));
        }

        [Theory]
        [InlineData(null, int.MaxValue, "head/1|山田|/2|a,b|")]
        [InlineData("Name,Id", 1, "head/山田|1")]
        [InlineData("Note", 0, "head")]
        public void WriterWritesDataReaderRows(string names, int count, string expected)
        {
            var table = new DataTable();
            table.Columns.Add("Id", typeof(int));
            table.Columns.Add("Name", typeof(string));
            table.Columns.Add("Note", typeof(string));
            // Note is DBNull in one row and null in the other; both are written as empty fields.
            table.Rows.Add(1, "山田", DBNull.Value);
            table.Rows.Add(2, "a,b", null);
            var text = new StringWriter();
            using (var writer = new CsvWriter(text))
            {
                writer.Write("head");
                if (names == null)
                {
                    // Without column names, every column is written in table order and no header
                    // line is added; the rows start on a new line after the pending "head".
                    writer.Write(table.CreateDataReader());
                }
                else
                {
                    // The names pick and order the columns and count caps the rows, so 1 writes
                    // only the first row and 0 writes none.
                    writer.Write(table.CreateDataReader(), names.Split(','), count);
                }
                // This LoadCsv overload takes a row range; −1, −1 reads every record.
                Assert.Equal(expected, Join(CsvUtility.LoadCsv(new StringReader(text.ToString()), -1, -1)));
            }
        }
    }
}
