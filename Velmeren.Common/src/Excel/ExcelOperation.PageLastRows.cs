/*
 * Finds the last row and the last column of each printed page of the worksheet. Each method saves
 * the current view and active cell, switches to page break preview if needed, and selects the last
 * used cell. It then reads the page break locations through a ComStack, appends the last used row
 * or column, and restores the view and the active cell.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;
using System.Windows.Forms;
using log4net;

namespace Velmeren.Common.Excel
{
    /// <summary>
    /// EXCEL 排版操作封装
    /// </summary>
    public partial class ExcelOperation : IDisposable
    {
        /// <summary>  
        /// 获取活动工作表的所有水平分页位置的副本
        /// </summary>  
        /// <returns></returns>  
        public List<int> GetHPageLastRows()
        {
            using (ComStack comStack = new ComStack())
            {
                List<int> rowsIndex = new List<int>();
                XlWindowView tempWindowView = ActiveWindowView;
                ExcelCell activeCell = GetActivateCell();
                ExcelCell lastCell = GetLastCell();
                if (tempWindowView != XlWindowView.xlPageBreakPreview)
                    ActiveWindowView = XlWindowView.xlPageBreakPreview;
                SetActivateCell(lastCell.Row, lastCell.Column);
                int count = GetHPageBreaksCount();
                // Page breaks are indexed from 1. A break that throws is silently skipped, so the
                // list can have fewer entries than count.
                for(int i = 1; i <= count; i++)
                {
                    try
                    {
                        // A break's Location is the first row of the next page, so subtracting 1
                        // gives the last row of the page above it; a break at row 51 yields 50.
                        rowsIndex.Add(comStack.Add(comStack.Add(comStack.Add(excelSheet.HPageBreaks)[i]).Location).Row - 1);
                    }
                    catch
                    { }
                }
                // The last used row closes the final page, so the list is never empty and always
                // ends with it.
                rowsIndex.Add(lastCell.Row);
                // The view is restored only when it was changed above, so a sheet already in page
                // break preview stays there.
                if (tempWindowView != XlWindowView.xlPageBreakPreview)
                    ActiveWindowView = tempWindowView;
                SetActivateCell(activeCell.Row, activeCell.Column);//重新定位原先的Range
                return rowsIndex;
            }
        }
        /// <summary>  
        /// 获取活动工作表的所有垂直分页位置的副本
        /// </summary>  
        /// <returns></returns>  
        public List<int> GetVPageLastColumns()
        {
            using (ComStack comStack = new ComStack())
            {
                List<int> columnsIndex = new List<int>();
                XlWindowView tempWindowView = ActiveWindowView;
                ExcelCell activeCell = GetActivateCell();
                ExcelCell lastCell = GetLastCell();
                if (tempWindowView != XlWindowView.xlPageBreakPreview)
                    ActiveWindowView = XlWindowView.xlPageBreakPreview;
                SetActivateCell(lastCell.Row, lastCell.Column);
                int count = GetVPageBreaksCount();
                for (int i = 1; i <= count; i++)
                {
                    try
                    {
                        // As with rows, Location is the first column of the next page; a break at
                        // column 8 yields 7.
                        columnsIndex.Add(comStack.Add(comStack.Add(comStack.Add(excelSheet.VPageBreaks)[i]).Location).Column - 1);
                    }
                    catch
                    { }
                }
                // The last used column closes the final page, so the list is never empty.
                columnsIndex.Add(lastCell.Column);
                if (tempWindowView != XlWindowView.xlPageBreakPreview)
                    ActiveWindowView = tempWindowView;
                SetActivateCell(activeCell.Row, activeCell.Column);//重新定位原先的Range
                return columnsIndex;
            }
        }
    }
}
