/*
 * Applies a fill pattern and pattern colour to one cell or a rectangle on excelSheet via
 * late-bound COM calls.
 */
using System;

namespace Velmeren.Common.Excel
{
    public partial class ExcelOperation : IDisposable
    {
        public void SetInteriorPattern(int row, int column, XlPattern pattern, XlColorIndex colorIndex)
        {
            // Every intermediate COM object passes through stack.Add, so the stack's disposal
            // covers them.
            using (ComStack stack = new ComStack())
            {
                dynamic interior = stack.Add(stack.Add(stack.Add(excelSheet.Cells)[row, column]).Interior);
                interior.Pattern = pattern;
                interior.PatternColorIndex = colorIndex;
            }
        }
        public void SetInteriorPattern(int row1, int column1, int row2, int column2, XlPattern pattern, XlColorIndex colorIndex)
        {
            using (ComStack stack = new ComStack())
            {
                dynamic cells = stack.Add(excelSheet.Cells);
                // The Range spans both corners inclusively: (2,3) to (4,5) covers nine cells.
                dynamic interior = stack.Add(stack.Add(stack.Add(excelSheet.Cells).Range[stack.Add(cells[row1, column1]), stack.Add(cells[row2, column2])]).Interior);

                interior.Pattern = pattern;
                interior.PatternColorIndex = colorIndex;
            }
        }
    }
}
