/*
 * Hides, filters and auto-fits rows and columns of excelSheet, passing every intermediate COM
 * object through a ComStack that is disposed when each call ends.
 */
using System;

namespace Velmeren.Common.Excel
{
    public partial class ExcelOperation : IDisposable
    {
        public void HideRow(int row1, int row2)
        {
            using (ComStack comStack = new ComStack())
            {
                // Rows is indexed by the string getRangeString builds from both row numbers, so
                // the whole span is hidden in one call.
                comStack.Add(comStack.Add(excelSheet.Rows)[getRangeString(row1, row2)]).Hidden = true;
            }
        }

        public void AutoFilter(int row)
        {
            using (ComStack comStack = new ComStack())
            {
                comStack.Add(comStack.Add(excelSheet.Rows)[row]).AutoFilter();
            }
        }

        public void AutoFitWidth(int column)
        {
            AutoFitWidth(column, column);
        }

        public void AutoFitWidth(int column1, int column2)
        {
            using (ComStack comStack = new ComStack())
            {
                // The range spans column1 to column2; AutoFitWidth(5) passes 5 twice and fits a
                // single column.
                comStack.Add(excelSheet.Range[comStack.Add(comStack.Add(excelSheet.Columns)[column1]), comStack.Add(comStack.Add(excelSheet.Columns)[column2])]).AutoFit();
            }
        }
    }
}
