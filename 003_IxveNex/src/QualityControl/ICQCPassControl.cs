/*
 * Manages quality-control records whose status field equals 1 on top of the _ManageTransData base.
 * The list is filtered to that status. Loading fills a header control and a container grid from
 * two queries sent as one XML batch. Saving writes both back in a single batch. The container
 * control gets its status filter and lab number from this screen through events, and it reports
 * the selected container quantity back to the header. After a successful save, a transfer document
 * is created, a label print dialog opens, lab status processing starts on a background thread, and
 * the screen is cleared.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using MyLib;
using OBVIVIA;

namespace IxveNex.QualityControl
{
    public class ICQCPassControl : MyLib._ManageTransData
    {
        private QCDetailScreenPassControl qcDetailScreenTopControl1;
        private ICQCLabContainerControl icqcLabContainerControl1;
        private _ic_qc_config _qcConfig;

        public ICQCPassControl()
            : base()
        {
            InitializeComponent();
            // Any exception while creating or loading the config is swallowed. In that case
            // _qcConfig is either null or not loaded when CreateTransferDoc passes it on.
            try
            {
                this._qcConfig = new _ic_qc_config();
                this._qcConfig.LoadConfig();
            }
            catch
            {

            }
            this.icqcLabContainerControl1._containerStatusFilterEvent += IcqcLabContainerControl1__containerStatusFilterEvent;
            this.icqcLabContainerControl1._afterSelectedContainerEventArgs += IcqcLabContainerControl1__afterSelectedContainerEventArgs;
        }

        /// <summary>
        /// Doubles single quotes so the value can sit inside a SQL string literal. For example, A'B
        /// becomes A''B. A null value becomes an empty string.
        /// </summary>
        private static string _sqlText(string value)
        {
            return (value == null) ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// Runs after a container is selected and copies the container control's total selected
        /// quantity into the header's lab quantity.
        /// </summary>
        private void IcqcLabContainerControl1__afterSelectedContainerEventArgs()
        {
            decimal qty = this.icqcLabContainerControl1._selectedContainerTotalQty();
            this.qcDetailScreenTopControl1.setQtyLab(qty);
        }

        /// <summary>
        /// The text "0, 2" is handed to the container control as its container status filter.
        /// </summary>
        private string IcqcLabContainerControl1__containerStatusFilterEvent()
        {
            return "0, 2";
        }


            
        protected override string getViewFormat()
        {
            return "screen_qc_manage";
        }


        /// <summary>
        /// This is the same status value that saveData writes, so saved records show up in the
        /// list.
        /// </summary>
        protected override string DataListExtraWhere()
        {
            return _g.d.ic_quality_control._ic_qc_status + "=1";
        }

        protected override MyLib._myGlobal._referFieldType[] referFieldList()
        {
            return new List<_myGlobal._referFieldType>()
            {
                new _myGlobal._referFieldType(){
                _fieldName = _g.d.ic_quality_control._doc_no, _fieldDataType = 1
                }
            }.ToArray();
        }

        protected override void printData()
        {
            System.Windows.Forms.Form f = new OBVIVIA._icQualityLabelPrint(this.qcDetailScreenTopControl1._getDataStr(_g.d.ic_quality_control._doc_no).ToString().Trim(),"");
            f.StartPosition = FormStartPosition.CenterScreen;
            f.ShowDialog();
        }

        protected override bool loadToScreen(MyLib.GridRowData rowData, string whereString, bool forEdit)
        {
            // The screen is cleared first, so a lookup that finds nothing leaves it empty.
            this.clearScreen();
            string doc_no = rowData[_g.d.ic_quality_control._table + "." + _g.d.ic_quality_control._doc_no].ToString();

            // whereString is appended directly after the table name, so it must carry its own
            // WHERE clause. The subquery adds the item name by matching ic_code.
            string _stringQuery = "select *, (select name_1 from ic_inventory where ic_inventory.code = ic_quality_control.ic_code ) as " + _g.d.ic_quality_control._ic_name + " from " + _g.d.ic_quality_control._table + whereString;
            string _stringQueryContainer = "select * from " + _g.d.ic_quality_control_detail._table + " WHERE " + _g.d.ic_quality_control_detail._doc_no + "= '" + _sqlText(doc_no) + "'";

            // Both queries go in one XML node. Result 0 holds the header rows and result 1 the
            // detail rows, in the order they were appended.
            StringBuilder _queryList = new StringBuilder(_myGlobal._xmlHeader + "<node>");
            _queryList.Append(_myUtil._convertTextToXmlForQuery(_stringQuery));
            _queryList.Append(_myUtil._convertTextToXmlForQuery(_stringQueryContainer));
            _queryList.Append("</node>");

            ArrayList _result = (new MyLib._myFrameWork())._queryListGetData(_myGlobal._databaseName, _queryList.ToString());
            
            if (_result.Count > 0 && ((DataSet)_result[0]).Tables[0].Rows.Count > 0)
            {
                DataTable _dataTable = ((DataSet)_result[0]).Tables[0];
                DataTable _containerDatatable = ((DataSet)_result[1]).Tables[0];

                this.qcDetailScreenTopControl1._loadData(_dataTable);
                // The loaded document number is kept in _oldDocNo so that saving in mode 2 deletes
                // rows under the original number, even if the field has since changed.
                _oldDocNo = this.qcDetailScreenTopControl1._getDataStr(_g.d.ic_quality_control._doc_no);

                this.qcDetailScreenTopControl1._setDataStr(_g.d.ic_quality_control._ic_name, _dataTable.Rows[0][_g.d.ic_quality_control._ic_name].ToString());
                this.icqcLabContainerControl1.icqcLabContainerGrid1._loadFromDataTable(_containerDatatable);
                
                return true;
            }
            return false;
        }

        protected override void clearScreen()
        {
            this.qcDetailScreenTopControl1._clear();
            this.icqcLabContainerControl1.icqcLabContainerGrid1._clear();
        }

        protected override void deleteData(MyLib.GridRowData[] rowDatas)
        {
            MyLib._myFrameWork _myFrameWork = new MyLib._myFrameWork();
            StringBuilder _queryList = new StringBuilder();
            _queryList.Append(_myGlobal._xmlHeader + "<node>");
            // Each selected row adds two deletes, one for the header and one for the details, and
            // all of them are sent in one batch.
            foreach (GridRowData rowData in rowDatas)
            {
                string doc_no = _sqlText(rowData[_g.d.ic_quality_control._table + "." + _g.d.ic_trans._doc_no].ToString());
                _queryList.AppendFormat(_myUtil._convertTextToXmlForQuery("delete from {0} {1}"), _g.d.ic_quality_control._table, " where " + _g.d.ic_quality_control._doc_no + "='" + doc_no + "' ");
                _queryList.AppendFormat(_myUtil._convertTextToXmlForQuery("delete from {0} {1}"), _g.d.ic_quality_control_detail._table, " where " + _g.d.ic_quality_control_detail._doc_no + "='" + doc_no + "' ");
            }
            _queryList.Append("</node>");
            string _result = _myFrameWork._queryList(_myGlobal._databaseName, _queryList.ToString());
            // An empty result string means the batch succeeded. The warning is shown and the list
            // reloads.
            if (_result.Length == 0)
            {
                _myGlobal._displayWarning(0, null);
                this._dataList._refreshData();
            }
            else
            {
                MessageBox.Show(_result, "Fail", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        protected override void saveData()
        {
            StringBuilder _queryList = new StringBuilder(_myGlobal._xmlHeader + "<node>");
            ArrayList _result = qcDetailScreenTopControl1._createQueryForDatabase();
            // In mode 2 the record is replaced, not updated. The old header and detail rows under
            // _oldDocNo are deleted in the same batch, before the inserts.
            if (_mode == 2)
            {
                _queryList.Append(_myUtil._convertTextToXmlForQuery("DELETE FROM " + _g.d.ic_quality_control._table + " where doc_no = '" + _sqlText(_oldDocNo) + "' "));
                _queryList.Append(_myUtil._convertTextToXmlForQuery("DELETE FROM " + _g.d.ic_quality_control_detail._table + " where " + _g.d.ic_quality_control_detail._doc_no + " = '" + _sqlText(_oldDocNo) + "' "));
            }
            // _result[0] holds the column list and _result[1] the matching values from the header
            // control. The status column is appended with 1 so the record matches
            // DataListExtraWhere.
            _queryList.Append(_myUtil._convertTextToXmlForQuery("INSERT INTO " + _g.d.ic_quality_control._table + "(" + _result[0] + "," + _g.d.ic_quality_control._ic_qc_status + ") VALUES (" + _result[1] + ", 1) "));
            this.icqcLabContainerControl1.icqcLabContainerGrid1._updateRowIsChangeAll(true);
            string doc_no = qcDetailScreenTopControl1._getDataStr(_g.d.ic_quality_control._doc_no);
            DateTime doc_date = qcDetailScreenTopControl1._getDataDate(_g.d.ic_quality_control._doc_date);
            // These columns and values go in front of each grid row's own columns. The trailing
            // commas join them to the columns the grid adds, for example "doc_no,doc_date,"
            // followed by the grid columns.
            string _addCollumnFix = _g.d.ic_quality_control_detail._doc_no + "," + _g.d.ic_quality_control_detail._doc_date + ",";

            string _addValueFix = "'" + _sqlText(doc_no) + "', '" + MyLib._myGlobal._convertDateToQuery(doc_date) + "', ";
            _queryList.Append(this.icqcLabContainerControl1.icqcLabContainerGrid1._createQueryForInsert(_g.d.ic_quality_control_detail._table, _addCollumnFix, _addValueFix, false, true));

            _queryList.Append("</node>");
            // A non-empty return is the error text. The method then stops, so none of the
            // post-save steps run.
            string _resultError = new MyLib._myFrameWork()._queryList(_myGlobal._databaseName, _queryList.ToString());
            if (_resultError.Length > 0)
            {
                MessageBox.Show(_resultError);
                return;
            }
            else
            {
                MessageBox.Show("Success");
                // Order matters here. printData reads the document number from the header, so it
                // must run before clearScreen empties it.
                this.CreateTransferDoc();
                this.printData();
                ProcessLabStatus _process = new ProcessLabStatus();
                // IsBackground means this thread will not keep the process alive when the
                // application exits.
                Thread _thread = new Thread(_process._process) { IsBackground = true };
                _thread.Start();
                if (_mode == 1)
                {
                    _afterInsertData();
                }
                else
                {
                    _afterUpdateData();
                }
                this.clearScreen();
                qcDetailScreenTopControl1._focusFirst();
            }
        }

     

        /// <summary>
        /// Create Doc ใบปล่อยออก
        /// </summary>

        public void CreateTransferDoc()
        {
            int _docStatus = Convert.ToInt32(qcDetailScreenTopControl1._getDataNumber(_g.d.ic_quality_control._ic_qc_status));
            // The header control builds the transfer document using the fixed argument 1 and the
            // config loaded in the constructor.
            qcDetailScreenTopControl1.CreateTransferDoc(1, _qcConfig);
        }

        private void InitializeComponent()
        {
            this.icqcLabContainerControl1 = new ICQCLabContainerControl();
            this.qcDetailScreenTopControl1 = new QCDetailScreenPassControl();
            this._mainPanel.SuspendLayout();
            this._form1.SuspendLayout();
            this._form2.SuspendLayout();
            this.SuspendLayout();
            // 
            // _mainPanel
            // 
            this._mainPanel.Controls.Add(this.icqcLabContainerControl1);
            this._mainPanel.Controls.Add(this.qcDetailScreenTopControl1);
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
            // qcDetailScreenTopControl1
            // 
            this.qcDetailScreenTopControl1._isChange = false;
            this.qcDetailScreenTopControl1.AutoSize = true;
            this.qcDetailScreenTopControl1.BackColor = System.Drawing.Color.Transparent;
            this.qcDetailScreenTopControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.qcDetailScreenTopControl1.Location = new System.Drawing.Point(3, 3);
            this.qcDetailScreenTopControl1.Name = "qcDetailScreenTopControl1";
            this.qcDetailScreenTopControl1.Size = new System.Drawing.Size(658, 269);
            this.qcDetailScreenTopControl1.TabIndex = 0;
            // 
            // icqcLabContainerControl1
            // 
            this.icqcLabContainerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.icqcLabContainerControl1.Location = new System.Drawing.Point(3, 272);
            this.icqcLabContainerControl1.Name = "icqcLabContainerControl1";
            this.icqcLabContainerControl1.Size = new System.Drawing.Size(658, 452);
            this.icqcLabContainerControl1.GetLabNoEventArgs += new ICQCLabContainerControl.GetLabNoDelegateEvent(this.IcqcLabContainerControl1_GetLabNoEventArgs);
            this.icqcLabContainerControl1.TabIndex = 1;
            // 
            // ICQCPassControl
            // 
            this.Name = "ICQCPassControl";
            this._mainPanel.ResumeLayout(false);
            this._mainPanel.PerformLayout();
            this._form1.ResumeLayout(false);
            this._form1.PerformLayout();
            this._form2.ResumeLayout(false);
            this._form2.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Gives the container control the lab number currently entered in the header.
        /// </summary>
        private string IcqcLabContainerControl1_GetLabNoEventArgs()
        {
            return this.qcDetailScreenTopControl1._getDataStr(_g.d.ic_qc_lab._lab_no);
        }

    }
}
