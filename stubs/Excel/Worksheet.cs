// A plain stand-in for Excel's application object, not Excel: a worksheet over an EPPlus sheet, with
// its page setup, page breaks and shapes. What a file does not keep (active cell, shape sizes in
// points, the last search) is kept in memory.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using OfficeOpenXml;
using OfficeOpenXml.Drawing;

namespace ExcelStandIn
{
    public class Worksheet
    {
        internal readonly Workbook Book;
        internal readonly ExcelWorksheet Ws;
        /// <summary>The selected block; its first cell is the active cell.</summary>
        internal int[] Selection = { 1, 1, 1, 1 };
        /// <summary>What, LookIn, LookAt, SearchOrder, SearchDirection, MatchCase of the last Find.</summary>
        internal object[] FindArgs;
        internal Dictionary<string, ShapeState> ShapeStates = new Dictionary<string, ShapeState>();
        private string password;

        internal Worksheet(Workbook book, ExcelWorksheet ws) { Book = book; Ws = ws; }

        public string Name { get => Ws.Name; set => Ws.Name = value; }
        public int Index => Ws.Index;
        public bool Visible
        {
            get => Ws.Hidden == eWorkSheetHidden.Visible;
            set => Ws.Hidden = value ? eWorkSheetHidden.Visible : eWorkSheetHidden.Hidden;
        }
        public CellRange Cells => new CellRange(this, 1, 1, CellRange.MaxRow, CellRange.MaxColumn);
        public CellRange Range => Cells;
        public Indexer Rows => new Indexer(i => Line(i, false));
        public Indexer Columns => new Indexer(i => Line(i, true));
        public Shapes Shapes => new Shapes(this);
        public PageBreaks HPageBreaks => new PageBreaks(this, false);
        public PageBreaks VPageBreaks => new PageBreaks(this, true);
        public PageSetup PageSetup => new PageSetup(Ws);
        internal CellRange ActiveCell => new CellRange(this, Selection[0], Selection[1], Selection[0], Selection[1]);

        public void Activate()
        {
            Book.Activate();
            Book.Active = this;
        }

        /// <summary>Select(false) adds the sheet to a selection that this stand-in does not keep.</summary>
        public void Select(object replace = null)
        {
            if (!Equals(replace, false)) Activate();
        }

        public void Copy(object before = null, object after = null) => CopyTo(before as Worksheet, after as Worksheet);

        /// <summary>Copies the sheet before or after a sheet of any open book and activates the copy.</summary>
        internal Worksheet CopyTo(Worksheet before, Worksheet after)
        {
            // With neither before nor after given, the copy stays in this book, whereas Excel puts
            // it into a new workbook.
            var target = (before ?? after ?? this).Book;
            var list = target.Package.Workbook.Worksheets;
            string name = Name;
            for (int i = 2; list[name] != null; i++) name = Name + " (" + i + ")";
            var ws = list.Add(name, Ws);
            if (before != null) list.MoveBefore(ws.Name, before.Name);
            else if (after != null) list.MoveAfter(ws.Name, after.Name);
            var copy = target.Wrap(ws);
            copy.Selection = (int[])Selection.Clone();
            copy.ShapeStates = ShapeStates.ToDictionary(s => s.Key, s => s.Value.Clone());
            copy.Activate();
            return copy;
        }

        /// <summary>Deletes the sheet; when it was active, the sheet that takes its place becomes active.</summary>
        public void Delete()
        {
            int index = Index;
            var list = Book.Package.Workbook.Worksheets;
            list.Delete(Ws);
            Book.Forget(Ws);
            if (Book.Active == this) Book.Active = Book.Sheets.Get(Math.Min(index, list.Count));
        }

