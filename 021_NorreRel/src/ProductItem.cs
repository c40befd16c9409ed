/*
 * Holds one sale line as public fields that other code reads and writes directly, with no checks
 * on the values. CalcItemAmount sets _amount from quantity and price. _sumAmountExcludeVat and
 * _totalVatValue then split that amount into net and VAT, but only when the line is tax type 0 on
 * a VAT type 1 bill; otherwise the net is the whole amount and the VAT is zero.
 * DiscountDescription builds a display string from the discount word and the top-up discount text.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace NorreRel
{
    /// <summary>
    /// สินค้า
    /// </summary>
    public class ProductItem
    {
        public string _barCode = "";
        public string _itemCode = "";
        public String _itemName = "";
        public String _itemNameEng = "";
        public String _unitCode = "";
        public String _unitCodeEng = "";
        public String _discountWord = "";
        public decimal _promotion_qty_balance = 0M; // ใช้สำหรับ bookmark จำนวนคงเหลือ
        public decimal _promotion_qty_balance_unit = 0M; // ใช้สำหรับ bookmark หน่วยนับ ของจำนวนคงเหลือ
        public decimal _promotionAmount = 0; // ใช้เป็นยอดรวม promotion เพื่อคำนวณเฉลี่ย
        /// <summary>
        /// Defaults to 1, the only bill VAT type under which _sumAmountExcludeVat and
        /// _totalVatValue split VAT out of _amount.
        /// </summary>
        public int _vat_type = 1;
        public decimal _qty = 0;
        public decimal _qtyLast = 0;
        public decimal _price = 0;
        public decimal _price_stand = 0;
        public decimal _discount = 0;
        /// <summary>
        /// Line total that both VAT properties read; CalcItemAmount overwrites it with quantity
        /// times price, so a value assigned directly is lost on the next call.
        /// </summary>
        public decimal _amount = 0;
        public int _taxType = 0;
        /// <summary>
        /// Used as a percentage in the VAT formulas: a rate of 7 extracts 7/107 of _amount as VAT.
        /// </summary>
        public decimal _vatRate = 0;
        public bool _havePoint = true;
        public int _itemType = 0;
        public decimal _standValue = 0;
        public decimal _divideValue = 1;
        public int _discountNumber = 0;
        public int _isChangePrice = 0;
        public int _isChangeDiscount = 0;
        public decimal _priceDefault = 0;
        public bool _hidden = false;
        public int _drink_type = 0;
        public int _groupNumber = -1;
        public bool _isPromotionProduct = false;
        public decimal _no_discount_amount = 0;
        public decimal _price_base = 0;
        public bool _no_discount = false;
        public bool _barcode_checker_print = false;
        public bool _print_per_unit = false; // พิมพ์แบบ ราคา*จำนวน =  เป็น 1 บรรทัด แสดงราคา และจำนวนซ้ำใน 1 บรรทัด เมื่อเปิด ตัวอื่นจะปิด
        public bool _replace_remark_qty = false;
        public int _ref_row = 0;
        public decimal _set_ref_qty = 0;
        public decimal _set_ref_price = 0;
        public string _set_ref_line = "";
        public decimal _price_set_ratio = 0M;
        public string _item_code_main = "";
        public bool _pos_no_sum = false;
        public string discountTopup = "";
        public bool _balanceControl = false;
        public DateTime _mfdDate = new DateTime(1800, 1, 1);
        public DateTime _expDate = new DateTime(1800, 1, 1);
        public string _lotNumber = "";
        public string _mfnName = "";
        public string _discountGroupCode = "";
        public string _discountGroupName = "";
        public string _errMessage = "";
        public string _remark = "";
        public int _topup_discount_manual = 0;
        public String _itemGroup = "";
        
        /// <summary>
        /// หมายเลขเครื่องพิมพ์ หรือ รหัสรายงาน ที่จะสั่งพิมพ์ เมื่อ รายการ มีคุณสมบัติ สั่งพิมพ์ขอเข้าครัว [ มีหลาย Printer code เอามา Sum กัน ]
        /// </summary>
        public string _kitchen_code = "";
        public string _tableNumber = "";

        public int _is_premium = 0;
        public bool _isHoldSale = false;

        public String WarehouseCode = "";
        public String ShelfCode = "";
        public String _serialNumber = "";
        public String _promotionCode = "";

        public String _confirm_guid = "";
        public string _item_remark = "";
        public string _item_name_remark = "";
        public string _ref_guid = "";

        public bool _isProductSerial = false;

        public bool _isError = false;
        public int _orderType = 0;

        public string DiscountDescription
        {
            get
            {
                // Joins the discount word and the top-up text with a comma, putting T: before the
                // top-up; for example word 10% and top-up 5 give 10%,T:5, and both empty give an
                // empty string.
                System.Text.StringBuilder ret = new System.Text.StringBuilder();
                if (_discountWord.Length > 0)
                {
                    ret.Append(_discountWord);
                }
                if (discountTopup.Length > 0)
                {
                    if (ret.Length > 0)
                    {
                        ret.Append(",");
                    }
                    ret.Append("T:" + discountTopup);
                }

                return ret.ToString();
            }
        }

        /// <summary>
        /// หามูลค่า สุทธิ หลังหัก ภาษี [ยอดไม่รวมภาษี]
        /// </summary>
        public decimal _sumAmountExcludeVat
        {
            get
            {
                // ถ้า เป็นภาษี รวมใน เงินสด ค่อยคำนวน แยกภาษี ออกไป
                // _vat_type == 1 คือถ้าบิลเป็น แบบ 1 ให้คำนวณ
                

                decimal priceExcludeVat = _amount;
                // VAT is taken out of the amount only for tax type 0 on a VAT type 1 bill; any
                // other combination returns _amount unchanged.
                if (_taxType == 0)
                {
                    //ยอด inc ให้หักภาษี
                    if (_vat_type == 1)
                    {
                        // Extracts the VAT held inside a VAT-inclusive amount: with _amount 107
                        // and rate 7, 107 × 7 / 107 = 7, so the net is 100; the VAT goes through
                        // _round with 2 before it is subtracted, the same as in _totalVatValue.
                        decimal vatValue = MyLib._myGlobal._round(_amount * _vatRate / (_vatRate + 100M), 2);
                        priceExcludeVat = _amount - vatValue;
                    }
                }

                return priceExcludeVat;
            }
        }

        /// <summary>
        /// ภาษีมูลค่าเพิ่ม
        /// </summary>
        public decimal _totalVatValue
        {
            get
            {
                // VAT is split out under the same condition as the net amount (tax type 0 with
                // bill VAT type 1), so net and VAT add back up to the line amount; any other line
                // yields zero VAT, whatever the rate.
                if (_taxType == 0 && _vat_type == 1)
                {
                    return MyLib._myGlobal._round((_amount * _vatRate) / (_vatRate + 100M), 2);
                }
                else
                {
                    return 0M;
                }
            }
        }

        public int _price_type = -1;
        public string _priceInfo = "";

        // การใช้ยา
        public string _m_dozen = "";
        public string _m_times = "";
        public string _m_frequency = "";        // ความถี่ B,C
        public string _m_warning = "";
        public string _m_remark = "";

        public void CalcItemAmount()
        {
            // Uses the unit price only and does not deduct _discount; for example qty 3 at 12.5
            // gives 37.5. Call it after changing quantity or price so the VAT properties read a
            // current total.
            _amount = _qty * _price;
        }
    }
}
