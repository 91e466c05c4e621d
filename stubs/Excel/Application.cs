// A plain stand-in for Excel's application object, not Excel: the application, its workbooks and
// sheets, with only the members ExcelOperation calls. Workbooks are real .xlsx files read and written
// through EPPlus; printing, dialogs and macros are only recorded in Calls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using OfficeOpenXml;
using Velmeren.Common.Excel;

namespace ExcelStandIn
{
    /// <summary>The application object, created from the ProgID "Excel.Application".</summary>
    [ComVisible(true), ProgId("Excel.Application")]
    public class Application
    {
        internal int BookCount;
        /// <summary>The last picture CopyPicture took, for when the system clipboard keeps no pictures.</summary>
        internal Image Clip;

        public Application() { Workbooks = new Workbooks(this); }

        /// <summary>The calls a printer, a dialog or a macro would answer, in order, as "Name(arg,...)".</summary>
        public List<string> Calls { get; } = new List<string>();
        public bool Visible { get; set; }
        public bool DisplayAlerts { get; set; } = true;
        public bool ScreenUpdating { get; set; } = true;
        public object WindowState { get; set; } = XlWindowState.xlNormal;
        public object SheetsInNewWorkbook { get; set; } = 1;
        public Workbooks Workbooks { get; }
        public Workbook ActiveWorkbook => Workbooks.Active;
        public Window ActiveWindow => ActiveWorkbook?.Window;
        public CellRange ActiveCell => ActiveWorkbook?.ActiveSheet.ActiveCell;
        public Indexer Dialogs => new Indexer(id => new Dialog(this, Convert.ToInt32(id)));

        public void Quit() => Workbooks.Close();

        /// <summary>Records the macro's name and its arguments.</summary>
        public object Run(params object[] macroAndArgs)
        {
            Log("Run", macroAndArgs);
            return null;
        }

        internal void Log(string name, IEnumerable<object> args) =>
            Calls.Add(name + "(" + string.Join(",", args.Select(a => a is Missing ? "" : Convert.ToString(a, CultureInfo.InvariantCulture))) + ")");

        /// <summary>The password among a call's optional arguments; an empty one is none, as in Excel.</summary>
        internal static string Password(object[] args, int index) => args.Length > index && args[index] is string text && text != "" ? text : null;

        /// <summary>Throws as Excel does when a protection password does not match.</summary>
        internal static void CheckPassword(string expected, object given)
        {
            if (!string.IsNullOrEmpty(expected) && expected != given as string)
                throw new COMException("The password you supplied is not correct.");
        }
    }

    /// <summary>An indexed property (Dialogs, Rows, Columns, SpecialCells, Borders).</summary>
    public class Indexer
    {
        private readonly Func<object, object> get;
        internal Indexer(Func<object, object> get) { this.get = get; }
        public object this[object index] => get(index);
    }

    /// <summary>A built-in dialog: showing it is recorded.</summary>
    public class Dialog
    {
        private readonly Application app;
        private readonly int id;
        internal Dialog(Application app, int id) { this.app = app; this.id = id; }
        public bool Show(params object[] args)
        {
            app.Log("Dialogs[" + id + "].Show", args);
            return true;
        }
    }

    /// <summary>A workbook's window: only its view (1 normal, 2 page break preview, 3 page layout).</summary>
    public class Window
    {
        public int View { get; set; } = 1;
    }

    public class Workbooks
    {
        private readonly Application app;
        internal readonly List<Workbook> List = new List<Workbook>();
        internal Workbook Active;

        internal Workbooks(Application app) { this.app = app; }

        public int Count => List.Count;

        public Workbook this[object index] => index is string name
            ? List.First(b => string.Equals(b.Name, name, StringComparison.OrdinalIgnoreCase))
            : List[Convert.ToInt32(index) - 1];

        /// <summary>Opens a file; the fourth optional argument is its password, none when empty.</summary>
        public Workbook Open(string fileName, params object[] args) =>
            Take(new Workbook(app, Path.GetFullPath(fileName), Application.Password(args, 3), false));

        /// <summary>Adds a new book, or with a path an unsaved book made from that file.</summary>
        public Workbook Add(object template = null) =>
            Take(template is string path ? new Workbook(app, Path.GetFullPath(path), null, true) : new Workbook(app));

        public void Close()
        {
            List.Clear();
            Active = null;
        }

        private Workbook Take(Workbook book)
        {
            List.Add(book);
            return Active = book;
        }
    }

    public class Workbook
    {
        internal readonly Application App;
        internal readonly ExcelPackage Package;
        internal readonly Window Window = new Window();
        internal Worksheet Active;
        private readonly Dictionary<ExcelWorksheet, Worksheet> sheets = new Dictionary<ExcelWorksheet, Worksheet>();
        private string password, protectPassword;

        internal Workbook(Application app)
        {
            App = app;
            Package = new ExcelPackage();
            FullName = Name = "Book" + ++app.BookCount;
            for (int i = 1; i <= Convert.ToInt32(app.SheetsInNewWorkbook); i++)
                Package.Workbook.Worksheets.Add("Sheet" + i);
            Active = Sheets.Get(1);
        }

