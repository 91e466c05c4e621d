/*
 * Deletes named shapes from the worksheet and inserts images as pictures anchored at a cell's
 * top-left corner. Each image goes through a temporary file, because pictures are added from a
 * file path.
 */
using System;
using System.Drawing;

namespace Velmeren.Common.Excel
{
    public partial class ExcelOperation : IDisposable
    {
        public void DeleteSarpe(string shapeName)
        {
            using (ComStack comStack = new ComStack())
            {
                // Looks up the shape by name in the sheet's Shapes collection, passing both
                // through comStack before deleting it.
                comStack.Add(comStack.Add(excelSheet.Shapes)[shapeName]).Delete();
            }
        }
        protected void AddPicture(Image img, dynamic shapes, dynamic cell, PictureSize pictureSize, PictureAlignment pictureAlignment)
        {
            // Defaults to embedding the picture in the workbook instead of linking to the file.
            this.AddPicture(img, shapes, cell, MsoTriState.msoFalse, MsoTriState.msoTrue, pictureSize, pictureAlignment);
        }
        protected void AddPicture(Image img, dynamic shapes, dynamic cell, MsoTriState linkToFile, MsoTriState saveWithDocument, PictureSize pictureSize, PictureAlignment pictureAlignment)
        {
            using (ComStack comStack = new ComStack())
            {
                using (ImageTempFileCreater imageTempFileCreater = new ImageTempFileCreater(img))
                {
                    // Width and height of -1 keep the image's original size until
                    // SetPictureAlignment resizes it.
                    dynamic picture = comStack.Add(shapes.AddPicture(imageTempFileCreater.TempFilePath, linkToFile, saveWithDocument, (float)cell.Left, (float)cell.Top, -1f, -1f));
                    this.SetPictureAlignment(picture, cell, pictureSize, pictureAlignment);
                    // Clears the cell's value, leaving the picture over an empty cell.
                    cell.Value = null;
                }
            }
        }
    }
}
