/*
 * Loads one page of ap_ar_trans headers with trans_flag 239 and last_status 0 in the transfer date
 * range, turns each into an APARTransaction and adds it to dataList. Its detail, VAT, cash/bank,
 * withholding-tax and journal rows come from one XML batch of queries sent in a single call. Each
 * child query is tied to the header page through the shared queryLimit subquery, and results are
 * read back by their position in the batch. DocCountQuery counts the same headers without paging.
 */
using System.Data;
using System.Text;
using MyLib;
using System.Collections;

namespace NorreRel.DataTransfer
{
    public class ARPaymentDataProcess:BaseDataProcess
    {
        public ARPaymentDataProcess()
        {
            processName = "รับชำระหนี้ (ลูกหนี้)";
        }

        /// <summary>
        /// Builds and runs the batch for one page, appending each document to dataList in doc_date,
        /// doc_no order.
        /// </summary>
        public override void LoadPage(int page)
        {
            // Derived table with the header page's filter, order, limit and offset. The {0} and
            // {1} placeholders take each child table's doc_no and trans_flag columns, so children
            // are limited to this page's documents under flag 239. It must stay in step with cmd5.
            string queryLimit = " join ( " +
                " select doc_no, trans_flag from ap_ar_trans " +
                " join erp_doc_format on erp_doc_format.code = ap_ar_trans.doc_format_code " +
                " where ap_ar_trans.trans_flag = 239 and last_status = 0 " + // 239-รับชำระหนี้ (ลูกหนี้)
                " and ap_ar_trans.doc_date between '" + transferOption.fromDate + "' and '" + transferOption.toDate + "' " + (DocTFilter ? " AND upper(erp_doc_format.form_code_5) = 'T' " : "") +
                addTransferFilterCommand(false) + 
                " order by doc_date, doc_no limit " + recordPerPage.ToString() + " offset " + offsetPage(page).ToString() + " ) as ap_ar_trans " +
                " on ap_ar_trans.doc_no = {0} and ap_ar_trans.trans_flag = {1} ";

            StringBuilder query = new StringBuilder();

            query.Append(MyLib._myGlobal._xmlHeader + "<node>");

            // Header query; its WHERE, ORDER BY and paging must match queryLimit for the child
            // rows to line up.
            string cmd5 = "select ap_ar_trans.* from ap_ar_trans join erp_doc_format on erp_doc_format.code = ap_ar_trans.doc_format_code " +
                " where ap_ar_trans.trans_flag = 239 and last_status = 0 " + // 239-รับชำระหนี้ (ลูกหนี้)
                " and ap_ar_trans.doc_date between '" + transferOption.fromDate + "' and '" + transferOption.toDate + "' " + (DocTFilter ? " AND upper(erp_doc_format.form_code_5) = 'T' " : "") +
                addTransferFilterCommand(false) + 
                " order by ap_ar_trans.doc_date, ap_ar_trans.doc_no limit " + recordPerPage.ToString() + " offset " + offsetPage(page).ToString();
            query.Append(MyLib._myUtil._convertTextToXmlForQuery(cmd5));

            string cmd1detail = " select ap_ar_trans_detail.* from ap_ar_trans_detail " + string.Format(queryLimit, "ap_ar_trans_detail.doc_no", "ap_ar_trans_detail.trans_flag");
            query.Append(MyLib._myUtil._convertTextToXmlForQuery(cmd1detail));

            // The VAT query is appended before the cash/bank queries here, which places it at
            // index 2 in the result list.
            string cmd12 = " select gl_journal_vat_sale.* from gl_journal_vat_sale " + string.Format(queryLimit, "gl_journal_vat_sale.doc_no", "gl_journal_vat_sale.trans_flag");
            query.Append(MyLib._myUtil._convertTextToXmlForQuery(cmd12));

             string cmd2payment = " select cb_trans.* from cb_trans " + string.Format(queryLimit, "cb_trans.doc_no", "cb_trans.trans_flag");
             query.Append(MyLib._myUtil._convertTextToXmlForQuery(cmd2payment));

             string cmd3paymentdetail = " select cb_trans_detail.* from cb_trans_detail " + string.Format(queryLimit, "cb_trans_detail.doc_no", "cb_trans_detail.trans_flag");
             query.Append(MyLib._myUtil._convertTextToXmlForQuery(cmd3paymentdetail));

            string cmdWHT = " select gl_wht_list.* from gl_wht_list" + string.Format(queryLimit, "gl_wht_list.doc_no", "gl_wht_list.trans_flag");
            query.Append(MyLib._myUtil._convertTextToXmlForQuery(cmdWHT));
            string cmdWHTDetail = " select gl_wht_list_detail.* from gl_wht_list_detail" + string.Format(queryLimit, "gl_wht_list_detail.doc_no", "gl_wht_list_detail.trans_flag");
            query.Append(MyLib._myUtil._convertTextToXmlForQuery(cmdWHTDetail));

            // journal
            query.Append(Transaction.JournalTransaction.QueryLoadJournalPage("ap_ar_trans", transferOption.fromDate, transferOption.toDate, addTransferFilterCommand(false), "239", recordPerPage, offsetPage(page), DocTFilter, "T"));

            query.Append("</node>");

            ArrayList result = new _myFrameWork()._queryListGetData(_myGlobal._databaseName, query.ToString());


            if (result.Count > 0)
            {
                // Positions match this file's append order: header, detail, VAT, payment, payment
                // detail, withholding tax, withholding-tax detail. This differs from the deposit
                // process, so indexes cannot be copied between the two.
                DataTable dtTrans = ((DataSet)result[0]).Tables[0];
                DataTable dtTransDetail = ((DataSet)result[1]).Tables[0];
                DataTable dtGLVat = ((DataSet)result[2]).Tables[0];
                DataTable dtTransPayment = ((DataSet)result[3]).Tables[0];
                DataTable dtTransPaymentDetail = ((DataSet)result[4]).Tables[0];
                DataTable dtGLWHT = ((DataSet)result[5]).Tables[0];
                DataTable dtGLWHTDetail = ((DataSet)result[6]).Tables[0];

                // 6 is the index of the last document table, and the journal results follow it. It
                // changes if queries before the journal query are added or removed.
                Transaction.DataJournal journalHead = new Transaction.DataJournal(result, 6);

                for (int loop = 0; loop < dtTrans.Rows.Count; loop++)
                {
                    DataRow dr = dtTrans.Rows[loop];
                    string doc_no = dr["doc_no"].ToString();
                    Transaction.APARTransaction doc = new Transaction.APARTransaction();
                    doc.LoadFromDataRow(dr);

                    // Select on a table that has rows can still return an empty array, which is
                    // passed to the setter as is. Only an empty table skips the call.
                    if (dtTransDetail.Rows.Count > 0)
                    {
                        DataRow[] findRow = dtTransDetail.Select("doc_no = '" + doc_no + "' ");
                        doc.SetDataRowDetail(findRow);
                    }
                    if (dtGLVat.Rows.Count > 0)
                    {
                        DataRow[] findRow = dtGLVat.Select("doc_no = '" + doc_no + "' ");
                        doc.SetDataRowVatSale(findRow);
                    }
                    if (dtTransPayment.Rows.Count > 0)
                    {
                        DataRow[] findRow = dtTransPayment.Select("doc_no = '" + doc_no + "' ");
                        doc.SetPayment(findRow);
                    }
                    if (dtTransPaymentDetail.Rows.Count > 0)
                    {
                        // The whole payment-detail table and doc_no go in, and the setter picks
                        // this document's rows.
                        doc.SetPaymentDetail(dtTransPaymentDetail, doc_no);
                    }
                    if (dtGLWHT.Rows.Count > 0)
                    {
                        DataRow[] findRow = dtGLWHT.Select("doc_no = '" + doc_no + "' ");
                        // Skipped unless this document has at least one withholding-tax row.
                        if (findRow.Length > 0)
                        {
                            doc.SetWithHoldingTaxData(findRow, dtGLWHTDetail, doc_no);
                        }
                    }

                    // Looks up the journal by document number and flag 239, the flag the journal
                    // query was built with.
                    doc.journal = journalHead.getDocNo(doc_no, 239);
                    dataList.Add(doc);
                }
            }
        }

        /// <summary>
        /// Checks which of the given doc_no values exist as flag-239 rows. docNoList must already
        /// be a quoted, comma-separated list.
        /// </summary>
        public override string queryCheckTransferModeOption(string docNoList)
        {
            string cmd = " SELECT doc_no from ap_ar_trans where doc_no in (" + docNoList.ToString() + ") AND trans_flag = 239 " + addTransferFilterCommand(false);
            return cmd;
        }

        /// <summary>
        /// Unpaged count with the page query's filters; the count and the page loads must agree on
        /// which headers qualify.
        /// </summary>
        protected override string DocCountQuery()
        {
            return "select count(ap_ar_trans.doc_no) from ap_ar_trans " +
                " join erp_doc_format on erp_doc_format.code = ap_ar_trans.doc_format_code " +
                " where ap_ar_trans.trans_flag = 239 " + // 239-รับชำระหนี้ (ลูกหนี้)
                " and last_status = 0 and ap_ar_trans.doc_date between '" + transferOption.fromDate + "' and '" + transferOption.toDate + "' " + (DocTFilter ? " AND upper(erp_doc_format.form_code_5) = 'T' " : "") +
                addTransferFilterCommand(false);
        }
    }
}
