/*
 * Loads ic_trans documents with trans_flag 416 and last_status 0 page by page, adding to each its
 * inventory details, its cb_trans payment rows, their cb_trans_detail rows and its journal.
 * LoadPage appends five queries to one XML batch: headers, ic_trans_detail, cb_trans,
 * cb_trans_detail and journal. It then builds an InventoryTransaction for each header row and adds
 * it to dataList. The three child queries join a derived table that repeats the header filter and
 * paging, so they return rows only for that page's documents. The count query uses the same
 * conditions without paging.
 */
using System;
using System.Text;
using System.Data;
using System.Windows.Forms;
using VelreTecobal;
using MyLib;

namespace NorreRel.DataTransfer
{
    public class ChequeReceiveChangeDataProcess : BaseDataProcess
    {
        public ChequeReceiveChangeDataProcess()
            : base()
        {
            this.processName = "เช็ครับ เปลี่ยนเช็ค";
        }

        public override void LoadPage(int page)
        {
            // Derived table shared by all three child queries: same flag, dates, DocTFilter,
            // transfer filter, order, limit and offset as the header query. Each child supplies
            // its own doc_no and trans_flag columns for {0} and {1}.
            string joinCommand = @" join (
 select doc_no, trans_flag from ic_trans 
 join erp_doc_format on erp_doc_format.code = ic_trans.doc_format_code 
 where ic_trans.trans_flag = 416 and last_status = 0 
 and ic_trans.doc_date between '" + transferOption.fromDate + @"' and '" + transferOption.toDate + @"' " 
 + (DocTFilter ? " AND upper(erp_doc_format.form_code_5) = 'T' " : "") 
 + this.addTransferFilterCommand(false)
+ @"
 order by doc_date, doc_no limit " + this.recordPerPage.ToString() + @" offset " + this.offsetPage(page).ToString() + @"
) as ic_trans on ic_trans.doc_no = {0} and ic_trans.trans_flag = {1} ";

            StringBuilder ssql = new StringBuilder();
            // Results return as one DataSet per query in append order; indexes 0 to 3 below assume
            // exactly this sequence.
            ssql.Append(MyLib._myGlobal._xmlHeader + "<node>");
            string docQuery = @"select ic_trans.* from ic_trans
 join erp_doc_format on erp_doc_format.code = ic_trans.doc_format_code 
 where ic_trans.trans_flag = 416 and last_status = 0 
 and ic_trans.doc_date between '" + transferOption.fromDate + "' and '" + transferOption.toDate + "' "
 + (DocTFilter ? " AND upper(erp_doc_format.form_code_5) = 'T' " : "") 
 + this.addTransferFilterCommand(false)
+ @" order by ic_trans.doc_date, ic_trans.doc_no limit " + this.recordPerPage.ToString() + @" offset " + this.offsetPage(page).ToString();
            ssql.Append(MyLib._myUtil._convertTextToXmlForQuery(docQuery));

            string docDetailQuery = " select ic_trans_detail.* from ic_trans_detail " + string.Format(joinCommand, "ic_trans_detail.doc_no", "ic_trans_detail.trans_flag");
            ssql.Append(MyLib._myUtil._convertTextToXmlForQuery(docDetailQuery));

            // cb_trans rows for this page's documents, matched on both doc_no and trans_flag 416
            // through the join.
            string cb_trans_query = " select cb_trans.* from cb_trans " + string.Format(joinCommand, "cb_trans.doc_no", "cb_trans.trans_flag"); 
            ssql.Append(MyLib._myUtil._convertTextToXmlForQuery(cb_trans_query));

            // cb_trans_detail rows are restricted the same way, through their own doc_no and
            // trans_flag.
            string cb_trans_detail_query = " select cb_trans_detail.* from cb_trans_detail " + string.Format(joinCommand, "cb_trans_detail.doc_no", "cb_trans_detail.trans_flag");
            ssql.Append(MyLib._myUtil._convertTextToXmlForQuery(cb_trans_detail_query));

