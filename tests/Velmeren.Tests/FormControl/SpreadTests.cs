/*
 * Tests VelmerenSpread through TestSpread, whose Create fills a sheet "Items" with three rows of
 * mixed values. Column sets are passed as enum types whose values are Col indexes. Getters are
 * checked against model rows, while sorting moves only the view. Export tests put a recording
 * xdg-open on PATH in a fresh temp directory, so the file handed over can be read back; the
 * constructor makes that directory, and Dispose deletes it and restores PATH. Menu tests open the
 * context menu with simulated header clicks and press its private items, found by field name.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using OfficeOpenXml;
using Velmeren.FormControl;
using Xunit;

namespace Velmeren.Tests.FormControl
{
    [Collection("WinForms")]
    public class SpreadTests : IDisposable
    {
        /// <summary>
        /// xunit builds a new instance for each test, so each test gets its own directory and its
        /// own saved PATH.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "spread-" + Guid.NewGuid().ToString("N"));
        private readonly string path = Environment.GetEnvironmentVariable("PATH");

        public SpreadTests()
        {
            Directory.CreateDirectory(this.dir);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("PATH", this.path);
            Directory.Delete(this.dir, true);
        }

        /// <summary>
        /// Hosts the control on a shown form, so focus, clicks and the context menu act as they do
        /// on screen; the caller closes the form.
        /// </summary>
        private static Form Show(Control control, params Control[] others)
        {
            var form = new Form { ClientSize = new Size(640, 240) };
            form.Controls.Add(control);
            form.Controls.AddRange(others);
            form.Show();
            return form;
        }

        [Fact]
        public void F4_SettingColumnsMarksKeysLocksHidesAndBinds()
        {
            WinFormsCollection.Run(() =>
            {
                var spread = TestSpread.Create();
                // The enums are key, required, locked, hidden and data columns. Code becomes a
                // locked key, Name's header takes the key colour as required, Price is locked and
                // Note is hidden. GetData then keys each row by the Col names, in enum order.
                spread.SettingColumns(typeof(KeyCol), typeof(RequiredCol), typeof(LockedCol), typeof(HiddenCol), typeof(Col));
                var sheet = spread.ActiveSheet;
                var keyColor = VelmerenControlsSystemInfo.Instance.SpreadKeyHedderForeColor;

                Assert.Equal(typeof(KeyCol), spread.GetKeyColumns("Items"));
                Assert.True(sheet.Columns[(int)Col.Code].Locked);
                Assert.Equal(keyColor, sheet.ColumnHeader.Columns[(int)Col.Code].ForeColor);
                Assert.Equal(keyColor, sheet.ColumnHeader.Columns[(int)Col.Name].ForeColor);
                Assert.True(sheet.Columns[(int)Col.Price].Locked);
                Assert.False(sheet.Columns[(int)Col.Note].Visible);
                Assert.Equal(Enum.GetNames(typeof(Col)), spread.GetData()[0].Keys);
            });
        }

        [Fact]
        public void NewKeyColumnSetReplacesTheOldOne()
        {
            WinFormsCollection.Run(() =>
            {
                var spread = TestSpread.Create();
                var sheet = spread.ActiveSheet;
                spread.SetKeyColumns(typeof(KeyCol));
                // A new key set undoes the old one: Code is unlocked and its header colour reset
                // to Color.Empty, then Name is locked.
                spread.SetKeyColumns(typeof(NameKeyCol));

                Assert.False(sheet.Columns[(int)Col.Code].Locked);
                Assert.Equal(Color.Empty, sheet.ColumnHeader.Columns[(int)Col.Code].ForeColor);
                Assert.True(sheet.Columns[(int)Col.Name].Locked);

                // null removes the key set, so GetKeyColumns gives null and Name is unlocked
                // again.
                spread.SetKeyColumns(null);
                Assert.Null(spread.GetKeyColumns("Items"));
                Assert.False(sheet.Columns[(int)Col.Name].Locked);
            });
        }

        [Fact]
        public void F5_GettersReadTheModelRowsAsTypedValues()
        {
            WinFormsCollection.Run(() =>
            {
                var spread = TestSpread.Create();
                spread.BindDataColumns(typeof(Col));
                // The descending sort moves only the view: the sheet shows C3 first, while the
                // getters take model rows, where row 0 is still B2.
                spread.Sort(new SortInfo((int)Col.Code, false));

                Assert.Equal("C3", spread.ActiveSheet.GetText(0, (int)Col.Code));
                Assert.Equal("B2", spread.GetString(0, Col.Code));
                Assert.Equal(120, spread.GetInt(0, Col.Price));
                Assert.Equal(120m, spread.GetDecimalNullable(0, Col.Price));
                // Row 2's Price is null: GetInt turns it into 0 and the nullable getters into
                // null. Likewise a null date gives DateTime.MinValue and a null string gives an
                // empty string.
                Assert.Equal(0, spread.GetInt(2, Col.Price));
                Assert.Null(spread.GetDoubleNullable(2, Col.Price));
                Assert.Equal(new DateTime(2024, 2, 29), spread.GetDateTime(2, Col.Updated));
                Assert.Equal(DateTime.MinValue, spread.GetDateTime(1, Col.Updated));
                Assert.Equal("", spread.GetString(2, Col.Note));
                Assert.Null(spread.GetValue(1, 0, Col.Code));
                // GetData keeps embedded quotes as stored, unlike the CSV export, which doubles
                // them.
                Assert.Equal("Ink \"black\"", spread.GetData()[1]["Name"]);
            });
        }

        [Fact]
        public void F6_RowsAreAddedUnlockedAtTheActiveCellRemovedAndCleared()
        {
            WinFormsCollection.Run(() =>
            {
                var spread = TestSpread.Create();
                var next = new TextBox();
                var form = Show(spread, next);
                var sheet = spread.ActiveSheet;
                spread.SetKeyColumns(typeof(KeyCol));

                // AddRow appends row 3 and makes it active. Its Code cell is unlocked although the
                // key column is locked.
                spread.AddRow();
                Assert.Equal(4, sheet.RowCount);
                Assert.Equal(3, sheet.ActiveRowIndex);
                Assert.False(sheet.Cells[3, (int)Col.Code].Locked);
                // Traced: AddRows(1, 2) puts two blank rows at row 1 and makes row 1 active,
                // giving B2, blank, blank, A1, C3, blank.
                spread.AddRows(1, 2);
                Assert.Equal(1, sheet.ActiveRowIndex);
                Assert.Null(spread.GetValue(2, Col.Code));

                // With no added selection, RemoveRows drops the active row 1 and leaves five rows.
                // Removing the selected rows 0 and 4 then leaves blank, A1, C3.
                spread.RemoveRows();
                Assert.Equal(5, sheet.RowCount);
                sheet.AddSelection(0, 0, 1, 1);
                sheet.AddSelection(4, 0, 1, 1);
                spread.RemoveRows();
                Assert.Equal(new[] { "", "A1", "C3" }, Enumerable.Range(0, sheet.RowCount).Select(r => spread.GetString(r, Col.Code)));

                Assert.True(spread.CanSelect);
                // Clear leaves no rows, and an empty grid no longer takes focus, so Tab from it
                // moves on to the next control.
                spread.Clear();
                Assert.Equal(0, sheet.RowCount);
                Assert.False(spread.CanSelect);
                form.ActiveControl = spread;
                spread.PressKey(Keys.Tab);
                Assert.Same(next, form.ActiveControl);
                form.Close();
            });
        }

        [Fact]
        public void F7_SheetColoursFollowTheSystemInfoWhileDisplayControled()
        {
            // VelmerenControlsSystemInfo.Instance is shared by every test, so the colour is saved
            // here and put back in finally.
            var info = VelmerenControlsSystemInfo.Instance;
            var saved = info.SpreadBackColor;
            try
            {
                WinFormsCollection.Run(() =>
                {
                    info.SpreadBackColor = Color.Honeydew;
                    var spread = TestSpread.Create();
                    var sheet = spread.ActiveSheet;
                    // The sheet shows the colour that was set before Create.
                    Assert.Equal(Color.Honeydew, sheet.AlternatingRows[0].BackColor);

                    info.SpreadBackColor = Color.Linen;
                    spread.DisplayControl();
                    Assert.Equal(Color.Linen, sheet.AlternatingRows[0].BackColor);

                    var changed = 0;
                    spread.DisplayControledChanged += (sender, e) => changed++;
                    // Turning DisplayControled off raises DisplayControledChanged once and stops
                    // DisplayControlSheetView from applying the newer colour.
                    spread.DisplayControled = false;
                    info.SpreadBackColor = Color.Ivory;
                    spread.DisplayControlSheetView(0);
                    Assert.Equal(Color.Linen, sheet.AlternatingRows[0].BackColor);
                    Assert.Equal(1, changed);

                    var skin = new SpreadSkin("Mine", null, null, null, null, null, null, null, null);
                    // The getter hands back a different instance from the one set, carrying the
                    // same Name.
                    spread.Skin = skin;
                    Assert.NotSame(skin, spread.Skin);
                    Assert.Equal("Mine", spread.Skin.Name);
                });
            }
            finally
            {
                info.SpreadBackColor = saved;
            }
        }

        [Fact]
        public void F8_CsvExportWritesTheShownColumnsQuotedAndHandsTheFileOver()
        {
            var opened = WinFormsCollection.FakeOpener(this.dir);
            var file = Path.Combine(this.dir, "items.csv");
            WinFormsCollection.Run(() =>
            {
                var spread = TestSpread.Create();
                spread.HiddenColumns(typeof(HiddenCol));
                Assert.True(spread.ExportCsv(file));
            });

            var bytes = File.ReadAllBytes(file);
            // The file starts with the UTF-8 byte order mark. Every field is quoted, embedded
            // quotes are doubled, booleans (the text TRUE included) become 1 or 0, nulls become
            // empty fields and lines end in CRLF. The hidden Note column is left out.
            Assert.Equal(new byte[] { 0xEF, 0xBB, 0xBF }, bytes.Take(3));
            Assert.Equal(
                "\"Code\",\"Name\",\"Price\",\"In stock\",\"Updated\"\r\n" +
                "\"B2\",\"Pen, blue\",\"120\",\"1\",\"2024/01/31\"\r\n" +
                "\"A1\",\"Ink \"\"black\"\"\",\"80\",\"0\",\"\"\r\n" +
                "\"C3\",\"Cap\",\"\",\"1\",\"2024/02/29\"\r\n",
                Encoding.UTF8.GetString(bytes, 3, bytes.Length - 3));
            // The recording script saw the exported path, so the export handed the file to
            // xdg-open.
            Assert.Equal(file, File.ReadAllText(opened).Trim());
            // A path of only whitespace is refused with false.
            Assert.False(new TestSpread().ExportCsv(" "));
        }

        [Fact]
        public void F9_ExcelExportSavesTheShownColumnsWithFilterAndPrintTitles()
        {
            var opened = WinFormsCollection.FakeOpener(this.dir);
            var file = Path.Combine(this.dir, "items.xlsx");
            WinFormsCollection.Run(() =>
            {
                var spread = TestSpread.Create();
                spread.HiddenColumns(typeof(HiddenCol));
                Assert.True(spread.ExportExcel(file));
            });

            using (var package = new ExcelPackage(new FileInfo(file)))
            {
                var sheet = package.Workbook.Worksheets["Items"];
                // Reads the first six cells of a row. The sixth is null because the hidden Note is
                // not exported, and values are stored as text, as "120" and "1" show.
                Func<int, object[]> row = r => Enumerable.Range(1, 6).Select(c => sheet.Cells[r, c].Value).ToArray();
                Assert.Equal(new object[] { "Code", "Name", "Price", "In stock", "Updated", null }, row(1));
                Assert.Equal(new object[] { "B2", "Pen, blue", "120", "1", "2024/01/31", null }, row(2));
                Assert.Equal(new object[] { "A1", "Ink \"black\"", "80", "0", "", null }, row(3));
                Assert.Equal("1", sheet.Cells[4, 4].Value);
                // The export sets an auto filter starting at A1 and repeats row 1 as the print
                // title.
                Assert.StartsWith("A1:", sheet.AutoFilterAddress.Address);
                Assert.EndsWith("!$1:$1", sheet.PrinterSettings.RepeatRows.Address);
            }
            Assert.Equal(file, File.ReadAllText(opened).Trim());
        }

        [Fact]
        public void CsvMenuItemWritesToTheDesktopUnderTheTitle()
        {
            WinFormsCollection.FakeOpener(this.dir);
            var desktop = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
            // The desktop folder may be absent on a test machine, so it is created first.
            Directory.CreateDirectory(desktop);
            // A unique title lets the file pattern match only this run's export, named by the
            // title, an underscore, then a suffix.
            var title = "MenuExport" + Guid.NewGuid().ToString("N");
            WinFormsCollection.Run(() =>
            {
                var spread = TestSpread.Create();
                spread.TitleInfo.Text = title;
                spread.Item("tmiCsvDesktop").PerformClick();
            });

            var written = Directory.GetFiles(desktop, title + "_*.csv");
            Assert.Single(written);
            Assert.StartsWith("\"Code\"", File.ReadAllText(written[0]));
            File.Delete(written[0]);
        }

        [Fact]
        public void F10_HeaderRightClickOpensTheMenuThatResetsTheSortAndCopies()
        {
            WinFormsCollection.Run(() =>
            {
                var spread = TestSpread.Create();
                spread.UseClipboardCopy = true;
                var form = Show(spread);
                spread.Sort(new SortInfo((int)Col.Code, true));

                // Traced through Press: row -1, column 1 gives x = 40 + 90 + 5 = 135 and y = 5, a
                // point inside column 1's header.
                spread.Press(MouseButtons.Right, -1, 1);
                Assert.True(spread.MenuShown);
                spread.Item("timSortClear").PerformClick();
                // Clearing the sort returns the view to creation order, B2 first, and removes the
                // column's sort indicator.
                Assert.Equal("B2", spread.ActiveSheet.GetText(0, (int)Col.Code));
                Assert.Equal(SortIndicator.None, spread.ActiveSheet.Columns[(int)Col.Code].SortIndicator);

                spread.Item("timClipboardCopy").PerformClick();
                // The copy is tab-separated with a row-header column: a leading tab on the header
                // line and the row number 1 before the first row. All six columns appear, booleans
                // read True, and rows end in CRLF.
                Assert.StartsWith("\tCode\tName\tPrice\tIn stock\tUpdated\tNote\r\n1\tB2\tPen, blue\t120\tTrue\t2024/01/31\tn1\r\n", Clipboard.GetText());
                form.Close();
            });
        }

        /// <summary>
        /// Cases: a right click on a header opens the menu; a left click, or a right click on a
        /// cell, does not. With set null the Use flags keep their defaults, which the check expects
        /// to be on. timVisible is never available.
        /// </summary>
        [Theory]
        [InlineData(true, MouseButtons.Right, -1, 0, true)]
        [InlineData(false, MouseButtons.Right, 0, -1, true)]
        [InlineData(null, MouseButtons.Right, -1, 0, true)]
        [InlineData(true, MouseButtons.Left, -1, 0, false)]
        [InlineData(true, MouseButtons.Right, 0, 0, false)]
        public void MenuOpensOnHeaderRightClickWithTheItemsSwitchedOn(bool? set, MouseButtons button, int row, int column, bool shown)
        {
            WinFormsCollection.Run(() =>
            {
                var spread = TestSpread.Create();
                var use = set ?? true;
                if (set != null)
                {
                    spread.UseOutputExcel = spread.UseOutputCsv = spread.UseSort = spread.UseFrozen = spread.UseClipboardCopy = use;
                }
                var form = Show(spread);
                spread.Press(button, row, column);

                Assert.Equal(shown, spread.MenuShown);
                if (shown)
                {
                    Assert.All(new[] { "tmiExcel", "timCsv", "timSort", "timFrozen", "timClipboardCopy" }, item => Assert.Equal(use, spread.Item(item).Available));
                    Assert.False(spread.Item("timVisible").Available);
                }
                form.Close();
            });
        }

        [Theory]
        [InlineData("timFrozenCell", "セルの固定を解除", 1, 2)]
        [InlineData("timFrozenColumn", "列の固定を解除", 0, 2)]
        [InlineData("timFrozenRow", "行の固定を解除", 1, 0)]
        public void FreezeAtTheActiveCellTogglesItsCaption(string name, string unfreeze, int rows, int columns)
        {
            WinFormsCollection.Run(() =>
            {
                var spread = TestSpread.Create();
                var form = Show(spread);
                var item = spread.Item(name);
                // The left click at row 1, column 2 makes that cell active, and freezing is taken
                // from it: the cell item freezes 1 row and 2 columns, the column item 0 and 2, the
                // row item 1 and 0.
                spread.Press(MouseButtons.Left, 1, 2);
                spread.Press(MouseButtons.Right, -1, 0);
                item.PerformClick();
                Assert.Equal(new[] { rows, columns }, new[] { spread.ActiveSheet.FrozenRowCount, spread.ActiveSheet.FrozenColumnCount });

                // Reopening the menu after freezing shows the given caption on the same item;
                // after unfreezing, reopening shows a different caption.
                spread.Press(MouseButtons.Right, -1, 0);
                Assert.Equal(unfreeze, item.Text);
                item.PerformClick();
                Assert.Equal(new[] { 0, 0 }, new[] { spread.ActiveSheet.FrozenRowCount, spread.ActiveSheet.FrozenColumnCount });
                spread.Press(MouseButtons.Right, -1, 0);
                Assert.NotEqual(unfreeze, item.Text);
                form.Close();
            });
        }
    }
}
