/*
 * Models one output VAT record and writes it as an INSERT into gl_journal_vat_sale, optionally
 * preceded by a delete of the rows with the same doc_no and trans_flag. A record loaded from a row
 * keeps a DataRowRecord of it, so the insert keeps columns that have no property here. A record
 * built in code is written from its properties alone.
 */
using System;
using System.Text;

namespace NorreRel.Transaction
{
    /// <summary>
    /// One output VAT record of gl_journal_vat_sale.
    /// </summary>
    public class VatSale : TransactionBase
    {
        public int trans_type { get; set; }
        public int trans_flag { get; set; }
        public DateTime doc_date { get; set; }
        public string doc_no { get; set; }
        public string vat_number { get; set; }
        public DateTime vat_date { get; set; }
        public int vat_type { get; set; }
        public int vat_calc { get; set; }
        public decimal base_caltax_amount { get; set; }
        public decimal tax_rate { get; set; }
        public decimal amount { get; set; }
        public int vat_effective_period { get; set; }
        public int vat_effective_year { get; set; }
        public string ar_code { get; set; }
        public string ar_name { get; set; }
        public int branch_type { get; set; }
        public string branch_code { get; set; }

        /// <summary>
        /// Null until LoadFromDataRow runs; it decides how Insert builds the statement.
        /// </summary>
        private DataRowRecord _source;

        public override void LoadFromDataRow(System.Data.DataRow row)
        {
            base.LoadFromDataRow(row);
            this._source = new DataRowRecord("gl_journal_vat_sale", row);
        }

        public override string DocNoFilter()
        {
            return this.doc_no;
        }

        public override string Insert(bool deleteFirst = false)
        {
            StringBuilder query = new StringBuilder();
            if (deleteFirst)
            {
                // QueryInsertChild calls Insert with false and deletes this table once for the
                // whole document instead.
                query.Append(MyLib._myUtil._convertTextToXmlForQuery("DELETE FROM gl_journal_vat_sale WHERE doc_no = '" + MyLib._myGlobal._convertStrToQuery(this.doc_no ?? "") + "' AND trans_flag = " + this.trans_flag.ToString() + " "));
            }
            query.Append((this._source != null) ? this._source.InsertFrom(this) : MyLib._myUtil._convertTextToXmlForQuery(this.CreateQueryInsert("gl_journal_vat_sale")));
            return query.ToString();
        }
    }
}
