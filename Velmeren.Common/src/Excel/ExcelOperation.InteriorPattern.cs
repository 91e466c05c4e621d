/*
 * Fills cells on the current worksheet through Excel COM interop, either a solid color over a
 * rectangle or a pattern on one cell. Each COM object obtained is added to a ComStack that is
 * disposed when the using block ends.
 */
using System;
using System.Drawing;

namespace Velmeren.Common.Excel
{
    public partial class ExcelOperation : IDisposable
    {
        /// <summary>
        /// Excel设置背景颜色
        /// </summary> 
        public void SetInteriorColor(int row1, int column1, int row2, int column2, Color color)
        {
            using (ComStack c = new ComStack())
            {
                var cells = c.Add(excelSheet.Cells);
                // The range spans the corner cells (row1, column1) and (row2, column2), and ToOle
                // turns the Color into the OLE integer that Interior.Color takes.
                c.Add(c.Add(c.Add(excelSheet.Cells).Range[
                     c.Add(cells[row1, column1]), c.Add(cells[row2, column2])]).Interior).Color = System.Drawing.ColorTranslator.ToOle(color);  //设置所选区域的颜色；
            }
        }

        /// <summary>
        /// Excel设置图案和颜色
        /// </summary> 
        public void SetInteriorPattern(int row, int column, XlPattern pattern, Color patternColor)
        {
            using (ComStack c = new ComStack())
            {
                var interior = c.Add(c.Add(c.Add(excelSheet.Cells)[row, column]).Interior);
                interior.Pattern = pattern;
                interior.PatternColor = System.Drawing.ColorTranslator.ToOle(patternColor);
            }
        }
    }
}
