/*
 * Reads CSV records one at a time: CsvTokenizer cuts the text into newline, delimiter, quote and
 * character-run tokens, and Read runs a state machine over those tokens until a record ends. The
 * fields are left in values for FieldCount and the indexer. The state field carries over between
 * Read calls, so each call continues where the last record's newline left off, and reaching
 * EndOfData makes every later Read return false. Quoted fields may contain the delimiter and
 * newline, and a doubled quote inside them yields one quote. Close and Dispose dispose the
 * tokenizer, which closes the TextReader passed in, so the reader owns it.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Text;

namespace torsario.Common.Csv {
    /// <summary>
    /// CSV ファイルからデータを読み取ります。
    /// </summary>
    public class CsvReader : IDisposable {
        /// <summary>
        /// CSV トークンの列挙機を格納します。
        /// </summary>
        private CsvTokenizer tokenizer;

        /// <summary>
        /// CSV レコードのフィールドを格納します。
        /// </summary>
        private string[] values;

        /// <summary>
        /// 現在の行番号を格納します。
        /// </summary>
        private int rowIndex = -1;

        /// <summary>
        /// EOF 行を無視するかを格納します。
        /// </summary>
        private bool ignoreEofLine = true;

        /// <summary>
        /// 値を読み取る時の現在の状態を格納します。
        /// </summary>
        private ReadState state;

        #region 構築

        /// <summary>
        /// 既定の改行文字 ("\r\n" 又は '\n')、フィールド区切り文字 (,)、 EOF 行無視 (真) 値で CsvReader クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="reader">CSV ファイルを読み込む TextReader。</param>
        public CsvReader(TextReader reader)
                : this(reader, Environment.NewLine, CsvUtility.Delimiter, true) {
        }

        /// <summary>
        /// 既定の改行文字 ("\r\n" 又は '\n')、フィールド区切り文字 (,)、 EOF 行無視 (真) 値で CsvReader クラスの新しいインスタンスを初期化し、文字コードを Shift-JIS とします。
        /// </summary>
        /// <param name="path">CSV ファイルの位置。</param>
        public CsvReader(string path)
                : this(new StreamReader(path, Encoding.GetEncoding("Shift_JIS"))) {
        }

        /// <summary>
        /// 既定の改行文字 ("\r\n" 又は '\n')、フィールド区切り文字 (,)、 EOF 行無視 (真) 値で CsvReader クラスの新しいインスタンスを初期化し、文字コードを指定します。
        /// </summary>
        /// <param name="path">CSV ファイルの位置。</param>
        /// <param name="encoding">CSV ファイルのエンコーディング。</param>
        public CsvReader(string path, Encoding encoding)
                : this(new StreamReader(path, encoding)) {
        }

        /// <summary>
        /// CSV リーダーの行の改行文字、フィールド区切り文字をそれぞれ指定して新しいインスタンスを初期化し、 EOF 行を無視するかを指定します。
        /// </summary>
        /// <param name="reader">CSV ファイルを読み込む TextReader。</param>
        /// <param name="newLine">CSV ファイルの行の改行文字。</param>
        /// <param name="delimiter">CSV ファイルのフィールド区切り文字。</param>
        /// <param name="ignoreEofLine">EOF 行を無視するかを表す値。</param>
        public CsvReader(TextReader reader, string newLine, string delimiter, bool ignoreEofLine) {
            // The same three checks are repeated in CsvTokenizer, so either layer rejects a null
            // reader, or an empty newline or delimiter, with ArgumentNullException.
            if (reader == null) {
                throw new ArgumentNullException("reader");
            }
            if (string.IsNullOrEmpty(newLine)) {
                throw new ArgumentNullException("newLine");
            }
            if (string.IsNullOrEmpty(delimiter)) {
                throw new ArgumentNullException("delimiter");
            }
            // The TextReader-only constructor passes Environment.NewLine, which is "\r\n" on
            // Windows, so with that default a bare '\n' is read there as ordinary field text.
            this.tokenizer = new CsvTokenizer(reader, newLine, delimiter);
            this.ignoreEofLine = ignoreEofLine;
        }

        /// <summary>
        /// 行の改行文字、フィールド区切り文字、 EOF 行を無視するかを指定して CsvReader クラスの新しいインスタンスを初期化し、文字コードを Shift-JIS とします。
        /// </summary>
        /// <param name="path">CSV ファイルの位置。</param>
        /// <param name="newLine">CSV ファイルの行の改行文字。</param>
        /// <param name="delimiter">CSV ファイルのフィールド区切り文字。</param>
        /// <param name="ignoreEofLine">EOF 行を無視するかを表す値。</param>
        public CsvReader(string path, string newLine, string delimiter, bool ignoreEofLine)
                : this(new StreamReader(path, Encoding.GetEncoding("Shift_JIS")), newLine, delimiter, ignoreEofLine) {
        }

        /// <summary>
        /// 文字コード、行の改行文字、フィールド区切り文字、 EOF 行を無視するかを指定して CsvReader クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="path">CSV ファイルの位置。</param>
        /// <param name="encoding">CSV ファイルのエンコーディング。</param>
        /// <param name="newLine">CSV ファイルの行の改行文字。</param>
        /// <param name="delimiter">CSV ファイルのフィールド区切り文字。</param>
        /// <param name="ignoreEofLine">EOF 行を無視するかを表す値。</param>
        public CsvReader(string path, Encoding encoding, string newLine, string delimiter, bool ignoreEofLine)
                : this(new StreamReader(path, encoding), newLine, delimiter, ignoreEofLine) {
        }
        #endregion

        #region プロパティ

        /// <summary>
        /// CsvReader が閉じているか否かを取得します。
        /// </summary>
        public bool IsClosed {
            get {
                return tokenizer == null;
            }
        }

        /// <summary>
        /// 現在の CSV レコードの列数を取得します。
        /// </summary>
        /// <exception cref="ObjectDisposedException">
        /// CsvReader が閉じられています。
        /// </exception>
        /// <exception cref="InvalidOperationException">
        /// 読み込み位置が最初のレコードの前、
        /// または、最後のレコードの後にあります。
        /// </exception>
        public int FieldCount {
            get {
                // Field access after Close throws ObjectDisposedException; access before the first
                // Read, or after a Read that returned false, throws InvalidOperationException
                // because values is null then.
                if (tokenizer == null) {
                    throw new ObjectDisposedException("tokenizer");
                }
                if (values == null) {
                    throw new InvalidOperationException("読み込み位置が最初の行の前、または、終端行の後にあります。");
                }
                return values.Length;
            }
        }

        /// <summary>
        /// 現在の CSV レコードの行番を取得を取得します。
        /// </summary>
        public int RowIndex {
            get {
                return rowIndex;
            }
        }

        /// <summary>
        /// 現在のフィールドを取得します。
        /// </summary>
        /// <param name="index">取得するフィールド。</param>
        /// <returns>現在のレコードから取得したフィールド。</returns>
        /// <exception cref="ObjectDisposedException">
        /// CsvReader が閉じられています。
        /// </exception>
        /// <exception cref="InvalidOperationException">
        /// 読み込み位置が最初のレコードの前、
        /// または、最後のレコードの後にあります。
        /// </exception>
        /// <exception cref="IndexOutOfRangeException">
        /// index が 0 未満、
        /// または、現在のフィールド数より大きい値です。
        /// </exception>
        public string this[int index] {
            get {
                if (tokenizer == null) {
                    throw new ObjectDisposedException("tokenizer");
                }
                if (values == null) {
                    throw new InvalidOperationException("読み込み位置が最初の行の前、または、終端行の後にあります。");
                }
                // index is not checked here; an index outside 0..FieldCount-1 throws the array's
                // IndexOutOfRangeException.
                return values[index];
            }
        }

        #endregion

        #region メソッド

        /// <summary>
        /// CSV レコードを現在のインスタンスから 1 レコード読み取ります。
        /// </summary>
        /// <returns>
        /// 次のレコードを読み取った場合は true。
        /// 読み取りが終端に達している場合は false。
        /// </returns>
        /// <exception cref="TokenizerException">
        /// ファイルの読み込みで予期しない値を検知しました。
        /// </exception>
        public bool Read() {

            if (tokenizer == null) {
                throw new ObjectDisposedException("tokenizer");
            }

            // Once end of data has been reached, each further call clears values and returns false
            // without touching the tokenizer.
            if (state == ReadState.EndOfData) {
                values = null;
                return false;
            }

            // list collects the finished fields of this record, and buffer holds the text of the
            // field being built; a new StringBuilder starts after each delimiter.
            var list = new ArrayList();
            var buffer = new StringBuilder();
            // One token is consumed per pass; the loop ends when an unquoted newline returns the
            // state to NewRecord or when the tokenizer runs out.
            do {
                var token = tokenizer.NextToken();
                switch (state) {
                    // At the start of a record, a newline ends the loop at once with no fields, so
                    // a blank line is returned as a record whose FieldCount is 0.
                    case ReadState.NewRecord:
                        // No token at record start means the text ended after a newline; the
                        // record is empty and, with ignoreEofLine, Read returns false instead of
                        // an empty record. For "a,b\r\n" the first Read gives ["a","b"] and the
                        // second returns false.
                        if (token == null) {
                            state = ReadState.EndOfData;
                        } else {
                            // A leading delimiter adds an empty first field; ",x" gives ["", "x"].
                            if (token.Type == Token.Delimiter) {
                                list.Add(buffer.ToString());
                                buffer = new StringBuilder();
                                state = ReadState.Delimiter;
                            } else if (token.Type == Token.NewLine) {
                                state = ReadState.NewRecord;
                            } else if (token.Type == Token.Quotation) {
                                state = ReadState.EnquoteValue;
                            } else if (token.Type == Token.Character) {
                                buffer.Append(token.Value);
                                state = ReadState.Value;
                            } else {
                                throw new ArgumentException("予期しないトークンの種類です。", "Token Type");
                            }
                        }
                        break;
                    // After a delimiter, end of data or a newline still adds the pending empty
                    // field, so "a," gives ["a", ""].
                    case ReadState.Delimiter:
                        if (token == null) {
                            list.Add(buffer.ToString());
                            state = ReadState.EndOfData;
                        } else {
                            if (token.Type == Token.Delimiter) {
                                list.Add(buffer.ToString());
                                buffer = new StringBuilder();
                                state = ReadState.Delimiter;
                            } else if (token.Type == Token.NewLine) {
                                list.Add(buffer.ToString());
                                state = ReadState.NewRecord;
                            } else if (token.Type == Token.Quotation) {
                                // A quote directly after a delimiter or at record start opens a
                                // quoted field; the enclosing quote characters are not added to
                                // the field.
                                state = ReadState.EnquoteValue;
                            } else if (token.Type == Token.Character) {
                                buffer.Append(token.Value);
                                state = ReadState.Value;
                            } else {
                                throw new ArgumentException("予期しないトークンの種類です。", "Token Type");
                            }
                        }
                        break;
                    // In an unquoted field a quote is kept as text, so a"b reads as a"b.
                    case ReadState.Value:
                        if (token == null) {
                            list.Add(buffer.ToString());
                            state = ReadState.EndOfData;
                        } else {
                            if (token.Type == Token.Delimiter) {
                                list.Add(buffer.ToString());
                                buffer = new StringBuilder();
                                state = ReadState.Delimiter;
                            } else if (token.Type == Token.NewLine) {
                                list.Add(buffer.ToString());
                                state = ReadState.NewRecord;
                            } else if (token.Type == Token.Quotation) {
                                buffer.Append(token.Value);
                                state = ReadState.Value;
                            } else if (token.Type == Token.Character) {
                                buffer.Append(token.Value);
                                state = ReadState.Value;
                            } else {
                                throw new ArgumentException("予期しないトークンの種類です。", "Token Type");
                            }
                        }
                        break;
                    // Inside quotes, delimiter and newline tokens are appended with their text, so
                    // one record can span several physical lines while rowIndex counts it once.
                    case ReadState.EnquoteValue:
                        // An unclosed quote at end of data keeps the text read so far as the last
                        // field.
                        if (token == null) {
                            list.Add(buffer.ToString());
                            state = ReadState.EndOfData;
                        } else {
                            if (token.Type == Token.Delimiter) {
                                buffer.Append(token.Value);
                                state = ReadState.EnquoteValue;
                            } else if (token.Type == Token.NewLine) {
                                buffer.Append(token.Value);
                                state = ReadState.EnquoteValue;
                            } else if (token.Type == Token.Quotation) {
                                // A quote inside quotes is held in EnquoteValueEnd until the next
                                // token shows whether it closes the field or is the first of a
                                // doubled quote.
                                state = ReadState.EnquoteValueEnd;
                            } else if (token.Type == Token.Character) {
                                buffer.Append(token.Value);
                                state = ReadState.EnquoteValue;
                            } else {
                                throw new ArgumentException("予期しないトークンの種類です。", "Token Type");
                            }
                        }
                        break;
                    // After a possible closing quote, a delimiter, newline or end of data finishes
                    // the field, while a second quote appends one literal quote and reopens the
                    // quoted field, so "a""b" reads as a"b.
                    case ReadState.EnquoteValueEnd:
                        if (token == null) {
                            list.Add(buffer.ToString());
                            state = ReadState.EndOfData;
                        } else {
                            if (token.Type == Token.Delimiter) {
                                list.Add(buffer.ToString());
                                buffer = new StringBuilder();
                                state = ReadState.Delimiter;
                            } else if (token.Type == Token.NewLine) {
                                list.Add(buffer.ToString());
                                state = ReadState.NewRecord;
                            } else if (token.Type == Token.Quotation) {
                                buffer.Append(token.Value);
                                state = ReadState.EnquoteValue;
                            } else if (token.Type == Token.Character) {
                                // Text after a closing quote is appended and the field goes back
                                // to quoted mode, so in "ab"c,d the following delimiter and
                                // newline become part of the same field.
                                buffer.Append(token.Value);
                                state = ReadState.EnquoteValue;
                            } else {
                                throw new ArgumentException("予期しないトークンの種類です。", "Token Type");
                            }
                        }
                        break;
                    default:
                        throw new ArgumentException("予期しない読み込み状態です。", "Reader State");
                }
            } while (state != ReadState.EndOfData && state != ReadState.NewRecord);
            // values is replaced on every call, so fields from an earlier record are no longer
            // reachable after the next Read.
            values = (string[])list.ToArray(typeof(string));
            // rowIndex starts at -1 and rises on every call that reaches here, including the final
            // empty read that returns false, so after the first record it is 0.
            rowIndex++;
            // Only a zero-field record that ends at end of data is suppressed; a last line without
            // a trailing newline, such as "a,b", is still returned, and the next call returns
            // false through the EndOfData check.
            if (ignoreEofLine && values.Count() == 0 && state == ReadState.EndOfData) {
                values = null;
                return false;
            } else {
                return true;
            }
        }

        /// <summary>
        /// CsvReader を閉じます。
        /// </summary>
        public void Close() {
            // Disposing the tokenizer closes the TextReader; setting the field to null makes
            // IsClosed true, so later reads throw ObjectDisposedException, while a second Close
            // does nothing.
            if (tokenizer != null) {
                tokenizer.Dispose();
                tokenizer = null;
            }
        }
        #endregion

        #region インターフェース

        /// <summary>
        /// CsvReader インスタンスに使用されている Managed リソースと Native リソースを開放します。
        /// </summary>
        public void Dispose() {
            if (!IsClosed) {
                Close();
            }
        }

        #endregion
    }

    /// <summary>
    /// CSV トークンを表します。
    /// </summary>
    class CsvToken {
        #region コンストラクタ

        /// <summary>
        /// CSV の種別、値を指定して CsvToken クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="type">CSV の種別。</param>
        /// <param name="value">トークン値。</param>
        public CsvToken(Token type, string value) {
            this.Type = type;
            this.Value = value;
        }
        #endregion

        #region プロパティ

        /// <summary>
        /// CSV の種別を取得または設定します。
        /// </summary>
        public Token Type {
            get;
            set;
        }

        /// <summary>
        /// トークン値を取得または設定します。
        /// </summary>
        public string Value {
            get;
            set;
        }
        #endregion
    }

    /// <summary>
    /// CSV トークンの列挙機機能を提供します。
    /// </summary>
    class CsvTokenizer : IDisposable {
        /// <summary>
        /// 参照する TextReader を格納します。
        /// </summary>
        private TextReader reader;

        /// <summary>
        /// CSV トークン一覧を格納します。
        /// </summary>
        private CsvToken[] csvTokens;

        /// <summary>
        /// CSV トークンの最大値サイズを格納します。
        /// </summary>
        private int tokenMaxLength;

        /// <summary>
        /// 次のトークンを取得するまでトークンを一時的に格納します。
        /// </summary>
        private StringBuilder buffer = new StringBuilder();

        #region コンストラクタ

        /// <summary>
        /// CSV ファイルを読み込む TextReader と、CSV ファイルの行の改行文字、フィールド区切り文字をそれぞれ指定して CsvTokenizer クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="reader">CSV ファイルを読み込む TextReader。</param>
        /// <param name="newLine">CSV ファイルの行の改行文字。</param>
        /// <param name="delimiter">CSV ファイルのフィールド区切り文字。</param>
        internal CsvTokenizer(TextReader reader, string newLine, string delimiter) {
            if (reader == null) {
                throw new ArgumentNullException("reader");
            }
            if (string.IsNullOrEmpty(newLine)) {
                throw new ArgumentNullException("newLine");
            }
            if (string.IsNullOrEmpty(delimiter)) {
                throw new ArgumentNullException("delimiter");
            }
            this.reader = reader;
            // Tokens are tried in this order: newline, delimiter, quote. The first whose text
            // begins the lookahead wins, which matters only when one token's text is a prefix of
            // another's.
            this.csvTokens = new[] { new CsvToken(Token.NewLine, newLine), new CsvToken(Token.Delimiter, delimiter), new CsvToken(Token.Quotation, CsvUtility.Surrounder) };
            // tokenMaxLength becomes the length of the longest token text, which is how many
            // characters the lookahead holds; with "\r\n", "," and the quote it is 2.
            foreach (var token in csvTokens) {
                if (tokenMaxLength < token.Value.Length) {
                    tokenMaxLength = token.Value.Length;
                }
            }
        }
        #endregion

        #region メソッド

        /// <summary>
        /// 次の CSV トークンを取得し、 CSV ファイルの読み取り位置を一つ先に移動します。
        /// </summary>
        public CsvToken NextToken() {

            // The local buffer collects ordinary characters for a Character token, while the field
            // this.buffer is the lookahead that survives between calls.
            CsvToken next = null;
            var buffer = new StringBuilder();

            if (reader == null) {
                throw new ObjectDisposedException("reader");
            }

            while (true) {
                // The lookahead is topped up to tokenMaxLength characters; ReadBlock returns fewer
                // near the end, and 0 once the reader is exhausted.
                if (this.buffer.Length < tokenMaxLength) {
                    var readBuffer = new char[tokenMaxLength - this.buffer.Length];
                    var readLength = reader.ReadBlock(readBuffer, 0, readBuffer.Length);
                    this.buffer.Append(readBuffer, 0, readLength);
                }
                // An empty lookahead means the input is used up: pending characters are returned
                // as one last Character token, and after that the method returns null, which Read
                // treats as end of data.
                if (this.buffer.Length == 0) {
                    if (buffer.Length > 0) {
                        next = new CsvToken(Token.Character, buffer.ToString());
                    } else {
                        next = null;
                    }
                    break;
                } else {
                    foreach (var token in csvTokens) {
                        if (this.buffer.ToString().StartsWith(token.Value)) {
                            if (buffer.Length > 0) { // バッファにある文字を最初に返却する
                                next = new CsvToken(Token.Character, buffer.ToString());
                            } else { // バッファをクリアし、種別だけを返す
                                // The same CsvToken instance from csvTokens is returned each time,
                                // so changing its Type or Value would change every later token of
                                // that kind.
                                next = token;
                                this.buffer.Remove(0, token.Value.Length);
                            }
                            break;
                        }
                    }
                    if (next != null) { // 当てはまるトークンを返却する
                        break;
                    } else { // 当てはまる区切り文字が見つからなかったので、 1 文字バッファに移し返すループを行う
                        // Characters move one at a time from the lookahead to the local buffer, so
                        // a run of plain text becomes a single Character token; for "a,b" the
                        // first call returns "a", leaving "," in the lookahead, and the next call
                        // returns the delimiter.
                        buffer.Append(this.buffer[0]);
                        this.buffer.Remove(0, 1);
                    }
                }
            }

            return next;
        }
        #endregion

        #region インターフェース

        /// <summary>
        /// CsvTokenizer インスタンスに使用されている Managed リソースと Native リソースを開放します。
        /// </summary>
        public void Dispose() {
            // Closes the underlying TextReader; the null check makes repeated Dispose calls
            // harmless, and NextToken afterwards throws ObjectDisposedException.
            if (reader != null) {
                reader.Close();
                reader = null;
            }
        }

        #endregion
    }
}
