/*
 * Puts a picture on the worksheet in excelSheet, placed by explicit coordinates, by a cell's
 * top-left corner, or taken from an in-memory Image. The cell and Image forms work out their
 * inputs and hand off, and the coordinate form calls Shapes.AddPicture.
 */
using System;
using System.Drawing.Printing;
using System.Drawing;
using System.Diagnostics.CodeAnalysis;

namespace Velmeren.Common.Excel
{
    public partial class ExcelOperation : IDisposable
    {
        /// <summary>
        /// Add Picture
        /// </summary>
        /// <param name="path">Image path</param>
        public void AddPicture(string path, MsoTriState linkToFile, MsoTriState saveWithDocument, int row, int column, double width
            , double height)
        {
            using (var c = new ComStack())
            {
                // Each cell's Left and Top give its top-left corner, and each COM object fetched
                // is added to the ComStack disposed when the block ends.
                var left = (double)c.Add(c.Add(excelSheet.Cells)[row, column]).Left;
                var top = (double)c.Add(c.Add(excelSheet.Cells)[row, column]).Top;
                AddPicture(path, linkToFile, saveWithDocument, left, top, width, height);
            }
        }

        /// <summary>
        /// Add Picture
        /// </summary>
        /// <param name="path">Image path</param>
        public void AddPicture(string path, MsoTriState linkToFile, MsoTriState saveWithDocument, double left, double top, double width
            , double height)
        {
            using (var c = new ComStack())
            {
                c.Add(excelSheet.Shapes).AddPicture(path, linkToFile, saveWithDocument, left, top, width, height);
            }
        }

        /// <summary>
        /// Add Picture
        /// </summary>
        /// <param name="img">Image</param>
        public void AddPicture(Image img, int row, int column) {
            using (var pic = new ImageTempFileCreater(img)) {
                // Linking is off and saving is on, so Excel embeds the picture instead of pointing
                // at the temporary path.
                AddPicture(pic.TempFilePath, MsoTriState.msoFalse, MsoTriState.msoTrue, row, column);
            }
        }
    }
}
