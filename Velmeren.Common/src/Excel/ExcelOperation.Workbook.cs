using System;

namespace Velmeren.Common.Excel
{
    public partial class ExcelOperation : IDisposable
    {
        public virtual void Close()
        {
            // Failures from the ReleaseCom calls are collected here by reference, so every later
            // release still runs before anything is thrown.
            System.Exception exception = null;
            DisplayAlerts = false;
            Action closeWorkbook = () => excelWorkbook.Close();
            Action closeWorkbooks = () => excelWorkbooks.Close();
            Action quitApplication = () => excelApplication.Quit();
            // Objects are released from the sheet up to the application, so each child goes before
            // its parent; the workbook, workbooks and application also get a close or quit action.
            ReleaseCom(excelSheet, ref exception);
            ReleaseCom(excelSheets, ref exception);
            ReleaseCom(excelWorkbook, ref exception, closeWorkbook);
            ReleaseCom(excelWorkbooks, ref exception, closeWorkbooks);
            ReleaseCom(excelApplication, ref exception, quitApplication);
            // All fields are cleared even when a release recorded an exception, because the throw
            // comes only afterwards.
            excelSheet = null;
            excelSheets = null;
            excelWorkbook = null;
            excelWorkbooks = null;
            excelApplication = null;
            if (exception != null)
            {
                throw new Velmeren.Common.Exception.VelmerenCommonException("ExcelCloseError", exception);
            }

        }

        public virtual void Dispose()
        {
            // Close is skipped when IsClosed is true, so calling Dispose after Close does not
            // close again.
            if (!IsClosed)
            {
                Close();
            }
        }

        protected virtual void InitializeWorkbook()
        {
            setWorkBook();
        }

        public void ProtectWorkbook(string password)
        {
            // By default the structure is protected and the windows are not.
            ProtectWorkbook(password, true, false);
        }

        public void ProtectWorkbook(string password, bool structure, bool windows)
        {
            excelWorkbook.Protect(password, structure, windows);
        }

        public void UnProtectWorkbook(string password)
        {
            excelWorkbook.Unprotect(password);
        }

        public void SelectWorkbook(int index) {
            // setWorkBook runs after Activate, so it works on the newly activated workbook.
            excelWorkbooks[index].Activate();
            setWorkBook();
        }

        public void SelectWorkbook(string name)
        {
            excelWorkbooks[name].Activate();
            setWorkBook();
        }

        public int GetWorkbookCount()
        {
            // Count is converted through IConvertible with a null format provider.
            return ((IConvertible)excelWorkbooks.Count).ToInt32(null);
        }

        public void CopyWorkbook(int bookIndex, int sheetIndex1, int sheetIndex2, string copyName, bool after, bool selected = true)
        {
            // The active workbook's index is passed as the first argument.
            CopyWorkbook(ActiveWorkbookIndex, bookIndex, sheetIndex1, sheetIndex2, copyName, after, selected);
        }

        public void CopyWorkbook(string bookName, string sheetName1, string sheetName2, string copyName, bool after, bool selected = true)
        {
            CopyWorkbook(ActiveWorkbookName, bookName, sheetName1, sheetName2, copyName, after, selected);
        }
    }
}
