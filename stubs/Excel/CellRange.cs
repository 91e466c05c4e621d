// A plain stand-in for Excel's application object, not Excel: a range of cells (also whole rows and
// columns) over an EPPlus sheet, with its font, interior and borders. Sizes are in points.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using OfficeOpenXml;
using OfficeOpenXml.Style;

namespace ExcelStandIn
{
    public class CellRange
    {
        internal const int MaxRow = ExcelPackage.MaxRows, MaxColumn = ExcelPackage.MaxColumns;
        // Excel's constants in the order of EPPlus's enums.
        private static readonly int[] HAligns = { 1, -4131, -4108, 7, -4152, 5, -4117, -4130 };
        private static readonly int[] VAligns = { -4160, -4108, -4107, -4117, -4130 };
        internal readonly Worksheet Sheet;
        internal readonly int R1, C1, R2, C2;

        internal CellRange(Worksheet sheet, int r1, int c1, int r2, int c2)
        {
            Sheet = sheet;
            R1 = Math.Min(r1, r2);
            R2 = Math.Max(r1, r2);
            C1 = Math.Min(c1, c2);
            C2 = Math.Max(c1, c2);
        }

        private ExcelWorksheet Ws => Sheet.Ws;
        private bool WholeColumns => R1 == 1 && R2 == MaxRow;
        private bool WholeRows => C1 == 1 && C2 == MaxColumn;
        private int LastRow => Ws.Dimension?.End.Row ?? 1;
        private int LastColumn => Ws.Dimension?.End.Column ?? 1;

        /// <summary>The EPPlus range; whole rows and columns by their short address, so styles go to the row or column.</summary>
        internal ExcelRange X => Ws.Cells[WholeColumns ? Letter(C1) + ":" + Letter(C2) : WholeRows ? R1 + ":" + R2 : ExcelCellBase.GetAddress(R1, C1, R2, C2)];

        /// <summary>[row, column] from this range's first cell, or [address] / [corner, corner] by A1 addresses or ranges.</summary>
        [IndexerName("_Default")]
        public CellRange this[object cell] => this[cell, cell];

        [IndexerName("_Default")]
        public CellRange this[object cell1, object cell2]
        {
            get
            {
                if (!(cell1 is string || cell1 is CellRange)) return Cell(R1 + Convert.ToInt32(cell1) - 1, C1 + Convert.ToInt32(cell2) - 1);
                int[] a = Corners(cell1), b = Corners(cell2);
                return new CellRange(Sheet, Math.Min(a[0], b[0]), Math.Min(a[1], b[1]), Math.Max(a[2], b[2]), Math.Max(a[3], b[3]));
            }
        }

        public CellRange Item => this;
        public CellRange Range => this;

        /// <summary>Only LastCell (11): the last used row by the last used column.</summary>
        public Indexer SpecialCells => new Indexer(type => Convert.ToInt32(type) == 11 ? Cell(LastRow, LastColumn) : throw new COMException("No cells were found."));

        /// <summary>One cell gives its value, a block a 1-based object[,]; numbers come back as double.</summary>
        public object Value { get => Get(false); set => Set(value); }
        /// <summary>As Value, with dates as serial numbers.</summary>
        public object Value2 => Get(true);
        public string Text => Fresh(R1, C1).Text;
        public string Formula { get => GetFormula(false); set => SetFormula(value, false); }
        public string FormulaR1C1 { get => GetFormula(true); set => SetFormula(value, true); }
        /// <summary>Whole columns one at a time: EPPlus restyles only the first column's cells of several.</summary>
        public string NumberFormatLocal
        {
            set
            {
                if (WholeColumns) for (int c = C1; c <= C2; c++) new CellRange(Sheet, R1, c, R2, c).X.Style.Numberformat.Format = value;
                else X.Style.Numberformat.Format = value;
            }
        }
        public Font Font => new Font(X.Style.Font);
        public Interior Interior => new Interior(X.Style.Fill);
        public Indexer Borders => new Indexer(index => new Border(this, Convert.ToInt32(index)));
        /// <summary>Draws the four outer edges in the given line style and weight.</summary>
        public object BorderAround(object lineStyle, object weight)
        {
            new Border(this, -1) { Weight = weight, LineStyle = lineStyle };
            return true;
        }
        public object HorizontalAlignment { set => X.Style.HorizontalAlignment = (ExcelHorizontalAlignment)Array.IndexOf(HAligns, Convert.ToInt32(value)); }
        public object VerticalAlignment { set => X.Style.VerticalAlignment = (ExcelVerticalAlignment)Array.IndexOf(VAligns, Convert.ToInt32(value)); }
        public int IndentLevel { set => X.Style.Indent = value; }

