// A plain stand-in for FarPoint Spread for Windows Forms, not the product: a control that paints the
// active sheet's header labels and cell texts plainly, raises CellClick on a header or cell click
// and saves its sheets as an .xlsx workbook through EPPlus.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FarPoint.Excel;
using OfficeOpenXml;

namespace FarPoint.Win.Spread
{
    public class SpreadView { }

    public class TitleInfo
    {
        public string Text { get; set; } = "";
    }

    public class EditorNotifyEventArgs : EventArgs
    {
        /// <summary>
        /// The arguments are dropped in this stub, unlike Spread, whose event arguments expose the
        /// view, the editing control, the row and the column.
        /// </summary>
        public EditorNotifyEventArgs(SpreadView view, Control editingControl, int row, int column) { }
    }

    public class CellClickEventArgs : EventArgs
    {
        public CellClickEventArgs(int row, int column, int x, int y, MouseButtons button, bool rowHeader, bool columnHeader)
        {
            this.Row = row; this.Column = column; this.X = x; this.Y = y;
            this.Button = button; this.RowHeader = rowHeader; this.ColumnHeader = columnHeader;
        }
        public int Row { get; }
        public int Column { get; }
        public int X { get; }
        public int Y { get; }
        public MouseButtons Button { get; }
        public bool RowHeader { get; }
        public bool ColumnHeader { get; }
    }

    public class SheetViewCollection : IEnumerable<SheetView>
    {
        private readonly List<SheetView> sheets = new List<SheetView>();
        private readonly FpSpread owner;
        internal SheetViewCollection(FpSpread owner) { this.owner = owner; }

        /// <summary>Raised with Action Add and the sheet as Element when a sheet is added.</summary>
        public event CollectionChangeEventHandler Changed;

        public int Count { get { return this.sheets.Count; } }
        public SheetView this[int index] { get { return this.sheets[index]; } }
        public SheetView this[string sheetName] { get { return this.sheets.FirstOrDefault(s => s.SheetName == sheetName); } }

        public void Add(SheetView sheet)
        {
            sheet.owner = this.owner;
            this.sheets.Add(sheet);
            this.owner.Invalidate();
            this.Changed?.Invoke(this, new CollectionChangeEventArgs(CollectionChangeAction.Add, sheet));
        }

        public IEnumerator<SheetView> GetEnumerator() { return this.sheets.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return this.GetEnumerator(); }
    }

    public class FpSpread : Control
    {
        private const int HeaderWidth = 40, ColumnWidth = 90, RowHeight = 20;
        private int topRow;

        public FpSpread()
        {
            this.Sheets = new SheetViewCollection(this);
            this.DoubleBuffered = true;
            this.ResizeRedraw = true;
        }

        public event EventHandler<CellClickEventArgs> CellClick;

        public SheetViewCollection Sheets { get; }
        /// <summary>
        /// This stub has no setter, so the first sheet is always the active one; in Spread,
        /// ActiveSheetIndex can also be set to switch sheets.
        /// </summary>
        public int ActiveSheetIndex { get; }
        public SheetView ActiveSheet { get { return this.Sheets.Count == 0 ? null : this.Sheets[this.ActiveSheetIndex]; } }
        public bool EditModeReplace { get; set; }
        /// <summary>
        /// The scroll bar policies are only kept, and this stub shows no scroll bars, unlike the
        /// Spread control.
        /// </summary>
        public ScrollBarPolicy HorizontalScrollBarPolicy { get; set; }
        public ScrollBarPolicy VerticalScrollBarPolicy { get; set; }
        public SpreadSkin Skin { get; set; }
        public TitleInfo TitleInfo { get; } = new TitleInfo();

        /// <summary>
        /// Both positions are ignored in this stub: it scrolls so that the active row is the top
        /// row. Spread instead places the active cell at the requested vertical and horizontal
        /// position.
        /// </summary>
        public void ShowActiveCell(VerticalPosition vertical, HorizontalPosition horizontal)
        {
            this.topRow = Math.Max(0, Math.Min(this.ActiveSheet.ActiveRowIndex, this.ActiveSheet.RowCount - 1));
            this.Invalidate();
        }

