// A plain stand-in for FarPoint Spread for Windows Forms, not the product: a sheet keeps its cells in
// memory, its rows in a model order and a view order, and writes delimited text and the clipboard.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Windows.Forms;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread.Model;

namespace FarPoint.Win.Spread
{
    public class Cell : StyleInfo
    {
        public object Value { get; set; }
        public bool Locked { get; set; }
        public int ColumnSpan { get; set; } = 1;
        public int RowSpan { get; set; } = 1;
    }

    public class Row : StyleInfo
    {
        internal List<Cell> cells = new List<Cell>();

        internal Cell Cell(int column)
        {
            while (this.cells.Count <= column) { this.cells.Add(new Cell()); }
            return this.cells[column];
        }

        internal Row CopyRow()
        {
            var row = (Row)this.Copy();
            row.cells = this.cells.Select(c => (Cell)c.Copy()).ToList();
            return row;
        }
    }

    public class Column
    {
        internal SheetView sheet;
        /// <summary>The label shown in the column header.</summary>
        public string Label { get; set; }
        internal string DataField { get; set; }
        public bool Visible { get; set; } = true;
        public bool Locked { get; set; }
        public System.Drawing.Color ForeColor { get; set; }
        public SortIndicator SortIndicator { get; set; }
        public ICellType CellType { get; set; }
        public void Remove() { this.sheet.RemoveColumn(this.sheet.columns.IndexOf(this)); }

        internal Column CopyTo(SheetView sheet)
        {
            var column = (Column)this.MemberwiseClone();
            column.sheet = sheet;
            return column;
        }
    }

    /// <summary>Indexed read access to a list owned by a sheet.</summary>
    public class Items<T> : IEnumerable<T>
    {
        private readonly IList<T> list;
        internal Items(IList<T> list) { this.list = list; }
        public T this[int index] { get { return this.list[index]; } }
        public int Count { get { return this.list.Count; } }
        public IEnumerator<T> GetEnumerator() { return this.list.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return this.GetEnumerator(); }
    }

    public class CellGrid
    {
        private readonly IList<Row> rows;
        internal CellGrid(IList<Row> rows) { this.rows = rows; }
        public Cell this[int row, int column] { get { return this.rows[row].Cell(column); } }
    }

    public class ColumnHeader
    {
        private readonly SheetView sheet;
        internal ColumnHeader(SheetView sheet) { this.sheet = sheet; }
        public Items<Column> Columns { get { return this.sheet.Columns; } }
        public StyleInfo DefaultStyle { get; internal set; } = new StyleInfo();
    }

    public class ColumnFooter
    {
        internal List<Row> rows = new List<Row>();
        public bool Visible { get; set; }
        public int RowCount
        {
            get { return this.rows.Count; }
            set { while (this.rows.Count < value) { this.rows.Add(new Row()); } this.rows.RemoveRange(value, this.rows.Count - value); }
        }
        public Items<Row> Rows { get { return new Items<Row>(this.rows); } }
        public CellGrid Cells { get { return new CellGrid(this.rows); } }
        public StyleInfo DefaultStyle { get; internal set; } = new StyleInfo();
    }

    public class CellRange
    {
        public CellRange(int row, int column, int rowCount, int columnCount)
        {
            this.Row = row; this.Column = column; this.RowCount = rowCount; this.ColumnCount = columnCount;
        }
        public int Row { get; }
        public int Column { get; }
        public int RowCount { get; }
        public int ColumnCount { get; }
    }

    /// <summary>One key of a row sort: a column index and its direction.</summary>
    [DataContract]
    public class SortInfo
    {
        public SortInfo() { }
        public SortInfo(int index, bool ascending) { this.Index = index; this.Ascending = ascending; }
        [DataMember] public int Index { get; set; }
        [DataMember] public bool Ascending { get; set; }
    }

