using System;
using System.IO;
using OfficeOpenXml;
using Velmeren.Common.Excel;

namespace Velmeren.Tests.Excel
{
    /// <summary>ExcelOperation as a program derives it, reaching the application and sheet it holds.</summary>
    internal class Operation : ExcelOperation
    {
        public Operation() { }
        public Operation(string templatePath, string outputPath) : base(templatePath, outputPath) { }
        public dynamic App => Application;
        public dynamic ActiveSheet => Sheet;
    }

    internal static class ExcelFiles
    {
        /// <summary>A new empty folder under the temp folder.</summary>
        public static string Folder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "velmeren-excel-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>A workbook file with the named sheets, A1 of each holding the sheet's name.</summary>
        public static string Book(string folder, string fileName, params string[] sheets)
        {
            string path = Path.Combine(folder, fileName);
            using (var package = new ExcelPackage())
            {
                foreach (string sheet in sheets) package.Workbook.Worksheets.Add(sheet).Cells["A1"].Value = sheet;
                package.SaveAs(new FileInfo(path));
            }
            return path;
        }

        /// <summary>Opens a copy of a new one-sheet ("Data") template at out.xlsx in a new folder.</summary>
        public static Operation Open(params string[] sheets)
        {
            string folder = Folder();
            var operation = new Operation(Book(folder, "template.xlsx", sheets.Length == 0 ? new[] { "Data" } : sheets), Path.Combine(folder, "out.xlsx"));
            operation.Open();
            return operation;
        }

        public static ExcelPackage Read(string path) => new ExcelPackage(new FileInfo(path));
    }
}
