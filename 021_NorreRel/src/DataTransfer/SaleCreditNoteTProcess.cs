/*
 * Loads one page of ic_trans documents with trans_flag 48 and last_status 0 in the transfer date
 * range, with their related rows, and adds one InventoryTransaction per header to dataList.
 * LoadPage puts every query into a single XML batch. The DataSets come back in append order and
 * are read by position: header, detail, VAT sale, cb_trans, cb_trans_detail, then journal rows
 * that DataJournal handles. Every query uses the same filters: trans_flag, last_status, dates, the
 * form_code_5 = 'T' condition when DocTFilter is set, and addTransferFilterCommand(false).
 * DocCountQuery counts with those filters but without paging.
 */
using System.Text;
using MyLib;
using System.Data;
using NorreRel;

namespace NorreRel.DataTransfer
{
    /// <summary>
    /// รายการลดหนี้ T
    /// </summary>
    public class SaleCreditNoteTProcess : BaseDataProcess
    {
        /// <summary>
        /// Only sets processName; every query this class runs comes from the overrides below.
        /// </summary>
        public SaleCreditNoteTProcess()
        {
            this.processName = "รายการลดหนี้ T";
        }

        /// <summary>
        /// Builds and runs the batch for one page, then appends one InventoryTransaction per header
        /// row. The page size comes from recordPerPage and the start row from offsetPage(page).
        /// </summary>
        public override void LoadPage(int page)
        {
            // Join template that limits a child table to the documents on this page. The inner
            // select repeats the header query's filters, order, limit and offset, so it yields the
            // same doc_no set. {0} and {1} take the child's columns: formatting with
            // "cb_trans.doc_no" and "cb_trans.trans_flag" gives "on ic_trans.doc_no =
            // cb_trans.doc_no and ic_trans.trans_flag = cb_trans.trans_flag". If its filters or
            // order drift from mainICTransQuery, child rows stop matching the headers.
            string tableJoinIcTrans = " join "
               + " ( "
                + " select doc_no, trans_flag from ic_trans "
                + " join erp_doc_format on erp_doc_format.code = ic_trans.doc_format_code "
               + " where ic_trans.trans_flag = 48 and last_status = 0 "
               + " and ic_trans.doc_date between '" + this.transferOption.fromDate + "' and '" + this.transferOption.toDate + "' "
               + ((this.DocTFilter) ? " AND upper(erp_doc_format.form_code_5) = 'T' " : "")
               + this.addTransferFilterCommand(false)
               + " order by doc_date, doc_no"
               + " limit " + this.recordPerPage.ToString() + " offset " + this.offsetPage(page).ToString()
               + " ) as ic_trans "
                   + "on ic_trans.doc_no = {0} and ic_trans.trans_flag = {1} ";

            System.Text.StringBuilder queryStr = new StringBuilder();
            // All queries go inside one <node> element. The order in which they are appended below
            // is the index of each one's DataSet in the result.
            queryStr.Append(MyLib._myGlobal._xmlHeader + "<node>");
            // เฉพาะ ic_trans จะต้อง join กับ erp_doc_format จะได้กรองเอาเฉพาะรายการที่ต้องก่ารได้.
            string mainICTransQuery = "select ic_trans.* from ic_trans "
                + " join erp_doc_format on erp_doc_format.code = ic_trans.doc_format_code "
                +" where ic_trans.trans_flag = 48 and last_status = 0 "
                + " and ic_trans.doc_date between '" + this.transferOption.fromDate + "' and '" + this.transferOption.toDate + "' "
                + ((this.DocTFilter) ? " AND upper(erp_doc_format.form_code_5) = 'T' " : "")
                + this.addTransferFilterCommand(false) 
                + " order by ic_trans.doc_date, ic_trans.doc_no"
                + " limit " + this.recordPerPage.ToString() + " offset " + this.offsetPage(page).ToString();

            // Dataset 0: the page's header rows, ordered by doc_date then doc_no, the same order
            // the join subquery pages by.
            queryStr.Append(MyLib._myUtil._convertTextToXmlForQuery(mainICTransQuery));

            // Dataset 1: item lines of the page's documents.
            string ic_trans_detail = " select ic_trans_detail.* from ic_trans_detail "
                    + string.Format(tableJoinIcTrans, "ic_trans_detail.doc_no", "ic_trans_detail.trans_flag");

            queryStr.Append(MyLib._myUtil._convertTextToXmlForQuery(ic_trans_detail));


            // Dataset 2: VAT sale rows, matched on both doc_no and trans_flag.
            string gl_journal_vat_sale = " select gl_journal_vat_sale.* from gl_journal_vat_sale "
                   + string.Format(tableJoinIcTrans, "gl_journal_vat_sale.doc_no", "gl_journal_vat_sale.trans_flag");

            queryStr.Append(MyLib._myUtil._convertTextToXmlForQuery(gl_journal_vat_sale));

            // cb_trans
            string cb_trans = " select cb_trans.* from cb_trans "
                + string.Format(tableJoinIcTrans, "cb_trans.doc_no", "cb_trans.trans_flag");
            // Dataset 3, read below as the payment table.
            queryStr.Append(MyLib._myUtil._convertTextToXmlForQuery(cb_trans));

            // Dataset 4, read below as the payment detail table.
            string cb_trans_detail = " select cb_trans_detail.* from cb_trans_detail "
                    + string.Format(tableJoinIcTrans, "cb_trans_detail.doc_no", "cb_trans_detail.trans_flag");

            queryStr.Append(MyLib._myUtil._convertTextToXmlForQuery(cb_trans_detail));

            // Journal queries for the same page. The dates, filter text, flag "48", page size,
            // offset and DocTFilter match the header query so that they select the same documents.
            // Their DataSets follow dataset 4.
            queryStr.Append(NorreRel.Transaction.JournalTransaction.QueryLoadJournalPage("ic_trans", this.transferOption.fromDate, this.transferOption.toDate, this.addTransferFilterCommand(false), "48", this.recordPerPage, this.offsetPage(page), this.DocTFilter, "T"));

            queryStr.Append("</node>");

            // Runs the whole batch in one call against the current database and returns one
            // DataSet per query, in append order.
            System.Collections.ArrayList queryData = new MyLib._myFrameWork()._queryListGetData(MyLib._myGlobal._databaseName, queryStr.ToString());

            // If the result list is empty, nothing is added to dataList.
            if (queryData.Count > 0)
            {
                DataTable inventoryHeadTable = ((DataSet)queryData[0]).Tables[0];
                DataTable inventoryDetailTable = ((DataSet)queryData[1]).Tables[0];
                DataTable inventoryVatSaleTable = ((DataSet)queryData[2]).Tables[0];
                DataTable inventoryPayMentTable = ((DataSet)queryData[3]).Tables[0];
                DataTable inventoryPayMentDetailTable = ((DataSet)queryData[4]).Tables[0];

                // 4 is the index of cb_trans_detail, the last dataset before the journal queries.
                // If a query is added ahead of the journal block, this number and the index reads
                // above must change together.
                Transaction.DataJournal journalDoc = new NorreRel.Transaction.DataJournal(queryData, 4);

                for (int row = 0; row < inventoryHeadTable.Rows.Count; row++)
                {
                    DataRow headRow = inventoryHeadTable.Rows[row];
                    string docno = headRow["doc_no"].ToString();

                    NorreRel.Transaction.InventoryTransaction processData = new Transaction.InventoryTransaction();
                    processData.LoadFromDataRow(headRow);

                    // detail
                    if (inventoryDetailTable.Rows.Count > 0)
                    {
                        // Matching on doc_no alone is enough because the join already limited
                        // these rows to trans_flag 48. An empty table skips SetDataRowDetail
                        // entirely.
                        DataRow[] findRow = inventoryDetailTable.Select("doc_no = '" + docno + "' ");
                        processData.SetDataRowDetail(findRow);
                    }

                    // vat
                    if (inventoryVatSaleTable.Rows.Count > 0)
                    {

                        DataRow[] findRow = inventoryVatSaleTable.Select("doc_no = '" + docno + "' ");
                        processData.SetDataRowVatSale(findRow);
                    }


                    // paymemt
                    if (inventoryPayMentTable.Rows.Count > 0)
                    {
                        DataRow[] findRow = inventoryPayMentTable.Select("doc_no = '" + docno + "' ");
                        processData.SetPayment(findRow);
                    }

                    // paymentDetail
                    if (inventoryPayMentDetailTable.Rows.Count > 0)
                    {
                        // Passes the whole table with docno, so SetPaymentDetail picks this
                        // document's rows itself.
                        processData.SetPaymentDetail(inventoryPayMentDetailTable, docno);
                    }

                    // journal
                    processData.journal = journalDoc.getDocNo(docno, 48);



                    // LoadPage only appends; nothing here clears dataList between pages.
                    this.dataList.Add(processData);
                }


            }

        }