    public class SheetView
    {
        internal List<Row> model = new List<Row>();
        internal List<Row> view = new List<Row>();
        internal List<Column> columns = new List<Column>();
        internal List<CellRange> selections = new List<CellRange>();
        internal FpSpread owner;

        public SheetView()
        {
            this.ColumnHeader = new ColumnHeader(this);
        }

        public string SheetName { get; set; }
        /// <summary>
        /// This is fixed at one header row in this stub, unlike Spread, where the number of column
        /// header rows can be set.
        /// </summary>
        public int ColumnHeaderRowCount { get { return 1; } }
        public Items<Column> Columns { get { return new Items<Column>(this.columns); } }
        /// <summary>Rows in view order.</summary>
        public Items<Row> Rows { get { return new Items<Row>(this.view); } }
        /// <summary>Cells by view row.</summary>
        public CellGrid Cells { get { return new CellGrid(this.view); } }
        public SheetModels Models { get { return new SheetModels(this); } }
        public ColumnHeader ColumnHeader { get; private set; }
        public ColumnFooter ColumnFooter { get; private set; } = new ColumnFooter();
        /// <summary>
        /// The styles and colours of the sheet are only kept in this stub; FpSpread paints every
        /// cell with system colours, unlike Spread.
        /// </summary>
        public StyleInfo DefaultStyle { get; private set; } = new StyleInfo();
        public StyleInfo[] AlternatingRows { get; private set; } = { new StyleInfo(), new StyleInfo() };
        public int ActiveRowIndex { get; private set; }
        public int ActiveColumnIndex { get; private set; }
        public int FrozenRowCount { get; set; }
        public int FrozenColumnCount { get; set; }
        public OperationMode OperationMode { get; set; }
        /// <summary>
        /// The data source and the data options are only kept in this stub: no rows or columns are
        /// filled from the bound data, unlike Spread.
        /// </summary>
        public object DataSource { get; set; }
        public bool AutoGenerateColumns { get; set; }
        public bool DataAutoCellTypes { get; set; }
        public bool DataAutoSizeColumns { get; set; }
        public bool Protect { get; set; }
        public PrintInfo PrintInfo { get; set; }
        public System.Drawing.Color GrayAreaBackColor { get; set; }
        public System.Drawing.Color LockForeColor { get; set; }
        public System.Drawing.Color LockBackColor { get; set; }
        public System.Drawing.Color NullForeColor { get; set; }
        public System.Drawing.Color NullBackColor { get; set; }

        public int RowCount
        {
            get { return this.view.Count; }
            set
            {
                if (value > this.model.Count)
                {
                    this.AddRows(this.view.Count, value - this.model.Count);
                    return;
                }
                var dropped = new HashSet<Row>(this.model.Skip(value));
                this.model.RemoveRange(value, this.model.Count - value);
                this.view.RemoveAll(dropped.Contains);
                this.Changed();
            }
        }

        public int ColumnCount
        {
            get { return this.columns.Count; }
            set
            {
                while (this.columns.Count < value) { this.columns.Add(new Column { sheet = this }); }
                while (this.columns.Count > value) { this.RemoveColumn(this.columns.Count - 1); }
                this.Changed();
            }
        }

        internal void RemoveColumn(int column)
        {
            this.columns.RemoveAt(column);
            foreach (var row in this.model.Concat(this.ColumnFooter.rows).Where(r => r.cells.Count > column))
            {
                row.cells.RemoveAt(column);
            }
        }

        internal void Changed()
        {
            this.owner?.Invalidate();
        }

        public object GetValue(int row, int column) { return this.view[row].Cell(column).Value; }

        public void SetValue(int row, int column, object value)
        {
            this.view[row].Cell(column).Value = value;
            this.Changed();
        }

        /// <summary>
        /// In this stub, the text is the value passed through Convert.ToString, and the column's
        /// CellType is ignored; Spread formats the text through the cell type.
        /// </summary>
        public string GetText(int row, int column) { return Convert.ToString(this.GetValue(row, column)); }

