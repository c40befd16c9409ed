namespace LannoBex
{
    /// <summary>What _syncClass is sending: the table, and the guid of the row (":::" for a whole batch).</summary>
    public class processEvent
    {
        public string _tableName = "";
        public string _guid = "";

        public processEvent(string tableName, string guid)
        {
            this._tableName = tableName;
            this._guid = guid;
        }
    }
}
