/*
 * Prints the workbook held in excelWorkbook, exports it as PDF or XPS, and offers helpers for
 * copying files and reading cell data. Each public export overload fills in defaults and passes
 * everything to one private ExportAsFixedFormat. That method's object parameters let Type.Missing
 * reach Excel, so Excel applies its own default for that argument. Overloads without a path build
 * one from the outputPath field. PrintOutEx can check the printer name through PrinterSettings
 * before handing all print options to the workbook in a single call.
 */
using System;
using System.IO;
using System.Drawing.Printing;
using System.Reflection;
using log4net;
using Util = System.Runtime.InteropServices.Marshal;
using Velmeren.Common.Exception;

namespace Velmeren.Common.Excel
{
    public partial class ExcelOperation : IDisposable
    {
        /// <summary>
        /// Vbaによる印刷
        /// </summary>
        /// <param name="printInfo">印刷情報</param>
        /// <param name="isPrinterError">プリンタの状況が印刷時にエラーを発生させるか</param>
        public void PrintOutEx(ExcelPrintInfo printInfo, bool isPrinterError = false)
        {
            // The check runs only when the caller asks for it; with isPrinterError false, any
            // printer name goes straight to Excel. ActivePrinter must be non-null here, because
            // ToString is called on it.
            if (isPrinterError && !this.isPrinterValid(printInfo.ActivePrinter.ToString()))
            {
                // The printer value travels as the message argument for the
                // ValidPrinterNotSpecified key.
                throw new VelmerenCommonException("ValidPrinterNotSpecified", new object[] { printInfo.ActivePrinter });
            }

            excelWorkbook.PrintOut(printInfo.From,
                                printInfo.To,
                                printInfo.Copies,
                                printInfo.Preview,
                                 printInfo.ActivePrinter,
                                printInfo.PrintToFile,
                                printInfo.Collate,
                                printInfo.PrToFileName,
                                printInfo.IgnorePrintAreas);
        }

        public void ExportAsPdf()
        {
            // The file goes beside outputPath with its extension swapped, e.g. C:\out\report.xlsx
            // becomes C:\out\report.pdf. The page range and the last argument stay Type.Missing,
            // so Excel uses its defaults for them.
            this.ExportAsFixedFormat(XlFixedFormatType.PDF, Path.ChangeExtension(this.outputPath, "pdf"), XlFixedFormatQuality.Standard, true, false, Type.Missing, Type.Missing, false, Type.Missing);
        }

        public void ExportAsPdf(string path)
        {
            this.ExportAsFixedFormat(XlFixedFormatType.PDF, path, XlFixedFormatQuality.Standard, true, false, Type.Missing, Type.Missing, false, Type.Missing);
        }

        public void ExportAsPdf(bool openAfterPublish)
        {
            this.ExportAsFixedFormat(XlFixedFormatType.PDF, Path.ChangeExtension(this.outputPath, "pdf"), XlFixedFormatQuality.Standard, true, false, Type.Missing, Type.Missing, openAfterPublish, Type.Missing);
        }

        public void ExportAsPdf(string path, bool openAfterPublish)
        {
            this.ExportAsFixedFormat(XlFixedFormatType.PDF, path, XlFixedFormatQuality.Standard, true, false, Type.Missing, Type.Missing, openAfterPublish, Type.Missing);
        }

        public void ExportAsPdf(string path, XlFixedFormatQuality quality)
        {
            this.ExportAsFixedFormat(XlFixedFormatType.PDF, path, quality, true, false, Type.Missing, Type.Missing, false, Type.Missing);
        }

        public void ExportAsPdf(string path, XlFixedFormatQuality quality, bool openAfterPublish)
        {
            this.ExportAsFixedFormat(XlFixedFormatType.PDF, path, quality, true, false, Type.Missing, Type.Missing, openAfterPublish, Type.Missing);
        }

        public void ExportAsPdf(string path, XlFixedFormatQuality quality, bool includeDocProperties, bool ignorePrintAreas, int from, int to, bool openAfterPublish)
        {
            this.ExportAsFixedFormat(XlFixedFormatType.PDF, path, quality, includeDocProperties, ignorePrintAreas, from, to, openAfterPublish, Type.Missing);
        }

        public void ExportAsXps()
        {
            // Passes true for openAfterPublish, so the XPS file is opened after it is written; the
            // path is outputPath with its extension changed to xps.
            this.ExportAsFixedFormat(XlFixedFormatType.XPS, Path.ChangeExtension(this.outputPath, "xps"), XlFixedFormatQuality.Standard, true, false, Type.Missing, Type.Missing, true, Type.Missing);
        }

        public void ExportAsXps(string path)
        {
            this.ExportAsFixedFormat(XlFixedFormatType.XPS, path, XlFixedFormatQuality.Standard, true, false, Type.Missing, Type.Missing, false, Type.Missing);
        }

        public void ExportAsXps(bool openAfterPublish)
        {
            this.ExportAsFixedFormat(XlFixedFormatType.XPS, Path.ChangeExtension(this.outputPath, "xps"), XlFixedFormatQuality.Standard, true, false, Type.Missing, Type.Missing, openAfterPublish, Type.Missing);
        }

        public void ExportAsXps(string path, bool openAfterPublish)
        {
            this.ExportAsFixedFormat(XlFixedFormatType.XPS, path, XlFixedFormatQuality.Standard, true, false, Type.Missing, Type.Missing, openAfterPublish, Type.Missing);
        }