        internal Workbook(Application app, string path, string password, bool template)
        {
            App = app;
            this.password = password;
            var stream = new MemoryStream(File.ReadAllBytes(path));
            Package = password == null ? new ExcelPackage(stream) : new ExcelPackage(stream, password);
            string stem = Path.GetFileNameWithoutExtension(path);
            FullName = Name = template ? stem + (app.Workbooks.List.Count(b => b.Name.StartsWith(stem)) + 1) : Path.GetFileName(path);
            if (!template) FullName = path;
            Active = Sheets.Get(Package.Workbook.View.ActiveTab + 1);
        }

        public string Name { get; private set; }
        public string FullName { get; private set; }
        public Sheets Sheets => new Sheets(this);
        public Worksheet ActiveSheet => Active;

        public void Activate() => App.Workbooks.Active = this;

        public void Close()
        {
            var books = App.Workbooks;
            books.List.Remove(this);
            if (books.Active == this) books.Active = books.List.LastOrDefault();
        }

        public void Protect(object password = null, object structure = null, object windows = null)
        {
            var protection = Package.Workbook.Protection;
            protection.LockStructure = Equals(structure, true);
            protection.LockWindows = Equals(windows, true);
            protectPassword = password as string;
            if (!string.IsNullOrEmpty(protectPassword)) protection.SetPassword(protectPassword);
        }

        public void Unprotect(object password = null)
        {
            Application.CheckPassword(protectPassword, password);
            var protection = Package.Workbook.Protection;
            protection.LockStructure = protection.LockWindows = false;
            protection.SetPassword("");
            protectPassword = null;
        }

        public void Save()
        {
            if (Path.IsPathRooted(FullName)) Write(FullName);
            else SaveAs(Name + ".xlsx");
        }

        /// <summary>Writes an .xlsx whatever the format; the second optional argument is the open password.</summary>
        public void SaveAs(string fileName, params object[] args)
        {
            string path = Path.GetFullPath(Path.HasExtension(fileName) ? fileName : fileName + ".xlsx");
            password = Application.Password(args, 1);
            Write(path);
            FullName = path;
            Name = Path.GetFileName(path);
        }

        /// <summary>Recorded; with PrintToFile true the sheets' text goes to PrToFileName.</summary>
        public void PrintOut(params object[] args)
        {
            App.Log("PrintOut", args);
            if (args.Length > 7 && Equals(args[5], true) && args[7] is string file) File.WriteAllText(file, Text());
        }

        /// <summary>Writes the sheets' text at the path, adding .pdf or .xps as Excel does.</summary>
        public void ExportAsFixedFormat(object type, object fileName, params object[] args)
        {
            string extension = Convert.ToInt32(type) == 0 ? ".pdf" : ".xps", path = (string)fileName;
            if (!string.Equals(Path.GetExtension(path), extension, StringComparison.OrdinalIgnoreCase)) path += extension;
            File.WriteAllText(path, Text());
            App.Log("ExportAsFixedFormat", new[] { type, path }.Concat(args));
        }

        internal Worksheet Wrap(ExcelWorksheet ws)
        {
            if (ws == null) throw new COMException("Subscript out of range.");
            if (!sheets.TryGetValue(ws, out var sheet)) sheets[ws] = sheet = new Worksheet(this, ws);
            return sheet;
        }

        internal void Forget(ExcelWorksheet ws) => sheets.Remove(ws);

        private string Text() => string.Join("\f", Package.Workbook.Worksheets
            .Where(ws => ws.Hidden == eWorkSheetHidden.Visible).Select(ws => Wrap(ws).Text()));

        private void Write(string path)
        {
            Package.Workbook.View.ActiveTab = Active.Index - 1;
            Package.Workbook.Calculate();
            // EPPlus keeps an earlier save's encryption unless the password is set each time.
            Package.Encryption.Password = password;
            Package.SaveAs(new FileInfo(path));
        }
    }

    public class Sheets
    {
        private readonly Workbook book;
        internal Sheets(Workbook book) { this.book = book; }

        public int Count => book.Package.Workbook.Worksheets.Count;

        /// <summary>A sheet by position or name, or a group of sheets by an array of names.</summary>
        public object this[object index] => index is string[] names ? new SheetGroup(names.Select(Get).ToArray()) : (object)Get(index);

        internal Worksheet Get(object index) => book.Wrap(index is string name
            ? book.Package.Workbook.Worksheets[name]
            : book.Package.Workbook.Worksheets[Convert.ToInt32(index)]);
    }

    /// <summary>Several sheets copied together, keeping their order.</summary>
    public class SheetGroup
    {
        private readonly Worksheet[] sheets;
        internal SheetGroup(Worksheet[] sheets) { this.sheets = sheets; }

        public void Copy(object before = null, object after = null)
        {
            Worksheet b = before as Worksheet, a = after as Worksheet;
            foreach (var sheet in sheets)
            {
                var copy = sheet.CopyTo(b, a);
                if (b == null) a = copy;
            }
        }
    }
}
