/*
 * Loads one page of ic_trans documents with trans_flag 317 and last_status 0 inside the transfer
 * date range, with their detail lines, purchase VAT, cb payment rows, withholding tax rows and
 * journal entries. Each header becomes an InventoryTransaction added to dataList. All queries are
 * packed into one XML request and sent in a single _queryListGetData call, and the DataSets come
 * back in the order the queries were appended. Child tables are limited to the same page by
 * joining a subquery that repeats the header's filter, order, limit and offset.
 */
namespace NorreRel.DataTransfer.Purchases
{
    using MyLib;
    using NorreRel.Transaction;
    using System.Collections;
    using System.Data;
    using System.Text;

    public class ProductReceiveCreditNoteDataProcess : BaseDataProcess
    {
        public ProductReceiveCreditNoteDataProcess() => 
            this.processName = "ลดหนี้จากใบตั้งหนี้";

        public override void LoadPage(int page)
        {
            // This is the join template shared by every child query, where {0} and {1} become the
            // child table's doc_no and trans_flag columns. The inner select keeps the same where
            // clause, ordering and limit/offset as the header query, so both pick the same
            // documents: with limit 100 and offset 200, both take the 201st to 300th document by
            // doc_date, doc_no. With DocTFilter set, only formats whose form_code_5 is 'T' count.
            string format = " join (" + " select doc_no, trans_flag from ic_trans " + " join erp_doc_format on erp_doc_format.code = ic_trans.doc_format_code " + " where ic_trans.trans_flag = 317 and last_status = 0 " + " and ic_trans.doc_date between '" + base.transferOption.fromDate + "' and '" + base.transferOption.toDate + "' " + (this.DocTFilter ? " AND upper(erp_doc_format.form_code_5) = 'T' " : "") + this.addTransferFilterCommand(false) + " order by doc_date, doc_no limit " + base.recordPerPage + " offset " + this.offsetPage(page) + " ) as ic_trans on ic_trans.doc_no = {0} and ic_trans.trans_flag = {1} ";
            StringBuilder builder = new StringBuilder();
            builder.Append(MyLib._myGlobal._xmlHeader + "<node>");
            string queryString = "select ic_trans.* from ic_trans join erp_doc_format on erp_doc_format.code = ic_trans.doc_format_code " + " where ic_trans.trans_flag = 317 and last_status = 0  " + " and ic_trans.doc_date between '" + base.transferOption.fromDate + "' and '" + base.transferOption.toDate + "' " + (this.DocTFilter ? " AND upper(erp_doc_format.form_code_5) = 'T' " : "") + this.addTransferFilterCommand(false) + " order by ic_trans.doc_date, ic_trans.doc_no limit " + base.recordPerPage + " offset " + this.offsetPage(page);
            builder.Append(MyLib._myUtil._convertTextToXmlForQuery(queryString));
            string ic_trans_detail = " select ic_trans_detail.* from ic_trans_detail " + string.Format(format, "ic_trans_detail.doc_no", "ic_trans_detail.trans_flag");
            builder.Append(MyLib._myUtil._convertTextToXmlForQuery(ic_trans_detail));
            string gl_journal_vat_buy = " select gl_journal_vat_buy.* from gl_journal_vat_buy " + string.Format(format, "gl_journal_vat_buy.doc_no", "gl_journal_vat_buy.trans_flag");
            builder.Append(MyLib._myUtil._convertTextToXmlForQuery(gl_journal_vat_buy));
            string cb_trans = " select cb_trans.* from cb_trans " + string.Format(format, "cb_trans.doc_no", "cb_trans.trans_flag");
            builder.Append(MyLib._myUtil._convertTextToXmlForQuery(cb_trans));
            string cb_trans_detail = " select cb_trans_detail.* from cb_trans_detail " + string.Format(format, "cb_trans_detail.doc_no", "cb_trans_detail.trans_flag");
            builder.Append(MyLib._myUtil._convertTextToXmlForQuery(cb_trans_detail));
            string gl_wht_list = " select gl_wht_list.* from gl_wht_list " + string.Format(format, "gl_wht_list.doc_no", "gl_wht_list.trans_flag");
            builder.Append(MyLib._myUtil._convertTextToXmlForQuery(gl_wht_list));
            string gl_wht_list_detail = " select gl_wht_list_detail.* from gl_wht_list_detail " + string.Format(format, "gl_wht_list_detail.doc_no", "gl_wht_list_detail.trans_flag");
            builder.Append(MyLib._myUtil._convertTextToXmlForQuery(gl_wht_list_detail));
            builder.Append(NorreRel.Transaction.JournalTransaction.QueryLoadJournalPage("ic_trans", base.transferOption.fromDate, base.transferOption.toDate, this.addTransferFilterCommand(false), "317", base.recordPerPage, this.offsetPage(page), this.DocTFilter, "T"));
            builder.Append("</node>");
            // Results follow append order: 0 header, 1 detail, 2 VAT buy, 3 cb_trans, 4
            // cb_trans_detail, 5 gl_wht_list, 6 gl_wht_list_detail, then whatever the journal
            // query appended.
            ArrayList list = new MyLib._myFrameWork()._queryListGetData(MyLib._myGlobal._databaseName, builder.ToString());
            // When the list is empty, this page adds nothing to dataList.
            if (list.Count > 0)
            {
                DataTable headerData = ((DataSet) list[0]).Tables[0];
                DataTable detailData = ((DataSet) list[1]).Tables[0];
                DataTable vatBuyData = ((DataSet) list[2]).Tables[0];
                DataTable payTable = ((DataSet) list[3]).Tables[0];
                DataTable payDetailData = ((DataSet) list[4]).Tables[0];
                DataTable whtData = ((DataSet) list[5]).Tables[0];
                DataTable whtDetail = ((DataSet) list[6]).Tables[0];
                NorreRel.Transaction.DataJournal journal = new NorreRel.Transaction.DataJournal(list, 6);
                for (int i = 0; i < headerData.Rows.Count; i++)
                {
                    DataRow dr = headerData.Rows[i];
                    string docNo = dr["doc_no"].ToString();
                    InventoryTransaction transaction = new InventoryTransaction();
                    transaction.LoadFromDataRow(dr);
                    // Each child lookup is skipped when its table is empty, so on a page with no
                    // rows in a table, that setter is not called for any document.
                    if (detailData.Rows.Count > 0)
                    {
                        // Matching on doc_no alone is enough because the join has already limited
                        // child rows to trans_flag 317.
                        DataRow[] findRow = detailData.Select("doc_no = '" + docNo + "' ");
                        transaction.SetDataRowDetail(findRow);
                    }
                    if (vatBuyData.Rows.Count > 0)
                    {
                        DataRow[] findRow = vatBuyData.Select("doc_no = '" + docNo + "' ");
                        transaction.SetDataRowVatBuy(findRow);
                    }
                    if (payTable.Rows.Count > 0)
                    {
                        DataRow[] findRow = payTable.Select("doc_no = '" + docNo + "' ");
                        transaction.SetPayment(findRow);
                    }
                    if (payDetailData.Rows.Count > 0)
                    {
                        // Payment detail is passed as the whole table plus the doc_no, so
                        // SetPaymentDetail does the matching.
                        transaction.SetPaymentDetail(payDetailData, docNo);
                    }
                    if (whtData.Rows.Count > 0)
                    {
                        DataRow[] findRow = whtData.Select("doc_no = '" + docNo + "' ");
                        // Withholding tax is set only when the document has at least one
                        // gl_wht_list row; the detail table is passed whole with docNo for
                        // matching.
                        if (findRow.Length > 0)
                        {
                            transaction.SetWithHoldingTaxData(findRow, whtDetail, docNo);
                        }
                    }
                    // The journal is looked up by doc_no and trans_flag 317 for every document,
                    // whether or not any child data was found.
                    transaction.journal = journal.getDocNo(docNo, 317);
                    base.dataList.Add(transaction);
                }
            }
        }

        /// <summary>
        /// docNoList goes into the IN clause unchanged, so callers pass already quoted,
        /// comma-separated values such as 'A1','A2'; the query returns those that exist with
        /// trans_flag 317 and pass the filter.
        /// </summary>
        public override string queryCheckTransferModeOption(string docNoList) => 
            (" SELECT doc_no from ic_trans where doc_no in (" + docNoList.ToString() + ") AND trans_flag = 317 " + this.addTransferFilterCommand(false));

        /// <summary>
        /// Uses the same where clause as LoadPage but without paging, so the count and the pages
        /// cover the same set of documents.
        /// </summary>
        protected override string DocCountQuery() => 
            ("select count(ic_trans.doc_no) from ic_trans  join erp_doc_format on erp_doc_format.code = ic_trans.doc_format_code  where ic_trans.trans_flag = 317 and last_status = 0 and ic_trans.doc_date between '" + base.transferOption.fromDate + "' and '" + base.transferOption.toDate + "' " + (this.DocTFilter ? " AND upper(erp_doc_format.form_code_5) = 'T' " : "") + this.addTransferFilterCommand(false));
    }
}
