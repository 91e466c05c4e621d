using System;
using log4net;
using Velmeren.Common.Exception;


namespace Velmeren.Common.Excel
{
    public partial class ExcelOperation : IDisposable
    {
        #region Properties

        /// <summary>
        /// Gets active Excel workbook name
        /// </summary>
        public string ActiveWorkbookName
        {
            get
            {
                if (this.excelWorkbook == null)
                {
                    return null;
                }
                else
                {
                    return this.excelWorkbook.Name;
                }
            }
        }

        /// <summary>
        /// Gets active Excel worksheet index
        /// </summary>
        public int ActiveSheetIndex
        {
            get
            {
                if (this.excelSheet == null)
                {
                    return -1;
                }
                else
                {
                    // Index comes back through dynamic binding as an object, so it is converted
                    // through IConvertible rather than cast; -1 above means no sheet is active.
                    return ((IConvertible)this.excelSheet.Index).ToInt32(null);
                }
            }
        }

        /// <summary>
        /// Gets active Excel worksheet name
        /// </summary>
        public string ActiveSheetName
        {
            get
            {
                if (this.excelSheet == null)
                {
                    return null;
                }
                else
                {
                    return this.excelSheet.Name;
                }
            }
        }

        /// <summary>
        /// Gets/Sets active Excel workbook view
        /// </summary>
        public XlWindowView ActiveWindowView
        {
            get
            {
                // ActiveWindow is read on the application, so this throws if Run has not been
                // called; a view number outside XlWindowView falls back to normal view instead of
                // returning an undefined enum value.
                int value = this.excelApplication.ActiveWindow.View;
                if (Enum.IsDefined(typeof(XlWindowView), value))
                {
                    return (XlWindowView)value;
                }
                else
                {
                    return XlWindowView.xlNormalView;
                }
            }

            set
            {
                this.excelApplication.ActiveWindow.View = (int)value;
            }
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Launches Excel application.
        /// </summary>
        protected virtual void Run()
        {
            // Any failure to resolve or create the COM class is reported as ExcelNotInstalled,
            // with the original exception kept as the inner one.
            try
            {
                // launch Excel application and retrieve the new instance
                this.excelApplication = Microsoft.VisualBasic.Interaction.CreateObject(ExcelProgramID);
            }
            catch (System.Exception ex)
            {
                throw new VelmerenCommonException("ExcelNotInstalled", ex);
            }
            // hide the Excel window
            this.Visible = false;
            // set to no display alerts
            this.DisplayAlerts = false;
            // retrieve the Excel Workbooks instance
            this.excelWorkbooks = this.excelApplication.Workbooks;
        }

        #endregion

        #region Open Methods

        /// <summary>
        /// Create an Excel workbook based on preset template and open the created excel workbook
        /// </summary>
        public virtual void Open()
        {
            // The template is copied before opening, so the workbook edited is the copy at
            // outputPath and the template stays untouched; an existing file at outputPath is
            // handled by CopyFile. When template and output are the same file, it is opened in
            // place and nothing is copied.
            if (!string.IsNullOrEmpty(this.outputPath))
            {
                if (!this.IsSameTemplateAndOutput)
                {
                    this.CopyFile(this.templatePath, this.outputPath);
                }
                this.Open(this.outputPath);
            }
            else
            {
                throw new VelmerenCommonException("OutputPathNotSpecified");
            }
        }

        /// <summary>
        /// Open the specified Excel workbook.
        /// </summary>
        public virtual void Open(string fileName)
        {
            // Null, empty and whitespace-only names are rejected before Excel is started, so a bad
            // argument never launches a process.
            if (string.IsNullOrWhiteSpace(fileName))
            {
                throw new VelmerenCommonException("OpenExcelFileNotSpecified");
            }
            if (this.IsClosed)
            {
                this.Run();
            }
            this.excelWorkbooks.Open(fileName);
            // Runs only after Excel has opened the file, so the workbook and sheet it picks up
            // belong to this file.
            this.InitializeWorkbook();
        }


        /// <summary>
        /// Open the specified Excel workbook with the specified password.
        /// </summary>
        public void Open(string fileName, string password)
        {
            if (string.IsNullOrWhiteSpace(fileName))
            {
                throw new VelmerenCommonException("OpenExcelFileNotSpecified");
            }

            if (this.IsClosed)
            {
                this.Run();
            }
            // Type.Missing fills the skipped positional COM parameters, so the password lands in
            // the fifth slot, the open password.
            this.excelWorkbooks.Open(fileName, Type.Missing, Type.Missing, Type.Missing, password);
            this.InitializeWorkbook();
        }

        /// <summary>
        /// Open the specified Excel workbook with the specified password and writeResPassword.
        /// </summary>
        public void Open(string fileName, string password, string writeResPassword)
        {
            if (string.IsNullOrWhiteSpace(fileName))
            {
                throw new VelmerenCommonException("OpenExcelFileNotSpecified");
            }

            if (this.IsClosed)
            {
                this.Run();
            }
            // The sixth slot is the write-reservation password, needed to open a write-protected
            // file for editing.
            this.excelWorkbooks.Open(fileName, Type.Missing, Type.Missing, Type.Missing, password, writeResPassword);
            this.InitializeWorkbook();

        }


        /// <summary>
        /// Open the specified Excel workbook with the specified parameters.
        /// </summary>
        public void Open(string fileName, XlUpdateLinks updateLinks, string readOnly, XlFormat format,
          string password, string writeResPassword, bool ignoreReadOnlyRecommended, XlPlatform origin, string delimiter,
          bool editable, bool notify, int? converter, bool addToMru, XlCorruptLoad corruptLoad)
        {
            if (string.IsNullOrWhiteSpace(fileName))
            {
                throw new VelmerenCommonException("OpenExcelFileNotSpecified");
            }

            if (this.IsClosed)
            {
                this.Run();
            }
            // Type.Missing stands in for the fourteenth positional argument, which this overload
            // does not expose; corruptLoad must stay fifteenth.
            this.excelWorkbooks.Open(fileName, updateLinks, readOnly, format, password, writeResPassword, ignoreReadOnlyRecommended,
                                            origin, delimiter, editable, notify, converter, addToMru, Type.Missing, corruptLoad);
            this.InitializeWorkbook();
        }


        #endregion
    }
}
