/*
 * Drives ExcelOperation through each job from start to finish. Most tests open a copy of a
 * template built by ExcelFiles, call the operation's methods, and check the result in one of two
 * ways: through the operation's own getters, or by saving and reading the output file with EPPlus.
 * Those file checks keep the output path in a local so the read can run after the using block has
 * disposed the operation. Some calls leave nothing in a file, such as macros, previews, dialogs
 * and PrintOut. For those, the tests read the call strings collected in App.Calls, which keeps
 * them in the order they were made.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using OfficeOpenXml;
using OfficeOpenXml.Drawing;
using OfficeOpenXml.Style;
using Velmeren.Common.Excel;
using Xunit;

namespace Velmeren.Tests.Excel
{
    /// <summary>One test a job (E1-E12), through ExcelOperation and the Excel stand-in beside the tests.</summary>
    public class ExcelJobTests
    {
        [Fact]
        public void E1_TemplateCopyIsFilledSavedSavedAsAndReopened()
        {
            // The template has one sheet "Data" holding "Data" in A1. The output sits in an "out"
            // subfolder the test never creates, so the later read of the output shows that Open or
            // Save made that folder.
            string folder = ExcelFiles.Folder(), template = ExcelFiles.Book(folder, "template.xlsx", "Data");
            string output = Path.Combine(folder, "out", "report.xlsx"), copy = Path.Combine(folder, "copy.xlsx");
            using (var excel = new ExcelOperation(template, output))
            {
                excel.Open();
                // The active workbook carries the output's file name, not the template's.
                Assert.Equal("report.xlsx", excel.ActiveWorkbookName);
                excel.SetValue("B2", "hello");
                // Save writes to the output path. SaveAs then renames the active workbook to
                // copy.xlsx, so anything saved after it goes there.
                excel.Save();
                excel.SaveAs(copy, XlFileFormat.xlOpenXMLWorkbook);
                Assert.Equal("copy.xlsx", excel.ActiveWorkbookName);
                excel.Close();
                // The using block still disposes the operation after this, so closing first must
                // not make disposal fail.
                Assert.True(excel.IsClosed);
            }
            using (var package = ExcelFiles.Read(output)) Assert.Equal("hello", package.Workbook.Worksheets["Data"].Cells["B2"].Value);
            // The template's B2 stays empty, so the edit reached only the output copy.
            using (var package = ExcelFiles.Read(template)) Assert.Null(package.Workbook.Worksheets["Data"].Cells["B2"].Value);
            // With only one path given, Open() opens copy.xlsx itself, and the value written
            // before SaveAs is there.
            using (var excel = new ExcelOperation(copy))
            {
                excel.Open();
                Assert.Equal("hello", excel.GetValue("B2"));
            }
        }

        [Fact]
        public void E2_ApplicationSettingsAndMacrosReachTheApplication()
        {
            using (var excel = ExcelFiles.Open())
            {
                // A freshly opened operation keeps Excel hidden with alerts off, and each setter
                // below is read back through the same property.
                Assert.False(excel.Visible);
                Assert.False(excel.DisplayAlerts);
                excel.Visible = true;
                excel.ScreenUpdating = false;
                excel.WindowState = XlWindowState.xlMaximized;
                excel.ActiveWindowView = XlWindowView.xlPageBreakPreview;
                // This affects only workbooks added afterwards. The workbook added next becomes
                // active, so GetSheetsCount reports its 3 sheets.
                excel.SheetsInNewWorkbook = 3;
                Assert.True(excel.Visible);
                Assert.False(excel.ScreenUpdating);
                Assert.Equal(XlWindowState.xlMaximized, excel.WindowState);
                Assert.Equal(XlWindowView.xlPageBreakPreview, excel.ActiveWindowView);
                excel.AddWorkbook();
                Assert.Equal(3, excel.GetSheetsCount());
                // Macro arguments follow the name, comma-separated and unquoted, giving
                // "Run(out.xlsx!Fill,2,B)". A call with no arguments records only the name.
                excel.ExecuteMacro("out.xlsx!Fill", new object[] { 2, "B" });
                excel.ExecuteMacro("Clear");
                Assert.Equal(new[] { "Run(out.xlsx!Fill,2,B)", "Run(Clear)" }, excel.App.Calls);
            }
        }

        [Fact]
        public void E3_WorkbooksAreAddedSelectedCopiedBetweenProtectedAndClosed()
        {
            string saved;
            using (var excel = new ExcelOperation())
            {
                // An operation with no paths can add a workbook without calling Open.
                excel.AddWorkbook();
                Assert.Equal(1, excel.GetWorkbookCount());
            }
            using (var excel = ExcelFiles.Open())
            {
                // AddWorkbook returns the new workbook's name and makes it active at index 2,
                // after the opened one.
                string added = excel.AddWorkbook();
                Assert.Equal(2, excel.GetWorkbookCount());
                Assert.Equal(2, excel.ActiveWorkbookIndex);
                excel.SelectWorkbook("out.xlsx");
                Assert.Equal(1, excel.ActiveWorkbookIndex);
                // Copies sheet Data of the active workbook into the added one, after its Sheet1,
                // and renames it Copied. The target workbook and the copy are left selected, so
                // the copy is at index 2 and its A1 reads the template's "Data".
                excel.CopyWorkbook(added, "Data", "Sheet1", "Copied", true);
                Assert.Equal(added, excel.ActiveWorkbookName);
                Assert.Equal(2, excel.ActiveSheetIndex);
                Assert.Equal("Copied", excel.ActiveSheetName);
                Assert.Equal("Data", excel.GetValue("A1"));
                excel.SelectWorkbook(1);
                // The array overload copies without renaming, and false puts the copy before
                // Sheet1. It lands at index 1, giving the saved order Data, Sheet1, Copied.
                excel.CopyWorkbook(added, new[] { "Data" }, "Sheet1", false);
                Assert.Equal(new object[] { added, 1, "Data" }, new object[] { excel.ActiveWorkbookName, excel.ActiveSheetIndex, excel.ActiveSheetName });
                // The added workbook is still active, so it is the one whose saved structure comes
                // back locked.
                excel.ProtectWorkbook("pw");
                saved = Path.Combine(Path.GetDirectoryName(excel.OutputPath), "added.xlsx");
                excel.SaveAs(saved, XlFileFormat.xlOpenXMLWorkbook);
                // After SaveAs the added workbook is named added.xlsx, so it is closed by that
                // name and out.xlsx becomes active again.
                excel.WorkBookClose("added.xlsx");
                Assert.Equal(1, excel.GetWorkbookCount());
                Assert.Equal("out.xlsx", excel.ActiveWorkbookName);
            }
            using (var package = ExcelFiles.Read(saved))
            {
                Assert.Equal(new[] { "Data", "Sheet1", "Copied" }, package.Workbook.Worksheets.Select(s => s.Name));
                Assert.True(package.Workbook.Protection.LockStructure);
            }
        }

        [Fact]
        public void E4_SheetsAreSelectedRenamedCopiedDeletedProtectedAndHidden()
        {
            string path;
            // Each sheet holds its own name in A1, which lets every copy below be traced to its
            // source.
            using (var excel = ExcelFiles.Open("One", "Two", "Three"))
            {
                excel.SelectLastSheet();
                Assert.Equal("Three", excel.ActiveSheetName);
                excel.SelectSheet("One");
                // Only the active sheet is renamed; its A1 keeps the old text "One".
                excel.SetSheetName("First");
                // The active sheet is copied to the end and the copy is selected, giving index 4
                // with A1 still "One".
                excel.CopySheetLast("Copy");
                Assert.Equal(new[] { "First", "Two", "Three", "Copy" }, Enumerable.Range(1, excel.GetSheetsCount()).Select(excel.GetSheetName));
                Assert.Equal(4, excel.ActiveSheetIndex);
                Assert.Equal("One", excel.GetValue("A1"));
                excel.DeleteSheet("Two");
                // Copy is still selected here, so Copy gets protected. First is then protected and
                // unprotected with the same password, so the file shows it unprotected.
                excel.ProtectSheet("pw");
                excel.SelectSheet("First");
                excel.ProtectSheet("pw");
                excel.UnProtectSheet("pw");
                // Hiding Three does not remove it, so the count stays at 3 after Two's deletion.
                excel.SetSheetVisible("Three", false);
                Assert.Equal(3, excel.GetSheetsCount());
                excel.Save();
                path = excel.OutputPath;
            }
            using (var package = ExcelFiles.Read(path))
            {
                var sheets = package.Workbook.Worksheets;
                Assert.Equal(new[] { "First", "Three", "Copy" }, sheets.Select(s => s.Name));
                Assert.True(sheets["Copy"].Protection.IsProtected);
                Assert.False(sheets["First"].Protection.IsProtected);
                Assert.Equal(eWorkSheetHidden.Hidden, sheets["Three"].Hidden);
            }
        }

        [Fact]
        public void E5_ValuesArraysTextFormulasClearAndLastCell()
        {
            using (var excel = ExcelFiles.Open())
            {
                // Writes the 2 by 2 array from row 2, column 1, filling A2:B3. Integers come back
                // as doubles.
                excel.SetValues(2, 1, new object[,] { { "a", 1 }, { "b", 2.5 } });
                excel.SetFormula("C2", "=B2*2");
                // The R1C1 formula in C3 points one column left, so it equals "=B3*2", as
                // GetLastCell shows later.
                excel.SetFormulaR1C1(3, 3, "=RC[-1]*2");
                // The format changes only the displayed text: B2 holds 1 but reads "1.00".
                excel.SetNumberFormatLocal(2, 2, "0.00");
                Assert.Equal("1.00", excel.GetText("B2"));
                Assert.Equal(5.0, excel.GetValue(3, 3));
                // With only a start cell, GetValues runs to the last used cell, here A1:C3. Empty
                // cells come back as null, and A1 holds the template's sheet name.
                Assert.Equal(new object[,] { { "Data", null, null }, { "a", 1.0, 2.0 }, { "b", 2.5, 5.0 } }, excel.GetValues(1, 1));
                // A single-cell range still comes back as a two-dimensional array.
                Assert.Equal(new object[,] { { 1.0 }, { 2.5 } }, excel.GetValues2("B2", "B3"));
                Assert.Equal(new object[,] { { 2.5 } }, excel.GetValues2("B3", "B3"));
                Assert.Equal(new object[,] { { 5.0 } }, excel.GetValues(3, 3));
                // C3 is the bottom-right of the used range, and its Formula is reported in A1
                // style.
                var last = excel.GetLastCell();
                Assert.Equal(new[] { 3, 3 }, new[] { last.Row, last.Column });
                Assert.Equal("=B3*2", last.Formula);
                // Clears columns 1 to 3 of row 2 only. GetValue reports a cleared cell as an empty
                // string, not null.
                excel.ClearContents(2, 1, 2, 3);
                Assert.Equal("", excel.GetValue("B2"));
                Assert.Equal("b", excel.GetValue2(3, 1));
            }
        }

        [Fact]
        public void E6_FontsColoursFormatsBordersMergesAndAlignment()
        {
            string path;
            using (var excel = ExcelFiles.Open())
            {
                // GetFont rebuilds a System.Drawing.Font from the cell, so bold and underline come
                // back together as style flags.
                excel.SetFont(2, 2, new System.Drawing.Font(FontFamily.GenericSansSerif, 14, FontStyle.Bold | FontStyle.Underline));
                var font = excel.GetFont(2, 2);
                Assert.Equal(14f, font.Size);
                Assert.Equal(FontStyle.Bold | FontStyle.Underline, font.Style);
                // Applies not-bold, italic and a double underline to C2:C3; the file check reads
                // C3.
                excel.SetFontStyle("C2", "C3", false, true, XlUnderlineStyle.Double);
                excel.SetFontColor(4, Color.Red);
                // B2 gets a solid yellow fill now and a blue pattern below. The file keeps the
                // yellow as the cell colour under that pattern.
                excel.SetInteriorColor(2, 2, Color.Yellow);
                Assert.Equal(Color.Yellow.ToArgb(), excel.GetInteriorColor(2, 2).ToArgb());
                // xlPatternGray50 is saved as EPPlus's MediumGray, with blue as the pattern colour
                // in A5.
                excel.SetInteriorPattern(5, 1, XlPattern.xlPatternGray50, Color.Blue);
                excel.SetInteriorPattern(2, 2, XlPattern.xlPatternGray50, Color.Blue);
                // Formats the whole of column D, so any row such as D9 carries "#,##0".
                excel.SetColumnNumberFormatLocal(4, "#,##0");
                excel.SetValue(3, 6, 3);
                // Formats columns E through F, so the 3 in F3 reads "3.0".
                excel.SetColumnNumberFormatLocal(5, 6, "0.0");
                Assert.Equal("3.0", excel.GetText(3, 6));
                // xlEdgeBottom draws only the bottom edge of A6:C7, which runs along row 7; that
                // is why B7 is checked.
                excel.SetBorder("A6", "C7", XlBordersIndex.xlEdgeBottom, XlLineStyle.xlContinuous, XlBorderWeight.Thick);
                // xlDash at Medium weight is saved as MediumDashed. Around A1:B2, the right edge
                // passes through B1 and the left edge through A2.
                excel.SetBorderAround(1, 1, 2, 2, XlLineStyle.xlDash, XlBorderWeight.Medium);
                excel.SetBorderAround("E1", "F2", XlLineStyle.xlContinuous, XlBorderWeight.Thick);
                // Merges from row 8, column 1 across 2 rows and 3 columns, which gives A8:C9.
                excel.Merge(8, 1, 2, 3);
                excel.SetAlign(8, 1, XlHAlign.Center, XlVAlign.Top);
                excel.Save();
                path = excel.OutputPath;
            }
            using (var package = ExcelFiles.Read(path))
            {
                var cells = package.Workbook.Worksheets["Data"].Cells;
                Assert.Equal(14f, cells["B2"].Style.Font.Size);
                Assert.Equal(ExcelUnderLineType.Double, cells["C3"].Style.Font.UnderLineType);
                Assert.True(cells["C3"].Style.Font.Italic);
                // Color.Red is saved as the ARGB hex FFFF0000.
                Assert.Equal("FFFF0000", cells["D4"].Style.Font.Color.Rgb);
                Assert.Equal(ExcelFillStyle.MediumGray, cells["A5"].Style.Fill.PatternType);
                // In a patterned fill fgColor (EPPlus's BackgroundColor) is the pattern colour, bgColor the cell colour.
                Assert.Equal("FF0000FF", cells["A5"].Style.Fill.BackgroundColor.Rgb);
                Assert.Equal(new[] { "FF0000FF", "FFFFFF00" }, new[] { cells["B2"].Style.Fill.BackgroundColor.Rgb, cells["B2"].Style.Fill.PatternColor.Rgb });
                Assert.Equal("#,##0", cells["D9"].Style.Numberformat.Format);
                Assert.Equal(ExcelBorderStyle.Thick, cells["B7"].Style.Border.Bottom.Style);
                Assert.Equal(ExcelBorderStyle.MediumDashed, cells["B1"].Style.Border.Right.Style);
                Assert.Equal(ExcelBorderStyle.MediumDashed, cells["A2"].Style.Border.Left.Style);
                Assert.Equal(ExcelBorderStyle.Thick, cells["F2"].Style.Border.Bottom.Style);
                Assert.Contains("A8:C9", package.Workbook.Worksheets["Data"].MergedCells);
                Assert.Equal(ExcelHorizontalAlignment.Center, cells["A8"].Style.HorizontalAlignment);
                Assert.Equal(ExcelVerticalAlignment.Top, cells["A8"].Style.VerticalAlignment);
            }
        }

        [Fact]
        public void E7_RowsAndColumnsAreFilteredSizedHiddenCopiedInsertedAndDeleted()
        {
            string path;
            using (var excel = ExcelFiles.Open())
            {
                // Row 2 gets x, 1, 2 and row 3 gets y, 3, 4, across columns A to C.
                excel.SetValues(2, 1, new object[,] { { "x", 1, 2 }, { "y", 3, 4 } });
                excel.SetColumnWidth(2, 20.0);
                // Sets rows 2 through 3 to 30 points.
                excel.SetRowHeight(2, 3, 30.0);
                Assert.Equal(20.0, excel.GetColumnWidth("B"));
                Assert.Equal(30.0, excel.GetRowHeight(3));
                excel.HideColumn(3);
                // In the file, rows 3 and 4 hold row 2's value 1 and the old row 3 has moved to
                // row 5. So this inserts rows 3 to 4 filled from row 2, and row 4 also comes out
                // 30 points high.
                excel.InsertRows(2, 3, 4);
                // Deleting column A moves B, 20 wide, into A and the hidden C into B; the width
                // and Hidden checks read those.
                excel.DeleteColumns(1);
                // Row 5 is the old row 3, pushed down by the two inserted rows.
                excel.HideRow(5);
                // The filter covers the used range left after the deletion, A1:B5.
                excel.AutoFilter(1);
                excel.Save();
                path = excel.OutputPath;
            }
            using (var package = ExcelFiles.Read(path))
            {
                var sheet = package.Workbook.Worksheets["Data"];
                Assert.Equal("A1:B5", sheet.AutoFilterAddress.Address);
                Assert.Equal(20.0, sheet.Column(1).Width);
                Assert.True(sheet.Column(2).Hidden);
                Assert.Equal(new object[] { 1.0, 1.0, 1.0, 3.0 }, new[] { 2, 3, 4, 5 }.Select(r => sheet.Cells[r, 1].Value));
                Assert.Equal(30.0, sheet.Row(4).Height);
                Assert.True(sheet.Row(5).Hidden);
            }
        }

        [Fact]
        public void E8_ActiveCellIsSetAndRead()
        {
            using (var excel = ExcelFiles.Open())
            {
                excel.SetValue(3, 2, 42);
                excel.SetActivateCell(3, 2);
                var cell = excel.GetActivateCell();
                // The active cell reports the number 42 as text "42" and as the double 42.0.
                Assert.Equal(new object[] { 3, 2, "42", 42.0 }, new object[] { cell.Row, cell.Column, cell.Text, cell.Value });
                // With four arguments, the last two pick the active cell, so it ends at row 5,
                // column 3.
                excel.SetActivateCell(6, 4, 5, 3);
                Assert.Equal(new[] { 5, 3 }, new[] { excel.GetActivateCell().Row, excel.GetActivateCell().Column });
                // Row 0 is outside the sheet, and the failure surfaces as a COMException.
                Assert.Throws<COMException>(() => excel.SetActivateCell(0, 1));
            }
        }

        [Fact]
        public void E9_ValuesAreFoundWithTheirCellsAndComments()
        {
            string folder = ExcelFiles.Folder(), path = Path.Combine(folder, "find.xlsx");
            using (var package = new ExcelPackage())
            {
                var sheet = package.Workbook.Worksheets.Add("Data");
                sheet.Cells["B2"].Value = "Apple";
                sheet.Cells["B2"].AddComment("fruit", "me");
                sheet.Cells["C3"].Value = "apple pie";
                // EPPlus stores a formula without its leading "=", while Find below searches for
                // "=1+1".
                sheet.Cells["A4"].Formula = "1+1";
                package.SaveAs(new FileInfo(path));
            }
            using (var excel = new ExcelOperation())
            {
                excel.Open(path);
                // By default the match is whole-cell and ignores case, so B2 is found rather than
                // "apple pie", and the result carries the cell's comment text.
                var apple = excel.FindValue("apple");
                Assert.Equal(new object[] { 2, 2, "Apple", "fruit" }, new object[] { apple.Row, apple.Column, apple.Value, apple.Comment });
                // A partial match that ignores case finds both B2 and C3.
                Assert.Equal(2, excel.FindAllValue("APPLE", XlLookAt.xlPart).Count);
                // Searching formulas finds A4. Its A1 and R1C1 forms agree because the formula has
                // no cell references, and its value is 2.
                var formula = excel.Find("=1+1", XlFindLookIn.xlFormulas, XlLookAt.xlWhole, XlSearchOrder.xlByRows, XlSearchDirection.xlNext, false, false, false);
                Assert.Equal(new object[] { 4, "=1+1", "=1+1", 2.0 }, new object[] { formula.Row, formula.Formula, formula.FormulaR1C1, formula.Value });
                // No match gives null rather than an exception.
                Assert.Null(excel.FindValue("pear"));
            }
        }

        [Fact]
        public void E10_PicturesAreAddedCopiedAndShapesWrittenAndDeleted()
        {
            string folder = ExcelFiles.Folder(), template = Path.Combine(folder, "template.xlsx");
            using (var package = new ExcelPackage())
            {
                var sheet = package.Workbook.Worksheets.Add("Data");
                sheet.Drawings.AddShape("Note", eShapeStyle.Rect);
                sheet.Drawings.AddShape("Old", eShapeStyle.Rect);
                sheet.Cells["A5"].Value = "[logo]";
                package.SaveAs(new FileInfo(template));
            }
            var output = Path.Combine(folder, "out.xlsx");
            // The derived Operation exposes the active sheet, so drawings can be read straight
            // from the application.
            using (var excel = new Operation(template, output))
            {
                excel.Open();
                // The two shapes already on the sheet make the picture the third drawing, "Picture
                // 3". The 80-pixel-wide bitmap comes out 80 × 72 / 96 = 60 points wide.
                excel.AddPicture(new Bitmap(80, 40), 2, 2);
                Assert.Equal(60.0, excel.ActiveSheet.Shapes["Picture 3"].Width);
                excel.SetValue("A1", "chart");
                // Copies A1 as a picture to the cell holding the "[logo]" marker and clears that
                // marker. EPPlus's zero-based From.Row of 4 is row 5.
                excel.CopyPicture(1, 1, 1, 1, "[logo]");
                Assert.Equal("", excel.GetValue("A5"));
                // Shapes are addressed by name: Note gets new text and Old is removed, leaving
                // three drawings in the file.
                excel.SetSarpeText("Note", "checked");
                excel.DeleteSarpe("Old");
                excel.Save();
            }
            using (var package = ExcelFiles.Read(output))
            {
                var drawings = package.Workbook.Worksheets["Data"].Drawings;
                Assert.Equal(new[] { "Note", "Picture 3", "Picture 4" }, drawings.Select(d => d.Name).OrderBy(n => n));
                Assert.Equal("checked", ((ExcelShape)drawings["Note"]).Text);
                Assert.Equal(4, drawings["Picture 4"].From.Row);
            }
        }

        [Fact]
        public void E11_PageSetupPrintingAndFixedFormatExport()
        {
            using (var excel = ExcelFiles.Open())
            {
                // printed.prn is the print-to-file target handed to ExcelPrintInfo.
                string folder = Path.GetDirectoryName(excel.OutputPath), printed = Path.Combine(folder, "printed.prn");
                excel.SetHeaderAndFooter("L", "C", "R", "l", "c", "r");
                // Only the right header set just before is replaced; L and C remain.
                excel.SetRigthHeader("Page &P");
                Assert.Equal(new[] { "L", "C", "Page &P" }, new[] { excel.GetLeftHeader(), excel.GetCenterHeader(), excel.GetRigthHeader() });
                // Rows 1 to 2 repeat on each printed page and are saved as a $1:$2 range.
                excel.SetPrintTitleRows(1, 2);
                excel.SetPrintArea("A1:C9");
                excel.ShowPrintPreview();
                excel.ShowDialogPrint();
                // The ExcelPrintInfo values show up in the same order in the recorded PrintOut
                // call.
                excel.PrintOut(new ExcelPrintInfo(1, 2, 3, false, "Office", true, true, printed));
                // With no arguments, the export is written beside the output under its name with
                // .pdf. The XPS export does the same with .xps.
                excel.ExportAsPdf();
                excel.ExportAsFixedFormat(XlFixedFormatType.XPS, XlFixedFormatQuality.Standard, false);
                // The printed file and the PDF are both expected to hold "Data", the A1 text of
                // the only sheet.
                Assert.Equal("Data", File.ReadAllText(printed));
                Assert.Equal("Data", File.ReadAllText(Path.Combine(folder, "out.pdf")));
                Assert.True(File.Exists(Path.Combine(folder, "out.xps")));
                Assert.Equal("PrintPreview(Data,False)", excel.App.Calls[0]);
                Assert.StartsWith("Dialogs[8].Show(", excel.App.Calls[1]);
                Assert.Equal("PrintOut(1,2,3,False,Office,True,True," + printed + ")", excel.App.Calls[2]);
                // Showing the preview leaves the application hidden.
                Assert.False(excel.Visible);
                excel.Save();
                // The saved file is read while the operation is still open, right after Save.
                using (var package = ExcelFiles.Read(excel.OutputPath))
                {
                    var sheet = package.Workbook.Worksheets["Data"];
                    Assert.Equal("r", sheet.HeaderFooter.OddFooter.RightAlignedText);
                    Assert.EndsWith("$1:$2", sheet.PrinterSettings.RepeatRows.Address);
                }
            }
        }

        [Fact]
        public void E12_PageBreaksAreSetAndListedLeavingViewAndActiveCell()
        {
            using (var excel = ExcelFiles.Open())
            {
                // The used range ends at E20, which closes the last page.
                excel.SetValue(20, 5, "end");
                excel.SetHPageBreaks(11);
                // The breaks are added out of order, but they are listed sorted, 6 then 11.
                excel.SetHPageBreaks(6);
                excel.SetVPageBreaks(3);
                excel.SetActivateCell(2, 2);
                Assert.Equal(2, excel.GetHPageBreaksCount());
                Assert.Equal(new[] { 6, 11 }, excel.GetHPageBreaks());
                Assert.Equal(new[] { 3 }, excel.GetVPageBreaks());
                // Each page ends on the row before the next break, 6 − 1 = 5 and 11 − 1 = 10, and
                // the last page ends at used row 20. Columns give 3 − 1 = 2, then the last used
                // column 5.
                Assert.Equal(new[] { 5, 10, 20 }, excel.GetHPageLastRows());
                Assert.Equal(new[] { 2, 5 }, excel.GetVPageLastColumns());
                Assert.Equal(1, excel.GetPageBreaks().VPageBreaksCount);
                // Reading the breaks leaves the normal view and the active cell B2 as they were.
                Assert.Equal(XlWindowView.xlNormalView, excel.ActiveWindowView);
                Assert.Equal(new[] { 2, 2 }, new[] { excel.GetActivateCell().Row, excel.GetActivateCell().Column });
            }
        }
    }
}
