/*
 * Transfers stock documents from ic_trans whose trans_flag is 70 or 72 and whose last_status is 0,
 * within the date range of transferOption, together with their detail lines and journal entries.
 * LoadPage batches three parts (headers, details and journal) and reads them back by position. It
 * then builds an InventoryTransaction per header with its matching detail rows and journal. The
 * header page, the detail join and the count query share the same conditions, including the
 * optional DocTFilter restriction, so paging and totals agree.
 */
namespace NorreRel.DataTransfer.Products
{
    using System.Collections;
    using System.Data;
    using System.Linq;
    using System.Text;
    using MyLib;
    using NorreRel.DataTransfer;
    using NorreRel.Transaction;


    public class StockTransferInOutDataProcess : BaseDataProcess
    {

        public StockTransferInOutDataProcess()
        {
            this.processName = "โอนสินค้า";
        }
      

        public override void LoadPage(int page)
        {
            // When DocTFilter is set, only documents whose format has form_code_5 equal to T in
            // either case are taken; DocCountQuery rebuilds the same clause.
            string whereDocT = DocTFilter ? " AND upper(erp_doc_format.form_code_5) = 'T' " : "";

            // ดึงเอกสาร มี join จำกัด page ข้อแรก
            string whereFilter = " join (  select doc_no, trans_flag from ic_trans " +
                                 " join erp_doc_format on erp_doc_format.code = ic_trans.doc_format_code " +
                                 " where ic_trans.trans_flag in (70, 72) and last_status = 0  " +
                                 " and ic_trans.doc_date between '" + this.transferOption.fromDate + "' and '" + this.transferOption.toDate + "' " +
                                 whereDocT + this.addTransferFilterCommand(false) + " order by doc_date, doc_no limit " + base.recordPerPage + " offset " + this.offsetPage(page) + " ) " +
                                 " as ic_trans on ic_trans.doc_no = {0} and ic_trans.trans_flag = {1} ";

            StringBuilder _queryList = new StringBuilder();
            _queryList.Append(_myGlobal._xmlHeader + "<node>");

            // ดึงเอกสาร ของวันที่นั้น
            string queryIcTrans = "select ic_trans.* from ic_trans " +
                                 " join erp_doc_format on erp_doc_format.code = ic_trans.doc_format_code " +
                                 " where ic_trans.trans_flag in (70,72) and last_status = 0  " +
                                 " and ic_trans.doc_date between '" + this.transferOption.fromDate + "' and '" + this.transferOption.toDate + "' " +
                                 whereDocT + this.addTransferFilterCommand(false) + " order by ic_trans.doc_date, ic_trans.doc_no limit " + base.recordPerPage + " offset " + this.offsetPage(page);

            // Headers are appended first, so they are resultData[0]; details follow as
            // resultData[1], and the journal query comes after them.
            _queryList.Append(MyLib._myUtil._convertTextToXmlForQuery(queryIcTrans));


            // ดึงเอกสาร
            string queryDetail = " select ic_trans_detail.* from ic_trans_detail " + string.Format(whereFilter, "ic_trans_detail.doc_no", "ic_trans_detail.trans_flag");
                // The detail join repeats the header conditions, order, limit and offset, matching
                // on both doc_no and trans_flag through {0} and {1}, so only lines of this page's
                // documents come back.
                _queryList.Append(MyLib._myUtil._convertTextToXmlForQuery(queryDetail));


            // วารสาร
            _queryList.Append(JournalTransaction.QueryLoadJournalPage("ic_trans", transferOption.fromDate, transferOption.toDate, this.addTransferFilterCommand(false), "70,72", recordPerPage, offsetPage(page), DocTFilter, "T"));


            _queryList.Append("</node>");

            // ดึงข้อมูล
            ArrayList resultData = new _myFrameWork()._queryListGetData(_myGlobal._databaseName, _queryList.ToString());

            if (resultData.Count > 0)
            {
                DataTable MasterTable = ((DataSet)resultData[0]).Tables[0];
                DataTable DetailTable = ((DataSet)resultData[1]).Tables[0];

                // journal
                DataJournal dataJournal = new DataJournal(resultData, 1);

                for (int row = 0; row < MasterTable.Rows.Count; row++)
                {
                    DataRow dataRow = MasterTable.Rows[row];

                    string docNo = dataRow["doc_no"].ToString();
                    string transflag = dataRow["trans_flag"].ToString();

                    InventoryTransaction buy = new InventoryTransaction();
                    buy.LoadFromDataRow(dataRow);
                    if (DetailTable.Rows.Count > 0)
                    {

                        // Details are matched on both doc_no and trans_flag, so documents that
                        // share a number under flags 70 and 72 keep their own lines.
                        DataRow[] dataRowLine = DetailTable.Select("doc_no = '" + docNo + "' and trans_flag = '" + transflag + "'");
                        buy.SetDataRowDetail(dataRowLine);
                    }

                    // The journal for this document is looked up by doc_no and trans_flag from the
                    // journal results read above.
                    buy.journal = dataJournal.getDocNo(docNo, buy.trans_flag);
                    dataList.Add(buy);
                    
                }


            }
        }

        public override string queryCheckTransferModeOption(string docNoList)
        {
            // Unlike the page and count queries, this check applies the trans_flag list and the
            // transfer filter but not last_status, the date range or DocTFilter.
            return " SELECT doc_no from ic_trans where doc_no in (" + docNoList.ToString() + ") AND trans_flag in (70,72) " + this.addTransferFilterCommand(false);
        }
        

        protected override string DocCountQuery()
        {
            string whereDocT = DocTFilter ? " AND upper(erp_doc_format.form_code_5) = 'T' " : "";
            // Uses the same joins and conditions as the header page query, without limit and
            // offset, so the total matches the rows LoadPage pages through.
            return "select count(ic_trans.doc_no) " +
                   " from ic_trans " +
                   " join erp_doc_format on erp_doc_format.code = ic_trans.doc_format_code " +
                   " where ic_trans.trans_flag in (70, 72) and last_status = 0 and ic_trans.doc_date between '" + this.transferOption.fromDate + "' and '" + this.transferOption.toDate + "' " +
                   whereDocT + this.addTransferFilterCommand(false);
        }

 
    }
}
