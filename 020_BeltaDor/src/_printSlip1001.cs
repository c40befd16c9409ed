/*
 * Lays out one receipt style on a Graphics surface by overriding the base slip's header, item-row,
 * promotion-row, tax and footer steps. Each print step draws text at the shared vertical cursor
 * __y plus a running offset and returns the height it used, which the caller adds to move down.
 * Label and value pairs share one y because the label call's height is discarded. Figures come
 * from the first row of __trans and __payDetail and from every row of __creditCardDetail, read
 * through _decimalPhase. _printFooter differs from the other steps by also advancing __y itself
 * before returning its height.
 */
using System;
using System.Collections.Generic;
using System.Text;
using MyLib;
using System.Drawing;
using SMLPOSControl;
using VelreTecobal;

namespace BeltaDor
{
    public class _printSlip1001 : _printSlip
    {
        /// <summary>
        /// Sets __haveLogo only when a file exists at __logoFileName; if there is none, the flag
        /// keeps whatever value the base class gave it.
        /// </summary>
        public _printSlip1001()
        {
            if (System.IO.File.Exists(__logoFileName))
            {
                __haveLogo = true;
            }
        }

        /// <summary>
        /// A non-blank _posHeader replaces the whole company block (name, address, header, slip
        /// header and tax line) with one configured header. In both cases the cancel-document
        /// title, the second header block and a rule line follow. Each step's height is added to
        /// __y so the next step starts below it.
        /// </summary>
        protected override float _printHeaderPart(Graphics __g)
        {
            if (_option._posHeader.Trim().Length > 0)
            {
                __y = __y + _printPOSHeader();
            }
            else
            {
                __y = __y + _printCompanyName();
                __y = __y + _printCompanyAddress();
                __y = __y + _printHeader();
                // Adding the header font size as a height leaves a blank gap about one header line
                // tall between blocks.
                __y = __y + _option._fontHeaderSize;
                __y = __y + _printHeaderSlip();
                __y = __y + _option._fontHeaderSize;
                __y = __y + _printTax();
            }
            __y = __y + _printCancelDocTitle();
            __y = __y + _printHeader2();

            // The rule line is drawn at the already advanced __y, so it sits under everything
            // printed above.
            __y = __y + _printSlipLine(__g, __width, __y);
            return __y;
        }


