/*
 * Collects the arguments of Excel's PrintOut call as plain objects, using Type.Missing for any
 * argument that should stay at Excel's default. Constructors either take values directly or copy
 * page range, copies, printer name and collate flag from a PrinterSettings instance, reached
 * directly or through a PrintDocument or PrintDialog. The two internal methods lay the values out
 * in the positional order the print calls take, and the second adds IgnorePrintAreas as a ninth
 * entry.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace Velmeren.Common.Excel
{
    /// <summary>
    /// PrintOutメソッドなどのパラメータをまとめるクラス
    /// </summary>
    public class ExcelPrintInfo
    {
        #region Property

        /// <summary>
        /// 印刷開始ページ
        /// </summary>
        public object From { get; set; }
        /// <summary>
        /// 印刷終了ページ
        /// </summary>
        public object To { get; set; }
        /// <summary>
        /// 部数
        /// </summary>
        public object Copies { get; set; }
        /// <summary>
        /// プレビュー表示するかどうか
        /// </summary>
        public object Preview { get; set; }
        /// <summary>
        /// プリンター名
        /// </summary>
        public virtual object ActivePrinter { get; set; }
        /// <summary>
        /// 印刷内容をファイルへ出力するか
        /// </summary>
        public object PrintToFile { get; set; }
        /// <summary>
        /// セット印刷するかどうか
        /// </summary>
        public object Collate { get; set; }
        /// <summary>
        /// 印刷した結果を出力するファイル名
        /// </summary>
        public object PrToFileName { get; set; }

        /// <summary>
        /// PrintOutExの場合、印刷範囲を無視して印刷するか
        /// </summary>
        public object IgnorePrintAreas { get; set; }
        #endregion Property


        /// <summary>
        /// initialize ExcelPrintInfo 
        /// </summary>
        public ExcelPrintInfo()
        {
            // Type.Missing, rather than null, is what a COM call treats as an omitted optional
            // argument, so each unset entry leaves Excel's own default in force.
            From = Type.Missing;
            To = Type.Missing;
            Copies = Type.Missing;
            Preview = Type.Missing;
            ActivePrinter = Type.Missing;
            PrintToFile = Type.Missing;
            Collate = Type.Missing;
            PrToFileName = Type.Missing;
            // Leaving IgnorePrintAreas Missing means GetPrintOutExParameters defaults its ninth
            // argument as well.
            IgnorePrintAreas = Type.Missing;
        }
        /// <summary>
        /// initialize ExcelPrintInfo 
        /// </summary>
        public ExcelPrintInfo(object activePrinter)
        {
            From = Type.Missing;
            To = Type.Missing;
            Copies = Type.Missing;
            Preview = Type.Missing;
            // Only the printer comes from the caller; a null argument is stored as null, not as
            // Missing, and is passed on that way.
            ActivePrinter = activePrinter;
            PrintToFile = Type.Missing;
            Collate = Type.Missing;
            PrToFileName = Type.Missing;
            IgnorePrintAreas = Type.Missing;
        }


        /// <summary>
        /// initialize ExcelPrintInfo 
        /// </summary>
        /// <param name="printDocument">印刷時に使用されるプリンタに設定を提供する System.Drawing.Printing.PrintDocument</param>
        public ExcelPrintInfo(System.Drawing.Printing.PrintDocument printDocument)
            : this(printDocument.PrinterSettings)
        {
        }

        /// <summary>
        /// initialize ExcelPrintInfo 
        /// </summary>
        /// <param name="printDialog">System.Windows.Forms.PrintDocument に設定を提供する System.Drawing.Printing.PrinterSettings</param>
        public ExcelPrintInfo(PrintDialog printDialog)
            : this(printDialog.PrinterSettings)
        {
        }

        /// <summary>
        /// initialize ExcelPrintInfo 
        /// </summary>
        /// <param name="printSettings">System.Windows.Forms.PrintDocument に設定を提供する System.Drawing.Printing.PrinterSettings</param>
        public ExcelPrintInfo(System.Drawing.Printing.PrinterSettings printSettings)
        {
            // PrintRange is not read, so FromPage and ToPage are forwarded whichever range kind
            // the settings hold.
            From = printSettings.FromPage;
            To = printSettings.ToPage;
            // Copies is a short in PrinterSettings, so it is boxed as Int16, and Collate is boxed
            // as a bool.
            Copies = printSettings.Copies;
            Preview = Type.Missing;
            ActivePrinter = printSettings.PrinterName;
            // PrintToFile is not copied from the settings; it stays Missing like Preview and the
            // output file name.
            PrintToFile = Type.Missing;
            Collate = printSettings.Collate;
            PrToFileName = Type.Missing;
            IgnorePrintAreas = Type.Missing;
        }

        /// <summary>
        /// initialize ExcelPrintInfo 
        /// </summary>
        /// <param name="copies">印刷部数</param>
        /// <param name="activePrinter">使用するプリンタの名前</param>
        /// <param name="collate">印刷時にセット印刷するかどうかを指定する</param>
        public ExcelPrintInfo(object copies, object activePrinter, object collate)
        {
            // Only copies, printer and collate are set; page range, preview and file output stay
            // Missing.
            From = Type.Missing;
            To = Type.Missing;
            Copies = copies;
            Preview = Type.Missing;
            ActivePrinter = activePrinter;
            PrintToFile = Type.Missing;
            Collate = collate;
            PrToFileName = Type.Missing;
            IgnorePrintAreas = Type.Missing;
        }

        /// <summary>
        /// initialize ExcelPrintInfo 
        /// </summary>
        /// <param name="from">印刷開始ページ</param>
        /// <param name="to">印刷終了ページ</param>
        /// <param name="copies">印刷部数</param>
        /// <param name="preview">プレビュー表示するかどうか</param>
        /// <param name="activePrinter">使用するプリンタの名前</param>
        /// <param name="printToFile">印刷内容をファイルへ出力するか</param>
        /// <param name="collate">印刷時にセット印刷するかどうかを指定する</param>
        /// <param name="prToFileName">印刷した結果を出力するファイル名</param>
        public ExcelPrintInfo(object from, object to, object copies, object preview, object activePrinter, object printToFile, object collate, object prToFileName)
        {
            // Arguments are stored unchanged, so passing null sends null to Excel instead of
            // leaving the parameter omitted; pass Type.Missing to omit one.
            From = from;
            To = to;
            Copies = copies;
            Preview = preview;
            ActivePrinter = activePrinter;
            PrintToFile = printToFile;
            Collate = collate;
            PrToFileName = prToFileName;
            // The eight-argument form leaves IgnorePrintAreas Missing, so GetPrintOutExParameters
            // still returns nine entries with the last one defaulted.
            IgnorePrintAreas = Type.Missing;
        }

        /// <summary>
        /// initialize ExcelPrintInfo 
        /// </summary>
        /// <param name="from">印刷開始ページ</param>
        /// <param name="to">印刷終了ページ</param>
        /// <param name="copies">印刷部数</param>
        /// <param name="preview">プレビュー表示するかどうか</param>
        /// <param name="activePrinter">使用するプリンタの名前</param>
        /// <param name="printToFile">印刷内容をファイルへ出力するか</param>
        /// <param name="collate">印刷時にセット印刷するかどうかを指定する</param>
        /// <param name="prToFileName">印刷した結果を出力するファイル名</param>
        /// <param name="ignorePrintAreas">印刷範囲を無視して印刷するか</param>
        public ExcelPrintInfo(object from, object to, object copies, object preview, object activePrinter, object printToFile, object collate, object prToFileName, object ignorePrintAreas)
        {
            From = from;
            To = to;
            Copies = copies;
            Preview = preview;
            ActivePrinter = activePrinter;
            PrintToFile = printToFile;
            Collate = collate;
            PrToFileName = prToFileName;
            // Every argument, ignorePrintAreas included, is taken as given, and none is replaced
            // by Missing.
            IgnorePrintAreas = ignorePrintAreas;
        }


        /// <summary>
        /// 印刷の設定情報のパラメータ配列をアウトプットする
        /// </summary>
        /// <returns></returns>
        internal object[] GetPrintOutParameters()
        {
            // Entries are matched by position, so this order must be kept; a new array is built on
            // each call, so changing it does not affect the properties.
            return new object[] { From, To, Copies, Preview, ActivePrinter, PrintToFile, Collate, PrToFileName };
        }
        /// <summary>
        /// 印刷の設定情報のパラメータ配列をアウトプットする
        /// </summary>
        /// <returns></returns>
        internal object[] GetPrintOutExParameters()
        {
            // Same first eight entries as GetPrintOutParameters, with IgnorePrintAreas appended as
            // the ninth.
            return new object[] { From, To, Copies, Preview, ActivePrinter, PrintToFile, Collate, PrToFileName, IgnorePrintAreas };
        }
    }
}
