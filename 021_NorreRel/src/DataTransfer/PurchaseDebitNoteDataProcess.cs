/*
 * Loads purchase debit notes, which are ic_trans rows with trans_flag 14 and last_status 0 in the
 * transfer date range, a page at a time into InventoryTransaction objects in dataList. It follows
 * the purchase pattern with fewer child tables: detail, VAT buy, cb_trans and cb_trans_detail, and
 * no withholding tax. One XML batch carries the header, child and journal queries, and the
 * returned DataSets are read by position. The child queries join to a copy of the paged header
 * query, so they only return rows for the page's documents.
 */
using System;
using System.Linq;
using System.Data;
using MyLib;
using System.Collections;
using NorreRel.Transaction;

namespace NorreRel.DataTransfer
{
    /// <summary>
    /// The flag 14 is repeated in every query, in the journal call and in getDocNo; changing one
    /// without the others would mix in other document types.
    /// </summary>
    public class PurchaseDebitNoteDataProcess : BaseDataProcess
    {
        public PurchaseDebitNoteDataProcess()
        {
            this.processName = "เพิ่มหนี้ เพิ่มสินค้า(ซื้อ)";
        }

        /// <summary>
        /// โหลดข้อมูล เอกสารจาก database มาเรียกดูในรอบละเท่าไหร่
        /// </summary>
        /// <param name="page">หน้าไหน</param>
        public override void LoadPage(int page)
        {
            // Join template that repeats the header query's filter, order and paging; {0} and {1}
            // become the child table's doc_no and trans_flag columns. It must stay in step with
            // the header query below, or child rows of other documents would be attached.
            string jointransData = " join ( " +
                " select doc_no, trans_flag from ic_trans " +
                " join erp_doc_format on erp_doc_format.code = ic_trans.doc_format_code " +
                " where ic_trans.trans_flag = 14 and last_status = 0 " +
                " and ic_trans.doc_date between '" + this.transferOption.fromDate + "' and '" + this.transferOption.toDate + "' " +
                (this.DocTFilter ? " AND upper(erp_doc_format.form_code_5) = 'T' " : "")
                + this.addTransferFilterCommand(false) + " order by doc_date, doc_no " +
                "limit " + this.recordPerPage.ToString() + " offset " + this.offsetPage(page).ToString() + " " +
                ") as ic_trans" +
                " on ic_trans.doc_no = {0} and ic_trans.trans_flag = {1} ";


            // Queries are appended inside one <node>, and the result list keeps that order, which
            // the index reads rely on.
            String myquery = MyLib._myGlobal._xmlHeader + "<node>";

            // ic_trans
            myquery += MyLib._myUtil._convertTextToXmlForQuery(
                "select ic_trans.* from ic_trans" +
            " join erp_doc_format on erp_doc_format.code = ic_trans.doc_format_code " +
            " where ic_trans.trans_flag = 14 and last_status = 0 " +
            "  and ic_trans.doc_date between '" + this.transferOption.fromDate + "' and '" + this.transferOption.toDate + "' " +
            (this.DocTFilter ? " AND upper(erp_doc_format.form_code_5) = 'T' " : "")
            + this.addTransferFilterCommand(false) + " order by ic_trans.doc_date, ic_trans.doc_no " +
            "limit " + this.recordPerPage.ToString() + " offset " + this.offsetPage(page).ToString());

            // ic_trans_detail
            String ictransDetailQuery = " select ic_trans_detail.* from ic_trans_detail ";
            ictransDetailQuery += string.Format(jointransData, "ic_trans_detail.doc_no", "ic_trans_detail.trans_flag");
            myquery += MyLib._myUtil._convertTextToXmlForQuery(ictransDetailQuery);

            // gl_journal_vat_buy
            String jouranlVatBuy = " select gl_journal_vat_buy.* from gl_journal_vat_buy ";
            jouranlVatBuy += string.Format(jointransData, "gl_journal_vat_buy.doc_no", "gl_journal_vat_buy.trans_flag");
            myquery += MyLib._myUtil._convertTextToXmlForQuery(jouranlVatBuy);


            // cb_trans
            String cb_trans = " select cb_trans.* from cb_trans ";
            cb_trans += string.Format(jointransData, "cb_trans.doc_no", "cb_trans.trans_flag");
            myquery += MyLib._myUtil._convertTextToXmlForQuery(cb_trans);

            // cb_trans_detail
            String cb_trans_detail = " select cb_trans_detail.* from cb_trans_detail ";
            cb_trans_detail += string.Format(jointransData, "cb_trans_detail.doc_no", "cb_trans_detail.trans_flag");
            myquery += MyLib._myUtil._convertTextToXmlForQuery(cb_trans_detail);

            // journal page
            myquery += NorreRel.Transaction.JournalTransaction.QueryLoadJournalPage("ic_trans", this.transferOption.fromDate, this.transferOption.toDate, this.addTransferFilterCommand(false),
                "14", this.recordPerPage, this.offsetPage(page), this.DocTFilter, "T");



            myquery += "</node>";

            // Positions: 0 header, 1 detail, 2 VAT buy, 3 cb_trans, 4 cb_trans_detail, then the
            // journal results.
            ArrayList _result = new MyLib._myFrameWork()._queryListGetData(MyLib._myGlobal._databaseName, myquery);
            // Nothing is added when the batch returns no result sets.
            if (_result.Count > 0)
            {
                DataTable ictrans = ((DataSet)_result[0]).Tables[0];
                DataTable ictransDetail = ((DataSet)_result[1]).Tables[0];
                DataTable icJournalVatBuy = ((DataSet)_result[2]).Tables[0];

                DataTable cbTrans = ((DataSet)_result[3]).Tables[0];
                // 4 is the index of this last child table and is the value passed to DataJournal;
                // the journal results start right after it. Adding a child query before the
                // journal call shifts both this index and the journal position.
                DataTable cbTransDetail = ((DataSet)_result[4]).Tables[0];

                // data journal
                DataJournal dj = new DataJournal(_result, 4);

                for (int n = 0; n < ictrans.Rows.Count; n++)
                {
                    DataRow dr = ictrans.Rows[n];
                    string docNo = dr["doc_no"].ToString();
                    InventoryTransaction inventoryTransactionData = new InventoryTransaction();
                    inventoryTransactionData.LoadFromDataRow(dr);

                    // detail
                    if (ictransDetail.Rows.Count > 0)
                    {
                        // Quotes in doc_no are doubled for the Select filter, so X'9 becomes
                        // doc_no = 'X''9'. The Rows.Count guard only skips the call when the whole
                        // page has no rows in that table.
                        DataRow[] ictransDetailRows = ictransDetail.Select("doc_no = '" + docNo.Replace("'", "''") + "' ");
                        inventoryTransactionData.SetDataRowDetail(ictransDetailRows);
                    }

                    // gl_journal_vat_buy
                    if (icJournalVatBuy.Rows.Count > 0)
                    {
                        DataRow[] rows = icJournalVatBuy.Select("doc_no = '" + docNo.Replace("'", "''") + "' ");
                        inventoryTransactionData.SetDataRowVatBuy(rows);
                    }

                    // cb_trans
                    if (cbTrans.Rows.Count > 0)
                    {
                        DataRow[] cbTransRows = cbTrans.Select("doc_no = '" + docNo.Replace("'", "''") + "' ");
                        inventoryTransactionData.SetPayment(cbTransRows);
                    }

                    // getPaymentDetail
                    if (cbTransDetail.Rows.Count > 0)
                    {
                        // SetPaymentDetail receives the full table and docNo rather than
                        // pre-selected rows.
                        inventoryTransactionData.SetPaymentDetail(cbTransDetail, docNo);
                    }

                 




                    // The journal lookup uses flag 14, matching the flag given to
                    // QueryLoadJournalPage.
                    inventoryTransactionData.journal = dj.getDocNo(docNo, 14);

                    // Appended in header order (doc_date, doc_no); the list is not cleared here.
                    dataList.Add(inventoryTransactionData);
                }

            }
        }

