/*
 * Loads sale order approvals, which are ic_trans rows with trans_flag 52 and last_status 0 in the
 * transfer date range, page by page into InventoryTransaction objects added to dataList. LoadPage
 * batches two queries, the paged header query and ic_trans_detail joined to a copy of it, and
 * reads them back as result sets 0 and 1. No VAT, payment, shipment or journal data is loaded.
 * GetFilters offers one filter on ic_trans.doc_no that carries the same flag 52.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using MyLib;
using System.Collections;
using NorreRel.Transaction;

namespace NorreRel.DataTransfer
{
    /// <summary>
    /// Flag 52 is repeated in the filter, count, page and check queries and has to change in all of
    /// them together.
    /// </summary>
    public class SaleOrderApproveDataProcess : BaseDataProcess
    {
        public SaleOrderApproveDataProcess()
        {
            this.processName = "อนุมัติรายการใบสั่งขาย";
        }

        /// <summary>
        /// โหลดฟิลเตอร์
        /// </summary>
        /// <returns>ส่งค่าฟิลเตอร์ไป แสดงผล</returns>
        public override DataTransferFilter[] GetFilters()
        {
            // A single filter whose condition text includes trans_flag = 52 to match the queries,
            // with ic_trans.doc_no given for both remaining arguments.
            return new List<DataTransferFilter>{
                this.AddFilter("อนุมัติรายการใบสั่งขาย", "!*screen_so_sale_order#:ic_trans.trans_flag = 52", 
                "ic_trans.doc_no",
                "ic_trans.doc_no")                
            }.ToArray();
        }

        /// <summary>
        /// นับจำนวน ของการ เคลียเอกสาร
        /// </summary>
        /// <returns>คำสั่งที่ส่งออกไป</returns>
        protected override string DocCountQuery()
        {
            // Mirrors the header query's WHERE clause without ordering or paging, so the count and
            // the pages cover the same documents.
            return "select count(ic_trans.doc_no) from ic_trans  join erp_doc_format on erp_doc_format.code = ic_trans.doc_format_code  where ic_trans.trans_flag = 52 and last_status = 0 and ic_trans.doc_date between '" + this.transferOption.fromDate + "' and '" + this.transferOption.toDate + "' " +
                (this.DocTFilter ? " AND upper(erp_doc_format.form_code_5) = 'T' " : "")
                + this.addTransferFilterCommand(false);
        }

        /// <summary>
        /// โหลดข้อมูล เอกสารจาก database มาเรียกดูในรอบละเท่าไหร่
        /// </summary>
        /// <param name="page">หน้าไหน</param>
        public override void LoadPage(int page)
        {
            // Join template: the derived table repeats the header page query, so detail rows are
            // limited to the documents on this page; {0}/{1} become the detail table's doc_no and
            // trans_flag.
            string jointransData = " join ( " +
                " select doc_no, trans_flag from ic_trans " +
                " join erp_doc_format on erp_doc_format.code = ic_trans.doc_format_code " +
                " where ic_trans.trans_flag = 52 and last_status = 0 " +
                " and ic_trans.doc_date between '" + this.transferOption.fromDate + "' and '" + this.transferOption.toDate + "' " +
                (this.DocTFilter ? " AND upper(erp_doc_format.form_code_5) = 'T' " : "")
                + this.addTransferFilterCommand(false) + " order by doc_date, doc_no " +
                "limit " + this.recordPerPage.ToString() + " offset " + this.offsetPage(page).ToString() + " " +
                ") as ic_trans" +
                " on ic_trans.doc_no = {0} and ic_trans.trans_flag = {1} ";

            // The order of Append calls fixes the order of the result sets read below.
            StringBuilder _myquery = new StringBuilder();
            _myquery.Append(MyLib._myGlobal._xmlHeader + "<node>");

            // ic_trans
            String ictransQuery = "select ic_trans.* from ic_trans" +
            " join erp_doc_format on erp_doc_format.code = ic_trans.doc_format_code " +
            " where ic_trans.trans_flag = 52 and last_status = 0 " +
            "  and ic_trans.doc_date between '" + this.transferOption.fromDate + "' and '" + this.transferOption.toDate + "' " +
            (this.DocTFilter ? " AND upper(erp_doc_format.form_code_5) = 'T' " : "")
            + this.addTransferFilterCommand(false) + " order by ic_trans.doc_date, ic_trans.doc_no " +
            "limit " + this.recordPerPage.ToString() + " offset " + this.offsetPage(page).ToString();
            _myquery.Append(MyLib._myUtil._convertTextToXmlForQuery(ictransQuery));

            // ic_trans_detail

            String ictransDetailQuery = " select ic_trans_detail.* from ic_trans_detail ";
            ictransDetailQuery += string.Format(jointransData, "ic_trans_detail.doc_no", "ic_trans_detail.trans_flag");
            _myquery.Append(MyLib._myUtil._convertTextToXmlForQuery(ictransDetailQuery));
          



            _myquery.Append("</node>");
            // Result 0 is the header page and 1 its detail rows; an empty list adds nothing.
            ArrayList _result = new MyLib._myFrameWork()._queryListGetData(MyLib._myGlobal._databaseName, _myquery.ToString());
            if (_result.Count > 0)
            {
                DataTable ictrans = ((DataSet)_result[0]).Tables[0];
                DataTable ictransDetail = ((DataSet)_result[1]).Tables[0];

                for (int n = 0; n < ictrans.Rows.Count; n++)
                {
                    DataRow dr = ictrans.Rows[n];
                    string docNo = dr["doc_no"].ToString();
                    InventoryTransaction inventoryTransactionData = new InventoryTransaction();
                    inventoryTransactionData.LoadFromDataRow(dr);

                    // detail
                    if (ictransDetail.Rows.Count > 0)
                    {
                        // Quotes in doc_no are doubled for the Select expression, and a document
                        // with no detail rows still gets an empty array when other documents on
                        // the page have some.
                        DataRow[] ictransDetailRows = ictransDetail.Select("doc_no = '" + docNo.Replace("'", "''") + "' ");
                        inventoryTransactionData.SetDataRowDetail(ictransDetailRows);
                    }
                  

                    // Appended in doc_date, doc_no order; dataList is not cleared here.
                    dataList.Add(inventoryTransactionData);
                }

            }
        }

        public override string queryCheckTransferModeOption(string docNoList)
        {
            // docNoList must already be a quoted, comma-separated list since it is inserted as-is;
            // only trans_flag 52 and the transfer filter apply.
            return " SELECT doc_no from ic_trans where doc_no in (" + docNoList.ToString() + ") AND trans_flag = 52 " + this.addTransferFilterCommand(false);
        }
    }
}
