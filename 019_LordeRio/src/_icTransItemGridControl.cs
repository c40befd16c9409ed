namespace LordeRio
{
    /// <summary>The item grid of a stock document; here only the price that a price lookup gives for a line.</summary>
    public class _icTransItemGridControl
    {
        /// <summary>A price found for an item: _price the sale price (0 when none), _price1 and _stand_price the first and the standard price of its price formula, _type where _price came from.</summary>
        public struct _priceStruct
        {
            public decimal _price;
            public decimal _price1;
            public decimal _stand_price;
            /// <summary>0 no price, 1 the price list (ic_inventory_price), 2 the price formula.</summary>
            public int _type;
        }
    }
}
