/*
 * Builds, shows, prints and exports paged reports. A build empties the shared object, row and page
 * lists, runs the data load on a worker thread while pumping UI messages, and fills blank subtotal
 * cells by summing upward. It then lays the rows out into pages sized from the page setup's
 * printable area, in hundredths of an inch. _buildReport fixes the order: load, then
 * _buildReportNow (_sumSubFooter, _layoutPages), then page 0 and, for an export build, the text
 * file. Layout writes positions and sizes into the _objectListType objects that _paper shows and
 * that _print hands to _paper._drawPage.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace SMLReport._report
{
    /// <summary>
    /// Handler type of the data load. _runLoad invokes it on a worker thread, so a handler may
    /// reach controls only through _progessBarValue and _processMessage, which marshal to the UI
    /// thread. It must set _loadDataByThreadSuccess to true, or the build stops after loading.
    /// </summary>
    public delegate void LoadDataByThreadEventHandle();
    /// <summary>
    /// Raised by _finishPage once a page holds its rows, footers and page footers and has been
    /// added to _pageList; pageNumber is the new page count, so 1 for the first page.
    /// </summary>
    public delegate void BeforeBuildNextPageEventHandler(int pageNumber, _pageListType page);

    /// <summary>
    /// Report builder and viewer. A report declares its objects with _addObject/_addColumn/_addCell,
    /// its rows with _createEmtryColumn/_addDataColumn, and _buildReport runs the data load, lays
    /// the rows out into pages of the page setup's printable area (hundredths of an inch), shows
    /// them page by page in _paper, prints them through a PrintDocument and exports them to text.
    /// </summary>
    public class _view : UserControl
    {
        /// <summary>
        /// Report objects of a build: headers, footers, page footers and row templates, in the
        /// order added; each shown row template yields one heading row, stacked in this order.
        /// </summary>
        public ArrayList _objectList = new ArrayList();
        /// <summary>
        /// Rows in print order, either data rows or cell objects laid out like headers;
        /// _sumSubFooter, _layoutPages and _exportText all read it top to bottom.
        /// </summary>
        public ArrayList _objectDataList = new ArrayList();
        /// <summary>
        /// Pages made by _layoutPages; emptied at the start of every build.
        /// </summary>
        public ArrayList _pageList = new ArrayList();
        /// <summary>
        /// Font used wherever a cell or row has none, and the height given to line numbers no cell
        /// uses.
        /// </summary>
        public Font _fontStandard = new Font("Tahoma", 8f);
        public Font _fontHeader1 = new Font("Tahoma", 12f, FontStyle.Bold);
        public Font _fontHeader2 = new Font("Tahoma", 10f, FontStyle.Bold);
        /// <summary>
        /// Its PageSettings give paper size, margins and orientation to _printableSize and are
        /// copied into each print document.
        /// </summary>
        public PageSetupDialog _pageSetupDialog = new PageSetupDialog();
        /// <summary>
        /// Cleared before each load; _runLoad only ever sets it false, so the handler has to set it
        /// true. With no handler attached, _buildReport sets it itself.
        /// </summary>
        public bool _loadDataByThreadSuccess;
        /// <summary>
        /// True once _buildReportNow has finished; the export at the end of an export build waits
        /// for it.
        /// </summary>
        public bool _buildReportSuccess;
        /// <summary>
        /// Receives this view in its constructor and is docked to fill the space under the tool
        /// strip.
        /// </summary>
        public _paperView _paper;
        /// <summary>
        /// Public and not wired here; the owner attaches Click handlers to this button and to
        /// _buttonClose.
        /// </summary>
        public ToolStripButton _buttonCondition;
        public ToolStripButton _buttonClose;
        /// <summary>
        /// Raised once per build by _runLoad; with no handler the load counts as successful.
        /// </summary>
        public event LoadDataByThreadEventHandle _loadDataByThread;
        public event BeforeBuildNextPageEventHandler _beforeBuildNextPage;

        /// <summary>The report that owns this view; it supplies the objects and rows of a build.</summary>
        internal _viewReport _report;
        /// <summary>
        /// Type of the last build; the page setup button rebuilds with it, so after an export build
        /// it exports again.
        /// </summary>
        internal _reportType _lastReportType = _reportType.Default;
        /// <summary>File that an export writes; empty asks the user for one.</summary>
        internal string _exportFileName = "";

        private ToolStrip _toolStrip;
        private ToolStripButton _buttonPrint;
        private ToolStripButton _buttonPageSetup;
        private ToolStripButton _buttonExport;
        private ToolStripButton _buttonFirst;
        private ToolStripButton _buttonPrevious;
        private ToolStripButton _buttonNext;
        private ToolStripButton _buttonLast;
        private ToolStripLabel _labelPage;
        private ToolStripProgressBar _progressBar;
        private ToolStripLabel _labelMessage;
        /// <summary>
        /// Last value given to _progessBarValue, kept as given; only the bar's copy is limited.
        /// </summary>
        private int _progessBarValueData;
        private string _processMessageData = "";

        /// <summary>
        /// Hundredths of an inch: subtracted on both sides of a cell's text width, added once to a
        /// row's height and once below each heading row.
        /// </summary>
        private const float _cellPadding = 2f;

        public _view()
        {
            // A new PageSettings starts from the default printer's settings.
            this._pageSetupDialog.PageSettings = new PageSettings();
            this._paper = new _paperView(this);
            this._paper.Dock = DockStyle.Fill;
            this._toolStrip = new ToolStrip();
            this._toolStrip.Dock = DockStyle.Top;
            // The tool strip shows items in the order they are added, so these calls set the
            // button order; the page label sits between the previous and next buttons.
            this._buttonCondition = this._newButton("เงื่อนไข");
            this._buttonPrint = this._newButton("พิมพ์");
            this._buttonPageSetup = this._newButton("ตั้งหน้ากระดาษ");
            this._buttonExport = this._newButton("ส่งออก");
            this._buttonFirst = this._newButton("|<");
            this._buttonPrevious = this._newButton("<");
            this._labelPage = new ToolStripLabel("0/0");
            this._toolStrip.Items.Add(this._labelPage);
            this._buttonNext = this._newButton(">");
            this._buttonLast = this._newButton(">|");
            this._buttonClose = this._newButton("ปิด");
            this._progressBar = new ToolStripProgressBar();
            this._toolStrip.Items.Add(this._progressBar);
            this._labelMessage = new ToolStripLabel("");
            this._toolStrip.Items.Add(this._labelMessage);
            // With no controller, _print shows the printer dialog before printing.
            this._buttonPrint.Click += (s, e) => this._print(null);
            this._buttonPageSetup.Click += (s, e) =>
            {
                // A rebuild runs only when pages already exist; it repeats the whole load and
                // layout with the new paper size.
                if (this._pageSetupDialog.ShowDialog() == DialogResult.OK && this._pageList.Count > 0)
                {
                    this._buildReport(this._lastReportType);
                }
            };
            this._buttonExport.Click += (s, e) => this._export();
            // _showPage takes zero-based indexes, so the last page is Count - 1.
            this._buttonFirst.Click += (s, e) => this._paper._showPage(0);
            this._buttonPrevious.Click += (s, e) => this._paper._showPage(this._paper._pageCurrent - 1);
            this._buttonNext.Click += (s, e) => this._paper._showPage(this._paper._pageCurrent + 1);
            this._buttonLast.Click += (s, e) => this._paper._showPage(this._pageList.Count - 1);
            // The filling paper is added before the top-docked strip, so docking gives the strip
            // the top edge and the paper the rest.
            this.Controls.Add(this._paper);
            this.Controls.Add(this._toolStrip);
            this.Size = new Size(800, 600);
        }

        /// <summary>
        /// Creates a text-only button and appends it to the strip; the caller wires its Click.
        /// </summary>
        private ToolStripButton _newButton(string text)
        {
            ToolStripButton __button = new ToolStripButton(text);
            __button.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this._toolStrip.Items.Add(__button);
            return __button;
        }

        /// <summary>Progress of a build, 0 to 100, shown in the tool bar.</summary>
        public int _progessBarValue
        {
            get { return this._progessBarValueData; }
            set
            {
                this._progessBarValueData = value;
                // A ToolStripProgressBar rejects values outside 0..100 (its default range), so
                // only the displayed value is limited: 150 is stored but shows as 100.
                this._onUi(() => this._progressBar.Value = Math.Max(0, Math.Min(100, value)));
            }
        }

        /// <summary>Message of a build, shown in the tool bar.</summary>
        public string _processMessage
        {
            get { return this._processMessageData; }
            set
            {
                // null becomes "", so the getter never returns null.
                this._processMessageData = value ?? "";
                this._onUi(() => this._labelMessage.Text = this._processMessageData);
            }
        }

        /// <summary>
        /// Called from another thread, the action is posted with BeginInvoke and the caller does
        /// not wait. On the UI thread it runs at once. When another thread calls before the control
        /// has a handle, nothing runs.
        /// </summary>
        private void _onUi(Action action)
        {
            if (this.InvokeRequired && this.IsHandleCreated)
            {
                this.BeginInvoke(action);
            }
            else if (!this.InvokeRequired)
            {
                action();
            }
        }

        /// <summary>Shows "page/count" in the tool bar and enables the page buttons.</summary>
        internal void _showPageNumber(int page, int count)
        {
            // page is one-based: 1 of 3 disables first and previous and enables next and last, 3
            // of 3 does the reverse, and 0/0 disables all four.
            this._labelPage.Text = page.ToString() + "/" + count.ToString();
            this._buttonFirst.Enabled = page > 1;
            this._buttonPrevious.Enabled = page > 1;
            this._buttonNext.Enabled = page < count;
            this._buttonLast.Enabled = page < count;
        }

        // ----- objects of the report ------------------------------------------------------------

        /// <summary>Adds an object of the given kind to a list (_objectList or _objectDataList).</summary>
        /// <param name="show">On a row template: print its column titles in the page heading.</param>
        /// <param name="level">Rank of the row for subtotals (details 0, subtotal rows higher).</param>
        /// <param name="flag">Passed as true by every report; nothing depends on it.</param>
        /// <param name="border">Lines around the object (around the heading row for a template).</param>
        /// <param name="showTitle">False keeps a template's column titles off the page heading.</param>
        public _objectListType _addObject(ArrayList objectList, _objectType objectType, bool show = true, int level = 0, bool flag = true, _columnBorder border = _columnBorder.None, bool showTitle = true)
        {
            // The object is appended, so its place among the others of its list follows the order
            // of calls.
            _objectListType __object = new _objectListType();
            __object._type = objectType;
            __object._show = show;
            __object._level = level;
            __object._border = border;
            __object._showTitle = showTitle;
            objectList.Add(__object);
            return __object;
        }

        /// <summary>Adds a column of width percent of the printable width; returns its index.</summary>
        public int _addColumn(_objectListType objectList, float width, bool show = true, _columnBorder headBorder = _columnBorder.None, _columnBorder cellBorder = _columnBorder.None, string fieldName = "", string title = "", string resource = "", _cellAlign align = _cellAlign.Default, bool showTitle = true)
        {
            // width is a percentage of the printable width: 25 on a 727 wide area gives 181.75 at
            // layout. headBorder goes to the heading row and cellBorder to every data cell of the
            // column.
            _columnListType __column = new _columnListType();
            __column._widthPercent = width;
            __column._show = show;
            __column._border = headBorder;
            __column._cellBorder = cellBorder;
            // Null texts become "" so _findColumn and the heading can call string methods on them.
            __column._fieldName = fieldName ?? "";
            __column._title = title ?? "";
            __column._resource = resource ?? "";
            __column._align = align;
            __column._showTitle = showTitle;
            objectList._columnList.Add(__column);
            // The returned index is the one _addCell, _addDataColumn and _findColumn take for this
            // column.
            return objectList._columnList.Count - 1;
        }

        /// <summary>
        /// Places a fixed text in a column of a header, footer or cell object, on text line
        /// <paramref name="line"/>. Header objects share their lines, so line numbers count from
        /// the top of the page heading; footers likewise count from the top of the footer block.
        /// </summary>
        /// <param name="columnNumber">One-based column or -1; the column index decides.</param>
        public void _addCell(_objectListType objectList, int column, bool show, float line, float columnNumber, _cellType cellType, string text, _cellAlign align, Font font)
        {
            // The cell goes to the template column at index column; an index outside _columnList
            // makes the ArrayList throw.
            _cellListType __cell = new _cellListType();
            __cell._show = show;
            __cell._line = Math.Max(0f, line);
            __cell._type = cellType;
            __cell._text = text ?? "";
            __cell._alignCell = align;
            __cell._font = font;
            ((_columnListType)objectList._columnList[column])._cellList.Add(__cell);
        }

        /// <summary>Gives a data row one empty cell for each column of the template.</summary>
        public void _createEmtryColumn(_objectListType template, _objectListType row)
        {
            // Clearing first lets a row object be refilled for the next record. Each cell copies
            // the column's width, alignment and cell border, not its heading border.
            row._columnList.Clear();
            foreach (object __column in template._columnList)
            {
                _columnListType __templateColumn = (_columnListType)__column;
                _columnDataListType __data = new _columnDataListType();
                __data._widthPercent = __templateColumn._widthPercent;
                __data._align = __templateColumn._align;
                __data._border = __templateColumn._cellBorder;
                row._columnList.Add(__data);
            }
        }

        /// <summary>
        /// Fills cell <paramref name="column"/> of a data row. The cell takes its width, default
        /// alignment and lines from the template's column of that index; font null is _fontStandard.
        /// </summary>
        public void _addDataColumn(_objectListType template, _objectListType row, int column, string text, Font font = null, _cellAlign align = _cellAlign.Default, float indent = 0, _columnBorder border = _columnBorder.None, _cellType cellType = _cellType.Text)
        {
            // Text is drawn black and wrapped rather than fitted.
            this._addDataColumn(template, row, column, text, font, align, indent, border, cellType, Color.Black, false);
        }

        /// <summary>
        /// Same as the overload above but without a border argument, so only the template's cell
        /// border applies.
        /// </summary>
        public void _addDataColumn(_objectListType template, _objectListType row, int column, string text, Font font, _cellAlign align, float indent, _cellType cellType)
        {
            this._addDataColumn(template, row, column, text, font, align, indent, _columnBorder.None, cellType, Color.Black, false);
        }

        /// <param name="fit">Cut the text to one line of the column's width instead of wrapping it.</param>
        public void _addDataColumn(_objectListType template, _objectListType row, int column, string text, Font font, _cellAlign align, float indent, _columnBorder border, _cellType cellType, Color color, bool fit = false)
        {
            // Missing cells up to column are padded with empty ones, so filling column 3 of a
            // fresh row creates cells 0 to 3.
            while (row._columnList.Count <= column)
            {
                row._columnList.Add(new _columnDataListType());
            }
            _columnDataListType __data = row._columnList[column] as _columnDataListType;
            // A slot holding anything but a data cell is replaced by a new data cell.
            if (__data == null)
            {
                __data = new _columnDataListType();
                row._columnList[column] = __data;
            }
            _columnBorder __templateBorder = _columnBorder.None;
            // Without a template, or past its columns, the cell keeps the width it had and Default
            // alignment stays Default.
            if (template != null && column < template._columnList.Count)
            {
                _columnListType __templateColumn = (_columnListType)template._columnList[column];
                __data._widthPercent = __templateColumn._widthPercent;
                __templateBorder = __templateColumn._cellBorder;
                if (align == _cellAlign.Default)
                {
                    align = __templateColumn._align;
                }
            }
            __data._text = text ?? "";
            // A null font is stored as null and resolved to _fontStandard when rows are measured.
            __data._font = font;
            __data._align = align;
            __data._indent = indent;
            // The given border is OR-ed with the template column's cell border.
            __data._border = border | __templateBorder;
            __data._type = cellType;
            __data._color = color;
            __data._fit = fit;
        }

        /// <summary>Index of the column whose field name is <paramref name="fieldName"/>, or -1.</summary>
        public int _findColumn(_objectListType objectList, string fieldName)
        {
            // Comparison is ordinal and case-sensitive; the first match wins and entries that are
            // not template columns are skipped.
            for (int __loop = 0; __loop < objectList._columnList.Count; __loop++)
            {
                _columnListType __column = objectList._columnList[__loop] as _columnListType;
                if (__column != null && __column._fieldName.Equals(fieldName))
                {
                    return __loop;
                }
            }
            return -1;
        }

        // ----- build ------------------------------------------------------------------------------

        /// <summary>
        /// Runs the data load (the _loadDataByThread event, on a worker thread), stops when it
        /// failed, builds the pages and shows the first one; _export also writes the rows to a file.
        /// </summary>
        public void _buildReport(_reportType reportType)
        {
            // Kept so that the page setup button can rebuild the same way.
            this._lastReportType = reportType;
            this._buildReportSuccess = false;
            // Emptying the lists keeps a rebuild from appending to the previous build's objects,
            // rows and pages.
            this._objectList.Clear();
            this._objectDataList.Clear();
            this._pageList.Clear();
            this._paper._pageCurrent = 0;
            this._paper._pageMax = 0;
            // The strip is off during the build because _runLoad pumps messages; without this, a
            // click could start a second build or print pages that are only half built.
            this._toolStrip.Enabled = false;
            try
            {
                this._progessBarValue = 0;
                this._processMessage = "Load data";
                // Reset here so that only the handler's own success lets the build go on.
                this._loadDataByThreadSuccess = false;
                if (this._loadDataByThread != null)
                {
                    this._runLoad();
                }
                else
                {
                    // With no load handler there is nothing to fail, so layout follows at once.
                    this._loadDataByThreadSuccess = true;
                }
                if (this._loadDataByThreadSuccess)
                {
                    this._processMessage = "Build report";
                    this._buildReportNow();
                }
            }
            finally
            {
                // Re-enabled even when the load or the layout throws.
                this._toolStrip.Enabled = true;
            }
            // The lists were cleared, so after a failed load page 0 is shown from an empty
            // _pageList and the progress bar is not set to 100.
            if (!this._loadDataByThreadSuccess)
            {
                this._processMessage = "Load data failed";
                this._paper._showPage(0);
                return;
            }
            this._progessBarValue = 100;
            this._paper._showPage(0);
            // Export needs a finished layout; an export build still shows its first page before
            // writing.
            if (reportType == _reportType._export && this._buildReportSuccess)
            {
                this._export();
            }
        }

        /// <summary>
        /// Runs the handler on a background thread and waits for it while pumping messages, so the
        /// window keeps repainting and shows the posted progress; the call returns only after the
        /// handler has ended.
        /// </summary>
        private void _runLoad()
        {
            Exception __error = null;
            // The worker takes the caller's culture and UI culture, so numbers and dates parsed or
            // formatted in the handler follow the UI thread's culture.
            CultureInfo __culture = Thread.CurrentThread.CurrentCulture;
            CultureInfo __uiCulture = Thread.CurrentThread.CurrentUICulture;
            Thread __thread = new Thread(() =>
            {
                Thread.CurrentThread.CurrentCulture = __culture;
                Thread.CurrentThread.CurrentUICulture = __uiCulture;
                // An exception is caught on the worker, where it would otherwise end the process,
                // and is shown after the join.
                try
                {
                    this._loadDataByThread();
                }
                catch (Exception __ex)
                {
                    __error = __ex;
                }
            });
            // A background thread does not keep the process alive if the application exits during
            // the load.
            __thread.IsBackground = true;
            __thread.Start();
            // Join(20) waits at most 20 ms; DoEvents then handles pending messages, including the
            // BeginInvoke posts from _onUi.
            while (!__thread.Join(20))
            {
                Application.DoEvents();
            }
            // Only failure is recorded here; success has to come from the handler.
            if (__error != null)
            {
                this._loadDataByThreadSuccess = false;
                MessageBox.Show(__error.Message);
            }
        }

        /// <summary>
        /// Builds _pageList after a successful load: collects the report's objects and rows, fills
        /// the subtotal cells and lays the rows out into pages. A viewer that builds its pages
        /// itself overrides it.
        /// </summary>
        protected virtual void _buildReportNow()
        {
            if (this._report != null)
            {
                this._report._collectObjects();
            }
            // Subtotals are filled before layout because row heights depend on the cell texts.
            this._sumSubFooter();
            this._layoutPages();
            // _paper learns the page count only once the page list is complete.
            this._paper._pageMax = this._pageList.Count;
            this._buildReportSuccess = true;
            this._processMessage = "Success";
        }

        /// <summary>
        /// Fills every empty SubFooterSummaryFromPreviousIndex cell of _objectDataList, top down.
        /// Going up from the cell, it adds the same column of each row until it meets a subtotal
        /// cell of its own rank that it filled itself, or one of a higher rank. A subtotal of a
        /// lower rank (or one the report filled, of the same rank) counts with its value and
        /// stands for the rows it summed, which are skipped.
        /// </summary>
        internal void _sumSubFooter()
        {
            // __computed is kept per row: once any cell of a row is filled here, _sumAbove treats
            // the row as filled in every column.
            int __count = this._objectDataList.Count;
            bool[] __computed = new bool[__count];
            for (int __row = 0; __row < __count; __row++)
            {
                _objectListType __object = (_objectListType)this._objectDataList[__row];
                for (int __column = 0; __column < __object._columnList.Count; __column++)
                {
                    _columnDataListType __cell = __object._columnList[__column] as _columnDataListType;
                    // Only blank subtotal cells are filled; a text the report put there stays and
                    // is later summed as it stands.
                    if (__cell != null && __cell._type == _cellType.SubFooterSummaryFromPreviousIndex && __cell._text.Trim().Length == 0)
                    {
                        int __decimals;
                        decimal __sum = this._sumAbove(__row, __column, __object._level, __computed, out __decimals);
                        // The format follows the decimals of the summed cells: with 2, cells
                        // "1,000.25" and "234.25" give "1,234.50"; with 0, the format is "#,##0".
                        __cell._text = __sum.ToString("#,##0" + (__decimals > 0 ? "." + new string('0', __decimals) : ""));
                        // Marked after filling, so later subtotals of the same rank stop at this
                        // row.
                        __computed[__row] = true;
                    }
                }
            }
        }

        /// <summary>
        /// Null when the row has no column of that index or holds a template column there, as a
        /// cell object does.
        /// </summary>
        private _columnDataListType _dataCell(int row, int column)
        {
            _objectListType __object = (_objectListType)this._objectDataList[row];
            return (column < __object._columnList.Count) ? __object._columnList[column] as _columnDataListType : null;
        }

        /// <summary>
        /// A subtotal cell counts here whether it is blank or filled.
        /// </summary>
        private bool _isSubFooter(_columnDataListType cell)
        {
            return cell != null && cell._type == _cellType.SubFooterSummaryFromPreviousIndex;
        }

        /// <summary>
        /// Example in one column: rows 0 and 1 are details of 100 and 50, row 2 a subtotal of rank
        /// 1, row 3 a detail of 20, row 4 a subtotal of rank 1 and row 5 a subtotal of rank 2. Row
        /// 2 sums 50 + 100 = 150. Row 4 adds 20 and stops at row 2, same rank and filled here,
        /// giving 20. Row 5 takes 20 from row 4, jumps over row 3 to row 2, takes 150 and jumps
        /// past the top, giving 170.
        /// </summary>
        private decimal _sumAbove(int row, int column, int level, bool[] computed, out int decimals)
        {
            decimal __sum = 0;
            // 2 decimals apply when no cell above holds a number; the first number found replaces
            // it.
            decimals = 2;
            bool __first = true;
            int __row = row - 1;
            while (__row >= 0)
            {
                _columnDataListType __cell = this._dataCell(__row, column);
                int __level = ((_objectListType)this._objectDataList[__row])._level;
                if (this._isSubFooter(__cell))
                {
                    // A higher rank, or a same-rank subtotal filled here, closes the group.
                    if (__level > level || (__level == level && computed[__row]))
                    {
                        break;
                    }
                    __sum += this._cellValue(__cell._text, ref decimals, ref __first);
                    // Jumps above the rows this lower subtotal already stands for, so they are not
                    // counted twice.
                    __row = this._coverStart(__row, column, __level) - 1;
                    continue;
                }
                // A row without this column adds nothing.
                if (__cell != null)
                {
                    __sum += this._cellValue(__cell._text, ref decimals, ref __first);
                }
                __row--;
            }
            return __sum;
        }

        /// <summary>First row summed by the subtotal cell at <paramref name="row"/>.</summary>
        private int _coverStart(int row, int column, int level)
        {
            // Scans up to the nearest subtotal in this column of the same or a higher rank; the
            // group begins on the row after it, or at row 0 when there is none. In the example
            // above, row 2 stops the scan from row 4, so the group of row 4 starts at row 3.
            int __row = row - 1;
            while (__row >= 0)
            {
                if (this._isSubFooter(this._dataCell(__row, column)) && ((_objectListType)this._objectDataList[__row])._level >= level)
                {
                    break;
                }
                __row--;
            }
            return __row + 1;
        }

        /// <summary>Number shown in a cell ("1,234.50", "(12.00)"); text that is no number counts 0.</summary>
        private decimal _cellValue(string text, ref int decimals, ref bool first)
        {
            // Parentheses mark a negative amount and commas are dropped as thousands separators:
            // "(1,234.50)" gives -1234.50 with 2 decimals.
            string __text = (text ?? "").Trim();
            bool __negative = __text.StartsWith("(") && __text.EndsWith(")");
            __text = __text.Trim('(', ')').Replace(",", "");
            decimal __value;
            // Parsing is culture-invariant, so "." is the decimal point; text that is no number
            // returns 0 and leaves decimals and first as they were.
            if (__text.Length == 0 || !decimal.TryParse(__text, NumberStyles.Number, CultureInfo.InvariantCulture, out __value))
            {
                return 0;
            }
            int __point = __text.IndexOf('.');
            // Decimals count the digits after the point: "12.500" gives 3 and "12" gives 0.
            int __decimals = (__point < 0) ? 0 : __text.Length - __point - 1;
            // The first number sets decimals and later ones can only raise it: "10.5" then "3"
            // gives 1.
            decimals = first ? __decimals : Math.Max(decimals, __decimals);
            first = false;
            return __negative ? -__value : __value;
        }

        // ----- page layout --------------------------------------------------------------------------

        /// <summary>Printable width and height of a page in hundredths of an inch.</summary>
        internal SizeF _printableSize()
        {
            // All values are hundredths of an inch; PaperSize gives the upright sheet, with
            // half-inch margins as the fallback.
            PageSettings __settings = this._pageSetupDialog.PageSettings;
            float __width = 827;
            float __height = 1169;
            Margins __margins = new Margins(50, 50, 50, 50);
            bool __landscape = false;
            try
            {
                __width = __settings.PaperSize.Width;
                __height = __settings.PaperSize.Height;
                __margins = __settings.Margins;
                __landscape = __settings.Landscape;
            }
            catch (InvalidPrinterException)
            {
                // No printer: an A4 sheet.
            }
            // Landscape swaps the sides: the fallback gives a 727 by 1069 area upright and 1069 by
            // 727 in landscape.
            if (__landscape)
            {
                float __swap = __width;
                __width = __height;
                __height = __swap;
            }
            return new SizeF(__width - __margins.Left - __margins.Right, __height - __margins.Top - __margins.Bottom);
        }

        /// <summary>
        /// False when reading the settings throws InvalidPrinterException.
        /// </summary>
        internal bool _landscape()
        {
            try
            {
                return this._pageSetupDialog.PageSettings.Landscape;
            }
            catch (InvalidPrinterException)
            {
                return false;
            }
        }

        /// <summary>
        /// GetHeight at 100 dpi gives the font's line spacing in hundredths of an inch, the page
        /// unit here. It is scaled by _paper._lineSpaceing / 100 and rounded up, so 13.2 at 100
        /// gives 14.
        /// </summary>
        private float _lineHeight(Font font)
        {
            return (float)Math.Ceiling((font ?? this._fontStandard).GetHeight(100f) * this._paper._lineSpaceing / 100f);
        }

        /// <summary>
        /// A cell object holds template columns with fixed cells, while a data row holds
        /// _columnDataListType cells; a row without columns counts as a data row.
        /// </summary>
        private bool _isCellObject(_objectListType objectList)
        {
            foreach (object __column in objectList._columnList)
            {
                if (__column is _columnListType)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Places a block of cell objects (all headers, all footers, all page footers, or one cell
        /// object) from <paramref name="top"/>: the blocks share text lines, each line as tall as
        /// its tallest font. Each object gets the y of its first line and the height of its lines;
        /// columns and cells get positions inside their object. Returns the block's height.
        /// </summary>
        private float _layoutCellObjects(List<_objectListType> objects, float top, float width)
        {
            // First pass: each used line is as tall as the tallest font any object of the block
            // puts on it.
            SortedDictionary<int, float> __lineHeights = new SortedDictionary<int, float>();
            int __maxLine = -1;
            foreach (_objectListType __object in objects)
            {
                foreach (object __column in __object._columnList)
                {
                    _columnListType __col = __column as _columnListType;
                    if (__col == null)
                    {
                        continue;
                    }
                    foreach (_cellListType __cell in __col._cellList)
                    {
                        int __line = (int)__cell._line;
                        float __height = this._lineHeight(__cell._font);
                        float __old;
                        __lineHeights[__line] = __lineHeights.TryGetValue(__line, out __old) ? Math.Max(__old, __height) : __height;
                        __maxLine = Math.Max(__maxLine, __line);
                    }
                }
            }
            // __lineTop[n] is the top of line n and __lineTop[n + 1] its bottom; unused lines take
            // a standard-font line. Lines of 20, unused (14) and 14 give tops 0, 20, 34, 48 and a
            // block 48 high.
            float[] __lineTop = new float[__maxLine + 2];
            for (int __line = 0; __line <= __maxLine; __line++)
            {
                float __height;
                __lineTop[__line + 1] = __lineTop[__line] + (__lineHeights.TryGetValue(__line, out __height) ? __height : this._lineHeight(this._fontStandard));
            }
            foreach (_objectListType __object in objects)
            {
                int __first = int.MaxValue;
                int __last = -1;
                foreach (object __column in __object._columnList)
                {
                    _columnListType __col = __column as _columnListType;
                    if (__col != null)
                    {
                        foreach (_cellListType __cell in __col._cellList)
                        {
                            __first = Math.Min(__first, (int)__cell._line);
                            __last = Math.Max(__last, (int)__cell._line);
                        }
                    }
                }
                // An object without cells sits at the block top with height 0.
                if (__last < 0)
                {
                    __first = 0;
                    __last = -1;
                }
                float __objectTop = __lineTop[Math.Min(__first, __lineTop.Length - 1)];
                float __objectHeight = (__last < 0) ? 0 : __lineTop[__last + 1] - __objectTop;
                __object._position = new Point(0, (int)Math.Round(top + __objectTop));
                __object._size = new Size((int)Math.Round(width), (int)Math.Ceiling(__objectHeight));
                float __x = 0;
                foreach (object __column in __object._columnList)
                {
                    _columnListType __col = __column as _columnListType;
                    if (__col == null)
                    {
                        continue;
                    }
                    // Columns run left to right at their percent of the width; cell y is relative
                    // to the top of the cell's object.
                    __col._width = width * __col._widthPercent / 100f;
                    __col._height = __objectHeight;
                    __col._position = new Point((int)Math.Round(__x), 0);
                    foreach (_cellListType __cell in __col._cellList)
                    {
                        __cell._width = __col._width;
                        __cell._position = new Point((int)Math.Round(__x), (int)Math.Round(__lineTop[(int)__cell._line] - __objectTop));
                        __cell._size = new SizeF(__col._width, __lineTop[(int)__cell._line + 1] - __lineTop[(int)__cell._line]);
                    }
                    __x += __col._width;
                }
            }
            // With no cells at all __maxLine is -1 and the block is 0 high.
            return __lineTop[__maxLine + 1];
        }

        /// <summary>Sets the cells' x and width and returns the height of a data row.</summary>
        private float _measureDataRow(_objectListType row, float width)
        {
            // Text is measured with the paper's Graphics; the row is as tall as its tallest cell,
            // at least one standard line, plus one padding, rounded up.
            Graphics __graphics = this._paper._graphicSystem;
            float __x = 0;
            float __height = this._lineHeight(this._fontStandard);
            foreach (object __column in row._columnList)
            {
                _columnDataListType __cell = __column as _columnDataListType;
                if (__cell == null)
                {
                    continue;
                }
                __cell._x = __x;
                __cell._width = width * __cell._widthPercent / 100f;
                __x += __cell._width;
                Font __font = __cell._font ?? this._fontStandard;
                // The text width leaves padding on both sides and the indent, and is at least 1: a
                // 20 percent cell of a 727 wide area with indent 10 gets 145.4 - 4 - 10 = 131.4.
                float __textWidth = Math.Max(1f, __cell._width - (2 * _cellPadding) - __cell._indent);
                float __cellHeight = this._lineHeight(__font);
                // Fitted and empty cells take one line of their font; others are measured wrapped
                // at an unlimited height and scaled by the line spacing.
                if (!__cell._fit && __cell._text.Length > 0)
                {
                    SizeF __size = __graphics.MeasureString(__cell._text, __font, new SizeF(__textWidth, 100000f));
                    __cellHeight = Math.Max(__cellHeight, (float)Math.Ceiling(__size.Height * this._paper._lineSpaceing / 100f));
                }
                __height = Math.Max(__height, __cellHeight);
            }
            return (float)Math.Ceiling(__height + _cellPadding);
        }

        /// <summary>A heading row with the column titles of a row template.</summary>
        private _objectListType _titleObject(_objectListType template)
        {
            // The heading copies the template's type and border and gives each column one cell, so
            // it lays out as a one-object cell block.
            _objectListType __title = new _objectListType();
            __title._type = template._type;
            __title._border = template._border;
            foreach (object __column in template._columnList)
            {
                _columnListType __templateColumn = (_columnListType)__column;
                _columnListType __col = new _columnListType();
                __col._widthPercent = __templateColumn._widthPercent;
                __col._border = __templateColumn._border;
                _cellListType __cell = new _cellListType();
                // Hidden columns keep their width with an empty title, so the headings stay over
                // their data cells.
                __cell._text = (__templateColumn._show && __templateColumn._showTitle) ? MyLib._myGlobal._resource(__templateColumn._title) : "";
                // Default alignment shows as left in the heading.
                __cell._alignCell = (__templateColumn._align == _cellAlign.Default) ? _cellAlign.Left : __templateColumn._align;
                __cell._font = this._fontStandard;
                __col._cellList.Add(__cell);
                __title._columnList.Add(__col);
            }
            return __title;
        }

        /// <summary>
        /// A set _block overrides the type; Header, Footer and pageFooter keep their own type, and
        /// every other type counts as Row.
        /// </summary>
        private static _objectType _blockOf(_objectListType objectList)
        {
            if (objectList._block.HasValue)
            {
                return objectList._block.Value;
            }
            return (objectList._type == _objectType.Header || objectList._type == _objectType.Footer || objectList._type == _objectType.pageFooter) ? objectList._type : _objectType.Row;
        }

        private static bool _isHeader(_objectListType objectList)
        {
            return _blockOf(objectList) == _objectType.Header;
        }

        /// <summary>
        /// Page footers count as footers here, so export skips both kinds.
        /// </summary>
        private static bool _isFooter(_objectListType objectList)
        {
            return _blockOf(objectList) == _objectType.Footer || _blockOf(objectList) == _objectType.pageFooter;
        }

        /// <summary>
        /// Lays _objectDataList out into _pageList. Each page holds, in this order: the header
        /// objects, a heading row per shown row template, its rows, the footer objects and the
        /// page footer objects (copies per page). Rows go on while they fit above the footers;
        /// a row with _pageBreak ends its page. _beforeBuildNextPage is raised for each page
        /// once its rows are in.
        /// </summary>
        internal void _layoutPages()
        {
            SizeF __area = this._printableSize();
            float __width = __area.Width;
            List<_objectListType> __headers = new List<_objectListType>();
            List<_objectListType> __titles = new List<_objectListType>();
            List<_objectListType> __footers = new List<_objectListType>();
            List<_objectListType> __pageFooters = new List<_objectListType>();
            // Objects that are neither headers nor footers are row templates; only shown ones with
            // titles give a heading row.
            foreach (_objectListType __object in this._objectList)
            {
                if (_isHeader(__object))
                {
                    __headers.Add(__object);
                }
                else if (_blockOf(__object) == _objectType.Footer)
                {
                    __footers.Add(__object);
                }
                else if (_blockOf(__object) == _objectType.pageFooter)
                {
                    __pageFooters.Add(__object);
                }
                else if (__object._show && __object._showTitle)
                {
                    __titles.Add(this._titleObject(__object));
                }
            }
            // Headers start at the page top; heading rows follow below them, one per shown
            // template, each followed by one padding.
            float __headerHeight = this._layoutCellObjects(__headers, 0, __width);
            float __top = __headerHeight;
            foreach (_objectListType __title in __titles)
            {
                __top += this._layoutCellObjects(new List<_objectListType> { __title }, __top, __width) + _cellPadding;
            }
            // Footer blocks are laid out from 0 and then moved: page footers to the bottom of the
            // area, footers right above them. With a 1069 high area, page footers 14 high and
            // footers 28 high, page footers start at 1055 and footers at 1027, the lowest point a
            // row may end at.
            float __pageFooterHeight = this._layoutCellObjects(__pageFooters, 0, __width);
            float __footerHeight = this._layoutCellObjects(__footers, 0, __width);
            float __pageFooterTop = __area.Height - __pageFooterHeight;
            float __footerTop = __pageFooterTop - __footerHeight;
            // Moved before any page is made, because pages get copies of these objects with the
            // positions they have at that moment.
            this._moveObjects(__pageFooters, __pageFooterTop);
            this._moveObjects(__footers, __footerTop);

            _pageListType __page = this._newPage(__headers, __titles);
            float __y = __top;
            bool __hasRows = false;
            int __count = this._objectDataList.Count;
            for (int __row = 0; __row < __count; __row++)
            {
                _objectListType __object = (_objectListType)this._objectDataList[__row];
                float __height;
                // A cell object in the row list is laid out on its own, its cells relative to its
                // top, and is then placed like a row.
                if (this._isCellObject(__object))
                {
                    __height = this._layoutCellObjects(new List<_objectListType> { __object }, 0, __width);
                }
                else
                {
                    __height = this._measureDataRow(__object, __width);
                }
                // __hasRows lets the first row go on the first page even when it is taller than
                // the space; after that, a row that would end below __footerTop starts a new page.
                if (__hasRows && __y + __height > __footerTop)
                {
                    this._finishPage(__page, __footers, __pageFooters);
                    __page = this._newPage(__headers, __titles);
                    __y = __top;
                }
                // Rows go onto the page themselves, not as copies, so their position belongs to
                // that page.
                __object._position = new Point(0, (int)Math.Round(__y));
                __object._size = new Size((int)Math.Round(__width), (int)Math.Ceiling(__height));
                __page._objectList.Add(__object);
                __hasRows = true;
                __y += __height;
                // A break on the last row opens no empty page at the end.
                if (__object._pageBreak && __row < __count - 1)
                {
                    this._finishPage(__page, __footers, __pageFooters);
                    __page = this._newPage(__headers, __titles);
                    __y = __top;
                }
                // Progress is updated every 50 rows in whole percent: row 50 of 200 shows 25.
                if (__count > 0 && __row % 50 == 0)
                {
                    this._progessBarValue = (__row * 100) / __count;
                }
            }
            // The last page is always finished, so a report without rows still gets one page with
            // its headers and footers.
            this._finishPage(__page, __footers, __pageFooters);
        }

        /// <summary>
        /// Shifts only Y, by the rounded top.
        /// </summary>
        private void _moveObjects(List<_objectListType> objects, float top)
        {
            foreach (_objectListType __object in objects)
            {
                __object._position = new Point(__object._position.X, __object._position.Y + (int)Math.Round(top));
            }
        }

        /// <summary>
        /// Each page gets _clone copies of the headers and heading rows; _positioned marks that its
        /// objects carry positions from this layout.
        /// </summary>
        private _pageListType _newPage(List<_objectListType> headers, List<_objectListType> titles)
        {
            _pageListType __page = new _pageListType();
            __page._positioned = true;
            foreach (_objectListType __object in headers)
            {
                __page._objectList.Add(__object._clone());
            }
            foreach (_objectListType __object in titles)
            {
                __page._objectList.Add(__object._clone());
            }
            return __page;
        }

        /// <summary>
        /// Footers and page footers come after the rows; then the page is added and the event gets
        /// the new count as its page number.
        /// </summary>
        private void _finishPage(_pageListType page, List<_objectListType> footers, List<_objectListType> pageFooters)
        {
            foreach (_objectListType __object in footers)
            {
                page._objectList.Add(__object._clone());
            }
            foreach (_objectListType __object in pageFooters)
            {
                page._objectList.Add(__object._clone());
            }
            this._pageList.Add(page);
            if (this._beforeBuildNextPage != null)
            {
                this._beforeBuildNextPage(this._pageList.Count, page);
            }
        }

        // ----- print and export ------------------------------------------------------------------------

        /// <summary>
        /// Prints every page through a PrintDocument with the page setup. Without a controller
        /// the user picks the printer first.
        /// </summary>
        internal void _print(PrintController controller)
        {
            // With no pages there is nothing to print and no dialog is shown.
            if (this._pageList.Count == 0)
            {
                return;
            }
            using (PrintDocument __document = new PrintDocument())
            {
                __document.DocumentName = (this._report != null) ? this._report._reportName : this.Name;
                // The document gets its own copy of the page setup settings, so changes made
                // through the print dialog stay on this document.
                __document.DefaultPageSettings = (PageSettings)this._pageSetupDialog.PageSettings.Clone();
                int __pageIndex = 0;
                // BeginPrint restarts at page 0 every time this document prints.
                __document.BeginPrint += (s, e) => __pageIndex = 0;
                __document.PrintPage += (s, e) =>
                {
                    float __left = e.MarginBounds.Left;
                    float __top = e.MarginBounds.Top;
                    // On a printer with OriginAtMargins false, the Graphics origin is the corner
                    // of the printable area, so the hard margins are subtracted to place pages at
                    // MarginBounds; a preview's origin is the paper corner and needs no shift.
                    if (!__document.OriginAtMargins && !(__document.PrintController is PreviewPrintController))
                    {
                        __left -= e.PageSettings.HardMarginX;
                        __top -= e.PageSettings.HardMarginY;
                    }
                    this._paper._drawPage(e.Graphics, __pageIndex, __left, __top);
                    __pageIndex++;
                    // Printing stops after the last page of _pageList.
                    e.HasMorePages = __pageIndex < this._pageList.Count;
                };
                // A given controller, such as a preview, is used without any dialog; otherwise the
                // print dialog picks the printer and Cancel prints nothing.
                if (controller != null)
                {
                    __document.PrintController = controller;
                }
                else
                {
                    using (PrintDialog __dialog = new PrintDialog())
                    {
                        __dialog.Document = __document;
                        __dialog.UseEXDialog = true;
                        if (__dialog.ShowDialog() != DialogResult.OK)
                        {
                            return;
                        }
                    }
                }
                __document.Print();
            }
        }

        /// <summary>Exports to _exportFileName, or to a file the user picks.</summary>
        private void _export()
        {
            // A preset _exportFileName writes without asking; Cancel in the dialog writes nothing.
            string __fileName = this._exportFileName;
            if (__fileName.Length == 0)
            {
                using (SaveFileDialog __dialog = new SaveFileDialog())
                {
                    __dialog.Filter = "Text (*.txt)|*.txt|All files (*.*)|*.*";
                    // The suggested name is the report name plus ".txt", or "report.txt" when
                    // there is no report.
                    __dialog.FileName = ((this._report != null) ? this._report._reportName : "report") + ".txt";
                    if (__dialog.ShowDialog() != DialogResult.OK)
                    {
                        return;
                    }
                    __fileName = __dialog.FileName;
                }
            }
            this._exportText(__fileName);
        }

        /// <summary>
        /// Writes the report as tab separated text: the report name and condition, the column
        /// titles of the shown row templates, then one line per row (per text line for a cell
        /// object).
        /// </summary>
        internal void _exportText(string fileName)
        {
            // The file is overwritten and written as UTF-8 with a byte order mark.
            using (StreamWriter __writer = new StreamWriter(fileName, false, new UTF8Encoding(true)))
            {
                if (this._report != null)
                {
                    __writer.WriteLine(_exportClean(this._report._reportName));
                    // The condition line appears only when it has text.
                    if (this._report._conditionText.Trim().Length > 0)
                    {
                        __writer.WriteLine(_exportClean(this._report._conditionText));
                    }
                }
                // One title line per shown row template with titles; hidden columns give empty
                // fields, so the fields keep their positions.
                foreach (_objectListType __object in this._objectList)
                {
                    if (!_isHeader(__object) && !_isFooter(__object) && __object._show && __object._showTitle)
                    {
                        List<string> __titles = new List<string>();
                        foreach (_columnListType __column in __object._columnList)
                        {
                            __titles.Add(_exportClean((__column._show && __column._showTitle) ? __column._title : ""));
                        }
                        __writer.WriteLine(string.Join("\t", __titles.ToArray()));
                    }
                }
                foreach (_objectListType __object in this._objectDataList)
                {
                    if (this._isCellObject(__object))
                    {
                        // Cells of a cell object are grouped by whole line number in column order,
                        // and the lines come out sorted, one output line each; unused line numbers
                        // give no empty line.
                        SortedDictionary<int, List<string>> __lines = new SortedDictionary<int, List<string>>();
                        foreach (object __column in __object._columnList)
                        {
                            _columnListType __col = __column as _columnListType;
                            if (__col == null)
                            {
                                continue;
                            }
                            foreach (_cellListType __cell in __col._cellList)
                            {
                                List<string> __line;
                                if (!__lines.TryGetValue((int)__cell._line, out __line))
                                {
                                    __line = new List<string>();
                                    __lines[(int)__cell._line] = __line;
                                }
                                __line.Add(_exportClean(__cell._text));
                            }
                        }
                        foreach (List<string> __line in __lines.Values)
                        {
                            __writer.WriteLine(string.Join("\t", __line.ToArray()));
                        }
                    }
                    else
                    {
                        List<string> __cells = new List<string>();
                        // Every column gives one field and entries that are not data cells give
                        // empty ones, so the tabs stay aligned with the titles.
                        foreach (object __column in __object._columnList)
                        {
                            _columnDataListType __cell = __column as _columnDataListType;
                            __cells.Add((__cell == null) ? "" : _exportClean(__cell._text));
                        }
                        __writer.WriteLine(string.Join("\t", __cells.ToArray()));
                    }
                }
            }
        }

        /// <summary>
        /// Tabs and line breaks become spaces and the ends are trimmed, so each field stays inside
        /// one tab separated record: "a\tb\r\n" becomes "a b".
        /// </summary>
        private static string _exportClean(string text)
        {
            return (text ?? "").Replace("\t", " ").Replace("\r", " ").Replace("\n", " ").Trim();
        }
    }
}
