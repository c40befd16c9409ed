/*
 * Draws a point-of-sale slip onto a caller-supplied Graphics by moving a vertical cursor down the
 * page; the slip is either a ใบเสร็จรับเงิน receipt or a ใบกำกับภาษีอย่างเต็ม full tax invoice.
 * _printSlipDraw is the entry point. It takes DataSets out of the caller's ArrayList at the
 * indexes held in _option, copies header values into fields and then calls _printHeaderPart,
 * _printDetail and _printFooter in that order. Each section draws through _printSlipText or
 * _printSlipLine, which return the height they used, and that height is added to the shared __y
 * cursor. Counts and sums gathered in the detail pass feed the footer, and most methods are
 * virtual so a subclass can restyle a single section.
 */
namespace BeltaDor
{
    using BarcodeLib;
    using BarcoderLib;
    using MyLib;
    using SMLPOSControl;
    using NorreRel;
    using SMLReport._design;
    using System;
    using System.Collections;
    using System.Data;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Globalization;
    using System.IO;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;

    /// <summary>
    /// The caller must assign _option and _posConfig before _printSlipDraw runs. _orderDeviceConfig
    /// is read only while _isScreenCloseTable is true. The constructor only checks for the logo
    /// file, and the DataTables are filled by each draw call.
    /// </summary>
    public class _printSlip
    {
        public SMLPOSControl._posScreenConfig _posConfig;
        public SMLPOSControl._orderDeviceXMLConfig _orderDeviceConfig;
        protected _labelConfigClass _labelConfig;
        /// <summary>
        /// Picks which sections are drawn. The footer and the header compare it against
        /// ใบเสร็จรับเงิน and ใบกำกับภาษีอย่างเต็ม; any other mode gets only the sections common to
        /// both.
        /// </summary>
        protected _printSlipMode mode;
        /// <summary>
        /// 0 uses the default resources and the plain item name. Any other value sends labels
        /// through the lookup in _getResource and prefers English item names. Only value 1 also
        /// swaps in the English company name and address.
        /// </summary>
        protected int languageSelectIndex = 0;
        /// <summary>
        /// Usable drawing width in pixels, set once per _printSlipDraw. Right- and centre-aligned
        /// text and separator lines are positioned against it.
        /// </summary>
        protected float __width;
        protected DataTable __trans;
        protected DataTable __transDetail;
        protected DataTable __transDetailPromotion;
        protected DataTable __payDetail;
        protected DataTable __creditCardDetail;
        protected DataTable __advanceMoneyDetail;
        protected DataTable __serialNumberTable;
        protected DataTable __table_trans;
        protected DataTable __tableOrderDetail;
        protected DataTable __tableOrderCancel;
        /// <summary>
        /// Set in _printFooter to the stored total plus the bill discount plus the deposit, then
        /// reduced by the discount and the rounding difference as those lines print. It ends as the
        /// amount shown on the "remaining" and full-tax total lines.
        /// </summary>
        protected decimal __totalAmount;
        protected decimal __moneyChange;
        protected decimal __payCash;
        protected decimal __payCreditCard;
        protected decimal __payCoupon;
        protected decimal __payPoint;
        protected decimal __promotionAmount;
        protected decimal __paytransferCash;
        protected decimal __currentPoint;
        protected bool __haveLogo;
        public _posSlipOption _option;
        protected decimal __totalAdvanceMoney;
        /// <summary>
        /// Rounding difference read from the payment row. The footer subtracts it from
        /// __totalAmount and adds it to __saveAmount.
        /// </summary>
        protected decimal __diff_amount;
        protected bool __isCreditSale;
        protected bool _isScreenCloseTable;
        protected bool _show_order_detail_copy_Only;
        /// <summary>
        /// Vertical drawing cursor in pixels, shared by every section. The draw methods either add
        /// their own heights here or return a height that the caller adds, so the order of the
        /// calls fixes the layout.
        /// </summary>
        protected float __y;
        protected Graphics __g;
        /// <summary>
        /// Number of detail lines actually printed. Rows of item type "3" and rows with a non-zero
        /// hidden flag are not counted.
        /// </summary>
        protected int __transCount;
        protected decimal __itemQtyCount;
        /// <summary>
        /// Running savings: line discounts from _printDetail, plus the bill discount and the
        /// rounding difference from _printFooter. _printSaveAmount prints it.
        /// </summary>
        protected decimal __saveAmount;
        /// <summary>
        /// Food and drink subtotals filled in _printDetail from each row's drink type. They are
        /// printed only in the Restaurant/Cafe block of _printFooter.
        /// </summary>
        protected decimal __sumFood;
        protected decimal __sumDrink;
        protected decimal __beforeVatAmount;
        protected decimal __exceptVatAmount;
        protected decimal __vatAmount;
        protected decimal __vatRate;
        protected ArrayList dataList;
        protected string _dateFormat = "yyyy-MM-dd";
        /// <summary>
        /// Two decimals with a thousands separator, so 1234.5 prints as "1,234.50". _formatNumber2
        /// below prints whole numbers, so 1234 prints as "1,234".
        /// </summary>
        protected string _formatNumber1 = "#,0.00";
        protected string _formatNumber2 = "#,0";
        /// <summary>
        /// Path is resolved through _posPath._local. Only the constructor tests whether the file
        /// exists; _printSlipDraw loads it on every call while __haveLogo is true.
        /// </summary>
        protected string __logoFileName = _posPath._local(@"c:\telrerio\logopos.jpg");
        protected string __ltdName = "";
        protected string __ltdAddress = "";
        protected string __ltdTel = "";
        protected string __ltdFax = "";
        protected string __ltdTax = "";
        protected string __headquatreStr = "";
        protected string __branchStr = "";
        /// <summary>
        /// Besides being printed as the bill heading, it is searched for "ยกเลิก" to decide whether
        /// the cancel-document lines appear. It is also compared with "- สำเนา -" when order
        /// details are limited to copies.
        /// </summary>
        public string _headerBill = "";
        protected string _headerSlip = "";
        protected string __memberCode = "";
        protected string __cust_code = "";
        protected string __memberName = "";
        protected string __memberAddress = "";
        protected string __customer_phone = "";
        protected string __cust_taxid = "";
        protected string __branch_type = "";
        protected string __branch_code = "";
        protected string __docGuid = "";
        protected string __tableNumberStr = "";
        protected string __docNo = "";
        protected string __docDate = "";
        protected string __docRefNo = "";

        /// <summary>
        /// __haveLogo is set only here, so this instance will not draw a logo file that appears
        /// after construction.
        /// </summary>
        public _printSlip()
        {
            if (System.IO.File.Exists(__logoFileName))
            {
                __haveLogo = true;
            }
        }

        public virtual void Dispose()
        {
            if (__trans != null)
            {
                __trans.Dispose();
            }
            if (__transDetail != null)
            {
                __transDetail.Dispose();
            }
            if (__transDetailPromotion != null)
            {
                __transDetailPromotion.Dispose();
            }
            if (__payDetail != null)
            {
                __payDetail.Dispose();
            }
            if (__creditCardDetail != null)
            {
                __creditCardDetail.Dispose();
            }
            if (__advanceMoneyDetail != null)
            {
                __advanceMoneyDetail.Dispose();
            }
            if (__serialNumberTable != null)
            {
                __serialNumberTable.Dispose();
            }
            if (__table_trans != null)
            {
                __table_trans.Dispose();
            }
            if (__tableOrderDetail != null)
            {
                __tableOrderDetail.Dispose();
            }
            if (__tableOrderCancel != null)
            {
                __tableOrderCancel.Dispose();
            }
            // __g is the caller's Graphics (the printer page or the raw image); the caller disposes it.
        }

