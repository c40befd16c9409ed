using System;

namespace NorreRel.MasterData
{
    /// <summary>
    /// The ic_inventory_detail row of a product (start warehouses, purchase and sale settings).
    /// </summary>
    public class InventoryDetail : SMLRowDataModelBase
    {
        public string ic_code { get; set; }

        public InventoryDetail() : base("ic_inventory_detail", "ic_code")
        {
        }

        public override string DocNoFilter()
        {
            return this.ic_code;
        }
    }
}
