/*
 * Prints point-of-sale bills. It loads a bill's header, lines, promotions, payments, serial
 * numbers and, in restaurant builds, table and order data in one batched XML query. It renders
 * that data through a slip-format class chosen by _option._slipFormNumber and sends the result to
 * a Windows printer, a raw printer queue or a network socket, as _print_method selects. Each query
 * added to the batch stores its position in an _option index field, and the slip formats read the
 * returned list through those indexes, so the append order and the index assignments must stay in
 * step. _printSlip prints one bill, can open the cash drawer through the _openCashDrawer event and
 * can save a JPEG journal copy; _printSlipPeroid reprints a range of bills, fetching each one
 * through _filterDocNo.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Data;
using System.Data.SqlClient;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Text;

namespace BeltaDor
{
    /// <summary>
    /// Holds the printer settings and the slip options that each slip-format instance receives. The
    /// option object is also written to while data is loaded, so it carries the table indexes of
    /// the most recent load.
    /// </summary>
    public class _posPrintClass
    {
        /// <summary>
        /// Supplies _print_method, which picks the output path, plus the printer name, the port or
        /// IP text and the slip width used for canvases.
        /// </summary>
        SMLPOSControl._posScreenConfig _posConfig;
        /// <summary>
        /// Read nowhere in this class except to hand it to each slip-format instance before
        /// drawing.
        /// </summary>
        SMLPOSControl._orderDeviceXMLConfig _orderDeviceConfig;

        /// <summary>
        /// Shared with the slip formats. The queries here set its table-index fields, and its flags
        /// _pos_type_invoice, _pos_eJournal, _show_order_detail and _slipFormNumber decide what is
        /// loaded, drawn and saved.
        /// </summary>
        public _posSlipOption _option;

        /// <summary>
        /// Raised to open the cash drawer when a bill is printed with drawerActive set. If no
        /// handler is attached, the call throws, and each print path catches that and shows it in a
        /// message box.
        /// </summary>
        public event openDrawer _openCashDrawer = null;

        /// <summary>
        /// Stores the three objects as given. Nothing is loaded or checked until a print method
        /// runs.
        /// </summary>
        public _posPrintClass(SMLPOSControl._posScreenConfig posConfig, SMLPOSControl._orderDeviceXMLConfig orderDeviceConfig, _posSlipOption option)
        {
            _posConfig = posConfig;
            _orderDeviceConfig = orderDeviceConfig;
            _option = option;
        }

        /// <summary>
        /// Loads one bill by docNo and prints it through the configured output. refDocNo names a
        /// credit-note document whose number and date are pulled in as cancel_doc_no and
        /// cancel_doc_date. Every failure ends in a message box, not in an exception to the caller.
        /// </summary>
        public void _printSlip(_printSlipMode mode, string docNo, string refDocNo, string header, string headerSlip, bool displayChange, bool drawerActive, int languageSelectIndex)
        {
            try
            {
                int __transFlag;
                // The transaction flag follows headerSlip. Only the exact receipt/tax-invoice
                // title selects the sales-receipt flag; any other text selects the customer-order
                // flag. Every non-restaurant query below filters on this flag.
                if (headerSlip == "ใบเสร็จรับเงิน/ใบกำกับภาษี")
                {
                    __transFlag = _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.ขายสงค้า_ใบเสร็จรับเงิน_ใบกำกับภาษี);
                }
                else
                {
                    __transFlag = _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.สั่งซื้อสินค้าจากลูกค้า);
                }

                MyLib._myFrameWork _myFrameWork = new MyLib._myFrameWork();
                // Counts the queries appended so far. After each append, its value is stored in
                // the matching _option field and then incremented, so each stored value is that
                // query's position in the returned list.
                int __tableIndex = 0;
                String __queryString;

                // Single quotes are doubled because both numbers are pasted into SQL text
                // literals. A null refDocNo becomes an empty string before escaping.
                string __docNoSql = docNo.ToString().Replace("'", "''");
                string __refDocNoSql = (refDocNo ?? "").Replace("'", "''");

                StringBuilder __myquery = new StringBuilder();
                // The batch is one XML node behind the framework's header. Each query is converted
                // to XML-safe text before it is appended.
                __myquery.Append(MyLib._myGlobal._xmlHeader + "<node>");
                // Position 0 is the bill header row. Scalar subqueries add the cashier name, Thai
                // and English customer names, address, tax id, card id, branch type, branch code
                // as branch_no, the POS id description and the table name. They also add the
                // number and date of the refDocNo document, but only when that document carries
                // the credit-note flag.
                __myquery.Append(MyLib._myUtil._convertTextToXmlForQuery("select * , (select " + _g.d.erp_user._name_1 + " from " + _g.d.erp_user._table + " where " + _g.d.erp_user._table + "." + _g.d.erp_user._code + "=" + _g.d.ic_trans._cashier_code + ") as cashier_name, (select " + _g.d.ar_customer._name_1 + " from " + _g.d.ar_customer._table + " where " + _g.d.ar_customer._table + "." + _g.d.ar_customer._code + "=" + _g.d.ic_trans._table + "." + _g.d.ic_trans._cust_code + ") as " + _g.d.ic_trans._cust_name + ", (select " + _g.d.ar_customer._name_eng_1 + " from " + _g.d.ar_customer._table + " where " + _g.d.ar_customer._table + "." + _g.d.ar_customer._code + "=" + _g.d.ic_trans._table + "." + _g.d.ic_trans._cust_code + ") as " + _g.d.ic_trans._cust_name_en + ", (select " + _g.d.ar_customer._address + " from " + _g.d.ar_customer._table + " where " + _g.d.ar_customer._table + "." + _g.d.ar_customer._code + "=" + _g.d.ic_trans._table + "." + _g.d.ic_trans._cust_code + ") as cust_address, (select " + _g.d.ar_customer_detail._tax_id + " from " + _g.d.ar_customer_detail._table + " where " + _g.d.ar_customer_detail._table + "." + _g.d.ar_customer_detail._ar_code + "=" + _g.d.ic_trans._table + "." + _g.d.ic_trans._cust_code + ") as " + _g.d.ar_customer_detail._tax_id + ", (select " + _g.d.ar_customer_detail._card_id + " from " + _g.d.ar_customer_detail._table + " where " + _g.d.ar_customer_detail._table + "." + _g.d.ar_customer_detail._ar_code + "=" + _g.d.ic_trans._table + "." + _g.d.ic_trans._cust_code + ") as " + _g.d.ar_customer_detail._card_id + ", (select " + _g.d.ar_customer_detail._branch_type + " from " + _g.d.ar_customer_detail._table + " where " + _g.d.ar_customer_detail._table + "." + _g.d.ar_customer_detail._ar_code + "=" + _g.d.ic_trans._table + "." + _g.d.ic_trans._cust_code + ") as " + _g.d.ar_customer_detail._branch_type + ", (select " + _g.d.ar_customer_detail._branch_code + " from " + _g.d.ar_customer_detail._table + " where " + _g.d.ar_customer_detail._table + "." + _g.d.ar_customer_detail._ar_code + "=" + _g.d.ic_trans._table + "." + _g.d.ic_trans._cust_code + ") as  branch_no, (select " + _g.d.POS_ID._pos_id + " from " + _g.d.POS_ID._table + " where " + _g.d.POS_ID._table + "." + _g.d.POS_ID._MACHINECODE + "=" + _g.d.ic_trans._table + "." + _g.d.ic_trans._pos_id + ") as pos_id_desc, (select " + _g.d.ic_trans._table + "." + _g.d.ic_trans._doc_no + " from " + _g.d.ic_trans._table + " where " + _g.d.ic_trans._table + "." + _g.d.ic_trans._doc_no + " = '" + __refDocNoSql + "' and " + _g.d.ic_trans._table + "." + _g.d.ic_trans._trans_flag + " = " + _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.ขายสงค้า_ใบลดหนี้_เพิ่มหนี้_ใบส่งสินค้า_ใบกำกับภาษี) + " ) as cancel_doc_no, (select " + _g.d.ic_trans._table + "." + _g.d.ic_trans._doc_date + " from " + _g.d.ic_trans._table + " where " + _g.d.ic_trans._table + "." + _g.d.ic_trans._doc_no + " = '" + __refDocNoSql + "' and " + _g.d.ic_trans._table + "." + _g.d.ic_trans._trans_flag + " = " + _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.ขายสงค้า_ใบลดหนี้_เพิ่มหนี้_ใบส่งสินค้า_ใบกำกับภาษี) + " ) as cancel_doc_date, (select " + _g.d.table_master._name_1 + " from  " + _g.d.table_master._table + " where " + _g.d.ic_trans._table + "." + _g.d.ic_trans._table_number + " = " + _g.d.table_master._table + "." + _g.d.table_master._number + ") as table_name " + " from " + _g.d.ic_trans._table + " where " + _g.d.ic_trans._doc_no + "='" + __docNoSql + "' and " + _g.d.ic_trans._trans_flag + "=" + __transFlag));

                _option._icTransTableIndex = __tableIndex;
                __tableIndex++;
                // Position 1 holds the bill lines in line-number order. Each line carries barcode
                // hidden text, both unit names, drink type and English item name. member_discount
                // is the list total minus the line amount: for price_default 100, qty 2 and
                // sum_amount 180 it is 200 - 180 = 20.
                __myquery.Append(MyLib._myUtil._convertTextToXmlForQuery("select *, (select " + _g.d.ic_inventory_barcode._table + "." + _g.d.ic_inventory_barcode._hidden_text + " from " + _g.d.ic_inventory_barcode._table + " where " + _g.d.ic_inventory_barcode._table + "." + _g.d.ic_inventory_barcode._ic_code + " =" + _g.d.ic_trans_detail._table + "." + _g.d.ic_trans_detail._item_code + " and " + _g.d.ic_inventory_barcode._table + "." + _g.d.ic_inventory_barcode._barcode + " = " + _g.d.ic_trans_detail._table + "." + _g.d.ic_trans_detail._barcode + " and " + _g.d.ic_inventory_barcode._table + "." + _g.d.ic_inventory_barcode._unit_code + " = " + _g.d.ic_trans_detail._table + "." + _g.d.ic_trans_detail._unit_code + " limit 1) as " + _g.d.ic_inventory_barcode._hidden_text + ", (select " + _g.d.ic_unit._table + "." + _g.d.ic_unit._name_1 + " from " + _g.d.ic_unit._table + " where " + _g.d.ic_unit._table + "." + _g.d.ic_unit._code + " = " + _g.d.ic_trans_detail._table + "." + _g.d.ic_trans_detail._unit_code + " ) as " + _g.d.ic_trans_detail._unit_name + ", (select " + _g.d.ic_inventory._drink_type + " from " + _g.d.ic_inventory._table + " where " + _g.d.ic_inventory._table + "." + _g.d.ic_inventory._code + " = " + _g.d.ic_trans_detail._table + "." + _g.d.ic_trans_detail._item_code + ") as " + _g.d.ic_inventory._drink_type + ", (select ic_inventory.name_eng_1 from ic_inventory where ic_inventory.code = ic_trans_detail.item_code ) as " + _g.d.ic_trans_detail._item_name_en + ", (select ic_unit.name_2 from ic_unit where ic_unit.code = ic_trans_detail.unit_code) as " + _g.d.ic_trans_detail._unit_name_en + ", ((price_default*qty)-sum_amount) as member_discount " + " from " + _g.d.ic_trans_detail._table + " where " + _g.d.ic_trans_detail._doc_no + "='" + __docNoSql + "'  and " + _g.d.ic_trans_detail._trans_flag + "=" + __transFlag + " order by " + _g.d.ic_trans_detail._line_number));
                _option._icTransDetailTableIndex = __tableIndex;
                __tableIndex++;
                // Position 2 holds the bill's promotion lines in line-number order.
                __myquery.Append(MyLib._myUtil._convertTextToXmlForQuery("select * from " + _g.d.ic_trans_detail_promotion._table + " where " + _g.d.ic_trans_detail_promotion._doc_no + "='" + __docNoSql + "'  and " + _g.d.ic_trans_detail_promotion._trans_flag + "=" + __transFlag + " order by " + _g.d.ic_trans_detail_promotion._line_number));

                _option._icTransDetailPromotionTableIndex = __tableIndex;
                __tableIndex++;
                // Position 3 holds the bill's payment header rows.
                __myquery.Append(MyLib._myUtil._convertTextToXmlForQuery("select * from " + _g.d.cb_trans._table + " where " + _g.d.cb_trans._doc_no + "='" + __docNoSql + "' and " + _g.d.cb_trans._trans_flag + "=" + __transFlag));

                _option._cbTransTableIndex = __tableIndex;
                __tableIndex++;
                // Positions 4 and 5 read the same payment-detail table, split by doc_type. Rows of
                // type 3 go to _creditCardTableIndex and rows of type 6 go to
                // _advanceMoneyTableIndex.
                __myquery.Append(MyLib._myUtil._convertTextToXmlForQuery("select * from " + _g.d.cb_trans_detail._table + " where " + _g.d.cb_trans_detail._doc_no + "='" + __docNoSql + "' and " + _g.d.cb_trans_detail._doc_type + "=3 and " + _g.d.cb_trans_detail._trans_flag + "=" + __transFlag));
                _option._creditCardTableIndex = __tableIndex;
                __tableIndex++;
                __myquery.Append(MyLib._myUtil._convertTextToXmlForQuery("select * from " + _g.d.cb_trans_detail._table + " where " + _g.d.cb_trans_detail._doc_no + "='" + __docNoSql + "' and " + _g.d.cb_trans_detail._doc_type + "=6 and " + _g.d.cb_trans_detail._trans_flag + "=" + __transFlag));
                _option._advanceMoneyTableIndex = __tableIndex;
                __tableIndex++;
                // Position 6 holds the serial numbers recorded against the bill.
                __myquery.Append(MyLib._myUtil._convertTextToXmlForQuery("select * from " + _g.d.ic_trans_serial_number._table + " where " + _g.d.ic_trans_serial_number._doc_no + "='" + __docNoSql + "' and " + _g.d.ic_trans_serial_number._trans_flag + "=" + __transFlag));
                _option._icTransSerialNumberTableIndex = __tableIndex;
                __tableIndex++;
                if ((MyLib._myGlobal._isVersionEnum == MyLib._myGlobal._versionType.RestaurantMini2015Version) || (MyLib._myGlobal._isVersionEnum == MyLib._myGlobal._versionType.RestaurantV4Version))
                {
                    // Table rows are matched by cashier_doc_no, with no transaction-flag filter.
                    // Every table transaction closed into this bill is returned with its table
                    // name.
                    __myquery.Append(MyLib._myUtil._convertTextToXmlForQuery("select *, (select " + _g.d.table_master._table + "." + _g.d.table_master._name_1 + " from " + _g.d.table_master._table + " where " + _g.d.table_master._table + "." + _g.d.table_master._number + " = " + _g.d.table_trans._table + "." + _g.d.table_trans._table_number + ") as " + _g.d.table_master._name_1 + " from " + _g.d.table_trans._table + " where " + _g.d.table_trans._cashier_doc_no + "='" + __docNoSql + "' "));

                    _option._tableTransTableIndex = __tableIndex;
                    __tableIndex++;

                    //ตรวจสอบว่า ต้องใช้ order detail ไหม
                    if (_option._show_order_detail == true)
                    {
                        __myquery.Append(MyLib._myUtil._convertTextToXmlForQuery("select * from " + _g.d.table_order_doc._table + " where " + _g.d.table_order_doc._cashier_doc_no + "='" + __docNoSql + "' "));

                        _option._tableOrderDetailIndex = __tableIndex;
                        __tableIndex++;

                        // Cancelled lines are reached through two nested lookups. The bill's order
                        // documents give order lines, and cancel rows sharing a guid_line with
                        // those lines are returned with the item name.
                        __myquery.Append(MyLib._myUtil._convertTextToXmlForQuery("select *, (select name_1 from ic_inventory where ic_inventory.code = table_order_cancel.item_code) as " + _g.d.table_order_cancel._item_name + " from " + _g.d.table_order_cancel._table + " where guid_line in ( select guid_line from table_order where doc_no in ( select doc_no from table_order_doc where cashier_doc_no = '" + __docNoSql + "' ) ) "));

                        _option._tableOrderCencelIndex = __tableIndex;
                        __tableIndex++;
                    }

                    //ข้อมูลส่วนลดแบบกลุ่ม
                    __myquery.Append(MyLib._myUtil._convertTextToXmlForQuery("select " + _g.d.ic_trans_discount_group._discount_group_code + "," + _g.d.ic_trans_discount_group._group_amount + "," + _g.d.ic_trans_discount_group._discount_word + "," + _g.d.ic_trans_discount_group._discount_amount + ", (select " + _g.d.ic_discount_group._name_1 + " from " + _g.d.ic_discount_group._table + " where " + _g.d.ic_discount_group._table + "." + _g.d.ic_discount_group._code + " = " + _g.d.ic_trans_discount_group._table + "." + _g.d.ic_trans_discount_group._discount_group_code + ") as " + _g.d.ic_discount_group._name_1 + ", (select " + _g.d.ic_discount_group._name_2 + " from " + _g.d.ic_discount_group._table + " where " + _g.d.ic_discount_group._table + "." + _g.d.ic_discount_group._code + " = " + _g.d.ic_trans_discount_group._table + "." + _g.d.ic_trans_discount_group._discount_group_code + ") as " + _g.d.ic_discount_group._name_2 + " from " + _g.d.ic_trans_discount_group._table + " where " + _g.d.ic_trans_discount_group._doc_no + " ='" + __docNoSql + "' "));

                    _option._tableDiscountGroupIndex = __tableIndex;
                    __tableIndex++;
                }

                __myquery.Append("</node>");
                // All queries go to the database in one request. The stored indexes point into the
                // returned list by append order.
                ArrayList _getData = _myFrameWork._queryListGetData(MyLib._myGlobal._databaseName, __myquery.ToString());
                // An empty result becomes an exception carrying the whole query text. The outer
                // catch shows it, so neither the drawer nor any printer is touched.
                if (_getData.Count == 0)
                {
                    throw new Exception("error query print : " + __myquery.ToString());
                }

                // Invoice type 1 forces a full tax invoice. This runs after the transaction flag
                // was chosen, so the loaded data still follows the caller's original headerSlip.
                // Only a bill with no refDocNo gets its title replaced by the receipt/tax-invoice
                // text.
                if (_option._pos_type_invoice == 1)
                {
                    mode = _printSlipMode.ใบกำกับภาษีอย่างเต็ม;
                    //เฉพาะบิลปกติ
                    if (string.IsNullOrEmpty(refDocNo))
                    {
                        headerSlip = "ใบเสร็จรับเงิน/ใบกำกับภาษี";
                    }
                }

                // Fallback canvas height for the journal image in method 0. It is replaced only
                // once the printer run returns.
                float __height = 1080f;
                // Method 0 prints through a Windows PrintDocument, 1 through a raw printer queue
                // and 2 through a TCP socket. Any other value loads the data but neither prints
                // nor opens the drawer.
                switch (_posConfig._print_method)
                {
                    case 0: //Printer 1,2
                            //cash drawer
                        try
                        {
                            // In this path the drawer has its own try block, so a drawer failure
                            // is shown and the slip still prints.
                            if (drawerActive == true)
                            {
                                _openCashDrawer();
                            }
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message);
                        }

                        //slip printer
                        try
                        {
                            PrintDocument __slipPrintDocument = new PrintDocument();
                            __slipPrintDocument.PrinterSettings.PrinterName = _posConfig._pos_printer_name;
                            // StandardPrintController prints without the status dialog that a
                            // PrintDocument shows by default.
                            __slipPrintDocument.PrintController = new StandardPrintController();
                            // Captured by both handlers. BeginPrint fills it from a measuring
                            // pass, and PrintPage then overwrites it with the height of the real
                            // drawing.
                            float __slipHeight = 0;
                            __slipPrintDocument.BeginPrint += (s2, e2) =>
                            {
                                // Only with the ZEBRA-MZ320 port setting is the page length fitted
                                // to the content. The slip is drawn once to get its height; the
                                // paper then becomes 283 wide and height/2 + 20 long, so a
                                // measured 1200 gives a 620 page. Other printers keep their
                                // default paper.
                                if (_posConfig._printerPort.ToUpper().Equals("ZEBRA-MZ320") == true)
                                {
                                    PrintDocument doc = (PrintDocument)s2;
                                    // Measurement graphics come from the target printer, so the
                                    // measured height uses the same device metrics as the printed
                                    // page.
                                    Graphics g = doc.PrinterSettings.CreateMeasurementGraphics();
                                    __slipHeight = _printSlipDraw(g, _getData, mode, header, headerSlip, languageSelectIndex);

                                    doc.DefaultPageSettings.PaperSize = new PaperSize("Custom", 283, (int)(__slipHeight / 2) + 20);
                                }
                            };
                            // PrintPage never sets HasMorePages, so the bill always prints as a
                            // single page.
                            __slipPrintDocument.PrintPage += (s1, e1) =>
                            {
                                __slipHeight = _printSlipDraw(e1.Graphics, _getData, mode, header, headerSlip, languageSelectIndex);
                            };
                            // Print runs BeginPrint and PrintPage before it returns, so
                            // __slipHeight holds the drawn height when it is copied below.
                            __slipPrintDocument.Print();
                            __slipPrintDocument.Dispose();

                            // If Print threw, this line is skipped and the journal canvas keeps
                            // the 1080 fallback.
                            __height = __slipHeight;
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message);
                        }

                        //journal
                        try
                        {
                            // The journal image is drawn a second time, on an off-screen canvas
                            // sized to the slip width and the height found above.
                            if (_option._pos_eJournal == 1)
                            {
                                //print document
                                MyLib._printRaw __printRaw = new MyLib._printRaw((int)_posConfig._pos_slip_width, (int)__height);
                                // The saved height is the drawn height, not the canvas height, so
                                // the stored image is trimmed to the slip content.
                                __printRaw._height = _printSlipDraw(__printRaw._g, _getData, mode, header, headerSlip, languageSelectIndex);
                                _save_eJournal(docNo, __printRaw._bitmap, (int)__printRaw._width, (int)__printRaw._height);
                                __printRaw._dispose();
                            }
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message);
                        }

                        break;

                    case 1: //Printer 3
                            //cash drawer
                        try
                        {
                            // Here the drawer and printing share one try block. An exception from
                            // the drawer skips the slip, the journal and the cut.
                            if (drawerActive == true)
                            {
                                _openCashDrawer();
                            }

                            //print document
                            MyLib._printRaw __printRaw1 = new MyLib._printRaw(_posConfig._pos_slip_width);
                            // One drawing serves both outputs. The bitmap is saved to the journal
                            // first, then sent to the printer, and a separate raw write follows
                            // for the cut.
                            __printRaw1._height = _printSlipDraw(__printRaw1._g, _getData, mode, header, headerSlip, languageSelectIndex);
                            //journal
                            if (_option._pos_eJournal == 1)
                            {
                                _save_eJournal(docNo, __printRaw1._bitmap, (int)__printRaw1._width, (int)__printRaw1._height);

                            }

                            __printRaw1._print(_posConfig._pos_printer_name);
                            //cut paper
                            __printRaw1._print(_posConfig._pos_printer_name, new byte[] { 0x1D, 0x56, 0x42, (byte)10 });

                            //dispose graphics
                            __printRaw1._dispose();
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message);
                        }
                        break;

                    case 2: //Printer 4
                            //cash drawer
                        try
                        {
                            if (drawerActive == true)
                            {
                                _openCashDrawer();
                            }
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message);
                        }

                        //slip printer
                        try
                        {
                            // The canvas is created from the slip width alone. Its height is set
                            // from the drawing result before the bytes are taken from it.
                            MyLib._printRaw __printRaw1 = new MyLib._printRaw(_posConfig._pos_slip_width);
                            __printRaw1._height = _printSlipDraw(__printRaw1._g, _getData, mode, header, headerSlip, languageSelectIndex);
                            // The socket has its own try block, so an unreachable printer still
                            // lets the journal image be saved below.
                            try
                            {
                                // _printerPort is parsed as an IPv4 address and the connection
                                // goes to TCP port 9100. Text that is not an address throws here.
                                System.Net.IPEndPoint __localIP = new System.Net.IPEndPoint(System.Net.IPAddress.Parse(_posConfig._printerPort), 9100);
                                System.Net.Sockets.Socket __printerSocket = new System.Net.Sockets.Socket(System.Net.Sockets.AddressFamily.InterNetwork, System.Net.Sockets.SocketType.Stream, System.Net.Sockets.ProtocolType.Tcp);
                                __printerSocket.Connect(__localIP);

                                //initial
                                __printerSocket.Send(new byte[] { 0x1B, 0x40 });

                                // The rendered canvas bytes are sent after the initialise command
                                // and before the line feed and cut.
                                __printerSocket.Send(__printRaw1._getDataBytes());
                                //feed line
                                __printerSocket.Send(new byte[] { 0x0A });
                                //cut paper
                                __printerSocket.Send(new byte[] { 0x1D, 0x56, 0x42, 0x0A });
                                // Shutdown before Close lets pending sends finish before the
                                // connection is released.
                                __printerSocket.Shutdown(System.Net.Sockets.SocketShutdown.Both);
                                __printerSocket.Close();
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(ex.Message);
                            }
                            if (_option._pos_eJournal == 1)
                            {
                                // The journal is saved from the same canvas that was sent, whether
                                // or not the socket succeeded.
                                _save_eJournal(docNo, __printRaw1._bitmap, (int)__printRaw1._width, (int)__printRaw1._height);
                            }

                            //dispose graphics
                            __printRaw1._dispose();

                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message);
                        }

                        break;

                }

            }
            catch (Exception ex)
            {
                // Any failure not caught by an inner block ends here, including an empty query
                // result, and is only shown to the user.
                MessageBox.Show(ex.Message.ToString());
            }

        }

        /// <summary>
        /// Draws from the top of the canvas with manual feed off.
        /// </summary>
        float _printSlipDraw(Graphics __g, ArrayList _getData, _printSlipMode mode, String header, String headerSlip, int languageSelectIndex)
        {
            return _printSlipDraw(__g, _getData, mode, header, headerSlip, languageSelectIndex, 0);
        }

        /// <summary>
        /// Allows a start offset while keeping manual feed off.
        /// </summary>
        float _printSlipDraw(Graphics __g, ArrayList _getData, _printSlipMode mode, String header, String headerSlip, int languageSelectIndex, float startYPos)
        {
            return _printSlipDraw(__g, _getData, mode, header, headerSlip, languageSelectIndex, startYPos, false);
        }

        /// <summary>
        /// Picks the slip layout by _option._slipFormNumber. Each call builds a fresh format
        /// instance, gives it this object's settings and option, draws, disposes it and returns the
        /// height the format reports. An unknown number draws nothing and returns 0, which callers
        /// then treat as the printed height.
        /// </summary>
        float _printSlipDraw(Graphics __g, ArrayList _getData, _printSlipMode mode, String header, String headerSlip, int languageSelectIndex, float startYPos, bool manualfeed)
        {
            switch (_option._slipFormNumber)
            {
                // Form numbers 0 and 1 fall through to the same class.
                case 0:
                case 1:
                    {
                        _printSlip __class = new _printSlip();
                        __class._posConfig = this._posConfig;
                        __class._orderDeviceConfig = this._orderDeviceConfig;
                        __class._option = this._option;
                        float __result = __class._printSlipDraw(__g, _getData, mode, header, headerSlip, languageSelectIndex, startYPos, manualfeed);
                        __class.Dispose();
                        return __result;

                    }
                // Numbers 2 to 13 and 1001 to 1006 each map to their own class in the same
                // pattern.
                case 2:
                    {
                        _printSlip2 __class = new _printSlip2();
                        __class._posConfig = this._posConfig;
                        __class._orderDeviceConfig = this._orderDeviceConfig;
                        __class._option = this._option;
                        float __result = __class._printSlipDraw(__g, _getData, mode, header, headerSlip, languageSelectIndex, startYPos, manualfeed);
                        __class.Dispose();
                        return __result;

                    }
                case 3:
                    {
                        _printSlip3 __class = new _printSlip3();
                        __class._posConfig = this._posConfig;
                        __class._orderDeviceConfig = this._orderDeviceConfig;
                        __class._option = this._option;
                        float __result = __class._printSlipDraw(__g, _getData, mode, header, headerSlip, languageSelectIndex, startYPos, manualfeed);
                        __class.Dispose();
                        return __result;

                    }
                case 4:
                    {
                        _printSlip4 __class = new _printSlip4();
                        __class._posConfig = this._posConfig;
                        __class._orderDeviceConfig = this._orderDeviceConfig;
                        __class._option = this._option;
                        float __result = __class._printSlipDraw(__g, _getData, mode, header, headerSlip, languageSelectIndex, startYPos, manualfeed);
                        __class.Dispose();
                        return __result;

                    }
                case 5:
                    {
                        _printSlip5 __class = new _printSlip5();
                        __class._posConfig = this._posConfig;
                        __class._orderDeviceConfig = this._orderDeviceConfig;
                        __class._option = this._option;
                        float __result = __class._printSlipDraw(__g, _getData, mode, header, headerSlip, languageSelectIndex, startYPos, manualfeed);
                        __class.Dispose();
                        return __result;

                    }
                case 6:
                    {
                        _printSlip6 __class = new _printSlip6();
                        __class._posConfig = this._posConfig;
                        __class._orderDeviceConfig = this._orderDeviceConfig;
                        __class._option = this._option;
                        float __result = __class._printSlipDraw(__g, _getData, mode, header, headerSlip, languageSelectIndex, startYPos, manualfeed);
                        __class.Dispose();
                        return __result;

                    }
                case 7:
                    {
                        _printSlip7 __class = new _printSlip7();
                        __class._posConfig = this._posConfig;
                        __class._orderDeviceConfig = this._orderDeviceConfig;
                        __class._option = this._option;
                        float __result = __class._printSlipDraw(__g, _getData, mode, header, headerSlip, languageSelectIndex, startYPos, manualfeed);
                        __class.Dispose();
                        return __result;

                    }
                case 8:
                    {
                        _printSlip8 __class = new _printSlip8();
                        __class._posConfig = this._posConfig;
                        __class._orderDeviceConfig = this._orderDeviceConfig;
                        __class._option = this._option;
                        float __result = __class._printSlipDraw(__g, _getData, mode, header, headerSlip, languageSelectIndex, startYPos, manualfeed);
                        __class.Dispose();
                        return __result;

                    }
                case 9:
                    {
                        _printSlip9 __class = new _printSlip9();
                        __class._posConfig = this._posConfig;
                        __class._orderDeviceConfig = this._orderDeviceConfig;
                        __class._option = this._option;
                        float __result = __class._printSlipDraw(__g, _getData, mode, header, headerSlip, languageSelectIndex, startYPos, manualfeed);
                        __class.Dispose();
                        return __result;

                    }
                case 10:
                    {
                        _printSlip10 __class = new _printSlip10();
                        __class._posConfig = this._posConfig;
                        __class._orderDeviceConfig = this._orderDeviceConfig;
                        __class._option = this._option;
                        float __result = __class._printSlipDraw(__g, _getData, mode, header, headerSlip, languageSelectIndex, startYPos, manualfeed);
                        __class.Dispose();
                        return __result;

                    }
                case 11:
                    {
                        _printSlip11 __class = new _printSlip11();
                        __class._posConfig = this._posConfig;
                        __class._orderDeviceConfig = this._orderDeviceConfig;
                        __class._option = this._option;
                        float __result = __class._printSlipDraw(__g, _getData, mode, header, headerSlip, languageSelectIndex, startYPos, manualfeed);
                        __class.Dispose();
                        return __result;

                    }
                case 12:
                    {
                        _printSlip12 __class = new _printSlip12();
                        __class._posConfig = this._posConfig;
                        __class._orderDeviceConfig = this._orderDeviceConfig;
                        __class._option = this._option;
                        float __result = __class._printSlipDraw(__g, _getData, mode, header, headerSlip, languageSelectIndex, startYPos, manualfeed);
                        __class.Dispose();
                        return __result;

                    }
                case 13:
                    {
                        _printSlip13 __class = new _printSlip13();
                        __class._posConfig = this._posConfig;
                        __class._orderDeviceConfig = this._orderDeviceConfig;
                        __class._option = this._option;
                        float __result = __class._printSlipDraw(__g, _getData, mode, header, headerSlip, languageSelectIndex, startYPos, manualfeed);
                        __class.Dispose();
                        return __result;

                    }
                case 1001:
                    {
                        _printSlip1001 __class = new _printSlip1001();
                        __class._posConfig = this._posConfig;
                        __class._orderDeviceConfig = this._orderDeviceConfig;
                        __class._option = this._option;
                        float __result = __class._printSlipDraw(__g, _getData, mode, header, headerSlip, languageSelectIndex, startYPos, manualfeed);
                        __class.Dispose();
                        return __result;

                    }
                case 1002:
                    {
                        _printSlip1002 __class = new _printSlip1002();
                        __class._posConfig = this._posConfig;
                        __class._orderDeviceConfig = this._orderDeviceConfig;
                        __class._option = this._option;
                        float __result = __class._printSlipDraw(__g, _getData, mode, header, headerSlip, languageSelectIndex, startYPos, manualfeed);
                        __class.Dispose();
                        return __result;
                    }
                case 1003:
                    {
                        _printSlip1003 __class = new _printSlip1003();
                        __class._posConfig = this._posConfig;
                        __class._orderDeviceConfig = this._orderDeviceConfig;
                        __class._option = this._option;
                        float __result = __class._printSlipDraw(__g, _getData, mode, header, headerSlip, languageSelectIndex, startYPos, manualfeed);
                        __class.Dispose();
                        return __result;
                    }
                case 1004:
                    {
                        _printSlip1004 __class = new _printSlip1004();
                        __class._posConfig = this._posConfig;
                        __class._orderDeviceConfig = this._orderDeviceConfig;
                        __class._option = this._option;
                        float __result = __class._printSlipDraw(__g, _getData, mode, header, headerSlip, languageSelectIndex, startYPos, manualfeed);
                        __class.Dispose();
                        return __result;
                    }
                case 1005:
                    {
                        _printSlip1005 __class = new _printSlip1005();
                        __class._posConfig = this._posConfig;
                        __class._orderDeviceConfig = this._orderDeviceConfig;
                        __class._option = this._option;
                        float __result = __class._printSlipDraw(__g, _getData, mode, header, headerSlip, languageSelectIndex, startYPos, manualfeed);
                        __class.Dispose();
                        return __result;
                    }
                case 1006:
                    {
                        _printSlip1006 __class = new _printSlip1006();
                        __class._posConfig = this._posConfig;
                        __class._orderDeviceConfig = this._orderDeviceConfig;
                        __class._option = this._option;
                        float __result = __class._printSlipDraw(__g, _getData, mode, header, headerSlip, languageSelectIndex, startYPos, manualfeed);
                        __class.Dispose();
                        return __result;
                    }

            }
            // Reached only for a form number with no matching case.
            return 0;
        }

        /// <summary>
        /// Signature of the _openCashDrawer event: no arguments and no result.
        /// </summary>
        public delegate void openDrawer();
        public delegate void saveEJournal();

        /// <summary>
        /// Copies the rendered slip into a new width-by-height bitmap and saves it as a JPEG named
        /// after docNo. The source is drawn at its own pixel size, so anything below height is cut
        /// off.
        /// </summary>
        void _save_eJournal(string docNo, Bitmap source, int width, int height)
        {
            // Checked again here, so the method does nothing when the journal is off, whichever
            // caller reaches it.
            if (_option._pos_eJournal == 1)
            {
                try
                {
                    Bitmap __print = new Bitmap(width, height);
                    Graphics g = Graphics.FromImage(__print);
                    g.DrawImage(source, 0, 0, source.Width, source.Height);
                    //folder
                    string filepath = @"c:\telrerio\ejournal";

                    // Folder creation errors are ignored. If the folder is still missing, the save
                    // below throws and the outer catch swallows it.
                    try
                    {
                        Directory.CreateDirectory(_posPath._local(@"c:\telrerio"));
                        Directory.CreateDirectory(_posPath._local(@filepath));
                    }
                    catch
                    {
                    }
                    string newPath = filepath + @"\" + docNo + ".jpg";

                    // Existing files are never overwritten. A bill INV01 saved three times gives
                    // INV01.jpg, INV01-1.jpg and INV01-2.jpg, counting up until a free name is
                    // found.
                    int i = 1;
                    while (System.IO.File.Exists(_posPath._local(newPath)))
                    {
                        newPath = filepath + @"\" + docNo + "-" + i.ToString() + ".jpg";
                        i++;
                    }
                    // Any failure while copying or saving is swallowed, so a journal write never
                    // interrupts printing.
                    __print.Save(_posPath._local(newPath), System.Drawing.Imaging.ImageFormat.Jpeg);
                }
                catch
                {

                }
            }

        }

        public void _printSlipPeroid(_printSlipMode mode, string fromDocNo, string toDocNo, String header, String headerSlip, bool displayChange)
        {
            try
            {
                MyLib._myFrameWork _myFrameWork = new MyLib._myFrameWork();
                // This query only lists the bills in the range, with no transaction-flag filter.
                // Each bill's full data is fetched again per page through _filterDocNo.
                DataSet _getData = _myFrameWork._queryShort("select *,(select " + _g.d.erp_user._name_1 + " from " + _g.d.erp_user._table + " where " + _g.d.erp_user._table + "." + _g.d.erp_user._code + "=" + _g.d.ic_trans._cashier_code + ") as cashier_name,(select " + _g.d.ar_customer._name_1 + " from " + _g.d.ar_customer._table + " where " + _g.d.ar_customer._table + "." + _g.d.ar_customer._code + "=" + _g.d.ic_trans._table + "." + _g.d.ic_trans._cust_code + ") as " + _g.d.ic_trans._cust_name + ",(select " + _g.d.ar_customer._address + " from " + _g.d.ar_customer._table + " where " + _g.d.ar_customer._table + "." + _g.d.ar_customer._code + "=" + _g.d.ic_trans._table + "." + _g.d.ic_trans._cust_code + ") as cust_address,(select " + _g.d.POS_ID._pos_id + " from " + _g.d.POS_ID._table + " where " + _g.d.POS_ID._table + "." + _g.d.POS_ID._MACHINECODE + "=" + _g.d.ic_trans._table + "." + _g.d.ic_trans._pos_id + ") as pos_id_desc from " + _g.d.ic_trans._table + " where " + MyLib._myGlobal._addUpper(_g.d.ic_trans._doc_no) + " between '" + fromDocNo.ToUpper().ToString().Replace("'", "''") + "' and '" + toDocNo.ToUpper().ToString().Replace("'", "''") + "'  order by " + _g.d.ic_trans._doc_no);

                switch (_posConfig._print_method)
                {
                    case 0: //Printer 1,2
                        {
                            try
                            {
                                // Row cursor shared with the page handler. BeginPrint resets it so
                                // every print run starts at the first bill of the range.
                                int __startRow = 0;
                                PrintDocument __slipPrintDocument = new PrintDocument();
                                __slipPrintDocument.PrinterSettings.PrinterName = _posConfig._pos_printer_name;
                                __slipPrintDocument.BeginPrint += (s2, e2) =>
                                {
                                    __startRow = 0;
                                };
                                // Each page renders one bill onto a raw canvas 9600 tall and
                                // copies that bitmap onto the page in pixel units.
                                __slipPrintDocument.PrintPage += (s1, e1) =>
                                {
                                    e1.Graphics.CompositingQuality = CompositingQuality.HighQuality;
                                    e1.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                                    e1.Graphics.SmoothingMode = SmoothingMode.HighQuality;
                                    e1.Graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
                                    e1.Graphics.PageUnit = GraphicsUnit.Pixel;

                                    float __height = 0;
                                    //print document
                                    MyLib._printRaw __printRaw = new MyLib._printRaw((int)_posConfig._pos_slip_width, 9600);

                                    // The bill number comes from the range query's row; the memo
                                    // status below comes from the same row.
                                    String __docNo = _getData.Tables[0].Rows[__startRow][_g.d.ic_trans._doc_no].ToString();
                                    // _filterDocNo rewrites the table-index fields of _option, so
                                    // it must run before the slip is drawn from its result.
                                    ArrayList result = _filterDocNo(__docNo);

                                    String __memoPrint = "สำเนา";
                                    // last_status is parsed as a decimal. Exactly 1 marks the bill
                                    // as cancelled; any other value prints it as a copy.
                                    if (MyLib._myGlobal._decimalPhase(_getData.Tables[0].Rows[__startRow][_g.d.ic_trans._last_status].ToString()) == 1)
                                    {
                                        __memoPrint = "บิลยกเลิก";
                                    }

                                    // Language index 0 and manual feed on are fixed here. The memo
                                    // travels in the header parameter that _printSlip fills from
                                    // its caller.
                                    __height = _printSlipDraw(__printRaw._g, result, mode, __memoPrint, "ใบกำกับภาษีอย่างย่อ", 0, __height, true);
                                    // The whole bitmap is copied at its own pixel size from the
                                    // page origin. The printer's margins are not applied.
                                    e1.Graphics.DrawImageUnscaled(__printRaw._bitmap, 0, 0, (int)__printRaw._width, (int)__printRaw._height);


                                    __startRow++;

                                    // HasMorePages is set while rows remain, so the run yields one
                                    // page per bill.
                                    if (__startRow < _getData.Tables[0].Rows.Count)
                                    {
                                        e1.HasMorePages = true;
                                    }
                                    //dispose graphics
                                    __printRaw._dispose();
                                };
                                __slipPrintDocument.Print();
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(ex.Message);
                            }
                        }
                        break;

                    case 1: //Printer 3
                        {
                            try
                            {
                                // Each bill becomes its own raw print job. Every bill but the last
                                // gets 150 added below its drawing as a gap, and only the last is
                                // followed by the cut, so three bills print with two gaps and one
                                // cut.
                                for (int __row = 0; __row < _getData.Tables[0].Rows.Count; __row++)
                                {
                                    //print document
                                    MyLib._printRaw __printRaw = new MyLib._printRaw((int)_posConfig._pos_slip_width, 9600);
                                    float __height = 0;

                                    String __docNo = _getData.Tables[0].Rows[__row][_g.d.ic_trans._doc_no].ToString();
                                    ArrayList result = _filterDocNo(__docNo);

                                    String __memoPrint = "สำเนา";
                                    if (MyLib._myGlobal._decimalPhase(_getData.Tables[0].Rows[__row][_g.d.ic_trans._last_status].ToString()) == 1)
                                    {
                                        __memoPrint = "บิลยกเลิก";
                                    }

                                    // Unlike method 0, the printed height is the drawn height, so
                                    // each job is only as long as its content plus any gap.
                                    __printRaw._height = _printSlipDraw(__printRaw._g, result, mode, __memoPrint, "ใบกำกับภาษีอย่างย่อ", 0, __height);
                                    if (__row != (_getData.Tables[0].Rows.Count - 1))
                                    {
                                        __printRaw._height += 150;
                                    }
                                    __printRaw._print(_posConfig._pos_printer_name);
                                    //cut paper
                                    if (__row == (_getData.Tables[0].Rows.Count - 1))
                                    {
                                        __printRaw._print(_posConfig._pos_printer_name, new byte[] { 0x1D, 0x56, 0x42, (byte)10 });
                                    }

                                    //dispose graphics
                                    __printRaw._dispose();
                                }
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(ex.Message);
                            }
                        }
                        break;

                    case 2: //Printer 4
                        {
                            try
                            {
                                // A new socket is opened, initialised and closed for each bill. As
                                // on the raw path, a 150 gap follows every bill but the last, and
                                // only the last gets the line feed and cut.
                                for (int __row = 0; __row < _getData.Tables[0].Rows.Count; __row++)
                                {
                                    // The address is parsed inside the loop, so an invalid port
                                    // value fails on the first bill before anything is sent.
                                    System.Net.IPEndPoint __localIP = new System.Net.IPEndPoint(System.Net.IPAddress.Parse(_posConfig._printerPort), 9100);
                                    System.Net.Sockets.Socket __printerSocket = new System.Net.Sockets.Socket(System.Net.Sockets.AddressFamily.InterNetwork, System.Net.Sockets.SocketType.Stream, System.Net.Sockets.ProtocolType.Tcp);
                                    __printerSocket.Connect(__localIP);

                                    //initial
                                    __printerSocket.Send(new byte[] { 0x1B, 0x40 });

                                    //print document
                                    MyLib._printRaw __printRaw = new MyLib._printRaw((int)_posConfig._pos_slip_width, 9600);
                                    float __height = 0;

                                    String __docNo = _getData.Tables[0].Rows[__row][_g.d.ic_trans._doc_no].ToString();
                                    ArrayList result = _filterDocNo(__docNo);

                                    String __memoPrint = "สำเนา";
                                    if (MyLib._myGlobal._decimalPhase(_getData.Tables[0].Rows[__row][_g.d.ic_trans._last_status].ToString()) == 1)
                                    {
                                        __memoPrint = "บิลยกเลิก";
                                    }

                                    __printRaw._height = _printSlipDraw(__printRaw._g, result, mode, __memoPrint, "ใบกำกับภาษีอย่างย่อ", 0, __height);
                                    if (__row != (_getData.Tables[0].Rows.Count - 1))
                                    {
                                        __printRaw._height += 150;
                                    }
                                    //send print
                                    __printerSocket.Send(__printRaw._getDataBytes());

                                    //cut paper
                                    if (__row == (_getData.Tables[0].Rows.Count - 1))
                                    {
                                        //feed line  
                                        __printerSocket.Send(new byte[] { 0x0A });
                                        //cut paper
                                        __printerSocket.Send(new byte[] { 0x1D, 0x56, 0x42, 0x0A });
                                    }

                                    __printerSocket.Shutdown(System.Net.Sockets.SocketShutdown.Both);
                                    __printerSocket.Close();

                                    //dispose graphics
                                    __printRaw._dispose();
                                }

                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(ex.Message);
                            }
                        }
                        break;
                }

            }
            catch (Exception ex)
            {
                // Catches failures of the range query and anything outside the per-method blocks.
                MessageBox.Show(ex.Message.ToString());
            }
        }

        /// <summary>
        /// The columns of a bill that the slip formats read besides ic_trans (as _printSlip's query
        /// gives them): the customer's English name, tax id, card id, branch type and number, the
        /// table name, and for a cancelled bill the credit note that cancels it (its doc_ref is
        /// the bill) with its date.
        /// </summary>
        static string _filterDocNoColumns
        {
            get
            {
                // Resolved on each read of the property, so the credit-note flag comes from the
                // current flag table.
                string __creditNoteFlag = _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.ขายสงค้า_ใบลดหนี้_เพิ่มหนี้_ใบส่งสินค้า_ใบกำกับภาษี).ToString();
                // Shared tail that closes each customer-detail subquery with limit 1, so a
                // customer with several detail rows still yields one value.
                string __customerDetail = " from " + _g.d.ar_customer_detail._table + " where " + _g.d.ar_customer_detail._table + "." + _g.d.ar_customer_detail._ar_code + "=" + _g.d.ic_trans._table + "." + _g.d.ic_trans._cust_code + " limit 1)";
                // The inner ic_trans is aliased cancel_doc, so ic_trans.doc_no in its filter
                // refers to the outer bill. When several credit notes point at the bill, the one
                // with the highest roworder is used.
                string __creditNote = " from " + _g.d.ic_trans._table + " as cancel_doc where cancel_doc." + _g.d.ic_trans._doc_ref + "=" + _g.d.ic_trans._table + "." + _g.d.ic_trans._doc_no + " and cancel_doc." + _g.d.ic_trans._trans_flag + "=" + __creditNoteFlag + " order by cancel_doc.roworder desc limit 1)";
                return ",(select " + _g.d.ar_customer._name_eng_1 + " from " + _g.d.ar_customer._table + " where " + _g.d.ar_customer._table + "." + _g.d.ar_customer._code + "=" + _g.d.ic_trans._table + "." + _g.d.ic_trans._cust_code + ") as " + _g.d.ic_trans._cust_name_en +
                    ",(select " + _g.d.ar_customer_detail._tax_id + __customerDetail + " as " + _g.d.ar_customer_detail._tax_id +
                    ",(select " + _g.d.ar_customer_detail._card_id + __customerDetail + " as " + _g.d.ar_customer_detail._card_id +
                    ",(select " + _g.d.ar_customer_detail._branch_type + __customerDetail + " as " + _g.d.ar_customer_detail._branch_type +
                    ",(select " + _g.d.ar_customer_detail._branch_code + __customerDetail + " as branch_no" +
                    ",(select " + _g.d.table_master._name_1 + " from " + _g.d.table_master._table + " where " + _g.d.ic_trans._table + "." + _g.d.ic_trans._table_number + "=" + _g.d.table_master._table + "." + _g.d.table_master._number + " limit 1) as table_name" +
                    ",(select cancel_doc." + _g.d.ic_trans._doc_no + __creditNote + " as cancel_doc_no" +
                    ",(select cancel_doc." + _g.d.ic_trans._doc_date + __creditNote + " as cancel_doc_date";
            }
        }

        ArrayList _filterDocNo(String docNo)
        {
            ArrayList resultData = null;
            try
            {
                int __tableIndex = 0;
                // Quotes are doubled once here, and the escaped value is reused in every query
                // below.
                docNo = docNo.Replace("'", "''");
                MyLib._myFrameWork _myFrameWork = new MyLib._myFrameWork();
                StringBuilder __myquery = new StringBuilder();
                __myquery.Append(MyLib._myGlobal._xmlHeader + "<node>");
                __myquery.Append(MyLib._myUtil._convertTextToXmlForQuery("select *,(select " + _g.d.erp_user._name_1 + " from " + _g.d.erp_user._table + " where " + _g.d.erp_user._table + "." + _g.d.erp_user._code + "=" + _g.d.ic_trans._cashier_code + ") as cashier_name,(select " + _g.d.ar_customer._name_1 + " from " + _g.d.ar_customer._table + " where " + _g.d.ar_customer._table + "." + _g.d.ar_customer._code + "=" + _g.d.ic_trans._table + "." + _g.d.ic_trans._cust_code + ") as " + _g.d.ic_trans._cust_name + ",(select " + _g.d.ar_customer._address + " from " + _g.d.ar_customer._table + " where " + _g.d.ar_customer._table + "." + _g.d.ar_customer._code + "=" + _g.d.ic_trans._table + "." + _g.d.ic_trans._cust_code + ") as cust_address,(select " + _g.d.POS_ID._pos_id + " from " + _g.d.POS_ID._table + " where " + _g.d.POS_ID._table + "." + _g.d.POS_ID._MACHINECODE + "=" + _g.d.ic_trans._table + "." + _g.d.ic_trans._pos_id + ") as pos_id_desc" + _filterDocNoColumns + " from " + _g.d.ic_trans._table + " where " + _g.d.ic_trans._doc_no + "='" + docNo.ToString() + "'"));
                _option._icTransTableIndex = __tableIndex;
                __tableIndex++;
                // Same line query as in _printSlip, but with no member_discount column and no
                // transaction-flag filter.
                __myquery.Append(MyLib._myUtil._convertTextToXmlForQuery("select *, (select " + _g.d.ic_inventory_barcode._table + "." + _g.d.ic_inventory_barcode._hidden_text + " from " + _g.d.ic_inventory_barcode._table + " where " + _g.d.ic_inventory_barcode._table + "." + _g.d.ic_inventory_barcode._ic_code + " =" + _g.d.ic_trans_detail._table + "." + _g.d.ic_trans_detail._item_code + " and " + _g.d.ic_inventory_barcode._table + "." + _g.d.ic_inventory_barcode._barcode + " = " + _g.d.ic_trans_detail._table + "." + _g.d.ic_trans_detail._barcode + " and " + _g.d.ic_inventory_barcode._table + "." + _g.d.ic_inventory_barcode._unit_code + " = " + _g.d.ic_trans_detail._table + "." + _g.d.ic_trans_detail._unit_code + " limit 1) as " + _g.d.ic_inventory_barcode._hidden_text + ", (select " + _g.d.ic_unit._table + "." + _g.d.ic_unit._name_1 + " from " + _g.d.ic_unit._table + " where " + _g.d.ic_unit._table + "." + _g.d.ic_unit._code + " = " + _g.d.ic_trans_detail._table + "." + _g.d.ic_trans_detail._unit_code + " ) as " + _g.d.ic_trans_detail._unit_name + ", (select " + _g.d.ic_inventory._drink_type + " from " + _g.d.ic_inventory._table + " where " + _g.d.ic_inventory._table + "." + _g.d.ic_inventory._code + " = " + _g.d.ic_trans_detail._table + "." + _g.d.ic_trans_detail._item_code + ") as " + _g.d.ic_inventory._drink_type + ", (select ic_inventory.name_eng_1 from ic_inventory where ic_inventory.code = ic_trans_detail.item_code ) as " + _g.d.ic_trans_detail._item_name_en + ", (select ic_unit.name_2 from ic_unit where ic_unit.code = ic_trans_detail.unit_code) as " + _g.d.ic_trans_detail._unit_name_en + " from " + _g.d.ic_trans_detail._table + " where " + _g.d.ic_trans_detail._doc_no + "='" + docNo.ToString() + "' order by " + _g.d.ic_trans_detail._line_number));
                _option._icTransDetailTableIndex = __tableIndex;
                __tableIndex++;
                __myquery.Append(MyLib._myUtil._convertTextToXmlForQuery("select * from " + _g.d.cb_trans._table + " where " + _g.d.cb_trans._doc_no + "='" + docNo.ToString() + "'"));
                _option._cbTransTableIndex = __tableIndex;
                __tableIndex++;
                // Payment detail of type 3 here and type 6 below match positions 4 and 5 in
                // _printSlip, but land at 3 and 5 because promotions sit between them.
                __myquery.Append(MyLib._myUtil._convertTextToXmlForQuery("select * from " + _g.d.cb_trans_detail._table + " where " + _g.d.cb_trans_detail._doc_no + "='" + docNo.ToString() + "' and " + _g.d.cb_trans_detail._doc_type + "=3"));
                _option._creditCardTableIndex = __tableIndex;
                __tableIndex++;
                __myquery.Append(MyLib._myUtil._convertTextToXmlForQuery("select * from " + _g.d.ic_trans_detail_promotion._table + " where " + _g.d.ic_trans_detail_promotion._doc_no + "='" + docNo.ToString() + "'  order by " + _g.d.ic_trans_detail_promotion._line_number));

                _option._icTransDetailPromotionTableIndex = __tableIndex;
                __tableIndex++;
                __myquery.Append(MyLib._myUtil._convertTextToXmlForQuery("select * from " + _g.d.cb_trans_detail._table + " where " + _g.d.cb_trans_detail._doc_no + "='" + docNo.ToString() + "' and " + _g.d.cb_trans_detail._doc_type + "=6 "));
                _option._advanceMoneyTableIndex = __tableIndex;
                __tableIndex++;
                __myquery.Append(MyLib._myUtil._convertTextToXmlForQuery("select * from " + _g.d.ic_trans_serial_number._table + " where " + _g.d.ic_trans_serial_number._doc_no + "='" + docNo.ToString() + "' "));
                _option._icTransSerialNumberTableIndex = __tableIndex;
                __tableIndex++;
                // Restaurant builds add only the bill's table transactions here. Order documents,
                // cancelled orders and discount groups are not loaded on this path.
                if ((MyLib._myGlobal._isVersionEnum == MyLib._myGlobal._versionType.RestaurantMini2015Version) || (MyLib._myGlobal._isVersionEnum == MyLib._myGlobal._versionType.RestaurantV4Version))
                {
                    __myquery.Append(MyLib._myUtil._convertTextToXmlForQuery("select *, (select " + _g.d.table_master._table + "." + _g.d.table_master._name_1 + " from " + _g.d.table_master._table + " where " + _g.d.table_master._table + "." + _g.d.table_master._number + " = " + _g.d.table_trans._table + "." + _g.d.table_trans._table_number + ") as " + _g.d.table_master._name_1 + " from " + _g.d.table_trans._table + " where " + _g.d.table_trans._cashier_doc_no + "='" + docNo.ToString() + "' "));
                }
                __myquery.Append("</node>");
                resultData = _myFrameWork._queryListGetData(MyLib._myGlobal._databaseName, __myquery.ToString());
            }
            catch
            {
            }
            // Null when building or running the query threw. Callers pass the result straight to
            // the slip format.
            return resultData;
        }
    }
}
