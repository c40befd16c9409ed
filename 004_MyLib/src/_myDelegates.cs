using System.Collections;

namespace MyLib
{
    /// <summary>
    /// Events of the grids, screens and data lists; row and column are grid indexes.
    /// </summary>
    public delegate void AfterCellUpdateEventHandler(object sender, int row, int column);
    public delegate void AfterClearHandler(object sender);
    public delegate void AfterAddRowEventHandler(object sender, int row);
    public delegate void AfterRemoveRowEventHandler(object sender);
    public delegate void AfterSelectRowEventHandler(object sender, int row);
    public delegate void AfterCalcTotalEventHandler(object sender);
    /// <summary>The items of a combo-box cell.</summary>
    public delegate object[] CellComboBoxItemEventHandler(object sender, int row, int column);
    /// <summary>The text a combo-box cell shows for the selected item.</summary>
    public delegate string CellComboBoxItemGetDisplay(object sender, int row, int column, string columnName, int select);
    public delegate void CloseScreenEvent();
    public delegate void ComboBoxSelectIndexChangedHandler(object sender, string name);
    /// <summary>selectRowOrder holds the selected rows of the list.</summary>
    public delegate void DeleteDataEventHandler(ArrayList selectRowOrder);
}