        /// <summary>Hides whole columns, otherwise the range's rows.</summary>
        public bool Hidden
        {
            set
            {
                if (WholeColumns) for (int c = C1; c <= C2; c++) Ws.Column(c).Hidden = value;
                else for (int r = R1; r <= R2; r++) Ws.Row(r).Hidden = value;
            }
        }

        public double ColumnWidth
        {
            get => Ws.Column(C1).Width;
            set { for (int c = C1; c <= C2; c++) Ws.Column(c).Width = value; }
        }

        public double RowHeight
        {
            get => Ws.Row(R1).Height;
            set { for (int r = R1; r <= R2; r++) Ws.Row(r).Height = value; }
        }

        public double Left => Sum(1, C1 - 1, Sheet.ColumnPoints);
        public double Top => Sum(1, R1 - 1, Sheet.RowPoints);
        public double Width => Sum(C1, C2, Sheet.ColumnPoints);
        public double Height => Sum(R1, R2, Sheet.RowPoints);
        public int Row => R1;
        public int Column => C1;
        public Comment Comment => Ws.Cells[R1, C1].Comment is ExcelComment c ? new Comment(c) : null;

        /// <summary>Turns the auto filter on over the used rows from this row, or off when it is on.</summary>
        public object AutoFilter()
        {
            bool on = Ws.AutoFilterAddress == null;
            Ws.Cells[R1, Ws.Dimension?.Start.Column ?? C1, Math.Max(R1, LastRow), Math.Max(C1, LastColumn)].AutoFilter = on;
            return on;
        }

        public object AutoFit()
        {
            if (Ws.Dimension != null) Ws.Cells[Ws.Dimension.Start.Row, C1, LastRow, C2].AutoFitColumns();
            return true;
        }

        /// <summary>Copies onto the destination, repeating the source as often as it fits there.</summary>
        public object Copy(object destination)
        {
            var to = (CellRange)destination;
            int h = R2 - R1 + 1, w = C2 - C1 + 1;
            int down = Math.Max(1, (to.R2 - to.R1 + 1) / h), across = Math.Max(1, (to.C2 - to.C1 + 1) / w);
            for (int i = 0; i < down; i++)
                for (int j = 0; j < across; j++)
                    X.Copy(to.Ws.Cells[to.R1 + i * h, to.C1 + j * w]);
            if (WholeRows)
                for (int k = 0; k < down * h; k++)
                    if (Ws.Row(R1 + k % h).CustomHeight) to.Ws.Row(to.R1 + k).Height = Ws.Row(R1 + k % h).Height;
            if (WholeColumns)
                for (int k = 0; k < across * w; k++) to.Ws.Column(to.C1 + k).Width = Ws.Column(C1 + k % w).Width;
            return true;
        }

        /// <summary>Inserts rows or columns (formatted as the ones before), or a block shifting cells down (xlShiftDown) or right.</summary>
        public object Insert(object shift = null, object copyOrigin = null)
        {
            int h = R2 - R1 + 1, w = C2 - C1 + 1;
            if (WholeRows) Ws.InsertRow(R1, h, R1 > 1 ? R1 - 1 : 0);
            else if (WholeColumns) Ws.InsertColumn(C1, w, C1 > 1 ? C1 - 1 : 0);
            else
            {
                if (Vertical(shift, -4121)) Move(R1, C1, LastRow, C2, R1 + h, C1);
                else Move(R1, C1, R2, LastColumn, R1, C1 + w);
                X.Clear();
            }
            return true;
        }

