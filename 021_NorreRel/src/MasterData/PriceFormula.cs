/*
 * Price formula row for one item code, unit and sale type, holding ten price slots as strings
 * together with tax and currency settings. Insert returns the row's insert statement for
 * ic_inventory_price_formula, optionally preceded by a delete. DocNoFilter returns ic_code.
 */
using System;
using System.Linq;
using System.Text;
using MyLib;

namespace NorreRel.MasterData
{
    public class PriceFormula : NorreRel.Transaction.TransactionBase
    {
        public string ic_code { get; set; }

        public string unit_code { get; set; }

        public Int32 sale_type { get; set; }

        public string sale_1 { get; set; }

        public string sale_2 { get; set; }

        public string ic_name { get; set; }

        public string price_0 { get; set; }

        public string price_1 { get; set; }

        public string price_2 { get; set; }

        public string price_3 { get; set; }

        public string price_4 { get; set; }

        public string price_5 { get; set; }

        public string price_6 { get; set; }

        public string price_7 { get; set; }

        public string price_8 { get; set; }

        public string price_9 { get; set; }

        public string unit_name { get; set; }

        public Int32 tax_type { get; set; }

        public string tax_type_none { get; set; }

        public string tax_type_exclude { get; set; }

        public string tax_type_include { get; set; }

        public string tax_type_zero { get; set; }

        public Int32 price_currency { get; set; }

        public string currency_code { get; set; }

        public string currency_name { get; set; }

        public override string DocNoFilter()
        {
            return this.ic_code;
        }

        public override string Insert(bool deleteFirst = false)
        {
            StringBuilder data2 = new StringBuilder();

            // The delete matches ic_code only, so it removes that item's formula rows for every
            // unit_code and sale_type, not just the row being inserted. The code is null-coalesced
            // and has its quotes doubled, so X'9 becomes X''9.
            if (deleteFirst)
            {
                string icCode = (this.ic_code ?? "").Replace("'", "''");

                data2.Append(
                    _myUtil._convertTextToXmlForQuery(
                        string.Format("DELETE FROM ic_inventory_price_formula WHERE ic_code = '{0}' ", icCode))
                );
            }
            // Placed after the delete so that, with deleteFirst, the new row replaces the ones
            // just removed.
            data2.Append(
                _myUtil._convertTextToXmlForQuery(this.CreateQueryInsert("ic_inventory_price_formula")));

            return data2.ToString();
        }
    }
}
