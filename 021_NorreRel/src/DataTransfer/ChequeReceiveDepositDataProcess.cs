/*
 * Loads ic_trans documents with trans_flag 410 and last_status 0 one page at a time, and provides
 * the base class's count and existence queries for them. LoadPage puts the header query, an
 * ic_trans_detail query and a journal query into one XML batch. From the results it creates an
 * InventoryTransaction per header row, attaches that document's detail rows and journal, and
 * appends it to dataList. Load and count queries use the same transferOption dates, optional
 * DocTFilter condition and addTransferFilterCommand(false), so page and count agree.
 */
using System;
using System.Text;
using System.Data;
using System.Windows.Forms;
using VelreTecobal;
using MyLib;

namespace NorreRel.DataTransfer
{
    public class ChequeReceiveDepositDataProcess : BaseDataProcess
    {
        public ChequeReceiveDepositDataProcess()
            : base()
        {
            this.processName = "เช็ครับ นำฝาก";
        }

        public override void LoadPage(int page)
        {
            // Child rows join this derived table, which repeats the header query's conditions,
            // order, limit and offset, so only documents on the requested page contribute rows.
            // {0} and {1} receive the child's doc_no and trans_flag columns.
            string joinCommand = @" join (
 select doc_no, trans_flag from ic_trans 
 join erp_doc_format on erp_doc_format.code = ic_trans.doc_format_code 
 where ic_trans.trans_flag = 410 and last_status = 0 
 and ic_trans.doc_date between '" + transferOption.fromDate + @"' and '" + transferOption.toDate + @"' " 
 + (DocTFilter ? " AND upper(erp_doc_format.form_code_5) = 'T' " : "") 
 + this.addTransferFilterCommand(false)
+ @"
 order by doc_date, doc_no limit " + this.recordPerPage.ToString() + @" offset " + this.offsetPage(page).ToString() + @"
) as ic_trans on ic_trans.doc_no = {0} and ic_trans.trans_flag = {1} ";

            StringBuilder ssql = new StringBuilder();
            // One DataSet per appended query returns in append order; the indexes used below
            // assume headers first, then details.
            ssql.Append(MyLib._myGlobal._xmlHeader + "<node>");
            string docQuery = @"select ic_trans.* from ic_trans 
 join erp_doc_format on erp_doc_format.code = ic_trans.doc_format_code 
 where ic_trans.trans_flag = 410 and last_status = 0 
 and ic_trans.doc_date between '" + transferOption.fromDate + "' and '" + transferOption.toDate + "' "
 + (DocTFilter ? " AND upper(erp_doc_format.form_code_5) = 'T' " : "") 
 + this.addTransferFilterCommand(false)
+ @" order by ic_trans.doc_date, ic_trans.doc_no limit " + this.recordPerPage.ToString() + @" offset " + this.offsetPage(page).ToString();
            ssql.Append(MyLib._myUtil._convertTextToXmlForQuery(docQuery));

            string docDetailQuery = " select ic_trans_detail.* from ic_trans_detail " + string.Format(joinCommand, "ic_trans_detail.doc_no", "ic_trans_detail.trans_flag");
            ssql.Append(MyLib._myUtil._convertTextToXmlForQuery(docDetailQuery));

            // Journal query with flag 410 and the same range, filters and page, appended after the
            // detail query.
            ssql.Append(NorreRel.Transaction.JournalTransaction.QueryLoadJournalPage("ic_trans", transferOption.fromDate, transferOption.toDate, this.addTransferFilterCommand(false), "410", this.recordPerPage, this.offsetPage(page), DocTFilter, "T"));
            ssql.Append("</node>");

            System.Collections.ArrayList dataresult = new MyLib._myFrameWork()._queryListGetData(MyLib._myGlobal._databaseName, ssql.ToString());
            // No results means no entries are added to dataList.
            if (dataresult.Count > 0)
            {
                System.Data.DataTable docDt = ((System.Data.DataSet)dataresult[0]).Tables[0];
                System.Data.DataTable docDetailDt = ((System.Data.DataSet)dataresult[1]).Tables[0];
                // DataJournal is given 1 here, the index of the detail result, which is the last
                // result before the journal query.
                NorreRel.Transaction.DataJournal dataJournal = new NorreRel.Transaction.DataJournal(dataresult, 1);
                for (int i = 0; i < docDt.Rows.Count; i++)
                {
                    DataRow docRow = docDt.Rows[i];
                    string docNo = docRow["doc_no"].ToString();

                    NorreRel.Transaction.InventoryTransaction invData = new NorreRel.Transaction.InventoryTransaction();
                    invData.LoadFromDataRow(docRow);
                    // The detail lookup is skipped when the page returned no detail rows.
                    if (docDetailDt.Rows.Count > 0)
                    {
                        // Quotes are doubled so the filter expression stays valid, e.g. D'2
                        // becomes 'D''2'.
                        System.Data.DataRow[] findRow = docDetailDt.Select("doc_no = '" + docNo.Replace("'", "''") + "' ");
                        invData.SetDataRowDetail(findRow);
                    }
                    // This document's journal, found by number and flag 410.
                    invData.journal = dataJournal.getDocNo(docNo, 410);
                    this.dataList.Add(invData);
                }
            }
        }

        public override string queryCheckTransferModeOption(string docNoList)
        {
            // docNoList is dropped into IN() unchanged and must already be quoted and
            // comma-separated; last_status, dates and DocTFilter are not checked.
            return " SELECT doc_no from ic_trans where doc_no in (" + docNoList.ToString() + ") AND trans_flag = 410 " + this.addTransferFilterCommand(false);
        }

        protected override string DocCountQuery()
        {
            // Uses the header query's where clause without order or paging, so the count matches
            // the documents LoadPage can reach.
            return @"select count(ic_trans.doc_no) from ic_trans 
 join erp_doc_format on erp_doc_format.code = ic_trans.doc_format_code 
 where ic_trans.trans_flag = 410 and last_status = 0 and ic_trans.doc_date between '" + transferOption.fromDate + "' and '" + transferOption.toDate + "' "
 + (DocTFilter ? " AND upper(erp_doc_format.form_code_5) = 'T' " : "") 
 + this.addTransferFilterCommand(false);
        }
    }
}
