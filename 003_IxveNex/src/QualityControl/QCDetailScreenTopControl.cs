/*
 * Header editor for a QC document, laid out as a one-column _myScreen. Entering or picking a lab
 * number reads its ic_qc_lab row and fills the item, lot, maker, dates and unit into fields the
 * user cannot edit. It also caches the lab's status and the unit's stand and divide factors.
 * CreateTransferDoc relies on that cache to choose the warehouse the goods leave, and hands the
 * header values to ProcessICQCTransferDoc. The document number is built from a chosen QC document
 * format and the document date. Pass and reject variants drop the status box, and a separate
 * control stacks a tool bar over the header.
 */
using System;
using System.Data;
using System.Windows.Forms;
using MyLib;

namespace IxveNex.QualityControl
{
    /// <summary>
    /// Header of a QC document (ic_quality_control): date, number (from a QC document format),
    /// the lab tested (its item, lot, maker and dates fill in), optionally the status chosen
    /// (0 quarantine, 1 pass, 2 reject, 3 in process), the quantity and unit. After a save it
    /// writes the stock transfer of the goods to the warehouse of the status.
    /// </summary>
    public class QCDetailScreenTopControl : _myScreen
    {
        /// <summary>erp_doc_format.screen_code of the QC document formats.</summary>
        public const string _docFormatScreenCode = "QC";

        /// <summary>
        /// The text box whose search button was pressed, set at the start of the search handler.
        /// </summary>
        _myTextBox _searchTextbox;
        /// <summary>
        /// Unit factors of the lab's unit, passed to the transfer. They stay 1 when the unit has
        /// none.
        /// </summary>
        int _standValue = 1;
        int _divideValue = 1;
        /// <summary>
        /// -1 means no lab has been read since the last clear, or the lab number was not found.
        /// </summary>
        int _labStatus = -1;

        public QCDetailScreenTopControl() : this(true)
        {
        }

        /// <param name="withStatus">The status is chosen on screen (else the screen that saves sets it).</param>
        public QCDetailScreenTopControl(bool withStatus)
        {
            this._table_name = _g.d.ic_quality_control._table;
            this._maxColumn = 1;
            // Each field takes the next row. Without the status box the rows below it move up by
            // one.
            int __row = 0;
            this._addDateBox(__row++, 0, 1, 0, _g.d.ic_quality_control._doc_date, 1, true, false);
            this._addTextBox(__row++, 0, 1, 0, _g.d.ic_quality_control._doc_no, 1, 25, 1, true, false, false);
            this._addTextBox(__row++, 0, 1, 0, _g.d.ic_quality_control._lab_no, 1, 25, 1, true, false, false);
            this._addTextBox(__row++, 0, 1, 0, _g.d.ic_quality_control._ic_code, 1, 25, 0, true, false, false);
            this._addTextBox(__row++, 0, 1, 0, _g.d.ic_quality_control._ic_name, 1, 100);
            this._addTextBox(__row++, 0, 1, 0, _g.d.ic_quality_control._lot_number, 1, 50);
            this._addTextBox(__row++, 0, 1, 0, _g.d.ic_quality_control._mfn, 1, 100);
            this._addDateBox(__row++, 0, 1, 0, _g.d.ic_quality_control._mfd_date, 1, true);
            this._addDateBox(__row++, 0, 1, 0, _g.d.ic_quality_control._exp_date, 1, true);
            this._addDateBox(__row++, 0, 1, 0, _g.d.ic_quality_control._retest_date, 1, true);
            if (withStatus)
            {
                // Options are listed in the order of the status numbers 0 to 3.
                this._addComboBox(__row++, 0, _g.d.ic_quality_control._ic_qc_status, true, new string[] { _g.d.ic_quality_control._ic_qc_quarantine, _g.d.ic_quality_control._ic_qc_pass, _g.d.ic_quality_control._ic_qc_reject, _g.d.ic_quality_control._ic_qc_inprocess }, false);
            }
            this._addNumberBox(__row++, 0, 1, 0, _g.d.ic_quality_control._qty, 1, 2, true, _myGlobal._getFormatNumber(_g.g._getFormatNumberStr(1)));
            this._addTextBox(__row++, 0, 1, 0, _g.d.ic_quality_control._unit_code, 1, 25);

            // These come from the lab.
            foreach (string __field in new string[] { _g.d.ic_quality_control._ic_code, _g.d.ic_quality_control._ic_name, _g.d.ic_quality_control._lot_number, _g.d.ic_quality_control._mfn,
                _g.d.ic_quality_control._mfd_date, _g.d.ic_quality_control._exp_date, _g.d.ic_quality_control._retest_date, _g.d.ic_quality_control._unit_code })
            {
                this._enabedControl(__field, false);
            }
            // Default date. The document number search also reads it.
            this._setDataDate(_g.d.ic_quality_control._doc_date, DateTime.Now);
            this._textBoxSearch += new TextBoxSearchHandler(QCDetailScreenTopControl__textBoxSearch);
            this._textBoxChanged += new TextBoxChangedHandler(QCDetailScreenTopControl__textBoxChanged);
        }

