/*
 * Delegate signatures: one returns an object for a cell's row, column and name; two take a value
 * string.
 */
using System.Windows.Forms;

namespace MyLib
{
    public delegate object beforeAddRowHandler(object sender, object originalObject, int row, int column, string columnName);
    public delegate void beforeCellNumberBoxCheckNumberValue(object sender, string valueStr, int row, int columNumber);
    public delegate void beforeNumberBoxCheckValue(object sender, string valueStr);
}
