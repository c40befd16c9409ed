/*
 * Loads ic_trans documents with trans_flag 103 and last_status 0 within the transfer dates, page
 * by page, and builds one InventoryTransaction per document with its detail lines, sales VAT rows,
 * cb_trans payments and journal. All table queries plus the journal page query travel in one XML
 * request. Each child query is joined to one shared paged subquery of document numbers, so it
 * returns rows only for the current page. DocCountQuery repeats the filters without paging.
 */
using System.Linq;
using System.Text;

namespace NorreRel.DataTransfer
{
    public class ARCreditNoteOther : BaseDataProcess
    {
        public ARCreditNoteOther()
            : base()
        {
            this.processName = "ลูกหนี้ลดหนี้อื่น ๆ";
        }

        override public void LoadPage(int page)
        {
            // Template join: the subquery reselects this page's doc_no/trans_flag pairs with the
            // header's filters, order and limit/offset, and {0}/{1} are filled with each child
            // table's columns. If the page holds C1 and C2, gl_journal_vat_sale keeps only rows
            // for C1 or C2 with flag 103. Its ordering must stay equal to queryFormat's so both
            // pick the same documents.
            string pageWhereCmd = " join (" +
                "  select doc_no, trans_flag from ic_trans " +
                " join erp_doc_format on erp_doc_format.code = ic_trans.doc_format_code " +
                " where ic_trans.trans_flag = 103 and last_status = 0 " +
                " and ic_trans.doc_date between '" + transferOption.fromDate + "' and '" + transferOption.toDate + "' " +
                (DocTFilter ? " AND upper(erp_doc_format.form_code_5) = 'T' " : "") +
                this.addTransferFilterCommand() +
                " order by doc_date, doc_no limit " + this.recordPerPage.ToString() + " offset " + this.offsetPage(page).ToString() + " ) as ic_trans on ic_trans.doc_no = {0} and ic_trans.trans_flag = {1} ";
            System.Text.StringBuilder queryStr = new System.Text.StringBuilder();
            queryStr.Append(MyLib._myGlobal._xmlHeader + "<node>");
            // Sorting on date then doc_no gives stable, non-overlapping pages. The date range is
            // inclusive at both ends. With DocTFilter set, only formats whose form_code_5
            // upper-cases to T qualify.
            string queryFormat = "select ic_trans.* from ic_trans" +
                " join erp_doc_format on erp_doc_format.code = ic_trans.doc_format_code " +
                " where ic_trans.trans_flag = 103 and last_status = 0 " +
                "  and ic_trans.doc_date between '" + transferOption.fromDate + "' and '" + transferOption.toDate + "' " +
                (DocTFilter ? " AND upper(erp_doc_format.form_code_5) = 'T' " : "") +
                this.addTransferFilterCommand() +
                " order by ic_trans.doc_date, ic_trans.doc_no limit " + this.recordPerPage.ToString() + " offset " + this.offsetPage(page).ToString();
            queryStr.Append(MyLib._myUtil._convertTextToXmlForQuery(queryFormat));

            /* query detail table */
            string queryDetailFormat = " select ic_trans_detail.* from ic_trans_detail " +
                    string.Format(pageWhereCmd, "ic_trans_detail.doc_no", "ic_trans_detail.trans_flag");

            queryStr.Append(MyLib._myUtil._convertTextToXmlForQuery(queryDetailFormat));

            /* query gl_journal_vat_sale */
            string queryGLToARFormat = " select gl_journal_vat_sale.* from gl_journal_vat_sale " + string.Format(pageWhereCmd, "gl_journal_vat_sale.doc_no", "gl_journal_vat_sale.trans_flag");
            queryStr.Append(MyLib._myUtil._convertTextToXmlForQuery(queryGLToARFormat));

            /* query cb_trans */
            string queryCBTransFormat = " select cb_trans.* from cb_trans " + string.Format(pageWhereCmd, "cb_trans.doc_no", "cb_trans.trans_flag");
            queryStr.Append(MyLib._myUtil._convertTextToXmlForQuery(queryCBTransFormat));

            /* query cb_trans_detail */
            string queryCBTransDetailFormat = " select cb_trans_detail.* from cb_trans_detail " + string.Format(pageWhereCmd, "cb_trans_detail.doc_no", "cb_trans_detail.trans_flag");
            queryStr.Append(MyLib._myUtil._convertTextToXmlForQuery(queryCBTransDetailFormat));

            // The journal query reuses the dates, filter, flag 103, page size, offset and
            // DocTFilter, so journals line up with the header page.
            queryStr.Append(NorreRel.Transaction.JournalTransaction.QueryLoadJournalPage("ic_trans",
                this.transferOption.fromDate,
                this.transferOption.toDate, this.addTransferFilterCommand(), "103", this.recordPerPage, this.offsetPage(page), this.DocTFilter, "T"));

            queryStr.Append("</node>");

            MyLib._myFrameWork wffConnectFrom = new MyLib._myFrameWork();
            // Result DataSets follow the append order: 0 header, 1 detail, 2 sales VAT, 3
            // cb_trans, 4 cb_trans_detail, with the journal sets after them.
            System.Collections.ArrayList resultDataSet = wffConnectFrom._queryListGetData(MyLib._myGlobal._databaseName, queryStr.ToString());
            // No result sets means no documents are added. Otherwise all five fixed indexes are
            // read.
            if (resultDataSet.Count > 0)
            {

                System.Data.DataTable dtHeader = ((System.Data.DataSet)resultDataSet[0]).Tables[0];
                System.Data.DataTable dtDetail = ((System.Data.DataSet)resultDataSet[1]).Tables[0];
                System.Data.DataTable dtGLToAR = ((System.Data.DataSet)resultDataSet[2]).Tables[0];
                System.Data.DataTable dtCBTrans = ((System.Data.DataSet)resultDataSet[3]).Tables[0];
                System.Data.DataTable dtCBTransDetail = ((System.Data.DataSet)resultDataSet[4]).Tables[0];
                NorreRel.Transaction.DataJournal dataJournal = new NorreRel.Transaction.DataJournal(resultDataSet, 4);

                for (int ic = 0; ic < dtHeader.Rows.Count; ic++)
                {
                    System.Data.DataRow dr = dtHeader.Rows[ic];
                    string doc_no = dr["doc_no"].ToString();
                    NorreRel.Transaction.InventoryTransaction transObj = new NorreRel.Transaction.InventoryTransaction();
                    transObj.LoadFromDataRow(dr);
                    // Child rows were already limited to flag 103 by the page join, so a doc_no
                    // match is enough. An empty table leaves the matching Set call unmade.
                    if (dtDetail.Rows.Count > 0)
                    {
                        System.Data.DataRow[] arrDr = dtDetail.Select("doc_no = '" + doc_no + "' ");
                        transObj.SetDataRowDetail(arrDr);
                    }
                    if (dtGLToAR.Rows.Count > 0)
                    {
                        System.Data.DataRow[] arrDr = dtGLToAR.Select("doc_no = '" + doc_no + "' ");
                        // Sales VAT rows come from gl_journal_vat_sale and are attached here.
                        transObj.SetDataRowVatSale(arrDr);
                    }
                    if (dtCBTrans.Rows.Count > 0)
                    {
                        System.Data.DataRow[] arrDr = dtCBTrans.Select("doc_no = '" + doc_no + "' ");
                        transObj.SetPayment(arrDr);
                    }
                    if (dtCBTransDetail.Rows.Count > 0)
                    {
                        // This call takes the full cb_trans_detail table and the doc_no, unlike
                        // the earlier calls that get selected rows.
                        transObj.SetPaymentDetail(dtCBTransDetail, doc_no);
                    }

                    transObj.journal = dataJournal.getDocNo(doc_no, 103);

                    this.dataList.Add(transObj);
                }

            }
        }

        override public string queryCheckTransferModeOption(string docNoList)
        {
            // docNoList goes into IN(...) verbatim, so it must already be a quoted comma-separated
            // list. The dates, last_status and form code filter are not applied here.
            return " SELECT doc_no from ic_trans where doc_no in (" + docNoList.ToString() + ") AND trans_flag = 103 " + this.addTransferFilterCommand();
        }

        protected override string DocCountQuery()
        {
            // This count mirrors LoadPage's join and where clauses without order or paging. Keep
            // the two in step, or the count and the pages will disagree.
            return "select count(ic_trans.doc_no) from ic_trans " +
                               " join erp_doc_format on erp_doc_format.code = ic_trans.doc_format_code " +
                               " where ic_trans.trans_flag = 103" +
                               " and last_status = 0 and ic_trans.doc_date between '" + transferOption.fromDate + "' and '" + transferOption.toDate + "' " +
                               (DocTFilter ? " AND upper(erp_doc_format.form_code_5) = 'T' " : "") +
                               this.addTransferFilterCommand();
        }
    }
}
