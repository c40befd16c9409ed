/*
 * Describes one database column as public fields: its type, name, length, whether it is a primary
 * key and whether it allows nulls, all set through one of two constructors.
 */
using System;

namespace MyLib
{
    public class _databaseColumn
    {
        public _databaseColumnType _columnType = _databaseColumnType.String;
        public string _columnName = "";
        public int _columnLength = 0;
        public bool _isPrimaryKey = false;
        public bool _isNull = true;

        public _databaseColumn(_databaseColumnType type, string fieldName, int length, bool isPrimary, bool isNull)
        {
            this._columnType = type;
            this._columnName = fieldName;
            this._columnLength = length;
            this._isPrimaryKey = isPrimary;
            this._isNull = isNull;
        }

        /// <summary>
        /// Leaves _isNull at its default of true, so columns built this way allow nulls.
        /// </summary>
        public _databaseColumn(_databaseColumnType type, string fieldName, int length, bool isPrimary)
        {
            this._columnType = type;
            this._columnName = fieldName;
            this._columnLength = length;
            this._isPrimaryKey = isPrimary;
        }
    }
}
