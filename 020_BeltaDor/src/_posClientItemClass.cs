/*
 * Holds one sale line as a set of public fields, with two read-only properties that split the line
 * amount into a part without VAT and a VAT part. GetProductItem copies the values out to a new
 * NorreRel.ProductItem, one field at a time. LoadFromProductItemProcess copies them back in the
 * same way, so a line can move between the two types. Any field added here must be copied in both
 * methods, or it will not survive a conversion. calcItemPromotionQtyBalance reads
 * _g.g._companyProfile, so that profile must be loaded before the method is called.
 */
using System.Windows.Forms;

namespace BeltaDor
{
    public class _posClientItemClass
    {
        /// <summary>
        /// The string fields start as empty strings, so a default-constructed item has no null text
        /// until something assigns one, as LoadFromProductItemProcess may.
        /// </summary>
        public string _barCode = "";
        public string _itemCode = "";
        public string _itemName = "";
        public string _itemNameEng = "";
        public string _unitCode = "";
        public string _unitCodeEng = "";
        /// <summary>
        /// calcItemPromotionQtyBalance divides _standValue by _divideValue to get a unit ratio. A
        /// zero in either one makes that method use a ratio of 1.
        /// </summary>
        public decimal _standValue = 0, _divideValue = 0;
        public decimal _promotion_qty_balance = 0;
        public decimal _promotion_qty_balance_unit = 0;
        public decimal _promotionAmount = 0;
        /// <summary>
        /// _qty is the multiplier in calcItemPromotionQtyBalance. _qtyLast is copied by neither
        /// conversion method, so it returns to 0 after a round trip through NorreRel.ProductItem.
        /// </summary>
        public decimal _qty = 0, _qtyLast = 0;
        public decimal _price = 0, _price_stand = 0;
        public string _discountWord = "";
        /// <summary>
        /// _user_approve is not copied by GetProductItem or LoadFromProductItemProcess.
        /// </summary>
        public string _user_approve = "";
        public decimal _discount = 0;
        /// <summary>
        /// _amount is the value both VAT properties split. The constructors never compute it from
        /// _price and _qty, so it stays 0 until it is assigned.
        /// </summary>
        public decimal _amount = 0;
        /// <summary>
        /// 0=รวม VAT, 2=ยกเว้น VAT, 1=แยกนอก
        /// </summary>
        public int _taxType = 0;
        /// <summary>
        /// Because this starts at 1 and _taxType starts at 0, a fresh item falls into the branch of
        /// the VAT properties that extracts VAT from _amount.
        /// </summary>
        public int _vat_type = 1;
        /// <summary>
        /// The rate is read as a percentage because the properties divide by _vatRate + 100. A rate
        /// of 0 gives zero VAT and leaves the whole _amount as the amount without VAT.
        /// </summary>
        public decimal _vatRate = 0;
        public bool _havePoint = false;
        public int _itemType = 0;
        public string _priceInfo = "";
        public int _discountNumber = 0;
        public int _isChangePrice = 0;
        /// <summary>
        /// 0 ไม่ยอมให้แก้ Discount
        /// 1 อนุญาตให้แก้ไข
        /// </summary>
        public int _isChangeDiscount = 0;
        public int _price_type = -1;
        public decimal _priceDefault=0;
        public string _m_dozen = "";
        public string _m_times = "";
        public string _m_frequency = "";
        public string _m_warning = "";
        public string _m_remark = "";
        public string _serialNumber = "";
        public bool _hidden = false;
        /// <summary>
        /// 1 กลางกลาง
        /// 2 กลางถึง
        /// </summary>
        public int _drink_type = 0;
        public int _groupNumber = 0;
        public bool _isPromotionProduct = false;
        public string _promotionCode = "";
        public decimal _no_discount_amount = 0;
        public decimal _price_base = 0;
        public bool _no_discount = false;
        public string _kitchen_code = "";
        public string _confirm_guid = "";
        public bool _barcode_checker_print = false;
        public bool _print_per_unit = false;
        public bool _replace_remark_qty = false;
        public string _item_remark = "";
        public string _item_name_remark = "";
        public string _ref_guid = "";
        public int _ref_row = 0;
        public string _set_ref_line = "";
        public string _item_code_main = "";
        public decimal _set_ref_qty = 0;
        public decimal _set_ref_price = 0;
        public decimal _price_set_ratio = 0;
        public bool _pos_no_sum = false;
        public bool _balanceControl = false;

