namespace PriraLor
{
    /// <summary>One item to print barcode labels of, and how many labels.</summary>
    public class _barCodeDetail
    {
        public string _itemCode = "";
        public string _name = "";
        public string _barCode = "";
        public string _unitCode = "";
        public string _unitName = "";
        public decimal _price = 0M;
        public decimal _member_price = 0M;
        public int _stampCount = 1;
    }
}
