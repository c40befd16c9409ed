/*
 * Delegate signatures for grid callbacks; most receive the _myGrid sender and a row index and
 * return a value the grid acts on.
 */
using System.Windows.Forms;
using MyLib;
using System.Collections;

namespace MyLib
{
    public delegate void LostFocusCellEventHandler(object sender, int row,int column, string columnName);
    public delegate void NewDataEvent();
    public delegate void NewDataFromTempEvent();
    /// <summary>
    /// Receives the selected rows as an untyped ArrayList, so each handler must cast every element
    /// itself.
    /// </summary>
    public delegate void PrintMultiDocumentEventHandler(ArrayList selectedRow);
    public delegate string QueryForUpdateWhereEventHandler(_myGrid sender, int row);
    public delegate bool QueryForUpdateCheckEventHandler(_myGrid sender, int row);
    public delegate bool QueryForRowRemoveCheckEventHandler(_myGrid sender, int row);

    /// <summary>
    /// Returns a QueryForInsertPerRowType for one row, unlike the bool checks around it.
    /// </summary>
    public delegate QueryForInsertPerRowType QueryForInsertPerRowEventHandler(_myGrid sender, int row);
    public delegate bool QueryForInsertCheckEventHandler(_myGrid sender, int row);

    /// <summary>
    /// Both column-move handlers return a _myGridMoveColumnType for the proposed new row and
    /// column.
    /// </summary>
    public delegate _myGridMoveColumnType MovePrevColumnEventHandler(_myGrid sender, int newRow, int newColumn);
    public delegate _myGridMoveColumnType MoveNextColumnEventHandler(_myGrid sender, int newRow, int newColumn);

     public delegate void QueryStreamEventHandler(string lastMessage, int persentProcess);
}
