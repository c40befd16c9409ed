/*
 * Turns one line of point-of-sale input into a priced sale item. The input may be a quantity and a
 * code joined by '*', a weighing-scale barcode, a barcode, a serial number or an item code.
 * _search stores the session settings in fields, handles weighing-scale codes, and then tries
 * _findWithBarcode, _findWithSerialNumber and _findWithItemCode in that order. The helpers read
 * those fields, so they depend on _search having run first. Everything the screen must do (sounds,
 * messages, textbox commands, customer display, stock and customer checks) goes out through
 * events, each of which is skipped or defaulted when no handler is attached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MyLib;
using LordeRio;
using NorreRel;
using System.Windows.Forms;
using System.Data;

namespace BeltaDor
{
    /// <summary>
    /// Holds the per-scan settings and the last matched barcode and item code between calls, so one
    /// instance serves a single POS screen and its fields are overwritten on every _search.
    /// </summary>
    public class _posSearchProduct
    {
        #region Public EventArgs
        
        /// <summary>
        /// Carries a textbox command string plus optional set and price data to the host. The short
        /// _command overload fills the extra arguments with false, empty strings and zeros.
        /// </summary>
        public delegate void _sendCommand(string source, string serialNumber , bool isPriceChange, string refGuid, string icCodeMain, decimal setRefQty, decimal setRefPrice, decimal priceSetRatio, string extraItemName);
        public event _sendCommand _sendPOSCommand;

        public delegate void _sendMessagePOS(string __object, string __message, string serialNumber);
        public event _sendMessagePOS sendMessagePOS;

        public delegate void _playSoundDelegate(string sound);
        public event _playSoundDelegate playSoundEventargs;

        /// <summary>
        /// The host answers whether a customer has been chosen. _checkSelectCust treats a missing
        /// handler as true, so the sale is never blocked when nothing is subscribed.
        /// </summary>
        public delegate bool _checkSelectCustDelegate();
        public event _checkSelectCustDelegate _checkSelectCustEventargs;

        public delegate bool _checkDrugInterActiveDelegate(string itemCode);
        public event _checkDrugInterActiveDelegate _checkDrugInterActiveEventArgs;

        /// <summary>
        /// Returns false when no handler is attached, so an unhandled check means no interaction is
        /// reported.
        /// </summary>
        public bool _checkDrugInteractive(string itemCode)
        {
            if (_checkDrugInterActiveEventArgs != null)
                return _checkDrugInterActiveEventArgs(itemCode);
            return false;
        }

        public delegate void _setAutoInsertItemMode(bool mode);
        public event _setAutoInsertItemMode _setAutoInsertItemArgs;

        public delegate bool _getAutoInsertItemMode();
        public event _getAutoInsertItemMode _getAutoInsertItemArgs;

        /// <summary>
        /// Reads and writes the mode through the host's two events. With no getter handler it reads
        /// false, and with no setter handler a write is dropped.
        /// </summary>
        public bool _autoInsertItem
        {
            get { if (_getAutoInsertItemArgs != null) return _getAutoInsertItemArgs(); return false; }
            set { if (_setAutoInsertItemArgs != null) _setAutoInsertItemArgs(value); }
        }

        /// <summary>
        /// Lets the host decide whether stock is enough. mode, the balance table, item code,
        /// quantity in base units and item type are passed in. _checkbalanceControl returns true
        /// when nothing is attached.
        /// </summary>
        public delegate bool _checkBalanceControlDelegate(int mode, DataTable dataTable, string itemCode, string barcode, decimal qty, int itemType);
        public event _checkBalanceControlDelegate _checkBalanceControlEventArgs;

        public delegate void _writeCustomerDisplayDelegate(string Line1, string Line2, string align1, string align2, int lineLenght);
        public event _writeCustomerDisplayDelegate _writeCustomerDisplayEventArgs;

        /// <summary>
        /// Forwards two display lines and their alignments to the customer display. _search calls
        /// it with the line count from the screen config.
        /// </summary>
        public void _writeDisplay(string Line1, string Line2, string align1, string align2, int lineLenght)
        {
            if(_writeCustomerDisplayEventArgs != null)
            {
                _writeCustomerDisplayEventArgs(Line1, Line2, align1, align2, lineLenght);
            }
        }

        public bool _checkSelectCust()
        {
            if (_checkSelectCustEventargs != null)
                return _checkSelectCustEventargs();
            return true;
        }
        #endregion
        //ตัวแปรสำหรับELยัดค่ากลับให้_myPosฝั่งpropertyที่จะยิง_source
        public delegate void _updatePosItemDelegate(_posClientItemClass item);
        /// <summary>
        /// Raised only by the weighing-scale branch of _search when a code carries both price and
        /// weight. It sends the barcode and the per-unit price worked back from the printed total,
        /// so the host can override the line's price.
        /// </summary>
        public event _updatePosItemDelegate _updatePosItemEventArgs;
        #region private class
        
        /// <summary>
        /// Set on each _search call; the find helpers read it for sounds, vat type, POS id and
        /// customer warning. It is unset until the first search.
        /// </summary>
        private SMLPOSControl._posScreenConfig _posConfig;
        private BeltaDor.service.IPOSProductService posProductService;
        private bool _isTableCheckOut;
        private bool _balance_control;
        private bool _isPharmacist;
        private bool _use_item_set;
        private bool isPriceChange;//เพิ่มด่วน
        /// <summary>
        /// Display format for the price on the customer display, e.g. 1234.5 shows as "1,234.50".
        /// </summary>
        string _formatNumber1 = "#,0.00";
        
        #endregion

        #region Public class
        /// <summary>
        /// Set only by _findWithBarcode when a member other than the default customer is selected.
        /// Unlike the two fields below, _search does not reset it.
        /// </summary>
        public string _lastBuy = "";
        /// <summary>
        /// Reset to empty at the start of each _search and set by the find helpers, so after a
        /// search they hold the last matched barcode and item code, or stay empty when nothing
        /// matched.
        /// </summary>
        public string _lastBarcode = "";
        public string _lastItemCode = "";
        private string custCode = "";
        private string memberCode = "";
        private string _posDefaultCust = "";
        bool _isStaff = false;
        private string posWareHouse = "";
        private string posLocation = "";
        /// <summary>
        /// Chooses which of the four barcode price columns is used. 0 and 1 both mean the first
        /// column, and any other value leaves the price at zero.
        /// </summary>
        int _posConfigPriceNumber = 0;
        #endregion

        public _posSearchProduct(BeltaDor.service.IPOSProductService posProductService)
        {
            this.posProductService = posProductService;
        }
        /// <summary>
        /// Returns true (stock is enough) when no handler is attached, so balance checks only block
        /// a sale when the host implements them.
        /// </summary>
        private bool _checkbalanceControl(int mode, DataTable dataTable, string itemCode, string barcode, decimal qty, int itemType)
        {
            if (_checkBalanceControlEventArgs != null)
                return _checkBalanceControlEventArgs(mode, dataTable, itemCode, barcode, qty, itemType);
            return true;
        }

        public void _command(string commandStr, string serialNumber)
        {
            if (_sendPOSCommand != null)
            {
                _sendPOSCommand(commandStr, serialNumber, false, "", "", 0, 0, 0, "");
            }
        }

        public void _command(string source, string serialNumber, bool isPriceChange, string refGuid, string icCodeMain, decimal setRefQty, decimal setRefPrice, decimal priceSetRatio, string extraItemName)
        {            
             if (_sendPOSCommand != null)
             {                
                 _sendPOSCommand(source, serialNumber, isPriceChange, refGuid, icCodeMain, setRefQty, setRefPrice, priceSetRatio, extraItemName);
             }
        }

        public void _playSound(string sound)
        {
            if (playSoundEventargs != null)
            {
                playSoundEventargs(sound);
            }
        }
        public void _sendMessage(string __object, string __message, string serialNumber)
        {
            if (sendMessagePOS != null)
            {
                sendMessagePOS(__object, __message, serialNumber);
            }
        }
        /// <summary>
        /// Runs one scan. It copies the session settings into fields, splits off an optional
        /// quantity, tries the weighing-scale format, then looks the code up. Failures are reported
        /// through the result's _nextProcess flag and message boxes rather than by throwing.
        /// </summary>
        public _searchProductResult _search(SMLPOSControl._posScreenConfig posConfig
            , string posWareHouse, string posLocation
            , string _posDefaultCust
            , string custCode
            , string memberCode, bool _isStaff, int _posConfigPriceNumber, bool _isTableCheckOut
            , bool _isPharmacist, bool _use_item_set, bool _balance_control, bool _show_barcode_picture
            , List<_posClientItemClass> _itemList
            , string command, string serialNumber
            , bool isPriceChange, string refGuid, string icCodeMain, decimal setRefQty, decimal setRefPrice, decimal priceSetRatio, string extraItemName)
        {
            // These must be set before any find helper runs, because the helpers read the fields
            // rather than parameters.
            _lastBarcode = "";
            _lastItemCode = "";
            this._posConfig = posConfig;           
            this._isTableCheckOut = _isTableCheckOut;
            this.custCode = custCode;
            this._balance_control = _balance_control;
            this._isPharmacist = _isPharmacist;
            this._use_item_set = _use_item_set;
            this.isPriceChange = isPriceChange;

            this._posConfigPriceNumber = _posConfigPriceNumber;

            this.memberCode = memberCode;
            this._posDefaultCust = _posDefaultCust;
            this._isStaff = _isStaff;
            this.posWareHouse = posWareHouse;
            this.posLocation = posLocation;

            _searchProductResult ret = new _searchProductResult();
            this._posConfig = posConfig;

            // split "*"
            string[] barcodeSep = command.ToString().ToUpper().Trim().Split('*');
            decimal inputQty = 1;
            string barCode = "";
            if (barcodeSep.Length == 2)
            {
                decimal __inputQty = _myGlobal._decimalPhase(barcodeSep[0].ToString());
                // A prefix that parses to zero, e.g. "0*ABC", leaves the quantity at 1 instead of
                // adding a zero line.
                if (__inputQty != 0)
                {
                    inputQty = __inputQty;
                }
                barCode = barcodeSep[1].ToString().ToUpper();
            }
            else
            {
                barCode = barcodeSep[0].ToString().ToUpper();
            }

            // Clears the input textbox before any lookup, so the scale branch below can append its
            // rewritten "qty*code" text into an empty box.
            _sendMessage("clear:textbox,input", null, serialNumber);
            // Scale handling is attempted only when a scale prefix is configured. Any exception
            // inside it is swallowed, and the normal lookup further down runs anyway.
            if (_posConfig._weight_scale_prefix.Length > 0)
            {
                try
                {
                    bool _passProgram = false;
                    bool _isCashier = false;
                    string sub_barcode_1 = "";
                    string sub_barcode_2 = "";
                    decimal _scale_price = 0;
                    decimal _scale_qty = 0;
                    try
                    {
                        // Config positions are 1-based and inclusive. A prefix at 1..2 reads
                        // Substring(0, 2) and an item part at 3..7 reads Substring(2, 5). Any
                        // position outside the barcode throws, leaving _passProgram false so the
                        // scan is not treated as a scale code.
                        sub_barcode_1 = barCode.Substring(_posConfig._weight_prefix_start - 1, _posConfig._weight_prefix_stop - _posConfig._weight_prefix_start + 1);
                        sub_barcode_2 = barCode.Substring(_posConfig._weight_ic_code_start - 1, _posConfig._weight_ic_code_stop - _posConfig._weight_ic_code_start + 1);
                        //ถ้า จำนวนหลักราคา เป็น 0
                        //และ จำนวนหลักสินค้า ต้องไม่เป็น 0 ด้วย
                        if (_posConfig._weight_price_start == 0 && _posConfig._weight_price_stop == 0 &&
                            _posConfig._weight_qty_start > 0 && _posConfig._weight_qty_stop > 0)
                        {
                            _scale_qty = _myGlobal._decimalPhase(barCode.Substring(_posConfig._weight_qty_start - 1, _posConfig._weight_qty_stop - _posConfig._weight_qty_start + 1));
                        }
                        else
                        {
                            if (_posConfig._weight_qty_start != 0 && _posConfig._weight_qty_stop != 0)
                            {
                                // The quantity is read only when the barcode is longer than the
                                // quantity stop or the price stop position. Otherwise _scale_qty
                                // stays 0.
                                if (barCode.Length > _posConfig._weight_qty_stop || barCode.Length > _posConfig._weight_price_stop)
                                {
                                    _scale_qty = _myGlobal._decimalPhase(barCode.Substring(_posConfig._weight_qty_start - 1, _posConfig._weight_qty_stop - _posConfig._weight_qty_start + 1));
                                }
                            }
                            // If no price positions are configured here (start 0), Substring gets
                            // -1 and throws, which the catch turns into "not a scale code".
                            _scale_price = _myGlobal._decimalPhase(barCode.Substring(_posConfig._weight_price_start - 1, _posConfig._weight_price_stop - _posConfig._weight_price_start + 1));
                            // Codes carrying both a weight and a price mark the price-override
                            // path used further down.
                            if (_scale_qty > 0 && _scale_price > 0)
                                _isCashier = true;
                        }
                        _passProgram = true;
                    }
                    catch
                    {
                    }

                    // The code counts as a scale code only if its prefix part equals the
                    // configured prefix and every substring was read without error.
                    if (sub_barcode_1.Equals(_posConfig._weight_scale_prefix) && _passProgram)
                    {
                        BeltaDor.service.Inventory inventory = this.posProductService.findBarcode(sub_barcode_2);
                        if (inventory != null)
                        {
                            decimal priceBarcode = 0;
                            // The unit price is picked from the same configured price level used
                            // for normal pricing. Levels 0 and 1 share the first column, and other
                            // values leave it at 0.
                            switch (_posConfigPriceNumber)
                            {
                                case 0:
                                case 1: priceBarcode = inventory.priceBarcodeNornal; break;
                                case 2: priceBarcode = inventory.priceBarcodeNornal2; break;
                                case 3: priceBarcode = inventory.priceBarcodeNornal3; break;
                                case 4: priceBarcode = inventory.priceBarcodeNornal4; break;
                            }
                            decimal __divisor = (decimal)System.Math.Pow(10, _g.g._companyProfile._item_amount_decimal);
                            decimal __divisorPower = (decimal)System.Math.Pow(10, _posConfig._weight_scale_price_digit_power);

                            // Quantity is derived from the printed price. For example, price
                            // digits 01250 with power 0 and 2 amount decimals give 1250 × (1/100)
                            // = 12.50, and a unit price of 25 gives 0.5. A zero unit price is
                            // replaced by 1 to avoid dividing by zero.
                            decimal _qty = (_scale_price * (__divisorPower / __divisor)) / (priceBarcode == 0 ? 1 : priceBarcode);
                            // When the code itself holds the weight (weight-only layout, or both
                            // weight and price), the weight digits are used instead. For example,
                            // 00500 with 3 quantity decimals gives 0.5.
                            if ((_posConfig._weight_price_start == 0 && _posConfig._weight_price_stop == 0 &&
                                    _posConfig._weight_qty_start > 0 && _posConfig._weight_qty_stop > 0 && _scale_qty != 0) || _isCashier)
                            {
                                decimal _divQty = (decimal)System.Math.Pow(10, _g.g._companyProfile._item_qty_decimal);
                                _qty = _scale_qty / _divQty;
                            }
                            // The rewritten "qty*code" text is appended to the input box for the
                            // host to process as a new entry. The text is built with the default
                            // decimal ToString.
                            _command("append:textbox:input=" + _qty.ToString() + "*" + sub_barcode_2 + "@end:textbox:input", serialNumber);
                            if (_isCashier)
                            {
                                // Brings the printed price to currency units, then divides by the
                                // quantity for the slip unit price. For example, 12.50 / 0.5 =
                                // 25.00, rounded to the company's amount decimals.
                                _scale_price = (_scale_price * (__divisorPower / __divisor));
                                if (_updatePosItemEventArgs != null)
                                {
                                    decimal __slipPrice = _myGlobal._round(_scale_price / _qty, _g.g._companyProfile._item_amount_decimal);
                                    _posClientItemClass updatePosItem = new _posClientItemClass();
                                    updatePosItem._barCode = sub_barcode_2;
                                    updatePosItem._price = __slipPrice;
                                    _updatePosItemEventArgs(updatePosItem);
                                }
                            }
                            // Tells the caller not to continue with this entry, since the host
                            // receives the rewritten command instead. The barcode lookup below
                            // still runs on the full scanned text.
                            ret._nextProcess = false;
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
            if (barCode.Length > 0)
            {
                try
                {
                    // Lookup order is barcode, then serial number, then item code. The first
                    // non-null result wins.
                    _posClientItemClass _result = _findWithBarcode(barCode, inputQty, serialNumber, extraItemName, _itemList);

                    if (_result == null)
                    {
                        // The not-found sound plays as soon as the barcode lookup misses, even
                        // when the serial or item code lookup then succeeds.
                        if (_posConfig._use_sound_on_not_found_barcode == 1)
                        {
                            _playSound(_posConfig._sound_on_not_found_barcode);
                        }
                        _result = _findWithSerialNumber(barCode, inputQty, serialNumber, extraItemName, _itemList);
                        if (_result == null)
                        {
                            _result = _findWithItemCode(barCode, inputQty, serialNumber, extraItemName, _itemList);
                        }
                    }
                    else
                    {
                        if (_posConfig._use_sound_scan_barcode == 1)
                        {
                            _playSound(_posConfig._sound_on_scan_barcode);
                        }
                    }
                    ret.productResult = _result;
                    
                    if (ret.productResult != null)
                    {
                        // Errors come from _checkItemReady (e.g. a zero unit ratio or a held
                        // item). They are shown here and stop further processing, and the result
                        // is still returned to the caller.
                        if (_result._isError)
                        {
                            MessageBox.Show(_result._errMessage, _myGlobal._resource("เตือน"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            ret._nextProcess = false;
                        }
                        else
                        {
                            // Shows the barcode on the first line and "qty x price" on the second,
                            // e.g. "2x35.00".
                            _writeDisplay(_result._barCode, _result._qty.ToString() + "x" + _result._price.ToString(_formatNumber1), "", "", _posConfig._customer_display_linecount);
                        }
                    }
                }
                catch (BeltaDor.process.ProductStockBalanceException ex)
                {
                    // A stock shortfall from the balance check is written to the console only,
                    // with no message box, and processing stops.
                    System.Console.WriteLine(ex.Message.ToString());
                    ret._nextProcess = false;
                }
                catch (Exception ex)
                {
                    // Any other failure, including the thrown "select customer first" exception,
                    // is shown to the user and stops processing.
                    MessageBox.Show(ex.Message.ToString());
                    ret._nextProcess = false;
                }
            }
            return ret;
        }

        /// <summary>
        /// Builds a sale line from a barcode match. It returns null when the service finds nothing,
        /// so _search can fall back to other lookups. A line that repeats an existing one takes
        /// that line's price instead of being priced again.
        /// </summary>
        public _posClientItemClass _findWithBarcode(string barcode, decimal qty, string serialNumber, string extraItemName, List<_posClientItemClass> _itemList)
        {
            _posClientItemClass __result = new _posClientItemClass();
            BeltaDor.service.Inventory find = posProductService.findBarcodePOS(barcode.ToString(), qty, _posConfig._posid, custCode, _isTableCheckOut, _balance_control);
            if (find == null)
            {
                return null;
            }
            
            // _checkAlreadySelectCustomer either returns true or throws, so this branch only
            // passes through, and a missing customer surfaces as an exception in _search.
            if (_checkAlreadySelectCustomer() == false)
            {
                return __result;
            }

            __result._barCode = barcode;
            __result._itemCode = find.itemCode;
            // An extra name is appended after a space. A non-empty extra name also stops this line
            // from merging with an existing one, as the loop below shows.
            __result._itemName = find.itemName + (extraItemName.Length > 0 ? " " + extraItemName : "");
            __result._unitCode = find.unitCode;
            __result._standValue = find.standValue;
            __result._divideValue = find.divideValue;
            __result._itemType = find.itemType;
            __result._taxType = find.taxType;
            // Maps the POS vat setting: 2 stays 2, 1 becomes 0, and any other value becomes 1.
            __result._vat_type = _posConfig._pos_vat_type == 2 ? 2 : _posConfig._pos_vat_type == 1 ? 0 : 1;
            __result._vatRate = _g.g._companyProfile._vat_rate;
            __result._havePoint = find.havePoint;
            __result._qtyLast = qty;
            __result._qty = qty;
            __result._no_discount = find.no_discount;
            __result._pos_no_sum = find.pos_no_sum;
            __result._isHoldSale = find.isHoldSale;
            __result._balanceControl = find.balanceControl;
            __result._drink_type = find.dringType == true ? 1 : 0;
            __result._hidden = find.barcodeHidden;
            __result._serialNumber = serialNumber;
            __result._isProductSerial = find.isProductSerial;
            // A remark starting with '#' marks the line to use the remark text (without the '#')
            // and keeps the plain item name alongside it.
            if (find.remark.IndexOf("#") == 0)
            {
                __result._replace_remark_qty = true;
                __result._item_remark = find.remark.Substring(1);
                __result._item_name_remark = find.itemName;
            }
            if (_myGlobal._isVersionEnum == _myGlobal._versionType.DESKTOP_5_VERSION || _myGlobal._isVersionEnum == _myGlobal._versionType.MOBILE_3_VERSION)
            {
                __result._discountGroupCode = find.discountGroupCode;
                __result._discountGroupName = find.discountGroupName;
            }
            // Readiness is checked before the stock check, so a zero divide value is rejected here
            // before the quantity ratio below divides by it.
            string itemNotReadyRetrunCode = _checkItemReady(__result);
            if (itemNotReadyRetrunCode.Length > 0)
            {
                __result._isError = true;
                __result._errMessage = itemNotReadyRetrunCode;
                return __result;
            }


            // The host balance check runs only when the POS enforces stock balance and the item
            // itself is not flagged with balanceControl. The quantity is converted to base units,
            // e.g. 2 × (12 / 1) = 24.
            if (!find.balanceControl && _balance_control)
            {
                if (!_checkbalanceControl(0, find.BalanceLocationTable, __result._itemCode = find.itemCode, "", qty * (__result._standValue / __result._divideValue), __result._itemType))
                    throw new BeltaDor.process.ProductStockBalanceException(string.Format("ItemCode : {0}, Warehouse: {1}, Location: {2}", find.itemCode, posWareHouse, posLocation));
            }
            // price
            bool _hasAlready = false;
            // An existing line counts as the same item only if it allows summing, has no extra
            // name, has the same barcode and serial, and its price was not changed, and this scan
            // is not a price change. The loop does not break, so the last match supplies the
            // price.
            for (int b = 0; b < _itemList.Count; b++)
            {
                if (_itemList[b]._pos_no_sum == false && extraItemName.Length == 0 && barcode.Equals(_itemList[b]._barCode) && serialNumber.Equals(_itemList[b]._serialNumber) && _itemList[b]._isChangePrice == 0 && isPriceChange == false)
                {
                    // A negative quantity that would bring the existing line to zero or below
                    // returns at once without a price. For example, existing 2 plus -3 gives -1.
                    if (qty < 0 && _itemList[b]._qty + qty <= 0)
                    {
                        _hasAlready = true;
                        return __result;
                    }
                    _hasAlready = true;
                    if (_posConfig._use_sound_on_already_barcode == 1)
                    {
                        _playSound(_posConfig._sound_on_already_barcode);
                    }
                    __result._price = _itemList[b]._price;
                }
            }
            _lastBarcode = __result._barCode;
            _lastItemCode = __result._itemCode;
            // price
            if (_hasAlready == false)
            {
                // The last-buy info is kept only for a real member, not an empty code or the
                // default walk-in customer.
                if (memberCode.Trim().Length > 0 && !memberCode.Equals(_posDefaultCust))
                {
                    _lastBuy = find.lastBuy;
                }

                decimal _price = 0;

                decimal _priceMember = 0;
                string _discountWord = "";
                decimal __price = 0;
                string __priceInfo = "";
                int __discountNumber = 0;
                // Starts at 5 so that set items (type 3), which skip pricing below, leave price 0
                // with type 5.
                int __price_type = 5;

                // Splits the barcode price table by discount type 1 to 5 for the price finder.
                // Each array is null when the table is missing or empty.
                DataRow[] _inventoryNormalPriceRow = (find.inventoryBarcodePriceTable == null || find.inventoryBarcodePriceTable.Rows.Count == 0) ? null : find.inventoryBarcodePriceTable.Select(_g.d.ic_inventory_barcode_price._discount_type + "=1");
                DataRow[] _InventoryspecialPriceRow = (find.inventoryBarcodePriceTable == null || find.inventoryBarcodePriceTable.Rows.Count == 0) ? null : find.inventoryBarcodePriceTable.Select(_g.d.ic_inventory_barcode_price._discount_type + "=2");
                DataRow[] _InventoryspecialPriceQtyRow = (find.inventoryBarcodePriceTable == null || find.inventoryBarcodePriceTable.Rows.Count == 0) ? null : find.inventoryBarcodePriceTable.Select(_g.d.ic_inventory_barcode_price._discount_type + "=3");
                DataRow[] _InventoryFromDateToDateRow = (find.inventoryBarcodePriceTable == null || find.inventoryBarcodePriceTable.Rows.Count == 0) ? null : find.inventoryBarcodePriceTable.Select(_g.d.ic_inventory_barcode_price._discount_type + "=4");
                DataRow[] _inventoryQtyDiscountRow = (find.inventoryBarcodePriceTable == null || find.inventoryBarcodePriceTable.Rows.Count == 0) ? null : find.inventoryBarcodePriceTable.Select(_g.d.ic_inventory_barcode_price._discount_type + "=5");

                if (!find.itemType.Equals(3))
                {
                    switch (_posConfigPriceNumber)
                    {
                        case 0:
                        case 1:
                            _price = find.priceBarcodeNornal;
                            _priceMember = find.priceBarcodeMember;
                            break;
                        case 2:
                            _price = find.priceBarcodeNornal2;
                            _priceMember = find.priceBarcodeMember2;
                            break;
                        case 3:
                            _price = find.priceBarcodeNornal3;
                            _priceMember = find.priceBarcodeMember3;
                            break;
                        case 4:
                            _price = find.priceBarcodeNornal4;
                            _priceMember = find.priceBarcodeMember4;
                            break;
                    }

                    // The final price, discount text and price type come from the shared POS price
                    // routine, given the customer, member and staff status, the level prices and
                    // the five promotion row sets.
                    _itemPriceClass _itemprice = _posProcess._findPOSPrice(custCode, memberCode, _posDefaultCust, _isStaff, __result._itemCode, __result._barCode, qty, find.unitCode, _price, _priceMember, _inventoryNormalPriceRow, _InventoryspecialPriceRow, _InventoryspecialPriceQtyRow, _InventoryFromDateToDateRow, _inventoryQtyDiscountRow);
                    _discountWord = _itemprice._discountWord;
                    __price = _itemprice._price;
                    __priceInfo = _itemprice._priceInfo;
                    __discountNumber = _itemprice._discountNumber;
                    __price_type = _itemprice._price_type;
                }
                __result._discountWord = _discountWord;
                __result._price = __price;
                __result._amount = __result._qty * __result._price;
                __result._priceInfo = __priceInfo;
                __result._discountNumber = __discountNumber;
                // Keeps the level's normal price before any member or promotion adjustment, next
                // to the final price.
                __result._priceDefault = _price;
                __result._price_type = __price_type; 
                __result._price_base = find.priceBase;

                if (_posConfig._use_sound_scan_barcode == 1)
                {
                    _playSound(_posConfig._sound_on_scan_barcode);
                }
            }
            return __result;
        }

        /// <summary>
        /// Returns true when the customer warning is off or the host reports a selected customer.
        /// Otherwise it throws, so callers never see false.
        /// </summary>
        private bool _checkAlreadySelectCustomer()
        {
            if (_posConfig._warning_select_cust == false)
                return true;
            if (_checkSelectCust() == false)
            {
                throw new Exception("กรุณาเลือกลูกค้าก่อนทำการขาย");
            }
            return true;
        }

        /// <summary>
        /// Last fallback lookup: treats the text as an item code and prices it through the general
        /// item price finder instead of the barcode price table. It returns null when the text is
        /// empty or nothing is found.
        /// </summary>
        private _posClientItemClass _findWithItemCode(string __barCode, decimal qty, string serialNumber, string extraItemName, List<_posClientItemClass> _itemList)
        {
            if (__barCode.Length > 0)
            {
                BeltaDor.service.Inventory __getStockData = posProductService.findItemCodePOS(__barCode.ToUpper(), qty, _posConfig._posid, custCode, _isTableCheckOut, _balance_control);
                if (__getStockData != null)
                {
                    if (_checkAlreadySelectCustomer())
                    {
                        _posClientItemClass _result = new _posClientItemClass();
                        _result._barCode = __getStockData.barcode;
                        // Starts with the item code equal to the found barcode. Only the balance
                        // check below overwrites it with the stock item code.
                        _result._itemCode = _result._barCode;
                        _result._itemName = __getStockData.itemName + (extraItemName.Length > 0 ? " " + extraItemName : "");
                        _result._itemType = __getStockData.itemType;
                        _result._taxType = __getStockData.taxType;
                        _result._vat_type = _posConfig._pos_vat_type == 2 ? 2 : _posConfig._pos_vat_type == 1 ? 0 : 1;
                        _result._balanceControl = __getStockData.balanceControl;
                        _result._no_discount = __getStockData.no_discount;
                        _result._pos_no_sum = __getStockData.pos_no_sum;
                        _result._isHoldSale = __getStockData.isHoldSale;
                        _result._drink_type = __getStockData.dringType == true ? 1 : 0;
                        _result._serialNumber = serialNumber;
                        _lastBarcode = _result._barCode;
                        _lastItemCode = _result._itemCode;

                        if (_myGlobal._isVersionEnum == _myGlobal._versionType.DESKTOP_5_VERSION || _myGlobal._isVersionEnum == _myGlobal._versionType.MOBILE_3_VERSION)
                        {
                            _result._discountGroupCode = __getStockData.discountGroupCode;
                            _result._discountGroupName = __getStockData.discountGroupName;
                        }
                        if (__getStockData.remark.IndexOf("#") == 0)
                        {
                            _result._replace_remark_qty = true;
                            _result._item_remark = __getStockData.remark.ToString().Substring(1);
                            _result._item_name_remark = __getStockData.itemName;
                        }
                        _result._unitCode = __getStockData.unitCode;
                        _result._standValue = __getStockData.standValue;
                        _result._divideValue = __getStockData.divideValue;
                        _result._vatRate = _g.g._companyProfile._vat_rate;
                        _result._havePoint = __getStockData.havePoint;
                        _result._qtyLast = qty;
                        _result._qty = qty;
                        _result._isProductSerial = __getStockData.isProductSerial;
                        string __itemCode = __getStockData.itemCode;
                        string itemNotReadyRetrunCode = _checkItemReady(_result);
                        if (itemNotReadyRetrunCode.Length > 0)
                        {
                            _result._isError = true;
                            _result._errMessage = itemNotReadyRetrunCode;
                            return _result;
                        }

                        if (!__getStockData.balanceControl && _balance_control)
                        {
                            if (!_checkbalanceControl(0, __getStockData.BalanceLocationTable, _result._itemCode = __getStockData.itemCode, "", qty * (_result._standValue / _result._divideValue), _result._itemType))
                                throw new BeltaDor.process.ProductStockBalanceException(string.Format("ItemCode : {0}, Warehouse: {1}, Location: {2}", __getStockData.itemCode, posWareHouse, posLocation));
                        }
                        bool _hasAlready = false;
                        for (int c = 0; c < _itemList.Count; c++)
                        {
                            // Merging here also requires the same item code and unit. Unlike the
                            // barcode path, the price-change flags are not compared.
                            if (_itemList[c]._pos_no_sum == false && extraItemName.Length == 0 && _result._itemCode.Equals(_itemList[c]._itemCode) && _result._unitCode.Equals(_itemList[c]._unitCode)
                                && _result._serialNumber.Equals(_itemList[c]._serialNumber) && _result._barCode.Equals(_itemList[c]._barCode))
                            {
                                if (qty < 0 && _itemList[c]._qty + qty <= 0)
                                {
                                    _hasAlready = true;
                                    return _result;
                                }
                                _hasAlready = true;
                                if (_posConfig._use_sound_on_already_item == 1)
                                {
                                    _playSound(_posConfig._sound_on_already_item);
                                }
                                _result._price = _itemList[c]._price;
                            }
                        }
                        if (_hasAlready == false)
                        {
                            decimal _price = 0;
                            int _priceType = 0;
                            _icTransItemGridControl._priceStruct itemPrice = new _icTransItemGridControl._priceStruct();
                            if (__getStockData.itemType.CompareTo(3) != 0)
                            {
                                string __docDate = _myGlobal._convertDateToQuery(DateTime.Now);

                                _findPriceClass _getItemPriceClass = new _findPriceClass();
                                _getItemPriceClass.getCurrencyCodeEventArgs += delegate()
                                {
                                    return _g.g._companyProfile._home_currency;
                                };
                                // The entered text is passed as both item and barcode, with
                                // today's date, the home currency and vat-inclusive pricing.
                                itemPrice = _getItemPriceClass._findPriceByItem(__barCode, __barCode, _result._unitCode, _result._qty, custCode, memberCode, false, "", __docDate, _g.g._vatTypeEnum.รวมใน, 0, 1, 0);
                                _price = itemPrice._price;
                                _priceType = itemPrice._type;
                                // Fallback when no price is found: base price 1 plus VAT, rounded
                                // to 2 places. For example, 100 at 7% gives 107.00.
                                if (_price == 0)
                                {
                                    _price = _myGlobal._round((itemPrice._price1 + (itemPrice._price1 * (_g.g._companyProfile._vat_rate / 100M))), 2);
                                }
                            }
                            _lastItemCode = __getStockData.itemCode;
                            _result._discountWord = "";
                            _result._price = _price;
                            _result._amount = _result._qty * _result._price;
                            _result._priceInfo = "";
                            _result._discountNumber = 0;
                            _result._priceDefault = _price;
                            _result._price_type = _priceType;
                            _result._price_stand = itemPrice._stand_price;
                        }
                        // Whether merged or newly priced, the last item code ends as the stock
                        // record's item code.
                        _lastItemCode = __itemCode;
                        return _result;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Tries the text as a serial number, except in the FOMULA_5 version. A sold serial, a
        /// serial held in another warehouse or location, or one already on the bill is reported and
        /// gives null, so _search then tries it as an item code.
        /// </summary>
        private _posClientItemClass _findWithSerialNumber(string __barCode, decimal qty, string serialNumber, string extraItemName, List<_posClientItemClass> _itemList)
        {
            if (_myGlobal._isVersionEnum != _myGlobal._versionType.FOMULA_5_VERSION)
            {
                BeltaDor.service.Inventory _result = posProductService.findBySerialNumber(__barCode.Trim());
                if (_result != null)
                {
                    if (_checkAlreadySelectCustomer())
                    {
                        //มี Serial ในระบบแล้ว
                        if (_result.serialStatus == 1)
                        {
                            MessageBox.Show("หมายเลขเครื่อง : " + __barCode + " ขายไปแล้ว");
                            // Clearing only changes the local copy, and the method then falls
                            // through to return null.
                            __barCode = "";
                        }
                        else if (_result.serialWarehouse.Equals(posWareHouse) == false || _result.serialLocation.Equals(posLocation) == false)
                        {
                            MessageBox.Show(_myGlobal._resource("คลังและที่เก็บไม่ตรงกับ หมายเลขเครื่อง") + " : " + __barCode);
                            __barCode = "";
                        }
                        else
                        {
                            //ยิง Serial number ไปแล้วให้ยกเลิกหน้าจอ
                            bool __hasAlready = false;
                            // Compares against every line's serial to stop the same unit from
                            // being scanned twice.
                            for (int __loop = 0; __loop < _itemList.Count; __loop++)
                            {
                                if (_itemList[__loop]._serialNumber.Equals(__barCode))
                                {
                                    __hasAlready = true;
                                    break;
                                }
                            }
                            if (__hasAlready)
                            {
                                MessageBox.Show("ยิงหมายเลขเครื่องไปแล้ว : " + __barCode);
                                __barCode = "";
                            }
                            else
                            {
                                // The scanned text becomes the line's serial, and the item is then
                                // built by the barcode lookup when the serial record has a
                                // barcode, or by the item code lookup otherwise.
                                serialNumber = __barCode;
                                string __barcode = _result.barcode;
                                string __itemCode = _result.itemCode;
                                if (__barcode.Length > 0)
                                {
                                    return _findWithBarcode(__barcode, qty, serialNumber, extraItemName, _itemList);
                                }
                                else
                                {
                                    return _findWithItemCode(__itemCode, qty, serialNumber, extraItemName, _itemList);
                                }
                            }
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first failing rule as a localized message, or an empty string when the line
        /// may be sold. The checks run in a fixed order: unit ratio, held from sale, serial
        /// required, item set allowed.
        /// </summary>
        string _checkItemReady(_posClientItemClass item)
        {

            if (item._divideValue.Equals(0M))
            {
                return MyLib._myGlobal._resource("ไม่พบ") + " " + MyLib._myGlobal._resource("หน่วยนับ/อัตราส่วนหน่วยนับ") + " " + MyLib._myGlobal._resource("สินค้า") + " " + item._itemName + "(" + item._itemCode + ")";
            }
            if (item._isHoldSale == true)
            {
                return MyLib._myGlobal._resource("สินค้า") + " " + item._itemName + "(" + item._itemCode + ") " + MyLib._myGlobal._resource("เลิกขาย");
            }
            // Serial-tracked items pass only when a serial is present, i.e. when they come through
            // _findWithSerialNumber.
            if (item._isProductSerial && item._serialNumber.Length == 0)
            {
                return MyLib._myGlobal._resource("สินค้า") + " " + item._itemName + "(" + item._itemCode + ") " + MyLib._myGlobal._resource("เป็นสินค้ามี Serial กรุณาป้อน Serial เท่านั้น");
            }
            // Item type 3 is refused unless item sets are enabled for this scan.
            if (item._itemType == 3 && _use_item_set == false)
            {
                return MyLib._myGlobal._resource("สินค้าชุด ไม่อนุญาติ");
            }
            return "";
        }
    }
}
