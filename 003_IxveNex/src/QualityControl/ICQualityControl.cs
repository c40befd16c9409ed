/*
 * A Windows Forms user control that lists quality-control records in a managed data list and edits
 * one record at a time in a detail screen held inside that list manager. The constructor wires the
 * list's new, load, delete and close events and the detail screen's save, close and print buttons,
 * then tries to load the QC configuration. Loading a record copies its row into the detail screen
 * and keeps its document number in _oldDocNo. When the manager's mode is 2, saving deletes by that
 * number and then inserts the screen's values in one batch. After a successful save it creates a
 * transfer document, prints a label, starts a background lab-status thread, clears the screen and
 * refreshes the list.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Threading;

namespace IxveNex.QualityControl
{
    public class ICQualityControl : UserControl
    {
        /// <summary>
        /// Stays null if construction throws; if LoadConfig throws partway, it keeps whatever was
        /// set before the failure. It is handed as is to the detail screen's CreateTransferDoc.
        /// </summary>
        _ic_qc_config QCConfig;
        private System.ComponentModel.IContainer components;
        private QualityControl.QCDetailScreenControl qcDetailScreenControl1;
        private MyLib._myManageData _myManageData1;
        /// <summary>
        /// Document number of the record last loaded. It is empty after clearScreen and is the key
        /// of the DELETE sent before the insert when mode is 2.
        /// </summary>
        string _oldDocNo = "";


        public ICQualityControl()
        {
            InitializeComponent();
            this._myManageData1._dataList._lockRecord = true;//lock record ไม่ให้แก้ไข record ที่ lock ไว้แล้ว
            this._myManageData1._dataList._loadViewFormat("screen_qc_manage", MyLib._myGlobal._userSearchScreenGroup, true);
            this._myManageData1._dataList._referFieldAdd(_g.d.ic_quality_control._doc_no, 1);
            // Rows whose trans_flag equals 4002 are left out of the list.
            this._myManageData1._dataList._extraWhere2 = _g.d.ic_quality_control._trans_flag + "!= 4002 ";
            this._myManageData1._newDataClick += new MyLib.NewDataEvent(_myManageData1__newDataClick);
            this._myManageData1._loadDataToScreen += new MyLib.LoadDataToScreen(_myManageData1__loadDataToScreen);
            this._myManageData1._closeScreen += new MyLib.CloseScreenEvent(_myManageData1__closeScreen);
            this._myManageData1._dataList._deleteData += new MyLib.DeleteDataEventHandler(_dataList__deleteData);
            this._myManageData1._autoSize = true;
            this._myManageData1._autoSizeHeight = 500; 
            this.qcDetailScreenControl1._closeButton.Click += new EventHandler(_closeButton_Click);
            this.qcDetailScreenControl1._saveButton.Click += new EventHandler(_saveButton_Click);
            this.qcDetailScreenControl1._printButton.Click += new System.EventHandler(this._printButton_Click);
            // Any exception from creating or loading the config is swallowed, so the control still
            // opens.
            try
            {
                QCConfig = new _ic_qc_config();
                QCConfig.LoadConfig();
            }
            catch
            {
            }
        }

        private void _printButton_Click(object sender, EventArgs e)
        {
            _printFormData("IQC");
        }

        void _printFormData(string docTypeCode)
        {
            // The document number is trimmed, and ShowDialog blocks until the label form closes.
            Form __pref = new OBVIVIA._icQualityLabelPrint(qcDetailScreenControl1.qcDetailScreenTopControl1._getDataStr(_g.d.ic_quality_control._doc_no).ToString().Trim(),"");
            __pref.StartPosition = FormStartPosition.CenterScreen;
            __pref.ShowDialog();
        }

        /// <summary>
        /// ฟังก์ชั่นสำหรับ การบันทึก
        /// </summary>
        void SaveData()
        {
            StringBuilder __query = new StringBuilder(MyLib._myGlobal._xmlHeader + "<node>");
            // Index 0 holds the column list and index 1 the matching value list, and both are
            // spliced into a single INSERT.
            ArrayList _arrayData = qcDetailScreenControl1.qcDetailScreenTopControl1._createQueryForDatabase();

            // The old row is removed in the same batch as the insert. Single quotes in the number
            // are doubled so the SQL literal stays intact.
            if (this._myManageData1._mode == 2)
            {
                // ลบก่อนบันทึกใหม่
                __query.Append(MyLib._myUtil._convertTextToXmlForQuery("DELETE FROM " + _g.d.ic_quality_control._table + " where doc_no = '" + (_oldDocNo ?? "").Replace("'", "''") + "' "));
            }

            // บันทึกปกติ ยืดหยุ่น
            __query.Append(MyLib._myUtil._convertTextToXmlForQuery("INSERT INTO " + _g.d.ic_quality_control._table + "(" + _arrayData[0]?.ToString() + ") VALUES (" + _arrayData[1]?.ToString() + ") "));

            __query.Append("</node>");
            MyLib._myFrameWork _myFrameWork = new MyLib._myFrameWork();
            // The batch returns an empty string on success. Any other text is an error message and
            // is shown to the user.
            string _result = _myFrameWork._queryList(MyLib._myGlobal._databaseName, __query.ToString());

            if (_result.Length == 0)
            {
                MessageBox.Show("Success");
                // This must run before clearScreen, because it reads the QC status from the detail
                // screen.
                CreateTransferDoc();
                _printFormData("IQC");

                ProcessLabStatus instance = new ProcessLabStatus();
                // Running as a background thread keeps the UI free and does not hold the process
                // open at exit. Nothing waits for its result.
                Thread thread1 = new Thread(new ThreadStart(instance._process));
                thread1.IsBackground = true;
                thread1.Start();

                // Clear Old Data
                clearScreen();
                _myManageData1._dataList._refreshData();
            }
            else
            {
                MessageBox.Show(_result);
            }
        }

        public void CreateTransferDoc()
        {
            // The numeric status is converted to int. For example, 2.0 becomes 2, and Convert
            // rounds any fraction.
            int _status = Convert.ToInt32(this.qcDetailScreenControl1.qcDetailScreenTopControl1._getDataNumber(_g.d.ic_quality_control._ic_qc_status));
            this.qcDetailScreenControl1.qcDetailScreenTopControl1.CreateTransferDoc(_status, this.QCConfig);
        }

        private void _myManageData1__newDataClick()
        {
            clearScreen();
        }


        private void _dataList__deleteData(ArrayList selectRowOrder)
        {
            StringBuilder __query = new StringBuilder(MyLib._myGlobal._xmlHeader + "<node>");
            // Each selected row supplies its own WHERE clause. All deletes go in one batch, and
            // the list refreshes only when the batch succeeds.
            for (int __index = 0; __index < selectRowOrder.Count; __index++)
            {
                MyLib._deleteDataType __data = (MyLib._deleteDataType)selectRowOrder[__index];
                __query.Append(MyLib._myUtil._convertTextToXmlForQuery("DELETE FROM " + _g.d.ic_quality_control._table + __data.whereString));
            }
            __query.Append("</node>");
            MyLib._myFrameWork _myFrameWork = new MyLib._myFrameWork();
            string _result = _myFrameWork._queryList(MyLib._myGlobal._databaseName, __query.ToString());
            if (_result.Length > 0)
            {
                MessageBox.Show(_result, "error");
            }
            else
            {
                MessageBox.Show("Success");
                _myManageData1._dataList._refreshData();
            }
        }

        private void _myManageData1__closeScreen()
        {
            this.Dispose();
        }

        private bool _myManageData1__loadDataToScreen(object rowData, string whereString, bool forEdit)
        {
            // The subquery adds the item's name_1 from ic_inventory under the ic_name alias.
            // whereString, supplied by the list, picks the row.
            string _query = @"select *, (select name_1 from ic_inventory where ic_inventory.code = ic_quality_control.ic_code ) as " + _g.d.ic_quality_control._ic_name + @" from " + _g.d.ic_quality_control._table + whereString;
            DataSet _ds = new MyLib._myFrameWork()._queryShort(_query.ToString());
            if (_ds.Tables.Count > 0)
            {
                qcDetailScreenControl1.qcDetailScreenTopControl1._loadData(_ds.Tables[0]);
                // Captured right after loading, so a mode-2 save can still delete this row if the
                // number is edited on screen.
                _oldDocNo = qcDetailScreenControl1.qcDetailScreenTopControl1._getDataStr(_g.d.ic_quality_control._doc_no);
                // The item name is set separately, from the first row of the result.
                qcDetailScreenControl1.qcDetailScreenTopControl1._setDataStr(_g.d.ic_quality_control._ic_name, _ds.Tables[0].Rows[0][_g.d.ic_quality_control._ic_name].ToString());
                return true;
            }
            return false;
        }

        private void _saveButton_Click(object sender, EventArgs e)
        {
            this.SaveData();
        }

        private void clearScreen()
        {
            // Clearing this keeps a later mode-2 save from deleting the record that was loaded
            // before.
            this._oldDocNo = "";
            this.qcDetailScreenControl1.qcDetailScreenTopControl1._clear();
        }

        private void _closeButton_Click(object sender, EventArgs e)
        {
            // Like the list's close event, this disposes the whole control and not just the detail
            // screen.
            this.Dispose();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both children fill the control. The detail screen is added to the manager's _form2, and
        /// the manager itself is added to this control.
        /// </summary>
        private void InitializeComponent()
        {
            this.qcDetailScreenControl1 = new IxveNex.QualityControl.QCDetailScreenControl();
            this._myManageData1 = new MyLib._myManageData();
            this.SuspendLayout();
            // 
            // qcDetailScreenControl1
            // 
            this.qcDetailScreenControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.qcDetailScreenControl1.Location = new System.Drawing.Point(0, 0);
            this.qcDetailScreenControl1.Name = "qcDetailScreenControl1";
            this.qcDetailScreenControl1.Size = new System.Drawing.Size(742, 690);
            this.qcDetailScreenControl1.TabIndex = 0;
            // 
            // _myManageData1
            // 
            this._myManageData1._mainMenuCode = "";
            this._myManageData1._mainMenuId = "";
            this._myManageData1.BackColor = System.Drawing.Color.WhiteSmoke;
            this._myManageData1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._myManageData1.Dock = System.Windows.Forms.DockStyle.Fill;
            this._myManageData1.Location = new System.Drawing.Point(0, 0);
            this._myManageData1.Name = "_myManageData1";
            this._myManageData1.Size = new System.Drawing.Size(742, 690);
            this._myManageData1.TabIndex = 1;
            this._myManageData1.TabStop = false;
            // 
            // _form2
            // 
            this._myManageData1._form2.Controls.Add(this.qcDetailScreenControl1);
            // 
            // ICQualityControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._myManageData1);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "ICQualityControl";
            this.Size = new System.Drawing.Size(742, 690);
            this.ResumeLayout(false);

        }
    }
}
