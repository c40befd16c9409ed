/*
 * Reads the whole chart of accounts as code and name pairs sorted by code. It uses one select run
 * through _myFrameWork._queryShort.
 */
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using MyLib;


namespace VELRETEC
{
    public class glChartOfAccount
    {
        public string code;
        public string name;

        public glChartOfAccount(string code, string name)
        {
            this.code = code;
            this.name = name;
        }

        /// <summary>
        /// Takes no filter and returns every account, or an empty list when the table has no rows
        /// or no result table comes back.
        /// </summary>
        static public List<glChartOfAccount> List()
        {
            List<glChartOfAccount> resultList = new List<glChartOfAccount>();

            string _stringQuery1 = "select " + _g.d.gl_chart_of_account._code + "," + _g.d.gl_chart_of_account._name_1 + " from " + _g.d.gl_chart_of_account._table + " order by " + _g.d.gl_chart_of_account._code;
            _myFrameWork _myFrameWork = new _myFrameWork();
            DataSet _ds = _myFrameWork._queryShort(_stringQuery1);

            if (_ds.Tables.Count > 0 && _ds.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < _ds.Tables[0].Rows.Count; i++)
                {
                    // Each row becomes one glChartOfAccount, kept in code order.
                    string code = _ds.Tables[0].Rows[i][_g.d.gl_chart_of_account._code].ToString();
                    string name = _ds.Tables[0].Rows[i][_g.d.gl_chart_of_account._name_1].ToString();

                    resultList.Add(new glChartOfAccount(code, name));
                }


            }

            return resultList;
        }
    }
}
