/*
 * Draws cell borders on the sheet held in excelSheet, either styling one chosen edge group of a
 * range given by row and column numbers or outlining a range given by two address strings; each
 * COM object fetched from Excel is registered with a ComStack that lives only for the call.
 */
using log4net;
using System;


namespace Velmeren.Common.Excel
{
    public partial class ExcelOperation : IDisposable
    {
        public void SetBorder(int row1, int column1, int row2, int column2, XlBordersIndex bordersIndex, XlLineStyle lineStyle, XlBorderWeight borderWeight)
        {
            using (ComStack c = new ComStack())
            {
                // Get Range
                dynamic cells = c.Add(excelSheet.Cells);

                // Set Border
                dynamic range = c.Add(excelSheet.Range[c.Add(cells[row1, column1]), c.Add(cells[row2, column2])]);

                // Indexing Borders with bordersIndex styles just that edge group of the range, not
                // its whole outline.
                dynamic border = c.Add(c.Add(range.Borders)[bordersIndex]);

                border.Weight = borderWeight;

                border.LineStyle = lineStyle;
            }
        }

        /// <summary>
        /// The two corners go straight into Range as strings, unlike SetBorder, which builds the
        /// range from numeric cells.
        /// </summary>
        public void SetBorderAround(string cell1, string cell2, XlLineStyle lineStyle, XlBorderWeight borderWeight)
        {
            using (ComStack c = new ComStack())
            {
                // Get Range
                dynamic range = c.Add(excelSheet.Range[cell1, cell2]);

                // BorderAround is a method of the range that draws the border itself.
                range.BorderAround(lineStyle, borderWeight);
            }
        }
    }
}
