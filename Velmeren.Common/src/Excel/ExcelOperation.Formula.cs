/*
 * Clears and writes formulas on rectangular ranges of excelSheet and finds its last cell, passing
 * every COM object it obtains, even intermediate Cells and corner cells, through comStack.Add
 * inside a using block.
 */
using System;

namespace Velmeren.Common.Excel
{
    public partial class ExcelOperation : IDisposable
    {
        public void ClearContents(int row1, int column1, int row2, int column2)
        {
            using (ComStack comStack = new ComStack())
            {
                var cells = comStack.Add(excelSheet.Cells);
                // Both corner cells are inclusive, so the whole rectangle between them is cleared.
                comStack.Add(excelSheet.Range[comStack.Add(cells[row1, column1]), comStack.Add(cells[row2, column2])]).ClearContents();
            }
        }

        public ExcelCell GetLastCell ()
        {
            using (ComStack comStack = new ComStack())
            {
                // createExcelCell runs before the ComStack is disposed.
                return createExcelCell(comStack, comStack
                    .Add(comStack.Add(excelSheet.Cells).SpecialCells[XlCellType.LastCell]));
            }
        }

        public void SetFormula(string cell, string formula)
        {
            // The same address as both corners gives a one-cell range.
            SetFormula(cell, cell, formula);
        }

        public void SetFormula(string cell1, string cell2, string formula)
        {
            using (ComStack comStack = new ComStack())
            {
                // On a multi-cell range Excel fills every cell, shifting relative references per
                // cell.
                comStack.Add(comStack.Add(excelSheet.Cells).Range[cell1, cell2]).Formula = formula;
            }
        }
    }
}
