using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using MyLib;

namespace SMLERPControl
{
    /// <summary>
    /// Screen that adjusts the stock to the stock-count documents (trans_flag 76): the condition
    /// screen on top (its date_end picks the count documents dated up to that day), the count
    /// documents with a tick column, an optional balance grid, and the buttons. Process runs
    /// _processNow of the subclass on the ticked documents (_docNoPack); the subclass writes the
    /// adjusting documents and reports through _setProcessMessage.
    /// </summary>
    public class _stockAutoAdjustControl : UserControl
    {
        /// <summary>trans_flag of the stock-count documents.</summary>
        public const int _stockCountTransFlag = 76;

        MyLib._myScreen __conditionScreen;
        MyLib._myGrid __balanceGrid;
        /// <summary>The stock-count documents: tick, number, date, time, remark.</summary>
        public MyLib._myGrid _docGrid;
        Panel _conditionPanel;
        Panel _balancePanel;
        Label _messageLabel;
        public Button _loadButton;
        public Button _processButton;
        public Button _productNotFoundButton;
        public Button _closeButton;

        public _stockAutoAdjustControl()
        {
            _conditionPanel = new Panel();
            _conditionPanel.Dock = DockStyle.Top;
            _conditionPanel.Height = 110;

            _docGrid = new MyLib._myGrid();
            _docGrid.Dock = DockStyle.Fill;
            _docGrid._table_name = _g.d.ic_trans._table;
            _docGrid._addRowEnabled = false;
            _docGrid._showMenuInsertAndDeleteRow = false;
            _docGrid._width_by_persent = true;
            _docGrid._addColumn("check", 11, 0, 8, true, false, false, false, "", "", "", "เลือก");
            _docGrid._addColumn(_g.d.ic_trans._doc_no, 1, 0, 25, false, false, true, false, "", "", "", "เลขที่เอกสาร");
            _docGrid._addColumn(_g.d.ic_trans._doc_date, 4, 0, 15, false, false, true, false, "", "", "", "วันที่");
            _docGrid._addColumn(_g.d.ic_trans._doc_time, 1, 0, 12, false, false, true, false, "", "", "", "เวลา");
            _docGrid._addColumn(_g.d.ic_trans._remark, 1, 0, 40, false, false, true, false, "", "", "", "หมายเหตุ");
            _docGrid._calcPersentWidthToScatter();

            _balancePanel = new Panel();
            _balancePanel.Dock = DockStyle.Right;
            _balancePanel.Width = 0;
            _balancePanel.Visible = false;

            _messageLabel = new Label();
            _messageLabel.Dock = DockStyle.Fill;
            _messageLabel.TextAlign = ContentAlignment.MiddleLeft;

            _loadButton = _newButton("แสดงเอกสาร");
            _loadButton.Click += delegate { _loadDocument(); };
            _processButton = _newButton("ประมวลผล");
            _processButton.Click += new EventHandler(_processButton_Click);
            _productNotFoundButton = _newButton("สินค้าที่ไม่ได้ตรวจนับ");
            _productNotFoundButton.Click += delegate (object sender, EventArgs e) { _productNotFoundButton_Click(sender, e); };
            _closeButton = _newButton("ปิดหน้าจอ");
            _closeButton.Click += delegate { this.Dispose(); };

            FlowLayoutPanel _buttons = new FlowLayoutPanel();
            _buttons.Dock = DockStyle.Left;
            _buttons.AutoSize = true;
            _buttons.WrapContents = false;
            _buttons.Controls.AddRange(new Control[] { _loadButton, _processButton, _productNotFoundButton, _closeButton });
            Panel _bottom = new Panel();
            _bottom.Dock = DockStyle.Bottom;
            _bottom.Height = 36;
            _bottom.Controls.Add(_messageLabel);
            _bottom.Controls.Add(_buttons);

            this.Controls.Add(_docGrid);
            this.Controls.Add(_balancePanel);
            this.Controls.Add(_conditionPanel);
            this.Controls.Add(_bottom);
            this.Size = new Size(900, 600);

            // A plain condition screen until the host gives its own (with at least date_end).
            MyLib._myScreen _screen = new MyLib._myScreen();
            _screen._getResource = false;
            _screen._table_name = _g.d.ic_resource._table;
            _screen._addDateBox(0, 0, 1, 0, _g.d.ic_resource._date_end, 1, true, true, false, "ตรวจนับถึงวันที่");
            this._conditionScreen = _screen;
        }

        Button _newButton(string text)
        {
            Button _button = new Button();
            _button.Text = _myGlobal._resource(text);
            _button.AutoSize = true;
            _button.Margin = new Padding(3, 5, 3, 3);
            return _button;
        }

        /// <summary>
        /// The condition screen; a new one replaces the old on the screen and gets today as its
        /// date_end when that is empty.
        /// </summary>
        public MyLib._myScreen _conditionScreen
        {
            get { return __conditionScreen; }
            set
            {
                if (__conditionScreen != null)
                {
                    _conditionPanel.Controls.Remove(__conditionScreen);
                }
                __conditionScreen = value;
                if (value != null)
                {
                    value.Dock = DockStyle.Fill;
                    _conditionPanel.Controls.Add(value);
                    if (value._getDataStr(_g.d.ic_resource._date_end).Length == 0)
                    {
                        value._setDataDate(_g.d.ic_resource._date_end, _myGlobal._workingDate);
                    }
                }
            }
        }