            // Journal rows for flag 416 over the same page, appended last so they follow the four
            // child and header results.
            ssql.Append(NorreRel.Transaction.JournalTransaction.QueryLoadJournalPage("ic_trans", transferOption.fromDate, transferOption.toDate, this.addTransferFilterCommand(false), "416", this.recordPerPage, this.offsetPage(page), DocTFilter, "T"));
            ssql.Append("</node>");

            System.Collections.ArrayList dataresult = new MyLib._myFrameWork()._queryListGetData(MyLib._myGlobal._databaseName, ssql.ToString());
            // With an empty result list, no documents are added.
            if (dataresult.Count > 0)
            {
                System.Data.DataTable docDt = ((System.Data.DataSet)dataresult[0]).Tables[0];
                System.Data.DataTable docDetailDt = ((System.Data.DataSet)dataresult[1]).Tables[0];
                System.Data.DataTable cbTransDt = ((System.Data.DataSet)dataresult[2]).Tables[0];
                System.Data.DataTable cbTransDetailDt = ((System.Data.DataSet)dataresult[3]).Tables[0];
                // The 3 passed here is the index of cb_trans_detail, the last result appended
                // before the journal query.
                NorreRel.Transaction.DataJournal dataJournal = new NorreRel.Transaction.DataJournal(dataresult, 3);
                for (int i = 0; i < docDt.Rows.Count; i++)
                {
                    DataRow docRow = docDt.Rows[i];
                    string docNo = docRow["doc_no"].ToString();

                    NorreRel.Transaction.InventoryTransaction invData = new NorreRel.Transaction.InventoryTransaction();
                    invData.LoadFromDataRow(docRow);
                    if (docDetailDt.Rows.Count > 0)
                    {
                        // Apostrophes are doubled for the filter, e.g. C'5 becomes 'C''5'.
                        System.Data.DataRow[] findRow = docDetailDt.Select("doc_no = '" + docNo.Replace("'", "''") + "' ");
                        invData.SetDataRowDetail(findRow);
                    }

                    // Payment rows are picked by doc_no alone; the join has already limited them
                    // to flag 416.
                    if (cbTransDt.Rows.Count > 0)
                    {
                        System.Data.DataRow[] findRow = cbTransDt.Select("doc_no = '" + docNo.Replace("'", "''") + "' ");
                        invData.SetPayment(findRow);
                    }

                    if (cbTransDetailDt.Rows.Count > 0)
                    {
                        // This call gets the whole cb_trans_detail table plus the document number,
                        // not a pre-filtered row set.
                        invData.SetPaymentDetail(cbTransDetailDt, docNo);
                    }
                    // Journal for this document, matched by number and flag 416.
                    invData.journal = dataJournal.getDocNo(docNo, 416);
                    this.dataList.Add(invData);
                }
            }
        }

        public override string queryCheckTransferModeOption(string docNoList)
        {
            // docNoList is inserted verbatim and must already be a quoted, comma-separated list;
            // last_status, dates and DocTFilter are not applied.
            return " SELECT doc_no from ic_trans where doc_no in (" + docNoList.ToString() + ") AND trans_flag = 416 " + this.addTransferFilterCommand(false);
        }

        protected override string DocCountQuery()
        {
            // Mirrors the header query's where clause without order or paging, so the count
            // matches the rows LoadPage walks through.
            return @"select count(ic_trans.doc_no) from ic_trans 
 join erp_doc_format on erp_doc_format.code = ic_trans.doc_format_code 
 where ic_trans.trans_flag = 416 and last_status = 0 and ic_trans.doc_date between '" + transferOption.fromDate + "' and '" + transferOption.toDate + "' "
 + (DocTFilter ? " AND upper(erp_doc_format.form_code_5) = 'T' " : "") 
 + this.addTransferFilterCommand(false);
        }
    }
}
