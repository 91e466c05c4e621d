namespace Velmeren.Common.Excel
{
    /// <summary>
    /// セル情報
    /// </summary>
    public class ExcelCell
    {
        public ExcelCell(int row, int column, string text, object value, object value2, string comment, string formula, string formulaR1C1)
        {
            this.Row = row;
            this.Column = column;
            this.Text = text;
            this.Value = value;
            this.Value2 = value2;
            this.Comment = comment;
            this.Formula = formula;
            this.FormulaR1C1 = formulaR1C1;
        }

        /// <summary>
        /// 行番号
        /// </summary>
        public int Row { get; private set; }

        /// <summary>
        /// 列番号
        /// </summary>
        public int Column { get; private set; }

        /// <summary>
        /// 表示文字列
        /// </summary>
        public string Text { get; private set; }

        /// <summary>
        /// 値
        /// </summary>
        public object Value { get; private set; }

        /// <summary>
        /// 値（Value2）
        /// </summary>
        public object Value2 { get; private set; }

        /// <summary>
        /// コメント
        /// </summary>
        public string Comment { get; private set; }

        /// <summary>
        /// 数式
        /// </summary>
        public string Formula { get; private set; }

        /// <summary>
        /// 数式（R1C1形式）
        /// </summary>
        public string FormulaR1C1 { get; private set; }

        /// <summary>
        /// 位置が同じかどうか
        /// </summary>
        /// <param name="cell">比較するセル</param>
        /// <returns>行番号と列番号が同じ場合true</returns>
        public bool EqualsAsPosition(ExcelCell cell)
        {
            return cell != null && this.Row == cell.Row && this.Column == cell.Column;
        }
    }
}
