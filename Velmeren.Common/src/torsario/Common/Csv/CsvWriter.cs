using System;
using System.Data;
using System.IO;
using System.Text;

namespace torsario.Common.Csv {
    using Velmeren.Common.Utility;

    /// <summary>
    /// CSV ファイルに書き込みます。
    /// </summary>
    public class CsvWriter : IDisposable {
        /// <summary>
        /// 出力するデバイスを参照します。
        /// </summary>
        private TextWriter writer;

        /// <summary>
        /// 改行文字を格納します。
        /// </summary>
        private string newLine;

        /// <summary>
        /// フィールド区切り文字を格納します。
        /// </summary>
        private string delimiter;

        /// <summary>
        /// フィールドを " (U+0022) で囲むを格納します。
        /// </summary>
        private bool surround;

        /// <summary>
        /// フィールド内に存在する改行文字を空文字に置き換えるを格納します。
        /// </summary>
        private bool trimNewLine;

        /// <summary>
        /// 現在まで書き込んだフィールドの個数を格納します。
        /// </summary>
        private int columnIndex;

        /// <summary>
        /// 現在まで書き込んだレコード数を格納します。
        /// </summary>
        private int rowIndex;

        /// <summary>
        /// 改行文字に "\r\n"、区切り文字に "," で書き込む値を指定して CsvWriter クラスを初期化します。
        /// </summary>
        /// <param name="path">出力するファイルのパス。</param>
        public CsvWriter(string path)
                : this(new StreamWriter(path, false, Encoding.GetEncoding("Shift_JIS")), Environment.NewLine, CsvUtility.Delimiter, false, false) {
        }

        /// <summary>
        /// 改行文字に "\r\n"、区切り文字に "," で書き込む値を指定して CsvWriter クラスを初期化します。
        /// </summary>
        /// <param name="writer">出力するデバイス。</param>
        public CsvWriter(TextWriter writer)
                : this(writer, Environment.NewLine, CsvUtility.Delimiter, false, false) {
        }

        /// <summary>
        /// 改行文字に "\r\n"、区切り文字に "," で書き込む値を指定して CsvWriter クラスを初期化します。
        /// </summary>
        /// <param name="path">出力するファイルのパス。</param>
        /// <param name="encoding">指定したファイルに書き込む文字エンコード</param>
        public CsvWriter(string path, Encoding encoding)
                : this(new StreamWriter(path, false, encoding), Environment.NewLine, CsvUtility.Delimiter, false, false) {
        }

        /// <summary>
        /// 改行文字に "\r\n"、区切り文字に "," で書き込む値を指定して CsvWriter クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="path">出力するファイルのパス。</param>
        public CsvWriter(string path, bool append, Encoding encoding)
                : this(new StreamWriter(path, append, encoding), Environment.NewLine, CsvUtility.Delimiter, false, false) {
        }

        /// <summary>
        /// 改行文字に "\r\n"、区切り文字に "," で書き込む値を指定して CsvWriter クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="path">出力するファイルのパス。</param>
        /// <param name="surround">フィールドを " (U+0022) で囲むかを表す値。</param>
        /// <param name="trimNewLine">フィールド内に存在する改行文字を空文字に置き換えるかを表す値。</param>
        public CsvWriter(string path, bool surround, bool trimNewLine)
                : this(new StreamWriter(path), Environment.NewLine, CsvUtility.Delimiter, surround, trimNewLine) {
        }

        /// <summary>
        /// 改行文字に "\r\n"、区切り文字に "," で書き込む値を指定して CsvWriter クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="writer">出力するデバイス。</param>
        /// <param name="surround">フィールドを " (U+0022) で囲むかを表す値。</param>
        /// <param name="trimNewLine">フィールド内に存在する改行文字を空文字に置き換えるかを表す値。</param>
        public CsvWriter(TextWriter writer, bool surround, bool trimNewLine)
                : this(writer, Environment.NewLine, CsvUtility.Delimiter, surround, trimNewLine) {
        }

        /// <summary>
        /// 改行文字に "\r\n"、区切り文字に "," で書き込む値を指定して CsvWriter クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="path">出力するファイルのパス。</param>
        /// <param name="encoding">指定したファイルに書き込む文字エンコード</param>
        /// <param name="surround">フィールドを " (U+0022) で囲むかを表す値。</param>
        /// <param name="trimNewLine">フィールド内に存在する改行文字を空文字に置き換えるかを表す値。</param>
        public CsvWriter(string path, Encoding encoding, bool surround, bool trimNewLine)
                : this(new StreamWriter(path, false, encoding), Environment.NewLine, CsvUtility.Delimiter, surround, trimNewLine) {
        }

        /// <summary>
        /// 改行文字に "\r\n"、区切り文字に "," で書き込む値を指定して CsvWriter クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="path">出力するファイルのパス。</param>
        /// <param name="encoding">指定したファイルに書き込む文字エンコード</param>
        /// <param name="surround">フィールドを " (U+0022) で囲むかを表す値。</param>
        /// <param name="trimNewLine">フィールド内に存在する改行文字を空文字に置き換えるかを表す値。</param>
        public CsvWriter(string path, bool append, Encoding encoding, bool surround, bool trimNewLine)
                : this(new StreamWriter(path, append, encoding), Environment.NewLine, CsvUtility.Delimiter, surround, trimNewLine) {
        }