        /// <summary>Writes every sheet, header labels in row 1, as an .xlsx workbook; this stand-in writes no other format.</summary>
        public bool SaveExcel(string fileName, ExcelSaveFlags flags)
        {
            // Where Spread would write the older binary .xls format for a call without
            // UseOOXMLFormat, this stub writes nothing and reports false.
            if (!flags.HasFlag(ExcelSaveFlags.UseOOXMLFormat))
            {
                return false;
            }
            using (var package = new ExcelPackage())
            {
                foreach (var sheet in this.Sheets)
                {
                    var worksheet = package.Workbook.Worksheets.Add(string.IsNullOrEmpty(sheet.SheetName) ? "Sheet" + (package.Workbook.Worksheets.Count + 1) : sheet.SheetName);
                    var columns = Enumerable.Range(0, sheet.ColumnCount).Where(c => !flags.HasFlag(ExcelSaveFlags.SaveAsViewed) || sheet.Columns[c].Visible).ToList();
                    for (int c = 0; c < columns.Count; c++)
                    {
                        worksheet.Cells[1, c + 1].Value = sheet.Columns[columns[c]].Label;
                        for (int r = 0; r < sheet.RowCount; r++)
                        {
                            worksheet.Cells[r + 1 + sheet.ColumnHeaderRowCount, c + 1].Value = sheet.GetValue(r, columns[c]);
                        }
                    }
                }
                package.SaveAs(new FileInfo(fileName));
            }
            return true;
        }

        protected virtual void OnCellClick(CellClickEventArgs e)
        {
            this.CellClick?.Invoke(this, e);
        }

        /// <summary>
        /// The body is empty in this stub, unlike Spread, which raises its EditModeOn event here.
        /// </summary>
        protected virtual void OnEditModeOn(EventArgs e)
        {
        }

        private List<int> VisibleColumns(SheetView sheet)
        {
            return Enumerable.Range(0, sheet.ColumnCount).Where(c => sheet.Columns[c].Visible).ToList();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var sheet = this.ActiveSheet;
            if (sheet == null)
            {
                return;
            }
            var columns = this.VisibleColumns(sheet);
            for (int k = -1, y = 0; this.topRow + k < sheet.RowCount && y < this.Height; k++, y += RowHeight)
            {
                var r = k < 0 ? -1 : this.topRow + k;
                for (int i = -1, x = 0; i < columns.Count && x < this.Width; x += i < 0 ? HeaderWidth : ColumnWidth, i++)
                {
                    var rect = new Rectangle(x, y, i < 0 ? HeaderWidth : ColumnWidth, RowHeight);
                    var header = r < 0 || i < 0;
                    var text = r < 0 ? (i < 0 ? "" : sheet.Columns[columns[i]].Label) : i < 0 ? (r + 1).ToString() : sheet.GetText(r, columns[i]);
                    e.Graphics.FillRectangle(header ? SystemBrushes.Control : SystemBrushes.Window, rect);
                    e.Graphics.DrawRectangle(!header && r == sheet.ActiveRowIndex && columns[i] == sheet.ActiveColumnIndex ? Pens.DeepSkyBlue : SystemPens.ControlDark, rect);
                    TextRenderer.DrawText(e.Graphics, text, this.Font, rect, SystemColors.ControlText, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                }
            }
        }

        /// <summary>Finds the header or cell under the mouse, makes a clicked cell active and raises CellClick.</summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            var sheet = this.ActiveSheet;
            if (sheet == null)
            {
                return;
            }
            var columns = this.VisibleColumns(sheet);
            var row = e.Y < RowHeight ? -1 : e.Y / RowHeight - 1 + this.topRow;
            var index = e.X < HeaderWidth ? -1 : (e.X - HeaderWidth) / ColumnWidth;
            if (row >= sheet.RowCount || index >= columns.Count)
            {
                return;
            }
            var column = index < 0 ? -1 : columns[index];
            if (row >= 0 && column >= 0)
            {
                sheet.ClearSelection();
                sheet.SetActiveCell(row, column);
            }
            this.OnCellClick(new CellClickEventArgs(row, column, e.X, e.Y, e.Button, row >= 0 && column < 0, row < 0));
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (this.ActiveSheet != null)
            {
                this.topRow = Math.Max(0, Math.Min(this.ActiveSheet.RowCount - 1, this.topRow - e.Delta / 40));
                this.Invalidate();
            }
        }
    }
}
