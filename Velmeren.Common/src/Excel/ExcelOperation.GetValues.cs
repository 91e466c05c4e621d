using System;
using System.Collections.Concurrent;

namespace Velmeren.Common.Excel
{
    /// <summary>
    /// EXCEL Operation related base class
    /// This is for sheet level operation
    /// </summary>
    public partial class ExcelOperation : IDisposable
    {
        /// <summary>
        /// Method to return reference values in a 2D array
        /// </summary>
        /// <param name="cell">Defines A1 notation of the cell</param>
        public object[,] GetValues(string cell)
        {
            // Every COM object from Cells, SpecialCells and Range is pushed onto refStack so
            // disposing it releases them all; an intermediate left unreleased can keep the Excel
            // process alive.
            using (ComStack refStack = new ComStack())
            {
                object refValues = refStack.Add(excelSheet.Range[cell, refStack.Add(refStack.Add(excelSheet.Cells).SpecialCells[XlCellType.LastCell])]).Value;
                // Value is null when the range holds nothing, so an empty 0x0 table is returned
                // instead.
                return refValues == null ? new object[0, 0] : convertValuesArray(refValues);
            }
        }

        /// <summary>
        /// Method to return reference values in a 2D array
        /// </summary>
        /// <param name="row">Defines Row of the cell</param>
        /// <param name="column">Defines Column of the cell</param>
        public object[,] GetValues(int row, int column)
        {
            using (ComStack refStack = new ComStack())
            {
                dynamic refCells = refStack.Add(excelSheet.Cells);
                // The range runs from the given cell to the sheet's last used cell, both taken
                // from the same Cells object.
                object refValues = refStack.Add(excelSheet.Range[refStack.Add(refCells[row, column]), refStack.Add(refCells.SpecialCells[XlCellType.LastCell])]).Value;
                return refValues == null ? new object[0, 0] : convertValuesArray(refValues);
            }
        }
    }
}