        /// <summary>
        /// Fills every per-slip field from the arguments and the data, draws the slip, and returns
        /// the cursor position after the last item drawn. Each index in _option must point at a
        /// DataSet in _getData. The transaction, detail, promotion and payment DataSets must each
        /// hold a first table, and the transaction table must hold at least one row, because
        /// Rows[0] is read without a check.
        /// </summary>
        public float _printSlipDraw(Graphics g, ArrayList _getData, _printSlipMode printMode, string headerBill, string headerSlip, int language, float startYPos, bool manualfeed)
        {
            dataList = _getData;
            languageSelectIndex = language;
            mode = printMode;
            _headerBill = headerBill;
            _headerSlip = headerSlip;
            __y = startYPos;
            __g = g;

            // These four tables are taken with Tables[0] directly. The credit card, deposit and
            // serial-number tables below may be empty DataSets and then become null, which the
            // code that prints them checks for.
            __trans = ((DataSet)_getData[_option._icTransTableIndex]).Tables[0];
            __transDetail = ((DataSet)_getData[_option._icTransDetailTableIndex]).Tables[0];
            __transDetailPromotion = ((DataSet)_getData[_option._icTransDetailPromotionTableIndex]).Tables[0];
            __payDetail = ((DataSet)_getData[_option._cbTransTableIndex]).Tables[0];

            DataSet _creditCardData = (DataSet)_getData[_option._creditCardTableIndex];
            __creditCardDetail = (_creditCardData.Tables.Count > 0) ? _creditCardData.Tables[0] : null;
            DataSet _advanceMoneyData = (DataSet)_getData[_option._advanceMoneyTableIndex];
            __advanceMoneyDetail = (_advanceMoneyData.Tables.Count > 0) ? _advanceMoneyData.Tables[0] : null;
            DataSet _serialNumberData = (DataSet)_getData[_option._icTransSerialNumberTableIndex];
            __serialNumberTable = (_serialNumberData.Tables.Count > 0) ? _serialNumberData.Tables[0] : null;

            if (MyLib._myGlobal._isVersionEnum == MyLib._myGlobal._versionType.Restaurant
                || MyLib._myGlobal._isVersionEnum == MyLib._myGlobal._versionType.Cafe)
            {
                __table_trans = ((DataSet)_getData[_option._tableTransTableIndex]).Tables[0];
                // Order detail and cancel tables are read only when order detail is shown and its
                // index is not -1. The printing block further down checks the same flag and
                // index.
                if (_option._show_order_detail && _option._tableOrderDetailIndex != -1)
                {
                    __tableOrderDetail = ((DataSet)_getData[_option._tableOrderDetailIndex]).Tables[0];
                    __tableOrderCancel = ((DataSet)_getData[_option._tableOrderCencelIndex]).Tables[0];
                }
            }

            // Every header value comes from the first transaction row; any further rows are not
            // read.
            __memberCode = __trans.Rows[0][_g.d.ic_trans._member_code].ToString();
            __cust_code = __trans.Rows[0][_g.d.ic_trans._cust_code].ToString();
            __memberName = __trans.Rows[0][_g.d.ic_trans._cust_name].ToString();
            __memberAddress = __trans.Rows[0]["cust_address"].ToString();
            __cust_taxid = __trans.Rows[0][_g.d.ar_customer_detail._tax_id].ToString();
            __branch_type = __trans.Rows[0][_g.d.ar_customer_detail._branch_type].ToString();
            __branch_code = __trans.Rows[0]["branch_no"].ToString();

            // PageUnit Pixel makes every coordinate and width in this class a pixel value, whether
            // the target is a printer page or an image.
            __g.CompositingQuality = CompositingQuality.HighQuality;
            __g.InterpolationMode = InterpolationMode.HighQualityBicubic;
            __g.SmoothingMode = SmoothingMode.HighQuality;
            __g.PixelOffsetMode = PixelOffsetMode.HighQuality;
            __g.PageUnit = GraphicsUnit.Pixel;
            // Leaves a 10-pixel right margin. Every right-aligned text is placed against this
            // width. A printer page that reports no visible area (Mono's PostScript printing) is
            // taken as wide as the configured slip.
            __width = ((__g.VisibleClipBounds.Width > 0f) ? __g.VisibleClipBounds.Width : _posConfig._pos_slip_width) - 10f;

            // Formatting with the th-TH culture uses its default Thai Buddhist calendar, so the
            // printed year is 543 higher than the Gregorian year. Deposit and cancel dates are
            // formatted the same way.
            __docDate = MyLib._myGlobal._convertDateFromQuery(__trans.Rows[0][_g.d.ic_trans._doc_date].ToString()).ToString("dd-MM-yyyy", new CultureInfo("th-TH"));
            __docNo = __trans.Rows[0][_g.d.ic_trans._doc_no].ToString();
            __docRefNo = __trans.Rows[0][_g.d.ic_trans._doc_ref].ToString();
            // Trimmed so that a blank GUID counts as empty. _printBarcodeDocGUID draws nothing
            // when it is empty.
            __docGuid = __trans.Rows[0][_g.d.ic_trans._doc_no_guid].ToString().Trim();

            // Queue builds print a large centred queue number above the logo, using the last four
            // characters of the document number. "Q0001234" gives "1234". The number must be at
            // least four characters long for Substring to succeed.
            if (MyLib._myGlobal._isVersionEnum == MyLib._myGlobal._versionType.Queue)
            {
                string _queueText = "คิวที่ (No.) " + __docNo.Substring(__docNo.Length - 4, 4);
                __y += _printSlipText(__g, __width, __width, 0f, __y, _queueText, new Font(_option._fontHeaderName, 18f, FontStyle.Bold), _printSlipTextStyle.Center, true);
            }

            if (__haveLogo)
            {
                // The logo is scaled to the full drawing width with its aspect ratio kept. With
                // __width 270 and a 540×200 image the scale is 0.5, so it is drawn 270×100 and the
                // cursor moves down 110 including the 10-pixel gap.
                Image _logo = Image.FromFile(__logoFileName);
                float _scale = __width / _logo.Width;
                __g.DrawImage(_logo, 0f, (int)__y, _logo.Width * _scale, _logo.Height * _scale);
                __y += _logo.Height * _scale + 10f;
            }

            // Points earned on this bill and the deposit applied. _printMemberPoint prints the
            // points, and _printFooter adds the deposit into __totalAmount and lists the deposit
            // rows.
            __currentPoint = MyLib._myGlobal._decimalPhase(__trans.Rows[0][_g.d.ic_trans._sum_point].ToString());
            __totalAdvanceMoney = MyLib._myGlobal._decimalPhase(__trans.Rows[0][_g.d.ic_trans._advance_amount].ToString());

            // Company details come from global settings. When the name or the address is missing,
            // a warning box is shown and placeholder text is printed instead; telephone, fax and
            // tax ID then stay empty.
            if (MyLib._myGlobal._ltdName != null && MyLib._myGlobal._ltdAddress != null)
            {
                __ltdName = MyLib._myGlobal._ltdName;
                __ltdAddress = MyLib._myGlobal._ltdAddress;
                __ltdTel = MyLib._myGlobal._ltdTel;
                __ltdFax = MyLib._myGlobal._ltdFax;
                __ltdTax = MyLib._myGlobal._ltdTax;
                if (languageSelectIndex == 1)
                {
                    __ltdName = _g.g._companyProfile._company_name_eng;
                    __ltdAddress = _g.g._companyProfile._company_address_eng;
                }
            }
            else
            {
                MessageBox.Show(MyLib._myGlobal._resource("ไม่พบรายละเอียดบริษัท"), MyLib._myGlobal._resource("เตือน"));
                __ltdName = "Company Name";
                __ltdAddress = "Company Address";
            }

            // Labels for the head-office/branch check boxes, which only _printHeader2 uses in full
            // tax mode.
            __headquatreStr = _getResource("สำนักงานใหญ่", languageSelectIndex);
            __branchStr = _getResource("สาขา", languageSelectIndex);

            string _pointTelephone = __trans.Rows[0][_g.d.ic_trans._point_telephone].ToString();
            // The phone line is built only when the transaction carries a point telephone.
            // _printHeaderPart prints it only when the result is non-empty.
            __customer_phone = (_pointTelephone.Length > 0) ? MyLib._myGlobal._resource("หมายเลขโทรศัพท์") + " : " + _pointTelephone : "";

            // Every payment amount reads the first payment row and is 0 when the payment table is
            // empty. A zero amount suppresses its footer line.
            bool _havePay = __payDetail.Rows.Count > 0;
            __diff_amount = _havePay ? MyLib._myGlobal._decimalPhase(__payDetail.Rows[0][_g.d.cb_trans._total_income_amount].ToString()) : 0M;
            __payCash = _havePay ? MyLib._myGlobal._decimalPhase(__payDetail.Rows[0][_g.d.cb_trans._pay_cash_amount].ToString()) : 0M;
            __payCoupon = _havePay ? MyLib._myGlobal._decimalPhase(__payDetail.Rows[0][_g.d.cb_trans._coupon_amount].ToString()) : 0M;
            __payPoint = _havePay ? MyLib._myGlobal._decimalPhase(__payDetail.Rows[0][_g.d.cb_trans._point_amount].ToString()) : 0M;
            __moneyChange = _havePay ? MyLib._myGlobal._decimalPhase(__payDetail.Rows[0][_g.d.cb_trans._money_change].ToString()) : 0M;
            __paytransferCash = _havePay ? MyLib._myGlobal._decimalPhase(__payDetail.Rows[0][_g.d.cb_trans._tranfer_amount].ToString()) : 0M;

            // A credit sale is a transaction whose inquiry type parses to 0. It only affects which
            // bill type heads the receipt.
            __isCreditSale = MyLib._myGlobal._decimalPhase(__trans.Rows[0][_g.d.ic_trans._inquiry_type].ToString()) == 0M;

            // In receipt mode the configured bill type replaces the passed slip header. For a
            // credit sale the credit-sale bill type is assigned afterwards, so it wins when both
            // are set.
            if (printMode == _printSlipMode.ใบเสร็จรับเงิน)
            {
                if (_option._posBillType.Length > 0)
                {
                    _headerSlip = _option._posBillType;
                }
                if (__isCreditSale && _option._creditSaleBillType.Length > 0)
                {
                    _headerSlip = _option._creditSaleBillType;
                }
            }

            if (MyLib._myGlobal._isVersionEnum == MyLib._myGlobal._versionType.Restaurant
                || MyLib._myGlobal._isVersionEnum == MyLib._myGlobal._versionType.Cafe)
            {
                // The table label is "number/name", taken from the table transaction first. It
                // falls back to the transaction's own table columns when the table transaction
                // gives nothing.
                if (__table_trans.Rows.Count > 0)
                {
                    __tableNumberStr = __table_trans.Rows[0][_g.d.table_trans._table_number].ToString() + "/" + __table_trans.Rows[0][_g.d.table_master._name_1].ToString();
                }
                if (__tableNumberStr.Length == 0)
                {
                    __tableNumberStr = __trans.Rows[0][_g.d.ic_trans._table_number].ToString() + "/" + __trans.Rows[0]["table_name"].ToString();
                }
            }

            // The order is required. The header uses the slip header and table label set above.
            // The detail pass fills the item count, quantities, savings and food/drink sums that
            // the footer prints.
            _printHeaderPart(__g);
            _printDetail(__g);
            _printFooter(__g);

            // The document GUID barcode is printed only on receipts, and only when printer type is
            // "1".
            if (mode == _printSlipMode.ใบเสร็จรับเงิน && _posConfig._printerType.Equals("1"))
            {
                __y += _printBarcodeDocGUID();
            }

            // Manual feed adds trailing space so the paper can be torn past the printed text. With
            // print method 0 it also draws five dot lines so the printer actually advances. The
            // cursor moves 150 pixels in either case; the height of the dots is not added.
            if (_posConfig._printer_manual_feed || manualfeed)
            {
                if (_posConfig._print_method == 0)
                {
                    _printSlipText(__g, __width, __width, 0f, __y, ".\n.\n.\n.\n.", new Font(_option._fontHeaderName, _option._fontHeaderSize), _printSlipTextStyle.Left, true);
                }
                __y += 150f;
            }
            return __y;
        }

