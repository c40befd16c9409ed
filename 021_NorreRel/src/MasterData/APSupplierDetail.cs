using System;

namespace NorreRel.MasterData
{
    /// <summary>
    /// The ap_supplier_detail row of a supplier (account, credit terms, ...).
    /// </summary>
    public class APSupplierDetail : SMLRowDataModelBase
    {
        public string ap_code { get; set; }

        public APSupplierDetail() : base("ap_supplier_detail", "ap_code")
        {
        }

        public override string DocNoFilter()
        {
            return this.ap_code;
        }
    }
}
