/*
 * Copies one rectangular block of cells on excelSheet onto another block, each given by the row
 * and column of two opposite corners.
 */
using System;

namespace Velmeren.Common.Excel
{
    public partial class ExcelOperation : IDisposable
    {
        public void CopyRange(int copyRow1, int copyColumn1, int copyRow2, int copyColumn2, int row1, int column1, int row2, int column2)
        {
            using (ComStack cs = new ComStack())
            {
                // Every Cells, corner-cell and Range object goes through cs.Add, which returns it,
                // so all of them are held by the ComStack that is disposed when the using block
                // ends.
                cs.Add(excelSheet.Range[cs.Add(cs.Add(excelSheet.Cells)[copyRow1, copyColumn1]), cs.Add(cs.Add(excelSheet.Cells)[copyRow2, copyColumn2])]).Copy(cs.Add(excelSheet.Range[cs.Add(cs.Add(excelSheet.Cells)[row1, column1]), cs.Add(cs.Add(excelSheet.Cells)[row2, column2])]));
            }
        }
    }
}
