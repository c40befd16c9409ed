/*
 * Base for records kept in one table with a single key column. Subclasses name the table and the
 * key, and Insert builds an optional DELETE by that key followed by a reflection-built INSERT.
 */
using System.Text;

namespace NorreRel.Transaction
{
    public abstract class MasterDataTransactionBase : TransactionBase
    {
        public abstract string TableName();
        public abstract string OrderBy();
        public abstract string PrimaryKey();
        public abstract string DataProcessName();

        public override string Insert(bool deleteFirst = false)
        {
            StringBuilder queryList = new StringBuilder();
            if (deleteFirst == true)
            {
                // The key value comes from DocNoFilter, so a subclass must return its primary key
                // value there. A null becomes '' and matches only rows with an empty key.
                queryList.Append(MyLib._myUtil._convertTextToXmlForQuery("DELETE FROM " + this.TableName() + " WHERE " + this.PrimaryKey() + " = '" + MyLib._myGlobal._convertStrToQuery(this.DocNoFilter() ?? "") + "' "));
            }
            queryList.Append(MyLib._myUtil._convertTextToXmlForQuery(this.CreateQueryInsert(this.TableName())));
            return queryList.ToString();
        }
    }
}
