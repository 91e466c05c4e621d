/*
 * Reads fixed-length text records and splits each line into columns whose byte positions come from
 * an enum's values, optionally stopping at a CP/M end-of-file line. Most overloads fill in
 * Shift_JIS as the encoding and -1 (no bound) for startRow and endRow, then call the six-parameter
 * LoadFixedLengthText. Line lengths are measured in bytes of the chosen encoding through
 * StringUtility.GetByteLength, and columns are cut with StringUtility.MidByte, so multi-byte
 * characters count by their encoded size.
 */
using Velmeren.Common.Core;
using Velmeren.Common.Exception;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Velmeren.Common.Utility {
    /// <summary>
    /// ファイルを操作するユーティリティを提供します。
    /// </summary>
    public static class TextUtility {

        /// <summary>
        /// EOF(CPM) 文字(U+001A)を格納します。
        /// </summary>
        public static readonly char CPMEndOfFile = '\u001A';

        /// <summary>
        /// 指定する文字列が EOF(CPM) 文字(U+001A) か否かを判定します。
        /// </summary>
        /// <param name="value">判定する値。</param>
        /// <returns>
        /// value が EOF(CPM) 文字(U+001A) の場合は true、それ以外の場合は false。
        /// </returns>
        public static bool IsCPMEndOfFile(string value) {
            // Only a string of exactly one character can match; null, empty and longer strings
            // return false.
            return !string.IsNullOrEmpty(value) && value.Length == 1 ? IsCPMEndOfFile(value[0]) : false;
        }

        /// <summary>
        /// 指定する文字が EOF(CPM) 文字(U+001A) か否かを判定します。
        /// </summary>
        /// <param name="value">判定する値。</param>
        /// <returns>
        /// value が EOF(CPM) 文字(U+001A) の場合は true、それ以外の場合は false。
        /// </returns>
        public static bool IsCPMEndOfFile(char value) {
            return value == CPMEndOfFile;
        }

        /// <summary>
        /// 指定する固定長ファイルを読み込み、一行一行を指定する列挙タイプの区切り情報に基づいて列に分けて格納したDictionaryを取得します。
        /// </summary>
        /// <param name="path">読み込むファイルのパス。</param>
        /// <param name="enumType">固定長ファイルの区切り情報を持つ列挙タイプ。</param>
        /// <returns>一行一行を列に分けて格納した Dictionary の一覧</returns>
        public static List<Dictionary<Enum, string>> LoadFixedLengthText(string path, Type enumType, bool cpm = false) {
            return LoadFixedLengthText(path, Encoding.GetEncoding("Shift_JIS"), enumType, -1, -1, cpm);
        }

        /// <summary>
        /// 指定するエンコード、固定長ファイルを読み込み、一行一行を指定する列挙タイプの区切り情報に基づいて列に分けて格納したDictionaryを取得します。
        /// </summary>
        /// <param name="path">読み込むファイルのパス。</param>
        /// <param name="encoding">エンコード。</param>
        /// <param name="enumType">固定長ファイルの区切り情報を持つ列挙タイプ。</param>
        /// <returns>一行一行を列に分けて格納した Dictionary の一覧</returns>
        public static List<Dictionary<Enum, string>> LoadFixedLengthText(string path, Encoding encoding, Type enumType, bool cpm = false) {
            return LoadFixedLengthText(path, encoding, enumType, -1, -1, cpm);
        }

        public static List<Dictionary<Enum, string>> LoadFixedLengthText(string path, Type enumType, int startRow, bool cpm = false) {
            return LoadFixedLengthText(path, Encoding.GetEncoding("Shift_JIS"), enumType, startRow, -1, cpm);
        }

        public static List<Dictionary<Enum, string>> LoadFixedLengthText(string path, Type enumType, int startRow, int endRow, bool cpm = false) {
            return LoadFixedLengthText(path, Encoding.GetEncoding("Shift_JIS"), enumType, startRow, endRow, cpm);
        }

        /// <summary>
        /// 指定するエンコード、固定長ファイルを読み込み、一行一行を指定する列挙タイプの区切り情報に基づいて列に分けて格納したDictionaryを取得します。
        /// </summary>
        /// <param name="path">読み込むファイルのパス。</param>
        /// <param name="encoding">エンコード。</param>
        /// <param name="enumType">固定長ファイルの区切り情報を持つ列挙タイプ。</param>
        /// <returns>一行一行を列に分けて格納した Dictionary の一覧</returns>
        public static List<Dictionary<Enum, string>> LoadFixedLengthText(string path, Encoding encoding, Type enumType, int startRow, bool cpm = false) {
            return LoadFixedLengthText(path, encoding, enumType, startRow, -1, cpm);
        }
        public static List<Dictionary<Enum, string>> LoadFixedLengthText(string path, Encoding encoding, Type enumType, int startRow, int endRow, bool cpm = false) {

            if (string.IsNullOrWhiteSpace(path)) {
                throw new ArgumentNullException("path");
            }
            if (enumType == null) {
                throw new ArgumentNullException("type");
            }
            if (!enumType.IsEnum) {
                throw new ArgumentException(MessageResourceManager.GetMessage("NotEnumeration"), "type");
            }

            var resultList = new List<Dictionary<Enum, string>>();

            // The enum's last member marks the end of the record rather than a column, so columns
            // is the member count minus one; Enum.GetValues lists members in value order, which
            // makes each value the start of a column.
            var columns = Enum.GetNames(enumType).Length - 1;
            // The expected line length is the last member's value minus one; for values 1, 6, 13,
            // 22 the line must be 21 bytes, and the three columns are 5, 7 and 9 bytes wide.
            var allByteLength = ((int[])Enum.GetValues(enumType))[columns] - 1;

            var row = 0;

            using (var reader = new StreamReader(path, encoding)) {
                while (reader.Peek() >= 0) {
                    var allValue = reader.ReadLine();

                    /* CP/M の EOF 文字がある場合はスキップ */
                    if(cpm && IsCPMEndOfFile(allValue)) {
                        // Reading stops entirely at a line that is just U+001A, so anything after
                        // it is ignored; this is checked only when cpm is true.
                        break;
                    }

                    // Rows are counted from 1 before any comparison, so a startRow of -1, 0 or 1
                    // starts at the first line, and startRow 3 with endRow 5 returns the third to
                    // fifth lines.
                    row++;
                    if (row >= startRow) {

                        if (endRow > -1 && (row > endRow)) {
                            break;
                        }

                        // Only rows inside the range are length-checked; a mismatch aborts the
                        // whole load with the 1-based row number and the raw line, and no partial
                        // list is returned.
                        if (StringUtility.GetByteLength(allValue, encoding) != allByteLength) {
                            throw new FixedLengthFormatException(row, allValue);
                        }
                        var columnDic = new Dictionary<Enum, string>();
                        for (int column = 0; column < columns; column++) {
                            // The dictionary key is the enum member at this position, and its
                            // width is the gap to the next member's value.
                            var columnAllCode = (Enum)Enum.GetValues(enumType).GetValue(column);
                            var offset = ((int[])Enum.GetValues(enumType))[column];
                            var byteLength = ((int[])Enum.GetValues(enumType))[column + 1] - offset;
                            // Trailing spaces are trimmed from each field, while leading spaces
                            // are kept.
                            columnDic.Add(
                                    columnAllCode,
                                    StringUtility.MidByte(allValue, offset, byteLength).TrimEnd()
                            );
                        }
                        resultList.Add(columnDic);
                    }
                }
            }
            return resultList;
        }

        public static int GetLineCount(string path) {
            return GetLineCount(path, Encoding.GetEncoding("Shift_JIS"));
        }

        public static int GetLineCount(string path, Encoding encoding) {
            // Reads the whole file into memory; a final line terminator does not add an empty line
            // to the count.
            return File.ReadAllLines(path, encoding).Length;
        }
    }
}
