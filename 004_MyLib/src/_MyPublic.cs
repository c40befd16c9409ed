/*
 * Delegate signatures: a bool loader taking row data, a where string and an edit flag, a grid
 * hook, a paged query and a close hook.
 */
using System;
using System.Windows.Forms;
using System.Data.Odbc;
using System.Data.SqlClient;

namespace MyLib
{
    public delegate bool LoadDataToScreen(object rowData, string whereString, bool forEdit);
    public delegate void LoadViewAddColumn(_myGrid myGrid);
    public delegate _queryReturn OwnerQueryHandler(string where, string orderBy, int recordTop, int searchRecordPerPage);
    public delegate void _beforeCloseScreen(object sender, System.EventArgs e);
}
