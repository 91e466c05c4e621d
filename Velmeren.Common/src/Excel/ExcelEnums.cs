/*
 * Defines the enumerations used by the Excel helpers. Most of them mirror the Excel and Office
 * object-model constants of the same names, and each member carries that constant's numeric value,
 * so a cast to int gives the number Excel expects. PictureSize and PictureAlignment are this
 * library's own options and use small sequential values.
 */
using System;

namespace Velmeren.Common.Excel
{
    /// <summary>
    /// Values 0 to 4 are given explicitly, so a stored int outside that range matches no member.
    /// </summary>
    public enum PictureSize
    {
        /// <summary>
        /// 実寸
        /// </summary>
        Original = 0,
        /// <summary>
        /// ドキュメント枠に合わせる
        /// </summary>
        CellFit = 1,
        /// <summary>
        /// ドキュメント枠に合わせる（ドキュメント内）
        /// </summary>
        CellFitInside = 2,
        /// <summary>
        /// ドキュメント枠に合わせる（アスペクト比維持）
        /// </summary>
        CellFitKeepAspectRatio = 3,
        /// <summary>
        /// ドキュメント枠に合わせる（アスペクト比維持、ドキュメント内）
        /// </summary>
        CellFitInsideKeepAspectRatio = 4
    }

    public enum XlCellType
    {
        /// <summary>
        /// The values are Excel's own constants rather than a sequence, which is why large negative
        /// numbers sit beside small positive ones.
        /// </summary>
        SameValidation = -4175,
        AllValidation = -4174,
        SameFormatConditions = -4173,
        AllFormatConditions = -4172,
        /// <summary>
        /// Comments and Formulas share -4144 and -4123 with the same-named members of XlFindLookIn.
        /// </summary>
        Comments = -4144,
        Formulas = -4123,
        Constants = 2,
        Blanks = 4,
        LastCell = 11,
        Visible = 12
    }

    public enum XlDirection
    {
        Up = -4162,
        ToRight = -4161,
        ToLeft = -4159,
        Down = -4121
    }

    public enum MsoTriState
    {
        msoTriStateToggle = -3,
        msoTriStateMixed = -2,
        /// <summary>
        /// msoTrue is -1, following the COM boolean convention; msoCTrue is the separate value 1,
        /// so comparing to 1 does not test for msoTrue.
        /// </summary>
        msoTrue = -1,
        msoFalse = 0,
        msoCTrue = 1
    }

    public enum XlVAlign
    {
        Top = -4160,
        Justify = -4130,
        Distributed = -4117,
        Center = -4108,
        Bottom = -4107
    }

    public enum XlHAlign
    {
        Right = -4152,
        Left = -4131,
        /// <summary>
        /// Justify, Distributed and Center have the same values here as in XlVAlign, so one number
        /// serves either alignment axis.
        /// </summary>
        Justify = -4130,
        Distributed = -4117,
        Center = -4108,
        General = 1,
        Fill = 5,
        CenterAcrossSelection = 7
    }

    public enum XlUnderlineStyle
    {
        /// <summary>
        /// -4142 is the value for the none setting here and also in XlColorIndex, XlLineStyle and
        /// XlPattern.
        /// </summary>
        None = -4142,
        Double = -4119,
        Single = 2,
        DoubleAccounting = 5
    }

    public enum XlColorIndex
    {
        xlColorIndexAutomatic = -4105,
        xlColorIndexNone = -4142
    }

    public enum XlBorderWeight
    {
        Medium = -4138,
        Hairline = 1,
        Thin = 2,
        Thick = 4
    }

    public enum XlLookAt
    {
        xlWhole = 1,
        xlPart = 2
    }

    public enum XlSearchDirection
    {
        xlNext = 1,
        xlPrevious = 2
    }

    public enum XlSaveConflictResolution
    {
        xlUserResolution = 1,
        xlLocalSessionChanges = 2,
        xlOtherSessionChanges = 3
    }

    public enum XlSaveAsAccessMode
    {
        xlNoChange = 1,
        xlShared = 2,
        xlExclusive = 3
    }

    public enum XlFixedFormatType
    {
        PDF = 0,
        XPS = 1
    }

    public enum XlFixedFormatQuality
    {
        Standard = 0,
        Minimum = 1
    }

    public enum XlWindowState
    {
        xlMaximized = -4137,
        xlMinimized = -4140,
        xlNormal = -4143
    }

