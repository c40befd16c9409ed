/*
 * Grid of closing rules with type, account code and target account columns. The type column is a
 * combo box whose items and displayed text both come from a two-entry label array.
 */
using System.Windows.Forms;

namespace VELRETEC.AccountCloseWizard
{
    public class closeAccountDetailGrid : MyLib._myGrid
    {
        string[] closeAccountTypeList = new string[] { "ผังบัญชี", "สินค้าปลายงวด" };

        public closeAccountDetailGrid()
        {
            this._table_name = _g.d.gl_trans_detail._table;
            this._addColumn("close_account_type", 10, 10, 20);
            this._addColumn("close_account_code", 1, 255, 40);
            this._addColumn("close_to_account", 1, 255, 40);
            this._cellComboBoxGet += new MyLib.CellComboBoxItemGetDisplay(CloseAccountDetailGrid__cellComboBoxGet);
            this._cellComboBoxItem += new MyLib.CellComboBoxItemEventHandler(CloseAccountDetailGrid__cellComboBoxItem);
        }

        object[] CloseAccountDetailGrid__cellComboBoxItem(object sender, int row, int column)
        {
            if (column == this._findColumnByName("close_account_type"))
            {
                // Returns the array itself through array covariance, so the caller gets the same
                // instance.
                object[] _data = closeAccountTypeList;
                return _data;
            }
            return null;
        }

        string CloseAccountDetailGrid__cellComboBoxGet(object sender, int row, int column, string columnName, int select)
        {
            if (column == this._findColumnByName("close_account_type"))
            {
                // The selected index picks the label directly; only 0 and 1 are in range, and
                // other values throw IndexOutOfRangeException.
                return closeAccountTypeList[select];
            }
            return "";
        }
    }
}