        public override void _clear()
        {
            // After the base clear the date is restored, and the lab cache and factors are reset
            // so the next document does not inherit them.
            base._clear();
            this._setDataDate(_g.d.ic_quality_control._doc_date, DateTime.Now);
            this._standValue = 1;
            this._divideValue = 1;
            this._labStatus = -1;
        }

        /// <summary>The quantity of the containers chosen.</summary>
        public void setQtyLab(decimal qty)
        {
            // Called from the quarantine screen whenever the selection of containers changes.
            this._setDataNumber(_g.d.ic_quality_control._qty, qty);
        }

        /// <summary>
        /// Writes the transfer of the document's goods to the warehouse of status, out of the
        /// warehouse of the lab's status; its number, "" when none.
        /// </summary>
        public string CreateTransferDoc(int status, _ic_qc_config config)
        {
            // With no cached lab, it is read now without changing what is on screen.
            if (this._labStatus == -1)
            {
                this._readLab(this._getDataStr(_g.d.ic_quality_control._lab_no), false);
            }
            ProcessICQCTransferDoc __process = new ProcessICQCTransferDoc(status, config);
            // Example: lab status 1 with a save to status 0 sets the source to 1, so the goods
            // move from the pass warehouse to quarantine. If the lab is unknown or already has the
            // target status, the default source stays (1 for status 3, otherwise 0). If source and
            // target warehouse and location then match, no transfer is written.
            if (this._labStatus >= 0 && this._labStatus != status)
            {
                __process._fromStatus = this._labStatus;
            }
            // The mfd and exp dates are passed as query-format text, and the transfer converts
            // them back.
            return __process.CreateTransferDoc(this._getDataDate(_g.d.ic_quality_control._doc_date),
                this._getDataStr(_g.d.ic_quality_control._doc_no),
                this._getDataStr(_g.d.ic_quality_control._ic_code),
                this._getDataStr(_g.d.ic_quality_control._ic_name),
                this._getDataNumber(_g.d.ic_quality_control._qty),
                this._getDataStr(_g.d.ic_quality_control._unit_code),
                this._standValue,
                this._divideValue,
                this._getDataStr(_g.d.ic_quality_control._lot_number),
                _myGlobal._convertDateToQuery(this._getDataDate(_g.d.ic_quality_control._mfd_date)),
                _myGlobal._convertDateToQuery(this._getDataDate(_g.d.ic_quality_control._exp_date)));
        }

        void QCDetailScreenTopControl__textBoxChanged(object sender, string name)
        {
            // Each change to lab_no rereads the lab. An unknown number only resets the status to
            // -1 and leaves the filled fields as they were.
            if (name.Equals(_g.d.ic_quality_control._lab_no))
            {
                this._readLab(this._getDataStr(_g.d.ic_quality_control._lab_no), true);
            }
        }

