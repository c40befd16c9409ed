/*
 * Plain data holder with two table names, an integer transfer type, and two record limits
 * defaulting to 100.
 */
namespace LannoBex
{
    public class _syncTableListStruct
    {
        public int _transferType;
        public string _tableName = "";
        public int _limitSendRecord = 100;
        public int _limitReceiveRecord = 100;
        public string _targetTableName = "";
    }
}