        public string _discountGroupCode = "";
        public string _discountGroupName = "";

        public int _is_premium = 0;
        public bool _isHoldSale = false;
        public bool _isProductSerial = false;
        public bool _isError = false;
        public string _errMessage = "";
        public string _remark = "";
        public int _orderType = 0;
        public string _itemGroup = "";

        public string _tableNumber = "";

        /// <summary>
        /// These two fields are carried both ways by GetProductItem and LoadFromProductItemProcess
        /// like the underscored fields.
        /// </summary>
        public string WarehouseCode = "";
        public string ShelfCode = "";

        /// <summary>
        /// The result is _amount with the extracted VAT removed, but only when _taxType is 0 and
        /// _vat_type is 1. Example: _amount 107 and _vatRate 7 give VAT round(107*7/107, 2) = 7.00,
        /// so the result is 100.00. Every other combination returns _amount unchanged.
        /// </summary>
        public decimal _sumAmountExcludeVat
        {
            get
            {
                if (_taxType == 0 && _vat_type == 1)
                {
                    // vat in!
                    decimal _vatValue = MyLib._myGlobal._round(_amount * _vatRate / (_vatRate + 100.0M), 2);
                    return _amount - _vatValue;
                }
                else
                {
                    return _amount;
                }
            }
        }
        /// <summary>
        /// This must stay in step with _sumAmountExcludeVat, because both repeat the same condition
        /// and formula. If only one changes, the split no longer adds back to _amount.
        /// </summary>
        public decimal _totalVatValue
        {
            get
            {
                if (_taxType == 0 && _vat_type == 1)
                {
                    return MyLib._myGlobal._round(_amount * _vatRate / (_vatRate + 100.0M), 2);
                }
                else
                {
                    // Lines outside the _taxType 0 / _vat_type 1 case report no VAT here, even
                    // when _vatRate is non-zero.
                    return 0;
                }
            }
        }

        /// <summary>
        /// Leaves every field at its initial value. LoadFromProductItemProcess relies on this
        /// before it fills the fields.
        /// </summary>
        public _posClientItemClass()
        {
        }

        /// <summary>
        /// Sets only these eight fields. Barcode, amount, VAT settings and the other fields keep
        /// their defaults, so the VAT properties return 0 until _amount is set.
        /// </summary>
        public _posClientItemClass(string itemCode, string itemName, string unitCode, decimal standvalue, decimal divideValue, decimal price, decimal qty, string discountWord)
        {
            _itemCode = itemCode;
            _itemName = itemName;
            _unitCode = unitCode;
            _standValue = standvalue;
            _divideValue = divideValue;
            _price = price;
            _qty = qty;
            _discountWord = discountWord;
        }

        /// <summary>
        /// Sets the code and the name together so they stay paired. Both are carried across by the
        /// two conversion methods.
        /// </summary>
        public void setDiscountGroup(string code, string name)
        {
            this._discountGroupCode = code;
            this._discountGroupName = name;
        }

