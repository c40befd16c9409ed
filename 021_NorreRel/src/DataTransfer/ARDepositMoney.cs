/*
 * Loads one page of ic_trans headers with trans_flag 110 and last_status 0 in the transfer date
 * range, builds a DepositTransaction from each, and adds it to the inherited dataList. LoadPage
 * packs the header query and six child queries into one XML batch, adds the journal query last,
 * and sends the batch in a single call. Results come back in append order and are read by
 * position. Each child query joins to a subquery that repeats the header page, so child rows
 * belong only to documents on this page.
 */
using System.Data;
using System.Text;
using MyLib;
using System.Collections;

namespace NorreRel.DataTransfer
{
    public class ARDepositMoney:BaseDataProcess
    {
        public ARDepositMoney()
        {
            processName = "รับเงินมัดจำ";
        }

        /// <summary>
        /// Nothing is returned; each call appends this page's documents to dataList.
        /// </summary>
        public override void LoadPage(int page)
        {
            // Repeats the header filter, order and paging as a derived table. string.Format fills
            // {0} and {1} with a child table's doc_no and trans_flag columns. For example, with
            // recordPerPage 50 and an offset of 100, this yields the 101st to 150th documents by
            // doc_date then doc_no, which are the same 50 that cmd5 returns. Any edit here must be
            // mirrored in cmd5.
            string queryLimit = " join ( " +
                " select doc_no, trans_flag from ic_trans " +
                " join erp_doc_format on erp_doc_format.code = ic_trans.doc_format_code " +
                " where ic_trans.trans_flag = 110 and last_status = 0 " + // 110-รับเงินมัดจำ
                " and ic_trans.doc_date between '" + transferOption.fromDate + "' and '" + transferOption.toDate + "' " + (DocTFilter ? " AND upper(erp_doc_format.form_code_5) = 'T' " : "") +
                addTransferFilterCommand(false) + 
                " order by doc_date, doc_no limit " + recordPerPage.ToString() + " offset " + offsetPage(page).ToString() + " ) as ic_trans " +
                " on ic_trans.doc_no = {0} and ic_trans.trans_flag = {1} ";

            StringBuilder query = new StringBuilder();

            query.Append(MyLib._myGlobal._xmlHeader + "<node>"); 

            // The filter, order and paging must stay identical to queryLimit, or headers and child
            // rows would describe different pages. BETWEEN includes both end dates.
            string cmd5 = "select ic_trans.* from ic_trans join erp_doc_format on erp_doc_format.code = ic_trans.doc_format_code " +
                " where ic_trans.trans_flag = 110 and last_status = 0 " + // 110-รับเงินมัดจำ
                " and ic_trans.doc_date between '" + transferOption.fromDate + "' and '" + transferOption.toDate + "' " + (DocTFilter ? " AND upper(erp_doc_format.form_code_5) = 'T' " : "") +
                addTransferFilterCommand(false) + 
                " order by ic_trans.doc_date, ic_trans.doc_no limit " + recordPerPage.ToString() + " offset " + offsetPage(page).ToString();
            query.Append(MyLib._myUtil._convertTextToXmlForQuery(cmd5));

            string cmd1detail = " select ap_ar_trans_detail.* from ap_ar_trans_detail " + string.Format(queryLimit, "ap_ar_trans_detail.doc_no", "ap_ar_trans_detail.trans_flag");
            query.Append(MyLib._myUtil._convertTextToXmlForQuery(cmd1detail));

            string cmd2payment = " select cb_trans.* from cb_trans " + string.Format(queryLimit, "cb_trans.doc_no", "cb_trans.trans_flag");
            query.Append(MyLib._myUtil._convertTextToXmlForQuery(cmd2payment));

            string cmd3paymentdetail = " select cb_trans_detail.* from cb_trans_detail " + string.Format(queryLimit, "cb_trans_detail.doc_no", "cb_trans_detail.trans_flag");
            query.Append(MyLib._myUtil._convertTextToXmlForQuery(cmd3paymentdetail));

            string cmd12 = " select gl_journal_vat_sale.* from gl_journal_vat_sale " + string.Format(queryLimit, "gl_journal_vat_sale.doc_no", "gl_journal_vat_sale.trans_flag");
            query.Append(MyLib._myUtil._convertTextToXmlForQuery(cmd12));

            string cmdWHT = " select gl_wht_list.* from gl_wht_list" + string.Format(queryLimit, "gl_wht_list.doc_no", "gl_wht_list.trans_flag");
            query.Append(MyLib._myUtil._convertTextToXmlForQuery(cmdWHT));
            string cmdWHTDetail = " select gl_wht_list_detail.* from gl_wht_list_detail" + string.Format(queryLimit, "gl_wht_list_detail.doc_no", "gl_wht_list_detail.trans_flag");
            query.Append(MyLib._myUtil._convertTextToXmlForQuery(cmdWHTDetail));

            // journal
            query.Append(Transaction.JournalTransaction.QueryLoadJournalPage("ic_trans", transferOption.fromDate, transferOption.toDate, addTransferFilterCommand(false), "110", recordPerPage, offsetPage(page), DocTFilter, "T"));

            // The journal query appended above follows the seven document queries, so its results
            // come after index 6.
            query.Append("</node>");

            ArrayList result = new _myFrameWork()._queryListGetData(_myGlobal._databaseName, query.ToString());

            
            if (result.Count > 0)
            {
                // Indexes follow the append order: header, detail, payment, payment detail, VAT,
                // withholding tax, withholding-tax detail. Reordering the appends means
                // renumbering these.
                DataTable dtTrans = ((DataSet)result[0]).Tables[0];
                DataTable dtTransDetail = ((DataSet)result[1]).Tables[0];
                DataTable dtTransPayment = ((DataSet)result[2]).Tables[0];
                DataTable dtTransPaymentDetail = ((DataSet)result[3]).Tables[0];
                DataTable dtGLVat = ((DataSet)result[4]).Tables[0];
                DataTable dtGLWHT = ((DataSet)result[5]).Tables[0];
                DataTable dtGLWHTDetail = ((DataSet)result[6]).Tables[0];

                // 6 is the index of the last non-journal result, and the journal results follow
                // it. Adding or removing a query before the journal query changes this number.
                Transaction.DataJournal journalHead = new Transaction.DataJournal(result, 6);

                for (int loop = 0; loop < dtTrans.Rows.Count; loop++)
                {
                    DataRow dr = dtTrans.Rows[loop];
                    string doc_no = dr["doc_no"].ToString();
                    Transaction.DepositTransaction doc = new Transaction.DepositTransaction();
                    doc.LoadFromDataRow(dr);

                    // The row-count checks only skip Select on empty tables. When a table has rows
                    // but none for this document, the setter still gets an empty array.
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
                        // Gets the whole payment-detail table plus doc_no rather than a filtered
                        // array, so choosing this document's rows happens inside SetPaymentDetail.
                        doc.SetPaymentDetail(dtTransPaymentDetail, doc_no);
                    }
                    if (dtGLWHT.Rows.Count > 0)
                    {
                        DataRow[] findRow = dtGLWHT.Select("doc_no = '" + doc_no + "' ");
                        // Withholding tax is set only when this document has a gl_wht_list row;
                        // its detail table is passed whole with doc_no.
                        if (findRow.Length > 0)
                        {
                            doc.SetWithHoldingTaxData(findRow, dtGLWHTDetail, doc_no);
                        }
                    }

                    // The journal lookup uses the document's flag, the same value passed to the
                    // journal query above.
                    doc.journal = journalHead.getDocNo(doc_no, 110);
                    dataList.Add(doc);
                }
            }
        }

        /// <summary>
        /// docNoList goes verbatim into IN (...), so the caller must pass quoted, comma-separated
        /// values. No date, last_status or form-code filter applies here.
        /// </summary>
        public override string queryCheckTransferModeOption(string docNoList)
        {
         
            string cmd = " SELECT doc_no from ic_trans where doc_no in (" + docNoList.ToString() + ") AND trans_flag = 110 " + addTransferFilterCommand(false);
            return cmd;
        }

        /// <summary>
        /// Same filters as the page query but without limit or offset, so the count covers exactly
        /// the documents the pages walk through.
        /// </summary>
        protected override string DocCountQuery()
        {
            return "select count(ic_trans.doc_no) from ic_trans " +
                " join erp_doc_format on erp_doc_format.code = ic_trans.doc_format_code " +
                " where ic_trans.trans_flag = 110 " + // 110-รับเงินมัดจำ
                " and last_status = 0 and ic_trans.doc_date between '" + transferOption.fromDate + "' and '" + transferOption.toDate + "' " + (DocTFilter ? " AND upper(erp_doc_format.form_code_5) = 'T' " : "") +
                addTransferFilterCommand(false);
        }
    }
}