        public override string queryCheckTransferModeOption(string docNoList)
        {
            // docNoList goes into IN (...) as-is, so it must already be a quoted, comma-separated
            // list. Only trans_flag 14 and the transfer filter restrict it; date, last_status and
            // DocTFilter are not applied.
            return " SELECT doc_no from ic_trans where doc_no in (" + docNoList.ToString() + ") AND trans_flag = 14 " + this.addTransferFilterCommand(false);
        }

        /// <summary>
        /// นับจำนวน ของการ เคลียเอกสาร
        /// </summary>
        /// <returns>คำสั่งที่ส่งออกไป</returns>
        protected override string DocCountQuery()
        {
            // Uses the same WHERE clause as the header query in LoadPage, minus ordering and
            // paging, so the count agrees with the documents that LoadPage walks through page by
            // page.
            return "select count(ic_trans.doc_no) from ic_trans  join erp_doc_format on erp_doc_format.code = ic_trans.doc_format_code  where ic_trans.trans_flag = 14 and last_status = 0 and ic_trans.doc_date between '" + this.transferOption.fromDate + "' and '" + this.transferOption.toDate + "' " +
                (this.DocTFilter ? " AND upper(erp_doc_format.form_code_5) = 'T' " : "")
                + this.addTransferFilterCommand(false);
        }
    }
}