        /// <summary>
        /// Builds a new NorreRel.ProductItem on each call. Later edits to this object are not
        /// reflected in an item already returned.
        /// </summary>
        public NorreRel.ProductItem GetProductItem()
        {
            NorreRel.ProductItem _item = new NorreRel.ProductItem();
            _item._itemCode = this._itemCode;
            _item._barCode = this._barCode;
            _item._itemName = this._itemName;
            _item._itemNameEng = this._itemNameEng;
            _item._unitCode = this._unitCode;
            _item._unitCodeEng = this._unitCodeEng;
            _item._standValue = this._standValue;
            _item._divideValue = this._divideValue;
            _item._promotion_qty_balance = this._promotion_qty_balance;
            _item._promotion_qty_balance_unit = this._promotion_qty_balance_unit;
            _item._promotionAmount = this._promotionAmount;
            _item._qty = this._qty;
            _item._price = this._price;
            _item._price_stand = this._price_stand;
            _item._discountWord = this._discountWord;
            _item._discount = this._discount;
            _item._amount = this._amount;
            _item._taxType = this._taxType;
            _item._vat_type = this._vat_type;
            _item._vatRate = this._vatRate;
            _item._havePoint = this._havePoint;
            _item._itemType = this._itemType;
            _item._priceInfo = this._priceInfo;
            _item._discountNumber = this._discountNumber;
            _item._isChangePrice = this._isChangePrice;
            _item._isChangeDiscount = this._isChangeDiscount;
            _item._price_type = this._price_type;
            _item._priceDefault = this._priceDefault;
            _item._m_dozen = this._m_dozen;
            _item._m_times = this._m_times;
            _item._m_frequency = this._m_frequency;
            _item._m_warning = this._m_warning;
            _item._m_remark = this._m_remark;
            _item._hidden = this._hidden;
            _item._serialNumber = this._serialNumber;
            _item._drink_type = this._drink_type;
            _item._groupNumber = this._groupNumber;
            _item._isPromotionProduct = this._isPromotionProduct;
            _item._promotionCode = this._promotionCode;
            _item._no_discount_amount = this._no_discount_amount;
            _item._price_base = this._price_base;
            _item._no_discount = this._no_discount;
            _item._kitchen_code = this._kitchen_code;
            _item._confirm_guid = this._confirm_guid;
            _item._barcode_checker_print = this._barcode_checker_print;
            _item._print_per_unit = this._print_per_unit;
            _item._replace_remark_qty = this._replace_remark_qty;
            _item._item_remark = this._item_remark;
            _item._item_name_remark = this._item_name_remark;
            _item._ref_guid = this._ref_guid;
            _item._set_ref_line = this._set_ref_line;
            _item._ref_row = this._ref_row;
            _item._item_code_main = this._item_code_main;
            _item._set_ref_qty = this._set_ref_qty;
            _item._set_ref_price = this._set_ref_price;
            _item._price_set_ratio = this._price_set_ratio;
            _item._pos_no_sum = this._pos_no_sum;
            _item._balanceControl = this._balanceControl;
            _item._discountGroupCode = this._discountGroupCode;
            _item._discountGroupName = this._discountGroupName;
            _item._is_premium = this._is_premium;
            _item._isHoldSale = this._isHoldSale;
            _item._isProductSerial = this._isProductSerial;
            _item._isError = this._isError;
            _item._errMessage = this._errMessage;
            _item._remark = this._remark;
            _item._orderType = this._orderType;
            _item._itemGroup = this._itemGroup;
            _item._tableNumber = this._tableNumber;
            
            _item.WarehouseCode = WarehouseCode;
            _item.ShelfCode = ShelfCode;
            return _item;
        }

