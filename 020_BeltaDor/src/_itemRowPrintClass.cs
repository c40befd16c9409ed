namespace BeltaDor
{
    /// <summary>One item line of a slip as the slip formats print it.</summary>
    public class _itemRowPrintClass
    {
        public string _itemCode = "";
        public string _barCode = "";
        public string _itemName = "";
        public string _itemNameEnglish = "";
        public string _unitName = "";
        public string _unitNameEn = "";
        /// <summary>List price of one unit.</summary>
        public decimal _priceDefault;
        public decimal _price;
        public decimal _qty;
        public decimal _discountAmount;
        public decimal _sumAmount;
        /// <summary>Mark printed after the amount (V taxed, E exempt).</summary>
        public string _extraWord = "";
        public int _taxType;

        public _itemRowPrintClass(string itemCode, string barCode, string itemName, string remark, decimal priceDefault, decimal price, decimal qty, string discount, decimal discountAmount, decimal sumAmount, string extraWord, int taxType)
        {
            this._itemCode = itemCode;
            this._barCode = barCode;
            this._itemName = itemName;
            this._priceDefault = priceDefault;
            this._price = price;
            this._qty = qty;
            this._discountAmount = discountAmount;
            this._sumAmount = sumAmount;
            this._extraWord = extraWord;
            this._taxType = taxType;
        }
    }
}
