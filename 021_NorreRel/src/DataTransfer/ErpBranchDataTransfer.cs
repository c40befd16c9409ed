/*
 * Loads one page of branches from erp_branch_list, filtered by the transfer filter and ordered by
 * code, and adds one ERPBranch per row to dataList. Only one query is sent, so the result list
 * holds a single DataSet at index 0, and there are no child tables to match.
 */
using System.Collections;
using System.Linq;
using System.Text;
using MyLib;
using NorreRel.MasterData;

namespace NorreRel.DataTransfer
{
    public class ErpBranchDataTransfer : BaseDataProcess
    {
        public ErpBranchDataTransfer()
        {
            processName = "รายละเอียดสาขา";
        }
        protected override string fieldConditionName()
        {
            return "code";
        }
        public override void LoadPage(int page)
        {
            System.Text.StringBuilder queryComm = new System.Text.StringBuilder();
            queryComm.Append(MyLib._myGlobal._xmlHeader + "<node>");
            // header
            string strComm1 = "select * from erp_branch_list " + this.addTransferFilterCommand(true) +
            " order by erp_branch_list.code" +
            " limit " + recordPerPage.ToString() + " offset " + this.offsetPage(page).ToString();
            queryComm.Append(MyLib._myUtil._convertTextToXmlForQuery(strComm1));

            queryComm.Append("</node>");

            ArrayList _data = new MyLib._myFrameWork()._queryListGetData(MyLib._myGlobal._databaseName, queryComm.ToString());

            if (_data.Count > 0)
            {
                System.Data.DataTable _table = ((System.Data.DataSet)_data[0]).Tables[0];

                for (int i = 0; i < _table.Rows.Count; i++)
                {
                    System.Data.DataRow _row = _table.Rows[i];
                    ERPBranch _inventory = new ERPBranch();
                    _inventory.LoadFromDataRow(_row);
                    this.dataList.Add(_inventory);
                }
            }
        }

        /// <summary>
        /// docNoList goes into the IN clause unchanged, so it must already be quoted and comma
        /// separated. The transfer filter is then added to the existing WHERE.
        /// </summary>
        public override string queryCheckTransferModeOption(string docNoList)
        {
            return " SELECT code from erp_branch_list where code in (" + docNoList.ToString() + ") " + this.addTransferFilterCommand(false);
        }
        /// <summary>
        /// Counts with the same filter as LoadPage, so the page count covers the same branches.
        /// </summary>
        protected override string DocCountQuery()
        {
            return "select count(code) from erp_branch_list " + this.addTransferFilterCommand(true);
        }
    }
}
