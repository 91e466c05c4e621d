/*
 * Sets one border edge on a worksheet range given by two cell addresses or by row and column
 * numbers, registering every intermediate COM object with a ComStack that is disposed at the end
 * of each call.
 */
using System;

namespace Velmeren.Common.Excel
{
	public partial class ExcelOperation : IDisposable
	{
        public void SetBorder(string cell1, string cell2, XlBordersIndex bordersIndex, XlLineStyle lineStyle, XlBorderWeight borderWeight)
		{
			using (var comStack = new ComStack())
			{
				dynamic range = comStack.Add(excelSheet.Range[cell1, cell2]);
				dynamic border = comStack.Add(comStack.Add(range.Borders)[bordersIndex]);
				border.Weight = borderWeight;
				border.LineStyle = lineStyle;
			}
		}

		public void SetBorder(int row1, int column1, int row2, int column2, XlBordersIndex bordersIndex, XlLineStyle lineStyle)
		{
			using (var comStack = new ComStack())
			{
				dynamic cells = comStack.Add(excelSheet.Cells);
				dynamic range = comStack.Add(excelSheet.Range[comStack.Add(cells[row1, column1]), comStack.Add(cells[row2, column2])]);
				dynamic border = comStack.Add(comStack.Add(range.Borders)[bordersIndex]);
				// Unlike the address overload, this leaves the border weight unchanged.
				border.LineStyle = lineStyle;
			}
		}
	}
}
