using System;

namespace Velmeren.Common.Excel
{
    public partial class ExcelOperation : IDisposable
    {
        public void CopyColumns(int fromColumn1, int fromColumn2, int toColumn1, int toColumn2)
        {

            using (var c = new ComStack())
            {
                // Range[first, last] spans every column between the two, so CopyColumns(2, 4, 6,
                // 8) copies columns 2 to 4 into columns 6 to 8, with each intermediate object
                // passed through c.Add.
                c.Add(excelSheet.Range[c.Add(c.Add(excelSheet.Columns)[fromColumn1]), c.Add(c.Add(excelSheet.Columns)[fromColumn2])]).Copy(c.Add(excelSheet.Range[c.Add(c.Add(excelSheet.Columns)[toColumn1]), c.Add(c.Add(excelSheet.Columns)[toColumn2])]));
            }
        }

        public void CopyRows(int fromRow, int toRow)
        {
            // A single row becomes a one-row span on both sides, so CopyRows(3, 7) calls
            // CopyRows(3, 3, 7, 7).
            CopyRows(fromRow, fromRow, toRow, toRow);
        }
    }
}
