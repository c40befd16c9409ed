using System;

namespace NorreRel.MasterData
{
    /// <summary>
    /// A supplier of ap_supplier with its ap_supplier_detail row. Loaded from a row, Insert writes
    /// back every column the row had.
    /// </summary>
    public class APSupplier : SMLRowDataModelBase
    {
        public string code { get; set; }
        public string name_1 { get; set; }
        public APSupplierDetail SupplierDetail { get; set; }

        public APSupplier() : base("ap_supplier", "code")
        {
        }

        public override string DocNoFilter()
        {
            return this.code;
        }

        public override string Insert(bool deleteFirst = false)
        {
            string query = this.QueryDelete(deleteFirst, "ap_supplier", "code") + this.QueryDelete(deleteFirst, "ap_supplier_detail", "ap_code") + base.Insert(false);
            if (this.SupplierDetail != null)
            {
                this.SupplierDetail.ap_code = this.code;
                query += this.SupplierDetail.Insert(false);
            }
            return query;
        }
    }
}
