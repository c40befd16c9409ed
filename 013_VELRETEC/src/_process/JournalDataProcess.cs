/*
 * Loads journal headers dated from StartDate to EndDate, each with its lines. GetJournalDataQuery
 * packs one SELECT on gl_journal and one on gl_journal_detail into a single XML request.
 * GetJournalDataTable sends that request in one call and keeps the first table of each returned
 * DataSet. GetJournalDataList pairs each header row with the detail rows that share its doc_no.
 * Set StartDate and EndDate before any call, because both queries read them.
 */
using Evaluant.Calculator;
using MyLib;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;

namespace VELRETEC._process
{
    public class JournalDataProcess
    {
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }


        /// <summary>
        /// Both queries filter on their own table's doc_date with an inclusive BETWEEN, so a line
        /// is loaded only when its own date is in range. The dates from _convertDateToQuery are
        /// placed directly into the SQL text, inside single quotes.
        /// </summary>
        public string GetJournalDataQuery()
        {
            string queryJournalTable =
                " SELECT doc_date, doc_no, book_code, branch_code " +
                " FROM gl_journal " +
                " WHERE doc_date BETWEEN '" + MyLib._myGlobal._convertDateToQuery(this.StartDate) + "' " +
                " AND '" + MyLib._myGlobal._convertDateToQuery(this.EndDate) + "' ";

            string queryJournalDetailTable =
                " SELECT doc_date, doc_no, account_code, account_name, debit_or_credit, debit, credit " +
                " FROM gl_journal_detail " +
                " WHERE doc_date BETWEEN '" + MyLib._myGlobal._convertDateToQuery(this.StartDate) + "' " +
                " AND '" + MyLib._myGlobal._convertDateToQuery(this.EndDate) + "' ";


            // The header query goes in before the detail query. GetJournalDataTable reads result 0
            // as headers and result 1 as details, so changing this order would swap the two
            // tables.
            StringBuilder sb = new StringBuilder(MyLib._myGlobal._xmlHeader + "<node>");
            sb.Append(MyLib._myUtil._convertTextToXmlForQuery(queryJournalTable));
            sb.Append(MyLib._myUtil._convertTextToXmlForQuery(queryJournalDetailTable));

            sb.Append("</node>");


            return sb.ToString();
        }

        /// <summary>
        /// Returns the tables in the order header, detail. Any exception is caught, and the list is
        /// returned as filled up to that point. Callers check Count, not null.
        /// </summary>
        public List<DataTable> GetJournalDataTable()
        {
            List<DataTable> result = new List<DataTable>();


            try
            {
                string queryScript = GetJournalDataQuery();

                ArrayList dataList = new _myFrameWork()._queryListGetData(MyLib._myGlobal._databaseName, queryScript);

                if (dataList.Count > 0)
                {
                    // Each DataSet holds the result of one query, and only its first table is
                    // used.
                    result.Add(((DataSet)dataList[0]).Tables[0]);
                    result.Add(((DataSet)dataList[1]).Tables[0]);
                }
            }
            catch (Exception)
            {

            }

            return result;
        }

        /// <summary>
        /// Builds one JournalData for each gl_journal row, in row order. Lines are matched by
        /// doc_no only, so two headers with the same doc_no in the range would each get the lines
        /// of both. An empty table list gives an empty result.
        /// </summary>
        public List<JournalData> GetJournalDataList()
        {
            List<JournalData> result = new List<JournalData>();


            var dataTables = GetJournalDataTable();

            if (dataTables.Count > 0)
            {
                DataTable masterTable = dataTables[0];
                DataTable detailTable = dataTables[1];

                foreach (DataRow r in masterTable.Rows)
                {
                    var item = JournalData.LoadFromDataRow(r);

                    // Quotes in DocNo are doubled so the DataTable filter expression still parses.
                    // A header with no matching lines gets an empty list.
                    var details = detailTable.Rows.Count == 0 ? new DataRow[0] : detailTable.Select(" doc_no = '" + item.DocNo.Replace("'", "''") + "'");

                    if (details != null)
                    {
                        item.Details = new List<JournalDataDetail>();

                        foreach (DataRow dr in details)
                        {
                            var detail = JournalDataDetail.LoadFromDataRow(dr);
                            item.Details.Add(detail);
                        }
                    }

                    result.Add(item);
                }
            }

            return result;
        }

    }

    public class JournalData
    {
        public DateTime DocDate { get; set; }
        public string DocNo { get; set; }
        public List<JournalDataDetail> Details { get; set; }

        /// <summary>
        /// doc_date is converted to text and parsed back with _convertDateFromQuery. Details stays
        /// null until GetJournalDataList fills it.
        /// </summary>
        public static JournalData LoadFromDataRow(DataRow r)
        {
            var result = new JournalData()
            {
                DocNo = r["doc_no"].ToString(),
                DocDate = MyLib._myGlobal._convertDateFromQuery(r["doc_date"].ToString())
            };

            return result;
        }

    }

    public class JournalDataDetail
    {
        public string AccountCode { get; set; }
        public string AccountName { get; set; }
        public int DebitOrCreditSide { get; set; }
        public decimal DebitAmount { get; set; }
        public decimal CreditAmount { get; set; }

        /// <summary>
        /// Each column is converted to text first and then parsed by _intPhase or _decimalPhase,
        /// not cast from its database type.
        /// </summary>
        public static JournalDataDetail LoadFromDataRow(DataRow r)
        {
            var result = new JournalDataDetail()
            {
                AccountCode = r["account_code"].ToString(),
                AccountName = r["account_name"].ToString(),
                DebitOrCreditSide = MyLib._myGlobal._intPhase( r["debit_or_credit"].ToString()), 
                DebitAmount = MyLib._myGlobal._decimalPhase( r["debit"].ToString() ),
                CreditAmount = MyLib._myGlobal._decimalPhase( r["credit"].ToString() )
            };

            return result;
        }
    }
}
