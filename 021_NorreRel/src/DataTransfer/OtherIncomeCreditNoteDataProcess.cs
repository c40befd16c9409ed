/*
 * Reads one page of posted ic_trans documents with trans_flag 252 and turns each into an
 * InventoryTransaction. LoadPage batches the queries into one XML request: the master page, then
 * detail, sales VAT, cash-book and cash-book detail rows for the same page, then the journal rows.
 * The result sets come back in that order, and each master collects its child rows by doc_no.
 * DocCountQuery shares the flag, status, date and 'T' filters, so the count agrees with the
 * paging.
 */
using System;
using System.Collections;
using System.Linq;
using System.Text;
using System.Data;
using MyLib;
using NorreRel.Transaction;

namespace NorreRel.DataTransfer
{
    public class OtherIncomeCreditNoteDataProcess : BaseDataProcess
    {
        public OtherIncomeCreditNoteDataProcess()
        {
            processName = "ลดหนี้รายได้อื่น ๆ";
        }

        public override void LoadPage(int page)
        {
            // Template joined onto each child table. It repeats the master page's filters, order,
            // limit and offset, so only children of documents on this page come back. {0} and {1}
            // are the child's doc_no and trans_flag columns. Changing these filters without
            // changing the master query breaks the match.
            string innerQuery = @" join (  select doc_no, trans_flag from ic_trans 
 join erp_doc_format on erp_doc_format.code = ic_trans.doc_format_code
 where ic_trans.trans_flag = 252 and last_status = 0 
 and ic_trans.doc_date between '" + transferOption.fromDate + "' and '" + transferOption.toDate + "' "
+ ((this.DocTFilter) ? " AND upper(erp_doc_format.form_code_5) = 'T' " : string.Empty)
+ addTransferFilterCommand(false) + @" order by doc_date, doc_no limit " + this.recordPerPage.ToString() + " offset " + this.offsetPage(page).ToString() + " ) as ic_trans on ic_trans.doc_no = {0} and ic_trans.trans_flag = {1} ";
            StringBuilder queryBuilder = new StringBuilder();
            // Each query inside <node> returns one DataSet in loadList, in the order appended.
            queryBuilder.Append(MyLib._myGlobal._xmlHeader + "<node>");
            string transQueryStr = @"select ic_trans.* from ic_trans join erp_doc_format on erp_doc_format.code = ic_trans.doc_format_code " +
                @" where ic_trans.trans_flag = 252 and last_status = 0  " +
                @" and ic_trans.doc_date between '" + transferOption.fromDate + "' and '" + transferOption.toDate + "' "
                + ((this.DocTFilter) ? " AND upper(erp_doc_format.form_code_5) = 'T' " : string.Empty)
                + addTransferFilterCommand(false) + @" order by ic_trans.doc_date, ic_trans.doc_no limit " + this.recordPerPage.ToString() + " offset " + this.offsetPage(page).ToString();
            queryBuilder.Append(MyLib._myUtil._convertTextToXmlForQuery(transQueryStr));

            string transDetailQueryStr = @" select ic_trans_detail.* from ic_trans_detail "
            + string.Format(innerQuery, "ic_trans_detail.doc_no", "ic_trans_detail.trans_flag");
            queryBuilder.Append(MyLib._myUtil._convertTextToXmlForQuery(transDetailQueryStr));

            // Sales VAT rows from gl_journal_vat_sale, read back at index 2.
            string vatBuyQueryStr = @" select gl_journal_vat_sale.* from gl_journal_vat_sale "
            + string.Format(innerQuery, "gl_journal_vat_sale.doc_no", "gl_journal_vat_sale.trans_flag");
            queryBuilder.Append(MyLib._myUtil._convertTextToXmlForQuery(vatBuyQueryStr));

            string cbTransQueryStr = @" select cb_trans.* from cb_trans "
            + string.Format(innerQuery, "cb_trans.doc_no", "cb_trans.trans_flag");
            queryBuilder.Append(MyLib._myUtil._convertTextToXmlForQuery(cbTransQueryStr));

            string cbTransDetailQueryStr = @" select cb_trans_detail.* from cb_trans_detail "
            + string.Format(innerQuery, "cb_trans_detail.doc_no", "cb_trans_detail.trans_flag");
            queryBuilder.Append(MyLib._myUtil._convertTextToXmlForQuery(cbTransDetailQueryStr));

            // Journal rows for this page and flag 252, placed after the five result sets above.
            queryBuilder.Append(JournalTransaction.QueryLoadJournalPage("ic_trans", this.transferOption.fromDate, this.transferOption.toDate, this.addTransferFilterCommand(false), "252", this.recordPerPage, this.offsetPage(page), this.DocTFilter, "T"));
            queryBuilder.Append("</node>");
            ArrayList loadList = new MyLib._myFrameWork()._queryListGetData(MyLib._myGlobal._databaseName, queryBuilder.ToString());
            // Nothing is added when the batch returns no result sets. Otherwise indexes 0 to 4 are
            // assumed to exist.
            if (loadList.Count > 0)
            {
                DataTable transTable = ((DataSet)loadList[0]).Tables[0];
                DataTable transDetailTable = ((DataSet)loadList[1]).Tables[0];
                DataTable transVatSaleTable = ((DataSet)loadList[2]).Tables[0];
                DataTable transCbTable = ((DataSet)loadList[3]).Tables[0];
                DataTable transCbDetailTable = ((DataSet)loadList[4]).Tables[0];

                // 4 marks the last result set read above; the journal sets follow it.
                DataJournal dataJournal = new DataJournal(loadList, 4);

                for (int i = 0; i < transTable.Rows.Count; i++)
                {
                    var rowMaster = transTable.Rows[i];
                    string docNo = rowMaster["doc_no"].ToString();
                    InventoryTransaction transObject = new InventoryTransaction();
                    transObject.LoadFromDataRow(rowMaster);

                    // detail
                    if (transDetailTable.Rows.Count > 0)
                    {
                        // Doubling quotes keeps the Select expression valid: O'12 becomes 'O''12'.
                        var filter = "doc_no = '" + docNo.Replace("'", "''") + "' ";
                        DataRow[] dtRow = transDetailTable.Select(filter);
                        transObject.SetDataRowDetail(dtRow);
                    }

                    // vatsale
                    if (transVatSaleTable.Rows.Count > 0)
                    {
                        var filter = "doc_no = '" + docNo.Replace("'", "''") + "' ";
                        DataRow[] dtRow = transVatSaleTable.Select(filter);
                        transObject.SetDataRowVatSale(dtRow);
                    }

                    // payment
                    if (transCbTable.Rows.Count > 0)
                    {
                        var filter = "doc_no = '" + docNo.Replace("'", "''") + "' ";
                        DataRow[] dtRow = transCbTable.Select(filter);
                        transObject.SetPayment(dtRow);
                    }

                    // payment detail
                    if (transCbDetailTable.Rows.Count > 0)
                    {
                        // The full cash-book detail table is handed over with docNo instead of
                        // pre-selected rows.
                        transObject.SetPaymentDetail(transCbDetailTable, docNo);
                    }

                    // The journal lookup uses both docNo and flag 252.
                    transObject.journal = dataJournal.getDocNo(docNo , 252);

                    this.dataList.Add(transObject);
                }
            }
        }

        public override string queryCheckTransferModeOption(string docNoList)
        {
            // docNoList goes into IN (...) verbatim and must already be quoted and
            // comma-separated. Only the flag and transfer filter apply, not status, date or 'T'.
            return " SELECT doc_no from ic_trans where doc_no in (" + docNoList.ToString() + ") AND trans_flag = 252 " + addTransferFilterCommand(false);
        }

        protected override string DocCountQuery()
        {
           // Mirrors the page query's filters so the total count matches the documents LoadPage
           // returns.
           return @"select count(ic_trans.doc_no) from ic_trans 
 join erp_doc_format on erp_doc_format.code = ic_trans.doc_format_code
 where ic_trans.trans_flag = 252 and last_status = 0 and ic_trans.doc_date between '" + transferOption.fromDate + "' and '" + transferOption.toDate + "' "
+ ((this.DocTFilter) ? " AND upper(erp_doc_format.form_code_5) = 'T' " : string.Empty)
+ addTransferFilterCommand(false);
        }
    }
}
