/*
 * Loads pages of ic_trans documents with trans_flag 56 and last_status 0 in the date range,
 * limited to 'T' format documents when DocTFilter is set, together with their detail lines and
 * journal entries. Header, detail and journal queries go to the server in one XML batch and come
 * back in append order. Each header row becomes an InventoryTransaction that carries its matching
 * detail rows and journal and is appended to dataList.
 */
namespace NorreRel.DataTransfer
{
    using MyLib;
    using NorreRel.Transaction;
    using System.Collections;
    using System.Data;
    using System.Text;

    public class StockWithDrawDataProcess : BaseDataProcess
    {
        public StockWithDrawDataProcess() => 
            this.processName = "เบิกสินค้า/วัตถุดิบ";

        public override void LoadPage(int page)
        {
            // This is empty when DocTFilter is off, so the same string can be spliced into every
            // query without changing it.
            string whereDocT = this.DocTFilter ? " AND upper(erp_doc_format.form_code_5) = 'T' " : "";
            // The subquery repeats the header query's filter, order, limit and offset, so detail
            // rows come back only for documents on this page; {0} and {1} are replaced by the
            // child's doc_no and trans_flag columns.
            string whereFilter = " join (" + " select doc_no, trans_flag from ic_trans " + " join erp_doc_format on erp_doc_format.code = ic_trans.doc_format_code " + " where ic_trans.trans_flag = 56 and last_status = 0 " + whereDocT + " and ic_trans.doc_date between '" + base.transferOption.fromDate + "' and '" + base.transferOption.toDate + "' " + this.addTransferFilterCommand(false) + " order by doc_date, doc_no limit " + base.recordPerPage.ToString() + " offset " + this.offsetPage(page).ToString() + " ) as ic_trans on ic_trans.doc_no = {0} and ic_trans.trans_flag = {1} ";
            StringBuilder builder = new StringBuilder();
            builder.Append(MyLib._myGlobal._xmlHeader + "<node>");
            string queryIcTrans = "select ic_trans.* from ic_trans  join erp_doc_format on erp_doc_format.code = ic_trans.doc_format_code  where ic_trans.trans_flag = 56 and last_status = 0  " + whereDocT + " and ic_trans.doc_date between '" + base.transferOption.fromDate + "' and '" + base.transferOption.toDate + "' " + whereDocT + this.addTransferFilterCommand(false) + " order by ic_trans.doc_date, ic_trans.doc_no limit " + base.recordPerPage.ToString() + " offset " + this.offsetPage(page).ToString();
            builder.Append(MyLib._myUtil._convertTextToXmlForQuery(queryIcTrans));
            string queryDetail = " select ic_trans_detail.* from ic_trans_detail " + string.Format(whereFilter, "ic_trans_detail.doc_no", "ic_trans_detail.trans_flag");
            builder.Append(MyLib._myUtil._convertTextToXmlForQuery(queryDetail));
            builder.Append(NorreRel.Transaction.JournalTransaction.QueryLoadJournalPage("ic_trans", base.transferOption.fromDate, base.transferOption.toDate, this.addTransferFilterCommand(false), "56", base.recordPerPage, this.offsetPage(page), this.DocTFilter, "T"));
            builder.Append("</node>");
            // list[0] holds the header result and list[1] the detail result, with the journal
            // results after them.
            ArrayList list = new MyLib._myFrameWork()._queryListGetData(MyLib._myGlobal._databaseName, builder.ToString());
            if (list.Count > 0)
            {
                DataTable MasterTable = ((DataSet) list[0]).Tables[0];
                DataTable DetailTable = ((DataSet) list[1]).Tables[0];
                NorreRel.Transaction.DataJournal journal = new NorreRel.Transaction.DataJournal(list, 1);
                for (int i = 0; i < MasterTable.Rows.Count; i++)
                {
                    DataRow dr = MasterTable.Rows[i];
                    string docNo = dr["doc_no"].ToString();
                    InventoryTransaction transaction = new InventoryTransaction();
                    transaction.LoadFromDataRow(dr);
                    if (DetailTable.Rows.Count > 0)
                    {
                        // Matching on doc_no alone is enough because the join already fixed
                        // trans_flag to 56.
                        DataRow[] dataRowLine = DetailTable.Select("doc_no = '" + docNo + "' ");
                        transaction.SetDataRowDetail(dataRowLine);
                    }
                    // The journal is looked up for every document, using the same trans_flag 56
                    // that selected it.
                    transaction.journal = journal.getDocNo(docNo, 56);
                    base.dataList.Add(transaction);
                }
            }
        }

        /// <summary>
        /// docNoList is inserted into the IN clause unchanged, so it must already be a quoted,
        /// comma-separated list.
        /// </summary>
        public override string queryCheckTransferModeOption(string docNoList) => 
            (" SELECT doc_no from ic_trans where doc_no in (" + docNoList.ToString() + ") AND trans_flag = 56 " + this.addTransferFilterCommand(false));

        /// <summary>
        /// Uses the header filters without limit/offset, so it counts every document that the pages
        /// can return.
        /// </summary>
        protected override string DocCountQuery()
        {
            string whereDocT = this.DocTFilter ? " AND upper(erp_doc_format.form_code_5) = 'T' " : "";
            return ("select count(ic_trans.doc_no) from ic_trans " + " join erp_doc_format on erp_doc_format.code = ic_trans.doc_format_code " + " where ic_trans.trans_flag = 56 and last_status = 0 and ic_trans.doc_date between '" + base.transferOption.fromDate + "' and '" + base.transferOption.toDate + "' " + whereDocT + this.addTransferFilterCommand(false));
        }
    }
}
