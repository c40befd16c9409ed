/*
 * Loads ic_trans documents with trans_flag 310 and last_status 0, dated between the transfer
 * option's fromDate and toDate, into dataList as InventoryTransaction objects, one page at a time.
 * LoadPage joins the header query, six child queries and a journal query into one XML batch, all
 * limited to the same page of documents. It then builds each document from its header row and the
 * child rows that share its doc_no. DocCountQuery and queryCheckTransferModeOption use the same
 * flag and the same user filter.
 */
using System.Collections;
using System.Linq;
using System.Text;
using System.Data;
using MyLib;

namespace NorreRel.DataTransfer.Purchases
{
    public class ReceiveProductDataProcess : BaseDataProcess
    {
        public ReceiveProductDataProcess()
        {
            processName = "ทยอยรับสินค้า";
        }

        public override void LoadPage(int page)
        {
            // Template joined onto each child table. The subquery repeats the header query's flag,
            // status, date range, DocTFilter clause, filter, order by doc_date then doc_no, limit
            // and offset. This makes child rows line up with exactly the headers of this page. For
            // example, with recordPerPage 50 and an offset of 50, both sides cover the 51st to
            // 100th documents. {0} and {1} become the child's doc_no and trans_flag columns.
            string sql = " join (" +
                " select doc_no, trans_flag from ic_trans " +
                " join erp_doc_format on erp_doc_format.code = ic_trans.doc_format_code " +
                " where ic_trans.trans_flag = 310 and last_status = 0 " +
                " and ic_trans.doc_date between '" + this.transferOption.fromDate + "' and '" + this.transferOption.toDate + "' " +
                (this.DocTFilter ? " AND upper(erp_doc_format.form_code_5) = 'T' " : "") +
                this.addTransferFilterCommand(false) +
                " order by doc_date, doc_no limit " + recordPerPage.ToString() + " offset " + offsetPage(page).ToString() + " ) as ic_trans " +
                " on ic_trans.doc_no = {0} and ic_trans.trans_flag = {1} ";

            StringBuilder query = new StringBuilder();
            // Every query is wrapped inside <node>, and the DataSets come back in the order they
            // are appended here.
            query.Append(MyLib._myGlobal._xmlHeader + "<node>");
            string queryString = "select ic_trans.* from ic_trans " +
                " join erp_doc_format on erp_doc_format.code = ic_trans.doc_format_code " +
                " where ic_trans.trans_flag = 310 and last_status = 0 " +
                " and ic_trans.doc_date between '" + this.transferOption.fromDate + "' and '" + this.transferOption.toDate + "' " +
                (this.DocTFilter ? " AND upper(erp_doc_format.form_code_5) = 'T' " : "") +
                this.addTransferFilterCommand(false) +
                " order by ic_trans.doc_date, ic_trans.doc_no limit " + recordPerPage.ToString() + " offset " + offsetPage(page).ToString();
            query.Append(MyLib._myUtil._convertTextToXmlForQuery(queryString));
            string queryString1 = "select ic_trans_detail.* from ic_trans_detail " +
                string.Format(sql, "ic_trans_detail.doc_no", "ic_trans_detail.trans_flag");
            query.Append(_myUtil._convertTextToXmlForQuery(queryString1));
            string queryString2 = "select gl_journal_vat_buy.* from gl_journal_vat_buy " +
                string.Format(sql, "gl_journal_vat_buy.doc_no", "gl_journal_vat_buy.trans_flag");
            query.Append(_myUtil._convertTextToXmlForQuery(queryString2));
            string queryString3 = "select cb_trans.* from cb_trans " +
                string.Format(sql, "cb_trans.doc_no", "cb_trans.trans_flag");
            query.Append(_myUtil._convertTextToXmlForQuery(queryString3));
            string queryString4 = "select cb_trans_detail.* from cb_trans_detail " +
                string.Format(sql, "cb_trans_detail.doc_no", "cb_trans_detail.trans_flag");
            query.Append(_myUtil._convertTextToXmlForQuery(queryString4));
            string queryString5 = "select gl_wht_list.* from gl_wht_list " +
                string.Format(sql, "gl_wht_list.doc_no", "gl_wht_list.trans_flag");
            query.Append(_myUtil._convertTextToXmlForQuery(queryString5));
            string queryString6 = "select gl_wht_list_detail.* from gl_wht_list_detail " +
                string.Format(sql, "gl_wht_list_detail.doc_no", "gl_wht_list_detail.trans_flag");
            query.Append(_myUtil._convertTextToXmlForQuery(queryString6));
            // journal
            query.Append(NorreRel.Transaction.JournalTransaction.QueryLoadJournalPage("ic_trans", transferOption.fromDate, transferOption.toDate, this.addTransferFilterCommand(false), "310", recordPerPage, offsetPage(page), this.DocTFilter, "T"));

            query.Append("</node>");

            ArrayList ds = new _myFrameWork()._queryListGetData(MyLib._myGlobal._databaseName, query.ToString());
            // Only a non-empty list is checked. The casts expect at least seven DataSets, in
            // append order.
            if (ds.Count > 0)
            {
                var headerData = ((DataSet)ds[0]).Tables[0];
                var detailData = ((DataSet)ds[1]).Tables[0];
                var vatBuyData = ((DataSet)ds[2]).Tables[0];
                var payTable = ((DataSet)ds[3]).Tables[0];
                var payDetailData = ((DataSet)ds[4]).Tables[0];
                var whtData = ((DataSet)ds[5]).Tables[0];
                var whtDetail = ((DataSet)ds[6]).Tables[0];
                // The journal reader takes the full result list and answers lookups per document
                // further down.
                NorreRel.Transaction.DataJournal journalData = new NorreRel.Transaction.DataJournal(ds, 6);
                for (int r = 0; r < headerData.Rows.Count; r++)
                {
                    DataRow headerRow = headerData.Rows[r];
                    string docNo = headerRow["doc_no"].ToString();
                    NorreRel.Transaction.InventoryTransaction data = new NorreRel.Transaction.InventoryTransaction();
                    data.LoadFromDataRow(headerRow);
                    if (detailData.Rows.Count > 0)
                    {
                        // Matching by doc_no alone is enough because the join has already limited
                        // every child table to trans_flag 310 and to this page. When a table has
                        // rows but none for this document, the setter receives an empty array.
                        DataRow[] dr1 = detailData.Select("doc_no = '" + docNo + "' ");
                        data.SetDataRowDetail(dr1);
                    }
                    if (vatBuyData.Rows.Count > 0)
                    {
                        DataRow[] dr1 = vatBuyData.Select("doc_no = '" + docNo + "' ");
                        data.SetDataRowVatBuy(dr1);
                    }
                    if (payTable.Rows.Count > 0)
                    {
                        DataRow[] dr1 = payTable.Select("doc_no = '" + docNo + "' ");
                        data.SetPayment(dr1);
                    }
                    if (payDetailData.Rows.Count > 0)
                    {
                        // The whole table and docNo are passed, and the matching happens inside
                        // SetPaymentDetail.
                        data.SetPaymentDetail(payDetailData, docNo);
                    }
                    if (whtData.Rows.Count > 0)
                    {
                        DataRow[] dr1 = whtData.Select("doc_no = '" + docNo + "' ");
                        // The withholding setter is called only when this document has list rows
                        // of its own, and it also receives the whole detail table.
                        if (dr1.Length > 0)
                        {
                            data.SetWithHoldingTaxData(dr1, whtDetail, docNo);
                        }
                    }
                    //journal
                    data.journal = journalData.getDocNo(docNo, 310);
                    dataList.Add(data);
                }
            }
        }

        public override string queryCheckTransferModeOption(string docNoList)
        {
            // docNoList is inserted unchanged and must already be a SQL list. This check uses only
            // doc_no, trans_flag 310 and the filter, with no date, last_status or DocTFilter
            // condition.
            return " SELECT doc_no from ic_trans where doc_no in (" + docNoList.ToString() + ") AND trans_flag = 310 " + this.addTransferFilterCommand(false);
        }

        protected override string DocCountQuery()
        {
            // Uses the same conditions as the header query, without order or limit, so the total
            // matches what LoadPage pages over.
            return "select count(ic_trans.doc_no) from ic_trans " +
                " join erp_doc_format on erp_doc_format.code = ic_trans.doc_format_code " +
                " where ic_trans.trans_flag = 310 " +
                " and last_status = 0 and ic_trans.doc_date between '" + this.transferOption.fromDate + "' and '" + this.transferOption.toDate + "' " +
                (this.DocTFilter ? " AND upper(erp_doc_format.form_code_5) = 'T' " : "") +
                this.addTransferFilterCommand(false);
        }
    }
}
