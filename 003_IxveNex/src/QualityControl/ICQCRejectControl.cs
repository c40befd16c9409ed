/*
 * A maintenance screen, built on _ManageTransData, for quality-control records that have
 * ic_qc_status 2 and trans_flag 0. A top detail screen holds the header, and a lab-container grid
 * below it holds the detail rows. loadToScreen fetches the header and detail in one batched query.
 * saveData replaces the old record when in edit mode, inserts the header with status 2 plus every
 * grid row, and then runs CreateTransferDoc, label printing and a background ProcessLabStatus.
 * deleteData removes the header and detail rows for each selected document in one batch. Selecting
 * containers copies their total quantity into the top screen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using MyLib;

namespace IxveNex.QualityControl
{
    public class ICQCRejectControl : MyLib._ManageTransData
    {
        QCDetailScreenRejectControl qcDetailScreenTopControl1;
        ICQCLabContainerControl icqcLabContainerControl1;
        _ic_qc_config _qcConfig;
        public ICQCRejectControl()
        {
            // The child controls must exist before the container-control events are hooked below.
            this.InitializeComponent();
            try
            {
                // If the constructor throws, _qcConfig stays null. If LoadConfig throws, the
                // object is kept as it is. In both cases the screen still opens, and this value is
                // later passed to CreateTransferDoc.
                _qcConfig = new _ic_qc_config();
                _qcConfig.LoadConfig();
            }catch
            {

            }
           
            this.icqcLabContainerControl1._containerStatusFilterEvent += IcqcLabContainerControl1__containerStatusFilterEvent;
            this.icqcLabContainerControl1._afterSelectedContainerEventArgs += IcqcLabContainerControl1__afterSelectedContainerEventArgs;



        }

        void IcqcLabContainerControl1__afterSelectedContainerEventArgs()
        {
            // Every container selection pushes the selected containers' total quantity into the
            // top screen's lab quantity.
            decimal qty =  this.icqcLabContainerControl1._selectedContainerTotalQty();
            this.qcDetailScreenTopControl1.setQtyLab(qty);
        }

        string IcqcLabContainerControl1__containerStatusFilterEvent()
        {
            // The container status filter is always this constant.
            return "1";
        }
        protected override string getViewFormat()
        {
            return "screen_qc_manage";
        }

        protected override string DataListExtraWhere()
        {
            // saveData always writes status 2, so records saved here appear in this list while
            // their trans_flag is 0.
            return _g.d.ic_quality_control._ic_qc_status + "=2 AND " +
                _g.d.ic_quality_control._trans_flag + " =0 ";
        }

        protected override _myGlobal._referFieldType[] referFieldList()
        {
            // doc_no is the only referenced field, with data type 1.
            List<_myGlobal._referFieldType> __result = new List<_myGlobal._referFieldType>()
            {
                new _myGlobal._referFieldType()
                {
                    _fieldName = _g.d.ic_quality_control._doc_no,
                     _fieldDataType = 1

                }
            };
            return __result.ToArray();
        }

        private static string _escapeQuote(string value)
        {
            return (value == null) ? value : value.Replace("'", "''");
        }

        protected override void printData()
        {
            // Opens the label-print form modally for the trimmed doc number currently on screen.
            System.Windows.Forms.Form __form = new OBVIVIA._icQualityLabelPrint(this.qcDetailScreenTopControl1._getDataStr(_g.d.ic_quality_control._doc_no).ToString().Trim(), "");
            __form.StartPosition = FormStartPosition.CenterScreen;
            __form.ShowDialog();
        }

        protected override bool loadToScreen(MyLib.GridRowData rowData, string whereString, bool forEdit)
        {
            // The screen is cleared first, so a load that finds no header leaves it empty and
            // returns false.
            this.clearScreen();
            string docNo = rowData[_g.d.ic_quality_control._table + "." + _g.d.ic_quality_control._doc_no].ToString();
            // whereString is appended right after the table name, so it carries its own WHERE
            // clause. The subquery adds the item's name_1 under the ic_name column.
            string query = @"select *, (select name_1 from ic_inventory where ic_inventory.code = ic_quality_control.ic_code ) as " +
                            _g.d.ic_quality_control._ic_name + " from " +
                            _g.d.ic_quality_control._table + whereString;

            string query2 = "select * from " + _g.d.ic_quality_control_detail._table + " WHERE " + _g.d.ic_quality_control_detail._doc_no + "= '" + _escapeQuote(docNo) + "'";

            // Both SELECTs travel in one <node> batch. The code treats result 0 as the header
            // table and result 1 as the detail table.
            StringBuilder __query = new StringBuilder(MyLib._myGlobal._xmlHeader + "<node>");
            __query.Append(MyLib._myUtil._convertTextToXmlForQuery(query));
            __query.Append(MyLib._myUtil._convertTextToXmlForQuery(query2));
            __query.Append("</node>");

            ArrayList __getData = new MyLib._myFrameWork()._queryListGetData(MyLib._myGlobal._databaseName, __query.ToString());
            if (__getData.Count > 0 && ((DataSet)__getData[0]).Tables[0].Rows.Count > 0)
            {
                // Both result sets are expected; the item-name subquery is read from the first
                // row, which the check above makes sure exists.
                DataTable __getDataTable1 = ((DataSet)__getData[0]).Tables[0];
                DataTable __getDataTable2 = ((DataSet)__getData[1]).Tables[0];
                this.qcDetailScreenTopControl1._loadData(__getDataTable1);
                // The loaded doc number is kept so that an edit-mode save deletes the stored
                // record even if the number is changed on screen.
                this._oldDocNo = this.qcDetailScreenTopControl1._getDataStr(_g.d.ic_quality_control._doc_no);

                this.qcDetailScreenTopControl1._setDataStr(_g.d.ic_quality_control._ic_name, __getDataTable1.Rows[0][_g.d.ic_quality_control._ic_name].ToString());

                this.icqcLabContainerControl1.icqcLabContainerGrid1._loadFromDataTable(__getDataTable2);
                return true;
            }
            return false;
        }

        protected override void clearScreen()
        {
            this.qcDetailScreenTopControl1._clear();
            this.icqcLabContainerControl1.icqcLabContainerGrid1._clear(); ;
        }

        protected override void deleteData(MyLib.GridRowData[] rowDatas)
        {
            _myFrameWork __myFrameWork = new _myFrameWork();
            StringBuilder __query = new StringBuilder();
            __query.Append(MyLib._myGlobal._xmlHeader + "<node>");
            // Every selected row adds a header delete and a detail delete, and all of them run in
            // a single _queryList call.
            foreach (MyLib.GridRowData __data in rowDatas)
            {
                string docNo = __data[_g.d.ic_quality_control._table + "." + _g.d.ic_quality_control._doc_no].ToString();
                Object[] __getExecuteQuery = {
                                             _g.d.ic_quality_control._table,
                                               " where "+ _g.d.ic_quality_control._doc_no +"='"+_escapeQuote(docNo)+"' "
                                         };
                __query.AppendFormat(MyLib._myUtil._convertTextToXmlForQuery("delete from {0} {1}"), __getExecuteQuery);

                Object[] __getExecuteQuery2 = {
                                               _g.d.ic_quality_control_detail._table,
                                               " where "+_g.d.ic_quality_control_detail._doc_no+"='"+_escapeQuote(docNo)+"' "
                                         };
                __query.AppendFormat(MyLib._myUtil._convertTextToXmlForQuery("delete from {0} {1}"), __getExecuteQuery2);
            }
            __query.Append("</node>");
            string __result = __myFrameWork._queryList(MyLib._myGlobal._databaseName, __query.ToString());
            // An empty result string means success. Any other text is shown as the error.
            if (__result.Length == 0)
            {
                MyLib._myGlobal._displayWarning(0, null);
                this._dataList._refreshData();
            }
            else
            {
                System.Windows.Forms.MessageBox.Show(__result, "Fail", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        protected override void saveData()
        {
            StringBuilder __query = new StringBuilder(MyLib._myGlobal._xmlHeader + "<node>");
            ArrayList __valueList = this.qcDetailScreenTopControl1._createQueryForDatabase();

            // In mode 2 the record loaded under _oldDocNo is deleted first, then reinserted from
            // the screen. In any mode the following INSERTs run, and the final branch treats mode
            // 1 as a fresh insert.
            if (this._mode == 2)
            {
                __query.Append(MyLib._myUtil._convertTextToXmlForQuery("DELETE FROM " + _g.d.ic_quality_control._table + " where doc_no = '" + _escapeQuote(this._oldDocNo) + "' "));
                __query.Append(MyLib._myUtil._convertTextToXmlForQuery("DELETE FROM " + _g.d.ic_quality_control_detail._table + " where " + _g.d.ic_quality_control_detail._doc_no + " = '" + _escapeQuote(this._oldDocNo) + "' "));
            }

            // __valueList[0] is the column list and __valueList[1] the matching values from the
            // top screen. ic_qc_status is appended as a fixed 2, whatever the screen holds.
            __query.Append(MyLib._myUtil._convertTextToXmlForQuery("INSERT INTO " + _g.d.ic_quality_control._table + "(" + __valueList[0]?.ToString() + "," + _g.d.ic_quality_control._ic_qc_status + ") VALUES (" + __valueList[1]?.ToString() + ", 2) "));

            this.icqcLabContainerControl1.icqcLabContainerGrid1._updateRowIsChangeAll(true);

            //save item lists
            string __docNo = this.qcDetailScreenTopControl1._getDataStr(_g.d.ic_quality_control._doc_no);
            DateTime __docDate = this.qcDetailScreenTopControl1._getDataDate(_g.d.ic_quality_control._doc_date);

            // These prefixes put doc_no and doc_date in front of each detail row's own columns,
            // which is why both end with a comma. For example, doc A'1 becomes 'A''1', followed by
            // the converted date.
            string qName = _g.d.ic_quality_control_detail._doc_no + "," + _g.d.ic_quality_control_detail._doc_date + ",";
            string qValue = "'" + _escapeQuote(__docNo) + "', '" + MyLib._myGlobal._convertDateToQuery(__docDate) + "', ";

            __query.Append(this.icqcLabContainerControl1.icqcLabContainerGrid1._createQueryForInsert(_g.d.ic_quality_control_detail._table, qName, qValue, false, true));

            __query.Append("</node>");

            string __result = new MyLib._myFrameWork()._queryList(MyLib._myGlobal._databaseName, __query.ToString());
            if (__result.Length > 0)
            {
                MessageBox.Show(__result);
            }
            else
            {
                MessageBox.Show("Success");

                // These steps run only after a successful save: the transfer document, then the
                // modal label print, then the background lab-status job, then the insert or update
                // hook, and finally clearing the screen.
                CreateTransferDoc();
                this.printData(); //release มาเพื่อ ปริ้น label
                Thread processLabStatus = new Thread(new ThreadStart(new ProcessLabStatus()._process));
                processLabStatus.IsBackground = true;
                // IsBackground means this thread does not keep the process alive when the
                // application exits.
                processLabStatus.Start();



                if (this._mode == 1)
                {
                    this._afterInsertData();
                }
                else
                {
                    this._afterUpdateData();

                }
                this.clearScreen();
                this.qcDetailScreenTopControl1._focusFirst();
            }

        }


        public void CreateTransferDoc()
        {
            int __approveStatus = Convert.ToInt32(this.qcDetailScreenTopControl1._getDataNumber(_g.d.ic_quality_control._ic_qc_status));

            // The transfer document is created with 2 and the loaded config, which can be null if
            // creating the config failed in the constructor.
            this.qcDetailScreenTopControl1.CreateTransferDoc(2, _qcConfig);
        }

        private void InitializeComponent()
        {
            this.qcDetailScreenTopControl1 = new IxveNex.QualityControl.QCDetailScreenRejectControl();
            this.icqcLabContainerControl1 = new IxveNex.QualityControl.ICQCLabContainerControl();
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
            this.qcDetailScreenTopControl1.Size = new System.Drawing.Size(658, 226);
            this.qcDetailScreenTopControl1.TabIndex = 0;
            // 
            // icqcLabContainerControl1
            // 
            this.icqcLabContainerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.icqcLabContainerControl1.GetLabNoEventArgs += new IxveNex.QualityControl.ICQCLabContainerControl.GetLabNoDelegateEvent(this.IcqcLabContainerControl1_GetLabNoEventArgs);
            this.icqcLabContainerControl1.Location = new System.Drawing.Point(3, 229);
            this.icqcLabContainerControl1.Name = "icqcLabContainerControl1";
            this.icqcLabContainerControl1.Size = new System.Drawing.Size(658, 495);
            this.icqcLabContainerControl1.TabIndex = 1;
            // 
            // ICQCRejectControl
            // 
            this.Name = "ICQCRejectControl";
            this._mainPanel.ResumeLayout(false);
            this._mainPanel.PerformLayout();
            this._form1.ResumeLayout(false);
            this._form1.PerformLayout();
            this._form2.ResumeLayout(false);
            this._form2.PerformLayout();
            this.ResumeLayout(false);

        }

        private string IcqcLabContainerControl1_GetLabNoEventArgs()
        {
            // Supplies the container control with the lab number currently entered on the top
            // screen.
            return this.qcDetailScreenTopControl1._getDataStr(_g.d.ic_qc_lab._lab_no);
        }

    }
}
