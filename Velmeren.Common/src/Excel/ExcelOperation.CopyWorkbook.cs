/*
 * Lets callers pick a source and target workbook and sheet either by index or by name, then hands
 * both to the shared copyWorkbook helper with the copy name, placement flag and selection flag.
 */
using System;

namespace Velmeren.Common.Excel
{
    public partial class ExcelOperation :IDisposable
    {
        public void CopyWorkbook(int bookIndex1, int bookIndex2, int sheetIndex1,int sheetIndex2, string copyName, bool after, bool selected = true)
        {
            // Sheet indices are read back as sheet names first, so both overloads call
            // copyWorkbook with the same kind of arguments.
            copyWorkbook(excelWorkbooks[bookIndex1], excelWorkbooks[bookIndex2], excelWorkbooks[bookIndex1].Sheets[sheetIndex1].Name, excelWorkbooks[bookIndex2].Sheets[sheetIndex2].Name,
                copyName, after, selected);
        }
        public void CopyWorkbook(string bookName1, string bookName2, string sheetName1, string sheetName2,string copyName, bool after, bool selected = true)
        {
            copyWorkbook(excelWorkbooks[bookName1], excelWorkbooks[bookName2], sheetName1, sheetName2,
                copyName, after, selected);
        }
    }
}
