using System;
using System.Collections;
using System.Drawing;

namespace SMLReport._report
{
    /// <summary>
    /// One object of a report: a header or footer block, a row template (in _view._objectList) or a
    /// data row (in _view._objectDataList). Its columns are _columnListType (template columns and
    /// columns holding fixed cells) or _columnDataListType (the cells of a data row). Positions and
    /// sizes are in hundredths of an inch inside the printable area of the page.
    /// </summary>
    public class _objectListType
    {
        public ArrayList _columnList = new ArrayList();
        public _objectType _type = _objectType.Row;
        /// <summary>On a row template: print the template's column titles at the top of each page.</summary>
        public bool _show = true;
        /// <summary>Rank of a row: a subtotal cell adds the rows of lower rank above it.</summary>
        public int _level;
        public _columnBorder _border = _columnBorder.None;
        /// <summary>On a row template: false keeps its column titles off the page heading.</summary>
        public bool _showTitle = true;
        /// <summary>On a data row: the next row starts a new page.</summary>
        public bool _pageBreak;
        public Point _position;
        public Size _size;
        /// <summary>Running x of a caller that places its columns itself.</summary>
        public float currentXPosition;
        /// <summary>
        /// Block of the page the object was declared for (Header, Footer, pageFooter, or Row for a
        /// row template), set from the _getXxxObject method that added it; null goes by _type.
        /// </summary>
        internal _objectType? _block;

        /// <summary>
        /// Height of the row: the tallest cell of its columns, each measured at its own width.
        /// </summary>
        public float calcHeight(Graphics graphics)
        {
            float __height = 0;
            foreach (object __column in this._columnList)
            {
                _columnListType __col = __column as _columnListType;
                if (__col == null || __col._cellList == null)
                {
                    continue;
                }
                foreach (object __cell in __col._cellList)
                {
                    _cellListType __c = __cell as _cellListType;
                    if (__c != null)
                    {
                        __height = Math.Max(__height, __c.cellSize(graphics).Height);
                    }
                }
            }
            return __height;
        }

        /// <summary>A copy with its own columns and cells, so one page can change it without touching another.</summary>
        internal _objectListType _clone()
        {
            _objectListType __result = (_objectListType)this.MemberwiseClone();
            __result._columnList = new ArrayList();
            foreach (object __column in this._columnList)
            {
                if (__column is _columnListType)
                {
                    __result._columnList.Add(((_columnListType)__column)._clone());
                }
                else if (__column is _columnDataListType)
                {
                    __result._columnList.Add(((_columnDataListType)__column)._clone());
                }
            }
            return __result;
        }
    }

    /// <summary>
    /// A column of a template or of a header/footer object. On a template _title is the heading
    /// printed at the top of each page; on a header/footer it holds the fixed cells in _cellList.
    /// </summary>
    public class _columnListType
    {
        public ArrayList _cellList = new ArrayList();
        /// <summary>Width in percent of the printable width, as given to _addColumn.</summary>
        public float _widthPercent;
        /// <summary>Width in hundredths of an inch.</summary>
        public float _width;
        public float _height;
        public Point _position;
        public bool _show = true;
        /// <summary>Lines around the column in its own row (the heading for a template).</summary>
        public _columnBorder _border = _columnBorder.None;
        /// <summary>Lines around the data cells made from this template column.</summary>
        public _columnBorder _cellBorder = _columnBorder.None;
        public Color _borderColor = Color.Black;
        public string _fieldName = "";
        public string _title = "";
        public string _resource = "";
        public string _text = "";
        public _cellAlign _align = _cellAlign.Default;
        public bool _showTitle = true;
        public Font _columnHeadFont;

        internal _columnListType _clone()
        {
            _columnListType __result = (_columnListType)this.MemberwiseClone();
            __result._cellList = new ArrayList();
            foreach (object __cell in this._cellList)
            {
                __result._cellList.Add(((_cellListType)__cell)._clone());
            }
            return __result;
        }
    }

    /// <summary>A fixed text of a header, footer or cell object, on line _line of its object.</summary>
    public class _cellListType
    {
        public string _text = "";
        public Font _font;
        public Point _position;
        public float _width;
        public _cellAlign _alignCell = _cellAlign.Left;
        public _cellType _type = _cellType.Text;
        public bool _show = true;
        public float _line;
        public SizeF _size;

        /// <summary>Measures the text at the cell's width (one line when the width is not set).</summary>
        public SizeF cellSize(Graphics graphics)
        {
            Font __font = this._font ?? SystemFonts.DefaultFont;
            string __text = string.IsNullOrEmpty(this._text) ? " " : this._text;
            this._size = (this._width > 0)
                ? graphics.MeasureString(__text, __font, new SizeF(this._width, 100000f))
                : graphics.MeasureString(__text, __font);
            return this._size;
        }

        internal _cellListType _clone()
        {
            return (_cellListType)this.MemberwiseClone();
        }
    }

    /// <summary>A cell of a data row, made by _createEmtryColumn and filled by _addDataColumn.</summary>
    public class _columnDataListType
    {
        public string _text = "";
        public Font _font;
        public _cellAlign _align = _cellAlign.Default;
        public float _indent;
        public _columnBorder _border = _columnBorder.None;
        public _cellType _type = _cellType.Text;
        public Color _color = Color.Black;
        /// <summary>Cut the text to one line of the column's width instead of wrapping it.</summary>
        public bool _fit;
        public float _widthPercent;
        public float _width;
        public float _x;

        internal _columnDataListType _clone()
        {
            return (_columnDataListType)this.MemberwiseClone();
        }
    }

    /// <summary>One page: its objects in drawing order (headers, column headings, rows, footers, page footers).</summary>
    public class _pageListType
    {
        public ArrayList _objectList = new ArrayList();
        /// <summary>Draw a line under the last row of the page.</summary>
        public bool _drawFooterLineBottomPage = true;
        /// <summary>Running y of a caller that lays its rows out itself.</summary>
        public float CurrentYPointer;
        /// <summary>True when the engine placed the objects; pages built by a caller are drawn top down in list order.</summary>
        internal bool _positioned;
    }
}
