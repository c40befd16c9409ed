using System;

namespace NorreRel.MasterData
{
    /// <summary>
    /// A purchase price row of ic_inventory_purchase_price, replaced per product (ic_code) like
    /// the price formula.
    /// </summary>
    public class PricePurchase : SMLRowDataModelBase
    {
        public string ic_code { get; set; }

        public PricePurchase() : base("ic_inventory_purchase_price", "ic_code")
        {
        }

        public override string DocNoFilter()
        {
            return this.ic_code;
        }
    }
}
