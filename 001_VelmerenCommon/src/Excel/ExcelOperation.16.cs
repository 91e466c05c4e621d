using System;

namespace Velmeren.Common.Excel
{
    public partial class ExcelOperation : IDisposable
    {
        public void SetValues(int row, int column, object[,] data)
        {
            // Every COM object fetched goes onto the stack so disposal releases them.
            using (ComStack c = new ComStack())
            {
                dynamic existing = c.Add(excelSheet.Cells);
                // A 4x5 array at row 2, column 3 fills through row 5, column 7, matching the
                // array's shape.
                c.Add(excelSheet.Range[
                    c.Add(existing.Item[row, column]),
                    c.Add(existing.Item[row + data.GetLength(0) - 1, column + data.GetLength(1) - 1])]).Value = data;
                SetImageValues(row, column, data);
            }
        }
    }
}