        /// <summary>
        /// Static counterpart of GetProductItem that creates a fresh object instead of updating an
        /// existing one. A null productItem throws NullReferenceException at the first field read.
        /// _qtyLast and _user_approve are not read from productItem and stay at their defaults.
        /// </summary>
        public static _posClientItemClass LoadFromProductItemProcess(NorreRel.ProductItem productItem)
        {
            _posClientItemClass _item = new _posClientItemClass();
            _item._barCode = productItem._barCode;
            _item._itemCode = productItem._itemCode;
            _item._itemName = productItem._itemName;
            _item._itemNameEng = productItem._itemNameEng;
            _item._unitCode = productItem._unitCode;
            _item._unitCodeEng = productItem._unitCodeEng;
            _item._standValue = productItem._standValue;
            _item._divideValue = productItem._divideValue;
            _item._promotion_qty_balance = productItem._promotion_qty_balance;
            _item._promotion_qty_balance_unit = productItem._promotion_qty_balance_unit;
            _item._promotionAmount = productItem._promotionAmount;
            _item._qty = productItem._qty;
            _item._price = productItem._price;
            _item._price_stand = productItem._price_stand;
            _item._discountWord = productItem._discountWord;
            _item._discount = productItem._discount;
            _item._amount = productItem._amount;
            _item._taxType = productItem._taxType;
            _item._vat_type = productItem._vat_type;
            _item._vatRate = productItem._vatRate;
            _item._havePoint = productItem._havePoint;
            _item._itemType = productItem._itemType;
            _item._priceInfo = productItem._priceInfo;
            _item._discountNumber = productItem._discountNumber;
            _item._isChangePrice = productItem._isChangePrice;
            _item._isChangeDiscount = productItem._isChangeDiscount;
            _item._price_type = productItem._price_type;
            _item._priceDefault = productItem._priceDefault;

            _item._m_dozen = productItem._m_dozen;
            _item._m_times = productItem._m_times;
            _item._m_frequency = productItem._m_frequency;
            _item._m_warning = productItem._m_warning;
            _item._m_remark = productItem._m_remark;
            _item._hidden = productItem._hidden;
            _item._serialNumber = productItem._serialNumber;
            _item._drink_type = productItem._drink_type;
            _item._groupNumber = productItem._groupNumber;
            _item._isPromotionProduct = productItem._isPromotionProduct;
            _item._promotionCode = productItem._promotionCode;
            _item._no_discount_amount = productItem._no_discount_amount;
            _item._price_base = productItem._price_base;
            _item._no_discount = productItem._no_discount;
            _item._kitchen_code = productItem._kitchen_code;
            _item._confirm_guid = productItem._confirm_guid;
            _item._barcode_checker_print = productItem._barcode_checker_print;
            _item._print_per_unit = productItem._print_per_unit;
            _item._replace_remark_qty = productItem._replace_remark_qty;
            _item._item_remark = productItem._item_remark;
            _item._item_name_remark = productItem._item_name_remark;
            _item._ref_guid = productItem._ref_guid;
            _item._set_ref_line = productItem._set_ref_line;
            _item._ref_row = productItem._ref_row;
            _item._item_code_main = productItem._item_code_main;
            _item._set_ref_qty = productItem._set_ref_qty;
            _item._set_ref_price = productItem._set_ref_price;
            _item._price_set_ratio = productItem._price_set_ratio;
            _item._pos_no_sum = productItem._pos_no_sum;
            _item._balanceControl = productItem._balanceControl;
            _item._discountGroupCode = productItem._discountGroupCode;
            _item._discountGroupName = productItem._discountGroupName;
            _item._is_premium = productItem._is_premium;
            _item._isHoldSale = productItem._isHoldSale;
            _item._isProductSerial = productItem._isProductSerial;
            _item._isError = productItem._isError;
            _item._errMessage = productItem._errMessage;
            _item._remark = productItem._remark;
            _item._orderType = productItem._orderType;
            _item._itemGroup = productItem._itemGroup;
            _item._tableNumber = productItem._tableNumber;
            _item.WarehouseCode = productItem.WarehouseCode;
            _item.ShelfCode = productItem.ShelfCode;
            return _item;
        }

        /// <summary>
        /// คำนวณ Qty ใหม่
        /// </summary>
        public void calcItemPromotionQtyBalance()
        {
            // Starting at 1 means that when the ratio cannot be used, the promotion balance is
            // simply _qty.
            decimal _balance = 1;

            // Requiring both values to be non-zero avoids a DivideByZeroException and treats a
            // missing ratio as 1. When the company profile sets _promotion_fixed_unitcode, the
            // ratio is skipped even if both values are present. Example: _standValue 12,
            // _divideValue 1 and _qty 2 give 24; with the flag set, the result is 2.
            if (_standValue != 0 && _divideValue != 0 && !_g.g._companyProfile._promotion_fixed_unitcode)
            {
                _balance = _standValue / _divideValue;
            }
            // The result overwrites any earlier value and is not recalculated automatically. Call
            // this again after _qty, _standValue or _divideValue changes.
            // _promotion_qty_balance_unit is left unchanged.
            this._promotion_qty_balance = _qty * _balance;
        }
    }
}
