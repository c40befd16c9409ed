/*
 * Loads one page of document formats from erp_doc_format with their erp_doc_format_gl rows, and
 * adds one DocFormat per header row to dataList. Both queries are sent in one XML batch. The GL
 * query is joined to a subquery that repeats the header's filter, order, limit and offset, so it
 * returns only this page's formats. GL rows are then matched to each format in memory by doc_code.
 */
using System.Collections;
using System.Linq;
using System.Text;
using MyLib;
using NorreRel.MasterData;

namespace NorreRel.DataTransfer
{
    public class DocFormatDataTransfer : BaseDataProcess
    {
        public DocFormatDataTransfer()
        {
            processName = "รูปแบบเอกสาร";
        }
        protected override string fieldConditionName()
        {
            return "code";
        }
        public override void LoadPage(int page)
        {
            // {0} takes erp_doc_format_gl.doc_code, which is matched to erp_doc_format.code.
            string tableFilterForJoin = " join (" +
                " select code from erp_doc_format " + this.addTransferFilterCommand(true) +
                " order by code" +
                " limit " + recordPerPage.ToString() + " offset " + this.offsetPage(page).ToString() +
                " ) as erp_doc_format on erp_doc_format.code = {0}  ";

            System.Text.StringBuilder queryComm = new System.Text.StringBuilder();
            queryComm.Append(MyLib._myGlobal._xmlHeader + "<node>");
            // header
            string strComm1 = "select * from erp_doc_format " + this.addTransferFilterCommand(true) +
            " order by erp_doc_format.code" +
            " limit " + recordPerPage.ToString() + " offset " + this.offsetPage(page).ToString();

            queryComm.Append(MyLib._myUtil._convertTextToXmlForQuery(strComm1));
            string strComm2 = " select erp_doc_format_gl.* from erp_doc_format_gl " + string.Format(tableFilterForJoin, "erp_doc_format_gl.doc_code");
            queryComm.Append(MyLib._myUtil._convertTextToXmlForQuery(strComm2));
            queryComm.Append("</node>");

            // Results by position: 0 formats, 1 GL rows.
            ArrayList _data = new MyLib._myFrameWork()._queryListGetData(MyLib._myGlobal._databaseName, queryComm.ToString());

            if (_data.Count > 0)
            {
                System.Data.DataTable _table = ((System.Data.DataSet)_data[0]).Tables[0];
                System.Data.DataTable _tableFormatGL = ((System.Data.DataSet)_data[1]).Tables[0];

                for (int i = 0; i < _table.Rows.Count; i++)
                {
                    System.Data.DataRow _row = _table.Rows[i];
                    string _code = _row["code"].ToString();
                    DocFormat _docFormat = new DocFormat();

                    _docFormat.LoadFromDataRow(_row);

                    if (_tableFormatGL.Rows.Count > 0)
                    {
                        // Quotes in the code are doubled so the Select expression stays valid.
                        System.Data.DataRow[] _rowFormatGL = _tableFormatGL.Select("doc_code = '" + _code.Replace("'", "''") + "' ");

                        // LoadFormatGL is called only when at least one GL row matches, so a
                        // format without GL rows is added with none loaded.
                        if (_rowFormatGL.Length > 0)
                        {
                            _docFormat.LoadFormatGL(_rowFormatGL);

                        }
                    }
                    this.dataList.Add(_docFormat);
                }
            }
        }

        public override string queryCheckTransferModeOption(string docNoList)
        {
            // docNoList is inserted unchanged into the IN clause, so it must already be quoted and
            // comma separated.
            return " SELECT code from erp_doc_format where code in (" + docNoList.ToString() + ") " + this.addTransferFilterCommand(false);
        }
        protected override string DocCountQuery()
        {
            // Same filter as LoadPage, without paging.
            return "select count(code) from erp_doc_format " + this.addTransferFilterCommand(true);
        }
    }
}
