/*
 * Searches the worksheet's cells through Excel's Find and FindNext, collecting each hit as an
 * ExcelCell, and reads the sheet's horizontal page-break count. The COM objects obtained here are
 * registered with a ComStack, whose using block disposes it when the method returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Velmeren.Common.Excel
{
    public partial class ExcelOperation : IDisposable
    {
        #region public

        /// <summary>
        /// 所定の文字を検索する
        /// </summary>
        /// <param name="what">検索する文字</param>
        /// <param name="findLookIn">検索範囲 XlFindLookIn</param>
        /// <param name="lookAt">検索対象 XlLookAt</param>
        /// <param name="matchCase">大文字と小文字の区別</param>
        /// <param name="matchByte">半角と全角文字の区別</param>
        /// <param name="searchFormat">検索するセルの書式</param>
        /// <returns>検索結果</returns>
        public List<ExcelCell> FindAll(object what, XlFindLookIn findLookIn, XlLookAt lookAt, bool matchCase, bool matchByte, bool searchFormat)
        {
            using (var comStack = new ComStack())
            {
                var result = new List<ExcelCell>();
                // Searches by rows, moving forward, with After left as Type.Missing. A null result
                // means nothing matched, and an empty list is returned.
                var findResult = comStack.Add(comStack.Add(excelSheet.Cells).Find
                    (what
                    , System.Type.Missing
                    , findLookIn
                    , lookAt
                    , XlSearchOrder.xlByRows
                    , XlSearchDirection.xlNext
                    , matchCase
                    , matchByte
                    , searchFormat));

                // FindNext wraps back to the first hit, so the loop stops when a cell position
                // repeats, or when FindNext yields null.
                while (findResult != null)
                {
                    ExcelCell currentCell = createExcelCell(comStack, findResult);
                    // 無限ループ対策
                    if (result.Any(cell => currentCell.EqualsAsPosition(cell))) break;
                    result.Add(currentCell);

                    // FindNext continues from the previous hit, using the settings of the initial
                    // Find call.
                    findResult = comStack.Add(comStack.Add(excelSheet.Cells)
                        .FindNext(findResult));
                }
                return result;
            }
        }

        public int GetHPageBreaksCount()
        {
            using (var comStack = new ComStack())
            {
                // Count is read before the HPageBreaks object is released with the stack.
                return comStack.Add(excelSheet.HPageBreaks).Count;
            }
        }

        #endregion
    }
}
