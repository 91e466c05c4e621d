/*
 * Inserts blank cells over a worksheet rectangle given by two corner cells, shifting existing
 * cells in the chosen direction; the longer overload then copies another rectangle into that new
 * space.
 */
using System;
using System.Dynamic;

namespace Velmeren.Common.Excel
{
    public partial class ExcelOperation : IDisposable
    {
        public void InsertRange(int row1, int column1, int row2, int column2, XlDirection direction = XlDirection.Down)
        {
            using (var c = new ComStack())
            {
                c.Add(excelSheet.Range[c.Add(c.Add(excelSheet.Cells)[row1, column1]), c.Add(c.Add(excelSheet.Cells)[row2, column2])]).Insert(direction);
            }
        }

        public void InsertRange(int copyRow1, int copyColumn1, int copyRow2, int copyColumn2, int row1, int column1, int row2, int column2, XlDirection direction = XlDirection.Down)
        {
            InsertRange(row1, column1, row2, column2, direction);
            // Runs after the insert, so the copy fills the freshly inserted cells instead of
            // overwriting existing ones.
            CopyRange(copyRow1, copyColumn1, copyRow2, copyColumn2, row1, column1, row2, column2);
        }
    }
}
