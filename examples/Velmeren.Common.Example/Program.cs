using System;
using System.Globalization;
using System.Linq;
using torsario.Common.Csv;
using Velmeren.Common.Excel;

namespace Velmeren.Common.Example
{
    /// <summary>
    /// Fills a copy of an Excel template from a CSV file (header line first) through ExcelOperation:
    /// a bold header in row 1, the records from row 2, borders round and inside, a wider first
    /// column; then saves, closes, reopens the output and prints its values.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length != 3)
            {
                Console.Error.WriteLine("usage: Velmeren.Common.Example.exe TEMPLATE.xlsx OUTPUT.xlsx DATA.csv");
                return 1;
            }

            var lines = CsvUtility.LoadCsv(args[2]);
            int rows = lines.Count, columns = lines.Max(line => line.Count);
            using (var excel = new ExcelOperation(args[0], args[1]))
            {
                excel.Open();
                excel.SetValues(1, 1, lines.Select(line => line.Cast<object>()));
                excel.SetFontStyle(1, 1, 1, columns, true, false, XlUnderlineStyle.None);
                excel.SetBorderAround(1, 1, rows, columns, XlLineStyle.xlContinuous, XlBorderWeight.Thin);
                excel.SetBorder(1, 1, rows, columns, XlBordersIndex.xlInsideVertical, XlLineStyle.xlContinuous, XlBorderWeight.Thin);
                excel.SetBorder(1, 1, rows, columns, XlBordersIndex.xlInsideHorizontal, XlLineStyle.xlContinuous, XlBorderWeight.Thin);
                excel.SetColumnWidth(1, 12.0);
                excel.Save();
                excel.Close();
            }

            using (var excel = new ExcelOperation())
            {
                excel.Open(args[1]);
                var values = excel.GetValues(1, 1);
                for (int row = 0; row < values.GetLength(0); row++)
                {
                    Console.WriteLine(string.Join("\t", Enumerable.Range(0, values.GetLength(1)).Select(column => Convert.ToString(values[row, column], CultureInfo.InvariantCulture))));
                }
            }
            return 0;
        }
    }
}
