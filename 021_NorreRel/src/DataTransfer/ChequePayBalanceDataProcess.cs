/*
 * Loads one page of ic_trans headers with trans_flag 406 and last_status 0 in the transfer date
 * range, each with its ic_trans_detail rows and journal, as InventoryTransaction objects added to
 * dataList. Header, detail and journal queries share one XML batch and are read back by position.
 * The detail query is restricted to the page's documents through the same paged subquery.
 * DocCountQuery counts the same headers without paging.
 */
using System.Data;
using System.Text;
using MyLib;
using System.Collections;

namespace NorreRel.DataTransfer
{
    public class ChequePayBalanceDataProcess : BaseDataProcess
    {
        public ChequePayBalanceDataProcess()
        {
            processName = "เช็คจ่ายยกมา";
        }

        public override void LoadPage(int page)
        {
            // Repeats the header page as a derived table. Filling {0} and {1} with the detail
            // table's doc_no and trans_flag limits detail to flag-406 rows of this page. Keep it
            // in step with cmd5.
            string queryLimit = " join ( " +
                " select doc_no, trans_flag from ic_trans " +
                " join erp_doc_format on erp_doc_format.code = ic_trans.doc_format_code " +
                " where ic_trans.trans_flag = 406 and last_status = 0 " + // 406-เช็คจ่ายยกมา
                " and ic_trans.doc_date between '" + transferOption.fromDate + "' and '" + transferOption.toDate + "' " + (DocTFilter ? " AND upper(erp_doc_format.form_code_5) = 'T' " : "") +
                addTransferFilterCommand(false) + 
                " order by doc_date, doc_no limit " + recordPerPage.ToString() + " offset " + offsetPage(page).ToString() + " ) as ic_trans " +
                " on ic_trans.doc_no = {0} and ic_trans.trans_flag = {1} ";

            StringBuilder query = new StringBuilder();

            query.Append(MyLib._myGlobal._xmlHeader + "<node>"); 

            string cmd5 = "select ic_trans.* from ic_trans  join erp_doc_format on erp_doc_format.code = ic_trans.doc_format_code  " +
                " where ic_trans.trans_flag = 406 and last_status = 0 " + // 406-เช็คจ่ายยกมา
                " and ic_trans.doc_date between '" + transferOption.fromDate + "' and '" + transferOption.toDate + "' " + (DocTFilter ? " AND upper(erp_doc_format.form_code_5) = 'T' " : "") +
                addTransferFilterCommand(false) + 
                " order by ic_trans.doc_date, ic_trans.doc_no limit " + recordPerPage.ToString() + " offset " + offsetPage(page).ToString();
            query.Append(MyLib._myUtil._convertTextToXmlForQuery(cmd5));

            string cmd5detail = " select ic_trans_detail.* from ic_trans_detail " + string.Format(queryLimit, "ic_trans_detail.doc_no", "ic_trans_detail.trans_flag");
            query.Append(MyLib._myUtil._convertTextToXmlForQuery(cmd5detail));

            // journal
            query.Append(Transaction.JournalTransaction.QueryLoadJournalPage("ic_trans", transferOption.fromDate, transferOption.toDate, addTransferFilterCommand(false), "406", recordPerPage, offsetPage(page), DocTFilter, "T"));

            query.Append("</node>");

            ArrayList result = new _myFrameWork()._queryListGetData(_myGlobal._databaseName, query.ToString());

            
            if (result.Count > 0)
            {
                DataTable dtTrans = ((DataSet)result[0]).Tables[0];
                DataTable dtTransDetail = ((DataSet)result[1]).Tables[0];

                // 1 is the index of the detail table, the last result before the journal results.
                Transaction.DataJournal journalHead = new Transaction.DataJournal(result, 1);

                for (int loop = 0; loop < dtTrans.Rows.Count; loop++)
                {
                    DataRow dr = dtTrans.Rows[loop];
                    string doc_no = dr["doc_no"].ToString();
                    Transaction.InventoryTransaction doc = new Transaction.InventoryTransaction();
                    doc.LoadFromDataRow(dr);

                    // Matching by doc_no alone is enough here, because the join already limited
                    // detail rows to flag 406.
                    if (dtTransDetail.Rows.Count > 0)
                    {
                        DataRow[] findRow = dtTransDetail.Select("doc_no = '" + doc_no + "' ");
                        doc.SetDataRowDetail(findRow);
                    }

                    // The journal is looked up under flag 406, the flag the journal query was
                    // built with.
                    doc.journal = journalHead.getDocNo(doc_no, 406);
                    dataList.Add(doc);
                }
            }
        }

        public override string queryCheckTransferModeOption(string docNoList)
        {
            // docNoList goes verbatim into IN (...). Only the flag and the transfer filter apply.
            string cmd = " SELECT doc_no from ic_trans where doc_no in (" + docNoList.ToString() + ") AND trans_flag = 406 " + addTransferFilterCommand(false);
            return cmd;
        }

        protected override string DocCountQuery()
        {
            // Same filters as the page query without limit or offset, so the count covers the
            // documents the pages return.
            return "select count(ic_trans.doc_no) from ic_trans " +
                " join erp_doc_format on erp_doc_format.code = ic_trans.doc_format_code " +
                " where ic_trans.trans_flag = 406 " + // 406-เช็คจ่ายยกมา
                " and last_status = 0 and ic_trans.doc_date between '" + transferOption.fromDate + "' and '" + transferOption.toDate + "' " + (DocTFilter ? " AND upper(erp_doc_format.form_code_5) = 'T' " : "") +
                addTransferFilterCommand(false);
        }
    }
}
