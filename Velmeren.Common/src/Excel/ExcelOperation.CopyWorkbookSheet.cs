/*
 * Copies a sheet from the active workbook into another open workbook, before or after a given
 * sheet, then optionally renames and selects the copy.
 */
using System;

namespace Velmeren.Common.Excel
{
    public partial class ExcelOperation : IDisposable
    {
        private void copyWorkbook(dynamic workbook1, dynamic workbook2, string sheetName1, string sheetName2, string copyName, bool after, bool selected = true)
        {
            int count = 0;

            if (after)
            {
                workbook1.Sheets[sheetName1].Copy(Type.Missing, workbook2.Sheets[sheetName2]);
                count++;
            }
            else
            {
                workbook1.Sheets[sheetName1].Copy(workbook2.Sheets[sheetName2], Type.Missing);
                count--;
            }

            // The target's index is read after the copy, so the offset lands on the copy: placed
            // before a target now moved from 3 to 4 gives 4 - 1 = 3, placed after a target at 3
            // gives 3 + 1 = 4.
            count += ((IConvertible)workbook2.Sheets[sheetName2].Index).ToInt32(null);
            if (!string.IsNullOrEmpty(copyName))
            {
                workbook2.Sheets[count].Name = copyName;
            }

            if (selected)
            {
                // Selects the destination workbook first so the copy's index is looked up there.
                SelectWorkbook(workbook2.Name);
                SelectSheet(count, true);
            }
        }

        public void CopyWorkbook(string bookName, string[] sheetName1, string sheetName2, bool after, bool selected = true)
        {
            copyWorkbook(excelWorkbooks[ActiveWorkbookName], excelWorkbooks[bookName], sheetName1, sheetName2, after, selected);
        }
    }
}
