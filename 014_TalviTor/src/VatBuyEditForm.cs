/*
 * Edits a purchase VAT entry on top of the shared VAT edit form, and can fill in supplier details
 * from a search. Pressing F2 opens a supplier search dialog. Clicking a row passes that supplier's
 * code to _searchAP, which joins the supplier and supplier-detail tables. It then copies the name,
 * tax id, branch type and branch code into the screen's fields.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using MyLib;
using TalviTor;

namespace TalviTor
{
    public class VatBuyEditForm : _vatEditForm
    {
        public VatBuyEditForm(_myGrid grid, int editRow)
            : base(grid, editRow)
        {
            // The height is grown after the base constructor has sized the form, so a 400-pixel
            // form becomes 480.
            int addHeight = 80;
            this.Size = new Size(this.Width, this.Height + addHeight);
            this.Text = MyLib._myGlobal._resource("F2=ค้นหาเจ้าหนี้");
        }
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.F2)
            {
                // ค้นหา เจ้าหนี้
                MyLib._searchDataFull _searchAp = new MyLib._searchDataFull();
                _searchAp.StartPosition = FormStartPosition.CenterScreen;
                _searchAp._dataList._loadViewFormat(_g.g._screen_ap_supplier_search, MyLib._myGlobal._userSearchScreenGroup, false);
                // A click on any row fills the fields first and then closes the dialog, which lets
                // ShowDialog below return.
                _searchAp._dataList._gridData._mouseClick += (object sender1, MyLib.GridCellEventArgs e1) =>
                {
                    string __code = (string)_searchAp._dataList._gridData._cellGet(e1._row, _g.d.ap_supplier._table + "." + _g.d.ap_supplier._code);
                    _searchAP(__code);
                    _searchAp.Close();
                };
                _searchAp.ShowDialog(this);
                // Returning true marks F2 as handled, so the base form never processes it.
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
        public void _searchAP(string code)
        {
            MyLib._myFrameWork __myFrameWork = new _myFrameWork();
            // Null becomes empty, and each single quote is doubled so a code such as O'Neil stays
            // inside the quoted SQL literal.
            string __safeCode = (code ?? "").Replace("'", "''");
            string __query = "SELECT  ap_supplier.code, ap_supplier.name_1, ap_supplier_detail.branch_type, ap_supplier_detail.branch_code, ap_supplier_detail.tax_id   from " + _g.d.ap_supplier._table + ", ap_supplier_detail  where ap_supplier.code = ap_supplier_detail.ap_code AND " + _g.d.ap_supplier._table + "." + _g.d.ap_supplier._code + "='" + __safeCode + "' ";
            DataTable __result = __myFrameWork._queryShort(__query).Tables[0];
            // When nothing matches, the fields keep their current values; when several detail rows
            // match, only the first is used.
            if (__result.Rows.Count > 0)
            {
                _screen._setDataStr(_g.d.gl_journal_vat_buy._ap_name, __result.Rows[0]["name_1"].ToString());
                _screen._setDataStr(_g.d.gl_journal_vat_buy._tax_no, __result.Rows[0]["tax_id"].ToString());
                // The branch type text is parsed to an integer to select the combo box entry.
                _screen._setComboBox(_g.d.gl_journal_vat_buy._branch_type, MyLib._myGlobal._intPhase(__result.Rows[0]["branch_type"].ToString()));
                _screen._setDataStr(_g.d.gl_journal_vat_buy._branch_code, __result.Rows[0]["branch_code"].ToString());
            }
        }
    }

}
