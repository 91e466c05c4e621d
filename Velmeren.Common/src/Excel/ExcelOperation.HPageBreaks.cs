/*
 * Reads and adds horizontal page breaks on the current worksheet and counts its vertical ones.
 * Each method registers every COM object it touches in a ComStack, which is disposed when the
 * method ends. GetHPageBreaks changes the view and the active cell while it reads, then puts both
 * back.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using log4net;

using dataTable = System.Data.DataTable;

namespace Velmeren.Common.Excel
{
    public partial class ExcelOperation : IDisposable
    {

        /// <summary>
        /// Returns the row of each break's location, for break indexes 1 through the count. A break
        /// whose lookup throws is skipped, so the list can be shorter than the count.
        /// </summary>
        public List<int> GetHPageBreaks()
        {
            using (var stack = new ComStack())
            {
                List<int> rows = new List<int>();
                XlWindowView windowView = this.ActiveWindowView; 
                ExcelCell activeCell = this.GetActivateCell();
                ExcelCell lastCell = this.GetLastCell();
                
                
                if (windowView != XlWindowView.xlPageBreakPreview)
                {
                    this.ActiveWindowView = XlWindowView.xlPageBreakPreview; 
                }

                SetActivateCell(lastCell.Row, lastCell.Column);
                int count = GetHPageBreaksCount();
                for (int i = 1; i <= count; i++)
                {
                    try
                    {
                        rows.Add(stack.Add(stack.Add(stack.Add(excelSheet.HPageBreaks)[i]).Location).Row);
                    }
                    catch { }
                }

                if (windowView != XlWindowView.xlPageBreakPreview)
                {
                    this.ActiveWindowView = windowView;
                }
                this.SetActivateCell(activeCell.Row, activeCell.Column);   

                return rows;
            }
        }

        public void SetHPageBreaks(int row)
        {
            using (var stack = new ComStack())
            {
                // Excel adds the break above the given row, using its 1-based row index.
                stack.Add(stack.Add(excelSheet.HPageBreaks).Add(stack.Add(stack.Add(excelSheet.Rows)[row])));
            }
        }

        public int GetVPageBreaksCount()
        {
            using (var stack = new ComStack())
            {
                return stack.Add(excelSheet.VPageBreaks).Count;
            }
        }
    }
}
