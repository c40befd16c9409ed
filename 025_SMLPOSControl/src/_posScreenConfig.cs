namespace SMLPOSControl
{
    /// <summary>
    /// Settings of one point-of-sale terminal: its id, slip printer, VAT mode, scale barcode layout
    /// and sounds. Kept as an XML file per terminal whose element names are the field names
    /// (&lt;_posid&gt;, ...).
    /// </summary>
    public class _posScreenConfig
    {
        /// <summary>Machine code of the terminal (POS_ID.MACHINECODE).</summary>
        public string _posid = "";
        /// <summary>Slip printer: the printer name for print methods 0 and 1.</summary>
        public string _pos_printer_name = "";
        /// <summary>Width of the slip in pixels (dots) of the raw image.</summary>
        public int _pos_slip_width = 576;
        /// <summary>0 printer driver (PrintDocument), 1 raw image to the printer, 2 network printer on port 9100.</summary>
        public int _print_method = 0;
        /// <summary>IP address of a network printer (method 2), or "ZEBRA-MZ320" to fit the paper to the slip (method 0).</summary>
        public string _printerPort = "";
        /// <summary>"1" draws separator lines and the document barcode on receipts.</summary>
        public string _printerType = "";
        /// <summary>Feed the paper past the tear bar after each slip.</summary>
        public bool _printer_manual_feed = false;
        /// <summary>1 VAT inclusive, 2 VAT exempt, other VAT exclusive.</summary>
        public int _pos_vat_type = 1;
        public int _customer_display_linecount = 20;
        /// <summary>A customer must be chosen before the first item is scanned.</summary>
        public bool _warning_select_cust = false;

        /// <summary>Prefix of the scale (weight) barcodes; empty turns them off.</summary>
        public string _weight_scale_prefix = "";
        // Positions in a scale barcode, 1-based and inclusive (0 = not on the label).
        public int _weight_prefix_start = 0;
        public int _weight_prefix_stop = 0;
        public int _weight_ic_code_start = 0;
        public int _weight_ic_code_stop = 0;
        public int _weight_price_start = 0;
        public int _weight_price_stop = 0;
        public int _weight_qty_start = 0;
        public int _weight_qty_stop = 0;
        /// <summary>The label price is multiplied by 10 to this power (and divided by 10 to the amount decimals).</summary>
        public int _weight_scale_price_digit_power = 0;

        // Sounds (1 = play the file named beside it).
        public int _use_sound_scan_barcode = 0;
        public string _sound_on_scan_barcode = "";
        public int _use_sound_on_not_found_barcode = 0;
        public string _sound_on_not_found_barcode = "";
        public int _use_sound_on_already_barcode = 0;
        public string _sound_on_already_barcode = "";
        public int _use_sound_on_already_item = 0;
        public string _sound_on_already_item = "";
    }

    /// <summary>Settings of the kitchen/order printers of a restaurant terminal.</summary>
    public class _orderDeviceXMLConfig
    {
        /// <summary>The order printer is a dot-matrix printer (no drawn separator lines).</summary>
        public bool _is_dot_printer = false;
    }

    /// <summary>
    /// Where a slip text goes on its line. The slip formats spell the same three places in
    /// several ways; each spelling is an alias of the same value.
    /// </summary>
    public enum _printSlipTextStyle
    {
        Left,
        left = Left,
        ซ้าย = Left,
        NONE = Left,
        NORMAL = Left,
        Right,
        right = Right,
        RIGHT = Right,
        ขวา = Right,
        Center,
        center = Center
    }
}
