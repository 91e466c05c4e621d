/*
 * Sets horizontal and vertical alignment on a worksheet range given by A1-style addresses or by
 * row and column numbers. Single-cell and center-across-selection overloads pass through to the
 * general range overloads, and each COM object obtained along the way is registered with a
 * ComStack scoped to the call.
 */
using System;
using Type = System.Type;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Velmeren.Common.Excel
{
    public partial class ExcelOperation : IDisposable
    {
        public void SetHAlign(int row1, int column1, int row2, int column2, XlHAlign halign, int indentLevel = 0)
        {
            using (ComStack c = new ComStack())
            {
                var cells = c.Add(excelSheet.Cells);
                // The range is built from its two corner cells, and every intermediate object,
                // cells included, goes through c.Add before use.
                c.Add(excelSheet.Range[c.Add(cells[row1, column1]), c.Add(cells[row2, column2])]).HorizontalAlignment = halign;
                // A second range object is created for the indent rather than reusing the first;
                // it is registered with the stack the same way.
                c.Add(excelSheet.Range[c.Add(cells[row1, column1]), c.Add(cells[row2, column2])]).IndentLevel = indentLevel;
            }
        }

        public void SetHAlignCenterAcrossSelection(string cell1, string cell2)
        {
            SetHAlign(cell1, cell2, XlHAlign.CenterAcrossSelection, 0);
        }
        public void SetHAlignCenterAcrossSelection(int row1, int column1, int row2, int column2)
        {
            SetHAlign(row1, column1,  row2, column2, XlHAlign.CenterAcrossSelection, 0);
        }

        public void SetVAlign(string cell, XlVAlign valign)
        {
            this.SetVAlign(cell, cell, valign);
        }
        public void SetVAlign(string cell1, string cell2, XlVAlign valign)
        {
            using (ComStack c = new ComStack())
            {
                // Excel's Range accepts two addresses as opposite corners, so "A1", "C3" covers
                // nine cells.
                c.Add(excelSheet.Range[cell1, cell2]).VerticalAlignment = valign;
            }
        }

        public void SetVAlign(int row, int column, XlVAlign valign)
        {
            // Both corners are the same cell, so the range covers one cell.
            this.SetVAlign(row, column, row, column, valign);
        }
    }
}
