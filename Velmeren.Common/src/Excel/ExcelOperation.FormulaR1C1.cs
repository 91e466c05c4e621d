/*
 * Writes formulas into cells of the excelSheet worksheet, in A1 notation through Formula or R1C1
 * notation through FormulaR1C1, addressing cells by indexes or reference strings. Each method
 * registers the Cells collection and the target cell or range on a ComStack that is disposed when
 * the method returns.
 */
namespace Velmeren.Common.Excel
{
    using System;

    public partial class ExcelOperation : IDisposable
    {

        #region interface method
        public void SetFormula(int row, int column, string formula)
        {
            using (ComStack stack = new ComStack())
            {
                stack.Add(stack.Add(excelSheet.Cells)[row, column]).Formula = formula;
            }
        }

        public void SetFormulaR1C1(string cell, string formula)
        {
            // Passing the same reference as both corners makes the range cover just that cell.
            SetFormulaR1C1(cell, cell, formula);
        }

        public void SetFormulaR1C1(string cell1, string cell2, string formula)
        {
            using (ComStack stack = new ComStack())
            {
                // Range spans the rectangle between the two references, so every cell in it
                // receives the formula.
                stack.Add(stack.Add(excelSheet.Cells).Range[cell1, cell2]).FormulaR1C1 = formula;
            }
        }

        /// <summary>
        /// 行列インデックスでセルに数式をセットする
        /// </summary>
        public void SetFormulaR1C1(int row, int column, string formula)
        {
            using (ComStack stack = new ComStack())
            {
                stack.Add(stack.Add(excelSheet.Cells)[row, column]).FormulaR1C1 = formula;
            }
        }
        #endregion
    }
}
