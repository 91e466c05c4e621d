using log4net;
using System;

namespace Velmeren.Common.Excel
{
    public partial class ExcelOperation : IDisposable
    {
        public void SetColumnNumberFormatLocal(int column1, int column2, string numberFormat)
        {
            using (ComStack comStack = new ComStack())
            {
                // Columns column1 through column2 are spanned as one range, so all columns between
                // them are included whatever order the two numbers come in. Each COM object is
                // pushed onto comStack so it is released when the using block ends.
                dynamic columns = comStack.Add(excelSheet.Columns);
                comStack.Add(excelSheet.Range[comStack.Add(columns[column1]), comStack.Add(columns[column2])]).NumberFormatLocal = numberFormat;
            }
        }

        public void SetRowNumberFormatLocal(int row, string numberFormat)
        {
            // A single row is treated as the span from row to itself.
            SetRowNumberFormatLocal(row, row, numberFormat);
        }

        public void SetRowNumberFormatLocal(int row1, int row2, string numberFormat)
        {
            using (ComStack comStack = new ComStack())
            {
                comStack.Add(comStack.Add(excelSheet.Rows)[getRangeString(row1, row2)]).NumberFormatLocal = numberFormat;
            }
        }

        public void SetNumberFormatLocal(int row, int column, string numberFormat)
        {
            // A single cell is treated as a one-cell rectangle from (row, column) to itself.
            SetNumberFormatLocal(row, column, row, column, numberFormat);
        }
    }
}
