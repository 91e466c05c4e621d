/*
 * Sets the font colour of a whole row or of one cell on excelSheet, and sets one column's local
 * number format by delegating to the overload that takes a column range. Each colour setter passes
 * every intermediate object it reaches through a ComStack that is disposed when the call ends.
 */
using System;

namespace Velmeren.Common.Excel
{
    /// <summary>
    /// Excel操作类（注意：方法一定要放在using里面才能使用）
    /// </summary>
    public partial class ExcelOperation : IDisposable
    {
        /// <summary>
        /// 设置指定行字体颜色
        /// </summary>
        /// <param name="row">行号（1基准）</param>
        /// <param name="color">字体颜色</param>
        public void SetFontColor(int row, System.Drawing.Color color)
        {
            using (ComStack comStack = new ComStack())
            {
                // Add returns its argument, so Rows, the row range and its Font are each
                // registered while the chain continues; ToOle turns the colour into the OLE
                // integer that Color takes.
                comStack.Add(comStack.Add(comStack.Add(excelSheet.Rows)[getRangeString(row, row)]).Font).Color = System.Drawing.ColorTranslator.ToOle(color);
            }
        }
        /// <summary>
        /// 设置指定单元格字体颜色
        /// </summary>
        /// <param name="row">行号（1基准）</param>
        /// <param name="column">列（1基准）</param>
        /// <param name="color">字体颜色</param>
        public void SetFontColor(int row, int column, System.Drawing.Color color)
        {
            using (ComStack comStack = new ComStack())
            {
                // Cells is indexed with 1-based row and column here, so cell (2, 3) is C2.
                comStack.Add(comStack.Add(comStack.Add(excelSheet.Cells)[row, column]).Font).Color = System.Drawing.ColorTranslator.ToOle(color);
            }
        }
        /// <summary>
        /// 设置列值格式
        /// </summary>
        /// <param name="column">列（1基准）</param>
        /// <param name="numberFormat">格式</param>
        public void SetColumnNumberFormatLocal(int column, string numberFormat)
        {
            // Passing the same column as both ends gives a range exactly one column wide.
            SetColumnNumberFormatLocal(column, column, numberFormat);
        }
    }
}
