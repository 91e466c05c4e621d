/*
 * Sets bold, italic and underline on the font of one worksheet cell, or of the block spanned by
 * two corner cells, through late-bound Excel calls on the excelSheet field. Each COM object
 * reached is added to a ComStack, which the using block disposes when the method exits, even if a
 * property set throws.
 */
using System;

namespace Velmeren.Common.Excel
{                                                                                                                                         
    /// <summary>
    /// 对Excel的一些操作
    /// </summary>
    public partial class ExcelOperation :IDisposable
    {
        /// <summary>
        /// 设置一个cell的显示属性
        /// </summary>
        /// <param name="row">行号</param>
        /// <param name="column">列数</param>
        /// <param name="bold">是否是粗体</param>
        /// <param name="italic">是否是斜体</param>
        /// <param name="underline">下划线类型</param>
        public void SetFontStyle(int row, int column, bool bold,
            bool italic, XlUnderlineStyle underline)
        {
            using (ComStack tmpStack = new ComStack())
            {
                // The intermediate Cells object is held in the stack too, not left as an unnamed
                // temporary.
                dynamic cells = tmpStack.Add(excelSheet.Cells);
                // Excel's Cells indexer is 1-based, so row 1, column 1 is A1.
                dynamic cell = tmpStack.Add(cells[row, column]);
                dynamic font = tmpStack.Add(cell.Font);
                font.Bold = bold;
                font.Italic = italic;
                font.Underline = underline;
            }
        }

        /// <summary>
        /// 设置特定块的显示样式
        /// </summary>
        /// <param name="row1">第一个cell的行号</param>
        /// <param name="column1">第一个cell的列号</param>
        /// <param name="row2">第二个cell的行号</param>
        /// <param name="column2">第二个cell的列号</param>
        /// <param name="bold">是否加粗</param>
        /// <param name="italic">是否斜体</param>
        /// <param name="underline">下划线类型</param>
        public void SetFontStyle(int row1, int column1, int row2, 
            int column2, bool bold, bool italic, XlUnderlineStyle underline)
        {
            using (ComStack tmpStack = new ComStack())
            {
                dynamic cells = tmpStack.Add(excelSheet.Cells);
                dynamic cell = tmpStack.Add(cells[row1, column1]);
                dynamic cell2 = tmpStack.Add(cells[row2, column2]);

                // The two corners may come in either order; (1,1) and (3,2) give A1:B3.
                dynamic range = tmpStack.Add(excelSheet.Range[cell, cell2]);
                // One Font object covers the whole block, so each setting below applies to every
                // cell in it.
                dynamic font = tmpStack.Add(range.Font);
                font.Bold = bold;
                font.Italic = italic;
                font.Underline = underline;
            }
        }
    }
}
