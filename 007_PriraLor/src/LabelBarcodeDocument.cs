/*
 * A list of label draw objects, with label settings and copy count.
 */
using System.Collections.Generic;

namespace PriraLor
{
    public class LabelBarcodeDocument : List<_barcodeDrawObject>
    {
        public _barcodePrintFormtObj LabelConfig { get; set; }
        public int PrintCopy { get; set; }
    }
}
