namespace PriraLor
{
    /// <summary>
    /// Layout of a label sheet: margins and label size in centimetres (as typed), labels across
    /// (_column), the custom paper size (cm) sent to the printer, and the designed form to use.
    /// </summary>
    public class _barcodePrintFormtObj
    {
        public string _companyName = "";
        public string _leftMargin = "0";
        public string _topMargin = "0";
        public string _width = "0";
        public string _height = "0";
        public int _column = 1;
        /// <summary>Labels show the unit name (else the unit code) after the price.</summary>
        public bool _useUnitName = false;
        /// <summary>Print with the designed form _formCode (else the fixed layout).</summary>
        public bool _formPrint = false;
        public string _formCode = "";
        public bool _customPaperSize = false;
        public decimal _customPaperWidth = 0M;
        public decimal _customPaperHeight = 0M;
    }
}
