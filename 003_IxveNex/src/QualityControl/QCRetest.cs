/*
 * Runs a quality-control retest screen. A header panel lets the user pick an existing lab record
 * and issue a new retest lab number, and a container grid sits below it. Entering a lab number
 * looks the lab up in ic_qc_lab, fills the read-only header fields, keeps the lab as SelectedLab
 * and caches its unit conversion values. Saving sends one XML batch that writes the header
 * (trans_flag 4002), its detail rows and, for new documents only, a new lab record. On success it
 * prints a label, starts lab processing on a background thread and creates a transfer document
 * from the header values, then clears the screen. Loading and deleting work on the same
 * header/detail pair keyed by doc_no, and the doc_no captured at load time is what an edit save
 * deletes before it inserts again.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Threading;

using MyLib;

namespace IxveNex.QualityControl
{
    /// <summary>
    /// Screen that pairs the retest header with the container grid; its overrides supply the base
    /// class with the list view, list filter, load, save, delete and print steps.
    /// </summary>
    public class QCRetest : _ManageTransData
    {
        RetestScreenTop retestScreenTop1;
        ICQCLabContainerControl icqcLabContainerControl1;

        /// <summary>
        /// Null if the config constructor throws, and possibly only partly loaded if LoadConfig
        /// throws, since both errors are swallowed; it is passed unchanged to the transfer-document
        /// process.
        /// </summary>
        _ic_qc_config _qcConfig;

        public QCRetest()
        {
            // Must run before the handlers below are attached, because it is what creates
            // icqcLabContainerControl1 and retestScreenTop1.
            this.InitializeComponent();

            try
            {
                _qcConfig = new _ic_qc_config();
                _qcConfig.LoadConfig();
            }
            catch
            {
            }


            // The container control asks this form for a status filter, reports when its container
            // selection changes and asks for the current lab number; these three subscriptions
            // answer it.
            icqcLabContainerControl1._containerStatusFilterEvent += new ICQCLabContainerControl._containerStatusFilterDelegate(icqcLabContainerControl1__containerStatusFilterEvent);
            icqcLabContainerControl1._afterSelectedContainerEventArgs += new IxveNex.QualityControl.ICQCLabContainerControl._afterSelectedContainer(icqcLabContainerControl1__afterSelectedContainerEventArgs);
            icqcLabContainerControl1.GetLabNoEventArgs += new ICQCLabContainerControl.GetLabNoDelegateEvent(icqcLabContainerControl1_GetLabNoEventArgs1);
        }
        /// <summary>
        /// Gives the container control the lab number currently in the header.
        /// </summary>
        string icqcLabContainerControl1_GetLabNoEventArgs1()
        {
            return this.retestScreenTop1._getDataStr(_g.d.ic_qc_lab._lab_no);
        }
        
        void icqcLabContainerControl1__afterSelectedContainerEventArgs()
        {
            // The selected containers' total goes both into the header quantity box and into the
            // header's cached qty field, which the transfer document later reads as its quantity.
            decimal msecond = this.icqcLabContainerControl1._selectedContainerTotalQty();
            this.retestScreenTop1.setQtyLab(msecond);            
        }

        string icqcLabContainerControl1__containerStatusFilterEvent()
        {
            // The filter value handed to the container control is always the fixed string "1".
            return "1";
        }


        protected override string getViewFormat()
        {
            return "screen_qc_manage";
        }

        protected override string DataListExtraWhere()
        {
            // The list shows only rows with trans_flag 4002, the value saveData writes. The header
            // deletes of deleteData and of an edit save append this filter, so a doc_no shared
            // with another kind of record is not removed here.
            return _g.d.ic_quality_control._trans_flag + @"=4002 ";
        }

        protected override _myGlobal._referFieldType[] referFieldList()
        {
            // doc_no is the only reference field for rows in the list.
            _myGlobal._referFieldType[] _itemSet = new List<MyLib._myGlobal._referFieldType>(){
                new MyLib._myGlobal._referFieldType(){_fieldName=_g.d.ic_quality_control._doc_no,_fieldDataType=1},                
            }.ToArray();
            return _itemSet;
        }

        protected override void printData()
        {
            _printFormData("IQC");
        }


        /// <summary>
        /// Builds a one-row label print job from the header values and shows it modally. It reads
        /// the screen, so it has to run before anything clears it.
        /// </summary>
        void _printFormData(string docTypeCode)
        {
            string docNo = retestScreenTop1._getDataStr(_g.d.ic_quality_control._doc_no).ToString().Trim();

            OBVIVIA._icQualityLabelPrint rep = new OBVIVIA._icQualityLabelPrint("", "")
            {
                StartPosition = FormStartPosition.CenterScreen
            };

            string _ic_code = retestScreenTop1._getDataStr(_g.d.ic_quality_control._ic_code);
            string _ic_name = retestScreenTop1._getDataStr(_g.d.ic_quality_control._ic_name);
            string _lot_number = retestScreenTop1._getDataStr(_g.d.ic_quality_control._lot_number);
            DateTime _mfd_date = retestScreenTop1._getDataDate(_g.d.ic_quality_control._mfd_date);
            DateTime _exp_date = retestScreenTop1._getDataDate(_g.d.ic_quality_control._exp_date);
            string _qm_name = retestScreenTop1._getDataStr(_g.d.ic_quality_control._mfn);
            // The label's lab number column is filled from the retest lab number (_lab_retest),
            // not from the lab that was looked up.
            string _ref_lab_no = retestScreenTop1._getDataStr(_g.d.ic_quality_control._lab_retest);
            DateTime _retest_date = retestScreenTop1._getDataDate(_g.d.ic_quality_control._lab_retest_date);


            int rowNumber = rep._printGrid._addRow();
            rep._printGrid._cellUpdate(rowNumber, _g.d.ic_quality_control._ic_qc_status, 0, true);
            rep._printGrid._cellUpdate(rowNumber, _g.d.ic_quality_control._ic_code, _ic_code, true);
            rep._printGrid._cellUpdate(rowNumber, _g.d.ic_quality_control._ic_name, _ic_name, true);
            rep._printGrid._cellUpdate(rowNumber, _g.d.ic_quality_control._lot_number, _lot_number, true);
            rep._printGrid._cellUpdate(rowNumber, _g.d.ic_quality_control._mfn, _qm_name, true);
            rep._printGrid._cellUpdate(rowNumber, _g.d.ic_quality_control._mfd_date, _mfd_date, true);
            rep._printGrid._cellUpdate(rowNumber, _g.d.ic_quality_control._exp_date, _exp_date, true);
            rep._printGrid._cellUpdate(rowNumber, _g.d.ic_quality_control._lab_no, _ref_lab_no, true);
            rep._printGrid._cellUpdate(rowNumber, _g.d.ic_quality_control._lab_retest_date, _retest_date, true);
            // The cell at column index 0 and print_qty are both set to 1, so the dialog opens with
            // a single label row to print.
            rep._printGrid._cellUpdate(rowNumber, 0, 1, true);
            rep._printGrid._cellUpdate(rowNumber, _g.d.ic_quality_control._print_qty, 1, true);

            // Repaints the grid with the new cells. ShowDialog then blocks, so during a save the
            // lab process, the after-save hooks and the transfer document all wait until the user
            // closes the print dialog.
            rep._printGrid.Invalidate();
            rep.ShowDialog();
        }



        #region FUNCTION

        /// <summary>
        /// Builds one XML batch with two deletes for each selected row, header and then details,
        /// and runs it with a single _queryList call.
        /// </summary>
        protected override void deleteData(GridRowData[] rowDatas)
        {
            StringBuilder _query = new StringBuilder(_myGlobal._xmlHeader + "<node>");
            foreach (GridRowData result in rowDatas)
            {
                // Single quotes are doubled so the doc_no stays inside the SQL literal; for
                // example A'1 is written as 'A''1'.
                string _code = ((Dictionary<string, object>)result)[_g.d.ic_quality_control._table + "." + _g.d.ic_quality_control._doc_no].ToString().Replace("'", "''");

                _query.AppendFormat(_myUtil._convertTextToXmlForQuery("delete from {0} {1}"),
                    _g.d.ic_quality_control._table, @" where " + _g.d.ic_quality_control._doc_no + @"='" + _code + @"' AND " + DataListExtraWhere());
                _query.AppendFormat(_myUtil._convertTextToXmlForQuery("delete from {0} {1}"),
                    _g.d.ic_quality_control_detail._table, @" where " + _g.d.ic_quality_control_detail._doc_no + @"='" + _code + @"'");
            }

            _query.Append(@"</node>");
            _myFrameWork _myFW = new _myFrameWork();
            string _result = _myFW._queryList(MyLib._myGlobal._databaseName, _query.ToString());
            // A non-empty result is taken as error text; in that case the list is not refreshed.
            if (_result.Length > 0)
            {
                MessageBox.Show(_result, "error");
                return;
            }
            else
            {
                MessageBox.Show("Success");
                this._dataList._refreshData();
            }
        }

        protected override void clearScreen()
        {
            // RetestScreenTop._clear also resets the cached qty, unit and conversion values used
            // by the transfer document.
            this.retestScreenTop1._clear();
            this.icqcLabContainerControl1.icqcLabContainerGrid1._clear();
        }

        void _myManageData1__closeScreen()
        {
            base.Dispose();
        }

        /// <summary>
        /// Loads one header and its details into the screen. It returns false, leaving the screen
        /// cleared, when the header query finds no row.
        /// </summary>
        protected override bool loadToScreen(GridRowData rowData, string whereString , bool forEdit)
        {
            clearScreen();
            string pvDocNo = ((Dictionary<string, object>)rowData)[_g.d.ic_quality_control._table + "." + _g.d.ic_quality_control._doc_no].ToString();

            // The header query uses the whereString supplied by the caller, while the detail query
            // is built from the row's doc_no. ic_name comes from a subquery on ic_inventory by
            // ic_code.
            string masterSelectQuery = "select *, (select name_1 from ic_inventory where ic_inventory.code = ic_quality_control.ic_code ) as " + _g.d.ic_quality_control._ic_name + " from " + _g.d.ic_quality_control._table + whereString;
            string detailSelectQuery = "select * from " + _g.d.ic_quality_control_detail._table + " WHERE " + _g.d.ic_quality_control_detail._doc_no + @"= '" + pvDocNo.Replace("'", "''") + "'";

            StringBuilder queryBuilder = new StringBuilder(_myGlobal._xmlHeader + "<node>");
            queryBuilder.Append(_myUtil._convertTextToXmlForQuery(masterSelectQuery));
            queryBuilder.Append(_myUtil._convertTextToXmlForQuery(detailSelectQuery));
            queryBuilder.Append(@"</node>");

            _myFrameWork _myFW = new _myFrameWork();
            // The batch returns one DataSet per query in the order they were appended, so index 0
            // holds the header and index 1 the details.
            ArrayList _ds = _myFW._queryListGetData(MyLib._myGlobal._databaseName, queryBuilder.ToString());
            if (_ds.Count > 0 && ((DataSet)_ds[0]).Tables[0].Rows.Count > 0)
            {
                DataTable result = ((DataSet)_ds[0]).Tables[0];
                DataTable dtDetail = ((DataSet)_ds[1]).Tables[0];

                this.retestScreenTop1._loadData(result);

                // _oldDocNo keeps the doc_no as loaded. An edit save deletes rows under this
                // value, so changing the doc_no on screen still replaces the original record.
                _oldDocNo = this.retestScreenTop1._getDataStr(_g.d.ic_quality_control._doc_no);

                // Copies the subquery's item name into the header box.
                retestScreenTop1._setDataStr(_g.d.ic_quality_control._ic_name, result.Rows[0][_g.d.ic_quality_control._ic_name].ToString());
                this.icqcLabContainerControl1.icqcLabContainerGrid1._loadFromDataTable(dtDetail);

                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Save Data
        /// </summary>
        protected override void saveData()
        {
            StringBuilder _query = new StringBuilder(_myGlobal._xmlHeader + "<node>");

            // Index 0 holds the header column list and index 1 the matching value list; trans_flag
            // and 4002 are appended to them at the insert below.
            ArrayList _columnList = retestScreenTop1._createQueryForDatabase();

            ProcessLabStatus proc = new ProcessLabStatus();

            // In edit mode the old master and detail rows are deleted and then everything is
            // inserted again in the same batch. An empty _oldDocNo deletes only rows whose doc_no
            // is empty. The header delete keeps to retest records (trans_flag 4002), as deleteData
            // does; the detail table has no trans_flag, so details go by doc_no alone.
            if (_mode == 2)
            {
                string _oldDocNoValue = (_oldDocNo ?? "").Replace("'", "''");
                _query.Append(_myUtil._convertTextToXmlForQuery(@"DELETE FROM " + _g.d.ic_quality_control._table + @" where doc_no = '" + _oldDocNoValue + @"' AND " + DataListExtraWhere()));
                _query.Append(_myUtil._convertTextToXmlForQuery(@"DELETE FROM " + _g.d.ic_quality_control_detail._table + @" where " + _g.d.ic_quality_control_detail._doc_no + @" = '" + _oldDocNoValue + @"' "));
            }

            // The 4002 flag is what DataListExtraWhere filters on, so the new header shows in the
            // list and later deletes match it.
            _query.Append(_myUtil._convertTextToXmlForQuery(
                @"INSERT INTO " + _g.d.ic_quality_control._table + @"(" + _columnList[0].ToString() + @"," + _g.d.ic_quality_control._trans_flag + @") VALUES (" + _columnList[1].ToString() + @",4002) "));

            // Every grid row is flagged as changed before the detail inserts are built, in step
            // with the edit path above, which has already deleted all of the old detail rows.
            this.icqcLabContainerControl1.icqcLabContainerGrid1._updateRowIsChangeAll(true);

            string _doc_no = retestScreenTop1._getDataStr(_g.d.ic_quality_control._doc_no);
            DateTime _doc_date = retestScreenTop1._getDataDate(_g.d.ic_quality_control._doc_date);

            // Each detail insert gets the header's doc_no and doc_date in front of the grid's own
            // columns. The trailing commas join the two lists; for example doc_no A'1 becomes
            // 'A''1', followed by the formatted date.
            string additionalColumn = _g.d.ic_quality_control_detail._doc_no + @"," + _g.d.ic_quality_control_detail._doc_date + @",";
            string additionalValue = "'" + (_doc_no ?? "").Replace("'", "''") + @"', '" + _myGlobal._convertDateToQuery(_doc_date) + @"', ";

            _query.Append(icqcLabContainerControl1.icqcLabContainerGrid1._createQueryForInsert(_g.d.ic_quality_control_detail._table, additionalColumn, additionalValue, false, true));

            string _labCode = retestScreenTop1._getDataStr(_g.d.ic_quality_control._lab_retest).ToString();
            // A lab record is written only when a retest lab number was entered and a lab was
            // picked (not on an edit, whose lab was written when it was first saved).
            if (_labCode.Trim().Length > 0 && retestScreenTop1.SelectedLab != null && this._mode == 1)
            {
                QCLab _lab = retestScreenTop1.SelectedLab;
                // The lab record picked earlier is reused with the new lab number put in its
                // place, referring to the lab it retests. Its other fields are the ones read when
                // it was picked, and the container list is replaced with the current one.
                _lab.RefLabNo = _lab.LabNo;
                // RefLabNo has to be copied from LabNo before LabNo is overwritten, otherwise both
                // would hold the new number.
                _lab.LabNo = _labCode;

                _lab.Containers = icqcLabContainerControl1.getLabContainers();

                // The lab insert text joins the same batch and is sent in the same _queryList call
                // as the header and details.
                _query.Append(proc.QueryInsertLab(_lab, true));
            }


            _query.Append(@"</node>");
            _myFrameWork _myFW = new _myFrameWork();
            string _result = _myFW._queryList(MyLib._myGlobal._databaseName, _query.ToString());
            if (_result.Length > 0)
            {
                // On failure nothing is cleared, so the user can correct the entries and save
                // again.
                MessageBox.Show(_result);
            }
            else
            {
                MessageBox.Show("Success");
                // Printing reads the header values, so it comes before clearScreen; it is modal
                // and blocks the steps after it.
                _printFormData("IQC");

                // Runs proc._process on a background thread so the form stays responsive;
                // IsBackground means the application can exit without waiting for it.
                Thread labProcess = new Thread(proc._process);
                labProcess.IsBackground = true;
                labProcess.Start();

                // _mode 1 is the insert path and any other mode is handled as an update, matching
                // the delete-and-insert step above.
                if (this._mode == 1)
                {
                    _afterInsertData();
                }
                else
                {
                    _afterUpdateData();
                }

                // Reads header values and the cached qty and unit fields, so it must run before
                // clearScreen.
                ProcesTransferDocRetest();

                clearScreen();
                this.retestScreenTop1._focusFirst();
            }

        }
        
        private void ProcesTransferDocRetest()
        {
            // Every argument is read from the header at call time. The mfd and exp dates are
            // passed already converted to query text, while doc_date is passed as a DateTime. qty,
            // unitCode, standvalue and divideValue are the header's cached fields.
            ProcessICQCTransferDoc proc = new ProcessICQCTransferDoc(3, _qcConfig);
            proc.CreateTransferDoc(this.retestScreenTop1._getDataDate(_g.d.ic_quality_control._doc_date),
                                   this.retestScreenTop1._getDataStr(_g.d.ic_quality_control._doc_no),
                                   this.retestScreenTop1._getDataStr(_g.d.ic_quality_control._ic_code),
                                   this.retestScreenTop1._getDataStr(_g.d.ic_quality_control._ic_name),
                                   this.retestScreenTop1.qty,
                                   this.retestScreenTop1.unitCode,
                                   this.retestScreenTop1.standvalue,
                                   this.retestScreenTop1.divideValue,
                                   this.retestScreenTop1._getDataStr(_g.d.ic_quality_control._lot_number),
                                   _myGlobal._convertDateToQuery(this.retestScreenTop1._getDataDate(_g.d.ic_quality_control._mfd_date)),
                                   _myGlobal._convertDateToQuery(this.retestScreenTop1._getDataDate(_g.d.ic_quality_control._exp_date)));
        }

        #endregion

        #region Generate Code
        /// <summary>
        /// Layout: the container control is added to _mainPanel before the header. The Top-docked
        /// header is therefore placed first, and the Fill-docked container takes the space left
        /// below it.
        /// </summary>
        private void InitializeComponent()
        {
            this.retestScreenTop1 = new IxveNex.QualityControl.RetestScreenTop();
            this.icqcLabContainerControl1 = new IxveNex.QualityControl.ICQCLabContainerControl();
            this._mainPanel.SuspendLayout();
            this._form1.SuspendLayout();
            this._form2.SuspendLayout();
            this.SuspendLayout();
            // 
            // _mainPanel
            // 
            this._mainPanel.Controls.Add(this.icqcLabContainerControl1);
            this._mainPanel.Controls.Add(this.retestScreenTop1);
            this._mainPanel.Size = new System.Drawing.Size(664, 727);
            // 
            // _dataList
            // 
            this._dataList.Size = new System.Drawing.Size(80, 752);

            // 
            // _form1
            // 
            this._form1.ClientSize = new System.Drawing.Size(80, 752);
            // 
            // _form2
            // 
            this._form2.ClientSize = new System.Drawing.Size(664, 752);
            // 
            // _dock
            // 
            this._dock.Size = new System.Drawing.Size(747, 771);
            // 
            // retestScreenTop1
            // 
            this.retestScreenTop1._isChange = false;
            this.retestScreenTop1.AutoSize = true;
            this.retestScreenTop1.BackColor = System.Drawing.Color.Transparent;
            this.retestScreenTop1.Dock = System.Windows.Forms.DockStyle.Top;
            this.retestScreenTop1.Location = new System.Drawing.Point(3, 3);
            this.retestScreenTop1.Name = "retestScreenTop1";
            this.retestScreenTop1.Size = new System.Drawing.Size(658, 291);
            this.retestScreenTop1.TabIndex = 0;
            // 
            // icqcLabContainerControl1
            // 
            this.icqcLabContainerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.icqcLabContainerControl1.Location = new System.Drawing.Point(3, 294);
            this.icqcLabContainerControl1.Name = "icqcLabContainerControl1";
            this.icqcLabContainerControl1.Size = new System.Drawing.Size(658, 430);
            this.icqcLabContainerControl1.TabIndex = 1;
            // 
            // QCRetest
            // 
            this.Name = "QCRetest";
            this._mainPanel.ResumeLayout(false);
            this._mainPanel.PerformLayout();
            this._form1.ResumeLayout(false);
            this._form1.PerformLayout();
            this._form2.ResumeLayout(false);
            this._form2.PerformLayout();
            this.ResumeLayout(false);

        }
        string icqcLabContainerControl1_GetLabNoEventArgs()
        {
            return this.retestScreenTop1._getDataStr(_g.d.ic_qc_lab._lab_no);
        }
        #endregion



    }

    /// <summary>
    /// Header form for a retest document. Besides its input fields, it keeps the lab record last
    /// found by lab number, plus cached quantity and unit values that the owning form reads when
    /// saving.
    /// </summary>
    public class RetestScreenTop : _myScreen
    {
        /// <summary>
        /// Set from the selected lab's RefDocType whenever a lab is loaded onto the screen.
        /// </summary>
        public int lastDocType = 0;
        /// <summary>
        /// Replaced only when a lab-number lookup finds a row. _clear leaves this field and
        /// lastDocType as they are.
        /// </summary>
        QCLab _selectedLab = null;

        public QCLab SelectedLab
        {
            get
            {
                return _selectedLab;
            }
        }

        /// <summary>
        /// qty is set through setQtyLab. standvalue and divideValue are the ic_unit_use conversion
        /// values for the lab's item and unit. All of these are passed to the transfer document and
        /// reset by _clear.
        /// </summary>
        public decimal qty = 0;
        public int standvalue = 0;
        public int divideValue= 0;
        public string unitCode = "";
        public string itemName = "";

        _myTextBox searchTextbox;

        public RetestScreenTop()
        {
            _table_name = _g.d.ic_quality_control._table;
            // Index handed to each field as it is added. It is not advanced after doc_no, so
            // doc_no and doc_format_code get the same value (1) and differ only in the second
            // argument (0 and 1).
            int count = 0;

            _addDateBox(count++, 0, 1, 0, _g.d.ic_quality_control._doc_date, 1, true, false);
            _addTextBox(count, 0, 1, 0, _g.d.ic_quality_control._doc_no, 1, 1, 1, true, false,false);
            _addTextBox(count++, 1, 1, 0, _g.d.ic_quality_control._doc_format_code, 1, 1, 0,true,false,true);
            _addTextBox(count++, 0, 1, 1, _g.d.ic_quality_control._lab_no, 1, 10, 1, true, false);
            _addDateBox(count++, 0, 1, 1, _g.d.ic_quality_control._retest_date, 1,true);
            _addTextBox(count++, 0, _g.d.ic_quality_control._ic_code, 10);
            _addTextBox(count++, 0, 1, 1, _g.d.ic_quality_control._ic_name, 1, 10, 0, true,false,true,false);
            _addTextBox(count++, 0, _g.d.ic_quality_control._lot_number, 50);
            _addTextBox(count++, 0, _g.d.ic_quality_control._mfn, 10);
            _addDateBox(count++, 0, 1, 1, _g.d.ic_quality_control._mfd_date,1,true);
            _addDateBox(count++, 0, 1, 1, _g.d.ic_quality_control._exp_date,1,true);

            // The status combo offers four choices and is filled from the looked-up lab's
            // LabStatus.
            _addComboBox(count++, 0, _g.d.ic_quality_control._ic_qc_status, true,new string[]{
            _g.d.ic_quality_control._ic_qc_quarantine,_g.d.ic_quality_control._ic_qc_pass,_g.d.ic_quality_control._ic_qc_reject,_g.d.ic_quality_control._ic_qc_inprocess
            }, false);

            _addTextBox(count++, 0, 1, 1, _g.d.ic_quality_control._lab_retest, 1, 10, 1, true, false);
            _addDateBox(count++, 0, 1, 1, _g.d.ic_quality_control._lab_retest_date, 1,true,false,true,_g.d.ic_quality_control._retest_date);

            // Quantity display format taken from the shared number-format setting with argument 1.
            string _number = _myGlobal._getFormatNumber(_g.g._getFormatNumberStr(1));
            _addNumberBox(count++, 0, 1, 1,_g.d.ic_quality_control._qty, 1, 2, true,_number,false);
            _addTextBox(count++, 0, 1, 1, _g.d.ic_quality_control._unit_code, 1, 10, 1, true, false);

            _enabedControl(_g.d.ic_resource._balance_qty, false);
            _changeResource(_g.d.ic_resource._balance_qty, "จำนวน");
            // These fields are filled from the lab lookup, so they are disabled for typing.
            _enabedControl(_g.d.ic_quality_control._doc_format_code, false);
            _enabedControl(_g.d.ic_quality_control._retest_date, false);
            _enabedControl(_g.d.ic_quality_control._ic_code, false);
            _enabedControl(_g.d.ic_quality_control._ic_name, false);
            _enabedControl(_g.d.ic_quality_control._lot_number, false);
            _enabedControl(_g.d.ic_quality_control._mfn, false);
            _enabedControl(_g.d.ic_quality_control._mfd_date, false);
            _enabedControl(_g.d.ic_quality_control._exp_date, false);
            _enabedControl(_g.d.ic_quality_control._ic_qc_status, false);


            // The search handler offers pickers for doc_no, lab_no and lab_retest; the change
            // handler runs the lab lookup.
            this._textBoxSearch += new TextBoxSearchHandler(QCDetailScreenTopControl__textBoxSearch);
            this._textBoxChanged += new MyLib.TextBoxChangedHandler(QCDetailScreenTopControl__textBoxChanged);
        }

        public override void _clear()
        {
            base._clear();
            this.qty = 0;
            this.unitCode = "";
            this.itemName = "";
            this.standvalue = 0;
            this.divideValue = 0;
        }

        public void setQtyLab(decimal qty)
        {
            // Updates both the visible box and the qty field, because the transfer document reads
            // the field and not the box.
            _setDataNumber(_g.d.ic_quality_control._qty, qty);
            this.qty = qty;
        }
        void QCDetailScreenTopControl__textBoxChanged(object sender,string name)
        {
            // Only a change to lab_no starts a lookup; all other fields are ignored here.
            if (name.Equals(_g.d.ic_quality_control._lab_no))
            {
                string _oldcode = _getDataStr(_g.d.ic_quality_control._lab_no);

                StringBuilder _query = new StringBuilder();
                // Reads the lab row by lab_no. Subqueries add the item name and retest-day count
                // from ic_inventory, and the stand_value and divide_value for the lab's item and
                // unit from ic_unit_use.
                _query.Append(
                       "select " + _g.d.ic_qc_lab._lab_no + @", " + _g.d.ic_qc_lab._retest_date + @", " +
                           _g.d.ic_qc_lab._item_code + @", (select name_1 from ic_inventory where ic_inventory.code = ic_qc_lab.item_code ) as " + _g.d.ic_qc_lab._item_name + ", (select qc_product_retest_day from ic_inventory where ic_inventory.code = ic_qc_lab.item_code ) as " + _g.d.ic_inventory._qc_product_retest_day + ", " +
                       _g.d.ic_qc_lab._lot_number + @", " + _g.d.ic_qc_lab._mfd_date + @", " + _g.d.ic_qc_lab._expire_date + @", " +
                       _g.d.ic_qc_lab._mfn_name + @", " + _g.d.ic_qc_lab._lab_status + @", " + _g.d.ic_qc_lab._ref_doc_type + @", (select stand_value from ic_unit_use  where ic_unit_use.ic_code = ic_qc_lab.item_code and ic_unit_use.code = ic_qc_lab.unit_code ) as stand_value , (select divide_value from ic_unit_use  where ic_unit_use.ic_code = ic_qc_lab.item_code and ic_unit_use.code = ic_qc_lab.unit_code ) as divide_value ," +
                       _g.d.ic_qc_lab._ref_lab_no + @"," + _g.d.ic_qc_lab._doc_ref + "," + _g.d.ic_qc_lab._doc_ref_date + "," + _g.d.ic_qc_lab._cust_code + "," + _g.d.ic_qc_lab._identify_by + "," + _g.d.ic_qc_lab._container_qty + "," +
                       _g.d.ic_qc_lab._doc_line_number + @"," + _g.d.ic_qc_lab._container_weight + "," + _g.d.ic_qc_lab._unit_code +
                       " from " + _g.d.ic_qc_lab._table +
                       " where " + _g.d.ic_qc_lab._lab_no + @" = '" + (_oldcode ?? "").Replace("'", "''") + @"' "
                         );

                DataSet _getData = new _myFrameWork()._queryShort(_query.ToString());
                // When no row matches, nothing on the screen or in the cached fields changes.
                if (_getData.Tables.Count > 0 && _getData.Tables[0].Rows.Count > 0)
                {
                    // Only the first matching row is used. Dates go through _convertDateFromQuery,
                    // and the numeric columns are parsed with _intPhase or _decimalPhase.
                    QCLab tmpLab = new QCLab();
                    tmpLab.LabNo = _getData.Tables[0].Rows[0][_g.d.ic_qc_lab._lab_no].ToString();
                    tmpLab.RefLabNo = _getData.Tables[0].Rows[0][_g.d.ic_qc_lab._ref_lab_no].ToString();
                    tmpLab.ItemCode = _getData.Tables[0].Rows[0][_g.d.ic_qc_lab._item_code].ToString();
                    tmpLab.DocRef = _getData.Tables[0].Rows[0][_g.d.ic_qc_lab._doc_ref].ToString();

                    tmpLab.DocRefDate = _myGlobal._convertDateFromQuery(_getData.Tables[0].Rows[0][_g.d.ic_qc_lab._doc_ref_date].ToString());
                    tmpLab.CustCode = _getData.Tables[0].Rows[0][_g.d.ic_qc_lab._cust_code].ToString();
                    tmpLab.LotNumber = _getData.Tables[0].Rows[0][_g.d.ic_qc_lab._lot_number].ToString();
                    tmpLab.MfnName = _getData.Tables[0].Rows[0][_g.d.ic_qc_lab._mfn_name].ToString();

                    tmpLab.MfdDate = _myGlobal._convertDateFromQuery(_getData.Tables[0].Rows[0][_g.d.ic_qc_lab._mfd_date].ToString());
                    tmpLab.ExpireDate = _myGlobal._convertDateFromQuery(_getData.Tables[0].Rows[0][_g.d.ic_qc_lab._expire_date].ToString());
                    tmpLab.RetestDate = _myGlobal._convertDateFromQuery(_getData.Tables[0].Rows[0][_g.d.ic_qc_lab._retest_date].ToString());
                    tmpLab.RefDocType = _myGlobal._intPhase(_getData.Tables[0].Rows[0][_g.d.ic_qc_lab._ref_doc_type].ToString());
                    tmpLab.IdentifyBy = _getData.Tables[0].Rows[0][_g.d.ic_qc_lab._identify_by].ToString();
                    tmpLab.ContainerQty = _myGlobal._decimalPhase(_getData.Tables[0].Rows[0][_g.d.ic_qc_lab._container_qty].ToString());
                    tmpLab.DocLineNumber = _myGlobal._intPhase(_getData.Tables[0].Rows[0][_g.d.ic_qc_lab._doc_line_number].ToString());
                    tmpLab.ContainerWeight = _myGlobal._decimalPhase(_getData.Tables[0].Rows[0][_g.d.ic_qc_lab._container_weight].ToString());
                    tmpLab.UnitCode = _getData.Tables[0].Rows[0][_g.d.ic_qc_lab._unit_code].ToString();
                    tmpLab.ItemName = _getData.Tables[0].Rows[0][_g.d.ic_qc_lab._item_name].ToString();
                    tmpLab.LabStatus = _myGlobal._intPhase(_getData.Tables[0].Rows[0][_g.d.ic_qc_lab._lab_status].ToString());
                    tmpLab.RetestNextDays = _myGlobal._intPhase(_getData.Tables[0].Rows[0][_g.d.ic_inventory._qc_product_retest_day].ToString());

                    // The lab has to be stored before LoadSelectedLabToScreen runs, because that
                    // method reads _selectedLab.
                    _selectedLab = tmpLab;
                    LoadSelectedLabToScreen();
                    // These are read by their stand_value and divide_value aliases and are parsed
                    // as integers.
                    this.standvalue = _myGlobal._intPhase(_getData.Tables[0].Rows[0]["stand_value"].ToString());
                    this.divideValue = _myGlobal._intPhase(_getData.Tables[0].Rows[0]["divide_value"].ToString());
                    this.itemName = _getData.Tables[0].Rows[0][_g.d.ic_qc_lab._item_name].ToString();
                    this.unitCode = _getData.Tables[0].Rows[0][_g.d.ic_qc_lab._unit_code].ToString();

                }

            }
        }

        /// <summary>
        /// Copies the selected lab's item, lot, manufacturer, dates, status and unit into the
        /// header. It needs _selectedLab to be set beforehand.
        /// </summary>
        public void LoadSelectedLabToScreen()
        {
            _setDataDate(_g.d.ic_quality_control._lab_retest_date, _selectedLab.RetestDate);
            _setDataStr(_g.d.ic_quality_control._ic_code, _selectedLab.ItemCode);
            _setDataStr(_g.d.ic_quality_control._ic_name, _selectedLab.ItemName);

            _setDataStr(_g.d.ic_quality_control._lot_number, _selectedLab.LotNumber);
            _setDataStr(_g.d.ic_quality_control._mfn, _selectedLab.MfnName);
            _setDataDate(_g.d.ic_quality_control._mfd_date, _selectedLab.MfdDate);
            _setDataDate(_g.d.ic_quality_control._exp_date, _selectedLab.ExpireDate);

            _setComboBox(_g.d.ic_quality_control._ic_qc_status, _selectedLab.LabStatus);


            lastDocType = _selectedLab.RefDocType;
            // The final retest date is the current date and time plus RetestNextDays; for example,
            // 90 gives a date 90 days from now and 0 gives now.
            int days = _selectedLab.RetestNextDays;
            DateTime edt = DateTime.Now.AddDays(days);
            _setDataDate(_g.d.ic_quality_control._lab_retest_date, edt);
            _setDataStr(_g.d.ic_qc_lab._unit_code, _selectedLab.UnitCode);
        }

        void QCDetailScreenTopControl__textBoxSearch(object sender)
        {
            // Kept in a field and used to tell apart which of the three search boxes raised the
            // event.
            searchTextbox = (_myTextBox)sender;
            if (searchTextbox._name.Equals(_g.d.ic_quality_control._doc_no))
            {
                _searchDataFull _searchScreen = new _searchDataFull();
                _searchScreen._dataList._loadViewFormat(_g.g._search_screen_erp_doc_format, 1, false);
                // For doc_no, the picker lists only document formats whose screen_code is QCR.
                _searchScreen._dataList._extraWhere = _g.d.erp_doc_format._screen_code + @"='QCR' ";
                _searchScreen._dataList._gridData._mouseClick += new MouseClickHandler((object searchSender, MyLib.GridCellEventArgs e) =>
                {
                    _searchScreen.Close();
                    string _code = _searchScreen._dataList._gridData._cellGet(e._row, _g.d.erp_doc_format._table + "." + _g.d.erp_doc_format._code).ToString();
                    string _format = _searchScreen._dataList._gridData._cellGet(e._row, _g.d.erp_doc_format._table + "." + _g.d.erp_doc_format._format).ToString();
                    DateTime _date = this._getDataDate(_g.d.ic_quality_control._doc_date);

                    // Generates the next number in ic_quality_control.doc_no for the chosen code
                    // and format, based on the header's document date.
                    string _getDocNo = new _g.SMLAutoRunning(_g.d.ic_quality_control._table, _g.d.ic_quality_control._doc_no, _code, _format, _date).Next();

                    // The format code is stored together with the generated number.
                    this._setDataStr(_g.d.ic_quality_control._doc_format_code, _code);
                    this._setDataStr(_g.d.ic_quality_control._doc_no, _getDocNo);
                });
                MyLib._myGlobal._startSearchBox(searchTextbox, "QCLAB", _searchScreen);

            }//Lab
            else if (searchTextbox._name.Equals(_g.d.ic_quality_control._lab_no))
            {
                _searchDataFull _searchScreen = new _searchDataFull();
                // For lab_no, the picker lists labs from the screen_qc_lab view; choosing one puts
                // that lab number into the header.
                _searchScreen._dataList._loadViewFormat("screen_qc_lab", 1, false);
                _searchScreen._dataList._gridData._mouseClick += new MouseClickHandler((object searchSender, MyLib.GridCellEventArgs e) =>
                {
                    _searchScreen.Close();
                    string _code = _searchScreen._dataList._gridData._cellGet(e._row, _g.d.ic_qc_lab._table + "." + _g.d.ic_qc_lab._lab_no).ToString();
                    this._setDataStr(_g.d.ic_quality_control._lab_no, _code);
                });
                MyLib._myGlobal._startSearchBox(searchTextbox, "Lab", _searchScreen);

            }
            else if (searchTextbox._name.Equals(_g.d.ic_quality_control._lab_retest))
            {
                _searchDataFull _searchScreen = new _searchDataFull();
                _searchScreen._dataList._loadViewFormat(_g.g._search_screen_erp_doc_format, 1, false);
                // For the retest lab number, the picker lists formats with screen_code QCLAB.
                // Numbering runs against ic_qc_lab.lab_no and uses today's date, not the document
                // date.
                _searchScreen._dataList._extraWhere = _g.d.erp_doc_format._screen_code + @"='QCLAB' ";
                _searchScreen._dataList._gridData._mouseClick += new MouseClickHandler((object searchSender, MyLib.GridCellEventArgs e) =>
                {
                    _searchScreen.Close();
                    string _code = _searchScreen._dataList._gridData._cellGet(e._row, _g.d.erp_doc_format._table + "." + _g.d.erp_doc_format._code).ToString();
                    string _format = _searchScreen._dataList._gridData._cellGet(e._row, _g.d.erp_doc_format._table + "." + _g.d.erp_doc_format._format).ToString();

                    string _getDocNo = new _g.SMLAutoRunning(_g.d.ic_qc_lab._table, _g.d.ic_qc_lab._lab_no, _code, _format, DateTime.Now).Next();

                    this._setDataStr(_g.d.ic_quality_control._lab_retest, _getDocNo);
                });
                // Unlike the other two pickers, this one is opened directly as a maximized modal
                // dialog owned by the header.
                _searchScreen.WindowState = FormWindowState.Maximized;
                _searchScreen.ShowDialog(this);
            }
        }
    }
}
