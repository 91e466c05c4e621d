/*
 * Sets the height of a span of sheet rows, and copies one column onto another through the
 * range-based overload.
 */
using System;

namespace Velmeren.Common.Excel
{
	public partial class ExcelOperation : IDisposable
	{

		public void SetRowHeight(int row1, int row2, double height)
        {
			using (ComStack c = new ComStack())
			{
				// The Rows collection and the indexed range both go through the ComStack, which is
				// disposed when the block ends.
				c.Add(c.Add(excelSheet.Rows)[getRangeString(row1, row2)]).RowHeight = height;
			}

		}

		public void CopyColumns(int fromColumn, int toColumn)
		{
			// Passing each column as both start and end makes a single-column range.
			CopyColumns(fromColumn, fromColumn, toColumn, toColumn);
		}
	}
}
