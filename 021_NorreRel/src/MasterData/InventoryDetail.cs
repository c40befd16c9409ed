using System;
using System.Data;
using NorreRel.Transaction;

namespace NorreRel.MasterData
{
    /// <summary>
    /// The ic_inventory_detail row of a product (start warehouses, purchase and sale settings).
    /// </summary>
    public class InventoryDetail : SMLDataModelBase
    {
        public string ic_code { get; set; }
        private DataRowRecord _source;

        public override void LoadFromDataRow(DataRow row)
        {
            base.LoadFromDataRow(row);
            this._source = new DataRowRecord("ic_inventory_detail", row);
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
                query = MyLib._myUtil._convertTextToXmlForQuery("DELETE FROM ic_inventory_detail WHERE ic_code = '" + MyLib._myGlobal._convertStrToQuery(this.ic_code ?? "") + "' ");
            }
            return query + ((this._source != null) ? this._source.InsertFrom(this) : MyLib._myUtil._convertTextToXmlForQuery(this.CreateQueryInsert("ic_inventory_detail")));
        }
    }
}
