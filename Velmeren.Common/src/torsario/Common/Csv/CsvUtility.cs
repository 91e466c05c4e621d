/*
 * Holds the default comma delimiter and double-quote surrounder shared by the CSV reader,
 * tokenizer and writer. It also loads a whole CSV source into a list of rows, each a list of field
 * strings, by reading records through CsvReader. The path overloads open a StreamReader and pass
 * it on, so the CsvReader's using block closes the file once loading ends.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace torsario.Common.Csv {
    /// <summary>
    /// CSV 処理のユーティリティを提供します。
    /// </summary>
    public static class CsvUtility {
        #region フィールド

        /// <summary>
        /// 標準のフィールド区切り文字を取得します。
        /// </summary>
        public static readonly string Delimiter = ",";

        /// <summary>
        /// 標準のレコード囲い文字を取得します。
        /// </summary>
        public static readonly string Surrounder = @"""";
        #endregion

        #region メソッド

        /// <summary>
        /// StreamReader without an encoding reads as UTF-8, unlike the CsvReader path constructors,
        /// which default to Shift_JIS.
        /// </summary>
        public static List<List<string>> LoadCsv(string path) {
            return LoadCsv(new StreamReader(path), -1, -1);
        }

        public static List<List<string>> LoadCsv(string path, int startRow) {
            return LoadCsv(new StreamReader(path), startRow, -1);
        }

        public static List<List<string>> LoadCsv(string path, int startRow, int endRow) {
            return LoadCsv(new StreamReader(path), startRow, endRow);
        }

        public static List<List<string>> LoadCsv(string path, Encoding encoding) {
            return LoadCsv(new StreamReader(path, encoding), -1, -1);
        }

        public static List<List<string>> LoadCsv(string path, Encoding encoding, int startRow) {
            return LoadCsv(new StreamReader(path, encoding), startRow, -1);
        }

        public static List<List<string>> LoadCsv(string path, Encoding encoding, int startRow, int endRow) {
            return LoadCsv(new StreamReader(path, encoding), startRow, endRow);
        }

        public static List<List<string>> LoadCsv(TextReader reader, int startRow, int endRow) {
            var resultList = new List<List<string>>();
            using (var csvReader = new CsvReader(reader)) {
                // Records are counted from 0 here, unlike the 1-based count in TextUtility;
                // startRow 1 with endRow 3 returns the second to fourth records, and -1 for either
                // leaves that side open.
                var row = 0;
                while (csvReader.Read()) {
                    if (row >= startRow) {

                        // Reading stops at the first record past endRow, so the rest of the file
                        // is not parsed.
                        if (endRow > -1 && row > endRow) {
                            break;
                        }
                        var rowList = new List<string>();
                        // A blank line comes back as an empty row list, because CsvReader reports
                        // it as a record with no fields.
                        for (var column = 0; column < csvReader.FieldCount; column++) {
                            rowList.Add(csvReader[column]);
                        }
                        resultList.Add(rowList);
                    }
                    row++;
                }
            }
            return resultList;
        }

        /// <summary>
        /// パラメータ無しの TextRead を構築と同時にクローズする用
        /// </summary>
        public static List<List<string>> LoadCsv(TextReader reader, string newLine, string delimiter, bool ignoreEofLine, int startRow = -1) {
            var resultList = new List<List<string>>();
            using (var csvReader = new CsvReader(reader, newLine, delimiter, ignoreEofLine)) {
                var row = 0;
                while (csvReader.Read()) {
                    // Records before startRow are still parsed and counted but not added; this
                    // overload has no end bound and reads to the end.
                    if (row < startRow) {
                        row++;
                        continue;
                    }

                    var rowList = new List<string>();
                    for (var column = 0; column < csvReader.FieldCount; column++) {
                        rowList.Add(csvReader[column]);
                    }
                    resultList.Add(rowList);
                    row++;
                }
            }
            return resultList;
        }

        #endregion
    }
}
