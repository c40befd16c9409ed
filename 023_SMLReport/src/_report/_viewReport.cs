using System;
using System.Collections;
using System.Windows.Forms;

namespace SMLReport._report
{
    /// <summary>
    /// Base of a report screen. A report overrides _showConditon (asks its conditions, then calls
    /// _view1._buildReport), _loadDataByThread (reads its data on a worker thread and sets
    /// _view1._loadDataByThreadSuccess), and the _getXxxObject methods that declare its header,
    /// row templates, rows and footers. The condition dialog opens when the report is first shown
    /// and again from the tool bar's condition button.
    /// </summary>
    public class _viewReport : UserControl
    {
        public _view _view1;
        public string _reportName = "";
        public string _conditionText = "";
        public string _conditionTextDetail = "";

        public _viewReport()
        {
            this._view1 = new _view();
            this._view1._report = this;
            this._view1.Dock = DockStyle.Fill;
            this._view1._loadDataByThread += () => this._loadDataByThread();
            this._view1._buttonCondition.Click += (s, e) => this._showConditon();
            this._view1._buttonClose.Click += (s, e) => this.Dispose();
            this.Controls.Add(this._view1);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!this.DesignMode)
            {
                // After the report is on screen, so the dialog opens over it.
                this.BeginInvoke((MethodInvoker)this._showConditon);
            }
        }

        protected virtual void _showConditon()
        {
        }

        protected virtual void _loadDataByThread()
        {
            this._view1._loadDataByThreadSuccess = true;
        }

        /// <summary>Adds the page header objects; false gives the default header.</summary>
        protected virtual bool _getHeaderObject()
        {
            return false;
        }

        /// <summary>Adds the row templates to _view1._objectList.</summary>
        protected virtual bool _getDetailObject()
        {
            return false;
        }

        /// <summary>Adds the rows to _view1._objectDataList.</summary>
        protected virtual void _getDataObject()
        {
        }

        protected virtual bool _getFooterObject()
        {
            return false;
        }

        protected virtual bool _getPageFooterObject()
        {
            return false;
        }

        /// <summary>Asks the report for the objects of one kind.</summary>
        protected virtual bool _getObject(ArrayList objectList, _objectType type)
        {
            switch (type)
            {
                case _objectType.Header:
                    return this._getHeaderObject();
                case _objectType.Footer:
                    return this._getFooterObject();
                case _objectType.pageFooter:
                    return this._getPageFooterObject();
                default:
                    return this._getDetailObject();
            }
        }

        /// <summary>Builds the report again with the conditions it has.</summary>
        protected virtual void _buildReport()
        {
            this._view1._buildReport(this._view1._lastReportType);
        }

        public void _processReportBuild()
        {
            this._buildReport();
        }

        /// <summary>Called by the view once the data are loaded: header, templates, footers, then the rows.</summary>
        internal void _collectObjects()
        {
            if (!this._getObject(this._view1._objectList, _objectType.Header))
            {
                this._addDefaultHeader();
            }
            this._markBlock(0, _objectType.Header);
            int __start = this._view1._objectList.Count;
            this._getObject(this._view1._objectList, _objectType.Row);
            this._markBlock(__start, _objectType.Row);
            __start = this._view1._objectList.Count;
            this._getObject(this._view1._objectList, _objectType.Footer);
            this._markBlock(__start, _objectType.Footer);
            __start = this._view1._objectList.Count;
            this._getObject(this._view1._objectList, _objectType.pageFooter);
            this._markBlock(__start, _objectType.pageFooter);
            this._getDataObject();
        }

        /// <summary>
        /// Objects go to the block of the method that added them, whatever their type says (a
        /// report's header may be declared as a Text object).
        /// </summary>
        private void _markBlock(int start, _objectType block)
        {
            for (int __loop = start; __loop < this._view1._objectList.Count; __loop++)
            {
                ((_objectListType)this._view1._objectList[__loop])._block = block;
            }
        }

        /// <summary>Report name, company name, condition, print date and page x/y.</summary>
        private void _addDefaultHeader()
        {
            _objectListType __header = this._view1._addObject(this._view1._objectList, _objectType.Header, true, 0, true, _columnBorder.None);
            int __column = this._view1._addColumn(__header, 100f);
            int __line = 0;
            this._view1._addCell(__header, __column, true, __line++, -1, _cellType.Text, this._reportName, _cellAlign.Center, this._view1._fontHeader1);
            this._view1._addCell(__header, __column, true, __line++, -1, _cellType.Text, MyLib._myGlobal._ltdName, _cellAlign.Center, this._view1._fontHeader2);
            if (this._conditionText.Trim().Length > 0)
            {
                this._view1._addCell(__header, __column, true, __line++, -1, _cellType.Text, this._conditionText, _cellAlign.Center, this._view1._fontStandard);
            }
            this._view1._addCell(__header, __column, true, __line, -1, _cellType.Text, MyLib._myGlobal._resource("วันที่พิมพ์") + " " + DateTime.Now.ToString("dd/MM/yyyy HH:mm"), _cellAlign.Left, this._view1._fontStandard);
            this._view1._addCell(__header, __column, true, __line, -1, _cellType.Text, MyLib._myGlobal._resource("หน้า") + " " + _reportValueDefault._pageNumber + "/" + _reportValueDefault._pageTotal, _cellAlign.Right, this._view1._fontStandard);
        }
    }
}
