using System;
using System.Data;
using NorreRel.Transaction;

namespace NorreRel.MasterData
{
    /// <summary>
    /// The ap_supplier_detail row of a supplier (account, credit terms, ...).
    /// </summary>
    public class APSupplierDetail : SMLDataModelBase
    {
        public string ap_code { get; set; }
        private DataRowRecord _source;

        public override void LoadFromDataRow(DataRow row)
        {
            base.LoadFromDataRow(row);
            this._source = new DataRowRecord("ap_supplier_detail", row);
        }

        public override string DocNoFilter()
        {
            return this.ap_code;
        }

        public override string Insert(bool deleteFirst = false)
        {
            string query = "";
            if (deleteFirst)
            {
                query = MyLib._myUtil._convertTextToXmlForQuery("DELETE FROM ap_supplier_detail WHERE ap_code = '" + MyLib._myGlobal._convertStrToQuery(this.ap_code ?? "") + "' ");
            }
            return query + ((this._source != null) ? this._source.InsertFrom(this) : MyLib._myUtil._convertTextToXmlForQuery(this.CreateQueryInsert("ap_supplier_detail")));
        }
    }
}