        /// <summary>Password, then DrawingObjects, Contents, Scenarios, UserInterfaceOnly and the eleven Allow flags.</summary>
        public void Protect(object password = null, params object[] flags)
        {
            bool Flag(int i, bool otherwise) => i < flags.Length && flags[i] is bool b ? b : otherwise;
            var p = Ws.Protection;
            // Flag 3, UserInterfaceOnly, is never read, so unlike Excel there is no protection
            // that blocks the user but still lets macros change the sheet.
            p.IsProtected = Flag(1, true);
            p.AllowEditObject = !Flag(0, true);
            p.AllowEditScenarios = !Flag(2, true);
            p.AllowFormatCells = Flag(4, false);
            p.AllowFormatColumns = Flag(5, false);
            p.AllowFormatRows = Flag(6, false);
            p.AllowInsertColumns = Flag(7, false);
            p.AllowInsertRows = Flag(8, false);
            p.AllowInsertHyperlinks = Flag(9, false);
            p.AllowDeleteColumns = Flag(10, false);
            p.AllowDeleteRows = Flag(11, false);
            p.AllowSort = Flag(12, false);
            p.AllowAutoFilter = Flag(13, false);
            p.AllowPivotTables = Flag(14, false);
            this.password = password as string;
            if (!string.IsNullOrEmpty(this.password)) p.SetPassword(this.password);
        }

        public void Unprotect(object password = null)
        {
            Application.CheckPassword(this.password, password);
            // SetPassword turns protection on, so it comes first.
            Ws.Protection.SetPassword("");
            Ws.Protection.IsProtected = false;
            this.password = null;
        }

        /// <summary>
        /// Nothing is shown here: the call is only logged with the sheet name and its argument,
        /// where Excel opens the print preview.
        /// </summary>
        public void PrintPreview(object enableChanges = null) => Book.App.Log("PrintPreview", new[] { Name, enableChanges });

        /// <summary>Pastes the picture on the clipboard at the destination's top left corner.</summary>
        public void Paste(object destination = null)
        {
            var at = destination as CellRange ?? ActiveCell;
            Image image = null;
            try { image = System.Windows.Forms.Clipboard.GetImage(); } catch (Exception) { }
            // Only a picture is pasted; text or cells on the clipboard are ignored, where Excel's
            // Worksheet.Paste pastes them too.
            new Shapes(this).Add(image ?? Book.App.Clip ?? throw new COMException("Nothing to paste."), at.Left, at.Top, -1, -1);
        }

        /// <summary>Width of a column in points (0 when hidden), from its width in characters.</summary>
        internal double ColumnPoints(int column)
        {
            var c = Ws.Column(column);
            return c.Hidden ? 0 : Math.Truncate((256 * c.Width + 18) / 256 * 7) * 0.75;
        }

        internal double RowPoints(int row) => Ws.Row(row).Hidden ? 0 : Ws.Row(row).Height;

        /// <summary>The used block's displayed texts, a line a row, tab between cells.</summary>
        internal string Text()
        {
            var d = Ws.Dimension;
            return d == null ? "" : string.Join(Environment.NewLine, Enumerable.Range(d.Start.Row, d.Rows)
                .Select(r => string.Join("\t", Enumerable.Range(d.Start.Column, d.Columns).Select(c => Ws.Cells[r, c].Text))));
        }

        private CellRange Line(object index, bool column)
        {
            if (index is string s)
            {
                var a = new ExcelAddress(s.Contains(":") ? s : s + ":" + s);
                return column ? new CellRange(this, 1, a.Start.Column, CellRange.MaxRow, a.End.Column) : new CellRange(this, a.Start.Row, 1, a.End.Row, CellRange.MaxColumn);
            }
            int n = Convert.ToInt32(index);
            return column ? new CellRange(this, 1, n, CellRange.MaxRow, n) : new CellRange(this, n, 1, n, CellRange.MaxColumn);
        }
    }

    public class PageSetup
    {
        private readonly ExcelWorksheet ws;
        internal PageSetup(ExcelWorksheet ws) { this.ws = ws; }

        public string LeftHeader { get => ws.HeaderFooter.OddHeader.LeftAlignedText ?? ""; set => ws.HeaderFooter.OddHeader.LeftAlignedText = value; }
        public string CenterHeader { get => ws.HeaderFooter.OddHeader.CenteredText ?? ""; set => ws.HeaderFooter.OddHeader.CenteredText = value; }
        public string RightHeader { get => ws.HeaderFooter.OddHeader.RightAlignedText ?? ""; set => ws.HeaderFooter.OddHeader.RightAlignedText = value; }
        public string LeftFooter { get => ws.HeaderFooter.OddFooter.LeftAlignedText ?? ""; set => ws.HeaderFooter.OddFooter.LeftAlignedText = value; }
        public string CenterFooter { get => ws.HeaderFooter.OddFooter.CenteredText ?? ""; set => ws.HeaderFooter.OddFooter.CenteredText = value; }
        public string RightFooter { get => ws.HeaderFooter.OddFooter.RightAlignedText ?? ""; set => ws.HeaderFooter.OddFooter.RightAlignedText = value; }
        /// <summary>
        /// These three are write-only here, while Excel also lets them be read.
        /// </summary>
        public string PrintTitleRows { set => ws.PrinterSettings.RepeatRows = string.IsNullOrEmpty(value) ? null : new ExcelAddress(value); }
        public string PrintTitleColumns { set => ws.PrinterSettings.RepeatColumns = string.IsNullOrEmpty(value) ? null : new ExcelAddress(value); }
        public string PrintArea { set => ws.PrinterSettings.PrintArea = string.IsNullOrEmpty(value) ? null : ws.Cells[value]; }
    }

