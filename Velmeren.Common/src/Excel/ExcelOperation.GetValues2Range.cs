/*
 * Reads a rectangular range's Value2 data from excelSheet, by two cell addresses or by row and
 * column numbers, and one cell's displayed Text. Every COM object obtained goes through a ComStack
 * disposed when the method returns.
 */
using System;
using ConvertUtility = Velmeren.Common.Utility.ConvertUtility;

namespace Velmeren.Common.Excel
{
    public partial class ExcelOperation : IDisposable
    {
        public object[,] GetValues2(string cell1, string cell2)
        {
            using (ComStack c = new ComStack())
            {
                object values = c.Add(excelSheet.Range[cell1, cell2]).Value2;
                // A null Value2 becomes a 0 by 0 array, so convertValuesArray never receives null.
                return values == null ? new object[0,0] : convertValuesArray(values);
            }
        }

        public object[,] GetValues2(int row1, int column1, int row2, int column2)
        {
            using (ComStack c = new ComStack())
            {
                // The Cells collection and both corner cells are added to c as well, because the
                // range is built from them.
                dynamic cells = c.Add(excelSheet.Cells);
                dynamic cell1 = c.Add(cells[row1, column1]);
                dynamic cell2 = c.Add(cells[row2, column2]);
                object values = c.Add(excelSheet.Range[cell1, cell2]).Value2;
                return values == null ? new object[0,0] : convertValuesArray(values);
            }
        }

        public string GetText(string cell)
        {
            using (ComStack c = new ComStack())
            {
                return ConvertUtility.ToString(c.Add(excelSheet.Range[cell]).Text, string.Empty);
            }
        }
    }
}
