namespace BeltaDor
{
    /// <summary>
    /// Slip settings of a terminal (fonts, header and footer texts, bill titles, what is shown,
    /// the slip format number) and the place of each table in the batch of results that
    /// _posPrintClass loads for a bill, which the slip formats read.
    /// </summary>
    public class _posSlipOption
    {
        public string _fontHeaderName = "Tahoma";
        public float _fontHeaderSize = 10f;
        public string _fontDetailName = "Tahoma";
        public float _fontDetailSize = 9f;
        public string _fontFooterName = "Tahoma";
        public float _fontFooterSize = 8f;

        /// <summary>Header text printed in place of the company's name, address, phone and tax id (when not empty).</summary>
        public string _posHeader = "";
        /// <summary>Footer text; a [ABB]...[/ABB] part prints only on short slips, a [VATFULL]...[/VATFULL] part only on full tax invoices.</summary>
        public string _posFooter = "";
        /// <summary>Title of a receipt (when not empty), and of a credit-sale receipt.</summary>
        public string _posBillType = "";
        public string _creditSaleBillType = "";

        public bool _showTaxDetail = false;
        public bool _showShortDescription = false;
        /// <summary>Restaurant editions: print the order documents of the bill.</summary>
        public bool _show_order_detail = false;
        /// <summary>Slip format: 0/1 the base format, 2-13 and 1001-1006 the others.</summary>
        public int _slipFormNumber = 0;
        /// <summary>1 keeps a JPEG of every slip (e-journal).</summary>
        public int _pos_eJournal = 0;
        /// <summary>1 prints every bill as a full tax invoice.</summary>
        public int _pos_type_invoice = 0;

        // Place of each table in the loaded batch; -1 for a table that was not loaded.
        public int _icTransTableIndex = 0;
        public int _icTransDetailTableIndex = 0;
        public int _icTransDetailPromotionTableIndex = 0;
        public int _cbTransTableIndex = 0;
        public int _creditCardTableIndex = 0;
        public int _advanceMoneyTableIndex = 0;
        public int _icTransSerialNumberTableIndex = 0;
        public int _tableTransTableIndex = -1;
        public int _tableOrderDetailIndex = -1;
        public int _tableOrderCencelIndex = -1;
        public int _tableDiscountGroupIndex = -1;
    }
}
