/*
 * Applies a local number format to a row/column rectangle, or a border style to an address range,
 * on excelSheet; every COM object touched is added to a ComStack disposed when the call ends.
 */
using System;
using log4net;
using System.Data.OleDb;

namespace Velmeren.Common.Excel
{
    public partial class ExcelOperation: IDisposable
    {
        public void SetNumberFormatLocal(int row1, int column1, int row2, int column2, string numberFormat)
        {
            using (ComStack comstack = new ComStack())
            {
                var cells = comstack.Add(excelSheet.Cells);
                // Excel indices are 1-based; corners (2,1) and (4,3) cover A2:C4.
                comstack.Add(excelSheet.Range[comstack.Add(cells[row1, column1]), comstack.Add(cells[row2, column2])]).NumberFormatLocal = numberFormat;
            }
        }

        public void SetBorder(string cell1, string cell2, XlBordersIndex bordersIndex, XlLineStyle lineStyle)
        {
            using (ComStack comstack = new ComStack())
            {
                // Each link is registered: the range, its Borders, then the bordersIndex border.
                comstack.Add(comstack.Add(comstack.Add(excelSheet.Range[cell1, cell2]).Borders)[bordersIndex]).LineStyle = lineStyle;
            }
        }
        
    }
}
