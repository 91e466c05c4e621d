/*
 * Reads and moves Excel's active cell on the sheet held by this class. Each method opens a
 * ComStack and passes every COM object it obtains through Add, which hands the object back, so the
 * stack is disposed when the method returns.
 */
using System;

namespace Velmeren.Common.Excel
{
    /// <summary>
    /// Microsoft.Excel操作クラス
    /// </summary>
    public partial class ExcelOperation : IDisposable
    {
        /// <summary>
        /// アクティブセルを取得します
        /// </summary>
        /// <returns>アクティブセルのオブジェクトを返します</returns>
        public ExcelCell GetActivateCell()
        {
            using (ComStack context = new ComStack())
            {
                // The stack is passed to createExcelCell, so the ExcelCell is built before the
                // using block disposes the stack.
                return createExcelCell(context, context.Add(this.excelApplication.ActiveCell));
            }
        }

        /// <summary>
        /// アクティブセルを選択的に操作する
        /// </summary>
        /// <param name="row">行数</param>
        /// <param name="column">列数</param>
        public void SetActivateCell(int row, int column)
        {
            using (ComStack context = new ComStack())
            {
                // Both the Cells collection and the indexed cell are added, so neither
                // intermediate object goes unregistered.
                context.Add(context.Add(excelSheet.Cells)[row, column]).Activate();
            }
        }

        /// <summary>
        /// アクティブセルを範囲指定で操作する
        /// </summary>
        /// <param name="row1">開始行数</param>
        /// <param name="column1">開始列数</param>
        /// <param name="row2">終了行数</param>
        /// <param name="column2">終了列数</param>
        public void SetActivateCell(int row1, int column1, int row2, int column2)
        {
            using (ComStack context = new ComStack())
            {
                // The two corner cells bound the range: rows 2–4 and columns 3–5 give C2:E4.
                context.Add(excelSheet.Range[
                            context.Add(context.Add(excelSheet.Cells)[row1, column1]),
                            context.Add(context.Add(excelSheet.Cells)[row2, column2])]).Activate();
            }
        }
    }
}