        public void ExportAsXps(string path, XlFixedFormatQuality quality)
        {
            this.ExportAsFixedFormat(XlFixedFormatType.XPS, path, quality, true, false, Type.Missing, Type.Missing, false, Type.Missing);
        }

        public void ExportAsXps(string path, XlFixedFormatQuality quality, bool openAfterPublish)
        {
            this.ExportAsFixedFormat(XlFixedFormatType.XPS, path, quality, true, false, Type.Missing, Type.Missing, openAfterPublish, Type.Missing);
        }

        public void ExportAsXps(string path, XlFixedFormatQuality quality, bool includeDocProperties, bool ignorePrintAreas, int from, int to, bool openAfterPublish)
        {
            this.ExportAsFixedFormat(XlFixedFormatType.XPS, path, quality, includeDocProperties, ignorePrintAreas, from, to, openAfterPublish, Type.Missing);
        }

        public void ExportAsFixedFormat(XlFixedFormatType type, string path, bool openAfterPublish)
        {
            this.ExportAsFixedFormat(type, path, XlFixedFormatQuality.Standard, true, false, Type.Missing, Type.Missing, openAfterPublish, Type.Missing);
        }

        public void ExportAsFixedFormat(XlFixedFormatType type, XlFixedFormatQuality quality, bool openAfterPublish)
        {
            // The path is outputPath with its extension dropped, e.g. C:\out\report.xlsx gives
            // C:\out\report; no extension is added here.
            this.ExportAsFixedFormat(type, Path.Combine(Path.GetDirectoryName(this.outputPath), Path.GetFileNameWithoutExtension(this.outputPath)), quality, true, false, Type.Missing, Type.Missing, openAfterPublish, Type.Missing);
        }

        public void ExportAsFixedFormat(XlFixedFormatType type, string path, XlFixedFormatQuality quality, bool includeDocProperties, bool ignorePrintAreas, int from, int to, bool openAfterPublish)
        {
            // from and to are boxed ints here, where the shorter overloads pass Type.Missing in
            // their place.
            this.ExportAsFixedFormat(type, path, quality, includeDocProperties, ignorePrintAreas, from, to, openAfterPublish, Type.Missing);
        }

        private void ExportAsFixedFormat(XlFixedFormatType type, object path, object quality, object includeDocProperties, object ignorePrintAreas, object from, object to, object openAfterPublish, object fixedFormatExtClassPtr)
        {
            // All arguments are typed object so that Type.Missing or boxed values can be passed
            // for Excel's optional COM arguments.
            excelWorkbook.ExportAsFixedFormat(type,
                                path,
                                quality,
                                includeDocProperties,
                                ignorePrintAreas,
                                from,
                                to,
                                openAfterPublish,
                                fixedFormatExtClassPtr);
        }

        private bool isPrinterValid(string printerName)
        {
            // IsValid is true only when PrinterName names a printer that the system recognises.
            PrinterSettings setting = new PrinterSettings();
            setting.PrinterName = printerName;

            return setting.IsValid;
        }

        private string getRangeString(object from, object to)
        {
            // For example, "A1" and "C3" give "A1:C3"; each argument is formatted through its
            // ToString.
            return string.Format("{0}:{1}", from, to);
        }

        protected virtual void CopyFile(string fromPath, string toPath)
        {
            string parentPath = Path.GetDirectoryName(toPath);
            // The destination folder is created first so that File.Copy has a directory to write
            // into.
            if (!Directory.Exists(parentPath))
            {
                Directory.CreateDirectory(parentPath);
            }

            // File.Copy without the overwrite flag throws IOException when the target exists, so
            // the old file is removed first.
            if (File.Exists(toPath))
            {
                File.Delete(toPath);
            }

            File.Copy(fromPath, toPath);

            // A copy keeps the source's attributes, so a read-only source gives a read-only copy.
            // XOR clears the bit here only because this branch is entered when the bit is set.
            if ((File.GetAttributes(toPath) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
            {
                File.SetAttributes(toPath, File.GetAttributes(toPath) ^ FileAttributes.ReadOnly);
            }
        }

        private object[,] convertValuesArray(object value)
        {
            // A range of one cell gives its value itself, not an array: it becomes a 1x1 table.
            object[,] values = value as object[,];
            // A null value is not an object[,] either, so it also yields a 1x1 table holding null.
            if (values == null)
            {
                return new object[,] { { value } };
            }

            // Excel returns these arrays with a lower bound of 1 in each dimension. The new array
            // has the same lengths but starts at 0.
            object[,] zeroBasedValues = new object[values.GetLength(0), values.GetLength(1)];
            // The copy walks both arrays as flat row-major sequences, and source index 1 is the
            // first element because of its lower bound. For a 2x3 range, element [1,1] lands in
            // [0,0] and [2,3] lands in [1,2].
            System.Array.ConstrainedCopy(values, 1, zeroBasedValues, 0, values.Length);

            return zeroBasedValues;
        }

        private ExcelCell createExcelCell(ComStack com, dynamic range)
        {
            // range is dynamic, so each property read below is bound to COM at run time. A null
            // range yields null instead of a cell.
            if (range != null)
            {
                // Text is the string as Excel displays it, while Value2 is the raw value without
                // Currency or Date conversion. The comment is read through getComment using the
                // same ComStack.
                return new ExcelCell(
                    range.Row,
                    range.Column,
                    range.Text,
                    range.Value,
                    range.Value2,
                    this.getComment(com, range),
                    range.Formula,
                    range.FormulaR1C1);
            }
            else
            {
                return null;
            }
        }
    }
}
