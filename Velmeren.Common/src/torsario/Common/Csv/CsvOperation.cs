namespace torsario.Common.Csv
{
    /// <summary>
    /// Token を定義する
    /// </summary>
    enum Token
    {
        /// <summary>
        /// 区切り文字 トークン
        /// </summary>
        Delimiter = 0,
        /// <summary>
        /// 改行 トークン
        /// </summary>
        NewLine = 1,
        /// <summary>
        /// 引用符 トークン
        /// </summary>
        Quotation = 2,
        /// <summary>
        /// 文字 トークン
        /// </summary>
        Character = 3
    }

    /// <summary>
    /// ReadState を定義する
    /// </summary>
    enum ReadState
    {
        /// <summary>
        /// 開始 状態
        /// </summary>
        NewRecord = 0,
        /// <summary>
        /// 区切り文字 状態
        /// </summary>
        Delimiter = 1,
        /// <summary>
        /// フィールド値 状態
        /// </summary>
        Value = 2,
        /// <summary>
        /// 引用符で囲まれたフィールド値 状態
        /// </summary>
        EnquoteValue = 3,
        /// <summary>
        /// 引用符終了 状態
        /// </summary>
        EnquoteValueEnd = 4,
        /// <summary>
        /// 終了 状態
        /// </summary>
        EndOfData = 5,
    }
}
