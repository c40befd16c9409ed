/*
 * Lays out a one-column entry screen for cashier settlement records bound to the POSCashierSettle
 * table, adding its fields top to bottom and then disabling the machine, cashier, date, time and
 * document-number fields.
 */
using System.Windows.Forms;
using MyLib;
using SMLERPControl;

namespace BeltaDor
{
    public class __moneyReceiveScreen : _myScreen
    {
        public __moneyReceiveScreen()
            : base()
        {
            _table_name = _g.d.POSCashierSettle._table;
            // Every field below is placed in column 0.
            _maxColumn = 1;
            // Each add call takes row++, so fields stack in call order and reordering the calls
            // reorders the form.
            int row = 0;
            _addTextBox(row++, 0, _g.d.POSCashierSettle._MACHINECODE, 0);
            _addDateBox(row++, 0, 1, 0, _g.d.POSCashierSettle._DocDate, 1, true);
            _addTextBox(row++, 0, _g.d.POSCashierSettle._doc_time, 0);
            _addTextBox(row++, 0, _g.d.POSCashierSettle._DocNo, 0);
            _addTextBox(row++, 0, _g.d.POSCashierSettle._CashierCode, 0);
            _addTextBox(row++, 0, 1, 0, _g.d.POSCashierSettle._cashier_password, 1, 0, 0, true, true);
            _addNumberBox(row++, 0, 0, 0, _g.d.POSCashierSettle._CashAmount, 1, 2, true);
            _addTextBox(row++, 0, _g.d.POSCashierSettle._manager_code, 0);
            _addTextBox(row++, 0, 1, 0, _g.d.POSCashierSettle._manager_password, 1, 0, 0, true, true);
            _addTextBox(row++, 0, 2, 0, _g.d.POSCashierSettle._remark, 2, 1, 0, true, false, true);

            // These calls name controls added above, so they come after the add calls.
            _enabedControl(_g.d.POSCashierSettle._MACHINECODE, false);
            _enabedControl(_g.d.POSCashierSettle._CashierCode, false);
            _enabedControl(_g.d.POSCashierSettle._DocDate, false);
            _enabedControl(_g.d.POSCashierSettle._doc_time, false);
            _enabedControl(_g.d.POSCashierSettle._DocNo, false);
            // Invalidate queues a repaint of the screen.
            this.Invalidate();
        }
    }

}