        protected override float _printFooter(Graphics __g)
        {
            // __h collects the footer's height from the starting __y. Nothing here writes __y
            // until the end, so every line is placed at __y + __h.
            float __h = 0;
            // amount.

            decimal __dis = MyLib._myGlobal._decimalPhase(__trans.Rows[0][VelreTecobal._g.d.ic_trans._total_discount].ToString());
            decimal __tSC = MyLib._myGlobal._decimalPhase(__trans.Rows[0][VelreTecobal._g.d.ic_trans._total_service_charge].ToString());

            // Half the slip width. Label calls use it so each label sits in the middle region
            // while its value is right-aligned on the same line by the call that follows.
            float __pw = (float)0.5;
            // Gross figure before discount and advance: total_amount 450 with discount 50 and
            // advance 100 gives 600.
            __totalAmount = MyLib._myGlobal._decimalPhase(__trans.Rows[0][VelreTecobal._g.d.ic_trans._total_amount].ToString()) + __dis + __totalAdvanceMoney;

            __h = __h + _printSlipLine(__g, __width, __y);

            // item count.
            string __itemCount = _getResource("Item", languageSelectIndex) + " : " + __itemQtyCount.ToString();
            // Item count is drawn at the current y without adding its height, so the Total line
            // that follows shares its line: count on the left, total on the right.
            _printSlipText(__g, __width, __width, 0, __y + __h, __itemCount, new System.Drawing.Font((string)_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.left, false);

            // sum amount.
            decimal __totalBeforeVat = MyLib._myGlobal._decimalPhase(__trans.Rows[0][VelreTecobal._g.d.ic_trans._total_before_vat].ToString());
            decimal __totalExceptVat = MyLib._myGlobal._decimalPhase(__trans.Rows[0][VelreTecobal._g.d.ic_trans._total_except_vat].ToString());
            decimal __vatValue = MyLib._myGlobal._decimalPhase(__trans.Rows[0][VelreTecobal._g.d.ic_trans._total_vat_value].ToString());
            decimal __vatRate = MyLib._myGlobal._decimalPhase(__trans.Rows[0][VelreTecobal._g.d.ic_trans._vat_rate].ToString());
            decimal __payAmount = MyLib._myGlobal._decimalPhase(this.__payDetail.Rows[0][VelreTecobal._g.d.cb_trans._total_amount_pay].ToString());
            decimal __amount = MyLib._myGlobal._decimalPhase(__trans.Rows[0][VelreTecobal._g.d.ic_trans._total_value].ToString());
            decimal __netAmount = MyLib._myGlobal._decimalPhase(__trans.Rows[0][VelreTecobal._g.d.ic_trans._total_amount].ToString());
            // The label call's returned height is discarded and only the value call below advances
            // __h, which keeps label and value on one printed line. The same pattern holds for
            // each pair below.
            _printSlipText(__g, __width * __pw, __width * __pw, __width * __pw, __y + __h, _getResource("Total", languageSelectIndex) + " : ", new System.Drawing.Font((string)_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.right, false);

            __h = __h + _printSlipText(__g, __width, __width, 0, __y + __h, __amount.ToString(_formatNumber1), new System.Drawing.Font((string)_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.right, false);

            _printSlipText(__g, __width * __pw, __width * __pw, __width * __pw, __y + __h, _getResource("Member Discount", languageSelectIndex) + " : ", new System.Drawing.Font((string)_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.right, false);
            // The printed member discount is __saveAmount plus the document's total_discount, so
            // 30 + 20 prints 50.
            __h = __h + _printSlipText(__g, __width, __width, 0, __y + __h, (__saveAmount + __dis).ToString(_formatNumber1), new System.Drawing.Font((string)_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.right, false);

            _printSlipText(__g, __width * __pw, __width * __pw, __width * __pw, __y + __h, _getResource("Ext.VAT", languageSelectIndex) + " : ", new System.Drawing.Font((string)_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.right, false);
            __h = __h + _printSlipText(__g, __width, __width, 0, __y + __h, __totalBeforeVat.ToString(_formatNumber1), new System.Drawing.Font((string)_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.right, false);

            _printSlipText(__g, __width * __pw, __width * __pw, __width * __pw, __y + __h, _getResource("VAT", languageSelectIndex) + " : ", new System.Drawing.Font((string)_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.right, false);
            __h = __h + _printSlipText(__g, __width, __width, 0, __y + __h, __vatValue.ToString(_formatNumber1), new System.Drawing.Font((string)_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.right, false);

            // Point and voucher lines appear only when used. Points are tested for any non-zero
            // value, vouchers only for a positive one.
            if (__payPoint != 0)
            {
                _printSlipText(__g, __width * __pw, __width * __pw, __width * __pw, __y + __h, _getResource("Member point used", languageSelectIndex) + " : ", new System.Drawing.Font((string)_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.right, false);
                __h = __h + _printSlipText(__g, __width, __width, 0, __y + __h, __payPoint.ToString(_formatNumber1), new System.Drawing.Font((string)_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.right, false);
            }
            if (__payCoupon > 0)
            {
                _printSlipText(__g, __width * __pw, __width * __pw, __width * __pw, __y + __h, _getResource("Voucher used", languageSelectIndex) + " : ", new System.Drawing.Font((string)_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.right, false);
                __h = __h + _printSlipText(__g, __width, __width, 0, __y + __h, __payCoupon.ToString(_formatNumber1), new System.Drawing.Font((string)_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.right, false);
            }
            _printSlipText(__g, __width * __pw, __width * __pw, __width * __pw, __y + __h, _getResource("Amount", languageSelectIndex) + " : ", new System.Drawing.Font((string)_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.right, false);
            // Net amount after vouchers and points: total_amount 500 with coupon 50 and points 20
            // prints 430.
            __h = __h + _printSlipText(__g, __width, __width, 0, __y + __h, (__netAmount - (__payCoupon + __payPoint)).ToString(_formatNumber1), new System.Drawing.Font((string)_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.right, false);


            // credit card paid.            
            for (int __row = 0; __row < __creditCardDetail.Rows.Count; __row++)
            {
                // Prints one line per card row with a non-zero sum. Rows whose sum is zero are
                // skipped entirely.
                decimal __sumAmount = MyLib._myGlobal._decimalPhase(__creditCardDetail.Rows[__row][VelreTecobal._g.d.cb_trans_detail._sum_amount].ToString());
                decimal __charge = MyLib._myGlobal._decimalPhase(__creditCardDetail.Rows[__row][VelreTecobal._g.d.cb_trans_detail._charge].ToString());
                if (__sumAmount != 0)
                {
                    string __type = __creditCardDetail.Rows[__row][VelreTecobal._g.d.cb_trans_detail._credit_card_type].ToString();
                    string __lastDigit = __creditCardDetail.Rows[__row][VelreTecobal._g.d.cb_trans_detail._trans_number].ToString();
                    // Replaces every character except the last four with X, in place, so the
                    // length and the loop bound stay fixed: "1234567890" becomes "XXXXXX7890".
                    // Strings of four characters or fewer print unchanged.
                    for (int __loop = 0; __loop < __lastDigit.Length - 4; __loop++)
                    {
                        __lastDigit = __lastDigit.Remove(__loop, 1);
                        __lastDigit = __lastDigit.Insert(__loop, "X");
                    }
                    string __bankName = "APP:" + __type + "/" + __lastDigit;
                    // The card label is left-aligned and its amount right-aligned on the same
                    // line; only the amount call's height is counted.
                    _printSlipText(__g, __width, __width, 0, __y + __h, __bankName, new System.Drawing.Font((string)_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.left, false);
                    __h = __h + _printSlipText(__g, __width, __width, 0, __y + __h, __sumAmount.ToString(_formatNumber1), new System.Drawing.Font((string)_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.right, false);
                }
            }
            // cash paid.
            if (__payCash != 0)
            {
                // The cash and change lines print only when their value is non-zero.
                _printSlipText(__g, __width * __pw, __width * __pw, __width * __pw, __y + __h, _getResource("CASH", languageSelectIndex) + " : ", new System.Drawing.Font((string)_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.right, false);
                __h = __h + _printSlipText(__g, __width, __width, 0, __y + __h, __payCash.ToString(_formatNumber1), new System.Drawing.Font((string)_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.right, false);
            }
            // money change.
            if (__moneyChange != 0)
            {
                _printSlipText(__g, __width * __pw, __width * __pw, __width * __pw, __y + __h, _getResource("Change", languageSelectIndex) + " : ", new System.Drawing.Font((string)_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.right, false);
                __h = __h + _printSlipText(__g, __width, __width, 0, __y + __h, __moneyChange.ToString(_formatNumber1), new System.Drawing.Font((string)_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.right, false);
            }

            // Closing rule under the payment block.
            __h = __h + _printSlipLine(__g, __width, __y + __h);

            // Point get.
            NorreRel._posProcess _userPosCaclControl = new NorreRel._posProcess();
            // The balance comes from NorreRel._posProcess for __cust_code. It is printed as the
            // total point figure, beside the points used on this payment and __currentPoint.
            decimal __memberCurrentPointBance = _userPosCaclControl._pointBalance(__cust_code, true);
            // Points used fall back to 0 when __payDetail has no rows.
            decimal __usedPoint = (__payDetail.Rows.Count > 0) ? MyLib._myGlobal._decimalPhase(__payDetail.Rows[0][VelreTecobal._g.d.cb_trans._point_qty].ToString()) : 0;
            // All three point figures go into one string, so long values wrap within a single text
            // call. Used points use _formatNumber1, while the other two use _formatNumber2.
            string _footerString = _getResource("Used Point", languageSelectIndex) + " : " + __usedPoint.ToString(_formatNumber1) + " " + _getResource("Get Point", languageSelectIndex) + " : " + __currentPoint.ToString(_formatNumber2) + " " + _getResource("Total Point", languageSelectIndex) + " : " + __memberCurrentPointBance.ToString(_formatNumber2);
            __h = __h + _printSlipText(__g, __width, __width, 0, __y + __h, _footerString, new Font((string)_option._fontDetailName, (float)_option._fontDetailSize), SMLPOSControl._printSlipTextStyle.left, false);

            // last footer.
            if (_option._posFooter.Trim().Length > 0)
            {
                // Optional configured footer, centered in the footer font; blank or
                // whitespace-only text prints nothing.
                __h = __h + _printSlipText(__g, __width, __width, 0, __y + __h,
                    _option._posFooter,
                    new Font((string)_option._fontFooterName, (float)_option._fontFooterSize),
                    SMLPOSControl._printSlipTextStyle.center, false);

            }

            // Unlike the other steps, the footer advances __y itself as well as returning its
            // height.
            __y = __y + __h;

            return __h;
        }

        protected override float _printHeader2()
        {
            float __h = 0;

            // Card text is the member code, a slash, then the customer code, with the slash only
            // when a member code exists. "M01" and "C100" give "M01/C100", and an empty member
            // code gives "C100".
            string __cardInfo = __trans.Rows[0][VelreTecobal._g.d.ic_trans._member_code].ToString() +
                ((__trans.Rows[0][VelreTecobal._g.d.ic_trans._member_code].ToString().Length > 0) ? "/" : "") +
                __trans.Rows[0][VelreTecobal._g.d.ic_trans._cust_code].ToString();

            string __cashierCode = __trans.Rows[0][VelreTecobal._g.d.ic_trans._cashier_code].ToString();

            // Reads an ar_customer_detail column from the transaction row, so __trans must carry
            // that column.
            string __extraCustomerCardId = __trans.Rows[0][VelreTecobal._g.d.ar_customer_detail._card_id].ToString();

            // Receipt number on the left and document date on the right share one line; only the
            // date call's height is added.
            _printSlipText(__g, __width, __width, 0, __y + __h, _getResource("Recpt", languageSelectIndex) + " : " + __docNo, new System.Drawing.Font((string)_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.left, false);
            // Formatting with the th-TH culture uses its default Thai Buddhist calendar, so the
            // year prints 543 ahead of the Gregorian year: 2024 prints as 2567.
            __h = __h + _printSlipText(__g, __width, __width, 0, __y + __h,
                MyLib._myGlobal._convertDateFromQuery(__trans.Rows[0][VelreTecobal._g.d.ic_trans._doc_date].ToString()).ToString("dd/MM/yyyy", new System.Globalization.CultureInfo("th-TH")),
                new System.Drawing.Font((string)_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.right, false);

            // Card and cashier each add their height, so the right-aligned cashier lands on the
            // next line rather than beside the card.
            __h = __h + _printSlipText(__g, __width, __width, 0, __y + __h, _getResource("Card", languageSelectIndex) + " : " + __cardInfo, new System.Drawing.Font((string)_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.left, false);
            __h = __h + _printSlipText(__g, __width, __width, 0, __y + __h, _getResource("Cashier", languageSelectIndex) + " : " + __cashierCode, new System.Drawing.Font((string)_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.right, false);
            // Member name and address are drawn with the last flag set, unlike the single-line
            // labels around them.
            __h = __h + _printSlipText(__g, __width, __width, 0, __y + __h, __memberName, new System.Drawing.Font((string)_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.left, true);
            __h = __h + _printSlipText(__g, __width, __width, 0, __y + __h, _getResource("เลขบัตร", languageSelectIndex) + " : " + __extraCustomerCardId, new System.Drawing.Font((string)_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.left, false);
            __h = __h + _printSlipText(__g, __width, __width, 0, __y + __h, __memberAddress, new System.Drawing.Font((string)_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.left, true);
            return __h;
        }

        protected override float _printProductRow(int row, _itemRowPrintClass item)
        {

            // Row height is the tallest of the five column texts, so a wrapped code or name pushes
            // the next row down by its full height.
            float __h = 0f;
            // Whole quantities use _formatNumber2 and fractional ones use _formatNumber1, so 2.0
            // and 2.5 print in different formats.
            string __qty = (item._qty == Math.Round(item._qty, 0)) ? item._qty.ToString(_formatNumber2) : item._qty.ToString(_formatNumber1);
            // Column shares of the width, summing to 1.0: code 15%, name 35%, quantity 10%, price
            // 20%, amount 20%.
            float __w1 = (float)0.15;
            float __w2 = (float)0.35;
            float __w3 = (float)0.1;
            float __w4 = (float)0.2;
            float __w5 = (float)0.2;
            float __newH = _printSlipText(__g, __width * __w1, __width * __w1, 0, __y, item._itemCode, new System.Drawing.Font((string)_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.left, true);
            if (__newH > __h)
                __h = __newH;
            // The name starts at the code column's right edge and gets the extra arguments false
            // and 2, which no other column receives.
            __newH = _printSlipText(__g, __width * __w2, __width * __w2, __width * __w1, __y, item._itemName, new System.Drawing.Font((string)_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.left, true, false, 2);
            if (__newH > __h)
                __h = __newH;


            // For the right-aligned columns the second argument is the cumulative right edge:
            // quantity ends at 60% of the width, price at 80% and amount at the full width. On a
            // 300-unit slip, quantity is right-aligned in a 30-unit box ending at 180.
            __newH = _printSlipText(__g, __width * (__w1 + __w2 + __w3), __width * __w3, 0, __y,
                __qty, new System.Drawing.Font((string)_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.right, true);
            if (__newH > __h)
                __h = __newH;

            __newH = _printSlipText(__g, __width * (__w1 + __w2 + __w3 + __w4), __width * __w4, 0, __y,
                item._price.ToString(_formatNumber1), new System.Drawing.Font((string)_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.right, true);
            if (__newH > __h)
                __h = __newH;

            __newH = _printSlipText(__g, __width, __width * __w5, 0, __y,
                item._sumAmount.ToString(_formatNumber1), new System.Drawing.Font((string)_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.right, true);
            if (__newH > __h)
                __h = __newH;
            return __h;
        }

        /// <summary>
        /// Promotion row: the name sits on the left within 80% of the width and its amount is
        /// right-aligned near the right edge on the same line. Only the name's height is returned.
        /// </summary>
        protected override float _printPromotionRow(int row, _itemRowPrintClass item)
        {

            float __h = 0f;

            StringBuilder __tempStr = new StringBuilder();

            __tempStr.Append(item._itemName);

            float __newH = _printSlipText(__g, __width, __width * (float)0.8, 0, __y,
                __tempStr.ToString(), new System.Drawing.Font((string)_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.left, true);

            // The amount's right edge sits 15 units in from the slip edge, with a box as wide as
            // the slip less 10.
            float pos = __width - 15;
            _printSlipText(__g, pos, __width - (float)10, 0, __y,
                item._sumAmount.ToString(_formatNumber1), new System.Drawing.Font((string)_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.right, false);
            __h = __h + __newH;

            return __h;
        }

        protected override float _printTax()
        {
            // The tax line prints centered in the header font only when __ltdTax is non-null and
            // not blank; otherwise the step takes no height.
            if (__ltdTax != null && __ltdTax.Trim().Length > 0)
            {
                return _printSlipText(__g, __width, __width, 0, __y, __ltdTax, new System.Drawing.Font((string)_option._fontHeaderName, (float)_option._fontHeaderSize), _printSlipTextStyle.center, false);
            }
            return 0;
        }
    }
}