    /// <summary>The manual page breaks within the used block, in order; a break sits above its row (left of its column).</summary>
    public class PageBreaks
    {
        private readonly Worksheet sheet;
        private readonly bool vertical;
        internal PageBreaks(Worksheet sheet, bool vertical) { this.sheet = sheet; this.vertical = vertical; }

        /// <summary>
        /// Only manual breaks count here, whereas Excel's collection also holds the automatic ones.
        /// </summary>
        public int Count => Positions().Count;

        public PageBreak this[int index]
        {
            get
            {
                int at = Positions()[index - 1];
                return new PageBreak(vertical ? new CellRange(sheet, 1, at, 1, at) : new CellRange(sheet, at, 1, at, 1));
            }
        }

        public PageBreak Add(object before)
        {
            var at = (CellRange)before;
            if (vertical) sheet.Ws.Column(at.Column - 1).PageBreak = true;
            else sheet.Ws.Row(at.Row - 1).PageBreak = true;
            return new PageBreak(at);
        }

        private List<int> Positions()
        {
            var d = sheet.Ws.Dimension;
            int last = d == null ? 1 : vertical ? d.End.Column : d.End.Row;
            return Enumerable.Range(1, last).Where(i => vertical ? sheet.Ws.Column(i).PageBreak : sheet.Ws.Row(i).PageBreak).Select(i => i + 1).ToList();
        }
    }

    public class PageBreak
    {
        internal PageBreak(CellRange location) { this.Location = location; }
        /// <summary>
        /// Location is read-only here, whereas in Excel setting it moves the break.
        /// </summary>
        public CellRange Location { get; }
    }

    public class Shapes
    {
        private readonly Worksheet sheet;
        internal Shapes(Worksheet sheet) { this.sheet = sheet; }

        /// <summary>
        /// The name is cast to string, so a number throws here, while Excel's Shapes also takes a
        /// one-based index.
        /// </summary>
        public Shape this[object name] => new Shape(sheet, sheet.Ws.Drawings[(string)name]);

        /// <summary>Adds the picture file at left/top (points); a width or height of -1 keeps the image's own.</summary>
        public Shape AddPicture(object fileName, object linkToFile, object saveWithDocument, object left, object top, object width, object height) =>
            Add(Image.FromStream(new MemoryStream(File.ReadAllBytes((string)fileName))), Convert.ToDouble(left), Convert.ToDouble(top), Convert.ToDouble(width), Convert.ToDouble(height));

        internal Shape Add(Image image, double left, double top, double width, double height)
        {
            double dpi = image.HorizontalResolution > 0 ? image.HorizontalResolution : 96;
            var state = new ShapeState { NativeWidth = image.Width * 72 / dpi, NativeHeight = image.Height * 72 / dpi, Left = left, Top = top };
            state.Width = width < 0 ? state.NativeWidth : width;
            state.Height = height < 0 ? state.NativeHeight : height;
            var png = new MemoryStream();
            image.Save(png, ImageFormat.Png);
            int n = sheet.Ws.Drawings.Count + 1;
            while (sheet.Ws.Drawings["Picture " + n] != null) n++;
            var picture = sheet.Ws.Drawings.AddPicture("Picture " + n, Image.FromStream(png));
            sheet.ShapeStates[picture.Name] = state;
            var shape = new Shape(sheet, picture);
            shape.Place();
            return shape;
        }
    }