        /// <summary>
        /// Base version returns its argument unchanged and draws nothing; subclasses can override
        /// it.
        /// </summary>
        public virtual float _print(float startPrintY)
        {
            return startPrintY;
        }

        /// <summary>
        /// Returns the height used: a 10-pixel gap, then a 300×30 EAN-13 barcode plus 50 pixels
        /// below it. If encoding throws, nothing is drawn and only the 10-pixel gap is returned.
        /// The value is also written to the console.
        /// </summary>
        protected virtual float _printBarcodeDocGUID()
        {
            float retval = 0f;
            if (__docGuid.Length > 0)
            {
                Console.WriteLine("Barcode : " + __docGuid);
                retval += 10f;

                try
                {
                    Image _barImage = new BarcoderLib.BarcodeEAN13().Encode(__docGuid, 300, 30);
                    __g.DrawImage(_barImage, 0, __y + retval);
                    retval += _barImage.Height + 50;
                    _barImage.Dispose();
                }
                catch
                {

                }
            }
            return retval;
        }

        /// <summary>
        /// A non-blank custom POS header replaces the four company lines. A gap the size of the
        /// header font follows both the bill heading and the slip heading. Machine ID and cashier
        /// share one line, because _printPOSMachineID returns 0 and the cashier text is
        /// right-aligned. The return value is the absolute cursor, not a height, and _printSlipDraw
        /// ignores it.
        /// </summary>
        protected virtual float _printHeaderPart(Graphics __g)
        {
            if (this._option._posHeader.Trim().Length > 0)
            {
                this.__y += this._printPOSHeader();
            }
            else
            {
                this.__y += this._printCompanyName();
                this.__y += this._printCompanyAddress();
                this.__y += this._printTelephone();
                this.__y += this._printTax();
            }

            this.__y += this._printHeader();
            this.__y += this._option._fontHeaderSize;
            this.__y += this._printHeaderSlip();
            this.__y += this._option._fontHeaderSize;

            this.__y += this._printPOSMachineID();
            this.__y += this._printCashier();

            this.__y += this._printCancelDocTitle();
            this.__y += this._printCancelDocTitle2();

            this.__y += this._printHeader2();
            if (this.__customer_phone.Length > 0)
            {
                this.__y += this._printSlipText(this.__g, this.__width, this.__width, 0f, this.__y,
                    this.__customer_phone,
                    new Font(_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.Left, false);
            }

            this.__y += this._printSlipLine(this.__g, this.__width, this.__y);
            return this.__y;
        }

        /// <summary>
        /// Rows of item type "3" are skipped entirely. Rows with a non-zero hidden flag are neither
        /// printed nor counted, but their amounts still go into the food or drink sum. The loop
        /// index i is passed on, so the serial-number lookup uses the row's position in the table,
        /// skipped rows included.
        /// </summary>
        protected virtual float _printDetail(Graphics __g)
        {
            this.__transCount = 0;
            for (int i = 0; i < this.__transDetail.Rows.Count; i++)
            {
                DataRow row = this.__transDetail.Rows[i];
                if (!row[_g.d.ic_trans_detail._item_type].ToString().Equals("3"))
                {
                    decimal __sumAmount = MyLib._myGlobal._decimalPhase(row[_g.d.ic_trans_detail._sum_amount].ToString());
                    string __itemCode = row[_g.d.ic_trans_detail._item_code].ToString();
                    string __barcode = row[_g.d.ic_trans_detail._barcode].ToString();
                    if (MyLib._myGlobal._decimalPhase(row[_g.d.ic_inventory_barcode._hidden_text].ToString()) == 0M)
                    {
                        this.__transCount++;
                        decimal __price = MyLib._myGlobal._decimalPhase(row[_g.d.ic_trans_detail._price].ToString());
                        decimal __qty = MyLib._myGlobal._decimalPhase(row[_g.d.ic_trans_detail._qty].ToString());
                        // For a row whose ref_row is "-1" and that has a main item code, the
                        // default price is set to the line total. This makes _printProductRow
                        // leave out the " @price" suffix for it.
                        decimal __priceDefault = (row[_g.d.ic_trans_detail._ref_row].ToString().Equals("-1") && (row[_g.d.ic_trans_detail._item_code_main].ToString().Length > 0)) ? __sumAmount : MyLib._myGlobal._decimalPhase(row[_g.d.ic_trans_detail._price_default].ToString());
                        // __itemQtyCount adds each printed row's quantity and feeds the "items /
                        // pieces" line in _printFooterTotalItemLine.
                        this.__itemQtyCount += row[_g.d.ic_trans_detail._item_type].ToString().Equals("3") ? 0M : __qty;
                        string __discount = row[_g.d.ic_trans_detail._discount].ToString();
                        string __remark = row[_g.d.ic_trans_detail._remark].ToString();
                        decimal __discountBath = MyLib._myGlobal._decimalPhase(row[_g.d.ic_trans_detail._discount_amount].ToString());
                        string st = "";
                        // Tax type 1 marks the line "E" and every other value marks it "V". These
                        // are the letters explained by _printTaxDescription and printed after the
                        // amount when tax detail is shown.
                        int __siType = (int)MyLib._myGlobal._decimalPhase(row[_g.d.ic_trans_detail._tax_type].ToString());
                        if (__siType == 1)
                        {
                            st = "E";
                        }
                        else
                        {
                            st = "V";
                        }
                        // Each line's discount amount goes into the savings total that the receipt
                        // footer prints.
                        if (__discountBath != 0M)
                        {
                            this.__saveAmount += __discountBath;
                        }
                        this.__y += this._printProductRow(i, new _itemRowPrintClass(__itemCode, __barcode, row[_g.d.ic_trans_detail._item_name].ToString().Trim(), __remark, __priceDefault, __price, __qty, __discount, __discountBath, __sumAmount, st, __siType)
                        {
                            _itemNameEnglish = row[_g.d.ic_trans_detail._item_name_en].ToString().Trim(),
                            _unitName = row[_g.d.ic_trans_detail._unit_name].ToString(),
                            _unitNameEn = row[_g.d.ic_trans_detail._unit_name_en].ToString()
                        });
                        this.__y += this._printSerialNumberRow(i);
                    }
                    // Drink type "1" goes to the drink subtotal; every other value, empty
                    // included, counts as food.
                    if (row[_g.d.ic_inventory._drink_type].ToString().Equals("1"))
                    {
                        this.__sumDrink += __sumAmount;
                    }
                    else
                    {
                        this.__sumFood += __sumAmount;
                    }
                }
            }
            // Promotion rows are printed after all items, with the promotion code as the item code
            // and the promotion amount as both price and total. They add nothing to the line
            // count, quantity, savings or food/drink sums.
            for (int i = 0; i < this.__transDetailPromotion.Rows.Count; i++)
            {
                DataRow row2 = this.__transDetailPromotion.Rows[i];
                decimal __sumAmount = MyLib._myGlobal._decimalPhase(row2[_g.d.ic_trans_detail_promotion._sum_amount].ToString());
                decimal __price = MyLib._myGlobal._decimalPhase(row2[_g.d.ic_trans_detail_promotion._price].ToString());
                decimal __qty = MyLib._myGlobal._decimalPhase(row2[_g.d.ic_trans_detail_promotion._qty].ToString());
                this.__y += this._printPromotionRow(i, new _itemRowPrintClass(row2[_g.d.ic_trans_detail_promotion._promotion_code].ToString(), "", row2[_g.d.ic_trans_detail_promotion._promotion_name].ToString().Trim(), "", 0M, __sumAmount, __qty, "", 0M, __sumAmount, "", 0));
            }
            return this.__y;
        }

        /// <summary>
        /// Prints the line count and total quantity at the left and the goods total without service
        /// charge at the right, on the same y. Only the right-hand height is returned. With
        /// __totalAmount 100 and a service charge of 10, the right side reads "90.00".
        /// </summary>
        protected virtual float _printFooterTotalItemLine()
        {
            decimal _totalService = MyLib._myGlobal._decimalPhase(__trans.Rows[0][_g.d.ic_trans._total_service_charge].ToString());
            string _productCountStr = __transCount.ToString() + " " + _getResource("รายการ", languageSelectIndex) + " " + __itemQtyCount.ToString(this._formatNumber1) + " " + _getResource("ชิ้น", languageSelectIndex);
            _printSlipText(__g, __width, __width, 0f, __y, _productCountStr, new Font(_option._fontDetailName, (float)_option._fontDetailSize, FontStyle.Bold), _printSlipTextStyle.Left, false);
            return _printSlipText(__g, __width, __width, 0f, __y, (__totalAmount - _totalService).ToString(_formatNumber1), new Font(_option._fontDetailName, (float)_option._fontDetailSize, FontStyle.Bold), _printSlipTextStyle.Right, false);
        }

        /// <summary>
        /// Draws everything below the item lines: subtotal line, Restaurant/Cafe food and drink
        /// block, deposit, bill discount, rounding difference, VAT block, full-tax total in words,
        /// receipt payments, order details, document number, points, the legend, salesperson or
        /// signature lines, and the configured footer. Amounts are printed in the order they adjust
        /// __totalAmount.
        /// </summary>
        protected virtual float _printFooter(Graphics __g)
        {

            decimal _totalDiscount = MyLib._myGlobal._decimalPhase(__trans.Rows[0][_g.d.ic_trans._total_discount].ToString());
            decimal _totalServiceCharge = MyLib._myGlobal._decimalPhase(__trans.Rows[0][_g.d.ic_trans._total_service_charge].ToString());

            // Worked example: stored total 95, discount 5, deposit 0 gives 100. The discount line
            // then brings it back to 95, and a rounding difference of 0.25 leaves 94.75 on the
            // "remaining" line.
            __totalAmount = MyLib._myGlobal._decimalPhase(__trans.Rows[0][_g.d.ic_trans._total_amount].ToString()) + _totalDiscount + __totalAdvanceMoney;

            __y += _printSlipLine(__g, __width, __y);
            __y += _printFooterTotalItemLine();

            // Only Restaurant and Cafe builds print service charge, food and drink subtotals, and
            // a bold grand total. That total is __totalAmount before the discount and rounding
            // lines below reduce it.
            if (MyLib._myGlobal._isVersionEnum == MyLib._myGlobal._versionType.Restaurant
                || MyLib._myGlobal._isVersionEnum == MyLib._myGlobal._versionType.Cafe)
            {
                float _ft = 0f;
                if (_totalServiceCharge > 0M)
                {
                    string _serviceWord = __trans.Rows[0][_g.d.ic_trans._service_charge_word].ToString();
                    // The service charge wording is appended only when it contains "%", for
                    // example "10%"; other wording is left out and only the label prints.
                    _ft = _printSlipText(__g, __width, __width, 0f, __y,
                        _getResource("Service Charge", languageSelectIndex) + " " + (((_serviceWord.IndexOf("%") != -1) ? _serviceWord : "")),
                        new System.Drawing.Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.Left, false);
                    _printSlipText(__g, __width, __width, 0f, __y, _totalServiceCharge.ToString(_formatNumber1),
                        new System.Drawing.Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.Right, false);
                    __y += _ft;
                }


                _ft = _printSlipText(__g, __width, __width, 0f, __y, _getResource("อาหาร", languageSelectIndex),
                    new System.Drawing.Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.Left, false);
                _printSlipText(__g, __width, __width, 0f, __y, __sumFood.ToString(_formatNumber1),
                    new System.Drawing.Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.Right, false);
                __y += _ft;

                _ft = _printSlipText(__g, __width, __width, 0f, __y, _getResource("เครื่องดื่ม", languageSelectIndex),
                    new System.Drawing.Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.Left, false);
                _printSlipText(__g, __width, __width, 0f, __y, __sumDrink.ToString(_formatNumber1),
                    new System.Drawing.Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.Right, false);
                __y += _ft;

                __y += _printSlipLine(__g, __width, __y);

                _printSlipText(__g, __width, __width, 0f, __y, _getResource("รวมทั้งสิ้น", languageSelectIndex),
                    new System.Drawing.Font(_option._fontDetailName, _option._fontDetailSize, FontStyle.Bold), _printSlipTextStyle.Left, false);
                __y += _printSlipText(__g, __width, __width, 0f, __y, __totalAmount.ToString(_formatNumber1),
                    new System.Drawing.Font(_option._fontDetailName, _option._fontDetailSize, FontStyle.Bold), _printSlipTextStyle.Right, false);

                __y += _printSlipLine(__g, __width, __y);
            }

            // Lists each deposit document as "number:date" with its amount, under a heading. A
            // null deposit table prints the heading only.
            if (__totalAdvanceMoney > 0M)
            {
                __y += _printSlipText(__g, __width, __width, 0f, __y, "เงินมัดจำ", new System.Drawing.Font(_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.Left, false);
                for (int r = 0; this.__advanceMoneyDetail != null && r < this.__advanceMoneyDetail.Rows.Count; r++)
                {
                    string st = string.Format("{0}:{1}", this.__advanceMoneyDetail.Rows[r][_g.d.cb_trans_detail._trans_number].ToString(), MyLib._myGlobal._convertDateFromQuery(this.__advanceMoneyDetail.Rows[r][_g.d.cb_trans_detail._doc_date_ref].ToString()).ToString("dd-MM-yyyy", new CultureInfo("th-TH")));
                    decimal __amount = MyLib._myGlobal._decimalPhase(this.__advanceMoneyDetail.Rows[r][_g.d.cb_trans_detail._amount].ToString());
                    _printSlipText(__g, __width, __width, 0f, __y, st, new Font(_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.Left, false);
                    __y += _printSlipText(__g, __width, __width, 0f, __y, __amount.ToString(_formatNumber1), new Font(_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.Right, false);
                }
            }
            // The bill discount line is followed by " : wording" when a discount wording exists.
            // Its amount is added to the savings and taken off __totalAmount before the remaining
            // balance prints.
            if (_totalDiscount != 0M)
            {
                string o = _getResource("ส่วนลดพิเศษ", languageSelectIndex);
                string __discountWord = __trans.Rows[0][_g.d.ic_trans._discount_word].ToString().Trim();
                if (__discountWord.Length > 0)
                {
                    o = o + " : " + __discountWord;
                }
                _printSlipText(__g, __width, __width, 0f, __y, o,
                    new Font(_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.Left, false);
                __y += _printSlipText(__g, __width, __width, 0f, __y, _totalDiscount.ToString(this._formatNumber1),
                    new Font(_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.Right, false);

                this.__saveAmount += _totalDiscount;
                __totalAmount -= _totalDiscount;
            }

            // The rounding difference is shown as stored, added to the savings, and its sign
            // reversed into __totalAmount, so a positive difference lowers the amount due.
            if (__diff_amount != 0M)
            {
                _printSlipText(__g, __width, __width, 0f, __y, _getResource("ผลต่างการปัดเศษ", languageSelectIndex),
                    new Font(_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.Left, false);
                __y += _printSlipText(__g, __width, __width, 0f, __y, __diff_amount.ToString(_formatNumber1),
                    new Font(_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.Right, false);

                this.__saveAmount += __diff_amount;
                __totalAmount += -1M * __diff_amount;
            }

            // The remaining-balance line appears only when a discount or a rounding difference
            // actually changed the total.
            if (_totalDiscount != 0M || __diff_amount != 0M)
            {
                _printSlipText(__g, __width, __width, 0f, __y, _getResource("คงเหลือยอดชำระ", languageSelectIndex),
                    new Font(_option._fontDetailName, (float)_option._fontDetailSize, FontStyle.Bold), _printSlipTextStyle.Left, false);
                __y += _printSlipText(__g, __width, __width, 0f, __y, __totalAmount.ToString(_formatNumber1),
                    new Font(_option._fontDetailName, (float)_option._fontDetailSize, FontStyle.Bold), _printSlipTextStyle.Right, false);

            }

            // These VAT values must be loaded before _printTaxBill, which reads them from the
            // fields rather than from the row.
            this.__beforeVatAmount = MyLib._myGlobal._decimalPhase(this.__trans.Rows[0][_g.d.ic_trans._total_before_vat].ToString());
            this.__exceptVatAmount = MyLib._myGlobal._decimalPhase(this.__trans.Rows[0][_g.d.ic_trans._total_except_vat].ToString());
            this.__vatAmount = MyLib._myGlobal._decimalPhase(this.__trans.Rows[0][_g.d.ic_trans._total_vat_value].ToString());
            this.__vatRate = MyLib._myGlobal._decimalPhase(this.__trans.Rows[0][_g.d.ic_trans._vat_rate].ToString());

            // The VAT summary needs both the slip option and a company VAT rate above zero.
            if ((this._option._showTaxDetail) && (_g.g._companyProfile._vat_rate > 0M))
            {
                __y += this._printTaxBill();
            }

            // Full tax invoices print the bold total, the same amount written out in words by
            // _moneyToText, and a separator.
            if (mode == _printSlipMode.ใบกำกับภาษีอย่างเต็ม)
            {
                _printSlipText(__g, __width, __width, 0f, __y, _getResource("รวมเงิน", languageSelectIndex),
                    new Font(_option._fontDetailName, (float)_option._fontDetailSize, FontStyle.Bold), _printSlipTextStyle.Left, false);
                __y += _printSlipText(__g, __width, __width, 0f, __y, __totalAmount.ToString(_formatNumber1),
                    new Font(_option._fontDetailName, (float)_option._fontDetailSize, FontStyle.Bold), _printSlipTextStyle.Right, false);

                SMLReport._formReport._moneyToText _money = new SMLReport._formReport._moneyToText();

                string moneyText = _money._toText(__totalAmount);
                __y += _printSlipText(__g, __width, __width, 0f, __y, moneyText,
                    new Font(_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.Left, false);

                __y += _printSlipLine(__g, __width, __y);
            }

            // Receipt payment lines follow the savings line in a fixed order: cash, transfer, each
            // card, coupon, points and change. Every one is printed only when its amount is
            // non-zero.
            if (mode == _printSlipMode.ใบเสร็จรับเงิน)
            {
                __y += _printSaveAmount();

                if (__payCash != 0)
                {
                    _printSlipText(__g, __width, __width, 0f, __y, _getResource("ชำระด้วยเงินสด", languageSelectIndex),
                        new Font(_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.Left, false);
                    __y += _printSlipText(__g, __width, __width, 0f, __y, __payCash.ToString(_formatNumber1),
                        new Font(_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.Right, false);

                }
                if (__paytransferCash != 0)
                {
                    _printSlipText(__g, __width, __width, 0f, __y, _getResource("ชำระด้วยเงินโอน", languageSelectIndex),
                        new Font(_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.Left, false);
                    __y += _printSlipText(__g, __width, __width, 0f, __y, __paytransferCash.ToString(_formatNumber1),
                        new Font(_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.Right, false);
                }
                if (__creditCardDetail != null)
                {
                    for (int i = 0; i < __creditCardDetail.Rows.Count; i++)
                    {

                        decimal __creditAmount = MyLib._myGlobal._decimalPhase(__creditCardDetail.Rows[i][_g.d.cb_trans_detail._sum_amount].ToString());
                        decimal __charge = MyLib._myGlobal._decimalPhase(__creditCardDetail.Rows[i][_g.d.cb_trans_detail._charge].ToString());
                        if (__creditAmount != 0M)
                        {
                            string __ctype = __creditCardDetail.Rows[i][_g.d.cb_trans_detail._credit_card_type].ToString();
                            string __cNo = __creditCardDetail.Rows[i][_g.d.cb_trans_detail._trans_number].ToString();
                            // Replaces every character except the last four with "*" while keeping
                            // the length, so "98765432" becomes "****5432". A number of four
                            // characters or fewer is printed unchanged.
                            for (int r = 0; r < (__cNo.Length - 4); __cNo = __cNo.Remove(r, 1), __cNo = __cNo.Insert(r, "*"), r++)
                            {
                            }
                            _printSlipText(__g, __width, __width, 0f, __y, __ctype + " " + __cNo,
                                new Font(_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.Left, false);
                            __y += _printSlipText(__g, __width, __width, 0f, __y,
                                __creditAmount.ToString(_formatNumber1),
                                new Font(_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.Right, false);
                            // The charge line is indented 10 pixels and italic. The approval line
                            // after it is printed for every card with a non-zero amount, even when
                            // the approval number is empty.
                            if (__charge != 0M)
                            {
                                __y += _printSlipText(__g, __width, __width, 10f, __y,
                                    _getResource("Charge", languageSelectIndex) + " : " + __charge.ToString(_formatNumber1) + " " + _getResource("บาท", languageSelectIndex),
                                    new Font(_option._fontDetailName, (float)_option._fontDetailSize, FontStyle.Italic), _printSlipTextStyle.Left, false);

                            }
                            string approved = __creditCardDetail.Rows[i][_g.d.cb_trans_detail._no_approved].ToString();
                            __y += _printSlipText(__g, __width, __width, 10f, __y,
                                _getResource("Approval", languageSelectIndex) + " : " + approved,
                                new Font(_option._fontDetailName, (float)_option._fontDetailSize, FontStyle.Italic), _printSlipTextStyle.Left, false);

                        }

                    }
                }

                if (__payCoupon != 0)
                {
                    _printSlipText(__g, __width, __width, 0f, __y, _getResource("ชำระด้วยคูปอง", languageSelectIndex),
                        new Font(_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.Left, false);
                    __y += _printSlipText(__g, __width, __width, 0f, __y, __payCoupon.ToString(_formatNumber1),
                        new Font(_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.Right, false);
                }
                if (__payPoint != 0)
                {
                    _printSlipText(__g, __width, __width, 0f, __y, _getResource("ชำระด้วยแต้ม", languageSelectIndex),
                        new Font(_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.Left, false);
                    __y += _printSlipText(__g, __width, __width, 0f, __y, __payPoint.ToString(_formatNumber1),
                        new Font(_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.Right, false);

                }
                if (__moneyChange != 0M)
                {
                    _printSlipText(__g, __width, __width, 0f, __y, _getResource("เงินทอน", languageSelectIndex),
                        new Font(_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.Left, false);
                    __y += _printSlipText(__g, __width, __width, 0f, __y, __moneyChange.ToString(_formatNumber1),
                        new Font(_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.Right, false);

                }
                __y += _printSlipLine(__g, __width, __y);
                if (MyLib._myGlobal._isVersionEnum == MyLib._myGlobal._versionType.Restaurant
                    || MyLib._myGlobal._isVersionEnum == MyLib._myGlobal._versionType.Cafe)
                {
                    // Uses the same flag and index test as the table loading in _printSlipDraw, so
                    // both order tables are loaded whenever this block runs. In copy-only mode the
                    // order list prints only when the bill heading is exactly "- สำเนา -".
                    if (_option._show_order_detail && _option._tableOrderDetailIndex != -1)
                    {
                        if (!_show_order_detail_copy_Only ||
                            (_show_order_detail_copy_Only && (_headerBill == "- สำเนา -")))
                        {
                            for (int r = 0; r < __tableOrderDetail.Rows.Count; r++)
                            {
                                this.__y += this._printSlipText(this.__g, this.__width, this.__width, 0f, this.__y,
                                    "ใบสั่ง : " + __tableOrderDetail.Rows[r][_g.d.table_order_doc._doc_no].ToString(),
                                    new Font(_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.Left, false);
                            }

                            for (int r = 0; r < __tableOrderCancel.Rows.Count; r++)
                            {
                                decimal __sumAmount = MyLib._myGlobal._decimalPhase(__tableOrderCancel.Rows[r][_g.d.table_order_cancel._sum_amount].ToString());
                                string __docType = "ยกเลิก : ";
                                // Cancel flag "1" labels the entry as moved out, with the
                                // destination table number. Any other flag labels it as cancelled,
                                // followed by the item name and amount.
                                if (__tableOrderCancel.Rows[r][_g.d.table_order_cancel._cancel_flag].ToString().Equals(("1")))
                                {
                                    __docType = "ย้ายออก " + __tableOrderCancel.Rows[r][_g.d.table_order_cancel._table_number_2].ToString() + " : ";
                                }
                                this.__y += this._printSlipText(this.__g, this.__width, this.__width, 0f,
                                   this.__y,
                                    __docType +
                                    __tableOrderCancel.Rows[r][_g.d.table_order_cancel._item_name].ToString() + " " + __sumAmount.ToString(this._formatNumber1),
                                    new Font(_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.Left, false);
                            }

                            this.__y += this._printSlipLine(this.__g, this.__width, this.__y);
                        }
                    }
                }
            }

            // The receipt's document number, date and points come after the payment section,
            // unlike the full tax invoice, which shows them in _printHeader2.
            if (mode == _printSlipMode.ใบเสร็จรับเงิน)
            {
                __y += _printDocNoAndDocDate();
                __y += _printMemberPoint();
            }

            // The V/E legend is printed under the same condition that _printTaxDescription checks
            // again itself.
            if (_option._showShortDescription && _g.g._companyProfile._vat_rate > 0M)
            {
                __y += _printTaxDescription();
            }

            string _sale_code = __trans.Rows[0][_g.d.ic_trans._sale_code].ToString();

            // A salesperson line appears on receipts only when the sale code differs from the
            // cashier code.
            if (!__trans.Rows[0][_g.d.ic_trans._cashier_code].ToString().Equals(_sale_code) && (mode == _printSlipMode.ใบเสร็จรับเงิน))
            {
                __y += _printSlipText(__g, __width, __width, 0f, __y,
                    _getResource("พนักงานขาย", languageSelectIndex) + " : " + _sale_code,
                new Font(_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.Left, false);
            }
            // Full tax invoices add a 15-pixel gap, a receiver signature line that ends with the
            // sale code, and, if present, a remark block. The remark is wrapped to the slip width
            // with 15-pixel gaps around it.
            if (mode == _printSlipMode.ใบกำกับภาษีอย่างเต็ม)
            {

                __y += 15;

                __y += _printSlipText(__g, __width, __width, 0f, __y, _getResource("ผู้รับเงิน", languageSelectIndex) + "................................................................" + _sale_code,
                   new Font(_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.Left, false);

                if (__trans.Rows[0][_g.d.ic_trans._remark].ToString().Length > 0)
                {
                    __y += 15;
                    __y += _printSlipText(__g, __width, __width, 0f, __y, _getResource("หมายเหตุ", languageSelectIndex) + " ", new Font(_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.Left, false);
                    __y += _printSlipText(__g, __width, __width, 0f, __y, __trans.Rows[0][_g.d.ic_trans._remark].ToString(),
                        new Font(_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.Left, true);
                    __y += 15;
                }
            }

            // The configured footer text is always the last section drawn by the footer.
            __y += _printPOSFooterBill();

            return __y;
        }

        /// <summary>
        /// Returns the block height without moving __y. Each line is drawn at __y plus the height
        /// accumulated so far, and _printFooter adds the total. The VAT rate prints without
        /// decimals when it is whole, so 7 gives "7%" and 7.5 gives "7.50%".
        /// </summary>
        protected virtual float _printTaxBill()
        {
            float ft = 0;

            ft += _printSlipLine(__g, __width, __y + ft);

            if (this.__exceptVatAmount != 0M)
            {
                _printSlipText(__g, __width, __width, 0f, __y + ft, _getResource("มูลค่าสินค้ายกเว้นภาษีมูลค่าเพิ่ม", languageSelectIndex),
                    new Font(_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.Left, false);
                ft += _printSlipText(__g, __width, __width, 0f, __y + ft, this.__exceptVatAmount.ToString(this._formatNumber1),
                    new Font(_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.Right, false);
            }
            if ((this.__beforeVatAmount != 0M) || (this.__vatAmount != 0M))
            {
                _printSlipText(__g, __width, __width, 0f, __y + ft, _getResource("มูลค่าสินค้า", languageSelectIndex),
                    new Font(_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.Left, false);
                ft += _printSlipText(__g, __width, __width, 0f, __y + ft, this.__beforeVatAmount.ToString(this._formatNumber1),
                    new Font(_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.Right, false);
                string _vatRateStr = (this.__vatRate == Math.Round(this.__vatRate, 0)) ? this.__vatRate.ToString(this._formatNumber2) : this.__vatRate.ToString(this._formatNumber1);
                _printSlipText(__g, __width, __width, 0f, __y + ft, _getResource("ภาษีมูลค่าเพิ่ม", languageSelectIndex) + " : " + _vatRateStr + "%",
                    new Font(_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.Left, false);
                ft += _printSlipText(__g, __width, __width, 0f, __y + ft, this.__vatAmount.ToString(this._formatNumber1),
                    new Font(_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.Right, false);
                ft += _printSlipLine(__g, __width, __y + ft);
            }

            return ft;
        }

        /// <summary>
        /// The footer may hold [ABB]…[/ABB] and [VATFULL]…[/VATFULL] sections. Full tax mode
        /// removes the ABB section and keeps the VATFULL text without its tags; receipt mode does
        /// the opposite. The result is written back to _option._posFooter, so later slips using the
        /// same option object start from the reduced text. If the section to remove is absent, the
        /// footer prints with its tags unchanged.
        /// </summary>
        protected virtual float _printPOSFooterBill()
        {
            if (_option._posFooter.Trim().Length > 0)
            {
                string _footer = _option._posFooter;

                if (mode == _printSlipMode.ใบกำกับภาษีอย่างเต็ม)
                {
                    // The {1,} quantifier is greedy, so the match runs from the first opening tag
                    // to the last closing tag. Group 1 is everything in between.
                    // "Thanks[ABB]Short[/ABB][VATFULL]Full[/VATFULL]" in full tax mode therefore
                    // prints "ThanksFull".
                    Regex _regex = new Regex(@"\[ABB\]([\w\W\*\s\S]{1,})\[\/ABB\]");
                    if (_regex.IsMatch(_option._posFooter))
                    {
                        string _hitWord = _regex.Matches(_option._posFooter)[0].Groups[1].Value.ToString();
                        _footer = _footer.Replace("[ABB]" + _hitWord + "[/ABB]", string.Empty)
                            .Replace("[VATFULL]", string.Empty).Replace("[/VATFULL]", string.Empty);
                        _option._posFooter = _footer;
                    }
                }
                else if (mode == _printSlipMode.ใบเสร็จรับเงิน)
                {
                    Regex _regex = new Regex(@"\[VATFULL\]([\w\W\*\s\S]{1,})\[\/VATFULL\]");
                    if (_regex.IsMatch(_option._posFooter))
                    {
                        string _hitWord = _regex.Matches(_option._posFooter)[0].Groups[1].Value.ToString();
                        _footer = _footer.Replace("[VATFULL]" + _hitWord + "[/VATFULL]", string.Empty)
                            .Replace("[ABB]", string.Empty).Replace("[/ABB]", string.Empty);
                        _option._posFooter = _footer;
                    }
                }


                return _printSlipText(__g, __width, __width, 0f, __y, _option._posFooter, new Font(_option._fontFooterName, (float)_option._fontFooterSize), _printSlipTextStyle.Left, false);
            }

            return 0f;
        }

        /// <summary>
        /// Prints this bill's points when they are positive. It then prints the balance returned by
        /// _posProcess()._pointBalance for the customer code, when that is positive. Both values
        /// are formatted without decimals, and the lines are placed relative to __y without moving
        /// it.
        /// </summary>
        protected virtual float _printMemberPoint()
        {
            float ft = 0;

            if (this.__currentPoint > 0M)
            {
                _printSlipText(__g, __width, __width, 0f, __y + ft, _getResource("แต้มครั้งนี้", languageSelectIndex) + ":",
                new Font(_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.Left, false);
                ft += _printSlipText(__g, __width, __width, 0f, __y + ft, this.__currentPoint.ToString(_formatNumber2),
                new Font(_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.Right, false);
            }
            decimal point = new NorreRel._posProcess()._pointBalance(__cust_code, true);
            if (point > 0M)
            {
                _printSlipText(__g, __width, __width, 0f, __y + ft, _getResource("แต้มสะสมคงเหลือ", languageSelectIndex) + ":",
                    new Font(_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.Left, false);
                ft += _printSlipText(__g, __width, __width, 0f, __y + ft, point.ToString(this._formatNumber2),
                    new Font(_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.Right, false);
            }

            return ft;
        }

        /// <summary>
        /// The savings line appears only when the total is non-zero, but the separator is always
        /// added, so the returned height is at least 4.
        /// </summary>
        protected virtual float _printSaveAmount()
        {
            float ft = 0;
            if (__saveAmount != 0M)
            {
                _printSlipText(__g, __width, __width, 0f, __y + ft, _getResource("คุณประหยัดครั้งนี้", languageSelectIndex),
                    new Font(_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.Left, false);
                ft += _printSlipText(__g, __width, __width, 0f, __y + ft, __saveAmount.ToString(this._formatNumber1),
                    new Font(_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.Right, false);
            }

            ft += _printSlipLine(__g, __width, __y + ft);
            return ft;
        }

        /// <summary>
        /// The custom header is centred line by line, with trimMode on so that each line's own
        /// spaces do not shift the centring.
        /// </summary>
        protected virtual float _printPOSHeader()
        {
            return _printSlipText(__g, __width, __width, 0f, __y,
                this._option._posHeader,
                new Font(_option._fontHeaderName, (float)_option._fontHeaderSize), _printSlipTextStyle.Center, false, true);
        }

        protected virtual float _printCompanyName()
        {
            return _printSlipText(__g, __width, __width, 0f, __y, __ltdName,
                new Font(_option._fontHeaderName, _option._fontHeaderSize), _printSlipTextStyle.Center, false);
        }

        protected virtual float _printCompanyAddress()
        {
            return _printSlipText(__g, __width, __width, 0f, __y, __ltdAddress,
                new Font(_option._fontHeaderName, _option._fontHeaderSize), _printSlipTextStyle.Center, false);
        }

        /// <summary>
        /// Combines telephone and fax into one centred line. When only a fax exists, the leading
        /// space is removed by the Trim at the start of _printSlipText. With neither value, nothing
        /// is drawn and 0 is returned.
        /// </summary>
        protected virtual float _printTelephone()
        {
            string _telText = "";
            if (__ltdTel.Trim().Length > 0)
            {
                _telText = _getResource("โทรศัพท์", languageSelectIndex) + ":" + __ltdTel.Trim();
            }
            if (__ltdFax.Trim().Length > 0)
            {
                _telText = _telText + " " + _getResource("โทรสาร", languageSelectIndex) + ":" + __ltdFax.Trim();
            }
            if (_telText.Length > 0)
            {
                return _printSlipText(__g, __width, __width, 0f, __y, _telText,
                    new Font(_option._fontHeaderName, _option._fontHeaderSize), _printSlipTextStyle.Center, false);
            }
            return 0f;
        }

        /// <summary>
        /// The company tax ID line is printed only when a non-blank tax ID is present.
        /// </summary>
        protected virtual float _printTax()
        {
            if ((__ltdTax != null) && (__ltdTax.Trim().Length > 0))
            {
                return _printSlipText(__g, __width, __width, 0f, __y,
                    _getResource("เลขประจำตัวผู้เสียภาษีอากร", languageSelectIndex) + " : " + __ltdTax,
                    new Font(_option._fontHeaderName, (float)_option._fontHeaderSize), _printSlipTextStyle.Center, false);
            }
            return 0f;
        }

        /// <summary>
        /// The bill heading goes through _getResource, so it may be a resource key; it is printed
        /// bold and centred only when non-empty.
        /// </summary>
        protected virtual float _printHeader()
        {
            if (_headerBill.Length > 0)
            {
                return _printSlipText(this.__g, this.__width, this.__width, 0f, this.__y, this._getResource(this._headerBill, this.languageSelectIndex),
                    new Font(_option._fontDetailName, (float)_option._fontDetailSize, FontStyle.Bold), _printSlipTextStyle.Center, false);
            }
            return 0f;
        }

        /// <summary>
        /// The slip heading is printed on every slip, centred, after being passed through
        /// _getResource.
        /// </summary>
        protected virtual float _printHeaderSlip()
        {
            return _printSlipText(__g, __width, __width, 0f, __y, this._getResource(_headerSlip, languageSelectIndex), new Font(_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.Center, false);
        }

        /// <summary>
        /// Draws the machine description at the left and returns 0, so the next section,
        /// _printCashier, draws on the same line.
        /// </summary>
        protected virtual float _printPOSMachineID()
        {
            _printSlipText(__g, __width, __width, 0f, __y, _getResource("เลขเครื่อง", languageSelectIndex) + " : " + __trans.Rows[0]["pos_id_desc"].ToString(), new Font(_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.Left, false);
            return 0f;
        }

        /// <summary>
        /// Receipts show the first space-separated word of the cashier name; an exception while
        /// reading it leaves the field empty. Full tax invoices show the cashier code instead. The
        /// text is right-aligned, so it shares the machine-ID line.
        /// </summary>
        protected virtual float _printCashier()
        {

            string _cashier_code = "";
            try
            {
                _cashier_code = __trans.Rows[0]["cashier_name"].ToString().Split(' ')[0].ToString().Trim();
            }
            catch
            {
            }

            if (mode == _printSlipMode.ใบกำกับภาษีอย่างเต็ม)
            {
                _cashier_code = __trans.Rows[0][_g.d.ic_trans._cashier_code].ToString();
            }

            return _printSlipText(__g, __width, __width, 0f, __y, _getResource("พนักงาน", languageSelectIndex) + " : " + _cashier_code, new Font(_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.Right, false);
        }

        /// <summary>
        /// Cancel lines appear when the bill heading contains "ยกเลิก". The cancelled document
        /// number is read from the "cancel_doc_no" column; _printCancelDocTitle2 below adds its
        /// date from "cancel_doc_date".
        /// </summary>
        protected virtual float _printCancelDocTitle()
        {
            float retval = 0f;
            if (this._headerBill.IndexOf("ยกเลิก") != -1)
            {

                string _cancel_doc_no = __trans.Rows[0]["cancel_doc_no"].ToString();

                retval += _printSlipText(__g, __width, __width, 0, __y, _getResource("เลขที่เอกสารยกเลิก", languageSelectIndex) + ":" + _cancel_doc_no, new Font(_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.Left, false);

            }
            return retval;
        }

        protected virtual float _printCancelDocTitle2()
        {
            float retval = 0f;
            if (_headerBill.IndexOf("ยกเลิก") != -1)
            {

                string __cancel_doc_date = MyLib._myGlobal._convertDateFromQuery(__trans.Rows[0]["cancel_doc_date"].ToString()).ToString("dd-MM-yyyy", new CultureInfo("th-TH"));

                retval += _printSlipText(__g, __width, __width, 0, __y, _getResource("วันที่", languageSelectIndex) + ":" + __cancel_doc_date, new Font(_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.Left, false);
            }
            return retval;
        }

        /// <summary>
        /// Prints "name (code)" for a member and returns 0 when the member code is blank.
        /// </summary>
        protected virtual float _printMemberRow()
        {
            if (__memberCode.Trim().Length > 0)
            {
                return _printSlipText(__g, __width, __width, 0f, __y,
                    _getResource("สมาชิก", languageSelectIndex) + " : " + __memberName + " (" + __memberCode + ")",
                    new Font(_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.Left, false);
            }
            return 0f;
        }

        /// <summary>
        /// Full tax invoices get document number, reference, date@time, customer name, tax ID, a
        /// head-office/branch check box line and address, each line below the last, with wrapping
        /// for the customer lines. Other modes show the member, table label and, for
        /// Restaurant/Cafe, the table's open and close times.
        /// </summary>
        protected virtual float _printHeader2()
        {

            float retval = 0f;
            if (this.mode == _printSlipMode.ใบกำกับภาษีอย่างเต็ม)
            {

                retval += _printSlipText(__g, __width, __width, 0f, __y + retval, _getResource("เลขที่", languageSelectIndex) + ":" +
                    __docNo,
                    new Font(_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.Left, false);
                retval += _printSlipText(__g, __width, __width, 0f, __y + retval, _getResource("เลขที่อ้างอิง", languageSelectIndex) + ":" +
                    __docRefNo,
                    new Font(_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.Left, false);
                retval += _printSlipText(__g, __width, __width, 0f, __y + retval,
                    _getResource("วันที่", languageSelectIndex) + ":" + __docDate + "@" + __trans.Rows[0][_g.d.ic_trans._doc_time].ToString(), new Font(_option._fontDetailName, (float)_option._fontDetailSize),
                    _printSlipTextStyle.Left, false);

                retval += _printSlipText(__g, __width, __width, 0f, __y + retval,
                    _getResource("ลูกค้า", languageSelectIndex) + " : " + __memberName, new Font(_option._fontDetailName, (float)_option._fontDetailSize),
                    _printSlipTextStyle.Left, true);
                retval += _printSlipText(__g, __width, __width, 0f, __y + retval,
                    _getResource("เลขประจำตัวผู้เสียภาษี", languageSelectIndex) + " : " + __cust_taxid,
                    new Font(_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.Left, true);

                // Branch type "1" ticks the branch box and adds the branch number, for example " [
                // ] head office [ x ] branch 00001". Any other value ticks the head-office box.
                retval += _printSlipText(__g, __width, __width, 0f, __y + retval,
                    (__branch_type == "1") ? " [   ] " + __headquatreStr + " [ x ] " + __branchStr + " " + __branch_code : " [ x ] " + __headquatreStr + " [   ] " + __branchStr,
                    new Font(_option._fontDetailName, (float)_option._fontDetailSize),
                    _printSlipTextStyle.Left, true);

                retval += _printSlipText(__g, __width, __width, 0f, __y + retval, _getResource("ที่อยู่", languageSelectIndex) + " : " + __memberAddress,
                    new Font(_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.Left, true);
            }
            else
            {
                if (__memberCode.Trim().Length > 0)
                {
                    retval += _printMemberRow();
                }

                if (__tableNumberStr.Length > 0)
                {
                    retval += _printSlipText(__g, __width, __width, 0f, __y + retval,
                        _getResource("หมายเลขโต๊ะ", languageSelectIndex) + " : " + __tableNumberStr, new Font(_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.Left, false);
                }
                if (MyLib._myGlobal._isVersionEnum == MyLib._myGlobal._versionType.Restaurant
                    || MyLib._myGlobal._isVersionEnum == MyLib._myGlobal._versionType.Cafe)
                {
                    // Open and close times use the header font rather than the detail font, and
                    // appear only when a table transaction row exists.
                    if (__table_trans.Rows.Count > 0)
                    {
                        retval += _printSlipText(__g, __width, __width, 0f, __y + retval,
                            _getResource("เวลาเข้า", languageSelectIndex) + " : " + __table_trans.Rows[0][_g.d.table_trans._open_doc_time].ToString() + " " +
                            _getResource("เวลาออก", languageSelectIndex) + " : " + __table_trans.Rows[0][_g.d.table_trans._close_doc_time].ToString(), new Font(_option._fontHeaderName, (float)_option._fontHeaderSize), _printSlipTextStyle.Left, false);
                    }
                }
            }
            return retval;
        }

        /// <summary>
        /// Returns the height of the product entry. Without a member, that is the name block. With
        /// a member, it is the name block plus the member-price line, and the amount is printed on
        /// that member-price line.
        /// </summary>
        protected virtual float _printProductRow(int row, _itemRowPrintClass item)
        {
            float retVal = 0;
            StringBuilder _itemNameTmp = new StringBuilder();
            float _lineHeight;

            if (languageSelectIndex == 0)
            {
                _itemNameTmp.Append(item._itemName);
            }
            else
            {
                string _nameEng = item._itemNameEnglish;
                if (_nameEng.Length > 0)
                {
                    _itemNameTmp.Append(_nameEng);
                }
                else
                {
                    _itemNameTmp.Append(item._itemName);
                }
            }
            // Appends the unit price when it differs from the line total and is non-zero: a
            // default price of 50 with a total of 100 prints "Name @50.00".
            if ((item._priceDefault != item._sumAmount) && (item._priceDefault != 0M))
            {
                _itemNameTmp.Append(" @" + item._priceDefault.ToString(_formatNumber1));
            }

            // Without a member the name wraps at 80% of the width, keeping it clear of the amount
            // printed on the same line. With a member the amount moves to the member-price line,
            // so the name may use the full width.
            _lineHeight = _printSlipText(__g, __width, (__memberCode.Trim().Length == 0) ? __width * 0.8f : __width, 0f, __y + retVal,
                _itemNameTmp.ToString(),
                new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.Left, true);

            if (__memberCode.Trim().Length > 0)
            {
                // The member price is total divided by quantity. A total of 90 at quantity 3
                // prints "@30.00x3". A quantity of 1 or less omits the "x" part, and a fractional
                // quantity such as 2.5 prints as "2.50".
                decimal _memberPrice = item._sumAmount / item._qty;
                string _temp1 = item._qty == System.Math.Round(item._qty, 0) ? item._qty.ToString(_formatNumber2) : item._qty.ToString(_formatNumber1);
                string pp = _memberPrice.ToString(_formatNumber1);
                StringBuilder _itemRowRaw = new StringBuilder(this._getResource("ราคาสมาชิก", languageSelectIndex) + " @" + pp);
                if (item._qty > 1M)
                {
                    _itemRowRaw.Append("x");
                    _itemRowRaw.Append(_temp1);
                }

                retVal += _lineHeight;
                _lineHeight = _printSlipText(__g, __width, __width, 5f, __y + retVal,
                    _itemRowRaw.ToString(),
                    new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.Left, false);
            }

            // The amount's right edge sits 15 pixels inside __width. The V/E marker printed next
            // is right-aligned at __width, so with __width 270 the amount ends at 255 and the
            // marker fills the gap.
            this._printSlipText(__g, __width - 15f, __width - 10f, 0f, this.__y + retVal,
                item._sumAmount.ToString(_formatNumber1),
                new Font(_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.Right, false);

            if (this._option._showTaxDetail)
            {
                this._printSlipText(__g, __width, __width, 0f, this.__y + retVal,
                    item._extraWord,
                    new Font(_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.Right, false);
            }
            // Adds the height of the last line drawn: the name block without a member, or the
            // member-price line with one.
            retVal += _lineHeight;
            return retVal;
        }

        /// <summary>
        /// A promotion name wraps at 80% of the width, and its amount is right-aligned 15 pixels
        /// inside the width on the first line. Only the name block's height is returned.
        /// </summary>
        protected virtual float _printPromotionRow(int row, _itemRowPrintClass item)
        {
            StringBuilder _itemNameTmp = new StringBuilder();
            _itemNameTmp.Append(item._itemName);

            float retval = this._printSlipText(__g, __width, __width * 0.8f, 0f, __y,
                _itemNameTmp.ToString(),
                new Font(_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.Left, true);

            this._printSlipText(__g, this.__width - 15f, this.__width - 10f, 0f, this.__y,
                item._sumAmount.ToString(this._formatNumber1),
                new Font(_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.Right, false);


            return retval;
        }

        /// <summary>
        /// The lookup matches doc_line_number against the detail row index as a quoted string, for
        /// example doc_line_number='4'. Only the first matching serial number is printed.
        /// </summary>
        protected virtual float _printSerialNumberRow(int row)
        {
            if (__serialNumberTable != null && __serialNumberTable.Rows.Count > 0)
            {

                DataRow[] __result = __serialNumberTable.Select(_g.d.ic_trans_serial_number._doc_line_number + "='" + row.ToString() + "'");
                if (__result.Length > 0)
                {
                    return _printSlipText(__g, __width, __width, 0f, __y, "S/N:" + __result[0][_g.d.ic_trans_serial_number._serial_number].ToString()
                        , new Font(_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.Left, false);
                }
            }

            return 0f;
        }

        protected virtual float _printDocNoAndDocDate()
        {
            string _r = (_getResource("เลขที่", languageSelectIndex) + ":" + __docNo) +
                         (" " + _getResource("วันที่", languageSelectIndex) + ":" + __docDate + "@" + __trans.Rows[0][_g.d.ic_trans._doc_time].ToString());
            return _printSlipText(__g, __width, __width, 0f, __y,
                _r,
                new System.Drawing.Font(_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.Left, false);
        }

        /// <summary>
        /// Repeats its caller's condition, so it returns 0 whenever short descriptions are off or
        /// the company VAT rate is not positive.
        /// </summary>
        protected virtual float _printTaxDescription()
        {
            if (_option._showShortDescription && _g.g._companyProfile._vat_rate > 0M)
            {
                return _printSlipText(__g, __width, __width, 0f, __y
                    , "V=" + _getResource("สินค้ามีภาษีมูลค่าเพิ่ม", languageSelectIndex) +
                     " E=" + _getResource("สินค้ายกเว้นภาษี", languageSelectIndex),
                    new Font(_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.Left, false);
            }
            return 0;
        }

        /// <summary>
        /// &amp;&amp; binds tighter than ||, so a line is drawn when closing a table on a non-dot
        /// printer, or when printer type is "1". Either way 4 pixels are returned, so the spacing
        /// is the same whether or not a line appears, and the line sits 2 pixels below y.
        /// </summary>
        protected float _printSlipLine(Graphics g, float paperWidth, float y)
        {
            if ((this._isScreenCloseTable && !this._orderDeviceConfig._is_dot_printer) ||
                (this._posConfig._printerType != null) &&
                (this._posConfig._printerType.Equals("1")))
            {
                g.DrawLine(new Pen(Brushes.Black), 0f, y + 2f, paperWidth, y + 2f);
            }
            return 4f;
        }

        /// <summary>
        /// Same condition and 4-pixel spacing as the overload above, drawn with the given pen
        /// width.
        /// </summary>
        protected float _printSlipLine(Graphics g, float paperWidth, float y, float penWidth)
        {
            if ((this._isScreenCloseTable && !this._orderDeviceConfig._is_dot_printer) ||
                (this._posConfig._printerType != null) &&
                (this._posConfig._printerType.Equals("1")))
            {
                g.DrawLine(new Pen(Brushes.Black, penWidth), 0f, y + 2f, paperWidth, y + 2f);
            }
            return 4f;
        }

        /// <summary>
        /// Shorter overloads fill in the defaults: left alignment, no wrapping, no trimming and, at
        /// the end of the chain, maxLine -1 for no line limit.
        /// </summary>
        protected float _printSlipText(Graphics g, float paperWidth, float textWidth, float x, float y, string text, Font textFont)
        {
            return this._printSlipText(g, paperWidth, textWidth, x, y, text, textFont, _printSlipTextStyle.Left, false);
        }

        protected float _printSlipText(Graphics g, float paperWidth, float textWidth, float x, float y, string text, Font textFont, _printSlipTextStyle style)
        {
            return this._printSlipText(g, paperWidth, textWidth, x, y, text, textFont, style, false);
        }

        protected float _printSlipText(Graphics g, float paperWidth, float textWidth, float x, float y, string text, Font textFont, _printSlipTextStyle style, bool warpString)
        {
            return this._printSlipText(g, paperWidth, textWidth, x, y, text, textFont, style, warpString, false);
        }

        protected float _printSlipText(Graphics g, float paperWidth, float textWidth, float x, float y, string text, Font textFont, _printSlipTextStyle style, bool warpString, bool trimMode)
        {
            return this._printSlipText(g, paperWidth, textWidth, x, y, text, textFont, style, warpString, trimMode, -1);
        }

        /// <summary>
        /// Trims the whole text and splits it on '\n'. With warpString, each paragraph is cut to
        /// textWidth by _cutString. Right alignment puts each line's right edge at paperWidth and
        /// ignores x; Center centres within paperWidth; Left draws at x. The return value is the
        /// total height drawn, so callers either add it to __y or discard it to keep the next text
        /// on the same line.
        /// </summary>
        protected float _printSlipText(Graphics g, float paperWidth, float textWidth, float x, float y,
            string text, Font textFont, _printSlipTextStyle style, bool warpString, bool trimMode, int maxLine)
        {
            float _x = x;
            float _y = 0;
            string[] _strList = text.Trim().Split('\n');
            for (int i = 0; i < _strList.Length; i++)
            {
                ArrayList _strTemp02 = new ArrayList();
                if (warpString)
                {
                    _strTemp02 = MyLib._myUtil._cutString(g, _strList[i], textFont, textWidth);
                }
                else
                {
                    _strTemp02.Add(_strList[i]);
                }
                // maxLine limits the lines drawn per paragraph, not in total. A paragraph that
                // wraps into 5 lines with maxLine 2 draws only the first 2.
                int _len2 = (_strTemp02.Count > maxLine && maxLine != -1) ? maxLine : _strTemp02.Count;
                for (int j = 0; j < _len2; j++)
                {
                    string _text = trimMode ? _strTemp02[j].ToString().Trim() : _strTemp02[j].ToString();
                    SizeF _strSize = g.MeasureString(_text, textFont);
                    switch (style)
                    {
                        case _printSlipTextStyle.Right:
                            _x = paperWidth - _strSize.Width;
                            break;

                        case _printSlipTextStyle.Center:
                            _x = (paperWidth - _strSize.Width) / 2;
                            break;
                    }

                    g.DrawString(_text, textFont, Brushes.Black, _x, y + _y);
                    // Each line advances 90% of its measured height, so a line measured at 20
                    // pixels moves the next one down 18.
                    _y += (_strSize.Height * 0.9f);
                }
            }
            return _y;
        }

        /// <summary>
        /// Builds a barcode bitmap through BarcodeLib. The alignment, barcode type and label
        /// position are mapped from this program's enums to BarcodeLib's own: an unmapped type
        /// stays UNSPECIFIED, and an unlisted label position falls back to bottom centre. If Encode
        /// throws, the empty bitmap of the requested size is returned instead.
        /// </summary>
        public System.Drawing.Image _getBarcodeImage(string __CodeStr, System.Drawing.Size __size, _textAlign __barcodeAlign,
            _barcodeType __type, bool __showlabel, _barcodeLabelPosition __labelPosition, Font __myFont,
            RotateFlipType __flipType, Color __foreColoe, Color __backColor)
        {
            Image __result = new Bitmap(__size.Width, __size.Height);

            AlignmentPositions __Barcode_align = AlignmentPositions.CENTER;
            if (__barcodeAlign == _textAlign.Left)
            {
                __Barcode_align = AlignmentPositions.LEFT;
            }
            if (__barcodeAlign == _textAlign.Right)
            {
                __Barcode_align = AlignmentPositions.RIGHT;
            }

            TYPE __type_control = TYPE.UNSPECIFIED;
            switch (__type)
            {
                case _barcodeType.UPC:
                    __type_control = TYPE.UPCA;
                    break;
                case _barcodeType.EAN13:
                    __type_control = TYPE.EAN13;
                    break;
                case _barcodeType.EAN8:
                    __type_control = TYPE.EAN8;
                    break;
                case _barcodeType.Standard2of5:
                    __type_control = TYPE.Standard2of5;
                    break;
                case _barcodeType.CODE39:
                    __type_control = TYPE.CODE39;
                    break;
                case _barcodeType.CODE128:
                    __type_control = TYPE.CODE128;
                    break;
            }

            BarcodeLib.Barcode __barcodeObj = new BarcodeLib.Barcode();

            __barcodeObj.IncludeLabel = __showlabel;
            __barcodeObj.LabelFont = __myFont;
            __barcodeObj.Alignment = __Barcode_align;
            __barcodeObj.RotateFlipType = __flipType;
            switch (__labelPosition)
            {
                case _barcodeLabelPosition.BottomLeft:
                    __barcodeObj.LabelPosition = BarcodeLib.LabelPositions.BOTTOMLEFT;
                    break;
                case _barcodeLabelPosition.BottomRight:
                    __barcodeObj.LabelPosition = BarcodeLib.LabelPositions.BOTTOMRIGHT;
                    break;
                case _barcodeLabelPosition.TopCenter:
                    __barcodeObj.LabelPosition = BarcodeLib.LabelPositions.TOPCENTER;
                    break;
                case _barcodeLabelPosition.TopLeft:
                    __barcodeObj.LabelPosition = BarcodeLib.LabelPositions.TOPLEFT;
                    break;
                case _barcodeLabelPosition.TopRight:
                    __barcodeObj.LabelPosition = BarcodeLib.LabelPositions.TOPRIGHT;
                    break;
                default:
                    __barcodeObj.LabelPosition = BarcodeLib.LabelPositions.BOTTOMCENTER;
                    break;
            }

            try
            {
                __result = __barcodeObj.Encode(__type_control, __CodeStr, __foreColoe, __backColor, __size.Width, __size.Height);
            }
            catch
            {
            }

            return __result;
        }

        /// <summary>
        /// For language 0, the name is resolved through the default resource lookup. For other
        /// languages, the key is the name prefixed with "pos_slip_". When that lookup returns the
        /// name itself, the Thai resource is used instead.
        /// </summary>
        public string _getResource(string name, int languageIndex)
        {
            if (languageIndex != 0)
            {

                string _value = MyLib._myResource._findResource("pos_slip_" + name, name, true, languageIndex)._str;
                if (_value.Equals(name))
                {
                    return MyLib._myGlobal._resource(name, MyLib._languageEnum.Thai, false, true);
                }

                return _value;
            }

            return MyLib._myGlobal._resource(name);
        }
    }
}
