/*
 * Loads one page of ic_trans documents with trans_flag 44 and last_status 0 in the transfer date
 * range, and adds one InventoryTransaction per header to dataList. It is SaleStandardDataProcess
 * plus the DocTFilter condition: when DocTFilter is set, every query keeps only documents whose
 * erp_doc_format.form_code_5 is 'T' in any letter case. When DocTFilter is false, its conditions
 * match those of SaleStandardDataProcess. LoadPage reads its batched DataSets by position: header,
 * detail, VAT sale, cb_trans, cb_trans_detail, shipment, then journal rows. The count, child and
 * journal queries repeat the header conditions so that they all cover the same documents.
 */
using System.Text;
using MyLib;
using System.Data;
using NorreRel;
using NorreRel.Transaction;
using System.Collections;

namespace NorreRel.DataTransfer
{
    /// <summary>
    /// รายการขายสินค้า
    /// </summary>
    public class SaleTDataProcess : BaseDataProcess
    {
        /// <summary>
        /// Only sets processName.
        /// </summary>
        public SaleTDataProcess()
        {
            this.processName = "รายการขาย T";
        }

        /// <summary>
        /// Counts every document the paged header query can return, including the DocTFilter
        /// condition, with no order, limit or offset.
        /// </summary>
        override protected string DocCountQuery()
        {

            return "select count(ic_trans.doc_no) from ic_trans "
                + " join erp_doc_format on erp_doc_format.code = ic_trans.doc_format_code "
               + " where ic_trans.trans_flag = 44 "
               + " and last_status = 0 and ic_trans.doc_date between '" + this.transferOption.fromDate + "' and '" + this.transferOption.toDate + "' "
               + ((this.DocTFilter) ? " AND upper(erp_doc_format.form_code_5) = 'T' " : "")
               + this.addTransferFilterCommand(false);
        }

