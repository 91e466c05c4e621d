/*
 * Outlines a rectangular block of cells on the sheet, adding each COM object it obtains to a
 * ComStack that is disposed when the method ends.
 */
using System;

namespace Velmeren.Common.Excel
{
    /// <summary>
    /// 對指定的 excel 檔做基本操作
    /// </summary>
    public partial class ExcelOperation : IDisposable
    {
        /// <summary>
        /// 設定周圍框線
        /// </summary>
        public void SetBorderAround(int row1, int column1, int row2, int column2, XlLineStyle lineStyle, XlBorderWeight borderWeight)
        {
            using (var comStack = new ComStack())
            {
                dynamic cells = comStack.Add(excelSheet.Cells);
                // The two corner cells and the range between them are added to the stack too;
                // corners (1,1) and (3,2) span A1:B3.
                comStack.Add(excelSheet.Range[comStack.Add(cells[row1, column1]), comStack.Add(cells[row2, column2])]).BorderAround(lineStyle, borderWeight);
            }
        }
    }
}
