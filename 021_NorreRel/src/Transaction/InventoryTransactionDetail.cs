/*
 * Models one document line as typed properties and writes it back as a single INSERT into
 * ic_trans_detail. A line loaded from a row keeps a DataRowRecord of that row, so InsertLine keeps
 * every source column and lays the scalar property values over it. A line built in code is written
 * from its properties alone. The line has no delete of its own: InventoryTransaction.Insert
 * deletes its lines by doc_no and trans_flag before calling InsertLine.
 */
using System;

namespace NorreRel.Transaction
{
    /// <summary>
    /// One line of ic_trans_detail.
    /// </summary>
    public class InventoryTransactionDetail : TransactionBase
    {
        public int trans_type { get; set; }
        public int trans_flag { get; set; }
        public DateTime doc_date { get; set; }
        public string doc_no { get; set; }
        public string doc_time { get; set; }
        public string doc_ref { get; set; }
        public string cust_code { get; set; }
        public int inquiry_type { get; set; }
        public string item_code { get; set; }
        public string item_name { get; set; }
        public string barcode { get; set; }
        public int item_type { get; set; }
        public string unit_code { get; set; }
        public string wh_code { get; set; }
        public string shelf_code { get; set; }
        public string wh_code_2 { get; set; }
        public string shelf_code_2 { get; set; }
        public decimal qty { get; set; }
        public decimal price { get; set; }
        public decimal price_default { get; set; }
        public string discount { get; set; }
        public decimal discount_amount { get; set; }
        public decimal sum_amount { get; set; }
        public decimal sum_amount_exclude_vat { get; set; }
        public decimal sum_of_cost { get; set; }
        public decimal stand_value { get; set; }
        public decimal divide_value { get; set; }
        public decimal ratio { get; set; }
        public int tax_type { get; set; }
        public int vat_type { get; set; }
        public int is_serial_number { get; set; }
        public int line_number { get; set; }
        public string ref_doc_no { get; set; }
        public int ref_row { get; set; }
        public string ref_guid { get; set; }
        public DateTime due_date { get; set; }
        public string remark { get; set; }
        public string branch_code { get; set; }
        public int last_status { get; set; }
        public int calc_flag { get; set; }
        public DateTime doc_date_calc { get; set; }
        public string doc_time_calc { get; set; }

        /// <summary>
        /// Null until LoadFromDataRow runs; InsertLine uses it to choose between the two ways of
        /// building the statement.
        /// </summary>
        private DataRowRecord _source;

        public override void LoadFromDataRow(System.Data.DataRow row)
        {
            base.LoadFromDataRow(row);
            this._source = new DataRowRecord("ic_trans_detail", row);
        }

        /// <summary>
        /// The insert of this line; a line loaded from a row writes back every column it had.
        /// </summary>
        public string InsertLine()
        {
            // Properties left null, such as an unset remark, do not overwrite the source column,
            // while value-type properties such as qty always do, zero included.
            return (this._source != null) ? this._source.InsertFrom(this) : MyLib._myUtil._convertTextToXmlForQuery(this.CreateQueryInsert("ic_trans_detail"));
        }

        /// <summary>
        /// A line gives no number of its own here; TransactionDocumentBase and VatSale return
        /// doc_no.
        /// </summary>
        public override string DocNoFilter()
        {
            return "";
        }
    }
}
