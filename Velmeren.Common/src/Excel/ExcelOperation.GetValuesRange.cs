/*
 * Reads cell values from a worksheet range, addressed either by two A1-style cells or by row and
 * column pairs, and returns them as a two-dimensional object array. Each overload passes every
 * intermediate COM object to a ComStack scoped by a using block, and hands any non-null value to
 * convertValuesArray.
 */
using System;

namespace Velmeren.Common.Excel
{
    /// <summary>
    /// エクセルの操作用インターフェースを提供します。
    /// </summary>
    public partial class ExcelOperation : IDisposable
    {
        /// <summary>
        /// A1:B3 のように指定された範囲のセルの値を配列で返します。
        /// </summary>
        /// <param name="cell1">開始セルを表すA1形式の文字列</param>
        /// <param name="cell2">終了セルを表すA1形式の文字列</param>
        public object[,] GetValues(string cell1, string cell2)
        {
            using (ComStack c = new ComStack())
            {
                object values = c.Add(excelSheet.Range[cell1, cell2]).Value;

                // A null Value gives an empty 0-by-0 array instead of null, so callers can check
                // the array's length without a null test.
                return values == null ? new object[0, 0] : convertValuesArray(values);
            }
        }

        /// <summary>
        /// 行/列を指定して、指定された範囲のセルの値を配列で返します。
        /// </summary>
        /// <param name="row1">開始行を表す数値</param>
        /// <param name="column1">開始列を表す数値</param>
        /// <param name="row2">終了行を表す数値</param>
        /// <param name="column2">終了列を表す数値</param>
        public object[,] GetValues(int row1, int column1, int row2, int column2)
        {
            using (ComStack c = new ComStack())
            {
                // Cells goes onto the same stack as the two corner cells taken from it, so all
                // three share its lifetime.
                dynamic cells = c.Add(excelSheet.Cells);               //  範囲取得

                // Each corner cell is looked up by row and then column, and tracked on its own
                // before being used to build the range.
                object values = c.Add(excelSheet.Range[c.Add(cells[row1, column1]), c.Add(cells[row2, column2])]).Value;

                return values == null ? new object[0, 0] : convertValuesArray(values);
            }
        }
    }
}
