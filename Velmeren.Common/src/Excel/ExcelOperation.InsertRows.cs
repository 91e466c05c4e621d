using System;

namespace Velmeren.Common.Excel
{
    public partial class ExcelOperation : IDisposable
    {
        /// <summary>
        /// Insert rows
        /// </summary>
        /// <param name="row1">Row</param>
        /// <param name="row2">Row</param>
        public void InsertRows(int row1, int row2)
        {
            using (var comStack = new ComStack())
            {
                // Each COM object is registered with the stack as soon as it is obtained, the Rows
                // collection and then the row range, so both are released when the stack is
                // disposed, even if Insert throws.
                comStack.Add(comStack.Add(excelSheet.Rows)[getRangeString(row1, row2)]).Insert();
            }
        }
        /// <summary>
        /// Insert rows
        /// </summary>
        /// <param name="copyRow">Copy target row</param>
        /// <param name="row1">Insert row</param>
        /// <param name="row2">Insert row</param>
        public void InsertRows(int copyRow, int row1, int row2)
        {
            // The blank rows must exist before copying; copying first would write over rows that
            // are pushed down by the insert.
            this.InsertRows(row1, row2);
            this.CopyRows(copyRow, copyRow, row1, row2);
        }
        /// <summary>
        /// Insert rows
        /// </summary>
        /// <param name="copyRow1">Copy target rows</param>
        /// <param name="copyRow2">Copy target rows</param>
        /// <param name="row1">Insert row</param>
        /// <param name="row2">Insert row</param>
        public void InsertRows(int copyRow1, int copyRow2, int row1, int row2)
        {
            this.InsertRows(row1, row2);
            this.CopyRows(copyRow1, copyRow2, row1, row2);
        }
        /// <summary>
        /// Insert rows(one Division)
        /// </summary>
        /// <param name="copyRow"></param>
        /// <param name="row1"></param>
        /// <param name="row2"></param>
        /// <param name="onceRows"></param>
        public void InsertRowsDivision(int copyRow, int row1, int row2, int onceRows)
        {
            // Rows row1..row2 are inserted first, then filled from the template in blocks of
            // onceRows rows each.
            this.InsertRows(row1, row2);
            this.CopyRowsDivision(copyRow, copyRow, row1, row2, onceRows);
        }
        /// <summary>
        /// Insert rows(one Division)
        /// </summary>
        /// <param name="copyRow1"></param>
        /// <param name="copyRow2"></param>
        /// <param name="row1"></param>
        /// <param name="row2"></param>
        /// <param name="onceRows"></param>
        public void InsertRowsDivision(int copyRow1, int copyRow2, int row1, int row2, int onceRows)
        {
            this.InsertRows(row1, row2);
            this.CopyRowsDivision(copyRow1, copyRow2, row1, row2, onceRows);
        }
        /// <summary>
        /// Delete column
        /// </summary>
        /// <param name="column">Delete column</param>
        public void DeleteColumns(int column)
        {
            // A single column is handled as a range whose start and end are the same column.
            this.DeleteColumns(column, column);
        }
        /// <summary>
        /// Delete columns
        /// </summary>
        /// <param name="column1">Delete column</param>
        /// <param name="column2">Delete column</param>
        public void DeleteColumns(int column1, int column2)
        {
            using (var comStack = new ComStack())
            {
                // Two single-column objects are passed as the corners of the range, so everything
                // from column1 through column2 is deleted in one call and released afterwards.
                comStack.Add(excelSheet.Range[comStack.Add(comStack.Add(excelSheet.Columns)[column1]), comStack.Add(comStack.Add(excelSheet.Columns)[column2])]).Delete();
            }
        }
        /// <summary>
        /// Delete Rows
        /// </summary>
        /// <param name="row">Delete row</param>
        public void DeleteRows(int row)
        {
            // A single row is handled as a range whose start and end are the same row.
            this.DeleteRows(row, row);
        }
        /// <summary>
        /// Delete Rows
        /// </summary>
        /// <param name="row1">Delete row</param>
        /// <param name="row2">Delete row</param>
        public void DeleteRows(int row1, int row2)
        {
            using (var comStack = new ComStack())
            {
                // Rows below row2 shift up after the delete, so row numbers taken before this call
                // no longer match the same rows.
                comStack.Add(comStack.Add(this.excelSheet.Rows)[getRangeString(row1, row2)]).Delete();
            }
        }
    }
}
