using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace Velmeren.Common.Excel
{
    public partial class ExcelOperation : IDisposable
    {
        #region 專用

        /// <summary>
        /// 插入圖片(需自己額外處理圖片大小、檔名、尺寸...)
        /// </summary>
        /// <param name="imgInfo"></param>
        /// <param name="row"></param>
        /// <param name="column"></param>
        public void AddPicture(ExcelImageInfo imgInfo, int row, int column)
        {
            using (ComStack comStack = new ComStack())
            {
                // Every COM object from the sheet, including the intermediate Cells collection, is
                // pushed onto comStack so it is released when the block ends; chaining
                // excelSheet.Cells[row, column] directly would leak the Cells reference.
                var shapes = comStack.Add(excelSheet.Shapes);
                this.AddPicture(imgInfo.Image, shapes, comStack.Add(comStack.Add(excelSheet.Cells)[row, column]), imgInfo.LinkToFile, imgInfo.SaveWithDocument, imgInfo.PictureSize, imgInfo.PictureAlignment);
            }
        }

        /// <summary>
        /// 插入圖片(需自己額外處理圖片大小、檔名、尺寸...)
        /// </summary>
        /// <param name="img"></param>
        /// <param name="row"></param>
        /// <param name="column"></param>
        /// <param name="pictureSize"></param>
        /// <param name="pictureAlignment"></param>
        public void AddPicture(Image img, int row, int column, PictureSize pictureSize, PictureAlignment pictureAlignment)
        {
            // Disposing comStack releases the Shapes and cell objects after the picture call
            // returns, so they must not be kept past this block.
            using (ComStack comStack = new ComStack())
            {
                var shapes = comStack.Add(excelSheet.Shapes);
                this.AddPicture(img, shapes, comStack.Add(comStack.Add(excelSheet.Cells)[row, column]), pictureSize, pictureAlignment);
            }


        }



        /// <summary>
        /// 插入圖片(需自己額外處理圖片大小、檔名、尺寸...)
        /// </summary>
        /// <param name="img"></param>
        /// <param name="row"></param>
        /// <param name="column"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public void AddPicture(Image img, int row, int column, double width, double height)
        {
            // The temporary file has to outlive the insert call, because the picture is read from
            // disk by path; it is removed when tempFile is disposed.
            using (ImageTempFileCreater tempFile = new ImageTempFileCreater(img))
            {
                this.AddPicture(tempFile.TempFilePath, row, column, width, height);
            }
        }

        /// <summary>
        /// 插入圖片(需自己額外處理圖片大小、檔名、尺寸...)
        /// </summary>
        /// <param name="path"></param>
        /// <param name="row"></param>
        /// <param name="column"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public void AddPicture(string path, int row, int column, double width, double height)
        {
            // Not linked to the file and saved with the workbook, so the picture stays after the
            // file is deleted.
            this.AddPicture(path, MsoTriState.msoFalse, MsoTriState.msoTrue, row, column, width, height); //前兩參數不需設定 
        }


        /// <summary>
        /// 插入圖片(需自己額外處理圖片大小、檔名、尺寸...)
        /// </summary>
        /// <param name="img"></param>
        /// <param name="left"></param>
        /// <param name="top"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public void AddPicture(Image img, double left, double top, double width, double height)
        {
            // Left, top, width and height are sheet positions in points, not cell indexes.
            using (ImageTempFileCreater tempFile = new ImageTempFileCreater(img))
            {
                this.AddPicture(tempFile.TempFilePath, MsoTriState.msoFalse, MsoTriState.msoTrue, left, top, width, height); //前兩參數不需設定 
            }
        }

        /// <summary>
        /// 插入圖片(需自己額外處理圖片大小、檔名、尺寸...)
        /// </summary>
        /// <param name="path"></param>
        /// <param name="left"></param>
        /// <param name="top"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public void AddPicture(string path, double left, double top, double width, double height)
        {
            this.AddPicture(path, MsoTriState.msoFalse, MsoTriState.msoTrue, left, top, width, height); //前兩參數不需設定 
        }
        #endregion
    }
}