        /// <summary>
        /// Only the field name is recorded in this stub, and no bound data is ever read into the
        /// column.
        /// </summary>
        public void BindDataColumn(int column, string dataField) { this.columns[column].DataField = dataField; }

        /// <summary>Inserts rows before the given view row; they take the same place in the model.</summary>
        public void AddRows(int row, int count)
        {
            var rows = Enumerable.Range(0, count).Select(i => new Row()).ToList();
            this.model.InsertRange(row < this.view.Count ? this.model.IndexOf(this.view[row]) : this.model.Count, rows);
            this.view.InsertRange(row, rows);
            this.Changed();
        }

        public void RemoveRows(int row, int count)
        {
            var rows = new HashSet<Row>(this.view.GetRange(row, count));
            this.view.RemoveRange(row, count);
            this.model.RemoveAll(rows.Contains);
            this.Changed();
        }

        /// <summary>Orders the view rows of the range by the keys; the model order stays.</summary>
        public void SortRows(int row, int count, SortInfo[] sortInfos)
        {
            IEnumerable<Row> rows = this.view.GetRange(row, count);
            IOrderedEnumerable<Row> sorted = null;
            var comparer = Comparer<object>.Create(CompareValues);
            foreach (var info in sortInfos)
            {
                Func<Row, object> key = r => r.Cell(info.Index).Value;
                sorted = sorted == null
                    ? (info.Ascending ? rows.OrderBy(key, comparer) : rows.OrderByDescending(key, comparer))
                    : (info.Ascending ? sorted.ThenBy(key, comparer) : sorted.ThenByDescending(key, comparer));
                this.columns[info.Index].SortIndicator = info.Ascending ? SortIndicator.Ascending : SortIndicator.Descending;
            }
            var result = (sorted ?? rows).ToList();
            this.view.RemoveRange(row, count);
            this.view.InsertRange(row, result);
            this.Changed();
        }

        private static int CompareValues(object a, object b)
        {
            if (a == null || b == null)
            {
                return (a == null ? 0 : 1) - (b == null ? 0 : 1);
            }
            return a.GetType() == b.GetType() && a is IComparable
                ? ((IComparable)a).CompareTo(b)
                : string.Compare(Convert.ToString(a), Convert.ToString(b), StringComparison.CurrentCulture);
        }

        public void SetActiveCell(int row, int column)
        {
            this.ActiveRowIndex = row;
            this.ActiveColumnIndex = column;
            this.Changed();
        }

        public void AddSelection(int row, int column, int rowCount, int columnCount)
        {
            this.selections.Add(new CellRange(row, column, rowCount, columnCount));
        }

        public void ClearSelection() { this.selections.Clear(); }

        public CellRange[] GetSelections() { return this.selections.ToArray(); }

        /// <summary>A deep copy of the rows, cells, columns and footer.</summary>
        public SheetView Clone()
        {
            var sheet = (SheetView)this.MemberwiseClone();
            var rows = this.model.ToDictionary(r => r, r => r.CopyRow());
            sheet.model = this.model.Select(r => rows[r]).ToList();
            sheet.view = this.view.Select(r => rows[r]).ToList();
            sheet.columns = this.columns.Select(c => c.CopyTo(sheet)).ToList();
            sheet.selections = new List<CellRange>(this.selections);
            sheet.owner = null;
            sheet.ColumnHeader = new ColumnHeader(sheet) { DefaultStyle = this.ColumnHeader.DefaultStyle.Copy() };
            sheet.ColumnFooter = new ColumnFooter { Visible = this.ColumnFooter.Visible, DefaultStyle = this.ColumnFooter.DefaultStyle.Copy() };
            sheet.ColumnFooter.rows = this.ColumnFooter.rows.Select(r => r.CopyRow()).ToList();
            sheet.DefaultStyle = this.DefaultStyle.Copy();
            sheet.AlternatingRows = this.AlternatingRows.Select(s => s.Copy()).ToArray();
            return sheet;
        }

