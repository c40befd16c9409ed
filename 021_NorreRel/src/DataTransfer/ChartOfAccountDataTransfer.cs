/*
 * Loads one page of gl_chart_of_account rows ordered by code, each as a ChartOfAccount object with
 * its department, side, project, allocate and job lists, and adds them to dataList. Six queries go
 * in one XML batch and are read back by position. The five list queries join a subquery that
 * repeats the account page, so they return rows only for this page's codes. Unlike the document
 * processes, there is no date, status or form-code filter.
 */
using System.Data;
using System.Text;
using MyLib;
using System.Collections;

namespace NorreRel.DataTransfer
{
    public class ChartOfAccountDataTransfer : BaseDataProcess
    {
        public ChartOfAccountDataTransfer()
        {
            processName = "ผังบัญชี";
        }

        /// <summary>
        /// Rows here are keyed by code, the column every query in this class pages, joins and looks
        /// up on.
        /// </summary>
        protected override string fieldConditionName()
        {
            return "code";
        }

        public override void LoadPage(int page)
        {
            // Single-placeholder version of the paged subquery. Only {0} is filled, with the list
            // table's account_code, because accounts are matched by code alone. It must use the
            // same filter, order and paging as cmd5.
            string queryLimit = " join ( " +
                " select code from gl_chart_of_account " + 
                addTransferFilterCommand(true) +
                " order by code limit " + recordPerPage.ToString() + " offset " + offsetPage(page).ToString() + " ) as gl_chart_of_account " +
                " on gl_chart_of_account.code = {0}  ";

            StringBuilder query = new StringBuilder();

            query.Append(MyLib._myGlobal._xmlHeader + "<node>");

            // addTransferFilterCommand(true) is used wherever no WHERE precedes the fragment.
            // false is used after an existing condition, as in queryCheckTransferModeOption.
            string cmd5 = "select * from gl_chart_of_account " +
                addTransferFilterCommand(true) +
                " order by gl_chart_of_account.code limit " + recordPerPage.ToString() + " offset " + offsetPage(page).ToString();
            query.Append(MyLib._myUtil._convertTextToXmlForQuery(cmd5));

            string cmd1detail = " select gl_chart_of_account_depart_list.* from gl_chart_of_account_depart_list " + string.Format(queryLimit, "gl_chart_of_account_depart_list.account_code");
            query.Append(MyLib._myUtil._convertTextToXmlForQuery(cmd1detail));

            string cmd2detail = " select gl_chart_of_account_side_list.* from gl_chart_of_account_side_list " + string.Format(queryLimit, "gl_chart_of_account_side_list.account_code");
            query.Append(MyLib._myUtil._convertTextToXmlForQuery(cmd2detail));

            string cmd3detail = " select gl_chart_of_account_project_list.* from gl_chart_of_account_project_list " + string.Format(queryLimit, "gl_chart_of_account_project_list.account_code");
            query.Append(MyLib._myUtil._convertTextToXmlForQuery(cmd3detail));

            string cmd4detail = " select gl_chart_of_account_allocate_list.* from gl_chart_of_account_allocate_list " + string.Format(queryLimit, "gl_chart_of_account_allocate_list.account_code");
            query.Append(MyLib._myUtil._convertTextToXmlForQuery(cmd4detail));

            string cmd5detail = " select gl_chart_of_account_job_list.* from gl_chart_of_account_job_list " + string.Format(queryLimit, "gl_chart_of_account_job_list.account_code");
            query.Append(MyLib._myUtil._convertTextToXmlForQuery(cmd5detail));


            query.Append("</node>");

            ArrayList result = new _myFrameWork()._queryListGetData(_myGlobal._databaseName, query.ToString());


            if (result.Count > 0)
            {
                // Indexes 0 to 5 follow the append order: accounts, then department, side,
                // project, allocate and job lists.
                DataTable dt = ((DataSet)result[0]).Tables[0];
                DataTable dtdepartment = ((DataSet)result[1]).Tables[0];
                DataTable dtside = ((DataSet)result[2]).Tables[0];
                DataTable dtproject = ((DataSet)result[3]).Tables[0];
                DataTable dtallocate = ((DataSet)result[4]).Tables[0];
                DataTable dtjob = ((DataSet)result[5]).Tables[0];

     
                for (int loop = 0; loop < dt.Rows.Count; loop++)
                {
                    DataRow dr = dt.Rows[loop];
                    string code = dr["code"].ToString();
                    
                    NorreRel.MasterData.ChartOfAccount returnValue = new NorreRel.MasterData.ChartOfAccount();
                    returnValue.LoadFromDataRow(dr);

                    // Each list loader runs only when this account has matching rows, so an
                    // account with none keeps whatever list state ChartOfAccount starts with.
                    if (dtdepartment.Rows.Count > 0)
                    {
                        DataRow[] findRow = dtdepartment.Select("account_code = '" + code + "' ");
                        if (findRow.Length > 0)
                        {
                            returnValue.LoadDepartmentList(findRow);
                        }
                    }

                    if (dtside.Rows.Count > 0)
                    {
                        DataRow[] findRow = dtside.Select("account_code = '" + code + "' ");
                        if (findRow.Length > 0)
                        {
                            returnValue.LoadSideList(findRow);
                        }
                    }

                    if (dtproject.Rows.Count > 0)
                    {
                        DataRow[] findRow = dtproject.Select("account_code = '" + code + "' ");
                        if (findRow.Length > 0)
                        {
                            returnValue.LoadProjectList(findRow);
                        }
                    }

                    if (dtallocate.Rows.Count > 0)
                    {
                        DataRow[] findRow = dtallocate.Select("account_code = '" + code + "' ");
                        if (findRow.Length > 0)
                        {
                            returnValue.LoadAllocateList(findRow);
                        }
                    }


                    if (dtjob.Rows.Count > 0)
                    {
                        DataRow[] findRow = dtjob.Select("account_code = '" + code + "' ");
                        if (findRow.Length > 0)
                        {
                            returnValue.LoadJobList(findRow);
                        }
                    }

                    // Accounts are appended in code order.
                    dataList.Add(returnValue);
                }
            }
        }

        /// <summary>
        /// Finds which listed codes exist. docNoList must already be a quoted, comma-separated list
        /// of codes.
        /// </summary>
        public override string queryCheckTransferModeOption(string docNoList)
        {
            string cmd = " SELECT code from gl_chart_of_account where code in (" + docNoList.ToString() + ") " + addTransferFilterCommand(false);
            return cmd;
        }

        protected override string DocCountQuery()
        {
            // Uses the same filter fragment as the page query, without paging.
            return "select count(code) from gl_chart_of_account " + addTransferFilterCommand(true);
        }
    }
}
