using System.Windows.Forms;
using System.Data.OleDb;
using System.Xml.XPath;
using System.Xml.Serialization;
using System.Xml.Xsl;
using System.Data.SqlClient;

namespace MyLib
{
    public partial class _myGrid : UserControl
    {
        /// <summary>
        /// One grid column, in the order of _columnList (index = column number).
        /// </summary>
        public class _columnType
        {
            /// <summary>
            /// Field name of the column: the key of _cellGet, _cellUpdate and the insert query.
            /// </summary>
            public string _name = "";
            /// <summary>
            /// 1 text, 2 integer, 3 decimal, 4 date, 10 combo box (stores the item index),
            /// 11 check box (stores 1 or 0), 12 object holder.
            /// </summary>
            public int _type = 1;
            public int _maxLength = 0;
            /// <summary>
            /// Share of the grid width when the grid sizes by percent, else the width in pixels.
            /// </summary>
            public int _widthPercent = 0;
            public bool _isEdit = true;
            public bool _isHide = false;
            /// <summary>
            /// Whether _createQueryForInsert writes this column.
            /// </summary>
            public bool _isQuery = true;
            /// <summary>
            /// Whether the cell editor shows a search button, which raises _clickSearchButton.
            /// </summary>
            public bool _isSearch = false;
            public string _format = "";
            /// <summary>
            /// Resource key of the title; empty means table name + "." + column name.
            /// </summary>
            public string _resourceName = "";
            public string _extraWord = "";
            /// <summary>
            /// Sum of a decimal column over all rows, set by _calcTotal.
            /// </summary>
            public decimal _total = 0M;
        }
    }
}
