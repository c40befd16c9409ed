/*
 * Loads sale documents with trans_flag 44 and last_status 0 in the transfer date range whose
 * document format has form_code_5 equal to R in any case, page by page into InventoryTransaction
 * objects added to dataList. Unlike the other processes, the R condition is always applied rather
 * than switched by DocTFilter. LoadPage batches the header query, five child-table queries
 * (detail, VAT sale, cb_trans, cb_trans_detail, shipment) and the journal queries, then reads the
 * result sets by position. Each child query is joined to a copy of the paged header query, so only
 * the page's documents return.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using MyLib;
using System.Collections;
using NorreRel.Transaction;

namespace NorreRel.DataTransfer
{
    /// <summary>
    /// Flag 44 and the 'R' format condition are repeated in the count, page and template queries;
    /// queryCheckTransferModeOption applies only the flag.
    /// </summary>
    public class SaleRStandardDataTransfer : BaseDataProcess
    {
        public SaleRStandardDataTransfer()
        {
            this.processName = "รายการขาย R ไป R";
        }

        /// <summary>
        /// โหลดข้อมูล เอกสารจาก database มาเรียกดูในรอบละเท่าไหร่
        /// </summary>
        /// <param name="page">หน้าไหน</param>
        public override void LoadPage(int page)
        {
            // Join template whose derived table repeats the header page query, including the fixed
            // 'R' condition, order, limit and offset; {0}/{1} become each child table's doc_no and
            // trans_flag so only this page's rows are returned.
            string jointransData = " join ( " +
                " select doc_no, trans_flag from ic_trans " +
                " join erp_doc_format on erp_doc_format.code = ic_trans.doc_format_code " +
                " where ic_trans.trans_flag = 44 and last_status = 0 " +
                " and ic_trans.doc_date between '" + this.transferOption.fromDate + "' and '" + this.transferOption.toDate + "' " +
               " AND upper(erp_doc_format.form_code_5) = 'R' "
                + this.addTransferFilterCommand(false) + " order by doc_date, doc_no " +
                "limit " + this.recordPerPage.ToString() + " offset " + this.offsetPage(page).ToString() + " " +
                ") as ic_trans" +
                " on ic_trans.doc_no = {0} and ic_trans.trans_flag = {1} ";

            // Append order fixes result positions: 0 header, 1 detail, 2 VAT sale, 3 cb_trans, 4
            // cb_trans_detail, 5 shipment, then the journal results.
            StringBuilder _myquery = new StringBuilder();
            _myquery.Append(MyLib._myGlobal._xmlHeader + "<node>");

            // ic_trans
            String ictransQuery = "select ic_trans.* from ic_trans" +
            " join erp_doc_format on erp_doc_format.code = ic_trans.doc_format_code " +
            " where ic_trans.trans_flag = 44 and last_status = 0 " +
            "  and ic_trans.doc_date between '" + this.transferOption.fromDate + "' and '" + this.transferOption.toDate + "' " +
            " AND upper(erp_doc_format.form_code_5) = 'R' "
            + this.addTransferFilterCommand(false) + " order by ic_trans.doc_date, ic_trans.doc_no " +
            "limit " + this.recordPerPage.ToString() + " offset " + this.offsetPage(page).ToString();
            _myquery.Append(MyLib._myUtil._convertTextToXmlForQuery(ictransQuery));

            // ic_trans_detail
            String ictransDetailQuery = " select ic_trans_detail.* from ic_trans_detail ";
            ictransDetailQuery += string.Format(jointransData, "ic_trans_detail.doc_no", "ic_trans_detail.trans_flag");
            _myquery.Append(MyLib._myUtil._convertTextToXmlForQuery(ictransDetailQuery));

            // gl_journal_vat_sale
            String jouranlVatSale = " select gl_journal_vat_sale.* from gl_journal_vat_sale ";
            jouranlVatSale += string.Format(jointransData, "gl_journal_vat_sale.doc_no", "gl_journal_vat_sale.trans_flag");
            _myquery.Append(MyLib._myUtil._convertTextToXmlForQuery(jouranlVatSale));

            // cb_trans
            String cb_trans = " select cb_trans.* from cb_trans ";
            cb_trans += string.Format(jointransData, "cb_trans.doc_no", "cb_trans.trans_flag");
            _myquery.Append(MyLib._myUtil._convertTextToXmlForQuery(cb_trans));

            // cb_trans_detail
            String cb_trans_detail = " select cb_trans_detail.* from cb_trans_detail ";
            cb_trans_detail += string.Format(jointransData, "cb_trans_detail.doc_no", "cb_trans_detail.trans_flag");
            _myquery.Append(MyLib._myUtil._convertTextToXmlForQuery(cb_trans_detail));

            // ic_trans_shipment
            String sumrShipment = " select ic_trans_shipment.* from ic_trans_shipment ";
            sumrShipment += string.Format(jointransData, "ic_trans_shipment.doc_no", "ic_trans_shipment.trans_flag");
            _myquery.Append(MyLib._myUtil._convertTextToXmlForQuery(sumrShipment));

            // journal page
            _myquery.Append(NorreRel.Transaction.JournalTransaction.QueryLoadJournalPage("ic_trans", this.transferOption.fromDate, this.transferOption.toDate, this.addTransferFilterCommand(false),
                "44", this.recordPerPage, this.offsetPage(page), this.DocTFilter, "R"));







            // The journal queries appended just above receive DocTFilter and "R", while the page
            // queries here apply the R condition unconditionally.
            _myquery.Append("</node>");

            // An empty result list adds nothing.
            ArrayList _result = new MyLib._myFrameWork()._queryListGetData(MyLib._myGlobal._databaseName, _myquery.ToString());
            if (_result.Count > 0)
            {
                DataTable ictrans = ((DataSet)_result[0]).Tables[0];
                DataTable ictransDetail = ((DataSet)_result[1]).Tables[0];

                DataTable icTransActiveVatSale = ((DataSet)_result[2]).Tables[0];

                // Shipment is read from index 5 because its query was appended after the two cb
                // queries; positions follow append order, not the order of these reads.
                DataTable icTransShipment = ((DataSet)_result[5]).Tables[0];

                DataTable cbTrans = ((DataSet)_result[3]).Tables[0];
                // 5 is the index of the last child table and is the value passed to DataJournal
                // below; the journal results follow it, so inserting a child query shifts both.
                DataTable cbTransDetail = ((DataSet)_result[4]).Tables[0];


                // data journal
                DataJournal dj = new DataJournal(_result, 5);

                for (int n = 0; n < ictrans.Rows.Count; n++)
                {
                    DataRow dr = ictrans.Rows[n];
                    string docNo = dr["doc_no"].ToString();
                    InventoryTransaction inventoryTransactionData = new InventoryTransaction();
                    inventoryTransactionData.LoadFromDataRow(dr);

                    // detail
                    if (ictransDetail.Rows.Count > 0)
                    {
                        // Quotes in doc_no are doubled for the Select filter, so S'2 becomes
                        // doc_no = 'S''2'. The guard only skips the call when the whole page has
                        // no detail rows.
                        DataRow[] ictransDetailRows = ictransDetail.Select("doc_no = '" + docNo.Replace("'", "''") + "' ");
                        inventoryTransactionData.SetDataRowDetail(ictransDetailRows);
                    }

                    // icTransVatSale
                    if (icTransActiveVatSale.Rows.Count > 0)
                    {
                        DataRow[] rows = icTransActiveVatSale.Select("doc_no = '" + docNo.Replace("'", "''") + "' ");
                        // VAT rows here come from gl_journal_vat_sale and go to SetDataRowVatSale,
                        // possibly as an empty array.
                        inventoryTransactionData.SetDataRowVatSale(rows);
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
                        // SetPaymentDetail is handed the whole cb_trans_detail table and docNo
                        // rather than pre-selected rows.
                        inventoryTransactionData.SetPaymentDetail(cbTransDetail, docNo);
                    }

                    // icTransShipment
                    if (icTransShipment.Rows.Count > 0)
                    {
                        DataRow[] rows = icTransShipment.Select("doc_no = '" + docNo.Replace("'", "''") + "' ");
                        // Only the first matching shipment row is used; documents without one skip
                        // SetShipment.
                        if (rows.Length > 0)
                        {
                            inventoryTransactionData.SetShipment(rows[0]);
                        }
                    }



                    // The journal lookup uses flag 44, the same flag given to
                    // QueryLoadJournalPage.
                    inventoryTransactionData.journal = dj.getDocNo(docNo, 44);

                    // Appended in doc_date, doc_no order; dataList is not cleared here.
                    dataList.Add(inventoryTransactionData);
                }

            }
        }

        /// <summary>
        /// นับจำนวน ของการ เคลียเอกสาร
        /// </summary>
        /// <returns>คำสั่งที่ส่งออกไป</returns>
        protected override string DocCountQuery()
        {
            // Same WHERE clause as the header page query, including the fixed 'R' condition,
            // without ordering or paging, so the count matches what LoadPage walks through.
            return "select count(ic_trans.doc_no) from ic_trans  join erp_doc_format on erp_doc_format.code = ic_trans.doc_format_code  where ic_trans.trans_flag = 44 and last_status = 0 and ic_trans.doc_date between '" + this.transferOption.fromDate + "' and '" + this.transferOption.toDate + "' " +
               " AND upper(erp_doc_format.form_code_5) = 'R' "
                + this.addTransferFilterCommand(false);
        }

        public override string queryCheckTransferModeOption(string docNoList)
        {
            // docNoList is inserted into IN (...) as-is and must already be quoted and
            // comma-separated. This check applies trans_flag 44 and the transfer filter only, not
            // the 'R' format condition, date range or last_status.
            return " SELECT doc_no from ic_trans where doc_no in (" + docNoList.ToString() + ") AND trans_flag = 44 " + this.addTransferFilterCommand(false);
        }
    }
}
