/*
 * Transfers sales documents with trans_flag 44 whose document format has form_code_5 'R', loading
 * each page of headers with detail lines, sales VAT, payment and shipment rows into
 * InventoryTransaction objects. Unlike the other ic_trans processes here, the 'R' condition is
 * always applied instead of depending on DocTFilter, and no journal data is loaded. TransformData
 * then rewrites the loaded items: R prefix to T, VAT forced to included, optional price adjustment
 * by AdjustSalePricePercent, and recalculated totals copied into the first VAT row.
 */
namespace NorreRel.DataTransfer
{
    using MyLib;
    using NorreRel.Transaction;
    using System;
    using System.Collections;
    using System.Data;
    using System.Text;

    public class SaleRDataProcess : BaseDataProcess
    {
        /// <summary>
        /// An empty string means no price adjustment; any non-empty value is passed on to
        /// AdjustPrice as a string.
        /// </summary>
        private string _adjustSalePricePercent = "";

        public SaleRDataProcess() => 
            this.processName = "รายการขาย R";

        /// <summary>
        /// Same where clause as LoadPage without limit/offset, so it counts every R-format document
        /// in the date range.
        /// </summary>
        protected override string DocCountQuery() => 
            ("select count(ic_trans.doc_no) from ic_trans " + " join erp_doc_format on erp_doc_format.code = ic_trans.doc_format_code " + " where ic_trans.trans_flag = 44 and last_status = 0 and ic_trans.doc_date between '" + base.transferOption.fromDate + "' and '" + base.transferOption.toDate + "' " + " AND upper(erp_doc_format.form_code_5) = 'R' " + this.addTransferFilterCommand(false));

        public string AdjustSalePricePercent
        {
            get => 
                this._adjustSalePricePercent;
            set => 
                this._adjustSalePricePercent = value;
        }

        public override void LoadPage(int page)
        {
            // Join template for child tables, where {0} and {1} are the child's doc_no and
            // trans_flag columns. The subquery mirrors the header query's filters, order, limit
            // and offset, so child rows belong only to documents on this page.
            string tableJoinIcTrans = " join (" + " select doc_no, trans_flag from ic_trans " + " join erp_doc_format on erp_doc_format.code = ic_trans.doc_format_code " + " where ic_trans.trans_flag = 44 and last_status = 0 " + " and ic_trans.doc_date between '" + base.transferOption.fromDate + "' and '" + base.transferOption.toDate + "' " + " AND upper(erp_doc_format.form_code_5) = 'R' " + this.addTransferFilterCommand(false) + " order by doc_date, doc_no limit " + base.recordPerPage.ToString() + " offset " + this.offsetPage(page).ToString() + " ) as ic_trans on ic_trans.doc_no = {0} and ic_trans.trans_flag = {1} ";
            StringBuilder builder = new StringBuilder();
            builder.Append(MyLib._myGlobal._xmlHeader + "<node>");
            string mainICTransQuery = "select ic_trans.* from ic_trans join erp_doc_format on erp_doc_format.code = ic_trans.doc_format_code " + " where ic_trans.trans_flag = 44 and last_status = 0  " + " and ic_trans.doc_date between '" + base.transferOption.fromDate + "' and '" + base.transferOption.toDate + "' " + " AND upper(erp_doc_format.form_code_5) = 'R' " + this.addTransferFilterCommand(false) + " order by ic_trans.doc_date, ic_trans.doc_no limit " + base.recordPerPage.ToString() + " offset " + this.offsetPage(page).ToString();
            builder.Append(MyLib._myUtil._convertTextToXmlForQuery(mainICTransQuery));
            string ic_trans_detail = " select ic_trans_detail.* from ic_trans_detail " + string.Format(tableJoinIcTrans, "ic_trans_detail.doc_no", "ic_trans_detail.trans_flag");
            builder.Append(MyLib._myUtil._convertTextToXmlForQuery(ic_trans_detail));
            string gl_journal_vat_sale = " select gl_journal_vat_sale.* from gl_journal_vat_sale " + string.Format(tableJoinIcTrans, "gl_journal_vat_sale.doc_no", "gl_journal_vat_sale.trans_flag");
            builder.Append(MyLib._myUtil._convertTextToXmlForQuery(gl_journal_vat_sale));
            string cb_trans = " select cb_trans.* from cb_trans " + string.Format(tableJoinIcTrans, "cb_trans.doc_no", "cb_trans.trans_flag");
            builder.Append(MyLib._myUtil._convertTextToXmlForQuery(cb_trans));
            string cb_trans_detail = " select cb_trans_detail.* from cb_trans_detail " + string.Format(tableJoinIcTrans, "cb_trans_detail.doc_no", "cb_trans_detail.trans_flag");
            builder.Append(MyLib._myUtil._convertTextToXmlForQuery(cb_trans_detail));
            string ic_trans_shipment = " select ic_trans_shipment.* from ic_trans_shipment " + string.Format(tableJoinIcTrans, "ic_trans_shipment.doc_no", "ic_trans_shipment.trans_flag");
            builder.Append(MyLib._myUtil._convertTextToXmlForQuery(ic_trans_shipment));
            builder.Append("</node>");
            // Results arrive in append order: 0 header, 1 detail, 2 VAT sale, 3 cb_trans, 4
            // cb_trans_detail, 5 shipment.
            ArrayList list = new MyLib._myFrameWork()._queryListGetData(MyLib._myGlobal._databaseName, builder.ToString());
            if (list.Count > 0)
            {
                DataTable inventoryHeadTable = ((DataSet) list[0]).Tables[0];
                DataTable inventoryDetailTable = ((DataSet) list[1]).Tables[0];
                DataTable inventoryVatSaleTable = ((DataSet) list[2]).Tables[0];
                DataTable inventoryPayMentTable = ((DataSet) list[3]).Tables[0];
                DataTable inventoryPayMentDetailTable = ((DataSet) list[4]).Tables[0];
                DataTable inventoryShipmentTable = ((DataSet) list[5]).Tables[0];
                for (int i = 0; i < inventoryHeadTable.Rows.Count; i++)
                {
                    DataRow dr = inventoryHeadTable.Rows[i];
                    string docNo = dr["doc_no"].ToString();
                    InventoryTransaction transaction = new InventoryTransaction();
                    transaction.LoadFromDataRow(dr);
                    if (inventoryDetailTable.Rows.Count > 0)
                    {
                        // doc_no alone is enough to match because the join already restricted
                        // child rows to trans_flag 44.
                        DataRow[] findRow = inventoryDetailTable.Select("doc_no = '" + docNo + "' ");
                        transaction.SetDataRowDetail(findRow);
                    }
                    if (inventoryVatSaleTable.Rows.Count > 0)
                    {
                        DataRow[] findRow = inventoryVatSaleTable.Select("doc_no = '" + docNo + "' ");
                        transaction.SetDataRowVatSale(findRow);
                    }
                    if (inventoryPayMentTable.Rows.Count > 0)
                    {
                        DataRow[] findRow = inventoryPayMentTable.Select("doc_no = '" + docNo + "' ");
                        transaction.SetPayment(findRow);
                    }
                    if (inventoryPayMentDetailTable.Rows.Count > 0)
                    {
                        transaction.SetPaymentDetail(inventoryPayMentDetailTable, docNo);
                    }
                    // Only the first shipment row of a document is used, and any further rows are
                    // ignored.
                    if (inventoryShipmentTable.Rows.Count > 0)
                    {
                        DataRow[] findRow = inventoryShipmentTable.Select("doc_no = '" + docNo + "' ");
                        if (findRow.Length > 0)
                        {
                            transaction.SetShipment(findRow[0]);
                        }
                    }
                    base.dataList.Add(transaction);
                }
            }
        }

