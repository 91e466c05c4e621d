/*
 * Reads one worksheet cell's font through Excel COM interop and turns it into a
 * System.Drawing.Font, merging bold, italic and underline into one FontStyle bitmask.
 */
using System;

namespace Velmeren.Common.Excel
{
    public partial class ExcelOperation : IDisposable
    {
        public System.Drawing.Font GetFont(int row, int column)
        {
            using (ComStack c = new ComStack())
            {
                dynamic currentFont = c.Add(c.Add(c.Add(excelSheet.Cells)[row, column]).Font);
                // Flags follow FontStyle values Bold=1, Italic=2, Underline=4, so a bold italic
                // cell gives 3.
                int style = 0;
                if (currentFont.Bold)
                    style++;
                if (currentFont.Italic)
                    style += 2;
                // Any other underline value leaves the underline bit unset.
                if (currentFont.Underline == (int)XlUnderlineStyle.Double
                    || currentFont.Underline == (int)XlUnderlineStyle.Single
                    || currentFont.Underline == (int)XlUnderlineStyle.DoubleAccounting)
                {
                    style += 4;
                }
                return new System.Drawing.Font((string)(currentFont.Name), (float)(currentFont.Size), (System.Drawing.FontStyle)style);
            }
        }
    }
}