        /// <summary>
        /// Loads recordPerPage headers starting at offsetPage(page) and appends one
        /// InventoryTransaction per header to dataList.
        /// </summary>
        public override void LoadPage(int page)
        {
            // Join template limiting each child table to this page's documents. Its inner select
            // must keep the same trans_flag, dates, DocTFilter condition, transfer filter, order
            // and paging as mainICTransQuery, or child rows stop matching the headers. {0}/{1}
            // take the child's doc_no and trans_flag, for example "cb_trans_detail.doc_no" and
            // "cb_trans_detail.trans_flag".
            string tableJoinIcTrans = " join "
               + " ( "
                + " select doc_no, trans_flag from ic_trans "
                + " join erp_doc_format on erp_doc_format.code = ic_trans.doc_format_code "
               + " where ic_trans.trans_flag = 44 and last_status = 0 "
               + " and ic_trans.doc_date between '" + this.transferOption.fromDate + "' and '" + this.transferOption.toDate + "' "
               + ((this.DocTFilter) ? " AND upper(erp_doc_format.form_code_5) = 'T' " : "")
               + this.addTransferFilterCommand(false)
               + " order by doc_date, doc_no"
               + " limit " + this.recordPerPage.ToString() + " offset " + this.offsetPage(page).ToString()
               + " ) as ic_trans "
                   + "on ic_trans.doc_no = {0} and ic_trans.trans_flag = {1} ";

            System.Text.StringBuilder queryStr = new StringBuilder();
            queryStr.Append(MyLib._myGlobal._xmlHeader + "<node>");
            // เฉพาะ ic_trans จะต้อง join กับ erp_doc_format จะได้กรองเอาเฉพาะรายการที่ต้องก่ารได้.
            string mainICTransQuery = "select ic_trans.* from ic_trans "
                + " join erp_doc_format on erp_doc_format.code = ic_trans.doc_format_code "
                + " where ic_trans.trans_flag = 44 and last_status = 0 "
                + " and ic_trans.doc_date between '" + this.transferOption.fromDate + "' and '" + this.transferOption.toDate + "' "
                + ((this.DocTFilter) ? " AND upper(erp_doc_format.form_code_5) = 'T' " : "")
                + this.addTransferFilterCommand(false) 
                + " order by ic_trans.doc_date, ic_trans.doc_no"
                + " limit " + this.recordPerPage.ToString() + " offset " + this.offsetPage(page).ToString();

            // Dataset 0: headers in doc_date, doc_no order, the same order the subquery pages by.
            queryStr.Append(MyLib._myUtil._convertTextToXmlForQuery(mainICTransQuery));

            // Dataset 1: item lines.
            string ic_trans_detail = " select ic_trans_detail.* from ic_trans_detail "
                    + string.Format(tableJoinIcTrans, "ic_trans_detail.doc_no", "ic_trans_detail.trans_flag");

            queryStr.Append(MyLib._myUtil._convertTextToXmlForQuery(ic_trans_detail));

            // Dataset 2: VAT sale rows.
            string gl_journal_vat_sale = " select gl_journal_vat_sale.* from gl_journal_vat_sale "
                   + string.Format(tableJoinIcTrans, "gl_journal_vat_sale.doc_no", "gl_journal_vat_sale.trans_flag");

            queryStr.Append(MyLib._myUtil._convertTextToXmlForQuery(gl_journal_vat_sale));

            // cb_trans
            string cb_trans = " select cb_trans.* from cb_trans "
                + string.Format(tableJoinIcTrans, "cb_trans.doc_no", "cb_trans.trans_flag");
            // Dataset 3, read as the payment table.
            queryStr.Append(MyLib._myUtil._convertTextToXmlForQuery(cb_trans));

            // Dataset 4, read as the payment detail table.
            string cb_trans_detail = " select cb_trans_detail.* from cb_trans_detail "
                    + string.Format(tableJoinIcTrans, "cb_trans_detail.doc_no", "cb_trans_detail.trans_flag");

            queryStr.Append(MyLib._myUtil._convertTextToXmlForQuery(cb_trans_detail));

            // Dataset 5: shipment rows, the last dataset before the journal block.
            string ic_trans_shipment = " select ic_trans_shipment.* from ic_trans_shipment "
                    + string.Format(tableJoinIcTrans, "ic_trans_shipment.doc_no", "ic_trans_shipment.trans_flag");

            queryStr.Append(MyLib._myUtil._convertTextToXmlForQuery(ic_trans_shipment));

            // Journal queries with flag "44" and the same dates, filter text, paging and
            // DocTFilter as the header query. Unlike SaleStandardDataProcess, the live DocTFilter
            // value is passed.
            queryStr.Append(NorreRel.Transaction.JournalTransaction.QueryLoadJournalPage("ic_trans", this.transferOption.fromDate, this.transferOption.toDate, this.addTransferFilterCommand(false), "44", this.recordPerPage, this.offsetPage(page), this.DocTFilter, "T"));

            queryStr.Append("</node>");

            // One call runs all queries and returns their DataSets in append order.
            System.Collections.ArrayList queryData = new MyLib._myFrameWork()._queryListGetData(MyLib._myGlobal._databaseName, queryStr.ToString());

            // An empty result list adds nothing.
            if (queryData.Count > 0)
            {
                DataTable inventoryHeadTable = ((DataSet)queryData[0]).Tables[0];
                DataTable inventoryDetailTable = ((DataSet)queryData[1]).Tables[0];
                DataTable inventoryVatSaleTable = ((DataSet)queryData[2]).Tables[0];
                DataTable inventoryPayMentTable = ((DataSet)queryData[3]).Tables[0];
                DataTable inventoryPayMentDetailTable = ((DataSet)queryData[4]).Tables[0];
                DataTable inventoryShipmentTable = ((DataSet)queryData[5]).Tables[0];

                // 5 is the shipment dataset's index. Any query inserted before the journal block
                // must shift this number and the index reads above.
                Transaction.DataJournal journalDoc = new NorreRel.Transaction.DataJournal(queryData, 5);

                // Each header row on the page becomes one InventoryTransaction.
                for (int row = 0; row < inventoryHeadTable.Rows.Count; row++)
                {
                    DataRow headRow = inventoryHeadTable.Rows[row];
                    string docno = headRow["doc_no"].ToString();

                    NorreRel.Transaction.InventoryTransaction processData = new Transaction.InventoryTransaction();
                    processData.LoadFromDataRow(headRow);

                    // detail
                    if (inventoryDetailTable.Rows.Count > 0)
                    {
                        // doc_no alone matches because the join already limited rows to trans_flag
                        // 44. An empty table skips the call.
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
                        // The whole payment detail table and docno are passed, so SetPaymentDetail
                        // picks this document's rows.
                        processData.SetPaymentDetail(inventoryPayMentDetailTable, docno);
                    }


                    if (inventoryShipmentTable.Rows.Count > 0)
                    {

                        DataRow[] findRow = inventoryShipmentTable.Select("doc_no = '" + docno + "' ");
                        // Only the first shipment row is kept; with none, SetShipment is not
                        // called.
                        if (findRow.Length > 0)
                        {
                            processData.SetShipment(findRow[0]);
                        }
                    }

                    // journal
                    processData.journal = journalDoc.getDocNo(docno, 44);



                    // Appends to dataList; nothing here clears it.
                    this.dataList.Add(processData);
                }


            }

        }


        /// <summary>
        /// SQL listing which given doc_no values exist with trans_flag 44 under the transfer
        /// filter. No DocTFilter, last_status or date condition applies. docNoList must already be
        /// quoted and comma-separated for IN (...).
        /// </summary>
        public override string queryCheckTransferModeOption(string docNoList)
        {
            return " SELECT doc_no from ic_trans where doc_no in (" + docNoList.ToString() + ") AND trans_flag = 44 "
                + this.addTransferFilterCommand(false);
        }
    }
}
