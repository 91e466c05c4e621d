/*
 * Copies a rectangular block of cells as a picture and pastes it at a target cell, given either by
 * row and column or as every cell whose whole value equals a key. Each COM object fetched is added
 * to a ComStack that is disposed when the call ends.
 */
using System;
using System.Collections.Generic;

namespace Velmeren.Common.Excel
{
    public partial class ExcelOperation
    {
        public void CopyPicture(int fromRow1, int fromCol1, int fromRow2, int fromCol2, int pasteRow, int pasteCol)
        {
            using (var c = new ComStack())
            {
                var cells = c.Add(excelSheet.Cells);
                var topLeftCell = c.Add(cells[fromRow1, fromCol1]);
                var bottomRightCell = c.Add(cells[fromRow2, fromCol2]);
                var range = c.Add(c.Add(excelSheet.Range[topLeftCell, bottomRightCell]));
                // Places the picture on the clipboard, so it must run before the Paste below.
                range.CopyPicture();
                var pasteCell = c.Add(cells[pasteRow, pasteCol]);
                excelSheet.Paste(c.Add(excelSheet.Range[pasteCell, pasteCell]));
            }
        }

        public void CopyPicture(int fromRow1, int fromCol1, int fromRow2, int fromCol2, string pasteKey)
        {
            List<ExcelCell> list = FindAllValue(pasteKey, XlLookAt.xlWhole);

            if (list != null)
            {
                foreach (var cell in list)
                {
                    // Clears the matched key text from the cell before the picture is pasted
                    // there.
                    SetValue(cell.Row, cell.Column, null);
                    CopyPicture(fromRow1, fromCol1, fromRow2, fromCol2, cell.Row, cell.Column);
                }
            }
        }
    }
}
