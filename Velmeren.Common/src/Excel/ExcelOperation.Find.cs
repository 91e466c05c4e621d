/*
 * Adds pictures to the sheet and searches its cells through the Excel interop Find method,
 * registering each COM object with a ComStack that is disposed when the call ends. The FindValue
 * and FindAllValue overloads forward to Find or FindAll.
 */
using System;
using System.Collections.Generic;

namespace Velmeren.Common.Excel
{
    #region   ExcelOperation 외부를 이용하는 모듈
    public partial class ExcelOperation : IDisposable
    {
        #region Global Variable Zone

        #endregion

        public void AddPicture(string path, MsoTriState linkToFile, MsoTriState saveWithDocument, double left, double top)
        {
            using (ComStack com = new ComStack())
            {
                // Width and height of -1 keep the picture's own size, and the two Scale calls with
                // msoTrue then set it to 100% of that original size.
                var picture = com.Add(excelSheet.Shapes).AddPicture(path, linkToFile, saveWithDocument, left, top, -1f, -1f);
                picture.ScaleHeight(1f, MsoTriState.msoTrue);
                picture.ScaleWidth(1f, MsoTriState.msoTrue);
            }
        }

        public ExcelCell FindValue(Object what, XlLookAt lookAt = XlLookAt.xlWhole, XlSearchOrder searchOrder = XlSearchOrder.xlByRows, XlSearchDirection searchDirection = XlSearchDirection.xlNext)
        {
            // Searching formulas matches a constant cell by its entered value but a formula cell
            // by its formula text, not its result.
            return Find(what, XlFindLookIn.xlFormulas, lookAt, searchOrder, searchDirection, false, false, false);
        }
        public ExcelCell FindValue(Object what, XlLookAt lookAt, XlSearchOrder searchOrder, XlSearchDirection searchDirection, bool matchCase, bool matchByte, bool searchFormat)
        {
            return Find(what, XlFindLookIn.xlFormulas, lookAt, searchOrder, searchDirection, matchCase, matchByte, searchFormat);
        }
        public ExcelCell Find(Object what, XlFindLookIn findLookIn, XlLookAt lookAt, XlSearchOrder searchOrder, XlSearchDirection searchDirection, bool matchCase, bool matchByte, bool searchFormat)
        {
            using (ComStack com = new ComStack())
            {
                // Type.Missing leaves After unset, so the search starts after the sheet's top-left
                // cell.
                return createExcelCell(com,
                     com.Add(com.Add(excelSheet.Cells).Find(what, Type.Missing, findLookIn, lookAt, searchOrder, searchDirection, matchCase, matchByte, searchFormat)));
            }
        }

        /// <summary>
        /// Defaults to whole-cell, case-insensitive matching against formulas.
        /// </summary>
        public List<ExcelCell> FindAllValue(Object what, XlLookAt lookAt = XlLookAt.xlWhole)
        {
            return FindAll(what, XlFindLookIn.xlFormulas, lookAt, false, false, false);
        }
        /// <summary>
        /// Unlike FindValue, this overload lets the caller choose where to look.
        /// </summary>
        public List<ExcelCell> FindAllValue(Object what, XlFindLookIn findLookIn, XlLookAt lookAt, bool matchCase, bool matchByte, bool searchFormat)
        {
            return FindAll(what, findLookIn, lookAt, matchCase, matchByte, searchFormat);
        }
    }
    #endregion
}
