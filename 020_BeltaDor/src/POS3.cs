/*
 * Lays out two variants of a printed POS slip as subclasses of _printSlip. Each override draws one
 * section with _printSlipText and _printSlipLine, reading header values from row 0 of __trans plus
 * several detail tables. Most overrides draw at the shared vertical position __y and return the
 * space they used without moving __y; _printFooter instead advances __y itself as it goes and
 * returns the new __y. The value of mode (ใบเสร็จรับเงิน or ใบกำกับภาษีอย่างเต็ม) decides which
 * footer blocks appear. languageSelectIndex picks between the primary labels and the English names
 * and unit names where those are filled in.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Globalization;
using System.Windows.Forms;
using SMLReport._formReport;
using SMLPOSControl;

using MyLib;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections;


namespace BeltaDor
{
    /// <summary>
    /// Slip layout that puts document number, date and time on one line, and machine ID and cashier
    /// on the next. Product rows are quantity, name, amount.
    /// </summary>
    public class _printSlip1005 : _printSlip
    {
        /// <summary>
        /// A logo is printed only when the file named by __logoFileName exists when the slip object
        /// is built.
        /// </summary>
        public _printSlip1005()
        {
            if (File.Exists(__logoFileName))
                __haveLogo = true;
        }
        /// <summary>
        /// Prints the cashier inside this header block, which is why _printCashier returns zero in
        /// this class.
        /// </summary>
        protected override float _printPOSMachineID()
        {
            float y = 0f;
            // Document time is read from __trans row 0, so the transaction table must hold at
            // least one row before this runs.
            string __pos_id = _getResource("เลขที่", languageSelectIndex) + ":" + __docNo + " " + _getResource("วันที่", languageSelectIndex) + ":" + __docDate + "@"
                            + __trans.Rows[0][_g.d.ic_trans._doc_time].ToString();
            y += _printSlipText(__g, __width, __width, 0f, y + __y, __pos_id, new Font(_option._fontDetailName, _option._fontDetailSize));
            // The result is not added to y, so the machine ID and the right-aligned cashier below
            // share one line.
            _printSlipText(__g, __width, __width, 0f, y + __y, _getResource("เลขเครื่อง", languageSelectIndex) + " : " + __trans.Rows[0]["pos_id_desc"].ToString(), new Font(_option._fontDetailName, _option._fontDetailSize));
            string __cashier = "";
            // If the cashier_name column is missing or the lookup throws, the cashier text stays
            // empty rather than failing the print. Only the first space-separated word of the name
            // is kept.
            try
            {
                __cashier = __trans.Rows[0]["cashier_name"].ToString().Split(' ')[0].ToString().Trim();
            }
            catch
            {
            }
            // On a full tax invoice the cashier code replaces the name.
            if (mode == _printSlipMode.ใบกำกับภาษีอย่างเต็ม)
            {
                __cashier = __trans.Rows[0][_g.d.ic_trans._cashier_code].ToString();
            }
            // Only this call's advance is added, so the returned height covers the document line
            // plus the shared machine/cashier line.
            y += _printSlipText(__g, __width, __width, 0f, y + __y, _getResource("พนักงาน", languageSelectIndex) + " : " + __cashier, new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.Right);
            return y;
        }
        protected override float _printHeader2()
        {
            return base._printHeader2();
        }
        /// <summary>
        /// Returns zero because the cashier was already printed by _printPOSMachineID.
        /// </summary>
        protected override float _printCashier()
        {
            return 0f;
        }
        /// <summary>
        /// Quantity sits at the left, the name starts at x=75 and the amount is right-aligned, all
        /// on the same line.
        /// </summary>
        protected override float _printProductRow(int row, _itemRowPrintClass item)
        {
            float y = 0f;
            System.Text.StringBuilder __stringMoreLine = new System.Text.StringBuilder();
            
            
            // ชื่อสินค้า ย่อหน้า 2 บรรทัด
            string __qtyStr = (item._qty == Math.Round(item._qty, 0)) ? item._qty.ToString(_formatNumber2) : item._qty.ToString(_formatNumber1);
            
            // The quantity's advance is not added to y. The name's advance alone decides the row
            // height.
            float __x = _printSlipText(__g, 55, 55, 0f, __y, __qtyStr, new Font(_option._fontDetailName, _option._fontDetailSize));
            if (this.languageSelectIndex == 0)
                __stringMoreLine.Append(item._itemName);
            else
            {
                // Falls back to the primary name when the English name is empty.
                string __name = item._itemNameEnglish;
                if (__name.Length > 0)
                    __stringMoreLine.Append(__name);
                else
                    __stringMoreLine.Append(item._itemName);
            }

            // Without a member code the name is limited to 80% of the slip width; with one it gets
            // the full width.
            float __xx = _printSlipText(__g, __width, (__memberCode.Trim().Length == 0) ? __width * 0.8f : __width, 75f, __y + y, __stringMoreLine.ToString(), new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.Left, true);
            _printSlipText(__g, __width - 15f, __width - 10f, 0f, __y + y, item._sumAmount.ToString(_formatNumber1), new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.Right);
            // Only the name's height moves y, because the quantity and amount are drawn on the
            // name's first line.
            y += __xx;
            return y;

        }
        /// <summary>
        /// Returns zero so no tax description block is printed by this layout.
        /// </summary>
        protected override float _printTaxDescription()
        {
            return 0f;
        }
        /// <summary>
        /// Runs top to bottom, adding each printed line's advance directly to __y. It returns the
        /// final __y, not a height.
        /// </summary>
        protected override float _printFooter(Graphics __g)
        {
            decimal __discount = _myGlobal._decimalPhase(__trans.Rows[0][_g.d.ic_trans._total_discount].ToString());
            decimal __serviceCharge = _myGlobal._decimalPhase(__trans.Rows[0][_g.d.ic_trans._total_service_charge].ToString());
            // __totalAmount is reloaded here so the later rounding adjustment starts from the
            // stored total.
            __totalAmount = _myGlobal._decimalPhase(__trans.Rows[0][_g.d.ic_trans._total_amount].ToString());


            // เส้นขีดสุดท้าย
            __y += _printSlipLine(__g, __width, __y);

            // _printFooterTotalItemLine draws at __y but does not move it, so its returned height
            // is added here.
            __y += (_printFooterTotalItemLine());
            __y += _printSlipLine(__g, __width, __y);
            // Group discounts and service charge are printed only in the _isVersionTomYumGoong
            // build.
            if (_myGlobal._isVersionTomYumGoong)
            {
                float y = 0f;
                // หาส่วนลดแบบเป็นกรุ๊ป
                if (_option._tableDiscountGroupIndex != -1 && dataList.Count > _option._tableDiscountGroupIndex)
                {
                    DataTable __discountTable = ((DataSet)dataList[_option._tableDiscountGroupIndex]).Tables[0];
                    // First pass prints every group's amount, whether or not a discount applies.
                    for (int row = 0; row < __discountTable.Rows.Count; row++)
                    {
                        string __name = __discountTable.Rows[row][_g.d.ic_discount_group._name_1].ToString();
                        decimal __amount = _myGlobal._decimalPhase(__discountTable.Rows[row][_g.d.ic_trans_discount_group._group_amount].ToString());


                        y = _printSlipText(__g, __width, __width, 0f, __y, _getResource(__name, languageSelectIndex), new Font(_option._fontDetailName, _option._fontDetailSize));
                        _printSlipText(__g, __width, __width, 0f, __y, __amount.ToString(_formatNumber1), new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.Right);
                        __y += y;

                    }
                    // Second pass prints a discount line only for groups whose discount amount is
                    // above zero.
                    for (int row = 0; row < __discountTable.Rows.Count; row++)
                    {
                        decimal __discountAmount = _myGlobal._decimalPhase(__discountTable.Rows[row][_g.d.ic_trans_discount_group._discount_amount].ToString());
                        if (__discountAmount > 0)
                        {
                            // Builds "ส่วนลด" + group name + " " + discount word.
                            string __printDiscourt = string.Format("{2}{1} {0}", __discountTable.Rows[row][_g.d.ic_trans_discount_group._discount_word].ToString(), __discountTable.Rows[row][_g.d.ic_discount_group._name_1].ToString(), "ส่วนลด");
                            // For language 1 with a non-empty name_2 the order becomes word, name,
                            // "Discount". For example, word "10%" and name_2 "Food" give "10% Food
                            // Discount".
                            if (this.languageSelectIndex == 1)
                            {
                                if (__discountTable.Rows[row][_g.d.ic_discount_group._name_2].ToString().Length > 0)
                                {
                                    __printDiscourt = string.Format("{0} {1} {2}", __discountTable.Rows[row][_g.d.ic_trans_discount_group._discount_word].ToString(), __discountTable.Rows[row][_g.d.ic_discount_group._name_2].ToString(), "Discount");
                                }
                            }
                            y = _printSlipText(__g, __width, __width, 0f, __y, __printDiscourt, new Font(_option._fontDetailName, _option._fontDetailSize));
                            _printSlipText(__g, __width, __width, 0f, __y, __discountAmount.ToString(_formatNumber1), new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.Right);
                            __y += y;
                        }
                    }
                }
                // The service charge word is appended only when it contains "%". So "10%" is shown
                // next to the label, while a plain amount word is dropped.
                if (__serviceCharge > 0)
                {
                    string __serviceChargeWord = __trans.Rows[0][_g.d.ic_trans._service_charge_word].ToString();
                    y = _printSlipText(__g, __width, __width, 0f, __y, _getResource("Service Charge", languageSelectIndex) + " " + ((__serviceChargeWord.IndexOf("%") != -1) ? __serviceChargeWord : ""), new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.Left);
                    _printSlipText(__g, __width, __width, 0f, __y, __serviceCharge.ToString(_formatNumber1), new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.Right);
                    __y += y;
                }
            }

            // Lists each advance payment under one heading. When __advanceMoneyDetail is null only
            // the heading appears.
            if (__totalAdvanceMoney > 0)
            {
                __y += _printSlipText(__g, __width, __width, 0f, __y, "เงินมัดจำ", new Font(_option._fontDetailName, _option._fontDetailSize));
                for (int i = 0; __advanceMoneyDetail != null && i < __advanceMoneyDetail.Rows.Count; i++)
                {
                    // The reference date is formatted with th-TH, whose default calendar is the
                    // Thai Buddhist one, so the year is shown in Buddhist Era.
                    string __transNumber = string.Format("{0}:{1}", __advanceMoneyDetail.Rows[i][_g.d.cb_trans_detail._trans_number].ToString(), _myGlobal._convertDateFromQuery(__advanceMoneyDetail.Rows[i][_g.d.cb_trans_detail._doc_date_ref].ToString()).ToString("dd-MM-yyyy", new CultureInfo("th-TH")));
                    decimal __advance = _myGlobal._decimalPhase(__advanceMoneyDetail.Rows[i][_g.d.cb_trans_detail._amount].ToString());
                    _printSlipText(__g, __width, __width, 0f, __y, __transNumber, new Font(_option._fontDetailName, _option._fontDetailSize));
                    __y += _printSlipText(__g, __width, __width, 0f, __y, __advance.ToString(_formatNumber1), new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.Right);
                }
            }
            // A nonzero rounding difference is printed, added to __saveAmount and subtracted from
            // __totalAmount before the grand total is drawn. For example, a total of 100.25 with a
            // difference of 0.25 prints 100.00.
            if (this.__diff_amount != 0M)
            {
                this._printSlipText(this.__g, (float)this.__width, (float)this.__width, 0f, (float)this.__y, this._getResource("ผลต่างการปัดเศษ", this.languageSelectIndex), new Font(this._option._fontDetailName, (float)this._option._fontDetailSize), _printSlipTextStyle.Left);
                this.__y += this._printSlipText(this.__g, (float)this.__width, (float)this.__width, 0f, (float)this.__y, this.__diff_amount.ToString(this._formatNumber1), new Font(this._option._fontDetailName, (float)this._option._fontDetailSize), _printSlipTextStyle.Right);
                this.__saveAmount += this.__diff_amount;
                this.__totalAmount += this.__diff_amount * -1M;
            }
            __beforeVatAmount = _myGlobal._decimalPhase(__trans.Rows[0][_g.d.ic_trans._total_before_vat].ToString());
            __exceptVatAmount = _myGlobal._decimalPhase(__trans.Rows[0][_g.d.ic_trans._total_except_vat].ToString());
            __vatAmount = _myGlobal._decimalPhase(__trans.Rows[0][_g.d.ic_trans._total_vat_value].ToString());
            __vatRate = _myGlobal._decimalPhase(__trans.Rows[0][_g.d.ic_trans._vat_rate].ToString());
            // Same rule as quantities: a whole-number rate uses _formatNumber2 and a fractional
            // rate uses _formatNumber1.
            String strVatRate = (__vatRate == Math.Round(__vatRate, 0)) ? __vatRate.ToString(_formatNumber2) : __vatRate.ToString(_formatNumber1);
            _printSlipText(__g, __width, __width, 0f, __y, _getResource("ภาษีมูลค่าเพิ่ม", languageSelectIndex) + " : " + strVatRate + "%", new Font(_option._fontDetailName, _option._fontDetailSize));
            __y += _printSlipText(__g, __width, __width, 0f, __y, __vatAmount.ToString(_formatNumber1), new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.Right);

            __y += _printSlipLine(__g, __width, __y);
            // ราคาสินค้ารวม 
            _printSlipText(__g, __width, __width, 0f, __y, _getResource("รวมทั้งสิ้น", languageSelectIndex), new Font(_option._fontDetailName, _option._fontDetailSize, FontStyle.Bold));
            // Label and amount share one line; only the amount's advance moves __y.
            __y += _printSlipText(__g, __width, __width, 0f, __y, __totalAmount.ToString(_formatNumber1), new Font(_option._fontDetailName, _option._fontDetailSize, FontStyle.Bold), _printSlipTextStyle.Right);

            __y += _printSlipLine(__g, __width, __y);
            // A full tax invoice repeats the total and spells it out in words.
            if (mode == _printSlipMode.ใบกำกับภาษีอย่างเต็ม)
            {
                _printSlipText(__g, __width, __width, 0f, __y, _getResource("รวมเงิน", languageSelectIndex), new Font(_option._fontDetailName, _option._fontDetailSize, FontStyle.Bold));
                __y += _printSlipText(__g, __width, __width, 0f, __y, __totalAmount.ToString(_formatNumber1), new Font(_option._fontDetailName, _option._fontDetailSize, FontStyle.Bold), _printSlipTextStyle.Right);
                _moneyToText __convertMoney = new _moneyToText();
                // Language 1 passes the total as a string to _convertNumToDolla; any other
                // language passes the decimal to _toText.
                __y += _printSlipText(__g, __width, __width, 0f, __y, (this.languageSelectIndex == 1) ? __convertMoney._convertNumToDolla(__totalAmount.ToString()) : __convertMoney._toText(__totalAmount), new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.Left);

                __y += _printSlipLine(__g, __width, __y);
            }
            // Payment details, table orders and member points are printed only on a receipt.
            if (mode == _printSlipMode.ใบเสร็จรับเงิน)
            {

                // Adds a fixed 30-unit gap before the payment lines.
                __y += 30;
                decimal __totalCreditCard = 0;
                if (__creditCardDetail != null)
                {
                    for (int i = 0; i < __creditCardDetail.Rows.Count; i++)
                    {
                        decimal __creditAmount = _myGlobal._decimalPhase(__creditCardDetail.Rows[i][_g.d.cb_trans_detail._sum_amount].ToString());
                        decimal __creditCardCharge = _myGlobal._decimalPhase(__creditCardDetail.Rows[i][_g.d.cb_trans_detail._charge].ToString());
                        // Card rows with a zero amount are skipped entirely, including their
                        // charge and approval lines.
                        if (__creditAmount != 0)
                        {
                            string __creditCardType = __creditCardDetail.Rows[i][_g.d.cb_trans_detail._credit_card_type].ToString();
                            string __creditCardNo = __creditCardDetail.Rows[i][_g.d.cb_trans_detail._trans_number].ToString();

                            // เลขที่บัตรเครดิต
                            for (int __j = 0; __j < __creditCardNo.Length - 4; __j++)
                            {
                                __creditCardNo = __creditCardNo.Remove(__j, 1);
                                __creditCardNo = __creditCardNo.Insert(__j, "*");
                            }
                            _printSlipText(__g, __width, __width, 0f, __y, __creditCardType + " " + __creditCardNo, new Font(_option._fontDetailName, _option._fontDetailSize));
                            __y += _printSlipText(__g, __width, __width, 0f, __y, __creditAmount.ToString(_formatNumber1), new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.Right);
                            // Running card total, used below to derive the cash balance.
                            __totalCreditCard += __creditAmount;

                            // พิมพ์ค่าบริการ credit ที่จ่ายเพิ่ม
                            if (__creditCardCharge != 0M)
                            {
                                // Charge and approval lines are indented by 10 and printed only
                                // for cards that were printed above.
                                __y += _printSlipText(__g, __width, __width, 10f, __y, _getResource("Charge", languageSelectIndex) + " : " + __creditCardCharge.ToString(_formatNumber1) + " " + _getResource("บาท", languageSelectIndex), new Font(_option._fontDetailName, _option._fontDetailSize, FontStyle.Italic));
                            }

                            // approval number
                            string __approveNumber = __creditCardDetail.Rows[i][_g.d.cb_trans_detail._no_approved].ToString();
                            __y += _printSlipText(__g, __width, __width, 10f, __y, _getResource("Approval", languageSelectIndex) + " : " + __approveNumber, new Font(_option._fontDetailName, _option._fontDetailSize, FontStyle.Italic));

                        }
                    }
                }

                // The cash block appears only when some cash was paid.
                if (__payCash != 0)
                {
                    //  ชำระด้วยเงินสด
                    if (__totalCreditCard > 0)
                    {
                        decimal __cashBalance = __totalAmount - __totalCreditCard;
                        string __cashWord = "ยอดเงินสด";
                        if (languageSelectIndex == 1)
                            __cashWord = "Cash Balance";
                        _printSlipText(__g, __width, __width, 0f, __y, __cashWord, new Font(_option._fontDetailName, _option._fontDetailSize));
                        __y += _printSlipText(__g, __width, __width, 0f, __y, __cashBalance.ToString(_formatNumber1), new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.Right);

                    }
                    _printSlipText(__g, __width, __width, 0f, __y, _getResource("ชำระด้วยเงินสด", languageSelectIndex), new Font(_option._fontDetailName, _option._fontDetailSize));
                    __y += _printSlipText(__g, __width, __width, 0f, __y, __payCash.ToString(_formatNumber1), new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.Right);

                }


                // ชำระด้วยคูปอง
                if (__payCoupon != 0)
                {
                    _printSlipText(__g, __width, __width, 0f, __y, _getResource("ชำระด้วยคูปอง", languageSelectIndex), new Font(_option._fontDetailName, _option._fontDetailSize));
                    __y += _printSlipText(__g, __width, __width, 0f, __y, __payCoupon.ToString(_formatNumber1), new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.Right);
                }
                // ชำระด้วยแต้ม
                if (__payPoint != 0)
                {
                    _printSlipText(__g, __width, __width, 0f, __y, _getResource("ชำระด้วยแต้ม", languageSelectIndex), new Font(_option._fontDetailName, _option._fontDetailSize));
                    __y += _printSlipText(__g, __width, __width, 0f, __y, __payPoint.ToString(_formatNumber1), new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.Right);
                }

                // เงินทอน
                if (__moneyChange != 0)
                {
                    _printSlipText(__g, __width, __width, 0f, __y, _getResource("เงินทอน", languageSelectIndex), new Font(_option._fontDetailName, _option._fontDetailSize));
                    __y += _printSlipText(__g, __width, __width, 0f, __y, __moneyChange.ToString(_formatNumber1), new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.Right);
                }

                // ห้องอาหาร
                __y += _printSlipLine(__g, __width, __y);
                // Order and cancellation history is printed only for the two restaurant builds.
                if (_myGlobal._isVersionEnum == _myGlobal._versionType.POSRestaurant || _myGlobal._isVersionEnum == _myGlobal._versionType.POSRestaurantAisinWood)
                {

                    // รายการที่สั่ง
                    if (_option._show_order_detail && (!_show_order_detail_copy_Only || (_show_order_detail_copy_Only && this._headerBill == "- สำเนา -")))
                    {
                        for (int _orderRow = 0; _orderRow < __tableOrderDetail.Rows.Count; _orderRow++)
                        {
                            __y += _printSlipText(__g, __width, __width, 0, __y, "ใบสั่ง : " + __tableOrderDetail.Rows[_orderRow][_g.d.table_order_doc._doc_no].ToString(), new Font(_option._fontDetailName, _option._fontDetailSize));
                        }
                        for (int _o = 0; _o < __tableOrderCancel.Rows.Count; _o++)
                        {
                            decimal _qty = _myGlobal._decimalPhase(__tableOrderCancel.Rows[_o][_g.d.table_order_cancel._sum_amount].ToString());
                            // cancel_flag "1" marks an item moved to another table, so the target
                            // table number is printed. Any other flag prints as a cancellation.
                            __y += _printSlipText(__g, __width, __width, 0, __y, ((__tableOrderCancel.Rows[_o][_g.d.table_order_cancel._cancel_flag].ToString().Equals("1") == true) ? "ย้ายออก " + __tableOrderCancel.Rows[_o][_g.d.table_order_cancel._table_number_2].ToString() + " : " : "ยกเลิก : ") + __tableOrderCancel.Rows[_o][_g.d.table_order_cancel._item_name].ToString() + " " + _qty.ToString(_formatNumber1), new Font(_option._fontDetailName, _option._fontDetailSize));

                        }
                        __y += _printSlipLine(__g, __width, __y);
                    }
                }
            }
            // แต้มสมาชิก
            if (mode == _printSlipMode.ใบเสร็จรับเงิน)
            {
                __y += _printMemberPoint();
            }
            string __saleCode = __trans.Rows[0][_g.d.ic_trans._sale_code].ToString();
            // The salesperson line is added only on a receipt, and only when the sale code differs
            // from the cashier code.
            if (!__trans.Rows[0][_g.d.ic_trans._cashier_code].ToString().Equals(__saleCode) && mode == _printSlipMode.ใบเสร็จรับเงิน)
            {
                __y += _printSlipText(__g, __width, __width, 0f, __y, _getResource("พนักงานขาย", languageSelectIndex) + " : " + __saleCode, new Font(_option._fontDetailName, _option._fontDetailSize));
            }

            // เซ็นชื่อ
            if (mode == _printSlipMode.ใบกำกับภาษีอย่างเต็ม)
            {
                __y += 15;
                // Receiver signature line for a full tax invoice, followed by the sale code.
                __y += _printSlipText(__g, __width, __width, 0f, __y, _getResource("ผู้รับเงิน", languageSelectIndex) + "................................................................" + __saleCode, new Font(_option._fontDetailName, _option._fontDetailSize));

                // The remark block, with 15-unit gaps around it, appears only when the remark is
                // non-empty.
                if (__trans.Rows[0][_g.d.ic_trans._remark].ToString().Length > 0)
                {
                    __y += 15;
                    __y += _printSlipText(__g, __width, __width, 0f, __y, _getResource("หมายเหตุ", languageSelectIndex) + " ", new Font(_option._fontDetailName, _option._fontDetailSize));
                    __y += _printSlipText(__g, __width, __width, 0f, __y, __trans.Rows[0][_g.d.ic_trans._remark].ToString(), new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.Left, true);
                    __y += 15;
                }
            }
            // _printPOSFooterBill returns a height without moving __y, so it is added here.
            __y += _printPOSFooterBill();
            return __y;

        }
        /// <summary>
        /// Whitespace-only footer text counts as empty and takes no space.
        /// </summary>
        protected override float _printPOSFooterBill()
        {
            if (_option._posFooter.Trim().Length > 0)
            {
                return _printSlipText(__g, __width, __width, 0f, __y, _getResource(_option._posFooter, languageSelectIndex), new Font(_option._fontFooterName, _option._fontFooterSize), _printSlipTextStyle.Center);
            }
            else
                return 0f;
        }

        /// <summary>
        /// Count of rows and total pieces on the left and the subtotal on the right, on one line.
        /// It draws at __y and returns the height for the caller to add.
        /// </summary>
        protected override float _printFooterTotalItemLine()
        {
            decimal __subTotal = _myGlobal._decimalPhase(__trans.Rows[0][_g.d.ic_trans._total_value].ToString());
            string __countItemString = __transCount.ToString() + " " + _getResource("รายการ", languageSelectIndex) + " " + __itemQtyCount.ToString(_formatNumber1) + " " + _getResource("ชิ้น", languageSelectIndex);
            _printSlipText(__g, __width, __width, 0f, __y, __countItemString, new Font(_option._fontDetailName, _option._fontDetailSize, FontStyle.Bold));
            return _printSlipText(__g, __width, __width, 0f, __y, __subTotal.ToString(_formatNumber1), new Font(_option._fontDetailName, _option._fontDetailSize, FontStyle.Bold), _printSlipTextStyle.Right);
        }

    }

    /// <summary>
    /// Slip layout that puts document number and date on separate lines and the cashier on its own
    /// line. Each product row is a single "qty unit X price name" line with the amount.
    /// </summary>
    public class _printSlip13 : _printSlip
    {
        public _printSlip13()
        {
            if (File.Exists(__logoFileName))
                __haveLogo = true;
        }
        /// <summary>
        /// Returns the height of the leading text block plus the height of the first quantity line.
        /// </summary>
        protected override float _printProductRow(int row, _itemRowPrintClass item)
        {
            float y = 0f;
            // ชื่อสินค้า ย่อหน้า 2 บรรทัด
            System.Text.StringBuilder __stringMoreLine = new System.Text.StringBuilder();
            float __x = _printSlipText(__g, __width, (__memberCode.Trim().Length == 0) ? __width * 0.8f : __width, 0f, __y + y, __stringMoreLine.ToString(), new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.Left, true);
            y += __x;
            // qty * price
            string __unitName = item._unitName;
            // English unit name is used only for a non-primary language and when it is filled in.
            if (this.languageSelectIndex > 0 && item._unitNameEn.Length > 0)
            {
                __unitName = item._unitNameEn;
            }
            string __qtyStr = (item._qty == Math.Round(item._qty, 0)) ? item._qty.ToString(_formatNumber2) : item._qty.ToString(_formatNumber1);
            StringBuilder __number = new StringBuilder();
            // The discount segment " ลด <amount>" is inserted only when the item has a nonzero
            // discount.
            __number.Append(__qtyStr + " " + __unitName + ((item._discountAmount != 0) ? " ลด " + item._discountAmount.ToString(_formatNumber1) : "") + " X " + item._price.ToString(_formatNumber1) + " " + item._itemName);
            // _cutString splits the text to fit 80% of the width. Only the first piece is printed,
            // so the row always takes a single line.
            ArrayList __sizeStringOverLine = _myUtil._cutString(__g, __number.ToString(), new Font(_option._fontDetailName, _option._fontDetailSize), __width * 0.8f);
            float __x2 = _printSlipText(__g, __width, __width * 0.8f, 0f, __y + y, __sizeStringOverLine[0].ToString(), new Font(_option._fontDetailName, _option._fontDetailSize));
            _printSlipText(__g, __width - 15f, __width - 10f, 0f, __y + y, item._sumAmount.ToString(_formatNumber1), new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.Right);

            // With _showTaxDetail on, the item's extra word is right-aligned on the same line as
            // the amount.
            if (_option._showTaxDetail)
            {
                _printSlipText(__g, __width, __width, 0f, __y + y, item._extraWord, new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.Right);

            }
            y += __x2;
            return y;

        }
        /// <summary>
        /// Document number and date/time print on two stacked lines, so the returned height covers
        /// both.
        /// </summary>
        protected override float _printDocNoAndDocDate()
        {
            float y = 0f;
            // เลขที่เอกสาร
            string __d = _getResource("เลขที่", languageSelectIndex) + ":" + __docNo;
            string __t = _getResource("วันที่", languageSelectIndex) + ":" + __docDate + "@" + __trans.Rows[0][_g.d.ic_trans._doc_time].ToString();
            y += _printSlipText(__g, __width, __width, 0f, __y + y, __d, new Font(_option._fontDetailName, _option._fontDetailSize));
            y += _printSlipText(__g, __width, __width, 0f, __y + y, __t, new Font(_option._fontDetailName, _option._fontDetailSize));
            return y;
        }
        protected override float _printPOSMachineID()
        {
            return _printSlipText(__g, __width, __width, 0f, __y, _getResource("เลขเครื่อง", languageSelectIndex) + " : " + __trans.Rows[0]["pos_id_desc"].ToString(), new Font(_option._fontDetailName, _option._fontDetailSize));
        }
        /// <summary>
        /// Prints only the count line; unlike the other layout, no subtotal is drawn on it.
        /// </summary>
        protected override float _printFooterTotalItemLine()
        {
            float y = 0f;
            decimal __serviceCharge = _myGlobal._decimalPhase(__trans.Rows[0][_g.d.ic_trans._total_service_charge].ToString());
            string __countItemString = __transCount.ToString() + " " + _getResource("รายการ", languageSelectIndex) + " " + __itemQtyCount.ToString(_formatNumber1) + " " + _getResource("ชิ้น", languageSelectIndex);
            y += _printSlipText(__g, __width, __width, 0f, __y, __countItemString, new Font(_option._fontDetailName, _option._fontDetailSize, FontStyle.Bold));
            return y;
        }
        /// <summary>
        /// Same cashier rule as the other layout: first word of cashier_name, or the cashier code
        /// on a full tax invoice. Here it is drawn on its own line.
        /// </summary>
        protected override float _printCashier()
        {
            string __cashier = "";
            try
            {
                __cashier = __trans.Rows[0]["cashier_name"].ToString().Split(' ')[0].ToString().Trim();
            }
            catch
            {
            }
            if (mode == _printSlipMode.ใบกำกับภาษีอย่างเต็ม)
            {
                __cashier = __trans.Rows[0][_g.d.ic_trans._cashier_code].ToString();
            }
            return _printSlipText(__g, __width, __width, 0f, __y, _getResource("พนักงาน", languageSelectIndex) + " : " + __cashier, new Font(_option._fontDetailName, _option._fontDetailSize));
        }

    }

}
