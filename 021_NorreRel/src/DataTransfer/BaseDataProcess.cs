/*
 * Runs a paged copy of documents from a source connection to a destination connection, while
 * derived classes supply the count query, page loading and duplicate-check query. StartProcess
 * stores both connections and the transfer option, counts the documents and splits the count into
 * pages of recordPerPage. For each page it clears dataList, then calls LoadPage, TransformData,
 * FilterTransferOption and SaveData in that order. dataList is the state those steps share: each
 * step reads or trims what the step before it left. addTransferFilterCommand builds an SQL
 * condition from the filter properties, and progress and errors are reported through two events.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;

namespace NorreRel.DataTransfer
{
    public abstract class BaseDataProcess : IDataProcess
    {
        #region 'ตัวแปร storage'
        protected string processName = "";
        /// <summary>
        /// Holds the current page's documents. SaveData and FilterTransferOption cast every element
        /// to TransactionBase, so whatever fills it must add only that type.
        /// </summary>
        protected ArrayList dataList = new ArrayList();
        #endregion

        #region '*page'
        /// <summary>
        /// Both stay at -1 until calcPageCount finds at least one record, and StartProcess runs no
        /// pages while pageCount is not positive.
        /// </summary>
        protected int page = -1;
        protected int pageCount = -1;
        protected int recordPerPage = 100;
        #endregion

        protected int records = -1;
        protected string mainTable = "ic_trans";
        protected int transFlag = -1;

        private string _codeList = "";

        public event ProcessMessageEventHandler ProcessMessage;
        public event ProcessMessageErrorEventHandler ProcessErrorMessage;

        public string CodeList
        {
            get { return _codeList; }
            set { _codeList = value; }
        }

        protected string OptionDateBetween(string docDateFieldname)
        {
            return docDateFieldname + " between '' and '' ";
        }

        protected String _transferFilter = "";
        public String transferFilter
        {
            get { return _transferFilter; }
            set { _transferFilter = value; }
        }

        public string ExtraFilter { get; set; } = "";

        public string ProcessDataDisplayName
        {
            get
            {
                return this.processName;
            }
            set
            {
                this.processName = value;
            }
        }

        private bool _docTFilter = false;

        public bool DocTFilter
        {
            get
            {
                return _docTFilter;
            }
            set
            {
                _docTFilter = value;
            }
        }
        #region IDataProcess Members
        /// <summary>
        /// Column that the code-list conditions in addTransferFilterCommand test against. Override
        /// it when the process's key column has another name.
        /// </summary>
        virtual protected string fieldConditionName()
        {
            return "doc_no";
        }


        /// <summary>
        /// Joins the raw transfer filter, ExtraFilter and the parsed code list with AND, then wraps
        /// the result. With firstValue true it starts a new WHERE clause, otherwise it is appended
        /// to an existing one. With all three filters empty it returns an empty string.
        /// </summary>
        public String addTransferFilterCommand(bool firstValue = false)
        {
            StringBuilder sCondition = new StringBuilder();

            // _transferFilter and ExtraFilter are inserted as given, not escaped, so each must
            // already be a valid SQL condition.
            if (_transferFilter.Length > 0)
            {
                sCondition.Append(_transferFilter);
            }

            if (ExtraFilter.Length > 0)
            {
                if (sCondition.Length > 0)
                    sCondition.Append(" AND ");
                sCondition.Append(ExtraFilter);
            }

            // Example: "A001:A010,B5,B7" gives "((doc_no between 'A001' AND 'A010') OR (doc_no IN
            // ('B5','B7')))".
            if (_codeList.Length > 0)
            {
                // The ranges and the single codes of the list are alternatives (OR), together one
                // condition beside the other filters (AND).
                StringBuilder codeCondition = new StringBuilder();
                List<string> mutipleFilter = new List<string>();
                foreach (string filter in _codeList.Split(new char[] { ',' }))
                {
                    // An entry with a colon is read as a from:to range, and only its first two
                    // parts are used.
                    if (filter.IndexOf(":") != -1)
                    {
                        string[] beTwenFilter = filter.Split(new char[] { ':' });
                        if (beTwenFilter.Length > 1)
                        {
                            if (codeCondition.Length > 0)
                                codeCondition.Append(" OR ");

                            codeCondition.Append("(");
                            codeCondition.Append(this.fieldConditionName() + " between ");
                            codeCondition.Append("'" + beTwenFilter[0].Replace("'", "''") + "'").Append(" AND ").Append("'" + beTwenFilter[1].Replace("'", "''") + "'");
                            codeCondition.Append(")");
                        }
                    }
                    else
                    {
                        // Single quotes are doubled so each code stays inside its SQL string
                        // literal. Ranges get the same treatment.
                        mutipleFilter.Add(filter.Replace("'", "''"));
                    }
                }
                // All single codes share one IN clause, which is placed after every range.
                if (mutipleFilter.Count > 0)
                {
                    if (codeCondition.Length > 0)
                        codeCondition.Append(" OR ");
                    codeCondition.Append("(");
                    codeCondition.Append(this.fieldConditionName() + " IN ");
                    codeCondition.Append("('").Append(string.Join("','", mutipleFilter.ToArray())).Append("')");
                    codeCondition.Append(")");
                }
                if (codeCondition.Length > 0)
                {
                    if (sCondition.Length > 0)
                        sCondition.Append(" AND ");
                    sCondition.Append("(" + codeCondition.ToString() + ")");
                }
            }



            String _result = "";
            if (sCondition.Length > 0)
            {
                if (firstValue)
                {
                    _result = " WHERE (" + sCondition.ToString() + ")";
                }
                else
                {
                    _result = " AND (" + sCondition.ToString() + ")";
                }
            }
            return _result;
        }
        /// <param name="from">ฐานข้อมูลต้นทาง</param>
        /// <param name="to">ฐานข้อมูลปลายทาง</param>
        public void StartProcess(FENBETOConnection from, FENBETOConnection to, TransferOption option)
        {
            // SaveData and FilterTransferOption use connectTo and transferOption, so both need
            // this method to have run first.
            this.connectFrom = from;
            this.connectTo = to;
            this.transferOption = option;

            #region 'นับเอกสาร'
            // With no documents, records is 0, calcPageCount leaves pageCount at -1, and no page
            // is processed.
            this.records = this.DocCount();

            writeProcessMessage("Total Document : " + this.records.ToString());
            #endregion
            this.calcPageCount();
            if (this.pageCount > 0)
            {

                // Pages are numbered from 1 and the bound is inclusive. Example: 250 records give
                // pageCount 3, so pages 1, 2 and 3 run.
                while (this.page <= this.pageCount)
                {

                    #region 'แสดงสถานะ'
                    // Reports the records finished before this page. Example: page 2 with 100 per
                    // page shows "Process : 100/250".
                    this.writeProcessMessage("Process : " + ((this.page - 1) * this.recordPerPage).ToString() + "/" + this.records.ToString());
                    #endregion

                    // Clearing first keeps the previous page's documents from being saved again.
                    this.dataList.Clear();

                    this.LoadPage(this.page);
                    this.TransformData();
                    this.FilterTransferOption();
                    this.SaveData();

                    this.page++;
                }
            }
        }

        /// <summary>
        /// Sets page back to 1 each time records is positive, so a new run starts at the first
        /// page.
        /// </summary>
        private void calcPageCount()
        {
            if (this.records > 0)
            {
                // Integer ceiling division. Example: (250 + 99) / 100 = 3, and exactly 200 records
                // give 2.
                this.pageCount = (this.records + this.recordPerPage - 1) / this.recordPerPage;
                this.page = 1;
            }
        }

        /// <summary>
        /// Row offset where the current page starts. Example: with page 3 and 100 per page the
        /// result is 200. Page 1 returns 0.
        /// </summary>
        protected int offsetPage(int page)
        {
            if (this.page == 1)
            {
                return 0;
            }
            return this.recordPerPage * (this.page - 1);
        }

        /// <summary>
        /// Prefixes the process name and a line break when a name is set. Without a subscriber the
        /// message is dropped.
        /// </summary>
        protected void writeProcessMessage(string message)
        {
            if (this.ProcessMessage != null)
            {
                this.ProcessMessage(this.processName + (this.processName.Length > 0 ? "\r\n" : "") + message);
            }
        }

        protected void WriteProcessErrorMessage(string message)
        {
            if (this.ProcessErrorMessage != null)
            {
                this.ProcessErrorMessage(message);
            }
        }

        abstract protected string DocCountQuery();

        /// <summary>
        /// Reads the first cell of the first result table as the count, and returns 0 when there is
        /// no table or no row.
        /// </summary>
        virtual public int DocCount()
        {
            MyLib._myFrameWork wffGetCount = new MyLib._myFrameWork();
            string query = this.DocCountQuery();
            DataSet resultDoc = wffGetCount._query(MyLib._myGlobal._databaseName, query);
            if (resultDoc.Tables.Count == 0 || resultDoc.Tables[0].Rows.Count == 0)
            {
                return 0;
            }
            return MyLib._myGlobal._intPhase(resultDoc.Tables[0].Rows[0][0].ToString());
        }

        /// <param name="page">หน้าปัจจุบัน</param>
        public abstract void LoadPage(int page);

        /// <summary>
        /// วนลูป master แล้วคิวรี่ ใหม่ พร้อม กวดที่เลือกจาก GUI
        /// </summary>
        virtual public void SaveData()
        {
            MyLib._myFrameWork wffSaveData = this.connectTo.getConnection();
            bool isInsert = true;
            // Option 1 makes Insert build statements with isInsert false, which is the same option
            // under which FilterTransferOption drops documents that already exist in the
            // destination.
            if (this.transferOption.transferOption == 1)
            {
                isInsert = false;
            }


            for (int row = 0; row < this.dataList.Count; row++)
            {
                // Each document is sent on its own as one XML batch: header, then a node element
                // holding the statements from its Insert.
                StringBuilder strQuery = new StringBuilder(MyLib._myGlobal._xmlHeader);
                strQuery.Append("<node>");
                NorreRel.Transaction.TransactionBase inv = (NorreRel.Transaction.TransactionBase)this.dataList[row];
                // ให้ transaction สร้าง insert statement เอง. คิดว่าน่าจะสะดวกขึ้น และ process ลดลง!?
                strQuery.Append(inv.Insert(isInsert));
                strQuery.Append("</node>");
                string error = wffSaveData._queryList(this.connectTo.DatabaseName, strQuery.ToString());
                // A failed document is reported and logged, and the loop goes on with the next
                // one, so one error does not stop the page.
                if (error.Length > 0)
                {
                    System.Console.WriteLine(error + ":" + strQuery.ToString());
                    this.WriteProcessErrorMessage("Error Transfer : " + error);
                }
                // Running position over the whole transfer. Example: page 2, row 0 gives "Process
                // : 101/250".
                this.writeProcessMessage("Process : " + ((this.page - 1) * recordPerPage + (row + 1)).ToString() + "/" + this.records.ToString());
            }
        }

        /// <summary>
        /// แปลงข้อมูลที่ Select จาก DB ต้นทาง เป็น Object สำหรับบันทึก
        /// </summary>
        virtual public void TransformData()
        {


        }
        /// <summary>
        /// คิวรี่ เอาข้อขอสินค้า ตาม destinationData เอาเฉพาะ ที่ destination มี
        /// </summary>
        virtual public void FilterTransferOption()
        {
            // มี ให้กรอง
            if (this.transferOption.transferOption == 1)
            {
                // Builds a quoted, comma-separated list of the DocNoFilter keys in dataList. A
                // null key becomes an empty literal.
                StringBuilder docCodeList = new StringBuilder();
                for (int i = 0; i < this.dataList.Count; i++)
                {
                    if (docCodeList.Length > 0)
                    {
                        docCodeList.Append(",");
                    }
                    string docNo = ((NorreRel.Transaction.TransactionBase)this.dataList[i]).DocNoFilter();
                    docCodeList.Append("'" + (docNo ?? "").Replace("'", "''") + "'");
                }
                string queryStr = this.queryCheckTransferModeOption(docCodeList.ToString());
                DataSet resultDataSet = this.connectTo.getConnection()._query(this.connectTo.DatabaseName, queryStr);
                if (resultDataSet.Tables.Count > 0)
                {
                    System.Data.DataTable dt = resultDataSet.Tables[0];

                    // Each document number returned by the destination removes one matching entry.
                    // The loop walks dataList backward so RemoveAt does not shift entries still to
                    // be checked, and the break means a duplicated key loses only its last
                    // occurrence per returned row.
                    if (dt.Rows.Count > 0)
                    {
                        // ลบที่มีแล้ว ออก
                        for (int i = dt.Rows.Count; i > 0; i--)
                        {
                            string docCodeNoInDestination = dt.Rows[i - 1][0].ToString();
                            for (int j = this.dataList.Count; j > 0; j--)
                            {
                                if (((NorreRel.Transaction.TransactionBase)this.dataList[j - 1]).DocNoFilter().Equals(docCodeNoInDestination))
                                {
                                    this.dataList.RemoveAt(j - 1);
                                    break;
                                }
                            }
                        }
                    }
                }
            }//เอา เฉพาะ ที่มี
            else if (this.transferOption.transferOption == 2)
            {
                StringBuilder docCodeList = new StringBuilder();
                for (int i = 0; i < this.dataList.Count; i++)
                {
                    if (docCodeList.Length > 0)
                    {
                        docCodeList.Append(",");
                    }
                    string docNo = ((NorreRel.Transaction.TransactionBase)this.dataList[i]).DocNoFilter();
                    docCodeList.Append("'" + (docNo ?? "").Replace("'", "''") + "'");
                }
                string queryStr = this.queryCheckTransferModeOption(docCodeList.ToString());
                DataSet resultDataSet = this.connectTo.getConnection()._query(this.connectTo.DatabaseName, queryStr);
                if (resultDataSet.Tables.Count > 0 && resultDataSet.Tables[0].Rows.Count > 0)
                {
                    System.Data.DataTable dt = resultDataSet.Tables[0];
                    // Walks dataList backward so that removing the entry at i - 1 leaves lower
                    // indexes unchanged.
                    for (int i = this.dataList.Count; i > 0; i--)
                    {
                        bool have = false;
                        string docCodeDest = ((NorreRel.Transaction.TransactionBase)this.dataList[i - 1]).DocNoFilter();
                        // หาตัวที่ ไม่มี ลบทิ้ง
                        for (int j = 0; j < dt.Rows.Count; j++)
                        {
                            string eachCodeFilter = dt.Rows[j][0].ToString();
                            if (docCodeDest.Equals(eachCodeFilter))
                            {
                                have = true;
                                break;
                            }

                        }
                        if (!have)
                        {
                            this.dataList.RemoveAt(i - 1);
                        }

                    }

                }
                else
                {
                    // When the destination returns no rows, nothing on this page is kept and
                    // SaveData writes nothing.
                    this.dataList.Clear();
                }

            }

        }
        /// <summary>
        /// คิวรี่ ตรวจสอบ select ราย docNo และ docFlag (12 interface code)
        /// </summary>
        /// <returns></returns>
        abstract public string queryCheckTransferModeOption(string docNoList);
        #endregion

        /// <summary>
        /// Set only by StartProcess. connectTo receives saves and duplicate checks. connectFrom is
        /// kept for derived classes.
        /// </summary>
        protected FENBETOConnection connectFrom;
        protected FENBETOConnection connectTo;
        protected TransferOption transferOption;
        #region IDataProcess MapData Members

        /// <summary>
        /// สร้าง filter ระหว่างการโอน แบบ field เดียว
        /// </summary>
        /// <returns></returns>
        public DataTransferFilter AddFilterProductCode(string filterFieldName)
        {
            // Preset filter for product codes, which fixes the label and search screen and takes
            // only the field tested in the WHERE condition.
            DataTransferFilter result = new DataTransferFilter();
            result.LabelName = "รหัสสินค้า";
            result.SearchName = "!*screen_ic_inventory#";
            result.SearchSelectedValueFieldName = "ic_inventory.code";
            result.FilterFieldName = filterFieldName; // ic_trans_detail.ic_code
            return result;
        }

        /// <summary>
        /// สร้าง filter ระหว่างการโอน
        /// </summary>
        /// <param name="lable">ชื่อ lable ของ filter</param>
        /// <param name="searchName">ชื่อจอ search</param>
        /// <param name="searchSelectedValueFieldName">ฟิวที่ ต้องการเอาไป select</param>
        /// <param name="filterFieldName">ฟิวใน where เงื่อนไข</param>
        /// <returns></returns>
        public DataTransferFilter AddFilter(string lable, string searchName, string searchSelectedValueFieldName, string filterFieldName)
        {
            DataTransferFilter result = new DataTransferFilter();
            result.LabelName = lable;
            result.SearchName = searchName;
            result.SearchSelectedValueFieldName = searchSelectedValueFieldName;
            result.FilterFieldName = filterFieldName; // ic_trans_detail.ic_code
            return result;
        }

        /// <summary>
        /// ฟิวเตอร์ ต่าง ๆ Sub Class Must Override
        /// </summary>
        /// <returns></returns>
        public virtual DataTransferFilter[] GetFilters()
        {
            // Returns null unless a derived class overrides it, so callers must allow for no
            // filter array.
            return null;
        }
        #endregion
    }
}