        /// <summary>The rows and columns of a range, with the visible columns only when as viewed.</summary>
        private List<string[]> GetTexts(int row, int column, int rowCount, int columnCount, bool headers, bool rowHeaders, bool asViewed)
        {
            var cols = Enumerable.Range(column, columnCount).Where(c => !asViewed || this.columns[c].Visible).ToList();
            var lines = new List<string[]>();
            if (headers)
            {
                lines.Add((rowHeaders ? new[] { "" } : new string[0]).Concat(cols.Select(c => this.columns[c].Label ?? "")).ToArray());
            }
            for (int r = row; r < row + rowCount; r++)
            {
                lines.Add((rowHeaders ? new[] { (r + 1).ToString() } : new string[0]).Concat(cols.Select(c => this.GetText(r, c))).ToArray());
            }
            return lines;
        }

        /// <summary>Puts the last selection (whole columns when its row is below 0) on the clipboard as tab-separated text.</summary>
        public void ClipboardCopy(ClipboardCopyOptions options)
        {
            var range = this.selections.Count > 0 ? this.selections[this.selections.Count - 1] : new CellRange(this.ActiveRowIndex, this.ActiveColumnIndex, 1, 1);
            var lines = this.GetTexts(Math.Max(range.Row, 0), range.Column, range.Row < 0 ? this.RowCount : range.RowCount, range.ColumnCount,
                options.HasFlag(ClipboardCopyOptions.ColumnHeaders), options.HasFlag(ClipboardCopyOptions.RowHeaders), false);
            Clipboard.SetText(string.Join("", lines.Select(l => string.Join("\t", l) + "\r\n")));
        }

        /// <summary>Writes the range as delimited text, the header labels first; the cell delimiter is doubled inside a cell.</summary>
        public bool SaveTextFileRange(int row, int column, int rowCount, int columnCount, string path, TextFileFlags flags, IncludeHeaders headers,
            string rowDelimiter, string columnDelimiter, string cellDelimiter, Encoding encoding)
        {
            Func<string, string> quote = t => cellDelimiter + (string.IsNullOrEmpty(cellDelimiter) ? t : t.Replace(cellDelimiter, cellDelimiter + cellDelimiter)) + cellDelimiter;
            var lines = this.GetTexts(row, column, rowCount, columnCount, headers != IncludeHeaders.None, false, flags.HasFlag(TextFileFlags.AsViewed));
            File.WriteAllText(path, string.Join("", lines.Select(l => string.Join(columnDelimiter, l.Select(quote)) + (rowDelimiter ?? "\r\n"))), encoding);
            return true;
        }
    }
}

namespace FarPoint.Win.Spread.Model
{
    public class SheetModels
    {
        private readonly SheetView sheet;
        internal SheetModels(SheetView sheet) { this.sheet = sheet; }
        public DefaultSheetDataModel Data { get { return new DefaultSheetDataModel(this.sheet); } }
        /// <summary>Puts the view rows back in model order.</summary>
        public void ResetViewRowIndexes()
        {
            this.sheet.view = new List<Row>(this.sheet.model);
            this.sheet.Changed();
        }
    }

    /// <summary>The cells in model order.</summary>
    public class DefaultSheetDataModel
    {
        private readonly SheetView sheet;
        internal DefaultSheetDataModel(SheetView sheet) { this.sheet = sheet; }
        public int RowCount { get { return this.sheet.model.Count; } }
        public int ColumnCount { get { return this.sheet.columns.Count; } }
        public object GetValue(int row, int column) { return this.sheet.model[row].Cell(column).Value; }
        /// <summary>The bound data field, or the column number for an unbound column.</summary>
        public string GetDataColumnName(int column) { return this.sheet.columns[column].DataField ?? column.ToString(); }
    }
}
