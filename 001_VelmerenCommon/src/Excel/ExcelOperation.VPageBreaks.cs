using System;
using System.Collections.Generic;

namespace Velmeren.Common.Excel
{
    public partial class ExcelOperation : IDisposable
    {
        /// <summary>
        /// Returns the column of each vertical page break, in break order. Switches to page-break
        /// preview and restores the previous view and active cell afterwards.
        /// </summary>
        public List<int> GetVPageBreaks()
        {
            using (var cs = new ComStack())
            {
                var result = new List<int>();

                var svw = ActiveWindowView;
                var svr = GetActivateCell();
                var lastcell = GetLastCell();

                // Breaks are read in page-break preview with the last used cell active.
                if (svw != XlWindowView.xlPageBreakPreview) ActiveWindowView = XlWindowView.xlPageBreakPreview;
                SetActivateCell(lastcell.Row, lastcell.Column);

                var count = GetVPageBreaksCount();
                for (var i = 1; i <= count; i++)
                {
                    try
                    {
                        // A break whose location cannot be read is skipped, so the list may be
                        // shorter than the count.
                        result.Add(cs.Add(cs.Add(cs.Add(excelSheet.VPageBreaks)[i]).location).Column);
                    }
                    catch
                    {
                        //無視
                    }
                }

                if (svw != XlWindowView.xlPageBreakPreview) ActiveWindowView = svw;
                SetActivateCell(svr.Row, svr.Column);
                return result;
            }
        }
        public void SetVPageBreaks(int column)
        {
            using (var cs = new ComStack())
            {
                // The new break goes before the given column.
                cs.Add(cs.Add(excelSheet.VPageBreaks).Add(cs.Add(cs.Add(excelSheet.Columns)[column])));
            }
        }
        public ExcelPageBreaks GetPageBreaks()
        {
            using (var cs = new ComStack())
            {
                return new ExcelPageBreaks(GetHPageBreaks(), GetVPageBreaks());
            }
        }
    }
}
