/*
 * Reads and adds vertical page breaks on the sheet, and pairs them with the horizontal breaks from
 * GetHPageBreaks in an ExcelPageBreaks. Reading switches to page break preview and activates the
 * cell from GetLastCell, then restores the earlier view and active cell.
 */
using System;
using System.Collections.Generic;

namespace Velmeren.Common.Excel
{
    public partial class ExcelOperation : IDisposable
    {
        public List<int> GetVPageBreaks()
        {
            using (var cs = new ComStack())
            {
                var result = new List<int>();

                var windowView = ActiveWindowView;
                var activeCell = GetActivateCell();
                var lastCell = GetLastCell();

                if (windowView != XlWindowView.xlPageBreakPreview) ActiveWindowView = XlWindowView.xlPageBreakPreview;
                SetActivateCell(lastCell.Row, lastCell.Column);

                // Breaks are indexed 1 through count, as in the Excel collection.
                var count = GetVPageBreaksCount();
                for (var i = 1; i <= count; i++)
                {
                    try
                    {
                        // A break whose Location cannot be read is skipped, so the list may hold
                        // fewer than count columns.
                        result.Add(cs.Add(cs.Add(cs.Add(excelSheet.VPageBreaks)[i]).Location).Column);
                    }
                    catch
                    {
                        //無視
                    }
                }

                if (windowView != XlWindowView.xlPageBreakPreview) ActiveWindowView = windowView;
                SetActivateCell(activeCell.Row, activeCell.Column);
                return result;
            }
        }
        public void SetVPageBreaks(int column)
        {
            using (var cs = new ComStack())
            {
                // Excel places the new break to the left of the column at this index.
                cs.Add(cs.Add(excelSheet.VPageBreaks).Add(cs.Add(cs.Add(excelSheet.Columns)[column])));
            }
        }
        public ExcelPageBreaks GetPageBreaks()
        {
            return new ExcelPageBreaks(GetHPageBreaks(), GetVPageBreaks());
        }
    }
}
