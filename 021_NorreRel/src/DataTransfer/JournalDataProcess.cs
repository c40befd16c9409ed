/*
 * Loads one page of general journal entries from gl_journal with trans_flag 0 or 1999 and doc_date
 * in the transfer range, each with its gl_journal_detail rows. It adds one JournalTransaction per
 * header row to dataList. Unlike the other transaction processes, the format rule is not tied to
 * DocTFilter: an entry is taken only when its document format's form_code_5 is 'T'. The header and
 * detail queries are sent in one XML batch, with the detail joined to a subquery that repeats the
 * header's conditions and paging. Results are read by position: 0 header, 1 detail.
 */
using MyLib;
using NorreRel.Transaction;
using System;
using System.Collections;
using System.Linq;
using System.Text;

namespace NorreRel.DataTransfer
{
    public class JournalDataProcess : BaseDataProcess
    {
        public JournalDataProcess()
        {
            processName = "ข้อมูลรายวัน";
        }
        public override void LoadPage(int page)
        {
            // The scalar subquery finds the entry's format code through the CASE and compares that
            // format's form_code_5 with 'T'. If no format row is found it yields NULL, the
            // comparison is not true and the entry is left out. {0} and {1} take the detail's
            // doc_no and trans_flag columns.
            string tableFilterForJoin = " join (" +
                " select doc_no, trans_flag from gl_journal " +
                " where gl_journal.trans_flag in (0,1999) AND gl_journal.doc_date between '" + transferOption.fromDate + "' and '" + transferOption.toDate + "' " +
                " and  (select form_code_5 from erp_doc_format " +
                " where erp_doc_format.code= " +
                " (case " +
                " when trans_flag in (0,1999) then gl_journal.doc_format_code " +
                " when trans_flag in (19,239) " +
                " then (select doc_format_code from ap_ar_trans where ap_ar_trans.doc_no = gl_journal.doc_no and ap_ar_trans.trans_flag=gl_journal.trans_flag) " +
                " else (select doc_format_code from ic_trans where ic_trans.doc_no = gl_journal.doc_no and ic_trans.trans_flag=gl_journal.trans_flag) " +
                " end ))  = 'T' " + 
                this.addTransferFilterCommand(false) +
                " order by doc_date, doc_no" +
                " limit " + recordPerPage.ToString() + " offset " + this.offsetPage(page).ToString() +
                " ) as gl_journal on gl_journal.doc_no = {0} and gl_journal.trans_flag = {1} ";

            System.Text.StringBuilder queryComm = new System.Text.StringBuilder();
            queryComm.Append(MyLib._myGlobal._xmlHeader + "<node>");
            // header
            string strComm1 = "select * from gl_journal " +
             " where gl_journal.trans_flag in (0,1999) AND gl_journal.doc_date between '" + transferOption.fromDate + "' and '" + transferOption.toDate + "' " +
                " and  (select form_code_5 from erp_doc_format " +
                " where erp_doc_format.code= " +
                " (case " +
                " when trans_flag in (0,1999) then gl_journal.doc_format_code " +
                " when trans_flag in (19,239) " +
                " then (select doc_format_code from ap_ar_trans where ap_ar_trans.doc_no = gl_journal.doc_no and ap_ar_trans.trans_flag=gl_journal.trans_flag) " +
                " else (select doc_format_code from ic_trans where ic_trans.doc_no = gl_journal.doc_no and ic_trans.trans_flag=gl_journal.trans_flag) " +
                " end ))  = 'T' " + this.addTransferFilterCommand(false) +
            " order by gl_journal.doc_date, gl_journal.doc_no" +
            " limit " + recordPerPage.ToString() + " offset " + this.offsetPage(page).ToString();
            queryComm.Append(MyLib._myUtil._convertTextToXmlForQuery(strComm1));
            // detail
            string strComm2 = " select gl_journal_detail.* from gl_journal_detail " + string.Format(tableFilterForJoin, "gl_journal_detail.doc_no", "gl_journal_detail.trans_flag");
            queryComm.Append(MyLib._myUtil._convertTextToXmlForQuery(strComm2));
            queryComm.Append("</node>");
            // Results by position: 0 journal headers, 1 journal details.
            ArrayList _data = new MyLib._myFrameWork()._queryListGetData(MyLib._myGlobal._databaseName, queryComm.ToString());

            if (_data.Count > 0)
            {
                System.Data.DataTable _table = ((System.Data.DataSet)_data[0]).Tables[0];
                System.Data.DataTable _tableDetail = ((System.Data.DataSet)_data[1]).Tables[0];


                for (int i = 0; i < _table.Rows.Count; i++)
                {
                    System.Data.DataRow _row = _table.Rows[i];
                    string _docNo = _row["doc_no"].ToString();
                    JournalTransaction _posTrans = new JournalTransaction();
                    _posTrans.LoadFromDataRow(_row);
                    if (_tableDetail.Rows.Count > 0)
                    {
                        // Details are matched on both doc_no and trans_flag. The page can hold a
                        // flag 0 entry and a flag 1999 entry with the same number, for example
                        // JV01, and their lines must stay apart.
                        System.Data.DataRow[] _rowDetail = _tableDetail.Select("doc_no = '" + _docNo.Replace("'", "''") + "' and trans_flag = " + _row["trans_flag"].ToString());
                        _posTrans.SetDataRowDetail(_rowDetail);
                    }
                    this.dataList.Add(_posTrans);
                }
            }
        }

        public override string queryCheckTransferModeOption(string docNoList)
        {
            // Checks only the flag and doc_no under the transfer filter; the date and the 'T'
            // format rule are not applied here.
            return " SELECT doc_no from gl_journal where gl_journal.trans_flag in (0,1999) AND  doc_no in (" + docNoList.ToString() + ") " + this.addTransferFilterCommand(false);
        }
        protected override string DocCountQuery()
        {
            // Uses the same flag, date and 'T' conditions as the page query, without order or
            // paging.
            return "select count(gl_journal.doc_no) from gl_journal " +
            " where gl_journal.trans_flag in (0,1999) AND gl_journal.doc_date between '" + transferOption.fromDate + "' and '" + transferOption.toDate + "' " +
                " and  (select form_code_5 from erp_doc_format " +
                " where erp_doc_format.code= " +
                " (case " +
                " when trans_flag in (0,1999) then gl_journal.doc_format_code " +
                " when trans_flag in (19,239) " +
                " then (select doc_format_code from ap_ar_trans where ap_ar_trans.doc_no = gl_journal.doc_no and ap_ar_trans.trans_flag=gl_journal.trans_flag) " +
                " else (select doc_format_code from ic_trans where ic_trans.doc_no = gl_journal.doc_no and ic_trans.trans_flag=gl_journal.trans_flag) " +
                " end ))  = 'T' " + this.addTransferFilterCommand(false);
        }
    }
}
