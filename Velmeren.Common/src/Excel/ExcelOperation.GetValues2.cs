/*
 * Reads the Value2 contents of a rectangle running from a start cell to the sheet's last cell.
 * Each intermediate COM object is registered with a ComStack that is disposed at the end of the
 * block.
 */
using log4net;
using System;

using System.Windows.Forms;

namespace Velmeren.Common.Excel
{ 	
	public partial class ExcelOperation : IDisposable
	{
        public object[,] GetValues2(string cell)
		{
			using (ComStack stack = new ComStack())
			{
				object values = stack.Add(excelSheet.Range[cell, stack.Add(stack.Add(excelSheet.Cells).SpecialCells[XlCellType.LastCell])]).Value2;
				// A null Value2 gives an empty 0×0 array instead of null.
				return values == null ? new object[0, 0] : convertValuesArray(values);
			}
		}

		/// <summary>
		/// Same as the string overload, except the start cell is given as row and column indexes
		/// into Cells.
		/// </summary>
		public object[,] GetValues2(int row, int column)
		{
			using (ComStack stack = new ComStack())
			{
				var cells = stack.Add(excelSheet.Cells);
				object values = stack.Add(excelSheet.Range[
                    stack.Add(cells[row, column]),
                    stack.Add(cells.SpecialCells[XlCellType.LastCell])
				]).Value2;
				return values == null ? new object[0, 0] : convertValuesArray(values);
			}
		}
	}
} 
