/*
 * Pins down the behaviour the job tests rely on. It covers argument checks made before anything
 * opens and the types values come back as after a save. It also checks which workbook and sheet
 * end up active, how inserts and deletes shift cells, the order finds and page-break lists use,
 * and where pictures and row data land. Most tests open their own template copy through ExcelFiles
 * and check results through ExcelOperation's getters; the password test also reads a file with
 * EPPlus. No state is shared between tests.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using Velmeren.Common.Core;
using Velmeren.Common.Excel;
using Velmeren.Common.Exception;
using Xunit;

namespace Velmeren.Tests.Excel
{
    /// <summary>The rules ExcelOperation's jobs rest on, through the Excel stand-in.</summary>
    public class ExcelRuleTests
    {
        [Fact]
        public void OpeningWithoutOutputPathOrFileNameFailsBeforeExcelStarts()
        {
            using (var excel = new ExcelOperation())
            {
                // With no output path, Open throws VelmerenCommonException carrying the resource
                // message OutputPathNotSpecified.
                Assert.Equal(MessageResourceManager.GetMessage("OutputPathNotSpecified"), Assert.Throws<VelmerenCommonException>(() => excel.Open()).Message);
                // Null, empty and whitespace names are rejected by all three Open overloads with
                // the same message.
                foreach (string name in new[] { null, "", " " })
                {
                    string message = MessageResourceManager.GetMessage("OpenExcelFileNotSpecified");
                    Assert.Equal(message, Assert.Throws<VelmerenCommonException>(() => excel.Open(name)).Message);
                    Assert.Equal(message, Assert.Throws<VelmerenCommonException>(() => excel.Open(name, "pw")).Message);
                    Assert.Equal(message, Assert.Throws<VelmerenCommonException>(() => excel.Open(name, "pw", "w")).Message);
                }
                // None of the failed calls opened anything, so the operation is still closed.
                Assert.True(excel.IsClosed);
            }
        }

        [Fact]
        public void ValuesSurviveSaveAndOpenAlsoWithAPassword()
        {
            var date = new DateTime(2024, 1, 31);
            string path;
            using (var excel = ExcelFiles.Open())
            {
                // One row of mixed types. The string starting with "=" is taken as a formula,
                // giving 12 + 1.5 = 13.5.
                excel.SetValues(2, 1, new object[,] { { "text", 12, 1.5, true, date, "=B2+C2" } });
                path = Path.Combine(Path.GetDirectoryName(excel.OutputPath), "locked.xlsx");
                excel.SaveAs(path, XlFileFormat.xlOpenXMLWorkbook, "pw");
                Assert.Equal(13.5, excel.GetValue("F2"));
            }
            using (var excel = new ExcelOperation())
            {
                excel.Open(path, "pw");
                // After reopening with the password, numbers come back as doubles, the boolean as
                // bool and the date as DateTime, and the formula gives its value.
                Assert.Equal(new object[,] { { "text", 12.0, 1.5, true, date, 13.5 } }, excel.GetValues(2, 1, 2, 6));
                // GetValue2 returns the date as its OLE Automation serial number instead.
                Assert.Equal(date.ToOADate(), excel.GetValue2("E2"));
                Assert.Equal("2024/1/31", excel.GetText(2, 5));
                Assert.Equal("=B2+C2", excel.GetLastCell().Formula);
                // An empty password saves, and opens, a file with no open password.
                excel.SaveAs(path, XlFileFormat.xlOpenXMLWorkbook, "");
            }
            using (var package = ExcelFiles.Read(path)) Assert.Equal("text", package.Workbook.Worksheets["Data"].Cells["A2"].Value);
            using (var excel = new ExcelOperation())
            {
                // The long overload passes every open option explicitly and still opens the same
                // file.
                excel.Open(path, XlUpdateLinks.xlNotUpdate, "false", XlFormat.xlComma, "", "", false, XlPlatform.xlWindows, ",", false, false, null, false, XlCorruptLoad.xlNormalLoad);
                Assert.Equal("text", excel.GetValue("A2"));
            }
        }

        [Fact]
        public void ClosingTheActiveFirstWorkbookLeavesTheOtherOneActive()
        {
            using (var excel = ExcelFiles.Open())
            {
                string added = excel.AddWorkbook();
                excel.SelectWorkbook(1);
                // Closing out.xlsx moves the added workbook down to index 1 and makes it active.
                excel.WorkBookClose("out.xlsx");
                Assert.Equal(new object[] { 1, added, 1 }, new object[] { excel.GetWorkbookCount(), excel.ActiveWorkbookName, excel.ActiveWorkbookIndex });
            }
        }

        [Fact]
        public void InsertingAndDeletingShiftTheCellsBeyond()
        {
            var grid = new object[,] { { 11, 12, 13 }, { 21, 22, 23 }, { 31, 32, 33 } };
            using (var excel = ExcelFiles.Open())
            {
                excel.SetValues(1, 1, grid);
                // (2,2,2,2) is the single cell B2. With no direction given, the column below
                // shifts down: 22 and 32 move to rows 3 and 4, and the grid grows to 4 rows.
                excel.InsertRange(2, 2, 2, 2);
                Assert.Equal(new object[,] { { 11.0, 12.0, 13.0 }, { 21.0, null, 23.0 }, { 31.0, 22.0, 33.0 }, { null, 32.0, null } }, excel.GetValues(1, 1));
                // Deleting B2 shifts those cells back up, restoring the grid.
                excel.DeleteRange(2, 2, 2, 2);
                Assert.Equal(grid.Cast<int>().Select(v => (object)(double)v), excel.GetValues(1, 1, 3, 3).Cast<object>());
                // Shifting A1:A3 right moves 11, 12 and 13 into columns B to D.
                excel.InsertRange(1, 1, 3, 1, XlDirection.ToRight);
                Assert.Equal(new object[] { null, 11.0, 12.0, 13.0 }, excel.GetValues(1, 1, 1, 4).Cast<object>());
                excel.DeleteColumns(1);
                // Adds one empty row. GetValue reports the empty A2 as "", where GetValues reports
                // empty cells as null.
                excel.InsertRows(2);
                Assert.Equal(new object[] { 11.0, "", 21.0, 31.0 }, Enumerable.Range(1, 4).Select(r => excel.GetValue(r, 1)));
                excel.DeleteRows(2);
                // Two columns are inserted at A, which moves 11 to C1.
                excel.InsertColumns(1, 2);
                Assert.Equal(11.0, excel.GetValue("C1"));
                // Deleting A1:B3 here shifts the cells left, restoring the grid.
                excel.DeleteRange(1, 1, 3, 2);
                Assert.Equal(grid.Cast<int>().Select(v => (object)(double)v), excel.GetValues(1, 1, 3, 3).Cast<object>());
            }
        }

        [Theory]
        [InlineData(false, new[] { "One", "Two", "Copy", "Three" }, 3)]
        [InlineData(true, new[] { "One", "Two", "Three", "Copy" }, 4)]
        public void CopiedSheetLandsBeforeOrAfterItsAnchorAndIsSelected(bool after, string[] order, int index)
        {
            using (var excel = ExcelFiles.Open("One", "Two", "Three"))
            {
                // Copies One next to Three: false puts it before Three at index 3, true after it
                // at index 4. The copy is selected and keeps One's A1.
                excel.CopySheet("One", "Three", "Copy", after);
                Assert.Equal(order, Enumerable.Range(1, excel.GetSheetsCount()).Select(excel.GetSheetName));
                Assert.Equal(new object[] { index, "Copy", "One" }, new object[] { excel.ActiveSheetIndex, excel.ActiveSheetName, excel.GetValue("A1") });
                // Copies the sheet at index 2, Two, to the front under the name First and selects
                // it.
                excel.CopySheetFirst(2, "First");
                Assert.Equal(new object[] { 1, "First", "Two" }, new object[] { excel.ActiveSheetIndex, excel.GetFirstSheetName(), excel.GetValue("A1") });
            }
        }

        [Fact]
        public void FindAllListsEachMatchOnceInRowOrder()
        {
            using (var excel = ExcelFiles.Open())
            {
                // Row 2 gets x, y, x and row 3 gets X, "x y", z.
                excel.SetValues(2, 1, new object[,] { { "x", "y", "x" }, { "X", "x y", "z" } });
                // A whole match that ignores case returns A2, C2 and A3 in row order, each once.
                // Setting the next flag to true makes the search case-sensitive, which drops A3.
                var all = excel.FindAll("x", XlFindLookIn.xlValues, XlLookAt.xlWhole, false, false, false);
                Assert.Equal(new[] { "2,1", "2,3", "3,1" }, all.Select(c => c.Row + "," + c.Column));
                Assert.Equal(2, excel.FindAll("x", XlFindLookIn.xlValues, XlLookAt.xlWhole, true, false, false).Count);
                // A partial match also takes "x y" in B3, making 4.
                Assert.Equal(4, excel.FindAllValue("x", XlLookAt.xlPart).Count);
                Assert.Empty(excel.FindAllValue("none"));
            }
        }

        [Fact]
        public void FindAllValueLooksWhereItIsTold()
        {
            using (var excel = ExcelFiles.Open())
            {
                excel.SetFormula("B2", "=1+1");
                // Looking in values finds B2 by its result 2, not by its formula text.
                Assert.Equal(new[] { "2,2" }, excel.FindAllValue("2", XlFindLookIn.xlValues, XlLookAt.xlWhole, false, false, false).Select(c => c.Row + "," + c.Column));
            }
        }

        [Fact]
        public void PageBreakListsEndAtTheLastUsedCellAndMoveWithInsertedRows()
        {
            using (var excel = ExcelFiles.Open())
            {
                excel.SetValue(8, 4, "end");
                excel.ActiveWindowView = XlWindowView.xlPageBreakPreview;
                // With no breaks there is one page, ending at row 8 and column 4. The page break
                // preview chosen above stays in place.
                Assert.Empty(excel.GetHPageBreaks());
                Assert.Equal(new[] { 8 }, excel.GetHPageLastRows());
                Assert.Equal(new[] { 4 }, excel.GetVPageLastColumns());
                Assert.Equal(XlWindowView.xlPageBreakPreview, excel.ActiveWindowView);
                excel.SetHPageBreaks(3);
                // Inserting a row at the top moves the break from 3 to 4. The first page now ends
                // at 3 and the last at the shifted used row 9.
                excel.InsertRows(1);
                Assert.Equal(new[] { 4 }, excel.GetHPageBreaks());
                Assert.Equal(new[] { 3, 9 }, excel.GetHPageLastRows());
            }
        }

        /// <summary>
        /// B2 starts 48 points in and 15 down and is 105 by 60 points; the 80 × 40 bitmap is 60 ×
        /// 30 points. For example, BottomRight gives 48 + 105 − 60 = 93 and 15 + 60 − 30 = 45.
        /// CellFitKeepAspectRatio keeps 2:1, so width 105 gives height 52.5, bottom-aligned at 75 −
        /// 52.5 = 22.5. The Inside sizes are 2 points smaller, 103 × 58, so centring puts them at
        /// 49 and 16.
        /// </summary>
        [Theory]
        [InlineData(PictureSize.Original, PictureAlignment.TopLeft, 48, 15, 60, 30)]
        [InlineData(PictureSize.Original, PictureAlignment.MiddleLeft, 48, 30, 60, 30)]
        [InlineData(PictureSize.Original, PictureAlignment.BottomRight, 93, 45, 60, 30)]
        [InlineData(PictureSize.CellFit, PictureAlignment.TopLeft, 48, 15, 105, 60)]
        [InlineData(PictureSize.CellFitInside, PictureAlignment.MiddleCenter, 49, 16, 103, 58)]
        [InlineData(PictureSize.CellFitKeepAspectRatio, PictureAlignment.BottomCenter, 48, 22.5, 105, 52.5)]
        [InlineData(PictureSize.CellFitInsideKeepAspectRatio, PictureAlignment.TopCenter, 49, 15, 103, 51.5)]
        public void PictureIsSizedAndAlignedInItsCell(PictureSize size, PictureAlignment alignment, double left, double top, double width, double height)
        {
            using (var excel = ExcelFiles.Open())
            {
                excel.SetColumnWidth(2, 20.0);
                excel.SetRowHeight(2, 60.0);
                excel.SetValue(2, 2, "photo");
                excel.AddPicture(new Bitmap(80, 40), 2, 2, size, alignment);
                var picture = excel.ActiveSheet.Shapes["Picture 1"];
                Assert.Equal(new[] { left, top, width, height }, new double[] { picture.Left, picture.Top, picture.Width, picture.Height }.Select(v => Math.Round(v, 6)));
                // LockAspectRatio reads −1, the Office true value, and the cell's "photo" text is
                // cleared when the picture is placed.
                Assert.Equal(-1, picture.LockAspectRatio);
                Assert.Equal("", excel.GetValue(2, 2));
            }
        }

        [Fact]
        public void DataTableRowsAreWrittenInColumnOrderWithNullsLeftBlank()
        {
            var table = new DataTable();
            table.Columns.Add("Name");
            table.Columns.Add("Qty", typeof(int));
            table.Rows.Add("pen", 3);
            table.Rows.Add("ink", DBNull.Value);
            using (var excel = ExcelFiles.Open())
            {
                // Rows are written from B2 in column order, and DBNull leaves C3 blank.
                excel.SetValues(2, 2, table);
                Assert.Equal(new object[,] { { "pen", 3.0 }, { "ink", null } }, excel.GetValues(2, 2, 3, 3));
                // An empty table writes nothing, also at row 1.
                excel.SetValues(1, 2, table.Clone());
                Assert.Equal(new object[,] { { null, null }, { "pen", 3.0 } }, excel.GetValues(1, 2, 2, 3));
            }
        }

        [Fact]
        public void KeyValueRowsWriteTheirValuesAndMultiRowsDataPadsAndPlacesPictures()
        {
            var rows = new List<Dictionary<string, object>> { new Dictionary<string, object> { ["b"] = 1, ["a"] = "x" }, new Dictionary<string, object> { ["b"] = 2, ["a"] = "y" } };
            var multi = new ExcelMultiRowsData { new object[] { "a", "b", "c" }, new object[] { "d", new ExcelImageInfo { Image = new Bitmap(8, 8), PictureSize = PictureSize.CellFit } } };
            using (var excel = ExcelFiles.Open())
            {
                // Each dictionary's values are written in insertion order, b then a, so column A
                // gets 1 and 2.
                excel.SetValues(1, 1, rows);
                Assert.Equal(new object[,] { { 1.0, "x" }, { 2.0, "y" } }, excel.GetValues(1, 1, 2, 2));
                // The shorter second row is padded with blanks. Its image entry is placed as a
                // picture fitted to B5, and the cell itself reads as null.
                excel.SetValues(4, 1, multi);
                Assert.Equal(new object[,] { { "a", "b", "c" }, { "d", null, null } }, excel.GetValues(4, 1, 5, 3));
                var picture = excel.ActiveSheet.Shapes["Picture 1"];
                var cell = excel.ActiveSheet.Cells[5, 2];
                Assert.Equal(new double[] { cell.Left, cell.Top, cell.Width, cell.Height }, new double[] { picture.Left, picture.Top, picture.Width, picture.Height });
            }
        }
    }
}
