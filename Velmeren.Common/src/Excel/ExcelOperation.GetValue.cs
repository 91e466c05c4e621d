/*
 * Reads single cell values from the worksheet held in excelSheet and saves excelWorkbook under a
 * new name. Each read adds every COM object it touches to a ComStack that the using block
 * disposes, and maps an empty result to string.Empty.
 */
using System;

namespace Velmeren.Common.Excel
{
    public partial class ExcelOperation : IDisposable
    {
        public void SaveAs(
            string fileName,
            XlFileFormat fileFormat,
            string password,
            string writeResPassword,
            bool readOnlyRecommended,
            bool createBackup,
            XlSaveAsAccessMode accessMode,
            XlSaveConflictResolution conflictResolution,
            bool addToMru)
        {
            // Passes every argument unchanged, in the same order.
            excelWorkbook.SaveAs(
            fileName,
            fileFormat,
            password,
            writeResPassword,
            readOnlyRecommended,
            createBackup,
            accessMode,
            conflictResolution,
            addToMru);
        }

        public object GetValue(string cell)
        {
            using (var stack = new ComStack())
            {
                var data = stack.Add(excelSheet.Range[cell]).Value;
                // An empty cell yields null, so callers get string.Empty rather than null.
                return data == null ? string.Empty : data;
            }
        }

        public object GetValue(int row, int column)
        {
            using (var stack = new ComStack())
            {
                // Both the Cells collection and the indexed cell go on the stack; Excel indexes
                // are 1-based, so (1, 2) is cell B1.
                var data = stack.Add(stack.Add(excelSheet.Cells)[row, column]).Value;
                return data == null ? string.Empty : data;
            }
        }

        public object GetValue2(string cell)
        {
            using (var stack = new ComStack())
            {
                // Unlike Value, Value2 returns dates and currency as plain doubles rather than
                // DateTime or decimal.
                var data = stack.Add(excelSheet.Range[cell]).Value2;
                return data == null ? string.Empty : data;
            }
        }

        public object GetValue2(int row, int column)
        {
            using (var stack = new ComStack())
            {
                var data = stack.Add(stack.Add(excelSheet.Cells)[row, column]).Value2;
                return data == null ? string.Empty : data;
            }
        }
    }
}
