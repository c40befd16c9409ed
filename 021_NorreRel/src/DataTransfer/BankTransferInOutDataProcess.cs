/*
 * Loads one page of ic_trans headers with trans_flag 420 or 422 and last_status 0 in the transfer
 * date range, each with its ic_trans_detail rows and journal, as InventoryTransaction objects
 * added to dataList. Header, detail and journal queries go in one XML batch and are read back by
 * position. Because the page mixes two flags, both detail matching and journal lookup use each
 * document's own trans_flag.
 */
using System.Data;
using System.Text;
using MyLib;
using System.Collections;

namespace NorreRel.DataTransfer
{
    public class BankTransferInOutDataProcess : BaseDataProcess
    {
        public BankTransferInOutDataProcess()
        {
            processName = "โอนเงินระหว่างธนาคาร";
        }

        public override void LoadPage(int page)
        {
            // Computed once and shared by queryLimit and cmd5, so the two queries cannot drift
            // apart on the form-code condition.
            string filterDocT = DocTFilter ? " AND upper(erp_doc_format.form_code_5) = 'T' " : "";
            // Paged subquery covering both flags. Joining children on doc_no and trans_flag keeps
            // each child row tied to a header with the same number and flag.
            string queryLimit = " join ( " +
                " select doc_no, trans_flag from ic_trans " +
                " join erp_doc_format on erp_doc_format.code = ic_trans.doc_format_code " +
                " where ic_trans.trans_flag in (420,422) and last_status = 0 " + // 420-รับเงินโอน(ธนาคาร) 422-โอนเงินระหว่างธนาคาร(จ่าย)
                " and ic_trans.doc_date between '" + transferOption.fromDate + "' and '" + transferOption.toDate + "' " + filterDocT +
                addTransferFilterCommand(false) +
                " order by doc_date, doc_no limit " + recordPerPage.ToString() + " offset " + offsetPage(page).ToString() + " ) as ic_trans " +
                " on ic_trans.doc_no = {0} and ic_trans.trans_flag = {1} ";

            StringBuilder query = new StringBuilder();

            query.Append(MyLib._myGlobal._xmlHeader + "<node>"); 

            // Must keep the same filter, order and paging as queryLimit.
            string cmd5 = "select ic_trans.* from ic_trans  join erp_doc_format on erp_doc_format.code = ic_trans.doc_format_code  " +
                " where ic_trans.trans_flag in (420,422) and last_status = 0 " + // 420-รับเงินโอน(ธนาคาร) 422-โอนเงินระหว่างธนาคาร(จ่าย)
                " and ic_trans.doc_date between '" + transferOption.fromDate + "' and '" + transferOption.toDate + "' " + filterDocT +
                addTransferFilterCommand(false) + 
                " order by ic_trans.doc_date, ic_trans.doc_no limit " + recordPerPage.ToString() + " offset " + offsetPage(page).ToString();
            query.Append(MyLib._myUtil._convertTextToXmlForQuery(cmd5));

            string cmd5detail = " select ic_trans_detail.* from ic_trans_detail " + string.Format(queryLimit, "ic_trans_detail.doc_no", "ic_trans_detail.trans_flag");
            query.Append(MyLib._myUtil._convertTextToXmlForQuery(cmd5detail));

            // journal
            query.Append(Transaction.JournalTransaction.QueryLoadJournalPage("ic_trans", transferOption.fromDate, transferOption.toDate, addTransferFilterCommand(false), "420,422", recordPerPage, offsetPage(page), DocTFilter, "T"));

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

                    if (dtTransDetail.Rows.Count > 0)
                    {
                        // Matching is by doc_no and trans_flag, so a 420 and a 422 document sharing a number
                        // each receive only their own detail rows.
                        DataRow[] findRow = dtTransDetail.Select("doc_no = '" + doc_no + "' and trans_flag = " + dr["trans_flag"].ToString());
                        doc.SetDataRowDetail(findRow);
                    }

                    // Uses the document's own flag, 420 or 422, matching the "420,422" list passed
                    // to the journal query.
                    doc.journal = journalHead.getDocNo(doc_no, doc.trans_flag);
                    dataList.Add(doc);
                }
            }
        }

        public override string queryCheckTransferModeOption(string docNoList)
        {
            // docNoList must be a quoted, comma-separated list. Rows under either flag count as
            // found.
            string cmd = " SELECT doc_no from ic_trans where doc_no in (" + docNoList.ToString() + ") AND trans_flag in (420,422) " + addTransferFilterCommand(false);
            return cmd;

        }

        /// <summary>
        /// Unpaged count over both flags with the page filters.
        /// </summary>
        protected override string DocCountQuery()
        {
            return "select count(ic_trans.doc_no) from ic_trans " +
                " join erp_doc_format on erp_doc_format.code = ic_trans.doc_format_code " +
                " where ic_trans.trans_flag in (420, 422) " + // 420-รับเงินโอน(ธนาคาร) 422-โอนเงินระหว่างธนาคาร(จ่าย)
                " and last_status = 0 and ic_trans.doc_date between '" + transferOption.fromDate + "' and '" + transferOption.toDate + "' " + (DocTFilter ? " AND upper(erp_doc_format.form_code_5) = 'T' " : "") +
                addTransferFilterCommand(false);
        }
    }
}
