/*
 * Drives the report engine through TwoLevelReport, a report of item rows in groups with
 * engine-summed subtotal and grand total rows, and checks the built pages, the sums, the export
 * file, the screen view and printing. The report supplies its header, column layouts and data rows
 * through the overridden _get methods, and records through two events which pages were built and
 * which were drawn. Most tests call _view1._buildReport directly; the screen test shows the report
 * in a form and waits for its pages. Rows makes amounts that keep every sum easy to check.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SMLReport._formReport;
using SMLReport._report;
using Xunit;

namespace Tests.Report
{
    /// <summary>
    /// A report written the way the reports of the program are: item rows (rank 0) in groups,
    /// each closed by a subtotal row (rank 1) and the whole by a total row (rank 2), both left
    /// empty for the engine to sum.
    /// </summary>
    class TwoLevelReport : _viewReport
    {
        /// <summary>
        /// One array per group, holding the amounts of its item rows in order.
        /// </summary>
        public readonly List<decimal[]> Groups;
        public Font RowFont = new Font("DejaVu Sans", 8f);
        /// <summary>
        /// When set, every subtotal except the last gets a page break, so each group starts a page.
        /// </summary>
        public bool BreakAfterGroup;
        /// <summary>
        /// Page numbers from _beforeBuildNextPage; the tests see them counted from 1.
        /// </summary>
        public readonly List<int> BuiltPages = new List<int>();
        /// <summary>
        /// _pageCurrent at each paper draw, which counts from 0.
        /// </summary>
        public readonly List<int> DrawnPages = new List<int>();
        /// <summary>
        /// _detail and _total are the row layouts made by _getDetailObject; _getDataObject fills
        /// data rows against them, so it needs them set first.
        /// </summary>
        _objectListType _detail;
        _objectListType _total;

        public TwoLevelReport(List<decimal[]> groups)
        {
            this.Groups = groups;
            this._reportName = "Two levels";
            this._view1._beforeBuildNextPage += (number, page) => this.BuiltPages.Add(number);
            this._view1._paper._beforePaperDrawReportArgs += page => this.DrawnPages.Add(this._view1._paper._pageCurrent);
        }

        /// <summary>
        /// Sets the condition line shown under the title before building.
        /// </summary>
        protected override void _showConditon()
        {
            this._conditionText = "all groups";
            this._view1._buildReport(_reportType.Default);
        }

        /// <summary>
        /// Loads nothing: the rows come from Groups in _getDataObject, so this only marks the load
        /// as done.
        /// </summary>
        protected override void _loadDataByThread()
        {
            this._view1._loadDataByThreadSuccess = true;
        }

        /// <summary>A header declared as a Text object, as the profit and loss report does.</summary>
        protected override bool _getHeaderObject()
        {
            _objectListType __header = this._view1._addObject(this._view1._objectList, _objectType.Text, true, 0, true);
            int __column = this._view1._addColumn(__header, 100);
            // Row 0 holds the name in the centre and the page text on the right; row 1 holds the
            // condition text.
            this._view1._addCell(__header, __column, true, 0, -1, _cellType.Text, this._reportName, _cellAlign.Center, this._view1._fontHeader1);
            this._view1._addCell(__header, __column, true, 0, -1, _cellType.Text, "หน้า " + _reportValueDefault._pageNumber + "/" + _reportValueDefault._pageTotal, _cellAlign.Right, this._view1._fontStandard);
            this._view1._addCell(__header, __column, true, 1, -1, _cellType.Text, this._conditionText, _cellAlign.Center, this._view1._fontStandard);
            return true;
        }

        protected override bool _getDetailObject()
        {
            // Rank 0 layout: a 60-wide name column and a 40-wide right-aligned amount column,
            // found later by their field names.
            this._detail = this._view1._addObject(this._view1._objectList, _objectType.Row, true, 0, true, _columnBorder.Bottom);
            this._view1._addColumn(this._detail, 60f, true, _columnBorder.None, _columnBorder.None, "name", "Name", "", _cellAlign.Left);
            this._view1._addColumn(this._detail, 40f, true, _columnBorder.None, _columnBorder.None, "amount", "Amount", "", _cellAlign.Right);
            this._total = this._view1._addObject(this._view1._objectList, _objectType.Row, true, 1, true, _columnBorder.None);
            // The rank 1 layout is not shown itself; its second column gives subtotal and total
            // rows a right-aligned amount cell.
            this._total._show = false;
            this._view1._addColumn(this._total, 60f);
            this._view1._addColumn(this._total, 40f, true, _columnBorder.None, _columnBorder.None, "", "", "", _cellAlign.Right);
            return true;
        }

        protected override void _getDataObject()
        {
            // The amount column's index, 1 here, looked up by the field name given in
            // _getDetailObject.
            int __amount = this._view1._findColumn(this._detail, "amount");
            for (int g = 0; g < this.Groups.Count; g++)
            {
                for (int r = 0; r < this.Groups[g].Length; r++)
                {
                    _objectListType __row = this._view1._addObject(this._view1._objectDataList, _objectType.Row, true, 0, true);
                    this._view1._createEmtryColumn(this._detail, __row);
                    this._view1._addDataColumn(this._detail, __row, 0, "item " + g + "." + r, this.RowFont, _cellAlign.Left);
                    // Amounts are text formatted as #,##0.00 but typed Number, which the summary
                    // cells below add up.
                    this._view1._addDataColumn(this._detail, __row, __amount, this.Groups[g][r].ToString("#,##0.00"), this.RowFont, _cellAlign.Right, 0, _columnBorder.None, _cellType.Number);
                }
                _objectListType __subTotal = this._view1._addObject(this._view1._objectDataList, _objectType.Row, true, 1, true);
                this._view1._createEmtryColumn(this._total, __subTotal);
                this._view1._addDataColumn(this._total, __subTotal, 0, "total " + g, this.RowFont, _cellAlign.Left);
                // The empty cell typed SubFooterSummaryFromPreviousIndex is filled by the engine
                // with the sum of the group's rows: the export test expects 1.50 for 0.25 and
                // 1.25.
                this._view1._addDataColumn(this._total, __subTotal, 1, "", this.RowFont, _cellAlign.Right, 0, _columnBorder.None, _cellType.SubFooterSummaryFromPreviousIndex);
                // No break after the last group, so the grand total stays on the last group's
                // page.
                __subTotal._pageBreak = this.BreakAfterGroup && g < this.Groups.Count - 1;
            }
            _objectListType __grandTotal = this._view1._addObject(this._view1._objectDataList, _objectType.Row, true, 2, true);
            this._view1._createEmtryColumn(this._total, __grandTotal);
            this._view1._addDataColumn(this._total, __grandTotal, 0, "grand total", this.RowFont, _cellAlign.Left);
            // The grand total comes out as the sum of every item amount, 2,003.00 for Rows(2, 2).
            this._view1._addDataColumn(this._total, __grandTotal, 1, "", this.RowFont, _cellAlign.Right, 0, _columnBorder.None, _cellType.SubFooterSummaryFromPreviousIndex);
        }

        public List<_objectListType> DataRows(_pageListType page)
        {
            // Data rows are the objects whose first column is a data column, which leaves out the
            // header and column titles.
            return page._objectList.Cast<_objectListType>().Where(o => o._columnList.Count > 0 && o._columnList[0] is _columnDataListType).ToList();
        }

        public string Text(_objectListType row, int column)
        {
            // Casts without checking, so it only suits rows returned by DataRows.
            return ((_columnDataListType)row._columnList[column])._text;
        }
    }

    public class ReportEngineTests
    {
        static List<decimal[]> Rows(int groups, int rows)
        {
            List<decimal[]> __result = new List<decimal[]>();
            for (int g = 0; g < groups; g++)
            {
                // Group g, row r gets 1000g + r + 0.25: Rows(2, 2) gives 0.25, 1.25 and 1,000.25,
                // 1,001.25.
                __result.Add(Enumerable.Range(0, rows).Select(r => 1000m * g + r + 0.25m).ToArray());
            }
            return __result;
        }

        [Fact]
        public void SubtotalCellsHoldTheSumsOfTheirRowsAndAPageBreakEndsAPage()
        {
            TwoLevelReport report = new TwoLevelReport(Rows(3, 4)) { BreakAfterGroup = true };
            report._view1._buildReport(_reportType.Default);

            List<_pageListType> pages = report._view1._pageList.Cast<_pageListType>().ToList();
            // Three groups of four with a break after each of the first two give exactly three
            // pages.
            Assert.Equal(3, pages.Count);
            // Each page: the header (declared in _getHeaderObject as Text), the column titles, the rows.
            _objectListType header = (_objectListType)pages[1]._objectList[0];
            Assert.Equal("Two levels", ((_cellListType)((_columnListType)header._columnList[0])._cellList[0])._text);
            _objectListType titles = (_objectListType)pages[1]._objectList[1];
            Assert.Equal("Amount", ((_cellListType)((_columnListType)titles._columnList[1])._cellList[0])._text);
            // The second page repeats the header and titles before its first item row at index 2.
            Assert.Equal("item 1.0", report.Text((_objectListType)pages[1]._objectList[2], 0));
            Assert.Equal(new[] { 1, 2, 3 }, report.BuiltPages);
            for (int g = 0; g < 3; g++)
            {
                List<_objectListType> rows = report.DataRows(pages[g]);
                _objectListType subTotal = rows.Single(r => r._level == 1);
                Assert.Equal("total " + g, report.Text(subTotal, 0));
                Assert.Equal(report.Groups[g].Sum().ToString("#,##0.00"), report.Text(subTotal, 1));
            }
            // The grand total is the last data row of the last page, at rank 2.
            _objectListType grandTotal = report.DataRows(pages[2]).Last();
            Assert.Equal(2, grandTotal._level);
            Assert.Equal(report.Groups.SelectMany(a => a).Sum().ToString("#,##0.00"), report.Text(grandTotal, 1));
        }

        [Fact]
        public void PageCountFollowsTheRowHeights()
        {
            TwoLevelReport small = new TwoLevelReport(Rows(1, 150));
            small._view1._buildReport(_reportType.Default);
            // The same 150 rows in a 16-point font are taller, so they need more pages.
            TwoLevelReport large = new TwoLevelReport(Rows(1, 150)) { RowFont = new Font("DejaVu Sans", 16f) };
            large._view1._buildReport(_reportType.Default);

            Assert.True(small._view1._pageList.Count > 1);
            Assert.True(large._view1._pageList.Count > small._view1._pageList.Count);
            foreach (TwoLevelReport report in new[] { small, large })
            {
                float bottom = report._view1._printableSize().Height;
                List<_pageListType> pages = report._view1._pageList.Cast<_pageListType>().ToList();
                Assert.Equal(pages.Count, report.BuiltPages.Count);
                // 150 item rows, one subtotal and one grand total: 152 data rows across all pages
                // together.
                Assert.Equal(152, pages.Sum(p => report.DataRows(p).Count));
                for (int p = 0; p < pages.Count; p++)
                {
                    _objectListType last = report.DataRows(pages[p]).Last();
                    // No row's bottom passes the printable height, allowing one unit of slack.
                    Assert.True(last._position.Y + last._size.Height <= bottom + 1);
                    if (p < pages.Count - 1)
                    {
                        // The page is full: the next page's first row would not have fitted.
                        _objectListType next = report.DataRows(pages[p + 1]).First();
                        Assert.True(last._position.Y + last._size.Height + next._size.Height > bottom);
                    }
                }
            }
        }

        [Fact]
        public void ExportWritesTheRows()
        {
            string file = Path.Combine(Path.GetTempPath(), "t_rep_export_" + Guid.NewGuid().ToString("N") + ".txt");
            try
            {
                TwoLevelReport report = new TwoLevelReport(Rows(2, 2));
                // _buildReport is called directly, not through _showConditon, so the condition
                // line is set by hand.
                report._conditionText = "all groups";
                report._view1._exportFileName = file;
                report._view1._buildReport(_reportType._export);

                string[] lines = File.ReadAllLines(file);
                // Lines are the title, the condition, the tab-separated column titles and one
                // tab-separated line per row; the page text of the header does not appear.
                Assert.Equal(new[]
                {
                    "Two levels", "all groups", "Name\tAmount",
                    "item 0.0\t0.25", "item 0.1\t1.25", "total 0\t1.50",
                    "item 1.0\t1,000.25", "item 1.1\t1,001.25", "total 1\t2,001.50",
                    "grand total\t2,003.00"
                }, lines);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void MoneyToTextGivesThaiBahtWords()
        {
            _moneyToText money = new _moneyToText();
            // Cases cover a fraction, whole amounts, a ones digit after tens, hundreds and
            // millions, an amount under one and zero; _convertNumToDolla takes the amount as a
            // string.
            Assert.Equal("หนึ่งพันสองร้อยสามสิบสี่บาทห้าสิบสตางค์", money._toText(1234.50m));
            Assert.Equal("ยี่สิบเอ็ดบาทถ้วน", money._toText(21m));
            Assert.Equal("หนึ่งร้อยเอ็ดบาทถ้วน", money._toText(101m));
            Assert.Equal("สิบเอ็ดล้านเอ็ดบาทถ้วน", money._toText(11000001m));
            Assert.Equal("หนึ่งบาทถ้วน", money._toText(1m));
            Assert.Equal("ยี่สิบห้าสตางค์", money._toText(0.25m));
            Assert.Equal("ศูนย์บาทถ้วน", money._toText(0m));
            Assert.Equal("One Thousand Two Hundred Thirty Four Dollars And Fifty Cents", money._convertNumToDolla("1234.5"));
        }

        static int DarkPixels(Bitmap bitmap)
        {
            int count = 0;
            // Every second pixel in each direction is sampled, and only opaque pixels with red,
            // green and blue all under 100 count as dark.
            for (int x = 0; x < bitmap.Width; x += 2)
            {
                for (int y = 0; y < bitmap.Height; y += 2)
                {
                    Color c = bitmap.GetPixel(x, y);
                    if (c.A > 0 && c.R < 100 && c.G < 100 && c.B < 100)
                    {
                        count++;
                    }
                }
            }
            return count;
        }

        [Fact]
        public void AReportShowsItsPagesOnScreenAndPrintsThem()
        {
            TwoLevelReport report = new TwoLevelReport(Rows(1, 150));
            using (Form form = new Form { Size = new Size(900, 700) })
            {
                report.Dock = DockStyle.Fill;
                form.Controls.Add(report);
                form.Show();
                DateTime until = DateTime.Now.AddSeconds(20);
                // The loop pumps messages for up to 20 seconds until the first pages exist.
                while (report._view1._pageList.Count == 0 && DateTime.Now < until)
                {
                    Application.DoEvents();
                }
                int pageCount = report._view1._pageList.Count;
                Assert.True(pageCount > 1);

                // Page navigation through the tool bar.
                ToolStrip toolStrip = report._view1.Controls.OfType<ToolStrip>().Single();
                toolStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == ">").PerformClick();
                // _pageCurrent counts from 0, so the second page is 1 while the tool bar shows
                // 2/n.
                Assert.Equal(1, report._view1._paper._pageCurrent);
                Assert.Equal("2/" + pageCount, toolStrip.Items.Cast<ToolStripItem>().Single(i => i.Text.Contains("/")).Text);
                report.DrawnPages.Clear();
                using (Bitmap screen = new Bitmap(report._view1._paper.Width, report._view1._paper.Height))
                {
                    report._view1._paper.DrawToBitmap(screen, new Rectangle(Point.Empty, screen.Size));
                    // Drawing the paper control renders only the current page.
                    Assert.Equal(new[] { 1 }, report.DrawnPages);
                    Assert.True(DarkPixels(screen) > 100, "dark " + DarkPixels(screen));
                }

                // Printing goes through a PrintDocument; the preview controller keeps the sheets.
                report.DrawnPages.Clear();
                PreviewPrintController controller = new PreviewPrintController();
                report._view1._print(controller);
                PreviewPageInfo[] sheets = controller.GetPreviewPageInfo();
                Assert.Equal(pageCount, sheets.Length);
                // Printing draws every page once, in order from 0, and leaves the screen on the
                // page it was on.
                Assert.Equal(Enumerable.Range(0, pageCount), report.DrawnPages);
                Assert.True(DarkPixels((Bitmap)sheets[0].Image) > 100, "sheet dark " + DarkPixels((Bitmap)sheets[0].Image));
                Assert.Equal(1, report._view1._paper._pageCurrent);
                form.Close();
            }
        }
    }
}
