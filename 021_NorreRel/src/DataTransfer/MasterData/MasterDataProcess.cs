/*
 * Transfers one master-data table page by page, driven entirely by a transaction type given at
 * construction. The constructor instantiates that type once to read its process name, table, sort
 * field and primary key. LoadPage, the mode-check query and the count query build their SQL from
 * these values and the base class's transfer filter. Each loaded row becomes a fresh instance of
 * the same type appended to dataList.
 */
namespace NorreRel.DataTransfer.MasterData
{
    using System;
    using System.Collections;
    using System.Data;
    using System.Linq;
    using System.Text;
    using MyLib;
    using NorreRel.DataTransfer;
    using NorreRel.Transaction;

    public class MasterDataProcess : BaseDataProcess
    {
        private Type objectType;
        private string tableName = "";
        private string sortFieldName = "";
        private string primaryKey = "";
        /// <summary>
        /// The type needs a parameterless constructor and must derive from
        /// MasterDataTransactionBase, or the creation or the casts throw.
        /// </summary>
        public MasterDataProcess(Type masterObjectType)
        {
            this.objectType = masterObjectType;
            object t = Activator.CreateInstance(this.objectType);
            this.processName = ((MasterDataTransactionBase)t).DataProcessName();
            this.tableName = ((MasterDataTransactionBase)t).TableName();
            this.sortFieldName = ((MasterDataTransactionBase)t).OrderBy();
            this.primaryKey = ((MasterDataTransactionBase)t).PrimaryKey();
        }


        /// <summary>
        /// Gives the base class the primary-key column as the field it builds conditions on.
        /// </summary>
        protected override string fieldConditionName()
        {
            return this.primaryKey;
        }

        public override void LoadPage(int page)
        {

            StringBuilder _queryList = new StringBuilder();
            _queryList.Append(_myGlobal._xmlHeader + "<node>");

            // ดึงข้อมูลหลัก
            string queryAp = "select * from " + this.tableName + this.addTransferFilterCommand(true) + " order by " + this.primaryKey + " limit " + base.recordPerPage + " offset " + this.offsetPage(page);
            // Rows are ordered by the primary key so limit and offset cut repeatable pages; the
            // filter is called with true here, where no WHERE clause comes before it.
            _queryList.Append(MyLib._myUtil._convertTextToXmlForQuery(queryAp));


            _queryList.Append("</node>");

            // ดึงข้อมูล
            ArrayList resultData = new _myFrameWork()._queryListGetData(_myGlobal._databaseName, _queryList.ToString());

            if (resultData.Count > 0)
            {
                DataTable MasterTable = ((DataSet)resultData[0]).Tables[0];

                for (int row = 0; row < MasterTable.Rows.Count; row++)
                {
                    DataRow dataRow = MasterTable.Rows[row];
                    // Each row gets a new instance of the configured type, loaded through
                    // TransactionBase, so the type must also derive from TransactionBase.
                    object d = Activator.CreateInstance(this.objectType);
                    ((TransactionBase)d).LoadFromDataRow(dataRow);
                    this.dataList.Add(d);

                }


            }


        }


        public override string queryCheckTransferModeOption(string docNoList)
        {
            // docNoList is inserted verbatim inside IN (...), so it must already be formatted as
            // SQL list items; the filter is called with false, after a WHERE clause.
            return " SELECT " + this.primaryKey + " FROM " + this.tableName + " WHERE " + this.primaryKey + " IN (" + docNoList.ToString() + ") " + this.addTransferFilterCommand(false);
        }


        protected override string DocCountQuery()
        {
            // Counts rows under the same filter as the LoadPage query, so the total matches the
            // rows it pages through.
            return "select count(" + this.primaryKey + ") FROM " + this.tableName + " " + this.addTransferFilterCommand(true);
        }
    }
}
