/*
 * Shared fixtures for the WinForms tests. Run executes a test body on a fresh STA thread and
 * rethrows its exception on the calling thread. FakeOpener replaces xdg-open on PATH with a script
 * that records the path it receives. The enums pick sheet columns by Col value. TestSpread seeds
 * the "Items" sheet and reaches protected input handlers and private menu fields so tests act as a
 * user would; GridForm places one such grid on a base form, and ModeBox counts the walk calls it
 * gets.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using Velmeren.FormControl;
using Velmeren.FormControl.Forms;
using Velmeren.FormControl.Perpetuation;
using Velmeren.FormControl.Spread;
using Xunit;

namespace Velmeren.Tests.FormControl
{
    /// <summary>Windows Forms tests run one at a time, each on an STA thread of its own.</summary>
    [CollectionDefinition("WinForms", DisableParallelization = true)]
    public class WinFormsCollection
    {
        public static void Run(Action action)
        {
            // The exception is caught on the worker, so it fails the test instead of escaping the
            // thread; Capture().Throw() rethrows it with its original stack trace.
            Exception error = null;
            var thread = new Thread(() =>
            {
                try { action(); }
                catch (Exception e) { error = e; }
            });
            // The apartment is set before Start, because WinForms windows and the clipboard need a
            // single-threaded apartment.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (error != null)
            {
                ExceptionDispatchInfo.Capture(error).Throw();
            }
        }

        /// <summary>Puts a recording xdg-open first on PATH; returns the file it records the handed path in.</summary>
        public static string FakeOpener(string dir)
        {
            var script = Path.Combine(dir, "xdg-open");
            // Each time the script runs, it overwrites the .got file with its first argument, so
            // that file exists only after something has opened a path.
            File.WriteAllText(script, "#!/bin/sh\necho \"$1\" > \"" + script + ".got\"\n");
            System.Diagnostics.Process.Start("chmod", "+x \"" + script + "\"").WaitForExit();
            // PATH is process-wide and uses the Unix separator, so callers restore it, as
            // SpreadTests does in Dispose.
            Environment.SetEnvironmentVariable("PATH", dir + ":" + Environment.GetEnvironmentVariable("PATH"));
            return script + ".got";
        }
    }

    public enum Col { Code, Name, Price, InStock, Updated, Note }
    /// <summary>
    /// Each of these enums holds Col values, so a member's number is the sheet column index it
    /// picks.
    /// </summary>
    public enum KeyCol { Code = Col.Code }
    public enum NameKeyCol { Name = Col.Name }
    public enum RequiredCol { Name = Col.Name }
    public enum LockedCol { Price = Col.Price }
    public enum HiddenCol { Note = Col.Note }

    /// <summary>A VelmerenSpread that a test can click, key and sort as a user does.</summary>
    public class TestSpread : VelmerenSpread
    {
        /// <summary>Header row and row header sizes of the stand-in's plain painting.</summary>
        public const int HeaderHeight = 20, RowHeaderWidth = 40, ColumnWidth = 90;

        /// <summary>A sheet "Items" of three rows, as a program fills it.</summary>
        public static TestSpread Create()
        {
            var spread = new TestSpread { Name = "grid", Width = 600, Height = 200 };
            spread.Sheets.Add(new SheetView { SheetName = "Items", ColumnCount = 6 });
            var sheet = spread.ActiveSheet;
            string[] labels = { "Code", "Name", "Price", "In stock", "Updated", "Note" };
            // The rows mix ints, bools, the text TRUE, nulls, a comma and embedded quotes, which
            // the getter and export tests read back.
            object[][] rows =
            {
                new object[] { "B2", "Pen, blue", 120, true, "2024/01/31", "n1" },
                new object[] { "A1", "Ink \"black\"", 80, false, null, "n2" },
                new object[] { "C3", "Cap", null, "TRUE", "2024/02/29", null },
            };
            sheet.RowCount = rows.Length;
            for (int c = 0; c < labels.Length; c++)
            {
                sheet.ColumnHeader.Columns[c].Label = labels[c];
                for (int r = 0; r < rows.Length; r++)
                {
                    sheet.SetValue(r, c, rows[r][c]);
                }
            }
            return spread;
        }

        public void Press(MouseButtons button, int row, int column)
        {
            // Maps a cell to a point: x = 40 + 90 × column + 5 and y = 20 × (row + 1) + 5, so row
            // -1 lands in the header and the 5 keeps the point inside the cell. Row 1, column 2
            // gives (225, 45).
            this.OnMouseDown(new MouseEventArgs(button, 1, RowHeaderWidth + ColumnWidth * column + 5, HeaderHeight * (row + 1) + 5, 0));
        }

        public void PressKey(Keys key) { this.OnPreviewKeyDown(new PreviewKeyDownEventArgs(key)); }

        public T Field<T>(string name)
        {
            // Reads a private instance field declared on VelmerenSpread, by name. An unknown name
            // makes GetField return null, and the call then fails.
            return (T)typeof(VelmerenSpread).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this);
        }

        public ToolStripMenuItem Item(string name) { return this.Field<ToolStripMenuItem>(name); }

        public bool MenuShown { get { return this.Field<ContextMenuStrip>("cmsMenu").Visible; } }

        public void Sort(params SortInfo[] sortInfos)
        {
            // SortRows reorders only the view. setSortInfo also records the sort under the sheet's
            // name, and the layout tests expect that record to be saved on close.
            this.ActiveSheet.SortRows(0, this.ActiveSheet.RowCount, sortInfos);
            this.setSortInfo(this.ActiveSheet.SheetName, sortInfos);
        }
    }

    /// <summary>A form of the library with a grid that keeps its layout.</summary>
    public class GridForm : VelmerenFormBase, IPerpetuationSupportForm
    {
        public GridForm(bool perpetuation, string serialId)
        {
            this.Grid = TestSpread.Create();
            this.Grid.Perpetuation = perpetuation;
            this.Grid.PerpetuationSerialId = serialId;
            this.Controls.Add(this.Grid);
        }

        public TestSpread Grid { get; }

        public static string SettingsFile
        {
            // The path is built from the form type's full name and the grid's Name, grid; the
            // layout tests read and delete this exact path.
            get { return Path.Combine(Application.UserAppDataPath, typeof(GridForm).FullName + ".grid.Settings.config"); }
        }
    }

    /// <summary>A text box that takes part in the library's control walks.</summary>
    public class ModeBox : TextBox, IModeSupport, IClearable, IDisplayControlable, ILoadable
    {
        public bool Required { get; set; }
        public bool DisplayControled { get; set; }
        public int Displayed { get; private set; }
        public int Loaded { get; private set; }
        public bool IsLoading { get { return false; } }
        /// <summary>
        /// The box counts as empty only when Required is set and it has no text.
        /// </summary>
        public bool IsRequiredEmpty() { return this.Required && this.Text.Length == 0; }
        /// <summary>
        /// The counters let the walk tests check that each call arrived exactly once.
        /// </summary>
        public void DisplayControl() { this.Displayed++; }
        public void LoadControl() { this.Loaded++; }
        public void ReLoadControl() { }
    }
}
