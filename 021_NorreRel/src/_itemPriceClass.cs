namespace NorreRel
{
    /// <summary>The price that the point of sale found for an item line, and how.</summary>
    public class _itemPriceClass
    {
        public decimal _price = 0M;
        /// <summary>Discount of the line (e.g. "5%" or "10"), empty for none.</summary>
        public string _discountWord = "";
        /// <summary>What the price is (shown beside the line).</summary>
        public string _priceInfo = "";
        /// <summary>line_number of the quantity-discount rule used, 0 for none.</summary>
        public int _discountNumber = 0;
        /// <summary>0 the barcode's price (level or member), else the discount_type (1-4) of the price rule used.</summary>
        public int _price_type = 0;
    }
}