    public enum XlWindowView
    {
        xlNormalView = 1,
        xlPageBreakPreview = 2,
        xlPageLayoutView = 3
    }

    public enum XlSearchOrder
    {
        xlByRows = 1,
        xlByColumns = 2
    }

    public enum XlBuiltInDialog
    {
        /// <summary>
        /// Only the print dialog is defined.
        /// </summary>
        DialogPrint = 8
    }

    public enum XlFindLookIn
    {
        xlValues = -4163,
        xlComments = -4144,
        xlFormulas = -4123
    }

    public enum XlWBATemplate
    {
        xlWBATChart = -4109,
        xlWBATExcel4IntlMacroSheet = 4,
        xlWBATExcel4MacroSheet = 3,
        xlWBATWorksheet = -4167
    }

    public enum XlUpdateLinks
    {
        xlNotUpdate = 0,
        /// <summary>
        /// Only 0 and 3 are named, so casting any other int gives an unnamed value.
        /// </summary>
        xlUpdate = 3,
    }

    public enum XlCorruptLoad
    {
        xlNormalLoad = 0,
        xlRepairFile = 1,
        xlExtractData = 2
    }

    public enum XlFormat
    {
        xlTab = 1,
        xlComma = 2,
        xlSpace = 3,
        xlSemicolon = 4,
        xlNone = 5,
        xlCustomCharacter = 6
    }

    public enum XlPlatform
    {
        xlMacintosh = 1,
        xlMSDOS = 3,
        /// <summary>
        /// Values are explicit, so listing xlWindows after xlMSDOS does not change them.
        /// </summary>
        xlWindows = 2
    }

    /// <summary>
    /// 画像の配置
    /// </summary>
    public enum PictureAlignment
    {
        /// <summary>
        /// No explicit values: members count from 0 in row-major order, so value / 3 gives the row
        /// and value % 3 the column; e.g. MiddleRight is 5, which is row 1, column 2.
        /// </summary>
        TopLeft,
        TopCenter,
        TopRight,
        MiddleLeft,
        MiddleCenter,
        MiddleRight,
        BottomLeft,
        BottomCenter,
        BottomRight
    }

    public enum XlFileFormat
    {
        /// <summary>
        /// xlWorkbookNormal is -4143, the same number as XlWindowState.xlNormal; only the enum type
        /// tells them apart.
        /// </summary>
        xlWorkbookNormal = -4143,
        xlCSV = 6,
        xlTemplate = 17,
        xlTextWindows = 20,
        xlUnicodeText = 42,
        xlHtml = 44,
        xlXMLSpreadsheet = 46,
        xlExcel12 = 50,
        xlOpenXMLWorkbook = 51,
        xlOpenXMLWorkbookMacroEnabled = 52,
        xlOpenXMLTemplate = 54,
        xlExcel8 = 56,
        xlOpenDocumentSpreadsheet = 60
    }

    public enum XlBordersIndex
    {
        /// <summary>
        /// Border indexes run contiguously from 5 to 12, so a loop over 5..12 visits every member.
        /// </summary>
        xlDiagonalDown = 5,
        xlDiagonalUp = 6,
        xlEdgeLeft = 7,
        xlEdgeTop = 8,
        xlEdgeBottom = 9,
        xlEdgeRight = 10,
        xlInsideVertical = 11,
        xlInsideHorizontal = 12
    }

    public enum XlLineStyle
    {
        xlLineStyleNone = -4142,
        xlDouble = -4119,
        xlDot = -4118,
        xlDash = -4115,
        xlContinuous = 1,
        xlDashDot = 4,
        xlDashDotDot = 5,
        xlSlantDashDot = 13
    }

    public enum XlPattern
    {
        xlPatternVertical = -4166,
        xlPatternUp = -4162,
        xlPatternNone = -4142,
        xlPatternHorizontal = -4128,
        xlPatternGray75 = -4126,
        xlPatternGray50 = -4125,
        xlPatternGray25 = -4124,
        xlPatternDown = -4121,
        xlPatternAutomatic = -4105,
        xlPatternSolid = 1,
        xlPatternChecker = 9,
        xlPatternSemiGray75 = 10,
        xlPatternLightHorizontal = 11,
        xlPatternLightVertical = 12,
        xlPatternLightDown = 13,
        xlPatternLightUp = 14,
        xlPatternGrid = 15,
        xlPatternCrissCross = 16,
        xlPatternGray16 = 17,
        xlPatternGray8 = 18
    }
}
