/*
 * Contract for filling an object from a DataRow and building an insert query for a named table.
 */
namespace NorreRel.Transaction
{
    using System.Data;

    public interface ITransactionBase
    {
        void LoadFromDataRow(DataRow row);
        string CreateQueryInsert(string tableName);
    }
}
