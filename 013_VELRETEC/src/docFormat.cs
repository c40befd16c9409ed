/*
 * Loads document formats by code together with their general ledger posting lines. List sends two
 * selects to the database in one XML batch: the format headers and their GL lines. It reads the
 * results back as two data sets in that order. For each header it filters the GL table in memory
 * by doc code and attaches the matching lines as docFormatGL entries, so every returned format has
 * a glFormat list, possibly empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Windows.Forms;
using MyLib;
using System.Collections;

namespace VELRETEC
{
    public class docFormat
    {
        public string code;
        public string name_1;
        public string screenCode;
        public string glBook;
        public string glDescription;
        /// <summary>
        /// Stays null after the constructor, and only List fills it, so instances built elsewhere
        /// have no lines until a caller assigns them.
        /// </summary>
        public List<docFormatGL> glFormat;

        public docFormat(string code, string name, string screenCode, string glBook, string glDescription)
        {
            this.code = code;
            this.name_1 = name;
            this.screenCode = screenCode;
            this.glBook = glBook;
            this.glDescription = glDescription;
        }

        /// <summary>
        /// A null array throws in Select before any query runs. An empty one gives in (''),
        /// matching only an empty code.
        /// </summary>
        static public List<docFormat> List(string[] codes)
        {
            List<docFormat> resultList = new List<docFormat>();

            string joinCode = string.Join("','", codes.Select(x => (x ?? "").Replace("'", "''")));

            StringBuilder _stringQuery = new StringBuilder(_myGlobal._xmlHeader + "<node>");

            string _stringQuery1 = "select " + _myGlobal._fieldAndComma(_g.d.erp_doc_format._code, _g.d.erp_doc_format._name_1, _g.d.erp_doc_format._screen_code, _g.d.erp_doc_format._gl_book, _g.d.erp_doc_format._gl_description);
            // Keeps a format only if it has at least one GL row of any condition number or a
            // non-empty gl_book. The codes filter then applies to both cases.
            _stringQuery1 += " from " + _g.d.erp_doc_format._table + " where ( coalesce((select count(*) from " + _g.d.erp_doc_format_gl._table + " where " + _g.d.erp_doc_format_gl._table + "." + _g.d.erp_doc_format_gl._doc_code + "=" + _g.d.erp_doc_format._table + "." + _g.d.erp_doc_format._code + "),0) > 0 ";
            _stringQuery1 += " or " + _g.d.erp_doc_format._gl_book + "<>'' ) and " + "(code in ('" + joinCode + "')) ";
            _stringQuery1 += " order by " + _g.d.erp_doc_format._code;

            // Only lines with condition_number above zero are fetched, sorted by doc code and line
            // number. A format kept only because it has condition-0 rows and an empty gl_book gets
            // an empty glFormat list.
            string _stringQuery2 = "select * from " + _g.d.erp_doc_format_gl._table + " where " + _g.d.erp_doc_format_gl._condition_number + ">0 ";
            _stringQuery2 += " and " + _g.d.erp_doc_format_gl._doc_code + " in ('" + joinCode + "') ";
            _stringQuery2 += "order by " + _g.d.erp_doc_format_gl._doc_code + "," + _g.d.erp_doc_format_gl._line_number;


            _stringQuery.Append(_myUtil._convertTextToXmlForQuery(_stringQuery1));
            _stringQuery.Append(_myUtil._convertTextToXmlForQuery(_stringQuery2));
            _stringQuery.Append("</node>");

            // The first data set holds the headers and the second holds the GL lines, matching the
            // order in which the two queries were appended.
            ArrayList _myDataSetList = new _myFrameWork()._queryListGetData(_myGlobal._databaseName, _stringQuery.ToString());

            if (_myDataSetList.Count > 0)
            {
                DataTable _dataDOC = ((DataSet)_myDataSetList[0]).Tables[0];
                DataTable _dataDOCGL = ((DataSet)_myDataSetList[1]).Tables[0];

                for (int i = 0; i < _dataDOC.Rows.Count; i++)
                {
                    string code = _dataDOC.Rows[i][_g.d.erp_doc_format._code].ToString();
                    string name_1 = _dataDOC.Rows[i][_g.d.erp_doc_format._name_1].ToString();
                    string screenCode = _dataDOC.Rows[i][_g.d.erp_doc_format._screen_code].ToString();
                    string glBook = _dataDOC.Rows[i][_g.d.erp_doc_format._gl_book].ToString();
                    string glDescription = _dataDOC.Rows[i][_g.d.erp_doc_format._gl_description].ToString();

                    docFormat _docFormat = new docFormat(code, name_1, screenCode, glBook, glDescription);
                    _docFormat.glFormat = new List<docFormatGL>();
                    // Doubles quotes in the code because the DataTable filter expression uses
                    // single-quoted literals just like SQL.
                    foreach (DataRow _rowGL in _dataDOCGL.Select(_g.d.erp_doc_format_gl._doc_code + "='" + code.Replace("'", "''") + @"' "))
                    {
                        // The cast drops any fraction, so 2.7 becomes 2.
                        int conditionNumber = (int)_myGlobal._decimalPhase(_rowGL[_g.d.erp_doc_format_gl._condition_number].ToString());
                        // Account codes, case and name are trimmed of surrounding spaces before
                        // they are stored.
                        string account_code_debit = _rowGL[_g.d.erp_doc_format_gl._account_code_debit].ToString().Trim();
                        string account_code_credit = _rowGL[_g.d.erp_doc_format_gl._account_code_credit].ToString().Trim();
                        string conditionCase = _rowGL[_g.d.erp_doc_format_gl._condition_case].ToString().Trim();
                        string accountName = _rowGL[_g.d.erp_doc_format_gl._account_name].ToString().Trim();

                        _docFormat.glFormat.Add(new docFormatGL(conditionNumber, account_code_debit, account_code_credit, conditionCase, accountName));
                    }

                    resultList.Add(_docFormat);
                }
            }

            return resultList;
        }

    }
}