        /// <summary>Deletes rows or columns, or a block shifting cells up (xlShiftUp) or left.</summary>
        public object Delete(object shift = null)
        {
            int h = R2 - R1 + 1, w = C2 - C1 + 1;
            if (WholeRows) Ws.DeleteRow(R1, h);
            else if (WholeColumns) Ws.DeleteColumn(C1, w);
            else if (Vertical(shift, -4162))
            {
                int last = LastRow;
                Move(R2 + 1, C1, last, C2, R1, C1);
                Ws.Cells[Math.Max(R1, last - h + 1), C1, Math.Max(R2, last), C2].Clear();
            }
            else
            {
                int last = LastColumn;
                Move(R1, C2 + 1, R2, last, R1, C1);
                Ws.Cells[R1, Math.Max(C1, last - w + 1), R2, Math.Max(C2, last)].Clear();
            }
            return true;
        }

        public object ClearContents()
        {
            foreach (var cell in X) cell.Value = null;
            return true;
        }

        /// <summary>Merges the block; only the first cell keeps its value, as in Excel.</summary>
        public void Merge(object across = null)
        {
            foreach (var cell in X)
                if (cell.Start.Row != R1 || cell.Start.Column != C1) cell.Value = null;
            X.Merge = true;
        }

        /// <summary>Undoes every merged area that overlaps the range.</summary>
        public void UnMerge()
        {
            foreach (var address in Ws.MergedCells.Where(a => a != null).ToList())
            {
                var a = new ExcelAddress(address);
                if (a.Start.Row <= R2 && a.End.Row >= R1 && a.Start.Column <= C2 && a.End.Column >= C1) Ws.Cells[address].Merge = false;
            }
        }

        /// <summary>Selects the range; its first cell becomes the active cell.</summary>
        public object Activate()
        {
            Sheet.Selection = new[] { R1, C1, R2, C2 };
            return true;
        }

        /// <summary>Draws the cells' texts and grid as a picture and puts it on the clipboard.</summary>
        public object CopyPicture(object appearance = null, object format = null)
        {
            var bitmap = new Bitmap(Math.Max(1, (int)(Width / 0.75)), Math.Max(1, (int)(Height / 0.75)));
            using (var g = Graphics.FromImage(bitmap))
            {
                g.Clear(System.Drawing.Color.White);
                float y = 0;
                for (int r = R1; r <= R2; r++)
                {
                    float x = 0, height = (float)(Sheet.RowPoints(r) / 0.75);
                    for (int c = C1; c <= C2; c++)
                    {
                        float width = (float)(Sheet.ColumnPoints(c) / 0.75);
                        g.DrawRectangle(Pens.LightGray, x, y, width, height);
                        g.DrawString(Ws.Cells[r, c].Text, SystemFonts.DefaultFont, Brushes.Black, new RectangleF(x, y, width, height));
                        x += width;
                    }
                    y += height;
                }
            }
            Sheet.Book.App.Clip = bitmap;
            try { System.Windows.Forms.Clipboard.SetImage(bitmap); } catch (Exception) { }
            return true;
        }

        /// <summary>Finds the first match after the given cell (or the first cell), wrapping round; null when none.</summary>
        public CellRange Find(object what, object after = null, object lookIn = null, object lookAt = null, object searchOrder = null,
            object searchDirection = null, object matchCase = null, object matchByte = null, object searchFormat = null)
        {
            Sheet.FindArgs = new[] { what, lookIn, lookAt, searchOrder, matchCase };
            return Search(after as CellRange, Code(searchDirection, 1) != 2);
        }

        /// <summary>Goes on with the last Find's terms after the given cell.</summary>
        public CellRange FindNext(object after = null) => Sheet.FindArgs == null ? null : Search(after as CellRange, true);

