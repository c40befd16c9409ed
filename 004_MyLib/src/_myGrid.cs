using System.Data.SqlClient;

namespace MyLib
{
    /// <summary>
    /// Grid callbacks; row and column arguments are grid indexes.
    /// </summary>
    public delegate void SaveKeyDownHandler(object sender);
    public delegate void SearchEnterKeyPressEventHandler(_myGrid sender, int row);
    public delegate void MouseClickHandler(object sender, GridCellEventArgs e);
    public delegate void MouseDoubleClickHandler(object sender, GridCellEventArgs e);
    /// <summary>
    /// Returning a bool lets the handler decide per cell whether it counts toward totals.
    /// </summary>
    public delegate bool TotalCheckEventHandler(object sender, int row, int column);
    public delegate void SearchEventHandler(object sender, GridCellEventArgs e);
}