        /// <summary>Reads the lab (and the unit's factors); toScreen fills the item, lot, maker and dates.</summary>
        void _readLab(string labNo, bool toScreen)
        {
            // The factors come from the item's ic_unit_use row for the lab's unit. A null labNo is
            // queried as "".
            DataSet __data = _queryParameter._query(_myGlobal._databaseName, "select lab_no, item_code, lot_number, mfn_name, mfd_date, expire_date, retest_date, unit_code, lab_status"
                + ", (select name_1 from ic_inventory where ic_inventory.code = ic_qc_lab.item_code) as item_name"
                + ", (select stand_value from ic_unit_use where ic_unit_use.ic_code = ic_qc_lab.item_code and ic_unit_use.code = ic_qc_lab.unit_code) as stand_value"
                + ", (select divide_value from ic_unit_use where ic_unit_use.ic_code = ic_qc_lab.item_code and ic_unit_use.code = ic_qc_lab.unit_code) as divide_value"
                + " from ic_qc_lab where lab_no = ?", labNo ?? "");
            if (__data.Tables.Count == 0 || __data.Tables[0].Rows.Count == 0)
            {
                this._labStatus = -1;
                return;
            }
            DataRow __lab = __data.Tables[0].Rows[0];
            this._labStatus = _myGlobal._intPhase(__lab["lab_status"].ToString());
            decimal __stand = _myGlobal._decimalPhase(__lab["stand_value"].ToString());
            decimal __divide = _myGlobal._decimalPhase(__lab["divide_value"].ToString());
            // A zero, such as from a missing unit row, becomes 1. Other values are cut to whole
            // numbers, for example 2.5 gives 2.
            this._standValue = (__stand == 0M) ? 1 : (int)__stand;
            this._divideValue = (__divide == 0M) ? 1 : (int)__divide;
            if (toScreen)
            {
                this._setDataStr(_g.d.ic_quality_control._ic_code, __lab["item_code"].ToString(), __lab["item_name"].ToString(), true);
                this._setDataStr(_g.d.ic_quality_control._ic_name, __lab["item_name"].ToString());
                this._setDataStr(_g.d.ic_quality_control._lot_number, __lab["lot_number"].ToString());
                this._setDataStr(_g.d.ic_quality_control._mfn, __lab["mfn_name"].ToString());
                // Dates arrive as text and are converted with _convertDateFromQuery before being
                // shown.
                this._setDataDate(_g.d.ic_quality_control._mfd_date, _myGlobal._convertDateFromQuery(__lab["mfd_date"].ToString()));
                this._setDataDate(_g.d.ic_quality_control._exp_date, _myGlobal._convertDateFromQuery(__lab["expire_date"].ToString()));
                this._setDataDate(_g.d.ic_quality_control._retest_date, _myGlobal._convertDateFromQuery(__lab["retest_date"].ToString()));
                this._setDataStr(_g.d.ic_quality_control._unit_code, __lab["unit_code"].ToString());
            }
        }

        void QCDetailScreenTopControl__textBoxSearch(object sender)
        {
            this._searchTextbox = (_myTextBox)sender;
            // Only the doc_no and lab_no search boxes react. Any other search does nothing.
            if (this._searchTextbox._name.Equals(_g.d.ic_quality_control._doc_no))
            {
                // A QC document format gives the next number, dated by the document date.
                _searchDataFull __search = new _searchDataFull();
                __search._dataList._loadViewFormat(_g.g._search_screen_erp_doc_format, _myGlobal._userSearchScreenGroup, false);
                // Only formats whose screen_code is "QC" are listed.
                __search._dataList._extraWhere = _g.d.erp_doc_format._screen_code + "='" + _docFormatScreenCode + "'";
                __search._dataList._gridData._mouseClick += delegate (object s, GridCellEventArgs e)
                {
                    __search.Close();
                    string __code = __search._dataList._gridData._cellGet(e._row, _g.d.erp_doc_format._table + "." + _g.d.erp_doc_format._code).ToString();
                    string __format = __search._dataList._gridData._cellGet(e._row, _g.d.erp_doc_format._table + "." + _g.d.erp_doc_format._format).ToString();
                    // The click closes the search, then builds the next number from the chosen
                    // format's code and pattern using the current document date. Changing the date
                    // afterwards does not renumber.
                    this._setDataStr(_g.d.ic_quality_control._doc_no, new _g.SMLAutoRunning(_g.d.ic_quality_control._table, _g.d.ic_quality_control._doc_no, __code, __format, this._getDataDate(_g.d.ic_quality_control._doc_date)).Next());
                };
                __search.StartPosition = FormStartPosition.CenterScreen;
                __search.ShowDialog(this);
            }
            else if (this._searchTextbox._name.Equals(_g.d.ic_quality_control._lab_no))
            {
                _searchDataFull __search = new _searchDataFull();
                __search._dataList._loadViewFormat("screen_qc_lab", _myGlobal._userSearchScreenGroup, false);
                __search._dataList._gridData._mouseClick += delegate (object s, GridCellEventArgs e)
                {
                    __search.Close();
                    // Copies the lab number from the clicked row of the screen_qc_lab list.
                    this._setDataStr(_g.d.ic_quality_control._lab_no, __search._dataList._gridData._cellGet(e._row, _g.d.ic_qc_lab._table + "." + _g.d.ic_qc_lab._lab_no).ToString());
                };
                __search.StartPosition = FormStartPosition.CenterScreen;
                __search.ShowDialog(this);
            }
        }
    }

