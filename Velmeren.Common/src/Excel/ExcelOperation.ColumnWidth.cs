/*
 * Reads and sets column widths and row heights on excelSheet. Each intermediate COM object is
 * passed through a ComStack, which is disposed when the call ends.
 */
using System;

namespace Velmeren.Common.Excel
{
    public partial class ExcelOperation
    {
        public double GetColumnWidth(object column)
        {
            using (var c = new ComStack())
                return c.Add(c.Add(excelSheet.Columns)[column]).ColumnWidth;
        }

        public void SetColumnWidth(object column, double width)
        {
            SetColumnWidth(column, column, width);
        }

        /// <summary>
        /// Builds one Range from column1 to column2, so every column between them gets the same
        /// width.
        /// </summary>
        public void SetColumnWidth(object column1, object column2, double width)
        {
            using (var c = new ComStack())
                c.Add(excelSheet.Range[c.Add(c.Add(excelSheet.Columns)[column1]), c.Add(c.Add(excelSheet.Columns)[column2])]).ColumnWidth = width;
        }

        public double GetRowHeight(int row)
        {
            using (var c = new ComStack())
                return c.Add(c.Add(excelSheet.Rows)[row]).RowHeight;
        }

        public void SetRowHeight(int row, double height)
        {
            // Passes the same row as both ends of the span.
            SetRowHeight(row, row, height);
        }
    }
}
