/*
 * Holds the delivery details of one document: recipient name, address parts, contact numbers,
 * destination and map position, along with doc_no and trans_flag. It defines no Insert of its own,
 * so the inherited one returns an empty string and a caller must pass a table name to
 * CreateQueryInsert.
 */
using System;

namespace NorreRel.Transaction
{
    public class Shipment : TransactionBase
    {
        public string doc_no { get; set; }
        public DateTime doc_date { get; set; }
        public int trans_flag { get; set; }
        public string cust_code { get; set; }
        public string transport_name { get; set; }
        public string transport_address { get; set; }
        public string transport_telephone { get; set; }
        public string transport_fax { get; set; }
        public string transport_tambon { get; set; }
        public string transport_amper { get; set; }
        public string transport_province { get; set; }
        public string transport_country { get; set; }
        public string transport_code { get; set; }
        public string destination { get; set; }
        public string remark { get; set; }
        public string remark_2 { get; set; }
        public string ship_code { get; set; }
        public string logistic_area { get; set; }
        /// <summary>
        /// Written unquoted through the decimal branch of CreateQueryInsert and read back through
        /// _decimalPhase.
        /// </summary>
        public decimal latitude { get; set; }
        public decimal longitude { get; set; }
        public override string DocNoFilter()
        {
            return "";
        }
    }
}
