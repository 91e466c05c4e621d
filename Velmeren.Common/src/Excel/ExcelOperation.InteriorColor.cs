/*
 * Reads and writes the fill colour of one sheet cell, converting between Excel's OLE colour
 * integers and Color.
 */
using System;
using System.Drawing;

namespace Velmeren.Common.Excel
{

    public partial class ExcelOperation : IDisposable
    {
        public Color GetInteriorColor(int row, int column)
        {
            using (ComStack comStack = new ComStack())
            {
                // Each intermediate COM object is added to comStack before use, so the block's
                // disposal covers them; the Color property is converted to an int before FromOle.
                return ColorTranslator.FromOle(Convert.ToInt32(comStack.Add(comStack.Add(comStack.Add(excelSheet.Cells)[row, column]).Interior).Color));
            }
        }
        public void SetInteriorColor(int row, int column, Color color)
        {
            using (ComStack comStack = new ComStack())
            {
                // ToOle drops alpha.
                comStack.Add(comStack.Add(comStack.Add(excelSheet.Cells)[row, column]).Interior).Color = ColorTranslator.ToOle(color);
            }
        }
    }
}
