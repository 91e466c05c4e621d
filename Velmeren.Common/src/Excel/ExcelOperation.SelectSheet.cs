using System;
using System.Linq;
using System.Windows.Forms;

namespace Velmeren.Common.Excel
{
    public partial class ExcelOperation : IDisposable
    {
        /// <summary>
        /// Set WorkBook Active
        /// </summary>
        private void setWorkBook()
        {
            // The previous workbook and sheets are released before the references are replaced, in
            // that order, so the sheets always belong to the current active workbook.
            ReleaseCom(excelWorkbook);
            excelWorkbook = null;

            excelWorkbook = excelApplication.ActiveWorkbook;
            ReleaseCom(excelSheets);
            excelSheets = null;

            excelSheets = excelWorkbook.Sheets;
            setWorkSheet();
        }

        /// <summary>
        /// WorkBook Close
        /// </summary>
        /// <param name="bookName">Workbook Name</param>
        public void WorkBookClose(string bookName)
        {
            // Closing the active workbook needs care, because setWorkBook reads the active
            // workbook and its sheets, and those must stay valid after the close.
            if (bookName == this.ActiveWorkbookName)
            {
                if (this.GetWorkbookCount() == 1)
                {
                    // When it is the only open workbook, Close() is called and the method returns
                    // before the by-name close below.
                    Close();
                    return;
                }
                else
                {
                    // With more workbooks open, workbook 1 (2 when 1 is the one closed) and its
                    // first sheet are selected before the named one is closed, so the cached
                    // workbook and sheets come from one that stays open.
                    this.SelectWorkbook(this.ActiveWorkbookIndex == 1 ? 2 : 1);
                    this.SelectSheet(1);
                }
            }
            
            dynamic workbook = excelWorkbooks[bookName];
            workbook.Close();
            ReleaseCom(workbook);
        }
        /// <summary>
        /// Worksheet Selected
        /// </summary>
        /// <param name="index">Worksheet Index</param>
        public void SelectSheet(int index, bool activated = true)
        {
            if (activated)
            {
                // Indexes are 1-based here, so SelectFirstSheet passes 1 and SelectLastSheet
                // passes the count.
                excelSheets[index].Activate();
                setWorkSheet();
            }
            else
                excelSheets[index].Select(false);
        }
        /// <summary>
        /// Worksheet Selected
        /// </summary>
        /// <param name="name">Worksheet name</param>
        public void SelectSheet(string name, bool activated = true)
        {
            if (activated)
            {
                excelSheets[name].Activate();
                setWorkSheet();
            }
            else
                excelSheets[name].Select(false);
        }
        /// <summary>
        /// Frist Worksheet Selected
        /// </summary>
        public void SelectFirstSheet()
        {
            SelectSheet(1);
        }
        /// <summary>
        /// Last Worksheet Selected
        /// </summary>
        public void SelectLastSheet()
        {
            SelectSheet(this.GetSheetsCount());
        }
        /// <summary>
        /// Worksheets Count
        /// </summary>
        public int GetSheetsCount()
        {
            // Count comes back through dynamic binding as an untyped value, so it is converted to
            // int through IConvertible.
            return ((IConvertible)excelSheets.Count).ToInt32(null);
        }
        /// <summary>
        /// Sheet Copy
        /// </summary>
        /// <param name="index">Copy Worksheet Index</param>
        /// <param name="copyName">MovedName</param>
        /// <param name="after">where Moved After or Before</param>
        /// <param name="selected">copy Sheet Selected</param>
        public void CopySheet(int index, string copyName, bool after, bool selected = true)
        {
            // The copy is placed relative to the active sheet, and the sheet at index is copied.
            this.CopySheet(this.ActiveSheetIndex, index, copyName, after, selected);
        }
        /// <summary>
        /// Sheet Copy
        /// </summary>
        /// <param name="name">Copy Worksheet Name</param>
        /// <param name="copyName">MovedName</param>
        /// <param name="after">where Moved After or Before</param>
        /// <param name="selected">copy Sheet Selected</param>
        public void CopySheet(string name, string copyName, bool after, bool selected = true)
        {
            this.CopySheet(this.GetSheetName(), name, copyName, after, selected);
        }
        /// <summary>
        /// Sheet Copy
        /// </summary>
        /// <param name="index1">Base Worksheet Index</param>
        /// <param name="index2">Copy Worksheet Index</param>
        /// <param name="copyName">MovedName</param>
        /// <param name="after">where Moved After or Before</param>
        /// <param name="selected">copy Sheet Selected</param>
        public void CopySheet(int index1, int index2, string copyName, bool after, bool selected = true)
        {
            // The stack releases both sheet references when the block ends, even when copySheet
            // throws.
            using (ComStack stack = new ComStack())
            {
                dynamic sheet1 = stack.Add(excelSheets[index1]);
                dynamic sheet2 = stack.Add(excelSheets[index2]);
                copySheet(sheet1, sheet2, copyName, after, selected);
            }
        }
    }
}