        /// <summary>
        /// Runs over whatever LoadPage put in dataList, and every item is cast to
        /// InventoryTransaction, so any other type in the list would throw InvalidCastException.
        /// </summary>
        public override void TransformData()
        {
            for (int i = 0; i < base.dataList.Count; i++)
            {
                string docNo = ((InventoryTransaction) base.dataList[i]).doc_no;
                // Example: doc_no 'R0001' becomes 'T0001'. StartsWith is case sensitive, so
                // 'r0001' or a number without a leading R keeps its value.
                if (docNo.StartsWith("R"))
                {
                    ((InventoryTransaction) base.dataList[i]).setDocNo("T" + docNo.Substring(1), true);
                }
                ((InventoryTransaction) base.dataList[i]).setVatType(_g.g._vatTypeEnum.รวมใน);
                // AdjustPrice runs after setVatType, so it sees the transaction already switched
                // to VAT-included.
                if (this._adjustSalePricePercent.Length > 0)
                {
                    ((InventoryTransaction) base.dataList[i]).AdjustPrice(this._adjustSalePricePercent);
                }
                // This step runs last, so the first VAT row takes total_before_vat and
                // total_vat_value as they stand after the VAT change and any price adjustment;
                // other VAT rows are left as loaded, and documents without VAT rows are skipped.
                if ((((InventoryTransaction) base.dataList[i]).vatSales != null) && (((InventoryTransaction) base.dataList[i]).vatSales.Count > 0))
                {
                    ((InventoryTransaction) base.dataList[i]).vatSales[0].base_caltax_amount = ((InventoryTransaction) base.dataList[i]).total_before_vat;
                    ((InventoryTransaction) base.dataList[i]).vatSales[0].amount = ((InventoryTransaction) base.dataList[i]).total_vat_value;
                }
            }
        }

        /// <summary>
        /// docNoList is placed straight into the IN clause and must already be quoted and comma
        /// separated.
        /// </summary>
        public override string queryCheckTransferModeOption(string docNoList) => 
            (" SELECT doc_no from ic_trans where doc_no in (" + docNoList.ToString() + ") AND trans_flag = 44 " + this.addTransferFilterCommand(false));
    }
}
