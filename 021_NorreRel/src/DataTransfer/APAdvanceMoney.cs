/*
 * Loads one page of ic_trans documents that have trans_flag 10, last_status 0 and a doc_date in
 * the transfer range. For each document it builds a DepositTransaction from the header, its
 * ap_ar_trans_detail rows, its cb_trans payments, its cb_trans_detail payment lines and its
 * journal entries, and adds it to dataList. The row queries and the journal query are packed into
 * one XML request and run in a single round trip. The position of each result in the returned list
 * therefore follows the order in which the queries are appended.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using MyLib;

namespace NorreRel.DataTransfer
{
    public class APAdvanceMoney : BaseDataProcess
    {
        public APAdvanceMoney()
        {
            // Sets only the process display name. No other state is set here.
            processName = "จ่ายเงินล่วงหน้า";
        }

        public override void LoadPage(int page)
        {
            #region Query

            // Join template that limits a child table to the header documents of the current page.
            // The derived table repeats the header query's filters, ordering, limit and offset,
            // and string.Format fills {0} and {1} with the child table's doc_no and trans_flag
            // columns. If the header query's filters or ordering change, this template must change
            // the same way, or children would be loaded for a different page.
            string innerTransFilter = " join (  select doc_no, trans_flag from ic_trans " +
                                        " join erp_doc_format on erp_doc_format.code = ic_trans.doc_format_code " +
                                        " where ic_trans.trans_flag = 10 and last_status = 0 " +
                                        " and ic_trans.doc_date between '" + transferOption.fromDate + "' and '" + transferOption.toDate + "' " +
                                        (DocTFilter ? " AND upper(erp_doc_format.form_code_5) = 'T' " : "") +
                                        addTransferFilterCommand(false) +
                                        " order by doc_date, doc_no limit " + recordPerPage.ToString() + " offset " + offsetPage(page).ToString() + " )" +
                                        " as ic_trans on ic_trans.doc_no = {0} and ic_trans.trans_flag = {1} ";


            StringBuilder query = new StringBuilder();

            //===== HEADER
            query.Append(_myGlobal._xmlHeader + "<node>");

            //==== Deposit
            string query_main = "select ic_trans.* from ic_trans " +
                                    " join erp_doc_format on erp_doc_format.code = ic_trans.doc_format_code " +
                                    " where ic_trans.trans_flag = 10 and last_status = 0 " +
                                    " and ic_trans.doc_date between '" + transferOption.fromDate + "' and '" + transferOption.toDate + "' " +
                                    (DocTFilter ? " AND upper(erp_doc_format.form_code_5) = 'T' " : "") +
                                    addTransferFilterCommand(false) +
                                    " order by ic_trans.doc_date, ic_trans.doc_no limit " + recordPerPage.ToString() + " offset " + offsetPage(page).ToString();
            // The queries go inside the node element in a fixed order. The code below reads the
            // results back by that position.
            query.Append(MyLib._myUtil._convertTextToXmlForQuery(query_main));

            //==== Detail
            string queryDetail = " select ap_ar_trans_detail.* from ap_ar_trans_detail " + string.Format(innerTransFilter, "ap_ar_trans_detail.doc_no", "ap_ar_trans_detail.trans_flag");
            query.Append(MyLib._myUtil._convertTextToXmlForQuery(queryDetail));

            //==== Payment
            string queryPayment = " select cb_trans.* from cb_trans " + string.Format(innerTransFilter, "cb_trans.doc_no", "cb_trans.trans_flag");
            query.Append(MyLib._myUtil._convertTextToXmlForQuery(queryPayment));

            //==== Payment Detail
            string queryPaymentDetail = " select cb_trans_detail.* from cb_trans_detail " + string.Format(innerTransFilter, "cb_trans_detail.doc_no", "cb_trans_detail.trans_flag");
            query.Append(MyLib._myUtil._convertTextToXmlForQuery(queryPaymentDetail));

            //==== Journal
            query.Append(NorreRel.Transaction.JournalTransaction.QueryLoadJournalPage("ic_trans",
                transferOption.fromDate,
                transferOption.toDate,
                addTransferFilterCommand(false),
                "10",
                recordPerPage,
                offsetPage(page),
                DocTFilter,
                "T")
                );

            query.Append("</node>");
            #endregion

            MyLib._myFrameWork myFrameWork = new _myFrameWork();
            // The result list holds one DataSet per appended query, in append order: index 0 is
            // the headers, 1 the ap_ar_trans_detail rows, 2 the cb_trans payments and 3 the
            // cb_trans_detail lines.
            System.Collections.ArrayList queryResult = myFrameWork._queryListGetData(MyLib._myGlobal._databaseName, query.ToString());

            // An empty result list leaves dataList unchanged.
            if (queryResult.Count > 0)
            {
                DataTable depositTable = ((DataSet)queryResult[0]).Tables[0];
                DataTable depositDetailTable = ((DataSet)queryResult[1]).Tables[0];
                DataTable paymentTable = ((DataSet)queryResult[2]).Tables[0];
                DataTable paymentDetailTable = ((DataSet)queryResult[3]).Tables[0];
                NorreRel.Transaction.DataJournal journalTable = new NorreRel.Transaction.DataJournal(queryResult, 3);
            
                // Builds one DepositTransaction per header row, in the doc_date, doc_no order of
                // the header query.
                for (int n = 0; n < depositTable.Rows.Count; n++)
                {
                    DataRow r = depositTable.Rows[n];

                    string _docNo = r["doc_no"].ToString();
                    NorreRel.Transaction.DepositTransaction p = new NorreRel.Transaction.DepositTransaction();
                    p.LoadFromDataRow(r);

                    // Each child setter is called only when its table has rows. A document with no
                    // children of a kind keeps whatever LoadFromDataRow left in place.
                    if (depositDetailTable.Rows.Count > 0)
                    {
                        // Single quotes in the document number are doubled so the DataTable.Select
                        // filter stays a valid string literal. For example, AB'1 becomes 'AB''1'.
                        DataRow[] _rowx = depositDetailTable.Select("doc_no = '" + _docNo.Replace("'", "''") + "' ");
                        p.SetDataRowDetail(_rowx);
                    }

                    if (paymentTable.Rows.Count > 0)
                    {
                        DataRow[] _rowx = paymentTable.Select("doc_no = '" + _docNo.Replace("'", "''") + "' ");
                        p.SetPayment(_rowx);
                    }

                    if (paymentDetailTable.Rows.Count > 0)
                    {
                        // The whole payment detail table and the document number are passed here,
                        // not rows pre-selected by Select as for the other two child sets.
                        p.SetPaymentDetail(paymentDetailTable, _docNo);
                    }

                    p.journal = journalTable.getDocNo(_docNo, 10);

                    dataList.Add(p);
                }
            }
        }

        /// <summary>
        /// Builds a query listing which of the given document numbers exist in ic_trans with
        /// trans_flag 10 under the transfer filter. docNoList is inserted as it stands, so it must
        /// already be a comma-separated list of quoted values. Unlike the page queries, this one
        /// does not check last_status or the date range.
        /// </summary>
        public override string queryCheckTransferModeOption(string docNoList)
        {
            return " SELECT doc_no from ic_trans where doc_no in (" + docNoList.ToString() + ") AND trans_flag = 10 " +
                                        addTransferFilterCommand(false);
        }

        /// <summary>
        /// Counts the documents that the header query pages through, using the same joins and
        /// filters but no limit or offset. If the filters of one query change, the other must
        /// change the same way, or the count and the pages will disagree.
        /// </summary>
        protected override string DocCountQuery()
        {
            return "select count(ic_trans.doc_no) from ic_trans " +
                                            " join erp_doc_format on erp_doc_format.code = ic_trans.doc_format_code " +
                                            " where ic_trans.trans_flag = 10 and last_status = 0 and ic_trans.doc_date between '" + transferOption.fromDate + "' and '" + transferOption.toDate + "' " +
                                            (DocTFilter ? " AND upper(erp_doc_format.form_code_5) = 'T' " : "") +
                                            addTransferFilterCommand(false);
        }
    }
}
