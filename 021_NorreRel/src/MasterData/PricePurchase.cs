using System;
using System.Data;
using NorreRel.Transaction;

namespace NorreRel.MasterData
{
    /// <summary>
    /// A purchase price row of ic_inventory_purchase_price, replaced per product (ic_code) like
    /// the price formula.
    /// </summary>
    public class PricePurchase : SMLDataModelBase
    {
        public string ic_code { get; set; }
        private DataRowRecord _source;

        public override void LoadFromDataRow(DataRow row)
        {
            base.LoadFromDataRow(row);
            this._source = new DataRowRecord("ic_inventory_purchase_price", row);
        }

        public override string DocNoFilter()
        {
            return this.ic_code;
        }

        public override string Insert(bool deleteFirst = false)
        {
            string query = "";
            if (deleteFirst)
            {
                query = MyLib._myUtil._convertTextToXmlForQuery("DELETE FROM ic_inventory_purchase_price WHERE ic_code = '" + MyLib._myGlobal._convertStrToQuery(this.ic_code ?? "") + "' ");
            }
            return query + ((this._source != null) ? this._source.InsertFrom(this) : MyLib._myUtil._convertTextToXmlForQuery(this.CreateQueryInsert("ic_inventory_purchase_price")));
        }
    }
}