        /// <summary>
        /// Returns SQL listing which of the given doc_no values exist with trans_flag 48 under
        /// addTransferFilterCommand(false). docNoList goes into IN (...) as written, so it must
        /// already be a comma-separated list of quoted values. last_status, dates and DocTFilter
        /// are not applied here.
        /// </summary>
        public override string queryCheckTransferModeOption(string docNoList)
        {
            return " SELECT doc_no from ic_trans where doc_no in (" + docNoList.ToString() + ") AND trans_flag = 48 "
                + this.addTransferFilterCommand(false);
        }

        /// <summary>
        /// Counts every document the paged header query can return across all pages: same join and
        /// conditions, with no order, limit or offset.
        /// </summary>
        override protected string DocCountQuery()
        {

            return "select count(ic_trans.doc_no) from ic_trans "
                + " join erp_doc_format on erp_doc_format.code = ic_trans.doc_format_code "
               + " where ic_trans.trans_flag = 48 "
               + " and last_status = 0 and ic_trans.doc_date between '" + this.transferOption.fromDate + "' and '" + this.transferOption.toDate + "' "
               + ((this.DocTFilter) ? " AND upper(erp_doc_format.form_code_5) = 'T' " : "")
               + this.addTransferFilterCommand(false);
        }
    }
}
