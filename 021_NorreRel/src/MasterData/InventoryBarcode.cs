/*
 * Holds one ic_inventory_barcode row and emits its insert text, optionally led by a delete. Each
 * statement goes through _myUtil._convertTextToXmlForQuery and is concatenated. Unlike the
 * code-keyed types, the row is replaced by barcode.
 */
using System;
using System.Text;
using MyLib;

namespace NorreRel.MasterData
{
    public class InventoryBarcode : NorreRel.Transaction.TransactionBase
    {
        public string ic_code { get; set; }
        public string barcode { get; set; }
        public string description { get; set; }
        public string wh_code { get; set; }
        public string shelf_code { get; set; }
        public string unit_code { get; set; }
        public decimal price { get; set; }
        public int status { get; set; }
        public string guid_code { get; set; }
        public int line_number { get; set; }
        public decimal price_2 { get; set; }
        public decimal price_3 { get; set; }
        public decimal price_4 { get; set; }
        public int hidden_text { get; set; }
        public decimal price_member { get; set; }
        public decimal price_member_2 { get; set; }
        public decimal price_member_3 { get; set; }
        public decimal price_member_4 { get; set; }
        public int no_point { get; set; }
        /// <summary>
        /// Returns an empty string instead of a key, where the other types shown return code.
        /// </summary>
        public override string DocNoFilter()
        {
            return "";
        }
        /// <summary>
        /// The delete is keyed on barcode alone. It removes any row with that barcode before the
        /// insert, whatever its ic_code or unit_code. Quotes are doubled, so B'1 gives 'B''1', and
        /// a null barcode becomes ''.
        /// </summary>
        public override string Insert(bool deleteFirst = false)
        {
            StringBuilder _queryData = new StringBuilder();
            if (deleteFirst)
            {
                _queryData.Append(_myUtil._convertTextToXmlForQuery("DELETE FROM ic_inventory_barcode WHERE barcode = '" + (this.barcode ?? "").Replace("'", "''") + "' "));
            }
            _queryData.Append(_myUtil._convertTextToXmlForQuery(CreateQueryInsert("ic_inventory_barcode")));
            return _queryData.ToString();
        }
    }
}