    /// <summary>Header of a QC pass document (the status is pass).</summary>
    public class QCDetailScreenPassControl : QCDetailScreenTopControl
    {
        /// <summary>
        /// false means no status box. The screen that saves supplies the status.
        /// </summary>
        public QCDetailScreenPassControl() : base(false)
        {
        }
    }

    /// <summary>Header of a QC reject document (the status is reject).</summary>
    public class QCDetailScreenRejectControl : QCDetailScreenTopControl
    {
        public QCDetailScreenRejectControl() : base(false)
        {
        }
    }

    /// <summary>
    /// The document side of the general QC screen: a tool bar (save, print, close) over the
    /// document header.
    /// </summary>
    public class QCDetailScreenControl : UserControl
    {
        public QCDetailScreenTopControl qcDetailScreenTopControl1;
        /// <summary>
        /// The buttons are public so the hosting screen can attach their actions. No click handlers
        /// are set here.
        /// </summary>
        public ToolStripMyButton _saveButton;
        public ToolStripMyButton _printButton;
        public ToolStripMyButton _closeButton;

        public QCDetailScreenControl()
        {
            ToolStrip __toolStrip = new ToolStrip();
            __toolStrip.GripStyle = ToolStripGripStyle.Hidden;
            this._saveButton = new ToolStripMyButton();
            this._saveButton.ResourceName = "บันทึกข้อมูล";
            this._saveButton.Text = "บันทึกข้อมูล";
            this._saveButton.Image = global::IxveNex.Properties.Resources.disk_blue;
            this._printButton = new ToolStripMyButton();
            this._printButton.ResourceName = "พิมพ์";
            this._printButton.Text = "พิมพ์";
            this._printButton.Image = global::IxveNex.Properties.Resources.edit;
            this._closeButton = new ToolStripMyButton();
            this._closeButton.ResourceName = "ปิดหน้าจอ";
            this._closeButton.Text = "ปิดหน้าจอ";
            this._closeButton.Image = global::IxveNex.Properties.Resources.error;
            __toolStrip.Items.AddRange(new ToolStripItem[] { this._saveButton, this._printButton, new ToolStripSeparator(), this._closeButton });
            // The parameterless constructor includes the status combo box.
            this.qcDetailScreenTopControl1 = new QCDetailScreenTopControl();
            this.qcDetailScreenTopControl1.Dock = DockStyle.Top;
            this.qcDetailScreenTopControl1.AutoSize = true;
            Panel __panel = new Panel();
            __panel.Dock = DockStyle.Fill;
            __panel.AutoScroll = true;
            __panel.Controls.Add(this.qcDetailScreenTopControl1);
            // The panel is added before the tool strip, so the strip (docked top by default) docks
            // first and the scrolling panel fills the space below it.
            this.Controls.Add(__panel);
            this.Controls.Add(__toolStrip);
        }
    }
}
