/*
 * Loads small lookup records by code from several master tables. shareMaster serves the
 * department, project, allocate, side and job lists, each with its own static method that quotes
 * the requested codes, runs one select through _myFrameWork._query on _myGlobal._databaseName and
 * turns each row into a code and name pair. erpPassBook and erpCreditType follow the same pattern
 * but also carry account codes, sort by code, and treat a null code array as a request for every
 * row. Each call opens its own _myFrameWork instance, so the methods share no state and can be
 * called in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using MyLib;


namespace VELRETEC
{
    /// <summary>
    /// A code and name pair shared by all five list tables; nothing records which table a pair came
    /// from.
    /// </summary>
    public class shareMaster
    {
        public string code;
        public string name;

        public shareMaster(string code, string name)
        {
            this.code = code;
            this.name = name;
        }

        /// <summary>
        /// Returns departments whose code is in codes, or an empty list when none match. A null
        /// array throws in Select, and with no ORDER BY the order is the database's.
        /// </summary>
        static public List<shareMaster> ListDepartments(string[] codes)
        {
            List<shareMaster> resultList = new List<shareMaster>();

            // Nulls become empty and single quotes are doubled, so {"D1","A'B"} gives D1','A''B
            // and the filter reads in ('D1','A''B'). An empty array gives in (''), matching only
            // an empty code.
            string joinCode = string.Join("','", codes.Select(x => (x ?? "").Replace("'", "''")));

            // The select names code and name_1 directly, while the rows are read through _g.d
            // constants, so those constants must name the same columns or the row lookup fails.
            string _stringQuery1 = "select code, name_1 from erp_department_list where code in ('" + joinCode + "') ";

            DataSet dataSet = new _myFrameWork()._query(_myGlobal._databaseName, _stringQuery1);

            // Only the first table of the result is read.
            if (dataSet.Tables.Count > 0)
            {
                DataTable _itemTable = dataSet.Tables[0];

                for (int i = 0; i < _itemTable.Rows.Count; i++)
                {
                    string code = _itemTable.Rows[i][_g.d.erp_department_list._code].ToString();
                    string name_1 = _itemTable.Rows[i][_g.d.erp_department_list._name_1].ToString();

                    resultList.Add(new shareMaster(code, name_1));
                }
            }

            return resultList;
        }

        /// <summary>
        /// Same lookup against the project list, using the same quoting and empty-array rule.
        /// </summary>
        static public List<shareMaster> ListProjects(string[] codes)
        {
            List<shareMaster> resultList = new List<shareMaster>();

            string joinCode = string.Join("','", codes.Select(x => (x ?? "").Replace("'", "''")));

            string _stringQuery1 = "select code, name_1 from erp_project_list where code in ('" + joinCode + "') ";

            DataSet dataSet = new _myFrameWork()._query(_myGlobal._databaseName, _stringQuery1);

            if (dataSet.Tables.Count > 0)
            {
                DataTable _itemTable = dataSet.Tables[0];

                for (int i = 0; i < _itemTable.Rows.Count; i++)
                {
                    string code = _itemTable.Rows[i][_g.d.erp_project_list._code].ToString();
                    string name_1 = _itemTable.Rows[i][_g.d.erp_project_list._name_1].ToString();

                    resultList.Add(new shareMaster(code, name_1));
                }
            }

            return resultList;
        }

        /// <summary>
        /// Same lookup against the allocate list.
        /// </summary>
        static public List<shareMaster> ListAllocates(string[] codes)
        {
            List<shareMaster> resultList = new List<shareMaster>();

            string joinCode = string.Join("','", codes.Select(x => (x ?? "").Replace("'", "''")));

            string _stringQuery1 = "select code, name_1 from erp_allocate_list where code in ('" + joinCode + "') ";

            DataSet dataSet = new _myFrameWork()._query(_myGlobal._databaseName, _stringQuery1);

            if (dataSet.Tables.Count > 0)
            {
                DataTable _itemTable = dataSet.Tables[0];

                for (int i = 0; i < _itemTable.Rows.Count; i++)
                {
                    string code = _itemTable.Rows[i][_g.d.erp_allocate_list._code].ToString();
                    string name_1 = _itemTable.Rows[i][_g.d.erp_allocate_list._name_1].ToString();

                    resultList.Add(new shareMaster(code, name_1));
                }
            }

            return resultList;
        }

        /// <summary>
        /// Same lookup against the side list.
        /// </summary>
        static public List<shareMaster> ListSides(string[] codes)
        {
            List<shareMaster> resultList = new List<shareMaster>();

            string joinCode = string.Join("','", codes.Select(x => (x ?? "").Replace("'", "''")));

            string _stringQuery1 = "select code, name_1 from erp_side_list where code in ('" + joinCode + "') ";

            DataSet dataSet = new _myFrameWork()._query(_myGlobal._databaseName, _stringQuery1);

            if (dataSet.Tables.Count > 0)
            {
                DataTable _itemTable = dataSet.Tables[0];

                for (int i = 0; i < _itemTable.Rows.Count; i++)
                {
                    string code = _itemTable.Rows[i][_g.d.erp_side_list._code].ToString();
                    string name_1 = _itemTable.Rows[i][_g.d.erp_side_list._name_1].ToString();

                    resultList.Add(new shareMaster(code, name_1));
                }
            }

            return resultList;
        }

        /// <summary>
        /// Same lookup against the job list.
        /// </summary>
        static public List<shareMaster> ListJobs(string[] codes)
        {
            List<shareMaster> resultList = new List<shareMaster>();

            string joinCode = string.Join("','", codes.Select(x => (x ?? "").Replace("'", "''")));

            string _stringQuery1 = "select code, name_1 from erp_job_list where code in ('" + joinCode + "') ";

            DataSet dataSet = new _myFrameWork()._query(_myGlobal._databaseName, _stringQuery1);

            if (dataSet.Tables.Count > 0)
            {
                DataTable _itemTable = dataSet.Tables[0];

                for (int i = 0; i < _itemTable.Rows.Count; i++)
                {
                    string code = _itemTable.Rows[i][_g.d.erp_job_list._code].ToString();
                    string name_1 = _itemTable.Rows[i][_g.d.erp_job_list._name_1].ToString();

                    resultList.Add(new shareMaster(code, name_1));
                }
            }

            return resultList;
        }
    }

    /// <summary>
    /// A pass book record that holds two account codes next to its code and name.
    /// </summary>
    public class erpPassBook
    {
        public string code;
        public string name;
        public string account_code_1;
        public string account_code_2;

        public erpPassBook(string code, string name, string accountCode1, string accountCode2)
        {
            this.code = code;
            this.name = name;
            this.account_code_1 = accountCode1;
            this.account_code_2 = accountCode2;
        }

        /// <summary>
        /// Unlike the shareMaster lookups, a null array here returns every pass book. Results are
        /// ordered by code.
        /// </summary>
        static public List<erpPassBook> List(string[] codes)
        {
            List<erpPassBook> resultList = new List<erpPassBook>();

            // With codes {"P1"} the clause is WHERE code in ('P1'). With null it is empty, so the
            // table is unfiltered. An empty array still gives in ('') and matches only an empty
            // code.
            string where = codes != null ? " WHERE code in ('" + string.Join("','", codes.Select(x => (x ?? "").Replace("'", "''"))) + "')" : "";

            // The four fields chosen here are the same four read back from each row below.
            string _stringQuery1 = "SELECT " + _myGlobal._fieldAndComma(_g.d.erp_pass_book._code, _g.d.erp_pass_book._name_1, _g.d.erp_pass_book._account_code_1, _g.d.erp_pass_book._account_code_2);
            _stringQuery1 += " FROM " + _g.d.erp_pass_book._table + where;
            _stringQuery1 += " order by " + _g.d.erp_pass_book._code;
            DataSet dataSet = new _myFrameWork()._query(_myGlobal._databaseName, _stringQuery1);

            if (dataSet.Tables.Count > 0)
            {
                DataTable _itemTable = dataSet.Tables[0];

                for (int i = 0; i < _itemTable.Rows.Count; i++)
                {
                    string code = _itemTable.Rows[i][_g.d.erp_pass_book._code].ToString();
                    string name_1 = _itemTable.Rows[i][_g.d.erp_pass_book._name_1].ToString();
                    string accountCode1 = _itemTable.Rows[i][_g.d.erp_pass_book._account_code_1].ToString();
                    string accountCode2 = _itemTable.Rows[i][_g.d.erp_pass_book._account_code_2].ToString();

                    resultList.Add(new erpPassBook(code, name_1, accountCode1, accountCode2));
                }
            }

            return resultList;
        }
    }

    /// <summary>
    /// A credit type record with a single account code.
    /// </summary>
    public class erpCreditType
    {
        public string code;
        public string name;
        public string accountCode;

        public erpCreditType(string code, string name, string accountCode)
        {
            this.code = code;
            this.name = name;
            this.accountCode = accountCode;
        }

        /// <summary>
        /// Returns credit types ordered by code. A null array drops the WHERE clause and returns
        /// every row, while an empty array matches only an empty code.
        /// </summary>
        static public List<erpCreditType> List(string[] codes)
        {
            List<erpCreditType> resultList = new List<erpCreditType>();

            string where = codes != null ? " WHERE code in ('" + string.Join("','", codes.Select(x => (x ?? "").Replace("'", "''"))) + "')" : "";

            string _stringQuery1 = "SELECT " + _myGlobal._fieldAndComma(_g.d.erp_credit_type._code, _g.d.erp_credit_type._name_1, _g.d.erp_credit_type._account_code);
            _stringQuery1 += " FROM " + _g.d.erp_credit_type._table + where;
            _stringQuery1 += " order by " + _g.d.erp_credit_type._code;
            DataSet dataSet = new _myFrameWork()._query(_myGlobal._databaseName, _stringQuery1);

            if (dataSet.Tables.Count > 0)
            {
                DataTable _itemTable = dataSet.Tables[0];

                for (int i = 0; i < _itemTable.Rows.Count; i++)
                {
                    string code = _itemTable.Rows[i][_g.d.erp_credit_type._code].ToString();
                    string name_1 = _itemTable.Rows[i][_g.d.erp_credit_type._name_1].ToString();
                    string accountCode = _itemTable.Rows[i][_g.d.erp_credit_type._account_code].ToString();

                    resultList.Add(new erpCreditType(code, name_1, accountCode));
                }
            }

            return resultList;
        }
    }

}
