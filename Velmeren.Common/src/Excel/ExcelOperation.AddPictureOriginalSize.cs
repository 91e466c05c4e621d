using System;
using log4net;
using System.Drawing;

namespace Velmeren.Common.Excel
{
    public partial class ExcelOperation:IDisposable
    {
        /// <summary>
        /// 添加图片
        /// </summary>
        /// <param name="path">图片路径</param>
        /// <param name="row">行</param>
        /// <param name="column">列</param>
        public void AddPicture(string path,int row ,int column)
        {
            // Every COM object fetched while locating the cell is pushed onto this stack so
            // disposal releases them all, not only the final picture call's objects.
            using (ComStack s=new ComStack())
            {
                // The Cells collection and the cell are fetched twice, once for Left and once for
                // Top; each fetch is added separately so both copies get released.
                AddPicture(path,(double)s.Add(s.Add(excelSheet.Cells)[row ,column]).Left, (double)s.Add(s.Add(excelSheet.Cells)[row,column]).Top);
            }
        }

        /// <summary>
        /// 添加图片
        /// </summary>
        /// <param name="img">图片</param>
        /// <param name="left">左边距</param>
        /// <param name="top">上边距</param>
        public void AddPicture(Image img, double left, double top)
        {
            // The temporary file must outlive the insert call, so it is placed inside the using
            // block and only disposed after Excel has read it.
            using(ImageTempFileCreater t=new ImageTempFileCreater(img))
            {
                // Not linked and saved with the document, so the picture stays in the workbook
                // after the temporary file is gone.
                AddPicture(t.TempFilePath, MsoTriState.msoFalse , MsoTriState.msoTrue , left, top);
            }
        }

        /// <summary>
        /// 添加图片
        /// </summary>
        /// <param name="path">图片路径</param>
        /// <param name="left">左边距</param>
        /// <param name="top">上边距</param>
        public void AddPicture(string path, double left, double top)
        {
            
            AddPicture(path, MsoTriState.msoFalse, MsoTriState.msoTrue, left, top);
        }

        /// <summary>
        /// 添加图片
        /// </summary>
        /// <param name="path">图片路径</param>
        /// <param name="linkToFile">是否链接到文件</param>
        /// <param name="saveWithDocument">是否随文档保存</param>
        /// <param name="row">行</param>
        /// <param name="column">列</param>
        public void AddPicture(string path,MsoTriState linkToFile ,MsoTriState saveWithDocument ,int row ,int column)
        {
            using (ComStack s = new ComStack())
            {
                AddPicture(path,linkToFile, saveWithDocument, (double)s.Add(s.Add(excelSheet.Cells)[row, column]).Left, (double)s.Add(s.Add(excelSheet.Cells)[row, column]).Top);
            }
        }
    }
}
