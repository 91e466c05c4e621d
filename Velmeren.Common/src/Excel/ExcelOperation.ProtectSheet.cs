using System;

namespace Velmeren.Common.Excel
{
    public partial class ExcelOperation : IDisposable
    {
        private void setWorkSheet()
        {
            // Drops the reference to the previously cached sheet before taking the active one, so
            // switching sheets does not leave the old COM object held.
            ReleaseCom(excelSheet);
            // Cleared first so that if reading ActiveSheet throws, the field does not still point
            // at the object just released.
            excelSheet = null;
            excelSheet = excelWorkbook.ActiveSheet;
        }

        #region 获取保护

        /// <summary>
        /// 保护 EXCEL 文档
        /// </summary>
        /// <param name="password">保护密码</param>
        public void ProtectSheet(string password)
        {
            // Defaults lock drawing objects, contents and scenarios and allow none of the optional
            // edits, so the sheet becomes fully read-only except for what Excel always permits.
            ProtectSheet(password, true, true, true, false, false, false, false, false, false, false, false, false, false, false, false);
        }

        /// <summary>
        /// 保护 EXCEL 文档
        /// </summary>
        /// <param name="password">保护密码</param>
        /// <param name="drawingObjects">绘图对象</param>
        /// <param name="contents">内容</param>
        /// <param name="scenarios">方案</param>
        /// <param name="userInterfaceOnly">用户界面</param>
        /// <param name="allowFormattingCells">允许进行单元格格式设置</param>
        /// <param name="allowFormattingColumns">允许设置列格式设置</param>
        /// <param name="allowFormattingRows">允许设置行格式设置</param>
        /// <param name="allowInsertingColumns">允许插入列</param>
        /// <param name="allowInsertingRows">允许插入行</param>
        /// <param name="allowInsertingHyperlinks">允许插入超链接</param>
        /// <param name="allowDeletingColumns">允许删除列</param>
        /// <param name="allowDeletingRows">允许删除行</param>
        /// <param name="allowSorting">允许排序</param>
        /// <param name="allowFiltering">允许筛选</param>
        /// <param name="allowUsingPivotTables">允许数据透视表</param>
        public void ProtectSheet(string password, bool drawingObjects, Boolean contents, bool scenarios, Boolean userInterfaceOnly, bool allowFormattingCells
            , Boolean allowFormattingColumns, Boolean allowFormattingRows, Boolean allowInsertingColumns, Boolean allowInsertingRows, Boolean allowInsertingHyperlinks
            , Boolean allowDeletingColumns, Boolean allowDeletingRows, Boolean allowSorting, Boolean allowFiltering, Boolean allowUsingPivotTables)
        {
            // Acts on the cached excelSheet, not on whatever sheet is active now. The arguments
            // are passed by position in Protect's own order, and all but the first are bool, so
            // reordering them compiles but silently grants different permissions.
            excelSheet.Protect(password, drawingObjects, contents, scenarios, userInterfaceOnly, allowFormattingCells, allowFormattingColumns, allowFormattingRows
                , allowInsertingColumns, allowInsertingRows, allowInsertingHyperlinks, allowDeletingColumns, allowDeletingRows, allowSorting, allowFiltering, allowUsingPivotTables
                );
        }

        /// <summary>
        /// 保护 EXCEL 文档
        /// </summary>
        /// <param name="index">Sheet页序号</param>
        /// <param name="password">保护密码</param>
        public void ProtectSheet(int index, string password)
        {
            // Same locked-down defaults as the password-only overload, applied to the sheet at
            // index instead of the cached one.
            ProtectSheet(index, password, true, true, true, false, false, false, false, false, false, false, false, false, false, false, false);
        }

