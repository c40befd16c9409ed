/*
 * Draws one variant of a point-of-sale slip by overriding the section printers of _printSlip,
 * which all write through the shared Graphics __g at the running vertical position __y.
 * _printHeaderPart lays out the header: an optional barcode, the title, the company and invoice
 * lines in two columns, then reloads the document fields from the first row of __trans for later
 * sections. _printProductRow prints two lines per item. _printFooter prints the totals, the
 * payment lines in receipt mode, and the signature, remark, logo and footer text by mode. Header
 * and footer return the updated __y, while the other overrides return only the height they used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Data;

using System.Drawing;
using System.Drawing.Printing;
using System.Drawing.Imaging;

using BarcoderLib;


namespace BeltaDor
{
    public class _printSlip1004 : _printSlip
    {
        /// <summary>
        /// Turns logo printing on when the logo file exists; otherwise this constructor leaves
        /// __haveLogo as the base set it.
        /// </summary>
        public _printSlip1004()
            : base()
        {
            if (System.IO.File.Exists(__logoFileName))
            {
                __haveLogo = true;
            }
        }
        /// <summary>
        /// Prints the centred slip title. A non-empty _option._posBillType replaces the built-in
        /// Thai title, and the chosen text goes through _getResource for the selected language.
        /// Returns the height drawn, not a new __y.
        /// </summary>
        override protected float _printHeaderSlip()
        {
            string data_str = "ใบเสร็จรับเงิน/ใบกำกับภาษีอย่างย่อ";
            if (_option._posBillType.Length > 0)
            {
                data_str = _option._posBillType;
            }
            return _printSlipText(__g, __width, __width, 0, __y, _getResource(data_str, languageSelectIndex), new System.Drawing.Font(_option._fontDetailName, _option._fontDetailSize), SMLPOSControl._printSlipTextStyle.center, false);
        }

        /// <summary>
        /// Returns the updated running position __y, not a height. Each two-column row draws its
        /// left text without advancing, then adds only the right text's height, so both halves sit
        /// on one line.
        /// </summary>
        override protected float _printHeaderPart(Graphics __g)
        {
            // The barcode is printed only when a document guid was already set before this call.
            if (__docGuid.Length > 0)
            {
                System.Console.WriteLine("Barcode : " + __docGuid);
                // This gap is added before the try block, so it stays even when encoding or
                // drawing fails.
                __y += 10;
                try
                {
                    BarcodeEAN13 barcode = new BarcodeEAN13();
                    Image barImg = barcode.Encode(__docGuid, 300, 30);
                    // Centres the 300-pixel-wide image. For example, a width of 380 gives x = 40.
                    float x = (__width - 300) / 2;
                    __g.DrawImage(barImg, x, __y);
                    __y += barImg.Height + 50;
                    barImg.Dispose();
                }
                catch
                {
                }
            }
            __y += _printHeader();
            __y += _option._fontHeaderSize;
            __y += _printHeaderSlip();
            __y += _option._fontHeaderSize;
            string posHeader1 = __ltdName;
            if (_option._posHeader.Length > 0)
            {
                posHeader1 = _option._posHeader;
            }
            // Splits the slip into two columns. For example, a width of 280 puts the right column
            // at x = 140 with a width of 140.
            float posHreaderWidth = __width / 2;
            // A non-empty _option._posHeader overrides the company name. No height is added here,
            // so the next call prints on the same line.
            _printSlipText(__g, __width, __width, 0, __y, posHeader1, new System.Drawing.Font(_option._fontHeaderName, _option._fontHeaderSize), SMLPOSControl._printSlipTextStyle.Left, false);
            __y += _printSlipText(__g, posHreaderWidth, __width, posHreaderWidth, __y, "**VAT Included**", new System.Drawing.Font(_option._fontHeaderName, _option._fontHeaderSize), SMLPOSControl._printSlipTextStyle.Left, false);
            // Reads __trans.Rows[0] directly, so the transaction table must hold at least one row.
            // The same holds for every header and footer line below.
            _printSlipText(__g, __width, __width, 0, __y, "PID : " + __trans.Rows[0]["pos_id_desc"].ToString(), new System.Drawing.Font(_option._fontHeaderName, _option._fontHeaderSize), SMLPOSControl._printSlipTextStyle.Left, false);
            // The only header call with wrapping enabled, so a long invoice number can push later
            // lines down.
            __y += _printSlipText(__g, posHreaderWidth, posHreaderWidth, posHreaderWidth, __y, "Invoice No : " + __docNo, new System.Drawing.Font(_option._fontHeaderName, _option._fontHeaderSize), SMLPOSControl._printSlipTextStyle.Left, true);
            _printSlipText(__g, __width, __width, 0, __y, "พนักงาน : " + __trans.Rows[0]["cashier_name"].ToString(), new System.Drawing.Font(_option._fontHeaderName, _option._fontHeaderSize), SMLPOSControl._printSlipTextStyle.Left, false);
            // The date is formatted with the th-TH culture, so the year follows the Thai calendar.
            // The time column is appended unchanged.
            __y += _printSlipText(__g, posHreaderWidth, __width, posHreaderWidth, __y, MyLib._myGlobal._convertDateFromQuery(__trans.Rows[0][_g.d.ic_trans._doc_date].ToString()).ToString("dd/MM/yyyy", new System.Globalization.CultureInfo("th-TH")) + " " + __trans.Rows[0]["doc_time"].ToString(), new System.Drawing.Font(_option._fontHeaderName, _option._fontHeaderSize), SMLPOSControl._printSlipTextStyle.Left, false);
            __y += _printSlipText(__g, __width, __width, 0, __y, "เลขประจำตัวผู้เสียภาษีอากร : " + __ltdTax, new System.Drawing.Font(_option._fontHeaderName, _option._fontHeaderSize), SMLPOSControl._printSlipTextStyle.Left, false);
            __y += _printSlipText(__g, __width, __width, 0, __y, "ลูกค้า : " + __memberName + "(" + __cust_code + ")", new System.Drawing.Font(_option._fontHeaderName, _option._fontHeaderSize), SMLPOSControl._printSlipTextStyle.Left, false);
            __y += _option._fontHeaderSize;
            // Copies the date, number, reference and guid from the transaction row into the shared
            // fields. _printDocNoAndDocDate and the coupon query in _printFooter read these fields
            // later.
            __docDate = MyLib._myGlobal._convertDateFromQuery(__trans.Rows[0][_g.d.ic_trans._doc_date].ToString()).ToString("dd-MM-yyyy", new System.Globalization.CultureInfo("th-TH"));
            __docNo = __trans.Rows[0][_g.d.ic_trans._doc_no].ToString();
            __docRefNo = __trans.Rows[0][_g.d.ic_trans._doc_ref].ToString();
            __docGuid = __trans.Rows[0][_g.d.ic_trans._doc_no_guid].ToString().Trim();
            __y += _printHeader2();
            // The phone line is skipped when the number is empty, so no blank line is left.
            if (__customer_phone.Length > 0)
            {
                __y += _printSlipText(__g, __width, __width, 0, __y, __customer_phone, new System.Drawing.Font(_option._fontDetailName, _option._fontDetailSize), SMLPOSControl._printSlipTextStyle.Left, false);
            }
            // Right-aligned currency caption over the amount column of the item rows.
            __y += _printSlipText(__g, __width, __width, 0, __y, "BAHT", new System.Drawing.Font(_option._fontDetailName, _option._fontDetailSize), SMLPOSControl._printSlipTextStyle.Right, false);
            return __y;
        }
        /// <summary>
        /// Draws nothing and uses zero height, so this slip has no separate member row.
        /// </summary>
        override protected float _printMemberRow()
        {
            return 0;
        }

        /// <summary>
        /// Draws nothing and uses zero height; the barcode is handled in _printHeaderPart instead.
        /// </summary>
        override protected float _printBarcodeDocGUID()
        {
            return 0;
        }
        /// <summary>
        /// Line one holds the barcode and name and wraps. Line two holds price × qty and unit, with
        /// the line total right-aligned on the same y. Returns the combined height and never moves
        /// __y itself.
        /// </summary>
        override protected float _printProductRow(int row, _itemRowPrintClass item)
        {
            float __hh = 0;

            StringBuilder __itemName = new StringBuilder();
            __itemName.Append(item._barCode + " ");
            // Language index 0 uses the main name. Any other index uses the English name, or falls
            // back to the main name when the English name is empty.
            if (languageSelectIndex == 0)
            {
                __itemName.Append(item._itemName);
            }
            else
            {
                string __nameEng = item._itemNameEnglish;
                if (__nameEng.Length > 0)
                {
                    __itemName.Append(__nameEng);
                }
                else
                {
                    __itemName.Append(item._itemName);
                }
            }
            // A unit price suffix is added only when the default price is non-zero and differs
            // from the line total. For example, a default of 50 on a line totalling 100 appends "
            // @50" in _formatNumber1.
            if ((item._priceDefault != item._sumAmount) && (item._priceDefault != 0))
            {
                __itemName.Append(" @" + item._priceDefault.ToString(_formatNumber1));
            }

            float __hh1 = this._printSlipText(__g, __width, __width, 0, __y + __hh, __itemName.ToString(), new System.Drawing.Font(_option._fontDetailName, _option._fontDetailSize), SMLPOSControl._printSlipTextStyle.Left, true);
            __hh += __hh1;
            string __unitName = item._unitName;
            // The English unit name is used only for a non-default language and only when it is
            // non-empty.
            if ((languageSelectIndex > 0) && (item._unitNameEn.Length > 0))
            {
                __unitName = item._unitNameEn;
            }
            // Whole quantities use _formatNumber2 and fractional ones use _formatNumber1. For
            // example, 2 fails Math.Round's inequality test, so it takes _formatNumber2, while 1.5
            // takes _formatNumber1.
            string __qty = (item._qty == Math.Round(item._qty, 0)) ? __qty = item._qty.ToString(_formatNumber2) : __qty = item._qty.ToString(_formatNumber1);
            StringBuilder __leftText = new StringBuilder();
            // The discount text is added only when the discount amount is non-zero.
            __leftText.Append(item._price.ToString(_formatNumber1) + " X " + __qty + " " + __unitName + ((item._discountAmount != 0) ? " ลด " + item._discountAmount.ToString(_formatNumber1) : ""));
            float __hh2 = this._printSlipText(__g, __width, __width, 0, __y + __hh, __leftText.ToString(), new System.Drawing.Font(_option._fontDetailName, _option._fontDetailSize), SMLPOSControl._printSlipTextStyle.Left, false);
            // Slightly narrower area than the text line, which pulls the right-aligned total in
            // from the edge. This call's height is ignored because it shares the line.
            this._printSlipText(__g, __width - 15, __width - 10, 0, __y + __hh, item._sumAmount.ToString(_formatNumber1), new System.Drawing.Font(_option._fontDetailName, _option._fontDetailSize), SMLPOSControl._printSlipTextStyle.Right, false);
            // When tax detail is enabled, the item's extra word is right-aligned on the same line
            // as the total.
            if (_option._showTaxDetail)
            {
                this._printSlipText(__g, __width, __width, 0, __y + __hh, item._extraWord, new System.Drawing.Font(_option._fontDetailName, _option._fontDetailSize), SMLPOSControl._printSlipTextStyle.Right, false);
            }
            __hh += __hh2;
            return __hh;
        }
        /// <summary>
        /// Stacks the document number line above the date line. The date line uses __docDate as set
        /// in _printHeaderPart, joined to the time by "@".
        /// </summary>
        override protected float _printDocNoAndDocDate()
        {
            float __hh = 0;
            string __docNoStr = _getResource("เลขที่", languageSelectIndex) + ":" + __docNo;

            string __docDateStr = _getResource("วันที่", languageSelectIndex) + ":" + __docDate + "@" + __trans.Rows[0][_g.d.ic_trans._doc_time].ToString();
            __hh += _printSlipText(__g, __width, __width, 0, __y + __hh, __docNoStr, new System.Drawing.Font(_option._fontDetailName, _option._fontDetailSize), SMLPOSControl._printSlipTextStyle.Left, false);
            __hh += _printSlipText(__g, __width, __width, 0, __y + __hh, __docDateStr, new System.Drawing.Font(_option._fontDetailName, _option._fontDetailSize), SMLPOSControl._printSlipTextStyle.Left, false);

            return __hh;
        }

        override protected float _printPOSMachineID()
        {
            return _printSlipText(__g, __width, __width, 0, __y, _getResource("เลขเครื่อง", languageSelectIndex) + " : " + __trans.Rows[0]["pos_id_desc"].ToString(), new System.Drawing.Font(_option._fontDetailName, _option._fontDetailSize), SMLPOSControl._printSlipTextStyle.Left, false);
        }

        /// <summary>
        /// Prints the first space-separated word of cashier_name, for example "C01" from "C01
        /// Somchai". The empty catch leaves the code blank when the column or row is missing.
        /// </summary>
        override protected float _printCashier()
        {
            string __cashierCode = "";
            try
            {
                __cashierCode = __trans.Rows[0]["cashier_name"].ToString().Split(' ')[0].ToString().Trim();
            }
            catch
            {

            }
            // In this mode the cashier code column replaces the name-derived value.
            if (mode == _printSlipMode.ใบกำกับภาษีอย่างเต็ม)
            {
                __cashierCode = __trans.Rows[0][_g.d.ic_trans._cashier_code].ToString();
            }
            return _printSlipText(__g, __width, __width, 0, __y, _getResource("พนักงาน", languageSelectIndex) + " : " + __cashierCode, new System.Drawing.Font(_option._fontDetailName, _option._fontDetailSize), SMLPOSControl._printSlipTextStyle.Left, false);
        }
        /// <summary>
        /// Returns the running __y. The order of output is deposits, an optional bold total with
        /// the amount in words, the summary block, payments in receipt mode, a separator, and then
        /// mode-specific closing lines.
        /// </summary>
        override protected float _printFooter(Graphics __g)
        {
            decimal totalDiscount = MyLib._myGlobal._decimalPhase(__trans.Rows[0][_g.d.ic_trans._total_discount].ToString());
            decimal __totalServiceCharge = MyLib._myGlobal._decimalPhase(__trans.Rows[0][_g.d.ic_trans._total_service_charge].ToString());
            // Also stored in the shared __totalAmount, which the bold total and the amount in
            // words use.
            __totalAmount = MyLib._myGlobal._decimalPhase(__trans.Rows[0][_g.d.ic_trans._total_amount].ToString());

            // Deposit lines appear only for a positive deposit total. The loop tests for a null
            // detail table itself, so a null table prints only the caption.
            if (__totalAdvanceMoney > 0)
            {
                __y += _printSlipText(__g, __width, __width, 0, __y, "เงินมัดจำ", new System.Drawing.Font(_option._fontDetailName, _option._fontDetailSize), SMLPOSControl._printSlipTextStyle.Left, false);

                for (int __ii = 0; __advanceMoneyDetail != null && __ii < __advanceMoneyDetail.Rows.Count; __ii++)
                {
                    // Builds the left text from the transaction number and reference date, for
                    // example "R001:05-03-2567" with th-TH years.
                    string __str1 = string.Format("{0}:{1}", __advanceMoneyDetail.Rows[__ii][_g.d.cb_trans_detail._trans_number].ToString(), MyLib._myGlobal._convertDateFromQuery(__advanceMoneyDetail.Rows[__ii][_g.d.cb_trans_detail._doc_date_ref].ToString()).ToString("dd-MM-yyyy", new System.Globalization.CultureInfo("th-TH")));
                    decimal __amount1 = MyLib._myGlobal._decimalPhase(__advanceMoneyDetail.Rows[__ii][_g.d.cb_trans_detail._amount].ToString());
                    this._printSlipText(__g, __width, __width, 0, __y, __str1, new System.Drawing.Font(_option._fontDetailName, _option._fontDetailSize), SMLPOSControl._printSlipTextStyle.Left, false);
                    __y += _printSlipText(__g, __width, __width, 0, __y, __amount1.ToString(_formatNumber1), new System.Drawing.Font(_option._fontDetailName, _option._fontDetailSize), SMLPOSControl._printSlipTextStyle.Right, false);

                }
            }
            decimal __totalBeforeVat = MyLib._myGlobal._decimalPhase(__trans.Rows[0][_g.d.ic_trans._total_before_vat].ToString());
            decimal __totalExceptVat = MyLib._myGlobal._decimalPhase(__trans.Rows[0][_g.d.ic_trans._total_except_vat].ToString());
            decimal __totalVatValue = MyLib._myGlobal._decimalPhase(__trans.Rows[0][_g.d.ic_trans._total_vat_value].ToString());
            decimal __vatRate = MyLib._myGlobal._decimalPhase(__trans.Rows[0][_g.d.ic_trans._vat_rate].ToString());
            decimal __totalValue = MyLib._myGlobal._decimalPhase(__trans.Rows[0][_g.d.ic_trans._total_value].ToString());
            decimal __totalDiscount = MyLib._myGlobal._decimalPhase(__trans.Rows[0][_g.d.ic_trans._total_discount].ToString());
            decimal __totalNetAmount = MyLib._myGlobal._decimalPhase(__trans.Rows[0][_g.d.ic_trans._total_amount].ToString());
            // Full tax-invoice mode adds a bold grand total, the total spelled out by
            // _moneyToText, and a separator line.
            if (mode == _printSlipMode.ใบกำกับภาษีอย่างเต็ม)
            {
                _printSlipText(__g, __width, __width, 0, __y, _getResource("รวมเงิน", languageSelectIndex), new System.Drawing.Font(_option._fontDetailName, _option._fontDetailSize, FontStyle.Bold), SMLPOSControl._printSlipTextStyle.Left, false);
                __y += _printSlipText(__g, __width, __width, 0, __y, __totalAmount.ToString(_formatNumber1), new System.Drawing.Font(_option._fontDetailName, _option._fontDetailSize, FontStyle.Bold), SMLPOSControl._printSlipTextStyle.Right, false);
                SMLReport._formReport._moneyToText __moneyClass = new SMLReport._formReport._moneyToText();
                __y += _printSlipText(__g, __width, __width, 0, __y, __moneyClass._toText(__totalAmount), new System.Drawing.Font(_option._fontDetailName, _option._fontDetailSize), SMLPOSControl._printSlipTextStyle.Left, false);
                __y += _printSlipLine(__g, __width, __y);
            }

            // Labels are indented 40 pixels and values are right-aligned on the same line. Only
            // the value's height advances __y.
            float __functionLeft = 40;
            _printSlipText(__g, __width, __width, __functionLeft, __y, "Sub Total", new System.Drawing.Font(_option._fontDetailName, _option._fontDetailSize), SMLPOSControl._printSlipTextStyle.Left, false);
            __y += _printSlipText(__g, __width, __width, 0, __y, __totalValue.ToString(_formatNumber1), new System.Drawing.Font(_option._fontDetailName, _option._fontDetailSize), SMLPOSControl._printSlipTextStyle.Right, false);
            _printSlipText(__g, __width, __width, __functionLeft, __y, "ToTal Discount", new System.Drawing.Font(_option._fontDetailName, _option._fontDetailSize), SMLPOSControl._printSlipTextStyle.Left, false);
            __y += _printSlipText(__g, __width, __width, 0, __y, __totalDiscount.ToString(_formatNumber1), new System.Drawing.Font(_option._fontDetailName, _option._fontDetailSize), SMLPOSControl._printSlipTextStyle.Right, false);
            _printSlipText(__g, __width, __width, __functionLeft, __y, "TOTAL ", new System.Drawing.Font(_option._fontDetailName, _option._fontDetailSize), SMLPOSControl._printSlipTextStyle.Left, false);
            __y += _printSlipText(__g, __width, __width, 0, __y, __totalNetAmount.ToString(_formatNumber1), new System.Drawing.Font(_option._fontDetailName, _option._fontDetailSize), SMLPOSControl._printSlipTextStyle.Right, false);
            _printSlipText(__g, __width, __width, __functionLeft, __y, "VATable ", new System.Drawing.Font(_option._fontDetailName, _option._fontDetailSize), SMLPOSControl._printSlipTextStyle.Left, false);
            __y += _printSlipText(__g, __width, __width, 0, __y, __totalNetAmount.ToString(_formatNumber1), new System.Drawing.Font(_option._fontDetailName, _option._fontDetailSize), SMLPOSControl._printSlipTextStyle.Right, false);
            _printSlipText(__g, __width, __width, __functionLeft, __y, "VAT " + __vatRate.ToString() + "%", new System.Drawing.Font(_option._fontDetailName, _option._fontDetailSize), SMLPOSControl._printSlipTextStyle.Left, false);
            __y += _printSlipText(__g, __width, __width, 0, __y, __totalVatValue.ToString(_formatNumber1), new System.Drawing.Font(_option._fontDetailName, _option._fontDetailSize), SMLPOSControl._printSlipTextStyle.Right, false);
            _printSlipText(__g, __width, __width, __functionLeft, __y, "Total Item", new System.Drawing.Font(_option._fontDetailName, _option._fontDetailSize), SMLPOSControl._printSlipTextStyle.Left, false);
            __y += _printSlipText(__g, __width, __width, 0, __y, __itemQtyCount.ToString(_formatNumber1), new System.Drawing.Font(_option._fontDetailName, _option._fontDetailSize), SMLPOSControl._printSlipTextStyle.Right, false);

            decimal __totalReceiveAmount = 0;
            // Payment lines print only in this mode. __totalReceiveAmount sums the card and cash
            // amounts; coupon lines are printed but not added to it.
            if (this.mode == _printSlipMode.ใบเสร็จรับเงิน)
            {


                if (__creditCardDetail != null)
                {
                    for (int __ii = 0; __ii < __creditCardDetail.Rows.Count; __ii++)
                    {
                        decimal __sumAmount = MyLib._myGlobal._decimalPhase(__creditCardDetail.Rows[__ii][_g.d.cb_trans_detail._sum_amount].ToString());
                        decimal __charge = MyLib._myGlobal._decimalPhase(__creditCardDetail.Rows[__ii][_g.d.cb_trans_detail._charge].ToString());
                        // Card rows with a zero amount are skipped entirely.
                        if (__sumAmount != 0)
                        {
                            string __creditbankname = __creditCardDetail.Rows[__ii][_g.d.cb_trans_detail._credit_card_type].ToString();
                            string __creditcardno = __creditCardDetail.Rows[__ii][_g.d.cb_trans_detail._trans_number].ToString();
                            // Masks every character except the last three. For example,
                            // "1234567890" becomes "XXXXXXX890". A number of three characters or
                            // fewer prints unchanged.
                            for (int __iii = 0; __iii < __creditcardno.Length - 3; __iii++)
                                __creditcardno = __creditcardno.Remove(__iii, 1).Insert(__iii, "X");
                            _printSlipText(__g, __width, __width, 0, __y, __creditcardno, new System.Drawing.Font(_option._fontDetailName, _option._fontDetailSize), SMLPOSControl._printSlipTextStyle.Left, false);
                            __y += _printSlipText(__g, __width, __width, 0, __y, __sumAmount.ToString(_formatNumber1), new System.Drawing.Font(_option._fontDetailName, _option._fontDetailSize), SMLPOSControl._printSlipTextStyle.Right, false);
                            __totalReceiveAmount += __sumAmount;
                        }
                    }
                }
                if (__payCoupon > 0)
                {
                    // Reads this document's coupon payments from cb_trans_detail. Single quotes in
                    // the document number are doubled so that the value stays inside the SQL
                    // string literal.
                    string __couponSql = "select " + _g.d.cb_trans_detail._trans_number + "," + _g.d.cb_trans_detail._amount + " from " + _g.d.cb_trans_detail._table + " where " + _g.d.cb_trans_detail._doc_no + "='" + __docNo.ToString().Replace("'", "''") + "' and " + _g.d.cb_trans_detail._doc_type + "=9 and " + _g.d.cb_trans_detail._trans_flag + "=44";
                    MyLib._myFrameWork __myFrameWork = new MyLib._myFrameWork();
                    // The query runs once for each slip printed, and only when the coupon payment
                    // is positive.
                    DataTable __dataTableCoupon = __myFrameWork._queryShort(__couponSql).Tables[0];
                    for (int __rowCoupon = 0; __rowCoupon < __dataTableCoupon.Rows.Count; __rowCoupon++)
                    {
                        string __couponNumber = __dataTableCoupon.Rows[__rowCoupon][_g.d.cb_trans_detail._trans_number].ToString();
                        decimal __sumAmount = MyLib._myGlobal._decimalPhase(__dataTableCoupon.Rows[__rowCoupon][_g.d.cb_trans_detail._amount].ToString());
                        _printSlipText(__g, __width, __width, 0, __y, "Gift Voucher " + __couponNumber, new System.Drawing.Font(_option._fontDetailName, _option._fontDetailSize), SMLPOSControl._printSlipTextStyle.Left, false);
                        __y += _printSlipText(__g, __width, __width, 0, __y, __sumAmount.ToString(_formatNumber1), new System.Drawing.Font(_option._fontDetailName, _option._fontDetailSize), SMLPOSControl._printSlipTextStyle.Right, false);
                    }
                }

                if (__payCash > 0)
                {
                    _printSlipText(__g, __width, __width, 0, __y, "Cash", new System.Drawing.Font(_option._fontDetailName, _option._fontDetailSize), SMLPOSControl._printSlipTextStyle.Left, false);
                    __y += _printSlipText(__g, __width, __width, 0, __y, this.__payCash.ToString(_formatNumber1), new System.Drawing.Font(_option._fontDetailName, _option._fontDetailSize), SMLPOSControl._printSlipTextStyle.Right, false);
                    __totalReceiveAmount += __payCash;
                }
                StringBuilder __stringReceive = new StringBuilder();
                // __moneyChange is printed as given and is not recomputed from the amounts
                // received.
                __stringReceive.Append("Receive " + __totalReceiveAmount.ToString(_formatNumber1) + " Change " + __moneyChange.ToString(_formatNumber1));
                __y += _printSlipText(__g, __width, __width, 0, __y, __stringReceive.ToString(), new System.Drawing.Font(_option._fontDetailName, _option._fontDetailSize), SMLPOSControl._printSlipTextStyle.Left, false);

            }

            __y += 30;
            __y += _printSlipLine(__g, __width, __y);

            String __saleCode = __trans.Rows[0][_g.d.ic_trans._sale_code].ToString();
            String __cashierName = __trans.Rows[0][_g.d.ic_trans._cashier_code].ToString();

            if (mode == _printSlipMode.ใบกำกับภาษีอย่างเต็ม)
            {
                __y += 15;
                // Dotted signature line for the receiver, followed by the sale code.
                __y += _printSlipText(__g, __width, __width, 0, __y, _getResource("ผู้รับเงิน", languageSelectIndex) + "................................................................" + __saleCode, new System.Drawing.Font(_option._fontDetailName, _option._fontDetailSize), SMLPOSControl._printSlipTextStyle.Left, false);
                // The remark block, with 15-pixel gaps around it, appears only when the remark is
                // non-empty. The remark text wraps.
                if (__trans.Rows[0][_g.d.ic_trans._remark].ToString().Length > 0)
                {
                    __y += 15;
                    __y += _printSlipText(__g, __width, __width, 0, __y, _getResource("หมายเหตุ", languageSelectIndex) + " ", new System.Drawing.Font(_option._fontDetailName, _option._fontDetailSize), SMLPOSControl._printSlipTextStyle.Left, false);
                    __y += _printSlipText(__g, __width, __width, 0, __y, __trans.Rows[0][_g.d.ic_trans._remark].ToString(), new System.Drawing.Font(_option._fontDetailName, _option._fontDetailSize), SMLPOSControl._printSlipTextStyle.Left, true);
                    __y += 15;
                }
            }

            if (mode == _printSlipMode.ใบเสร็จรับเงิน)
            {
                // The footer logo path is passed through _posPath._local before the existence
                // check.
                string logopath = _posPath._local(@"c:\telrerio\logoposfooter.jpg");
                if (System.IO.File.Exists(logopath))
                {
                    Image imgSource = Image.FromFile(logopath);
                    // Scales the image to the slip width. For example, a width of 280 and an image
                    // 560 wide give 0.5, so it is drawn 280 wide and at half height.
                    float resizePercent = (__width / imgSource.Width);
                    // __y is truncated to a whole pixel for the image's top edge.
                    __g.DrawImage(imgSource, 0, (float)(int)__y, imgSource.Width * resizePercent, imgSource.Height * resizePercent);
                    __y += imgSource.Height * resizePercent + 10;
                }

                // The footer text follows the logo and appears only in receipt mode.
                __y += _printPOSFooterBill();
            }


            return __y;
        }

        /// <summary>
        /// A footer that is empty or only whitespace takes zero height; otherwise it is centred in
        /// the footer font.
        /// </summary>
        override protected float _printPOSFooterBill()
        {
            if (_option._posFooter.Trim().Length > 0)
            {
                return _printSlipText(__g, __width, __width, 0, __y, _option._posFooter, new System.Drawing.Font(_option._fontFooterName, _option._fontFooterSize), SMLPOSControl._printSlipTextStyle.center, false);
            }
            else
            {
                return 0;
            }
        }

    }
}
