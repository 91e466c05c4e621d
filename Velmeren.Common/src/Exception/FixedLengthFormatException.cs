namespace Velmeren.Common.Exception
{
    /// <summary>
    /// 固定長テキストの行の長さが不正な場合の例外
    /// </summary>
    public class FixedLengthFormatException : System.Exception
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="row">行番号</param>
        /// <param name="line">行の文字列</param>
        public FixedLengthFormatException(int row, string line)
            : base($"row={row}, line={line}")
        {
        }
    }
}
