/*
 * Sets vertical and horizontal alignment on single cells or rectangular ranges of the active
 * sheet, and hides whole columns or rows. The combined SetAlign overloads apply horizontal
 * alignment first, then vertical, to the same target. Each COM object taken from the sheet is
 * added to a ComStack that is disposed when its using block ends.
 */
using log4net;
using System;
using System.Data.OleDb;
using System.Web;
using System.Web.SessionState;
using System.Windows.Forms;

namespace Velmeren.Common.Excel
{
    public partial class ExcelOperation : IDisposable
    {
        public void SetVAlign(int row1, int column1, int row2, int column2, XlVAlign valign)
        {
            using (var stack = new ComStack())
            {
                // Set alignment of cell
                var cells = stack.Add(excelSheet.Cells);
                // The two corner cells bound the range, so (2,1) and (4,3) select A2:C4.
                var range = stack.Add(excelSheet.Range[stack.Add(cells[row1, column1]), stack.Add(cells[row2, column2])]);
                range.VerticalAlignment = valign;
            }
        }
        public void SetAlign(string cell, XlHAlign halign, XlVAlign valign, int indentLevel = 0)
        {
            // Set alignment of cell
            this.SetHAlign(cell, halign, indentLevel);
            this.SetVAlign(cell, valign);
        }
        public void SetAlign(string cell1, string cell2, XlHAlign halign, XlVAlign valign)
        {
            // Set alignment of cell
            this.SetHAlign(cell1, cell2, halign,0);
            // This overload takes no indent, so the horizontal step always passes zero.
            this.SetVAlign(cell1, cell2, valign);
        }
        public void SetAlign(int row, int column, XlHAlign halign, XlVAlign valign, int indentLevel = 0)
        {
            // Set alignment of cell
            this.SetHAlign(row, column, halign, indentLevel);
            this.SetVAlign(row, column, valign);
        }
        public void SetAlign(int row1, int column1, int row2, int column2, XlHAlign halign, XlVAlign valign, int indentLevel = 0)
        {
            // Set alignment of cell
            this.SetHAlign(row1, column1, row2, column2, halign, indentLevel);
            this.SetVAlign(row1, column1, row2, column2, valign);
        }
        public void HideColumn(int column)
        {
            HideColumn(column, column);
        }
        public void HideColumn(int column1, int column2)
        {
            using (var stack = new ComStack())
            {
                // Columns is read twice and each reference is added to the stack, so both are
                // disposed with it; equal bounds hide one column.
                stack.Add(excelSheet.Range[stack.Add(stack.Add(excelSheet.Columns)[column1]), stack.Add(stack.Add(excelSheet.Columns)[column2])]).Hidden = true;
            }
        }
        public void HideRow(int row)
        {
            // Passing the row as both bounds hides just that row.
            HideRow(row, row);
        }
    }
}