        /// <summary>
        /// Grid shown beside the documents with the lot balances of the items of the condition
        /// (ic_code_begin to ic_code_end at date_end; show_all keeps zero balances), refreshed by
        /// the load button. Its columns take the names of _icInfoProcess's balance query.
        /// </summary>
        public MyLib._myGrid _balanceGrid
        {
            get { return __balanceGrid; }
            set
            {
                if (__balanceGrid != null)
                {
                    _balancePanel.Controls.Remove(__balanceGrid);
                }
                __balanceGrid = value;
                _balancePanel.Visible = value != null;
                _balancePanel.Width = (value != null) ? this.Width / 2 : 0;
                if (value != null)
                {
                    value.Dock = DockStyle.Fill;
                    _balancePanel.Controls.Add(value);
                }
            }
        }

        DateTime _dateEnd
        {
            get
            {
                DateTime _date = __conditionScreen._getDataDate(_g.d.ic_resource._date_end);
                return (_date.Year < 1000) ? _myGlobal._workingDate : _date;
            }
        }

        /// <summary>
        /// Reads the live stock-count documents dated up to date_end (newest first) into the
        /// document grid, and the balances into the balance grid.
        /// </summary>
        public void _loadDocument()
        {
            DataSet _data = _queryParameter._query(_myGlobal._databaseName,
                "select " + _myGlobal._fieldAndComma(_g.d.ic_trans._doc_no, _g.d.ic_trans._doc_date, _g.d.ic_trans._doc_time, _g.d.ic_trans._remark)
                + " from " + _g.d.ic_trans._table + " where " + _g.d.ic_trans._trans_flag + "=? and " + _g.d.ic_trans._last_status + "=0 and " + _g.d.ic_trans._doc_date + "<=?"
                + " order by " + _g.d.ic_trans._doc_date + " desc," + _g.d.ic_trans._doc_time + " desc," + _g.d.ic_trans._doc_no + " desc",
                _stockCountTransFlag, _dateEnd.Date);
            if (_data.Tables.Count > 0)
            {
                _docGrid._loadFromDataTable(_data.Tables[0]);
            }
            else
            {
                _docGrid._clear();
            }
            if (__balanceGrid != null)
            {
                MyLib._myGrid _range = new MyLib._myGrid();
                _range._addColumn("from_code", 1, 0, 10);
                _range._addColumn("to_code", 1, 0, 10);
                string _from = __conditionScreen._getDataStr(_g.d.ic_resource._ic_code_begin);
                string _to = __conditionScreen._getDataStr(_g.d.ic_resource._ic_code_end);
                if (_from.Length > 0 || _to.Length > 0)
                {
                    int _row = _range._addRow();
                    _range._cellUpdate(_row, 0, (_from.Length > 0) ? _from : _to, false);
                    _range._cellUpdate(_row, 1, (_to.Length > 0) ? _to : _from, false);
                }
                _icInfoProcess._stockBalanceType _type = (__conditionScreen._getDataStr(_g.d.ic_resource._show_all).Equals("1")) ? _icInfoProcess._stockBalanceType.ทั้งหมด : _icInfoProcess._stockBalanceType.เฉพาะคงเหลือน้อยกว่าจำนวน;
                DataSet _balance = new _myFrameWork()._query(_myGlobal._databaseName, new _icInfoProcess()._stkStockInfoAndBalanceByLotQuery(_g.g._productCostType.ค่าเฉลี่ย, _range, "", "", _dateEnd, true, _type, ""));
                if (_balance.Tables.Count > 0)
                {
                    __balanceGrid._loadFromDataTable(_balance.Tables[0]);
                }
            }
            _setProcessMessage(_docGrid._rowData.Count.ToString() + " " + _myGlobal._resource("เอกสาร"));
        }

        /// <summary>
        /// The ticked count documents as a quoted list for an IN condition ('SC001','SC002'); ""
        /// when none is ticked.
        /// </summary>
        public string _docNoPack()
        {
            List<string> _docNo = new List<string>();
            for (int _row = 0; _row < _docGrid._rowData.Count; _row++)
            {
                if (_myGlobal._intPhase(_docGrid._cellGet(_row, "check").ToString()) == 1)
                {
                    _docNo.Add("'" + _myGlobal._convertStrToQuery(_docGrid._cellGet(_row, _g.d.ic_trans._doc_no).ToString()) + "'");
                }
            }
            return string.Join(",", _docNo.ToArray());
        }

        /// <summary>Shows a line of progress or result under the documents.</summary>
        public void _setProcessMessage(string message)
        {
            _messageLabel.Text = message;
            _messageLabel.Refresh();
        }

        void _processButton_Click(object sender, EventArgs e)
        {
            if (_docNoPack().Length == 0)
            {
                MessageBox.Show(_myGlobal._resource("กรุณาเลือกเอกสารตรวจนับ"), _myGlobal._resource("เตือน"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            _processButton.Enabled = false;
            Cursor _cursor = this.Cursor;
            this.Cursor = Cursors.WaitCursor;
            try
            {
                _setProcessMessage(_myGlobal._resource("กำลังประมวลผล"));
                _processNow();
            }
            finally
            {
                this.Cursor = _cursor;
                _processButton.Enabled = true;
            }
            _loadDocument();
        }

        /// <summary>Writes the adjustments of the ticked documents; the subclass does the work.</summary>
        protected virtual void _processNow()
        {
        }

        /// <summary>
        /// Lists the items with stock in the counted warehouses and shelves that the ticked
        /// documents did not count.
        /// </summary>
        protected virtual void _productNotFoundButton_Click(object sender, EventArgs e)
        {
            _stockAutoAdjustProductNotFoundForm _form = new _stockAutoAdjustProductNotFoundForm(__conditionScreen, _docNoPack(), _dateEnd);
            _form.ShowDialog();
        }
    }
}