        private CellRange Search(CellRange after, bool next)
        {
            var a = Sheet.FindArgs;
            string what = Convert.ToString(a[0], CultureInfo.InvariantCulture);
            int lookIn = Code(a[1], -4123), lookAt = Code(a[2], 2);
            bool byColumns = Code(a[3], 1) == 2;
            var comparison = Equals(a[4], true) ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            long size = byColumns ? MaxRow + 1L : MaxColumn + 1L;
            long Key(int r, int c) => byColumns ? c * size + r : r * size + c;
            var hits = new List<long>();
            foreach (var cell in X)
            {
                int r = cell.Start.Row, c = cell.Start.Column;
                string text = lookIn == -4144 ? cell.Comment?.Text : lookIn == -4163 ? Fresh(r, c).Text : Cell(r, c).Formula;
                if (text != null && (lookAt == 1 ? string.Equals(text, what, comparison) : text.IndexOf(what, comparison) >= 0)) hits.Add(Key(r, c));
            }
            hits.Sort();
            long start = after == null ? Key(R1, C1) : Key(after.R1, after.C1);
            long found = (next ? hits.Where(k => k > start).Concat(hits) : hits.Where(k => k < start).Reverse().Concat(Enumerable.Reverse(hits))).DefaultIfEmpty(-1).First();
            if (found < 0) return null;
            int major = (int)(found / size), minor = (int)(found % size);
            return byColumns ? Cell(minor, major) : Cell(major, minor);
        }

        private static int Code(object value, int otherwise) => value == null || value is Missing ? otherwise : Convert.ToInt32(value);

        private static string Letter(int column) => ExcelCellBase.GetAddress(1, column).TrimEnd('1');

        private static double Sum(int from, int to, Func<int, double> size)
        {
            double sum = 0;
            for (int i = from; i <= to; i++) sum += size(i);
            return sum;
        }

        /// <summary>A cell off the sheet raises what Excel raises.</summary>
        private CellRange Cell(int r, int c) => r < 1 || c < 1 || r > MaxRow || c > MaxColumn
            ? throw new COMException("Exception from HRESULT: 0x800A03EC", unchecked((int)0x800A03EC))
            : new CellRange(Sheet, r, c, r, c);

        private int[] Corners(object corner)
        {
            if (corner is CellRange r) return new[] { r.R1, r.C1, r.R2, r.C2 };
            var a = new ExcelAddress((string)corner);
            return new[] { a.Start.Row, a.Start.Column, a.End.Row, a.End.Column };
        }

        /// <summary>The EPPlus cell, its formula calculated first, as Excel keeps results current.</summary>
        private ExcelRange Fresh(int r, int c)
        {
            var cell = Ws.Cells[r, c];
            if (cell.Formula != "") cell.Calculate();
            return cell;
        }

        private object Get(bool serialDates)
        {
            if (R1 == R2 && C1 == C2) return Read(R1, C1, serialDates);
            var values = (object[,])Array.CreateInstance(typeof(object), new[] { R2 - R1 + 1, C2 - C1 + 1 }, new[] { 1, 1 });
            for (int r = R1; r <= R2; r++)
                for (int c = C1; c <= C2; c++) values[r - R1 + 1, c - C1 + 1] = Read(r, c, serialDates);
            return values;
        }

        private object Read(int r, int c, bool serialDates)
        {
            var cell = Fresh(r, c);
            object value = cell.Value;
            var type = Convert.GetTypeCode(value);
            if (type == TypeCode.DateTime) return serialDates ? ((DateTime)value).ToOADate() : value;
            if (!serialDates && value is double serial && IsDate(cell.Style.Numberformat)) return DateTime.FromOADate(serial);
            return type >= TypeCode.SByte && type <= TypeCode.Decimal ? Convert.ToDouble(value) : value;
        }

        /// <summary>An array fills the cells by position; any other value fills every cell.</summary>
        private void Set(object value)
        {
            if (value is Array a && a.Rank == 2)
            {
                for (int i = 0; i < a.GetLength(0) && i <= R2 - R1; i++)
                    for (int j = 0; j < a.GetLength(1) && j <= C2 - C1; j++)
                        Put(R1 + i, C1 + j, a.GetValue(i + a.GetLowerBound(0), j + a.GetLowerBound(1)));
            }
            else
            {
                for (int r = R1; r <= R2; r++)
                    for (int c = C1; c <= C2; c++) Put(r, c, value);
            }
        }

