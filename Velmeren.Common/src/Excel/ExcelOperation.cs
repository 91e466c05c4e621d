/*
 * Wraps late-bound Excel COM objects (application, workbook collection, workbook, sheet
 * collection, sheet) held in dynamic fields, exposing them to derived classes as plain objects.
 * Public properties forward straight to the Excel application object, so they need that field to
 * be non-null first. Template and output paths are stored as absolute paths.
 */
using System;

namespace Velmeren.Common.Excel
{
	/// <summary>
	/// Excel操作基底クラス
	/// </summary>
    public partial class ExcelOperation : IDisposable
    {
		#region ローカル変数

		// Excel関連
        private dynamic excelApplication = null;
        /// <summary>
        /// Being dynamic, every member access on these fields is resolved at run time, so a
        /// misspelled Excel member fails only when that line executes.
        /// </summary>
        private dynamic excelWorkbooks = null;
        private dynamic excelWorkbook = null;
        private dynamic excelSheets = null;
        private dynamic excelSheet = null;

		// ファイルパス
		private string templatePath = null;
		private string outputPath = null;

		#endregion

		#region コンストラクタ

        public ExcelOperation()
        {
			// Both paths are empty strings here, so IsSameTemplateAndOutput is true for an
			// instance built this way.
			this.templatePath = string.Empty;
			this.outputPath = string.Empty;
        }

		public ExcelOperation(string templatePath)
		{
			this.templatePath = System.IO.Path.GetFullPath(templatePath);
			// With only a template given, output points at the same file. GetFullPath resolves a
			// relative path against the current directory and throws on an empty or null path.
			this.outputPath = System.IO.Path.GetFullPath(templatePath);
		}

		public ExcelOperation(string templatePath, string outputPath)
		{
			this.templatePath = System.IO.Path.GetFullPath(templatePath);
			this.outputPath = System.IO.Path.GetFullPath(outputPath);
		}

		#endregion

		#region プロパティ

		/// <summary>Excel.Applicationオブジェクトを取得する</summary>
		/// <value>Excel.Applicationオブジェクト</value>
		protected object Application
		{
			get { return this.excelApplication; }
		}

		/// <summary>Excel.Workbooksオブジェクトを取得する</summary>
		/// <value>Excel.Workbooksオブジェクト</value>
		protected object Workbooks
		{
			get { return this.excelWorkbooks; }
		}

		/// <summary>Excel.Workbookオブジェクトを取得する</summary>
		/// <value>Excel.Workbookオブジェクト</value>
		protected object Workbook
		{
			get { return this.excelWorkbook; }
		}

		/// <summary>Excel.Sheetsオブジェクトを取得する</summary>
		/// <value>Excel.Sheetsオブジェクト</value>
		protected object Sheets
		{
			get { return this.excelSheets; }
		}

		/// <summary>Excel.Sheetオブジェクトを取得する</summary>
		/// <value>Excel.Sheetオブジェクト</value>
		protected object Sheet
		{
			get { return this.excelSheet; }
		}

		/// <summary>テンプレート ファイルの完全パスを取得または設定する</summary>
		/// <value>テンプレート ファイルの完全パス</value>
		public string TemplatePath
		{
			get { return this.templatePath; }
			protected set { this.templatePath = value; }
		}

		/// <summary>出力先ファイルの完全パスを取得または設定する</summary>
		/// <value>出力先ファイルの完全パス</value>
		public string OutputPath
		{
			get { return this.outputPath; }
			protected set { this.outputPath = value; }
		}

		/// <summary>テンプレートと出力が同じファイルが判定する</summary>
		/// <value>テンプレートと出力が同じファイルかどうかを示すbool値</value>
		public bool IsSameTemplateAndOutput
		{
			get
			{
				// Ordinal, case-sensitive comparison, so paths differing only in letter case count
				// as different.
				return string.Equals(templatePath, outputPath);
			}
		}

		/// <summary>ApplicationオブジェクトがNULLが判定する</summary>
		/// <value>Excel.Applicationオブジェクトの終了状態</value>
		public bool IsClosed
		{
			// Reflects only whether the field is null, not whether the Excel process is still
			// running.
			get { return (this.excelApplication == null); }
		}

		/// <summary>アラートを表示するかどうかを取得または設定する</summary>
		/// <value>アラートを表示するかどうか示すbool値</value>
		public bool DisplayAlerts
		{
			// If excelApplication is null, this and the other forwarding properties throw a
			// runtime binder exception.
			get { return this.excelApplication.DisplayAlerts; }
			set { this.excelApplication.DisplayAlerts = value; }
		}

		/// <summary>メインウィンドウの表示状態を取得または設定する</summary>
		/// <value>メインウィンドウの表示状態を示すbool値</value>
		public bool Visible
		{
			get { return this.excelApplication.Visible; }
			set { this.excelApplication.Visible = value; }
		}

		/// <summary>Excelウィンドウの状態を取得または設定する</summary>
		/// <value>Excelウィンドウの状態</value>
		public XlWindowState WindowState
		{
			get { return this.excelApplication.WindowState; }
			set { this.excelApplication.WindowState = value; }
		}

		/// <summary>画面更新を行うかどうかを取得または設定する</summary>
		/// <value>画面更新を行うかどうかを示すbool値</value>
		public bool ScreenUpdating
		{
			get { return this.excelApplication.ScreenUpdating; }
			set { this.excelApplication.ScreenUpdating = value; }
		}

		/// <summary>新しいブックに含める(Sheet)の数を取得または設定する</summary>
		/// <value>新しいブックに含める(Sheet)の数</value>
		public long SheetsInNewWorkbook
		{
			// COM hands back a boxed number, and Convert.ToInt64 turns it into the long this
			// property declares.
			get { return Convert.ToInt64(this.excelApplication.SheetsInNewWorkbook); }
			set { this.excelApplication.SheetsInNewWorkbook = value; }
		}

		/// <summary>アクティブなワークブックのインデックスを取得する</summary>
		/// <value>アクティブなワークブックのインデックス</value>
		public int ActiveWorkbookIndex
		{
			get
			{
				// COM オブジェクトのインデックスは 1 から始まる
				int index = 1;
				// Count is re-read through COM on each pass, and with zero workbooks the loop is
				// skipped and -1 is returned.
				while (index <= this.excelWorkbooks.Count)
				{
					// Matches by name, e.g. with three open workbooks and the second one active,
					// the loop returns 2.
					if (this.excelWorkbooks[index].Name == this.excelApplication.ActiveWorkbook.Name)
					{
						// アクティブなワークブックを見つけた場合は、そのインデックスを返す
						return index;
					}

					index++;
				}

				// ワークブックの数を超えた場合は、アクティブなワークブックは
				// 見つからなかった
				return -1;
			}
		}

        #endregion
	}
}
