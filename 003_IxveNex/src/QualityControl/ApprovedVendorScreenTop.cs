/*
 * Builds the header entry screen for an approved-vendor record: a document date, a document
 * number, and item, supplier and manufacturer codes, each bound to a field of the approved vendor
 * list table. Four of the text boxes get lookup search screens, and the document-number lookup is
 * filtered to document formats whose screen code equals SCREEN_CODE. A text-change handler
 * replaces the entered document number with the next running number, derived from that entry and
 * the document date, and then moves focus onward.
 */
using System;
using System.Windows.Forms;
using MyLib;


namespace IxveNex.QualityControl
{
    public class ApprovedVendorScreenTop : MyLib._myScreen
    {
        const string SCREEN_CODE = "QCVDA";

        public ApprovedVendorScreenTop()
        {
            this._table_name = _g.d.qc_approved_vendor_list._table;

            // The post-increment places the five controls in rows 0 to 4, in the order they are
            // added.
            int i = 0;
            base._addDateBox(i++, 0, 1, 0, _g.d.qc_approved_vendor_list._doc_date, 1, true);

            base._addTextBox(i++, 0, 1, 0, _g.d.qc_approved_vendor_list._doc_no, 1, 1, 1, true);

            base._addTextBox(i++, 0, 1, 0, _g.d.qc_approved_vendor_list._item_code, 1, 1, 1, true,false,true);

            base._addTextBox(i++, 0, 1, 0, _g.d.qc_approved_vendor_list._supplier_code, 1, 1, 1, true,false);

            base._addTextBox(i++, 0, 1, 0, _g.d.qc_approved_vendor_list._manufacturer_code, 1, 1, 1, true);

            // The filter text is built as screen_code='QCVDA', so only format rows registered for
            // this screen appear in the lookup.
            base._setTextboxSearchSceen(_g.d.qc_approved_vendor_list._doc_no, _g.g._search_screen_erp_doc_format, _g.d.erp_doc_format._screen_code + "='" + SCREEN_CODE + "'");
            base._setTextboxSearchSceen(_g.d.qc_approved_vendor_list._item_code, _g.g._search_screen_ic_inventory);
            base._setTextboxSearchSceen(_g.d.qc_approved_vendor_list._supplier_code, _g.g._search_screen_ap);
            base._setTextboxSearchSceen(_g.d.qc_approved_vendor_list._manufacturer_code, "screen_manufacturer_list");
            _textBoxChanged += new TextBoxChangedHandler(ApprovedVendorScreenTop__textBoxChanged);

        }

        void ApprovedVendorScreenTop__textBoxChanged(object sender, string name)
        {
            // The date is read before the branch because Next takes it, so the generated number
            // depends on the document date already entered.
            DateTime _docDate = base._getDataDate(_g.d.qc_approved_vendor_list._doc_date);

            // ถ้าต้องการจะ Running DocNo
            if (name.Equals("doc_no"))
            {
                string _docNo = _getDataStr(_g.d.qc_approved_vendor_list._doc_no);
                _g.SMLAutoRunning _auto = new _g.SMLAutoRunning(_g.d.qc_approved_vendor_list._table, _g.d.qc_approved_vendor_list._doc_no, _docNo);
                string _running = _auto.Next(_docDate);

                base._setDataStr(_g.d.qc_approved_vendor_list._doc_no, _running,"", true);

                // Focus moves forward only after the running number has been written back, so the
                // user continues from the next field.
                SelectNextControl((Control)sender, true, true, true, true);
            }

        }
    }
}
