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

    public partial class _myGrid
    {
        /// <summary>
        /// A click on a data cell.
        /// </summary>
        public event MouseClickHandler _mouseClick;
        /// <summary>
        /// A click on a column title; the row is -1.
        /// </summary>
        public event MouseClickHandler _mouseClickHeader;
        /// <summary>
        /// The search button of the cell editor (_inputTextBox) of a search column was pressed.
        /// </summary>
        public event SearchEventHandler _clickSearchButton;
    }
}