    /// <summary>A shape's place and size in points, as the stand-in keeps them.</summary>
    internal class ShapeState
    {
        public double Left, Top, Width, Height, NativeWidth, NativeHeight;
        public object LockAspectRatio = -1;
        public string Text;
        public ShapeState Clone() => (ShapeState)MemberwiseClone();
    }

    public class Shape
    {
        private readonly Worksheet sheet;
        private readonly ExcelDrawing drawing;
        private readonly ShapeState state;

        internal Shape(Worksheet sheet, ExcelDrawing drawing)
        {
            this.sheet = sheet;
            this.drawing = drawing ?? throw new COMException("The item with the specified name wasn't found.");
            if (!sheet.ShapeStates.TryGetValue(drawing.Name, out state))
            {
                // A shape of the file: its place comes from its anchors.
                double X(int column, int offset) => new CellRange(sheet, 1, column + 1, 1, column + 1).Left + offset / 12700.0;
                double Y(int row, int offset) => new CellRange(sheet, row + 1, 1, row + 1, 1).Top + offset / 12700.0;
                state = new ShapeState { Left = X(drawing.From.Column, drawing.From.ColumnOff), Top = Y(drawing.From.Row, drawing.From.RowOff) };
                state.NativeWidth = state.Width = X(drawing.To.Column, drawing.To.ColumnOff) - state.Left;
                state.NativeHeight = state.Height = Y(drawing.To.Row, drawing.To.RowOff) - state.Top;
                sheet.ShapeStates[drawing.Name] = state;
            }
        }

        public double Left { get => state.Left; set { state.Left = value; Place(); } }
        public double Top { get => state.Top; set { state.Top = value; Place(); } }

        /// <summary>With the aspect ratio locked, the height follows the width, and the other way round.</summary>
        public double Width
        {
            get => state.Width;
            set { if (Locked) state.Height *= value / state.Width; state.Width = value; Place(); }
        }

        public double Height
        {
            get => state.Height;
            set { if (Locked) state.Width *= value / state.Height; state.Height = value; Place(); }
        }

        public object LockAspectRatio { get => state.LockAspectRatio; set => state.LockAspectRatio = value; }

        public TextFrame TextFrame => drawing is ExcelShape s
            ? new TextFrame(() => s.Text, v => s.Text = v)
            : new TextFrame(() => state.Text, v => state.Text = v);

        private bool Locked => Convert.ToInt32(state.LockAspectRatio) != 0;

        /// <summary>Scales the height by factor, of the original size when relativeToOriginalSize is true.</summary>
        public void ScaleHeight(object factor, object relativeToOriginalSize, object scale = null)
        {
            // The scale argument is ignored and the top left corner stays put, while Excel can
            // keep the middle or the bottom right fixed.
            state.Height = (Convert.ToInt32(relativeToOriginalSize) != 0 ? state.NativeHeight : state.Height) * Convert.ToDouble(factor);
            Place();
        }

        public void ScaleWidth(object factor, object relativeToOriginalSize, object scale = null)
        {
            state.Width = (Convert.ToInt32(relativeToOriginalSize) != 0 ? state.NativeWidth : state.Width) * Convert.ToDouble(factor);
            Place();
        }

        public void Delete()
        {
            sheet.ShapeStates.Remove(drawing.Name);
            sheet.Ws.Drawings.Remove(drawing);
        }

        /// <summary>Puts the drawing of the file where the state says, in pixels.</summary>
        internal void Place()
        {
            drawing.SetPosition((int)Math.Round(state.Top / 0.75), (int)Math.Round(state.Left / 0.75));
            drawing.SetSize((int)Math.Round(state.Width / 0.75), (int)Math.Round(state.Height / 0.75));
        }
    }

    /// <summary>A text frame; Characters is the frame itself, whose Text is read and written.</summary>
    public class TextFrame
    {
        private readonly Func<string> get;
        private readonly Action<string> set;
        internal TextFrame(Func<string> get, Action<string> set) { this.get = get; this.set = set; }
        public TextFrame Characters => this;
        public string Text { get => get(); set => set(value); }
    }

    /// <summary>A cell's note: Shape.TextFrame.Characters.Text is its text.</summary>
    public class Comment
    {
        private readonly ExcelComment comment;
        internal Comment(ExcelComment comment) { this.comment = comment; }
        public Comment Shape => this;
        public TextFrame TextFrame => new TextFrame(() => comment.Text, v => comment.Text = v);
    }
}