        /// <summary>
        /// 改行文字、区切り文字で書き込む値を指定して CsvWriter クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="path">出力するファイルのパス。</param>
        /// <param name="newLine">改行文字。</param>
        /// <param name="delimiter">区切り文字。</param>
        /// <param name="surround">フィールドを " (U+0022) で囲むかを表す値。</param>
        /// <param name="trimNewLine">フィールド内に存在する改行文字を空文字に置き換えるかを表す値。</param>
        public CsvWriter(string path, string newLine, string delimiter, bool surround, bool trimNewLine)
                : this(new StreamWriter(path), newLine, delimiter, surround, trimNewLine) {
        }

        /// <summary>
        /// 改行文字、区切り文字で書き込む値を指定して CsvWriter クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="writer">出力するデバイス。</param>
        /// <param name="newLine">改行文字。</param>
        /// <param name="delimiter">区切り文字。</param>
        /// <param name="surround">フィールドを " (U+0022) で囲むかを表す値。</param>
        /// <param name="trimNewLine">フィールド内に存在する改行文字を空文字に置き換えるかを表す値。</param>
        public CsvWriter(TextWriter writer, string newLine, string delimiter, bool surround, bool trimNewLine) {
            if (writer == null) {
                throw new ArgumentNullException("writer");
            }
            if (string.IsNullOrEmpty(newLine)) {
                throw new ArgumentNullException("newLine");
            }
            if (string.IsNullOrEmpty(delimiter)) {
                throw new ArgumentNullException("delimiter");
            }
            this.writer = writer;
            this.newLine = newLine;
            this.delimiter = delimiter;
            this.surround = surround;
            this.trimNewLine = trimNewLine;
            this.columnIndex = 0;
            this.rowIndex = 0;
        }

        /// <summary>
        /// 改行文字、区切り文字で書き込む値を指定して CsvWriter クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="path">出力するファイルのパス。</param>
        /// <param name="encoding">指定したファイルに書き込む文字エンコード</param>
        /// <param name="newLine">改行文字。</param>
        /// <param name="delimiter">区切り文字。</param>
        /// <param name="surround">フィールドを " (U+0022) で囲むかを表す値。</param>
        /// <param name="trimNewLine">フィールド内に存在する改行文字を空文字に置き換えるかを表す値。</param>
        public CsvWriter(string path, Encoding encoding, string newLine, string delimiter, bool surround, bool trimNewLine)
                : this(new StreamWriter(path, false, encoding), newLine, delimiter, surround, trimNewLine) {
        }

        /// <summary>
        /// 改行文字、区切り文字で書き込む値を指定して CsvWriter クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="path">出力するファイルのパス。</param>
        /// <param name="encoding">指定したファイルに書き込む文字エンコード</param>
        /// <param name="newLine">改行文字。</param>
        /// <param name="delimiter">区切り文字。</param>
        /// <param name="surround">フィールドを " (U+0022) で囲むかを表す値。</param>
        /// <param name="trimNewLine">フィールド内に存在する改行文字を空文字に置き換えるかを表す値。</param>
        public CsvWriter(string path, bool append, Encoding encoding, string newLine, string delimiter, bool surround, bool trimNewLine)
                : this(new StreamWriter(path, append, encoding), newLine, delimiter, surround, trimNewLine) {
        }

        #region プロパティ

        /// <summary>
        /// フィールドを " (U+0022) で囲むかを表す値を取得します。
        /// </summary>
        public bool IsSurround {
            get {
                return surround;
            }
        }

        /// <summary>
        /// フィールド内に存在する改行文字を空文字に置き換えるかを表す値を取得します。
        /// </summary>
        public bool IsTrimNewLine {
            get {
                return trimNewLine;
            }
        }

        /// <summary>
        /// 現在まで書き込んだフィールドの個数を取得します。
        /// </summary>
        public int ColumnIndex {
            get {
                return columnIndex;
            }
        }

        /// <summary>
        /// 現在まで書き込んだレコードの行番を取得します。
        /// </summary>
        public int RowIndex {
            get {
                return rowIndex;
            }
        }

        /// <summary>
        /// CsvWriter が閉じているか否かを取得します。
        /// </summary>
        public bool IsClosed {
            get {
                return writer == null;
            }
        }

        #endregion

        #region メソッド

