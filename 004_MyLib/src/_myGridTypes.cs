using System;
using System.Collections.Generic;

namespace MyLib
{
    /// <summary>
    /// Cell position handed to grid mouse and search handlers. _row is -1 for a click on the
    /// column header.
    /// </summary>
    public class GridCellEventArgs : EventArgs
    {
        public int _row = -1;
        public int _column = -1;
        public string _columnName = "";
    }

    /// <summary>
    /// One grid row keyed by column name, as handed to the document screens for the selected rows.
    /// </summary>
    public class GridRowData : Dictionary<string, object>
    {
    }

    /// <summary>
    /// A selected grid cell.
    /// </summary>
    public class _myGridCell
    {
        public int _row;
        public int _column;
    }

    public delegate void AfterImportDataWorkEventHandler(object sender);
    /// <summary>
    /// Raised before a grid row is painted, so the handler can fill in or change the row's
    /// values first.
    /// </summary>
    public delegate void BeforeDisplayRowEventHandler(object sender, int row);

    /// <summary>
    /// Return type of QueryForInsertPerRowEventHandler (MyDelegate.cs); no file names a member.
    /// </summary>
    public enum QueryForInsertPerRowType
    {
    }

    /// <summary>
    /// Return type of MovePrevColumnEventHandler and MoveNextColumnEventHandler (MyDelegate.cs);
    /// no file names a member.
    /// </summary>
    public enum _myGridMoveColumnType
    {
    }
}
