using System;
using System.Data;
using System.Text;
using NorreRel.Transaction;

namespace NorreRel.MasterData
{
    /// <summary>
    /// A supplier of ap_supplier with its ap_supplier_detail row. Loaded from a row, Insert writes
    /// back every column the row had.
    /// </summary>
    public class APSupplier : SMLDataModelBase
    {
        public string code { get; set; }
        public string name_1 { get; set; }
        public APSupplierDetail SupplierDetail { get; set; }
        private DataRowRecord _source;

        public override void LoadFromDataRow(DataRow row)
        {
            base.LoadFromDataRow(row);
            this._source = new DataRowRecord("ap_supplier", row);
        }

        public override string DocNoFilter()
        {
            return this.code;
        }

        public override string Insert(bool deleteFirst = false)
        {
            StringBuilder query = new StringBuilder();
            string code = MyLib._myGlobal._convertStrToQuery(this.code ?? "");
            if (deleteFirst)
            {
                query.Append(MyLib._myUtil._convertTextToXmlForQuery("DELETE FROM ap_supplier WHERE code = '" + code + "' "));
                query.Append(MyLib._myUtil._convertTextToXmlForQuery("DELETE FROM ap_supplier_detail WHERE ap_code = '" + code + "' "));
            }
            query.Append((this._source != null) ? this._source.InsertFrom(this) : MyLib._myUtil._convertTextToXmlForQuery(this.CreateQueryInsert("ap_supplier")));
            if (this.SupplierDetail != null)
            {
                this.SupplierDetail.ap_code = this.code;
                query.Append(this.SupplierDetail.Insert(false));
            }
            return query.ToString();
        }
    }
}
