/*
 * Loads one page of supplier documents from ic_trans with trans_flag 91, last_status 0 and a
 * doc_date in the transfer range, optionally limited to formats whose form_code_5 is 'T'. It
 * fetches them with their detail lines, purchase VAT rows, cb_trans and cb_trans_detail rows and
 * journal entries in one batched query. It then builds one InventoryTransaction per document and
 * adds it to dataList. DocCountQuery counts the same document set without paging.
 */
namespace NorreRel.DataTransfer
{
    public class APCreditNoteOther : BaseDataProcess
    {
        public APCreditNoteOther()
        {
            processName = "เจ้าหนี้ลดหนี้อื่นๆ";
        }

        public override void LoadPage(int page)
        {
            // Template for the child queries: {0} and {1} become the child table's doc_no and
            // trans_flag columns. The subquery repeats the header filter, ordering, limit and
            // offset, so each child table returns rows only for the documents on this page.
            string joinDoc=" join (  select doc_no, trans_flag from ic_trans "+
                " join erp_doc_format on erp_doc_format.code = ic_trans.doc_format_code "+
                " where ic_trans.trans_flag = 91 and last_status = 0 "+
                " and ic_trans.doc_date between '" + transferOption.fromDate + "' and '" + transferOption.toDate + "' " + ((this.DocTFilter == true) ? " AND upper(erp_doc_format.form_code_5) = 'T' " : "") + addTransferFilterCommand(false)+" order by doc_date, doc_no " +
                 " limit " + this.recordPerPage.ToString() + " offset " + offsetPage(page).ToString() + " ) as ic_trans on ic_trans.doc_no = {0} and ic_trans.trans_flag = {1} ";

            System.Text.StringBuilder sqlB = new System.Text.StringBuilder();

            sqlB.Append(MyLib._myGlobal._xmlHeader + "<node>");

            // Keep the WHERE, the ORDER BY doc_date, doc_no and the paging identical to joinDoc;
            // if they drift apart, the header page and the child rows can cover different
            // documents.
            string icTransQuery = "select ic_trans.* from ic_trans "+
                " join erp_doc_format on erp_doc_format.code = ic_trans.doc_format_code "+
                "where ic_trans.trans_flag = 91 and last_status = 0 " +
                " and ic_trans.doc_date between '" + transferOption.fromDate + "' and '" + transferOption.toDate + "' " + ((this.DocTFilter == true) ? " AND upper(erp_doc_format.form_code_5) = 'T' " : "") + addTransferFilterCommand(false)+" order by ic_trans.doc_date, ic_trans.doc_no limit " + this.recordPerPage.ToString()+ " offset "+ this.offsetPage(page).ToString();
            // Every query is appended inside the one node element, and resultValue returns the
            // results in append order, so the indexes read below depend on this sequence.
            sqlB.Append(MyLib._myUtil._convertTextToXmlForQuery(icTransQuery));

            string icTransDetailQuery = " select ic_trans_detail.* from ic_trans_detail " + 
            string.Format(joinDoc, "ic_trans_detail.doc_no", "ic_trans_detail.trans_flag");
            sqlB.Append(MyLib._myUtil._convertTextToXmlForQuery(icTransDetailQuery));


           

            string glJournalVatBuyQuery = " select gl_journal_vat_buy.* from gl_journal_vat_buy " + 
            string.Format(joinDoc, "gl_journal_vat_buy.doc_no", "gl_journal_vat_buy.trans_flag");
                        
            sqlB.Append(MyLib._myUtil._convertTextToXmlForQuery(glJournalVatBuyQuery));
            
            

           

            string cbTransQuery = " select cb_trans.* from cb_trans " + 
            string.Format(joinDoc, "cb_trans.doc_no", "cb_trans.trans_flag");
                        
            sqlB.Append(MyLib._myUtil._convertTextToXmlForQuery(cbTransQuery));

            string cbTransDetailQuery = " select cb_trans_detail.* from cb_trans_detail " + 
            string.Format(joinDoc, "cb_trans_detail.doc_no", "cb_trans_detail.trans_flag");
            sqlB.Append(MyLib._myUtil._convertTextToXmlForQuery(cbTransDetailQuery));

            // The journal query gets the same flag, dates, filter, page size, offset and
            // DocTFilter, so it covers the same page; it is appended last, after the five table
            // queries.
            sqlB.Append(NorreRel.Transaction.JournalTransaction.QueryLoadJournalPage("ic_trans", this.transferOption.fromDate, this.transferOption.toDate, this.addTransferFilterCommand(false), "91",this.recordPerPage,this.offsetPage(page),this.DocTFilter,"T"));
            sqlB.Append("</node>");

            System.Collections.ArrayList resultValue = new MyLib._myFrameWork()._queryListGetData(MyLib._myGlobal._databaseName, sqlB.ToString());

            // If the batch returns no results, nothing is added to dataList for this page.
            if (resultValue.Count > 0)
            {
                System.Data.DataTable icTrans = ((System.Data.DataSet)resultValue[0]).Tables[0];
                System.Data.DataTable icTransDetail = ((System.Data.DataSet)resultValue[1]).Tables[0];
                System.Data.DataTable tbGlJournalVatBuy = ((System.Data.DataSet)resultValue[2]).Tables[0];
                 System.Data.DataTable tbCbTrans = ((System.Data.DataSet)resultValue[3]).Tables[0];
                System.Data.DataTable tbCbTransDetail = ((System.Data.DataSet)resultValue[4]).Tables[0];


                // DataJournal receives the whole result list and 4; each document's journal is
                // looked up from it by doc_no and flag further down.
                NorreRel.Transaction.DataJournal dataJournal = new NorreRel.Transaction.DataJournal(resultValue, 4);

                for (int i = 0; i < icTrans.Rows.Count; i++)
                {
                    System.Data.DataRow dr = icTrans.Rows[i];
                    string _docNo = dr["doc_no"].ToString();

                    NorreRel.Transaction.InventoryTransaction data = new NorreRel.Transaction.InventoryTransaction();
                    data.LoadFromDataRow(dr);

                    // Each Rows.Count check skips filtering when a child table is empty, so the
                    // matching setter is then not called at all, rather than being called with an
                    // empty array.
                    if (icTransDetail.Rows.Count > 0)
                    {
                        System.Data.DataRow[] icTransDetailFilter = icTransDetail.Select("doc_no = '" + _docNo + "' ");
                        data.SetDataRowDetail(icTransDetailFilter);
                    }

                    if (tbGlJournalVatBuy.Rows.Count > 0)
                    {
                        System.Data.DataRow[] tbGlJournalVatBuyFilter = tbGlJournalVatBuy.Select("doc_no = '" + _docNo + "' ");
                        data.SetDataRowVatBuy(tbGlJournalVatBuyFilter);
                    }

                     if (tbCbTrans.Rows.Count > 0)
                    {
                        System.Data.DataRow[] tbCbTransFilter = tbCbTrans.Select("doc_no = '" + _docNo + "' ");
                        data.SetPayment(tbCbTransFilter);
                    }

                    if (tbCbTransDetail.Rows.Count > 0)
                    {
                        // Unlike the other child tables, cb_trans_detail is passed whole with the
                        // document number, leaving the filtering to SetPaymentDetail.
                        data.SetPaymentDetail(tbCbTransDetail, _docNo);
                    }

                    data.journal = dataJournal.getDocNo(_docNo, 91);


                    this.dataList.Add(data);
                }

            }

        }

        public override string queryCheckTransferModeOption(string docNoList)
        {
            // docNoList is placed as-is inside IN (...), so the caller must pass comma-separated
            // quoted values; this check ignores last_status and the date range.
            return " SELECT doc_no from ic_trans where doc_no in (" + docNoList.ToString() + ") AND trans_flag = 91 " + addTransferFilterCommand(false);
        }

        protected override string DocCountQuery(){
            // Uses LoadPage's filter without ORDER BY or paging, so it gives the document total
            // across all pages; change both together.
            return "select count(ic_trans.doc_no) from ic_trans  join erp_doc_format on erp_doc_format.code = ic_trans.doc_format_code "+
                " where ic_trans.trans_flag = 91  and last_status = 0 and ic_trans.doc_date between '" + transferOption.fromDate + "' and '" + transferOption.toDate + "' " + ((this.DocTFilter == true) ? " AND upper(erp_doc_format.form_code_5) = 'T' " : "") + addTransferFilterCommand(false);
        }
    }
}
