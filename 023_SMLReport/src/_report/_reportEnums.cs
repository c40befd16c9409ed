using System;

namespace SMLReport._report
{
    /// <summary>
    /// Lines drawn around an object, a column or a cell. The reports combine edges with |, and
    /// several spellings name the same set of edges.
    /// </summary>
    [Flags]
    public enum _columnBorder
    {
        None = 0,
        none = None,
        _none = None,
        Left = 1,
        left = Left,
        Right = 2,
        right = Right,
        Top = 4,
        top = Top,
        _top = Top,
        Bottom = 8,
        bottom = Bottom,
        _bottom = Bottom,
        TopBottom = Top | Bottom,
        topBottom = TopBottom,
        topbottom = TopBottom,
        bottomTop = TopBottom,
        bottomRight = Bottom | Right,
        rightbottom = bottomRight,
        RightTop = Right | Top,
        leftRight = Left | Right,
        leftright = leftRight,
        LeftRightTop = Left | Right | Top,
        leftrightbottom = Left | Right | Bottom,
        /// <summary>Left and bottom edges: the right edge is left empty.</summary>
        rightEmpty = Left | Bottom,
        All = Left | Right | Top | Bottom,
        all = All,
        allBorder = All,
        Solid = All,
        /// <summary>A rounded frame around the object.</summary>
        Circle = 16
    }

    /// <summary>
    /// Text alignment inside a cell. Default takes the alignment of the template column.
    /// </summary>
    public enum _cellAlign
    {
        Default = 0,
        _default = Default,
        Left = 1,
        left = Left,
        _left = Left,
        alLeft = Left,
        DocDate = Left,
        Right = 2,
        right = Right,
        _right = Right,
        alRight = Right,
        Currency = Right,
        Center = 3,
        center = Center,
        _center = Center,
        alCenter = Center
    }

    /// <summary>
    /// What a cell holds. SubFooterSummaryFromPreviousIndex marks a subtotal cell: left empty by
    /// the report, the engine fills it with the sum of the rows above it.
    /// </summary>
    public enum _cellType
    {
        Text = 0,
        text = Text,
        _text = Text,
        String = Text,
        None = Text,
        normal = Text,
        standard = Text,
        data = Text,
        Number = 1,
        _number = Number,
        Float = Number,
        Money = Number,
        underline = 2,
        SubFooterSummaryFromPreviousIndex = 3
    }

    /// <summary>
    /// Kind of an object: header objects head every page, footers close every page above the page
    /// footers at the foot of the sheet; the other kinds are rows (templates in _objectList, data
    /// in _objectDataList). Table rows draw a line around every cell.
    /// </summary>
    public enum _objectType
    {
        Row = 0,
        row = Row,
        _row = Row,
        data = Row,
        Line = 1,
        Text = 2,
        text = Text,
        Table = 3,
        Header = 4,
        header = Header,
        _header = Header,
        Footer = 5,
        _footer = Footer,
        pageFooter = 6
    }

    /// <summary>
    /// How a build ends: _export writes the rows to a text file as well; every other value shows
    /// the pages on screen.
    /// </summary>
    public enum _reportType
    {
        Default = 0,
        Standard = Default,
        Screen = Default,
        Continuse = Default,
        show = Default,
        ShowDialog = Default,
        viewReport = Default,
        viewBuildReport = Default,
        detail = Default,
        ReportAndShowConditionPerPage = Default,
        _export = 1
    }

    /// <summary>
    /// Place holders that a report puts into a header or footer text; the painter puts the page
    /// number and the page count in their place on each page.
    /// </summary>
    public static class _reportValueDefault
    {
        public const string _pageNumber = "&page_number&";
        public const string _pageTotal = "&page_total&";
    }
}