        /// <summary>As Excel takes a value: "=..." is a formula, a numeric text a number (unless formatted as text), a date gets a date format.</summary>
        private void Put(int r, int c, object value)
        {
            var cell = Ws.Cells[r, c];
            if (value is string s)
            {
                if (s.Length > 1 && s[0] == '=')
                {
                    cell.Formula = s.Substring(1);
                    return;
                }
                if (cell.Style.Numberformat.Format != "@" && double.TryParse(s, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out double number))
                    value = number;
            }
            if (value is DateTime && cell.Style.Numberformat.NumFmtID == 0) cell.Style.Numberformat.Format = "yyyy/m/d";
            cell.Value = value is DBNull || Convert.GetTypeCode(value) == TypeCode.Object ? null : value;
        }

        /// <summary>Whether a number format shows dates: a built-in date format, or one with y or d outside quotes and brackets.</summary>
        private static bool IsDate(ExcelNumberFormat format) =>
            format.NumFmtID >= 14 && format.NumFmtID <= 22 || Regex.Replace(format.Format, "\"[^\"]*\"|\\[[^\\]]*\\]", "").IndexOfAny("yYdD".ToCharArray()) >= 0;

        private string GetFormula(bool r1c1)
        {
            var cell = Ws.Cells[R1, C1];
            string formula = r1c1 ? cell.FormulaR1C1 : cell.Formula;
            return formula != "" ? "=" + formula : Convert.ToString(Read(R1, C1, false), CultureInfo.InvariantCulture);
        }

        private void SetFormula(string value, bool r1c1)
        {
            if (value == null || !value.StartsWith("=")) Set(value);
            else if (r1c1) X.FormulaR1C1 = value.Substring(1);
            else X.Formula = value.Substring(1);
        }

        /// <summary>Moves a block's contents and formats to start at (row, column); nothing when the block is empty.</summary>
        private void Move(int r1, int c1, int r2, int c2, int row, int column)
        {
            if (r1 <= r2 && c1 <= c2) Ws.Cells[r1, c1, r2, c2].Copy(Ws.Cells[row, column]);
        }

        /// <summary>Whether a block shifts along rows: by the shift code given, else by its shape as Excel decides.</summary>
        private bool Vertical(object shift, int code) => shift == null || shift is Missing ? C2 - C1 >= R2 - R1 : Convert.ToInt32(shift) == code;
    }

    public class Font
    {
        // Excel's underline constants in the order of EPPlus's ExcelUnderLineType.
        private static readonly int[] Underlines = { -4142, 2, -4119, 4, 5 };
        private readonly ExcelFont font;
        internal Font(ExcelFont font) { this.font = font; }

        public bool Bold { get => font.Bold; set => font.Bold = value; }
        public bool Italic { get => font.Italic; set => font.Italic = value; }
        public object Underline { get => Underlines[(int)font.UnderLineType]; set => font.UnderLineType = (ExcelUnderLineType)Array.IndexOf(Underlines, Convert.ToInt32(value)); }
        public string Name { get => font.Name; set => font.Name = value; }
        public double Size { get => font.Size; set => font.Size = (float)value; }
        /// <summary>An OLE colour (0xBBGGRR).</summary>
        public object Color { set => font.Color.SetColor(ColorTranslator.FromOle(Convert.ToInt32(value))); }
    }

    public class Interior
    {
        // Excel's pattern constants in the order of EPPlus's ExcelFillStyle.
        private static readonly int[] Patterns = { -4142, 1, -4126, -4125, -4124, 17, 18, -4166, -4128, -4121, -4162, 9, 10, 12, 11, 13, 14, 15, 16 };
        private readonly ExcelFill fill;
        internal Interior(ExcelFill fill) { this.fill = fill; }

        /// <summary>
        /// The cell colour is the file's fgColor in a solid fill and its bgColor in a patterned one, where fgColor is the
        /// pattern colour. EPPlus calls fgColor BackgroundColor and bgColor PatternColor.
        /// </summary>
        private bool Solid => fill.PatternType == ExcelFillStyle.Solid;
        private ExcelColor CellColor => Solid ? fill.BackgroundColor : fill.PatternColor;
        private ExcelColor PatternSlot => Solid ? fill.PatternColor : fill.BackgroundColor;
        private System.Drawing.Color? CellRgb => string.IsNullOrEmpty(CellColor.Rgb) ? (System.Drawing.Color?)null : System.Drawing.Color.FromArgb(int.Parse(CellColor.Rgb, NumberStyles.HexNumber));

