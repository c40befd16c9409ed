/*
 * Builds a one-column entry form for the POSCashierSettle table, with one field per row for
 * machine, date, time, document number, cashier, cash amount, manager and remark. It then disables
 * the machine, cashier, date, time and document-number fields.
 */
using System.Windows.Forms;
using MyLib;

namespace BeltaDor
{
    public class _pos_save_money_receive_screen : _myScreen
    {
        public _pos_save_money_receive_screen()
        {
            this._table_name = _g.d.POSCashierSettle._table;
            this._maxColumn = 1;
            // Row counter; each field call post-increments it, so the fields take rows 0 to 7 in
            // the order they are added.
            int r = 0;

            this._addTextBox(r++, 0, _g.d.POSCashierSettle._MACHINECODE, 0);
            this._addDateBox(r++, 0, 1, 0, _g.d.POSCashierSettle._DocDate, 1, true);

            this._addTextBox(r++, 0, _g.d.POSCashierSettle._doc_time, 0);

            this._addTextBox(r++, 0, _g.d.POSCashierSettle._DocNo, 0);
            this._addTextBox(r++, 0, _g.d.POSCashierSettle._CashierCode, 0);

            this._addNumberBox(r++, 0, 0, 0, _g.d.POSCashierSettle._CashAmount, 1, 2, true);

            this._addTextBox(r++, 0, _g.d.POSCashierSettle._manager_code, 0);
            this._addTextBox(r++, 0, 2, 0, _g.d.POSCashierSettle._remark, 2, 1, 0, true, false, true);

            this._enabedControl(_g.d.POSCashierSettle._MACHINECODE, false);
            this._enabedControl(_g.d.POSCashierSettle._CashierCode, false);
            this._enabedControl(_g.d.POSCashierSettle._DocDate, false);
            this._enabedControl(_g.d.POSCashierSettle._doc_time, false);
            this._enabedControl(_g.d.POSCashierSettle._DocNo, false);
        }
    }
}
