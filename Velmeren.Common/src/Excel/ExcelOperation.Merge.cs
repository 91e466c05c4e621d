/*
 * Merges and unmerges cell ranges on the worksheet through Excel COM interop, addressing a range
 * by two A1-style corners or by a top-left cell plus spans. Every COM object touched is added to a
 * ComStack that is disposed when each call ends.
 */
using System;
using System.Windows.Forms;
using Velmeren.Common;
using System.Drawing.Printing;
using System.Runtime.CompilerServices;

namespace Velmeren.Common.Excel
{
    public partial class ExcelOperation : IDisposable
    {
        public void Merge(string cell1, string cell2)
        {
            using (ComStack comStack = new ComStack())
            {
                comStack.Add(excelSheet.Range[cell1, cell2]).Merge();

            }
        }
        public void Merge(int row, int column, int rowSpan, int columnSpan)
        {
            using (ComStack comStack = new ComStack())
            {
                dynamic cells = comStack.Add(excelSheet.Cells);
                // The bottom-right corner is the start plus span minus one: row 2, column 3,
                // rowSpan 2, columnSpan 3 reach cells[3,5], merging C2:E3.
                dynamic range = comStack.Add(excelSheet.Range[comStack.Add(cells[row, column]), comStack.Add(cells[row + rowSpan - 1, column + columnSpan - 1])]);
                range.Merge();
            }
        }
        public void UnMerge(string cell)
        {
            // Passing the same address as both corners makes a one-cell range.
            UnMerge(cell, cell);
        }

        
        public void UnMerge(int row, int column)
        {
            UnMerge(row, column, row, column);
        }
        public void UnMerge(string cell1, string cell2)
        {
            using (ComStack comStack = new ComStack())
            {
                comStack.Add(excelSheet.Range[cell1, cell2]).UnMerge();
            }
        }

    }


}