        /// <summary>The OLE colour; white when the cell has no fill.</summary>
        public object Color
        {
            get => CellRgb is System.Drawing.Color rgb ? ColorTranslator.ToOle(rgb) : 0xFFFFFF;
            set
            {
                if (fill.PatternType == ExcelFillStyle.None) fill.PatternType = ExcelFillStyle.Solid;
                CellColor.SetColor(ColorTranslator.FromOle(Convert.ToInt32(value)));
            }
        }

        /// <summary>An unknown pattern (such as xlPatternAutomatic) is solid. The cell colour stays.</summary>
        public object Pattern
        {
            set
            {
                int i = Array.IndexOf(Patterns, Convert.ToInt32(value));
                var rgb = CellRgb;
                fill.PatternType = (ExcelFillStyle)(i < 0 ? 1 : i);
                if (rgb != null) CellColor.SetColor(rgb.Value);
            }
        }

        public object PatternColor { set => PatternSlot.SetColor(ColorTranslator.FromOle(Convert.ToInt32(value))); }

        /// <summary>A colour index 1-56, or xlColorIndexAutomatic (system foreground) / xlColorIndexNone (background).</summary>
        public object PatternColorIndex
        {
            set
            {
                int index = Convert.ToInt32(value);
                PatternSlot.Indexed = index > 0 ? index + 7 : index == -4105 ? 64 : 65;
            }
        }
    }

    /// <summary>One border of a range (an XlBordersIndex), or all four edges for BorderAround (index -1).</summary>
    public class Border
    {
        private readonly CellRange range;
        private readonly int index;
        private int lineStyle = 1, weight = 2;
        internal Border(CellRange range, int index) { this.range = range; this.index = index; }

        public object LineStyle { set { lineStyle = Convert.ToInt32(value); Apply(); } }
        public object Weight { set { weight = Convert.ToInt32(value); Apply(); } }

        private void Apply()
        {
            var style = Style();
            int r1 = range.R1, c1 = range.C1, r2 = range.R2, c2 = range.C2;
            if (index == 7 || index < 0) Edge(r1, c1, r2, c1).Left.Style = style;
            if (index == 8 || index < 0) Edge(r1, c1, r1, c2).Top.Style = style;
            if (index == 9 || index < 0) Edge(r2, c1, r2, c2).Bottom.Style = style;
            if (index == 10 || index < 0) Edge(r1, c2, r2, c2).Right.Style = style;
            if (index == 11 && c2 > c1) Edge(r1, c1, r2, c2 - 1).Right.Style = style;
            if (index == 12 && r2 > r1) Edge(r1, c1, r2 - 1, c2).Bottom.Style = style;
            if (index == 5 || index == 6)
            {
                var border = range.X.Style.Border;
                border.Diagonal.Style = style;
                if (index == 5) border.DiagonalDown = true;
                else border.DiagonalUp = true;
            }
        }

        private OfficeOpenXml.Style.Border Edge(int r1, int c1, int r2, int c2) => new CellRange(range.Sheet, r1, c1, r2, c2).X.Style.Border;

        /// <summary>Excel's line style and weight as one EPPlus border style.</summary>
        private ExcelBorderStyle Style()
        {
            bool heavy = weight == -4138 || weight == 4;
            switch (lineStyle)
            {
                case -4142: return ExcelBorderStyle.None;
                case -4115: return heavy ? ExcelBorderStyle.MediumDashed : ExcelBorderStyle.Dashed;
                case 4: return heavy ? ExcelBorderStyle.MediumDashDot : ExcelBorderStyle.DashDot;
                case 5: return heavy ? ExcelBorderStyle.MediumDashDotDot : ExcelBorderStyle.DashDotDot;
                case 13: return ExcelBorderStyle.MediumDashDot;
                case -4118: return ExcelBorderStyle.Dotted;
                case -4119: return ExcelBorderStyle.Double;
                default: return weight == 1 ? ExcelBorderStyle.Hair : weight == -4138 ? ExcelBorderStyle.Medium : weight == 4 ? ExcelBorderStyle.Thick : ExcelBorderStyle.Thin;
            }
        }
    }
}
