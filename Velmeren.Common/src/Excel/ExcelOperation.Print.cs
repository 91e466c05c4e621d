/*
 * Print setup and printing for a partial class that holds an Excel application, workbook and
 * sheet. Page-setup accessors fetch the sheet's PageSetup and register it with a ComStack that
 * lives only for the using block. The print dialog and preview record Excel's Visible state first
 * and restore hidden state in a finally block. Each PrintOut and PrintOutEx overload builds an
 * ExcelPrintInfo and forwards to the overload of the same name that takes one.
 */
using System;
using Velmeren.Common;
using Velmeren.Common.Exception;
using System.Reflection;

namespace Velmeren.Common.Excel
{
    public partial class ExcelOperation : IDisposable
	{
		public string GetRigthHeader()
		{
            using (ComStack c = new ComStack())
            {
                // The RightHeader string is read while the PageSetup is still inside the using
                // scope.
                return c.Add(excelSheet.PageSetup).RightHeader;
            }
		}

		public void SetPrintTitleRows(string printTitleRows)
		{
			using (ComStack c = new ComStack())
			{
				c.Add(excelSheet.PageSetup).PrintTitleRows = printTitleRows;
			}
		}

		/// <summary>
		/// The rows become an absolute row range, for example 1 and 3 give "$1:$3".
		/// </summary>
		public void SetPrintTitleRows(int row1, int row2)
		{
			this.SetPrintTitleRows(string.Format("${0}:${1}", row1, row2));
		}

        public void SetPrintTitleColumns(string printTitleColumns)
        {
            using (ComStack c = new ComStack())
            {
                c.Add(excelSheet.PageSetup).PrintTitleColumns = printTitleColumns;
            }
        }

		public void SetPrintArea(string printArea)
		{
			using (ComStack c = new ComStack())
			{
				c.Add(excelSheet.PageSetup).PrintArea = printArea;
			}
		}

		public void ShowDialogPrint()
		{
            using (ComStack c = new ComStack())
            {
                // Visible is captured so that a hidden Excel is hidden again even if Show throws;
                // unlike the preview, Excel is not made visible beforehand.
                bool visible = Visible;
                try
                {
                    c.Add(excelApplication.Dialogs[XlBuiltInDialog.DialogPrint]).Show(Type.Missing,
                        Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                        Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                        Type.Missing, 3);
                }
                finally
                {
                    if (!visible)
                    {
                        Visible = false;
                    }
                }
            }
		}

		public void ShowPrintPreview(bool enableChanges = false)
		{
            // If Excel was hidden, it is shown only for the preview, so its visibility on return
            // matches its state on entry.
            bool visible = Visible;
            try
            {
                if (!visible)
                {
                    Visible = true;
                }
                excelSheet.PrintPreview(enableChanges);
            }
            finally
            {
                if (!visible)
                {
                    Visible = false;
                }
            }
		}

        public void PrintOut()
        {
            // Uses the settings of a default ExcelPrintInfo.
            PrintOut(new ExcelPrintInfo());
        }

        public void PrintOut(System.Drawing.Printing.PrintDocument printDocument, bool isPrinterError = false)
        {
            PrintOut(new ExcelPrintInfo(printDocument), isPrinterError);
        }

        public void PrintOut(System.Windows.Forms.PrintDialog printDialog, bool isPrinterError = false)
        {
            PrintOut(new ExcelPrintInfo(printDialog), isPrinterError);
        }

        /// <summary>
        /// With isPrinterError set, an invalid ActivePrinter name stops the call with
        /// VelmerenCommonException before anything is sent to Excel; otherwise the name is passed
        /// through unchecked.
        /// </summary>
        public void PrintOut(ExcelPrintInfo printInfo, bool isPrinterError = false)
        {
            // 有効なプリンタ名でないと例外を起こす
            if (isPrinterError && !isPrinterValid(printInfo.ActivePrinter.ToString()))
            {
                // The rejected printer value is passed as the message argument.
                throw new VelmerenCommonException("ValidPrinterNotSpecified", new object[] { printInfo.ActivePrinter });
            }
            // The ExcelPrintInfo values go positionally into Workbook.PrintOut in its parameter
            // order. This prints through the workbook, while the preview above goes through the
            // sheet.
            excelWorkbook.PrintOut(printInfo.From, printInfo.To, printInfo.Copies, printInfo.Preview,
                printInfo.ActivePrinter, printInfo.PrintToFile, printInfo.Collate, printInfo.PrToFileName);
        }

        /// <summary>
        /// These overloads mirror PrintOut but forward to PrintOutEx(ExcelPrintInfo).
        /// </summary>
        public void PrintOutEx()
        {
            PrintOutEx(new ExcelPrintInfo());
        }

        public void PrintOutEx(System.Drawing.Printing.PrintDocument printDocument, bool isPrinterError = false)
        {
            PrintOutEx(new ExcelPrintInfo(printDocument), isPrinterError);
        }

        public void PrintOutEx(System.Windows.Forms.PrintDialog printDialog, bool isPrinterError = false)
        {
            PrintOutEx(new ExcelPrintInfo(printDialog), isPrinterError);
        }
	}
}
