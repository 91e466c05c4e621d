using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using torsario.Common.Csv;
using Velmeren.FormControl.Forms;
using Velmeren.FormControl.Perpetuation;
using Velmeren.FormControl.Spread;

namespace Velmeren.FormControl.Example
{
    /// <summary>
    /// Shows a CSV file (header line first) in a VelmerenSpread. A right click on a header opens
    /// its menu: Excel and CSV export, sort reset, freezing and clipboard copy.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static int Main(string[] args)
        {
            if (args.Length != 1 || !File.Exists(args[0]))
            {
                Console.Error.WriteLine("usage: Velmeren.FormControl.Example.exe FILE.csv");
                return 1;
            }

            Application.Run(new ItemListForm(args[0]));
            return 0;
        }
    }

    /// <summary>The columns of the sheet, bound to data fields of the same names.</summary>
    public enum ItemColumn { Code, Name, Price, InStock, Note }

    /// <summary>The key column.</summary>
    public enum ItemKeyColumn { Code = ItemColumn.Code }

    /// <summary>The column kept out of sight and out of the exports.</summary>
    public enum ItemHiddenColumn { Note = ItemColumn.Note }

    /// <summary>A form whose grid keeps its sort settings per user.</summary>
    public class ItemListForm : VelmerenFormBase, IPerpetuationSupportForm
    {
        public ItemListForm(string csvPath)
        {
            this.Text = "Items - " + Path.GetFileName(csvPath);
            this.ClientSize = new Size(480, 240);

            var spread = new VelmerenSpread
            {
                Name = "itemSpread",
                Dock = DockStyle.Fill,
                Perpetuation = true,
                PerpetuationSerialId = "ItemList.1",
                UseClipboardCopy = true,
            };
            spread.TitleInfo.Text = "Items";
            this.Controls.Add(spread);

            var rows = CsvUtility.LoadCsv(csvPath, Encoding.UTF8);
            spread.Sheets.Add(new SheetView { SheetName = "Items", ColumnCount = Enum.GetValues(typeof(ItemColumn)).Length });
            spread.SettingColumns(typeof(ItemKeyColumn), null, null, typeof(ItemHiddenColumn), typeof(ItemColumn));

            var sheet = spread.ActiveSheet;
            for (int c = 0; c < sheet.ColumnCount && c < rows[0].Count; c++)
            {
                sheet.ColumnHeader.Columns[c].Label = rows[0][c];
            }

            sheet.RowCount = rows.Count - 1;
            foreach (var row in rows.Skip(1).Select((values, index) => new { values, index }))
            {
                for (int c = 0; c < sheet.ColumnCount && c < row.values.Count; c++)
                {
                    sheet.SetValue(row.index, c, row.values[c]);
                }
            }
        }
    }
}
