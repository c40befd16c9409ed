/*
 * Prints a sales slip whose item rows show name, quantity and amount on one line, and whose footer
 * holds discounts, totals, VAT, payments and closing notes. Unlike the other hooks, _printFooter
 * moves __y itself and returns the absolute __y, not a height. It also changes __totalAmount and
 * __saveAmount while it prints. Because of that order, the pay total, the money-in-words line and
 * _printSaveAmount all see the amounts after discounts and rounding. Which blocks appear depends
 * on the product version (FnbHH/FnbHHshop or other), the slip mode, the VAT rate in the company
 * profile and the print options.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using MyLib;
using SMLPOSControl;

namespace BeltaDor
{
    public class _printSlip5 : _printSlip
    {
        
        /// <summary>
        /// Sets __haveLogo only when the logo file exists on disk.
        /// </summary>
        public _printSlip5() : base()
        {
            if (System.IO.File.Exists(__logoFileName))
            {
                __haveLogo = true;
            }
        }
        /// <summary>
        /// Draws one item on a single line: name on the left, quantity near 80% of the width,
        /// amount on the right side.
        /// </summary>
        protected override float _printProductRow(int row, _itemRowPrintClass item)
        {
            float _itemY = 0;
            System.Text.StringBuilder _itemName = new System.Text.StringBuilder();
            
            
            if (languageSelectIndex == 0)
            {
                _itemName.Append(item._itemName);
            }
            else
            {
                string _nameEn = item._itemNameEnglish;
                if (_nameEn.Length > 0)
                {
                    _itemName.Append(_nameEn);
                }
                else
                {
                    _itemName.Append(item._itemName);
                }
            }

            // The name is drawn at __y directly, not __y plus an offset, because _itemY is still 0
            // here; the true flag is passed only for the name.
            float _yUse = _printSlipText(__g, __width, __width * 0.7f, 0, __y, _itemName.ToString(), new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.Left, true);
            string _lastQty = (item._qty == Math.Round(item._qty, 0)) ? item._qty.ToString(_formatNumber2) : item._qty.ToString(_formatNumber1); // ถ้าเป็นทศนิยมเต็ม ก็ใส่ทศนิยม 2 จุดไป
            // Quantity uses a width argument of 30 at x = 80% of __width, right-aligned.
            _printSlipText(__g, __width, 30, __width * 0.8f, __y, _lastQty, new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.Right);

            _printSlipText(__g, __width - 15, __width - 10, 0, __y, item._sumAmount.ToString(_formatNumber1), new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.Center);
            
            //ใส่ vat หรือ ไม่
            if  (_option._showTaxDetail && _g.g._companyProfile._vat_rate > (decimal)0)
            {
                _printSlipText(__g, __width, __width, 0, __y + _itemY, item._extraWord, new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.Center);
            }

            // Only the name's height is returned; quantity, amount and tax marker sit on the same
            // line and add nothing.
            _itemY += _yUse;
            
            return _itemY;
        }
        protected override float _printDocNoAndDocDate()
        {
            float _printY = 0;
            string _docText = _getResource("เลขที่", languageSelectIndex) + ":" + __docNo;
            string _dateText = _getResource("วันที่", languageSelectIndex) + ":" + __docDate + "@" + __trans.Rows[0][_g.d.ic_trans._doc_time].ToString();
            _printY += _printSlipText(__g, __width, __width, 0, __y + _printY, _docText, new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.Left);
            _printY += _printSlipText(__g, __width, __width, 0, __y + _printY, _dateText, new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.Left);
            
            return _printY;
        }
        /// <summary>
        /// Footer printer; every block adds its height to __y, and the method returns the final
        /// __y.
        /// </summary>
        protected override float _printFooter(Graphics __g)
        {
            string _discountWord = __trans.Rows[0][_g.d.ic_trans._discount_word].ToString();
            decimal _tempAmount = MyLib._myGlobal._decimalPhase(__trans.Rows[0][_g.d.ic_trans._total_discount].ToString());
            decimal _totalServiceCharge = MyLib._myGlobal._decimalPhase(__trans.Rows[0][_g.d.ic_trans._total_service_charge].ToString());
            // Rebuilds the gross total as stored total plus total discount plus advance money,
            // e.g. 900 + 100 + 0 = 1000, so that discounts can be subtracted again while they are
            // printed.
            __totalAmount = MyLib._myGlobal._decimalPhase(__trans.Rows[0][_g.d.ic_trans._total_amount].ToString()) + _tempAmount + __totalAdvanceMoney;
            
            __y += _printSlipLine(__g, __width, __y, 3f);
            
            // FnbHH and FnbHHshop builds get the food/drink breakdown; all other versions take the
            // else branch with a special discount, rounding and net total.
            if (MyLib._myGlobal._isVersionEnum == MyLib._myGlobal._versionType.FnbHH || MyLib._myGlobal._isVersionEnum == MyLib._myGlobal._versionType.FnbHHshop)
            {
                float _printSpace = 0;

                // Service charge prints only when positive, and the stored word is appended only
                // if it contains "%".
                if (_totalServiceCharge > 0)
                {
                    string _serviceCharge = __trans.Rows[0][_g.d.ic_trans._service_charge_word].ToString();
                    _printSpace = _printSlipText(__g, __width, __width, 0, __y, _getResource("Service Charge", languageSelectIndex) + " " + (_serviceCharge.IndexOf("%") != -1 ? _serviceCharge : ""), new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.Center);
                    _printSlipText(__g, __width, __width, 0, __y, _totalServiceCharge.ToString(_formatNumber1), new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.Center);
                    __y += _printSpace;
                }

                // food and drink and total check
                _printSpace = _printSlipText(__g, (float)(__width * 0.6), (float)(__width * 0.6), 0, __y, _getResource("อาหาร", languageSelectIndex), new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.Center);
                _printSlipText(__g, __width, __width, 0, __y, __sumFood.ToString(_formatNumber1), new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.Center);
                __y += _printSpace;

                _printSpace = _printSlipText(__g, (float)(__width * 0.6), (float)(__width * 0.6), 0, __y, _getResource("เครื่องดื่ม", languageSelectIndex), new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.Center);
                _printSlipText(__g, __width, __width, 0, __y, __sumDrink.ToString(_formatNumber1), new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.Center);
                __y += _printSpace;
                __y += _printSlipLine(__g, __width, __y);

                _printSlipText(__g, __width, __width, 0, __y, _getResource("รวมทั้งสิ้น", languageSelectIndex), new Font(_option._fontDetailName, _option._fontDetailSize, FontStyle.Bold), _printSlipTextStyle.Left);
                __y += _printSlipText(__g, __width, __width, 0, __y, (__totalAmount).ToString(_formatNumber1), new Font(_option._fontDetailName, _option._fontDetailSize, FontStyle.Bold), _printSlipTextStyle.Center);

                __y += _printSlipLine(__g, __width, __y);

                if (__totalAdvanceMoney > (decimal)0)
                {
                    __y += _printSlipText(__g, __width, __width, 0, __y, "เงินมัดจำ", new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.Left);
                    // The null check sits in the loop condition, so a null __advanceMoneyDetail
                    // prints only the heading.
                    for (int m = 0; __advanceMoneyDetail != null && m < __advanceMoneyDetail.Rows.Count; m++)
                    {
                        // Each deposit line is "number:date", with the date formatted dd-MM-yyyy
                        // in th-TH culture, which in .NET uses the Buddhist-era year (2024 prints
                        // as 2567).
                        string _detail = string.Format("{0}:{1}",
                            __advanceMoneyDetail.Rows[m][_g.d.cb_trans_detail._trans_number].ToString(),
                            MyLib._myGlobal._convertDateFromQuery(__advanceMoneyDetail.Rows[m][_g.d.cb_trans_detail._doc_date_ref].ToString()).ToString("dd-MM-yyyy", new System.Globalization.CultureInfo("th-TH")));
                        decimal _tempAmount2 = MyLib._myGlobal._decimalPhase(__advanceMoneyDetail.Rows[m][_g.d.cb_trans_detail._amount].ToString());
                        _printSlipText(__g, __width, __width, 0, __y, _detail, new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.Left);
                        __y += _printSlipText(__g, __width, __width, 0, __y, _tempAmount2.ToString(_formatNumber1), new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.Center);
                    }
                }

                if (_tempAmount != 0)
                {
                    // Printed discount is -(discount + promotion): a discount of 50 with promotion
                    // 10 prints -60.
                    decimal _tempAmount2 = ((decimal)-1) * (_tempAmount - ((decimal)-1 * __promotionAmount));
                    float _printH = _printSlipText(__g, (float)(__width * 0.6), (float)(__width * 0.6), 0, __y, _getResource("ส่วนลดอาหาร", languageSelectIndex) + (_discountWord.IndexOf("%") != -1 ? " " + _discountWord : ""), new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.Center);
                    _printSlipText(__g, __width, __width, 0, __y, _tempAmount2.ToString(_formatNumber1), new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.Center);
                    __y += _printH;

                    // Only the discount, not the promotion, is taken off __totalAmount here; the
                    // promotion line below is displayed without changing the total.
                    __saveAmount += _tempAmount;
                    __totalAmount -= _tempAmount;
                }

                if (__promotionAmount != 0)
                {
                    float _printH = _printSlipText(__g, (float)(__width * 0.6), (float)(__width * 0.6), 0, __y, _getResource("ส่วนลดโปรโมชั่น", languageSelectIndex), new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.Center);
                    _printSlipText(__g, __width, __width, 0, __y, __promotionAmount.ToString(_formatNumber1), new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.Center);
                    __y += _printH;
                }

                // The rounding difference is not printed in this branch but still moves into
                // __saveAmount and is subtracted from __totalAmount.
                if (__diff_amount != 0)
                {
                    __saveAmount += __diff_amount;
                    __totalAmount += (__diff_amount * (decimal)-1);
                }
            }
            else
            {
                if (__totalAdvanceMoney > (decimal)0)
                {
                    __y += _printSlipText(__g, __width, __width, 0, __y, "เงินมัดจำ", new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.Left);
                    for (int m = 0; __advanceMoneyDetail != null && m < __advanceMoneyDetail.Rows.Count; m++)
                    {
                        string _detail = string.Format("{0}:{1}",
                            __advanceMoneyDetail.Rows[m][_g.d.cb_trans_detail._trans_number].ToString(),
                            MyLib._myGlobal._convertDateFromQuery(__advanceMoneyDetail.Rows[m][_g.d.cb_trans_detail._doc_date_ref].ToString()).ToString("dd-MM-yyyy", new System.Globalization.CultureInfo("th-TH")));
                        decimal _tempAmount2 = MyLib._myGlobal._decimalPhase(__advanceMoneyDetail.Rows[m][_g.d.cb_trans_detail._amount].ToString());
                        _printSlipText(__g, __width, __width, 0, __y, _detail, new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.Left);
                        __y += _printSlipText(__g, __width, __width, 0, __y, _tempAmount2.ToString(_formatNumber1), new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.Center);
                    }
                }

                // The special-discount label gets ": " plus the trimmed discount word only when
                // that word is not empty.
                if (_tempAmount != 0)
                {
                    string _name = _getResource("ส่วนลดพิเศษ", languageSelectIndex);
                    string _detail = __trans.Rows[0][_g.d.ic_trans._discount_word].ToString().Trim();
                    if (_detail.Length > 0)
                    {
                        _name = _name + " : " + _detail;
                    }
                    _printSlipText(__g, __width, __width, 0, __y, _name, new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.Left);
                    __y += _printSlipText(__g, __width, __width, 0, __y, _tempAmount.ToString(_formatNumber1), new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.Center);

                    __saveAmount += _tempAmount;
                    __totalAmount -= _tempAmount;
                }

                // A rounding difference of 0.25 on a total of 900.25 prints 0.25, adds it to
                // __saveAmount and leaves __totalAmount at 900.00.
                if (__diff_amount != 0)
                {
                    _printSlipText(__g, __width, __width, 0, __y, _getResource("ส่วนลดจากการปัดเศษ", languageSelectIndex), new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.Left);
                    __y += _printSlipText(__g, __width, __width, 0, __y, __diff_amount.ToString(_formatNumber1), new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.Center);

                    __saveAmount += __diff_amount;
                    __totalAmount += (__diff_amount * (decimal)-1);
                }

                // The net-total line appears only when a discount or rounding actually changed the
                // total.
                if (_tempAmount != 0 || __diff_amount != 0)
                {
                    _printSlipText(__g, __width, __width, 0, __y, _getResource("รวมสุทธิ", languageSelectIndex), new Font(_option._fontDetailName, _option._fontDetailSize, FontStyle.Bold), _printSlipTextStyle.Left);
                    __y += _printSlipText(__g, __width, __width, 0, __y, (__totalAmount).ToString(_formatNumber1), new Font(_option._fontDetailName, _option._fontDetailSize, FontStyle.Bold), _printSlipTextStyle.Center);
                }

            }
            // Extra 30-unit gap, then a 3f separator, then the amount to pay in a fixed 17-point
            // bold font regardless of _fontDetailSize.
            __y += 30;
            __y += _printSlipLine(__g, __width, __y, 3f);
            _printSlipText(__g, __width, __width, 0, __y, _getResource("ชำระ", languageSelectIndex), new Font(_option._fontDetailName, 17, FontStyle.Bold), _printSlipTextStyle.Left);
            __y += _printSlipText(__g, __width, __width, 0, __y, (__totalAmount).ToString(_formatNumber1), new Font(_option._fontDetailName, 17, FontStyle.Bold), _printSlipTextStyle.Center);

            __y += _printSlipLine(__g, __width, __y, 3f);

            __y += 30;
            // vat ที่เก็บ
            decimal _vatwithoutVat = MyLib._myGlobal._decimalPhase(__trans.Rows[0][_g.d.ic_trans._total_before_vat].ToString());
            decimal _vatNonVat = MyLib._myGlobal._decimalPhase(__trans.Rows[0][_g.d.ic_trans._total_except_vat].ToString());
            decimal _vatVatOut = MyLib._myGlobal._decimalPhase(__trans.Rows[0][_g.d.ic_trans._total_vat_value].ToString());
            
            decimal _vatVatRate = MyLib._myGlobal._decimalPhase(__trans.Rows[0][_g.d.ic_trans._vat_rate].ToString());
            // The VAT block shows only with tax detail enabled and a company VAT rate above zero;
            // the values come from the transaction row, not from the company profile.
            if (_option._showTaxDetail && _g.g._companyProfile._vat_rate > (decimal)0)
            {
                __y += _printSlipLine(__g, __width, __y);
                if (_vatNonVat != 0)
                {
                    _printSlipText(__g, __width, __width, 0, __y, _getResource("มูลค่าสินค้ายกเว้นภาษีมูลค่าเพิ่ม", languageSelectIndex), new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.Left);
                    __y += _printSlipText(__g, __width, __width, 0, __y, _vatNonVat.ToString(_formatNumber1), new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.Center);
                }

                // The VAT-able value and the VAT lines print when either the pre-VAT value or the
                // VAT amount is non-zero.
                if (_vatwithoutVat != 0 || _vatVatOut != 0)
                {
                    _printSlipText(__g, __width, __width, 0, __y, _getResource("มูลค่าสินค้ามีภาษีมูลค่าเพิ่ม", languageSelectIndex), new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.Left);
                    __y += _printSlipText(__g, __width, __width, 0, __y, _vatwithoutVat.ToString(_formatNumber1), new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.Center);

                    // The rate uses the same whole-number test as the quantity, so a rate of 7 and
                    // a rate of 7.5 get different formats.
                    string _haveValueIntPart = (_vatVatRate == Math.Round(_vatVatRate, 0)) ? _vatVatRate.ToString(_formatNumber2) : _vatVatRate.ToString(_formatNumber1); // ถ้าเป็นทศนิยมเต็ม ก็ใส่ทศนิยม 2 จุดไป
                    _printSlipText(__g, __width, __width, 0, __y, _getResource("ภาษีมูลค่าเพิ่ม", languageSelectIndex) + " : " + _haveValueIntPart + "%", new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.Left);
                    __y += _printSlipText(__g, __width, __width, 0, __y, _vatVatOut.ToString(_formatNumber1), new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.Center);
                    __y += _printSlipLine(__g, __width, __y);
                }
            }


            // The ใบกำกับภาษีอย่างเต็ม mode adds the total and its amount in words, both taken
            // from the already-adjusted __totalAmount.
            if (mode == _printSlipMode.ใบกำกับภาษีอย่างเต็ม)
            {
                _printSlipText(__g, __width, __width, 0, __y, _getResource("รวมเงิน", languageSelectIndex), new Font(_option._fontDetailName, _option._fontDetailSize, FontStyle.Bold), _printSlipTextStyle.Left);
                __y += _printSlipText(__g, __width, __width, 0, __y, (__totalAmount).ToString(_formatNumber1), new Font(_option._fontDetailName, _option._fontDetailSize, FontStyle.Bold), _printSlipTextStyle.Center);

                SMLReport._formReport._moneyToText _convertMoneyToText = new SMLReport._formReport._moneyToText();

                __y += _printSlipText(__g, __width, __width, 0, __y, _convertMoneyToText._toText(__totalAmount), new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.Left);

                __y += _printSlipLine(__g, __width, __y);
            }

            // The ขายสดและภาษีอย่างย่อ mode prints savings, then each payment type with a non-zero
            // amount, then change.
            if (mode == _printSlipMode.ขายสดและภาษีอย่างย่อ)
            {
                // _printSaveAmount runs after the discount blocks above, so it sees every addition
                // made to __saveAmount.
                __y += _printSaveAmount();

                if (__payCash != 0)
                {
                    _printSlipText(__g, __width, __width, 0, __y, _getResource("ชำระด้วยเงินสด", languageSelectIndex), new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.Left);
                    __y += _printSlipText(__g, __width, __width, 0, __y, __payCash.ToString(_formatNumber1), new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.Center);
                }

                // Card rows with a zero sum are skipped entirely, including their charge and
                // approval lines.
                if (__creditCardDetail != null)
                {
                    for (int m = 0; m < __creditCardDetail.Rows.Count; m++)
                    {
                        decimal _tempAmount2 = MyLib._myGlobal._decimalPhase(__creditCardDetail.Rows[m][_g.d.cb_trans_detail._sum_amount].ToString());
                        decimal _tempAmount3 = MyLib._myGlobal._decimalPhase(__creditCardDetail.Rows[m][_g.d.cb_trans_detail._charge].ToString());

                        // แสดงเฉพาะค่าที่มี
                        if (_tempAmount2 != 0)
                        {
                            string _cardType = __creditCardDetail.Rows[m][_g.d.cb_trans_detail._credit_card_type].ToString();
                            string _cardNo = __creditCardDetail.Rows[m][_g.d.cb_trans_detail._trans_number].ToString();
                            // Masks all but the last four characters: "1234567890" becomes
                            // "******7890"; numbers of four or fewer characters print unchanged.
                            for (int f = 0; f < (_cardNo.Length - 4); f++)
                            {
                                _cardNo = _cardNo.Remove(f, 1);
                                _cardNo = _cardNo.Insert(f, "*");
                            }
                            _printSlipText(__g, __width, __width, 0, __y, _cardType + " " + _cardNo, new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.Left);
                            // รวมรายการ
                            __y += _printSlipText(__g, __width, __width, 0, __y, _tempAmount2.ToString(_formatNumber1), new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.Center);
                            // The charge line is indented by an x of 10 and printed only when the
                            // charge is non-zero.
                            if (_tempAmount3 != 0)
                            {
                                __y += _printSlipText(__g, __width, __width, 10, __y, _getResource("Charge", languageSelectIndex) + " : " + _tempAmount3.ToString(_formatNumber1) + " " + _getResource("บาท", languageSelectIndex),
                                    new Font(_option._fontDetailName, _option._fontDetailSize, FontStyle.Italic), _printSlipTextStyle.Left);
                            }
                            // รายละเอียด
                            string _noApproved = __creditCardDetail.Rows[m][_g.d.cb_trans_detail._no_approved].ToString();
                            __y += _printSlipText(__g, __width, __width, 10, __y, _getResource("Approval", languageSelectIndex) + " : " + _noApproved, new Font(_option._fontDetailName, _option._fontDetailSize, FontStyle.Italic), _printSlipTextStyle.Left);
                        }
                    }
                }

                if (__payCoupon != 0)
                {
                    _printSlipText(__g, __width, __width, 0, __y, _getResource("ชำระด้วยคูปอง", languageSelectIndex), new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.Left);
                    __y += _printSlipText(__g, __width, __width, 0, __y, __payCoupon.ToString(_formatNumber1), new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.Center);
                }

                if (__payPoint != 0)
                {
                    _printSlipText(__g, __width, __width, 0, __y, _getResource("ชำระด้วยแต้ม", languageSelectIndex), new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.Left);
                    __y += _printSlipText(__g, __width, __width, 0, __y, __payPoint.ToString(_formatNumber1), new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.Center);
                }

                if (__moneyChange != 0)
                {
                    _printSlipText(__g, __width, __width, 0, __y, _getResource("เงินทอน", languageSelectIndex), new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.Left);
                    __y += _printSlipText(__g, __width, __width, 0, __y, __moneyChange.ToString(_formatNumber1), new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.Center);
                }

                __y += _printSlipLine(__g, __width, __y);



                // The order list prints only on FnbHH builds with _show_order_detail on. With the
                // copy-only flag set, _headerBill must equal "- สำเนา -".
                if (MyLib._myGlobal._isVersionEnum == MyLib._myGlobal._versionType.FnbHH ||
                    MyLib._myGlobal._isVersionEnum == MyLib._myGlobal._versionType.FnbHHshop)
                {
                    if (_option._show_order_detail == true)
                    {
                        if (_show_order_detail_copy_Only == false || 
                            _show_order_detail_copy_Only == true && _headerBill == "- สำเนา -")
                        {
                            // แสดงเลขที่เอกสาร
                            for (int row = 0; row < __tableOrderDetail.Rows.Count; row++)
                            {
                                string _docNoOrder = __tableOrderDetail.Rows[row][_g.d.table_order_doc._doc_no].ToString();
                                __y += _printSlipText(__g, __width, __width, 0, __y, "ใบสั่ง : " + _docNoOrder, new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.Left);
                            }

                            // Cancelled rows with cancel_flag "1" get a prefix naming
                            // table_number_2; any other flag gets the other prefix.
                            for (int row = 0; row < __tableOrderCancel.Rows.Count; row++)
                            {
                                decimal _sumAmount = MyLib._myGlobal._decimalPhase(__tableOrderCancel.Rows[row][_g.d.table_order_cancel._sum_amount].ToString());
                                __y += _printSlipText(__g, __width, __width, 0, __y, ((__tableOrderCancel.Rows[row][_g.d.table_order_cancel._cancel_flag].ToString().Equals("1")) ?
                                              "ย้ายออก " + __tableOrderCancel.Rows[row][_g.d.table_order_cancel._table_number_2].ToString() + " : " :
                                               "ยกเลิก : ") +
                                    __tableOrderCancel.Rows[row][_g.d.table_order_cancel._item_name].ToString() + " " + _sumAmount.ToString(_formatNumber1), new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.Left);
                            }
                            __y += _printSlipLine(__g, __width, __y);
                        }
                    }
                }
            }

            // Doc number, date and member points are repeated at the bottom only in
            // ขายสดและภาษีอย่างย่อ mode.
            if (mode == _printSlipMode.ขายสดและภาษีอย่างย่อ)
            {
                __y += _printDocNoAndDocDate();
                __y += _printMemberPoint();
            }

            // The tax description has the same VAT-rate guard as the VAT block, plus its own
            // option flag.
            if (_option._showShortDescription && _g.g._companyProfile._vat_rate > (decimal)0)
            {
                //คำอธิบายว่า ไม่ได้รวม vat , รวม vat, ไม่มี vat

                __y += _printTaxDescription();

            }
            string _salecode = __trans.Rows[0][_g.d.ic_trans._sale_code].ToString();

            // The sales person line appears only when sale_code differs from the cashier code, in
            // ขายสดและภาษีอย่างย่อ mode.
            if (!__trans.Rows[0][_g.d.ic_trans._cashier_code].ToString().Equals(_salecode) && mode == _printSlipMode.ขายสดและภาษีอย่างย่อ)
            {
                __y += _printSlipText(__g, __width, __width, 0, __y, _getResource("พนักงานขาย", languageSelectIndex) + " : " + _salecode, new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.Left);
            }
            if (mode == _printSlipMode.ใบกำกับภาษีอย่างเต็ม)
            {
                __y += 15;
                // In the full tax-invoice mode the receiver line ends with the sale code. The
                // remark block, padded by 15 above and below, appears only when the remark is not
                // empty.
                __y += _printSlipText(__g, __width, __width, 0, __y, _getResource("ผู้รับเงิน", languageSelectIndex) + "................................................................" + _salecode, new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.Left);
                if (__trans.Rows[0][_g.d.ic_trans._remark].ToString().Length > 0)
                {
                    __y += 15;
                    __y += _printSlipText(__g, __width, __width, 0, __y, _getResource("หมายเหตุ", languageSelectIndex) + " ", new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.Left);
                    __y += _printSlipText(__g, __width, __width, 0, __y, __trans.Rows[0][_g.d.ic_trans._remark].ToString(), new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.Left, true);
                    __y += 15;
                }
            }
            // The POS bill footer is always printed last, whatever the mode.
            __y += _printPOSFooterBill();

            // Returns the absolute __y that this method has been advancing, not a height.
            return __y;
        }

    }
}
