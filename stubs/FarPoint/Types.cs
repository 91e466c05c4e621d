// A plain stand-in for FarPoint Spread for Windows Forms, not the product: the enums, skins,
// print settings and cell types Velmeren.FormControl names. Skins and print settings are only kept.
using System;
using System.Drawing;

namespace FarPoint.Excel
{
    [Flags]
    public enum ExcelSaveFlags { NoFlagsSet = 0, SaveAsViewed = 1, UseOOXMLFormat = 2, SaveAsFiltered = 4 }
}

namespace FarPoint.Win
{
    public enum VisualStyles { Auto, On, Off }

    public class Border { }

    public class LineBorder : Border
    {
        public LineBorder(Color color) { this.Color = color; }
        public Color Color { get; }
    }
}

namespace FarPoint.Win.Spread.CellType
{
    public interface ICellType { }
    public interface IShrinkToFitSupport { bool ShrinkToFit { get; } }
    public interface IWordWrapSupport { bool WordWrap { get; } }
    public class NumberCellType : ICellType { }
    public class CurrencyCellType : ICellType { }
    public class PercentCellType : ICellType { }

    public class TextCellType : ICellType, IShrinkToFitSupport, IWordWrapSupport
    {
        public bool ShrinkToFit { get; set; }
        public bool WordWrap { get; set; }
    }
}

namespace FarPoint.Win.Spread
{
    public enum ScrollBarPolicy { AsNeeded, Always, Never }
    public enum SortIndicator { None, Ascending, Descending }
    public enum OperationMode { Normal, ReadOnly }
    [Flags]
    public enum ClipboardCopyOptions { None = 0, ColumnHeaders = 1, RowHeaders = 2 }
    public enum VerticalPosition { Top, Center, Bottom, Nearest }
    public enum HorizontalPosition { Left, Center, Right, Nearest }
    [Flags]
    public enum TextFileFlags { None = 0, AsViewed = 1 }
    public enum IncludeHeaders { None, ColumnHeadersCustomOnly }
    public enum CellHorizontalAlignment { General, Left, Center, Right }
    public enum CellVerticalAlignment { General, Top, Center, Bottom }
    public enum PrintOrientation { Auto, Portrait, Landscape }
    public enum PrintHeader { Show, Hide, OnAllPages }

    /// <summary>Colours, alignment and border of a cell, a row or a default style.</summary>
    public class StyleInfo
    {
        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }
        public CellHorizontalAlignment HorizontalAlignment { get; set; }
        public CellVerticalAlignment VerticalAlignment { get; set; }
        public VisualStyles VisualStyles { get; set; }
        public Border Border { get; set; }
        internal StyleInfo Copy() { return (StyleInfo)this.MemberwiseClone(); }
    }

    public class NamedStyle
    {
        /// <summary>
        /// The constructor arguments are dropped in this stub, unlike Spread, where a named style
        /// keeps its name, its parent and its style.
        /// </summary>
        public NamedStyle(string name, string parent, StyleInfo style) { }
    }

    public interface IInterfaceRenderer { }
    public interface IScrollBarRenderer { }
    public interface IFocusIndicatorRenderer { }
    public interface ISelectionRenderer { }
    public class EnhancedInterfaceRenderer : IInterfaceRenderer { }
    public class EnhancedScrollBarRenderer : IScrollBarRenderer { }
    public class DefaultSelectionRenderer : ISelectionRenderer { }
    /// <summary>
    /// The colour and the thickness are ignored in this stub, and no focus indicator is drawn.
    /// </summary>
    public class SolidFocusIndicatorRenderer : IFocusIndicatorRenderer { public SolidFocusIndicatorRenderer(Color color, int thickness) { } }

    /// <summary>A named skin; this stand-in paints plainly whatever skin is applied.</summary>
    public class SpreadSkin
    {
        public SpreadSkin(SpreadSkin skin) { this.Name = skin?.Name; }
        public SpreadSkin(string name, IInterfaceRenderer ir, IScrollBarRenderer sr, IFocusIndicatorRenderer fr, ISelectionRenderer selr,
            NamedStyle defaultStyle, NamedStyle columnHeader, NamedStyle rowHeader, NamedStyle corner) { this.Name = name; }
        public string Name { get; }
        /// <summary>
        /// In this stub, applying a skin only repaints the control, unlike Spread, which sets the
        /// control's renderers and header and default styles from the skin.
        /// </summary>
        public void Apply(FpSpread spread) { spread.Invalidate(); }
    }

    public static class DefaultSpreadSkins
    {
        public static SpreadSkin Default { get { return new SpreadSkin("Default", null, null, null, null, null, null, null, null); } }
    }

    public class PrintMargin
    {
        public int Header { get; set; }
        public int Footer { get; set; }
        public int Top { get; set; }
        public int Left { get; set; }
        public int Right { get; set; }
        public int Bottom { get; set; }
    }

    public class PrintInfo
    {
        public PrintOrientation Orientation { get; set; }
        public PrintMargin Margin { get; } = new PrintMargin();
        public string Header { get; set; }
        public string Footer { get; set; }
        public bool ShowColor { get; set; }
        public PrintHeader ShowColumnHeader { get; set; }
        public PrintHeader ShowRowHeader { get; set; }
        public int SmartPrintPagesTall { get; set; }
        public int SmartPrintPagesWide { get; set; }
        public bool UseSmartPrint { get; set; }
    }
}
