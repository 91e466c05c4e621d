using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using Velmeren.Common.Utility;

namespace Velmeren.Common.Excel
{
    /// <summary>
    /// Excel操作クラス
    /// </summary>
    public partial class ExcelOperation : IDisposable
    {
        /// <summary>
        /// セルから文字列を取得する
        /// </summary>
        /// <param name="row">行番号</param>
        /// <param name="column">列番号</param>
        /// <returns>文字列</returns>
        public string GetText(int row, int column)
        {
            using (ComStack comStack = new ComStack())
            {
                // Both the Cells collection and the single cell are pushed onto the stack so they
                // are released when it is disposed. A null Text becomes an empty string.
                return ConvertUtility.ToString(comStack.Add(comStack.Add(excelSheet.Cells)[row, column]).Text, string.Empty);
            }
        }

        /// <summary>
        /// セルに値をセットする
        /// </summary>
        /// <param name="cell">セル</param>
        /// <param name="value">値</param>
        public void SetValue(string cell, object value)
        {
            // Uses the same address as start and end, so the range is one cell.
            SetValues(cell, cell, value);
        }

        /// <summary>
        /// セルに値をセットする
        /// </summary>
        /// <param name="row">行番号</param>
        /// <param name="column">列番号</param>
        /// <param name="value">値</param>
        public void SetValue(int row, int column, object value)
        {
            using (ComStack comStack = new ComStack())
            {
                comStack.Add(comStack.Add(excelSheet.Cells)[row, column]).Value = value;
            }
        }

        /// <summary>
        /// セルに値をセットする
        /// </summary>
        /// <param name="cell1">起点セル</param>
        /// <param name="cell2">終点セル</param>
        /// <param name="value">値</param>
        public void SetValues(string cell1, string cell2, object value)
        {
            using (ComStack comStack = new ComStack())
            {
                var cells = comStack.Add(excelSheet.Cells);
                // Cells and the range are on the stack before the write, so they are released
                // even if the assignment throws.
                var range = comStack.Add(cells.Range[cell1, cell2]);
                // One value assigned to a multi-cell range fills every cell with it; an array
                // fills cells by position.
                range.Value = value;
            }
        }

        /// <summary>
        /// セルに値をセットする
        /// </summary>
        /// <param name="row">行番号</param>
        /// <param name="column">列番号</param>
        /// <param name="data">2次元データ</param>
        public void SetValues(int row, int column, object[] data)
        {
            // The 1D array is turned into 2D before writing; which direction it runs across the
            // sheet is decided by Convert1DTo2D.
            SetValues(row, column, ArrayUtility.Convert1DTo2D(data));
        }

        /// <summary>
        /// セルに値をセットする
        /// </summary>
        /// <param name="row">行番号</param>
        /// <param name="column">列番号</param>
        /// <param name="data">2次元データ</param>
        public void SetValues(int row, int column, DataRow data)
        {
            SetValues(row, column, ArrayUtility.Convert1DTo2D(data.ItemArray));
        }

        /// <summary>
        /// セルに値をセットする
        /// </summary>
        /// <param name="row">行番号</param>
        /// <param name="column">列番号</param>
        /// <param name="data">2次元データ</param>
        public void SetValues(int row, int column, IEnumerable<IEnumerable<object>> data)
        {
            // Sizes come from the first row only: a later row longer than it overflows the array
            // and throws, and a shorter one leaves its trailing cells null. Empty data throws in
            // First() before anything is written.
            object[,] arrayValues = new object[data.Count(), data.First().Count()];
            int rowIndex = 0;
            foreach (IEnumerable<object> rowEnumerable in data)
            {
                int columnIndex = 0;
                foreach (object rowData in rowEnumerable)
                {
                    arrayValues[rowIndex, columnIndex] = rowData;
                    columnIndex++;
                }

                rowIndex++;
            }

            SetValues(row, column, arrayValues);
        }

        /// <summary>
        /// セルに値をセットする
        /// </summary>
        /// <param name="row">行番号</param>
        /// <param name="column">列番号</param>
        /// <param name="data">2次元データ</param>
        public void SetValues(int row, int column, IEnumerable<IEnumerable<KeyValuePair<string, object>>> data)
        {
            // Only the values are written, in each row's enumeration order; keys are ignored, so
            // rows must list their pairs in the same column order. Row width comes from the first
            // row, as in the plain object overload.
            object[,] arrayValues = new object[data.Count(), data.First().Count()];
            int rowIndex = 0;
            foreach (IEnumerable<KeyValuePair<string, object>> rowEnumerable in data)
            {
                int columnIndex = 0;
                foreach (KeyValuePair<string, object> rowData in rowEnumerable)
                {
                    arrayValues[rowIndex, columnIndex] = rowData.Value;
                    columnIndex++;
                }

                rowIndex++;
            }

            SetValues(row, column, arrayValues);
        }

        /// <summary>
        /// セルに値をセットする
        /// </summary>
        /// <param name="row">行番号</param>
        /// <param name="column">列番号</param>
        /// <param name="data">2次元データ</param>
        public void SetValues(int row, int column, DataTable data)
        {
            // An empty table gives a zero-sized array, for which nothing is written.
            object[,] arrayValues = new object[data.Rows.Count, data.Columns.Count];
            int rowIndex = 0;
            foreach (DataRow rowData in data.Rows)
            {
                int columnIndex = 0;
                foreach (DataColumn columnData in data.Columns)
                {
                    // Reads by column name rather than by index, so the values follow the table's
                    // column order.
                    arrayValues[rowIndex, columnIndex] = rowData[columnData.ColumnName];
                    columnIndex++;
                }

                rowIndex++;
            }

            SetValues(row, column, arrayValues);
        }

        /// <summary>
        /// セルに値をセットする
        /// </summary>
        /// <param name="row">行番号</param>
        /// <param name="column">列番号</param>
        /// <param name="data">2次元データ</param>
        public void SetValues(int row, int column, ExcelMultiRowsData data)
        {
            SetValues(row, column, data.GetData());
        }
    }
}