        /// <summary>
        /// 保护 EXCEL 文档
        /// </summary>
        /// <param name="index">Sheet页序号</param>
        /// <param name="password">保护密码</param>
        /// <param name="drawingObjects">绘图对象</param>
        /// <param name="contents">内容</param>
        /// <param name="scenarios">方案</param>
        /// <param name="userInterfaceOnly">用户界面</param>
        /// <param name="allowFormattingCells">允许进行单元格格式设置</param>
        /// <param name="allowFormattingColumns">允许设置列格式设置</param>
        /// <param name="allowFormattingRows">允许设置行格式设置</param>
        /// <param name="allowInsertingColumns">允许插入列</param>
        /// <param name="allowInsertingRows">允许插入行</param>
        /// <param name="allowInsertingHyperlinks">允许插入超链接</param>
        /// <param name="allowDeletingColumns">允许删除列</param>
        /// <param name="allowDeletingRows">允许删除行</param>
        /// <param name="allowSorting">允许排序</param>
        /// <param name="allowFiltering">允许筛选</param>
        /// <param name="allowUsingPivotTables">允许数据透视表</param>
        public void ProtectSheet(int index, string password, bool drawingObjects, Boolean contents, bool scenarios, Boolean userInterfaceOnly, bool allowFormattingCells
            , Boolean allowFormattingColumns, Boolean allowFormattingRows, Boolean allowInsertingColumns, Boolean allowInsertingRows, Boolean allowInsertingHyperlinks
            , Boolean allowDeletingColumns, Boolean allowDeletingRows, Boolean allowSorting, Boolean allowFiltering, Boolean allowUsingPivotTables)
        {
            // Index goes straight to excelSheets with no range check, so an invalid index fails
            // here rather than being ignored.
            excelSheets[index].Protect(password, drawingObjects, contents, scenarios, userInterfaceOnly, allowFormattingCells, allowFormattingColumns, allowFormattingRows
                , allowInsertingColumns, allowInsertingRows, allowInsertingHyperlinks, allowDeletingColumns, allowDeletingRows, allowSorting, allowFiltering, allowUsingPivotTables
                );
        }

        #endregion

        #region 解除保护

        /// <summary>
        /// 解除 EXCEL 文档保护
        /// </summary>
        /// <param name="password">文档密码</param>
        public void UnProtectSheet(string password)
        {
            // The password must match the one the sheet was protected with, otherwise Excel raises
            // an error and the sheet stays protected.
            excelSheet.Unprotect(password);
        }

        /// <summary>
        /// 解除 EXCEL 文档保护
        /// </summary>
        /// <param name="index">Sheet页序号</param>
        /// <param name="password">文档密码</param>
        public void UnProtectSheet(int index, string password)
        {
            excelSheets[index].Unprotect(password);
        }

        #endregion

        /// <summary>
        /// 设置工作表可见性
        /// </summary>
        /// <param name="index">Sheet 序号</param>
        /// <param name="visible">可见性</param>
        public void SetSheetVisible(int index, bool visible)
        {
            // Excel refuses to hide the last visible sheet in a workbook, so hiding every sheet in
            // a loop fails on the final one.
            excelSheets[index].Visible = visible;
        }

        /// <summary>
        /// 设置工作表可见性
        /// </summary>
        /// <param name="name">Sheet 名字</param>
        /// <param name="visible">可见性</param>
        public void SetSheetVisible(string name, bool visible)
        {
            excelSheets[name].Visible = visible;
        }

        /// <summary>
        /// 保存
        /// </summary>
        public void Save()
        {
            // Writes to the workbook's current path and format; use SaveAs to change either.
            excelWorkbook.Save();
        }

        /// <summary>
        /// 另存为
        /// </summary>
        /// <param name="fileName">文件名</param>
        /// <param name="fileFormat">文件格式</param>
        public void SaveAs(string fileName, XlFileFormat fileFormat)
        {
            excelWorkbook.SaveAs(fileName, fileFormat);
        }

        /// <summary>
        /// 另存为
        /// </summary>
        /// <param name="fileName">文件名</param>
        /// <param name="fileFormat">文件格式</param>
        /// <param name="password">打开密码</param>
        public void SaveAs(string fileName, XlFileFormat fileFormat, string password)
        {
            // Third positional SaveAs argument is the open password; an empty string sets none.
            excelWorkbook.SaveAs(fileName, fileFormat, password);
        }

        /// <summary>
        /// 另存为
        /// </summary>
        /// <param name="fileName">文件名</param>
        /// <param name="fileFormat">文件格式</param>
        /// <param name="password">打开密码</param>
        /// <param name="writeResPassword">修改密码</param>
        public void SaveAs(string fileName, XlFileFormat fileFormat, string password, string writeResPassword)
        {
            // Fourth positional argument is the modify password, separate from the open password
            // before it.
            excelWorkbook.SaveAs(fileName, fileFormat, password, writeResPassword);
        }
    }
}
