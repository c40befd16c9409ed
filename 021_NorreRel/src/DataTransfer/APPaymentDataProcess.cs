/*
 * Pages through ap_ar_trans documents with trans flag 19 and last_status 0 in the chosen date
 * range and builds one APARTransaction per document. Each transaction gets its detail,
 * purchase-VAT, cash/bank, withholding-tax and journal data. All statements are sent as one XML
 * batch, and the result sets are read back by their append position. Each child statement is
 * restricted to the page's documents through a subquery that repeats the header filter and paging.
 * DocCountQuery supplies the matching total, and queryCheckTransferModeOption checks a list of
 * numbers against flag 19.
 */
using System.Collections;
using System.Linq;
using System.Text;
using NorreRel.Transaction;
using System.Data;
using MyLib;

namespace NorreRel.DataTransfer
{
    public class APPaymentDataProcess : BaseDataProcess
    {
        public APPaymentDataProcess()
        {
            this.processName = "จ่ายชำระหนี้ (เจ้าหนี้)";
        }

        /// <summary>
        /// Loads one page and appends its documents to dataList in doc_date, doc_no order; an empty
        /// result list leaves dataList unchanged.
        /// </summary>
        public override void LoadPage(int page)
        {
            // Subquery template joined onto every child table through {0} and {1}, the child's
            // doc_no and trans_flag columns. As an inner join it keeps only child rows of
            // documents on this page. Its filter and its limit/offset must match queryTrans
            // exactly, or the headers and children will describe different documents. Example:
            // page size 20 with offset 40 selects headers 41 to 60, and the same 20 documents
            // here.
            string jLeftJoin =
                 " join " +
             " ( " +
             "  select doc_no, trans_flag from ap_ar_trans " +
             "  join erp_doc_format on erp_doc_format.code = ap_ar_trans.doc_format_code " +
             "  where ap_ar_trans.trans_flag = 19 and last_status = 0 " +
             "  and ap_ar_trans.doc_date between '" + transferOption.fromDate + "' and '" + transferOption.toDate + "' " + ((this.DocTFilter == true) ? " AND upper(erp_doc_format.form_code_5) = 'T' " : "") + this.addTransferFilterCommand( false) +
             " order by doc_date, doc_no limit " + this.recordPerPage.ToString() + " offset " + this.offsetPage(page).ToString() +
             " ) as ap_ar_trans on ap_ar_trans.doc_no = {0} and ap_ar_trans.trans_flag = {1} "
             ;

            StringBuilder query = new StringBuilder();
            query.Append(MyLib._myGlobal._xmlHeader + "<node>");

            // Result set 0 is the header page. The date range is inclusive at both ends, and
            // DocTFilter adds the restriction that form_code_5 equals T, ignoring case.
            string queryTrans = "select ap_ar_trans.* from ap_ar_trans join erp_doc_format on erp_doc_format.code = ap_ar_trans.doc_format_code " +
          " where ap_ar_trans.trans_flag = 19 and last_status = 0 " +
          "  and ap_ar_trans.doc_date between '" + transferOption.fromDate + "' and '" + transferOption.toDate + "' "  + ((this.DocTFilter == true) ? " AND upper(erp_doc_format.form_code_5) = 'T' " : "") + this.addTransferFilterCommand( false) +
          " order by ap_ar_trans.doc_date, ap_ar_trans.doc_no limit " + this.recordPerPage.ToString() + " offset " + this.offsetPage(page).ToString();

            query.Append(MyLib._myUtil._convertTextToXmlForQuery(queryTrans));

            string queryTransDetail =
             " select ap_ar_trans_detail.* from ap_ar_trans_detail " + string.Format(jLeftJoin, "ap_ar_trans_detail.doc_no", "ap_ar_trans_detail.trans_flag");
            query.Append(MyLib._myUtil._convertTextToXmlForQuery(queryTransDetail));


            string queryJournalVatBuy =
              " select gl_journal_vat_buy.* from gl_journal_vat_buy " + string.Format(jLeftJoin, "gl_journal_vat_buy.doc_no", "gl_journal_vat_buy.trans_flag");
            query.Append(MyLib._myUtil._convertTextToXmlForQuery(queryJournalVatBuy));

            string queryCashBank =
               " select cb_trans.* from cb_trans " + string.Format(jLeftJoin, "cb_trans.doc_no", "cb_trans.trans_flag");
            query.Append(MyLib._myUtil._convertTextToXmlForQuery(queryCashBank));

            string queryCashBankDetail =
             " select cb_trans_detail.* from cb_trans_detail " + string.Format(jLeftJoin, "cb_trans_detail.doc_no", "cb_trans_detail.trans_flag");

            query.Append(MyLib._myUtil._convertTextToXmlForQuery(queryCashBankDetail));

            string queryWHT =
              " select gl_wht_list.* from gl_wht_list " + string.Format(jLeftJoin, "gl_wht_list.doc_no", "gl_wht_list.trans_flag");

            query.Append(MyLib._myUtil._convertTextToXmlForQuery(queryWHT));

            string queryWHTDetail =
               " select gl_wht_list_detail.* from gl_wht_list_detail " + string.Format(jLeftJoin, "gl_wht_list_detail.doc_no", "gl_wht_list_detail.trans_flag");


            query.Append(MyLib._myUtil._convertTextToXmlForQuery(queryWHTDetail));



            // The journal query is appended after the seven table queries and takes the same date
            // range, filter command, flag 19, page size, offset and DocTFilter, so its result sets
            // begin at index 7.
            query.Append(NorreRel.Transaction.JournalTransaction.QueryLoadJournalPage("ap_ar_trans",this.transferOption.fromDate, this.transferOption.toDate,this.addTransferFilterCommand( false),"19" , this.recordPerPage, this.offsetPage(page) , this.DocTFilter, "T"));


            query.Append("</node>");

            // Indices below follow append order: 0 header, 1 detail, 2 VAT, 3 cash/bank, 4
            // cash/bank detail, 5 withholding tax, 6 withholding detail.
            ArrayList resultData = new _myFrameWork()._queryListGetData(_myGlobal._databaseName, query.ToString());
            if (resultData.Count > 0)
            {
                DataTable tableTrans = ((DataSet)resultData[0]).Tables[0];


                DataTable tableTransDetail = ((DataSet)resultData[1]).Tables[0];
                DataTable tableJournalVatBuy = ((DataSet)resultData[2]).Tables[0];

                DataTable tableCashBank = ((DataSet)resultData[3]).Tables[0];
                DataTable tableCashBankDetail = ((DataSet)resultData[4]).Tables[0];

                DataTable tableWHT = ((DataSet)resultData[5]).Tables[0];
                DataTable tableWHTDetail = ((DataSet)resultData[6]).Tables[0];

                // The 6 is the index of the last result set before the journal query, matching the
                // layout above. Moving or adding a query before the journal statement shifts this
                // value along with the indices.
                NorreRel.Transaction.DataJournal dataJ = new NorreRel.Transaction.DataJournal(resultData, 6);


                for (int r = 0; r < tableTrans.Rows.Count; r++)
                {
                    DataRow row = tableTrans.Rows[r];

                    string docNo = row["doc_no"].ToString();

                    APARTransaction doc = new APARTransaction();
                    doc.LoadFromDataRow(row);

                    // Each guard skips the Select when the whole child table is empty. When the
                    // table has rows, a document with no match still reaches the setter with an
                    // empty array.
                    if (tableTransDetail.Rows.Count > 0)
                    {
                        DataRow[] selectDetailRow = tableTransDetail.Select("doc_no = '" + docNo + "' ");
                        doc.SetDataRowDetail(selectDetailRow);
                    }
                    if (tableJournalVatBuy.Rows.Count > 0)
                    {
                        DataRow[] selectJournalVatBuyRow = tableJournalVatBuy.Select("doc_no = '" + docNo + "' ");
                        doc.SetDataRowVatBuy(selectJournalVatBuyRow);
                    }

                    if (tableCashBank.Rows.Count > 0)
                    {
                        DataRow[] selectPaymentRow = tableCashBank.Select("doc_no = '" + docNo + "' ");
                        doc.SetPayment(selectPaymentRow);
                    }

                    if (tableCashBankDetail.Rows.Count > 0)
                    {
                        // This setter receives the entire cash/bank detail table plus docNo and
                        // does its own filtering.
                        doc.SetPaymentDetail(tableCashBankDetail, docNo);
                    }


                    if (tableWHT.Rows.Count > 0)
                    {
                        DataRow[] selectWHTRow = tableWHT.Select("doc_no = '" + docNo + "' ");

                        // Withholding data is attached only when this document has withholding
                        // rows. The detail table is passed whole, together with docNo.
                        if (selectWHTRow.Length != 0)
                        {
                            doc.SetWithHoldingTaxData(selectWHTRow, tableWHTDetail, docNo);
                        }

                    }

                    // The journal is looked up by this document number and flag 19, the same flag
                    // used in every query of this page.
                    doc.journal = dataJ.getDocNo(docNo, 19);

                    this.dataList.Add(doc);
                }
            }

        }

        public override string queryCheckTransferModeOption(string docNoList)
        {
            // docNoList is inserted verbatim inside IN ( ), so it must already be a
            // comma-separated list of quoted literals. Neither last_status nor the dates are
            // checked here.
            return " SELECT doc_no from ap_ar_trans where doc_no in (" + docNoList.ToString() + ") AND trans_flag = 19 " + this.addTransferFilterCommand(false);
        }

        /// <summary>
        /// Total for paging; it has the same join and WHERE clause as the header query, without
        /// order, limit or offset.
        /// </summary>
        protected override string DocCountQuery()
        {
            return "select count(ap_ar_trans.doc_no) from ap_ar_trans " +
                " join erp_doc_format on erp_doc_format.code = ap_ar_trans.doc_format_code " +
                " where ap_ar_trans.trans_flag = 19 " +
                " and last_status = 0 and ap_ar_trans.doc_date between '" + transferOption.fromDate + "' and '" + transferOption.toDate + "' " + ((this.DocTFilter == true) ? " AND upper(erp_doc_format.form_code_5) = 'T' " : "") + this.addTransferFilterCommand( false);
        }
    
    }
}
