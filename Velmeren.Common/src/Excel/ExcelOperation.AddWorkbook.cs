/*
 * Adds and copies Excel workbooks through late-bound (dynamic) Excel objects. Each AddWorkbook
 * overload calls Run() first if excelWorkbooks is null, then calls setWorkBook() after adding.
 */
using System;
using System.Linq;
using System.Data.OleDb;
using System.Reflection;

namespace Velmeren.Common.Excel
{
    /// <summary>
    /// ExcelOperation（Excel應用類）
    /// 公用操作
    /// </summary>
    public partial class ExcelOperation : System.IDisposable
    {
        #region Excel Workbooks 操作
        /// <summary>
        /// 複製活頁簿
        /// </summary>
        /// <param name="workbook1">被複製的活頁簿</param>
        /// <param name="workbook2">複製的新活頁簿</param>
        /// <param name="sheetName1">被複製的工作表名稱</param>
        /// <param name="sheetName2">複製的新工作表名稱</param>
        /// <param name="after">是否將新的工作表插在目的工作表之後</param>        
        /// <param name="selected">複製後是否選取最後複製的工作表</param>
        private void copyWorkbook(dynamic workbook1, dynamic workbook2, string[] sheetName1, string sheetName2, bool after, bool selected = true)
        {
            int sheetTotalCount = 0;
            int location = 0;

            if (after)
            {
                workbook1.Sheets[sheetName1].Copy(Type.Missing, workbook2.Sheets[sheetName2]);
                sheetTotalCount += sheetName1.Length;
            }
            else
            {
                workbook1.Sheets[sheetName1].Copy(workbook2.Sheets[sheetName2], Type.Missing);

                sheetTotalCount--;
            }

            // The target's Index is read after the copy, so this points at the last copied sheet.
            // For example, copying 2 sheets after a target at index 3 gives 2+3=5. Copying before
            // a target that moves from 3 to 5 gives -1+5=4.
            location = sheetTotalCount + ((IConvertible)workbook2.Sheets[sheetName2].Index).ToInt32(null);

            if (selected)
            {
                // The workbook is selected before the sheet, so the position is taken in
                // workbook2.
                SelectWorkbook(workbook2.Name);
                SelectSheet(location, true);
            }
        }


        /// <summary>
        /// 依照模板新增活頁簿
        /// </summary>        
        /// <returns></returns>
        public string AddWorkbook(XlWBATemplate xlWBATemplate = XlWBATemplate.xlWBATWorksheet)
        {
            // Excel starts lazily, so calling this first needs no separate Run() call.
            if (excelWorkbooks == null)
                Run();

            string workbookName = excelWorkbooks.Add(xlWBATemplate).Name;
            setWorkBook();
            return workbookName;
        }

        /// <summary>
        /// 開啟現有的活頁簿
        /// </summary>
        /// <param name="bookPath">活頁簿的完整路徑</param>
        public string AddWorkbook(string bookPath)
        {
            if (excelWorkbooks == null)
                Run();

            // Despite the summary's wording, this passes the path to Workbooks.Add, which uses
            // that file as a template.
            string workbookName = excelWorkbooks.Add(bookPath).Name;
            setWorkBook();
            return workbookName;
        }
        #endregion


    }

}
