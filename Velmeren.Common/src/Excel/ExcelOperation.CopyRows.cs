using System;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Lifetime;
using log4net;

namespace Velmeren.Common.Excel
{
    /// <summary>
    /// Provides easy-to-use methods of operating Excel
    /// </summary>
    public partial class ExcelOperation : IDisposable
    {
        #region public method( copying rows )

        /// <summary>
        /// Rows are copied to other row
        /// </summary>
        /// <param name="fromRow1">The first number of copy source</param>
        /// <param name="fromRow2">The last number of copy source</param>
        /// <param name="toRow1">The first number of copy destination</param>
        /// <param name="toRow2">The last number of copy destination</param>
        public void CopyRows(int fromRow1, int fromRow2, int toRow1, int toRow2)
        {
            using (var stack = new ComStack())
            {
                // Every intermediate COM object, including each Rows collection, is added to the
                // stack so that all of them are released when the using block ends.
                var fromRows = stack.Add(stack.Add(excelSheet.Rows)[getRangeString(fromRow1, fromRow2)]);
                // When the destination is taller than the source, Excel repeats the source rows
                // down the whole destination range.
                fromRows.Copy(stack.Add(stack.Add(excelSheet.Rows)[getRangeString(toRow1, toRow2)]));
            }
        }

        /// <summary>
        /// Rows are copied to other row
        /// If it becomes large more than maintenance rows, they are copied in parts
        /// </summary>
        /// <param name="fromRow">The row number of copy source</param>
        /// <param name="toRow">The row number of copy destination</param>
        /// <param name="onceRows">Copy source row upper limit</param>
        public void CopyRowsDivision(int fromRow, int toRow, int onceRows)
        {
            // One source row is repeated across the destination rows from toRow to toRow.
            CopyRowsDivision(fromRow, fromRow, toRow, toRow, onceRows);
        }

        /// <summary>
        /// Rows are copied to other row
        /// If it becomes large more than maintenance rows, they are copied in parts
        /// </summary>
        /// <param name="fromRow1">The first number of copy source</param>
        /// <param name="fromRow2">The last number of copy source</param>
        /// <param name="toRow1">The first number of copy destination</param>
        /// <param name="toRow2">The last number of copy destination</param>
        /// <param name="onceRows">Copy source row upper limit</param>
        public void CopyRowsDivision(int fromRow1, int fromRow2, int toRow1, int toRow2, int onceRows)
        {
            /* It acts if Excel divides and it is executed and Excel runs down easily when inserting more than maintenance rows */
            if (toRow2 - toRow1 > onceRows)
            {
                // Each batch is inclusive and the next one starts at its last row, so neighbouring
                // batches share one row. For example, toRow1=10, toRow2=35, onceRows=10 gives
                // 10-20, 20-30, 30-35. onceRows must be positive: with zero, i never advances and
                // the loop never ends.
                for (int i = toRow1; ; i += onceRows)
                {
                    // The final batch is cut at toRow2 so nothing is written past the destination
                    // range.
                    if (i + onceRows > toRow2)
                    {
                        CopyRows(fromRow1, fromRow2, i, toRow2);
                        break;
                    }
                    else
                    {
                        CopyRows(fromRow1, fromRow2, i, i + onceRows);
                    }
                }
            }
            else
            {
                // A span of onceRows rows or fewer is copied in a single call.
                CopyRows(fromRow1, fromRow2, toRow1, toRow2);
            }
        }

        #endregion

        #region method( Inserting column )

        /// <summary>
        /// Insert the column
        /// </summary>
        /// <param name="column">Maintenance column</param>
        public void InsertColumns(int column)
        {
            InsertColumns(column, column);
        }

        /// <summary>
        /// Insert the column
        /// </summary>
        /// <param name="column1">The first number of inserted columns</param>
        /// <param name="column2">The last number of inserted columns</param>
        public void InsertColumns(int column1, int column2)
        {
            using (var stack = new ComStack())
            {
                // Both boundary columns are taken from the sheet's Columns collection, so the
                // range covers whole columns from column1 to column2.
                stack.Add(excelSheet.Range[
                    stack.Add(stack.Add(excelSheet.Columns)[column1]),
                    stack.Add(stack.Add(excelSheet.Columns)[column2])]).
                    Insert();
            }
        }

        /// <summary>
        /// Insert the column
        /// ※When column1 is because it is canceled from the copy source loss to become big, I insert and copy a column first.
        /// </summary>
        /// <param name="copyColumn">Column when copying</param>
        /// <param name="column1">The first number of copy destination</param>
        /// <param name="column2">The last number of copy destination</param>
        public void InsertColumns(int copyColumn, int column1, int column2)
        {
            // The empty columns must be inserted before copying. Insertion shifts existing columns
            // to the right, so copyColumn is read after the shift and refers to whatever column
            // sits at that index afterwards.
            InsertColumns(column1, column2);
            CopyColumns(copyColumn, copyColumn, column1, column2);
        }

        /// <summary>
        /// Insert the column
        /// ※When column1 is because it is canceled from the copy source loss to become big, I insert and copy a column first.
        /// </summary>
        /// <param name="copyColumn1">First number of column when copying</param>
        /// <param name="copyColumn2">Last number of column when copying</param>
        /// <param name="column1">The first number of copy destination</param>
        /// <param name="column2">The last number of copy destination</param>
        public void InsertColumns(int copyColumn1, int copyColumn2, int column1, int column2)
        {
            InsertColumns(column1, column2);
            // The source block is repeated over the newly inserted columns, which now sit at
            // column1 to column2.
            CopyColumns(copyColumn1, copyColumn2, column1, column2);
        }

        #endregion

        #region method( Inserting rows )

        /// <summary>
        /// Insert the row
        /// </summary>
        /// <param name="row">Maintenance row</param>
        public void InsertRows(int row)
        {
            InsertRows(row, row);
        }
        #endregion
    }
}