        /// <summary>
        /// CSV フィールドを書き込みます。
        /// </summary>
        /// <param name="value">書き込むフィールド。</param>
        /// <exception cref="ObjectDisposedException">
        /// CsvWriter が閉じられています。
        /// </exception>
        public void Write(string value) {
            if (IsClosed) {
                throw new ObjectDisposedException("writer");
            }

            var buffer = String.Empty;
            if (value == null) {
                value = string.Empty;
            }
            if (trimNewLine) {
                value = value.Replace(newLine, string.Empty);
            }

            // A value is quoted when it holds the newline text, a CR or LF, or the delimiter,
            // unless it already starts and ends with a quote, in which case it is written unchanged.
            if ((value.IndexOf(newLine) != -1 || value.IndexOfAny(new[] { '\r', '\n' }) != -1 || value.IndexOf(delimiter) != -1)
                    && !(value.StartsWith(CsvUtility.Surrounder) && value.EndsWith(CsvUtility.Surrounder))) {
                // Inner quotes are doubled to match the reader's "" escape, e.g. a,"b becomes
                // "a,""b".
                buffer = CsvUtility.Surrounder + value.Replace(CsvUtility.Surrounder, "\"\"") + CsvUtility.Surrounder;
            } else if (this.IsSurround && !(value.StartsWith(CsvUtility.Surrounder) && value.EndsWith(CsvUtility.Surrounder))) {
                buffer = CsvUtility.Surrounder + value.Replace(CsvUtility.Surrounder, "\"\"") + CsvUtility.Surrounder;
            } else {
                buffer = value;
            }

            // The delimiter goes before every field but the first in a record, so no trailing
            // delimiter is written.
            if (columnIndex > 0) {
                buffer = delimiter + buffer;
            }
            writer.Write(buffer);
            columnIndex++;
        }

        /// <summary>
        /// Writes every remaining row with every column, since int.MaxValue serves as an unlimited
        /// row count.
        /// </summary>
        public void Write(IDataReader dataReader) {
            this.Write(dataReader, null, int.MaxValue);
        }

        /// <summary>
        /// names chooses columns by name and order; when null, all columns are written in reader
        /// order. count limits how many rows are written, and 0 writes none.
        /// </summary>
        public void Write(IDataReader dataReader, string[] names, int count) {

            if (dataReader == null) {
                throw new ArgumentNullException("dataReader");
            }
            if (count < 0) {
                throw new ArgumentException("count 引数が 0 未満です。");
            }

            // A partly written record is ended first so that the query rows start on their own
            // line.
            if (this.columnIndex > 0) {
                this.WriteNewLine();
            }

            for (var row = 0; row < count; row++) {
                if (!dataReader.Read()) {
                    break;
                }

                object[] values = null;
                if (names != null) {
                    values = new object[names.Length];
                    for (var column = 0; column < names.Length; column++) {
                        values[column] = dataReader[names[column]];
                    }
                } else {
                    values = new object[dataReader.FieldCount];
                    dataReader.GetValues(values);
                }

                foreach (var value in values) {
                    // Values that ConvertUtility.IsEmpty treats as empty are written as empty
                    // fields instead of their ToString text.
                    if (ConvertUtility.IsEmpty(value)) {
                        this.Write(string.Empty);
                    } else {
                        this.Write(value.ToString());
                    }
                }
                this.WriteNewLine();
            }
        }

        /// <summary>
        /// CSV レコードを書き込み、改行文字を格納します。
        /// </summary>
        /// <param name="values">CSV レコードに書き込む値の列挙。</param>
        /// <exception cref="ArgumentNullException">
        /// values は null です。
        /// </exception>
        /// <exception cref="ObjectDisposedException">
        /// CsvWriter が閉じられています。
        /// </exception>
        public void WriteLine(string[] values) {
            if (values == null) {
                throw new ArgumentNullException("values");
            }
            foreach (var value in values) {
                Write(value);
            }
            WriteNewLine();
        }

        /// <summary>
        /// CSV レコードを書き込みます。
        /// </summary>
        /// <param name="values">CSV レコードに書き込む値の列挙。</param>
        /// <exception cref="ArgumentNullException">
        /// values は null です。
        /// </exception>
        /// <exception cref="ObjectDisposedException">
        /// CsvWriter が閉じられています。
        /// </exception>
        public void WriteLines(string[][] values) {
            // A null inner array is written as an empty line rather than being skipped.
            if (values == null) {
                throw new ArgumentNullException("values");
            }

            if (columnIndex > 0) {
                WriteNewLine();
            }

            foreach (var value in values) {
                if (value != null) {
                    foreach (var subValue in value) {
                        Write(subValue);
                    }
                }
                WriteNewLine();
            }
        }

        /// <summary>
        /// CSV 用の改行文字を書き込みます。
        /// </summary>
        /// <exception cref="ObjectDisposedException">
        /// CsvWriter が閉じられています。
        /// </exception>
        public void WriteNewLine() {
            if (IsClosed) {
                throw new ObjectDisposedException("writer");
            }

            // Resetting columnIndex makes the next Write start a new record without a leading
            // delimiter.
            writer.Write(this.newLine);
            this.columnIndex = 0;
            this.rowIndex++;
        }

        /// <summary>
        /// CsvWriter を閉じます。
        /// </summary>
        public void Close() {
            if (writer != null) {
                writer.Close();
                writer = null;
            }
        }

        #endregion

        #region インターフェース

        /// <summary>
        /// CsvWriter インスタンスに使用されている Managed リソースと Native リソースを開放します。
        /// </summary>
        public void Dispose() {
            if (!IsClosed) {
                Close();
            }
        }

        #endregion
    }
}
