/*
 * Applies font settings through late-bound Excel COM calls to cells of the sheet in excelSheet,
 * either copying a System.Drawing Font onto one cell or setting style flags on a range. Each
 * method passes its chain of COM objects through a ComStack that is disposed when the call ends.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Velmeren.Common.Excel
{
    public partial class ExcelOperation : IDisposable
    {
        

        #region

        public void SetFont(int row, int column, Font font)
        {
            using (ComStack cs = new ComStack())
            {
                // Cells, the cell and its Font each go through cs.Add, and each result is used for
                // the next step; row and column use Excel's one-based indexing.
                dynamic excelFont = cs.Add(cs.Add(cs.Add(excelSheet.Cells)[row, column]).Font);
                excelFont.Name = font.Name;
                excelFont.Size = font.Size;
                excelFont.Bold = font.Bold;
                // Strikeout is not copied.
                excelFont.Italic = font.Italic;
                // A font without underline clears an underline the cell already has.
                if (font.Underline)
                {
                    excelFont.Underline = XlUnderlineStyle.Single;
                }
                else
                {
                    excelFont.Underline = XlUnderlineStyle.None;
                }
            }
        }

        public void SetFontStyle(string cell1, string cell2, bool bold, bool italic, XlUnderlineStyle underline)
        {
            using (ComStack cs = new ComStack())
            {
                // The two addresses are opposite corners, so "A1" and "C2" cover six cells; font
                // name and size are left unchanged.
                dynamic excelFont = cs.Add(cs.Add(cs.Add(excelSheet.Cells).Range[cell1, cell2]).Font);
                excelFont.Bold = bold;
                excelFont.Italic = italic;
                excelFont.Underline = underline;
            }
        }
        #endregion
    }
}
