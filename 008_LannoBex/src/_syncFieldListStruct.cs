namespace LannoBex
{
    /// <summary>
    /// One column of a synced table: the name written in insert/update, the expression read in
    /// select (bytea as base64), the value sync_field_list forces ("" = the row's own value) and
    /// the column type of the database schema (udt name).
    /// </summary>
    public class _syncFieldListStruct
    {
        public string _fieldNameForInsertUpdate = "";
        public string _fieldNameForSelect = "";
        public string _fieldDefaultValue = "";
        public string _fieldType = "";
    }
}
