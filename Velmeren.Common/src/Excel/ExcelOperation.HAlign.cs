using System;

namespace Velmeren.Common.Excel
{
    /// <summary>
    /// Excelカスタムクラス_操作編
    /// </summary>
    public partial class ExcelOperation : IDisposable
    {

        /// <summary>
        /// セル結合解除をおこないます
        /// </summary>
        /// <param name="row1">セル1行目</param>
        /// <param name="column1">セル1列目</param>
        /// <param name="row2">セル2行目</param>
        /// <param name="column2">セル2列目</param>
        public void UnMerge(int row1, int column1, int row2, int column2)
        {
            // Every COM object created inside this block, including each intermediate cell
            // reference, is pushed onto the stack so that all of them are released when the block
            // ends, even if UnMerge throws.
            using (var cst = new ComStack())
            {
                dynamic cells = cst.Add(excelSheet.Cells);
                // Each corner cell is wrapped in the stack before Range receives it; passing
                // cells[r, c] unwrapped would leave those two COM references unreleased.
                dynamic range = cst.Add(excelSheet.Range[cst.Add(cells[row1, column1]), cst.Add(cells[row2, column2])]);
                range.UnMerge();
            }
        }

        /// <summary>
        /// 指定セルの文字配置を変更する。
        /// </summary>
        /// <param name="cell">セル1</param>
        /// <param name="halign">水平方向の文字配置(enum型)</param>
        /// <param name="indentLevel">配置を水平方向へ移動する回数の増分(省略可)</param>
        public void SetHAlign(string cell, XlHAlign halign, int indentLevel = 0)
        {
            SetHAlign(cell, cell, halign, indentLevel);
        }

        /// <summary>
        /// セル範囲の文字配置を変更する
        /// </summary>
        /// <param name="cell1">セル1</param>
        /// <param name="cell2">セル2</param>
        /// <param name="halign">水平方向の文字配置(enum型)</param>
        /// <param name="indentLevel">配置を水平方向へ移動する回数の増分(省略可)</param>
        public void SetHAlign(string cell1, string cell2, XlHAlign halign, int indentLevel = 0)
        {
            using (var cst = new ComStack())
            {
                // Range is fetched twice and each result is registered separately, so both
                // references are released. Reusing one variable would need only one.
                cst.Add(excelSheet.Range[cell1, cell2]).HorizontalAlignment = halign;
                cst.Add(excelSheet.Range[cell1, cell2]).IndentLevel = indentLevel;
            }
        }

        /// <summary>
        /// 指定セルの文字配置を変更する。
        /// </summary>
        /// <param name="row">行(1..x)</param>
        /// <param name="column">列(1..y)</param>
        /// <param name="halign">水平方向の文字配置(enum型)</param>
        /// <param name="indentLevel">配置を水平方向へ移動する回数の増分(省略可)</param>
        public void SetHAlign(int row, int column, XlHAlign halign, int indentLevel = 0)
        {
            // Delegates to a six-argument overload with the same cell as both corners, so the
            // range covers exactly one cell.
            SetHAlign(row, column, row, column, halign, indentLevel);
        }
    }
}
