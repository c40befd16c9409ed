/*
 * Pages through ic_trans documents with trans flag 93, held in transFlag, with last_status 0 in
 * the chosen date range. Each document becomes an InventoryTransaction carrying its header row and
 * journal. Only the header query and the journal query are batched, and their results are read by
 * position. The check and count queries write the flag as the literal 93 instead of reading
 * transFlag.
 */
using System.Collections;
using System.Linq;
using System.Text;
using NorreRel.Transaction;
using System.Data;
using MyLib;

namespace NorreRel.DataTransfer
{
    public class ARDebitBalance : BaseDataProcess
    {
        public ARDebitBalance()
        {
            this.processName = "ลูกหนี้-ตั้งหนี้ยกมา";
            // LoadPage reads this field, but queryCheckTransferModeOption and DocCountQuery use
            // the literal 93. Changing one means changing the other to keep the count in line with
            // the pages.
            transFlag = 93;
        }

        public override void LoadPage(int page)
        {
            StringBuilder query = new StringBuilder();
            query.Append(MyLib._myGlobal._xmlHeader + "<node>");

            string queryTrans = "select ic_trans.* from ic_trans join erp_doc_format on erp_doc_format.code = ic_trans.doc_format_code " +
          " where ic_trans.trans_flag = " + this.transFlag.ToString() + " and last_status = 0 " +
          "  and ic_trans.doc_date between '" + transferOption.fromDate + "' and '" + transferOption.toDate + "' "  + ((this.DocTFilter == true) ? " AND upper(erp_doc_format.form_code_5) = 'T' " : "") + this.addTransferFilterCommand( false) +
          " order by ic_trans.doc_date, ic_trans.doc_no limit " + this.recordPerPage.ToString() + " offset " + this.offsetPage(page).ToString();

            query.Append(MyLib._myUtil._convertTextToXmlForQuery(queryTrans));

           



            query.Append(NorreRel.Transaction.JournalTransaction.QueryLoadJournalPage("ic_trans", this.transferOption.fromDate, this.transferOption.toDate, this.addTransferFilterCommand( false), this.transFlag.ToString() , this.recordPerPage, this.offsetPage(page),this.DocTFilter,"T"));


            query.Append("</node>");

            ArrayList resultData = new _myFrameWork()._queryListGetData(_myGlobal._databaseName, query.ToString());
            if (resultData.Count > 0)
            {
                DataTable tableTrans = ((DataSet)resultData[0]).Tables[0];

                // The 0 points at the header result set, the only one appended before the journal
                // query.
                NorreRel.Transaction.DataJournal dataJ = new NorreRel.Transaction.DataJournal(resultData, 0);


                for (int r = 0; r < tableTrans.Rows.Count; r++)
                {
                    DataRow row = tableTrans.Rows[r];

                    string docNo = row["doc_no"].ToString();

                    InventoryTransaction doc = new InventoryTransaction();
                    doc.LoadFromDataRow(row);

                   
                    // The journal is matched by document number and transFlag, the flag the header
                    // query filtered on.
                    doc.journal = dataJ.getDocNo(docNo, this.transFlag);

                    this.dataList.Add(doc);
                }
            }

        }

        public override string queryCheckTransferModeOption(string docNoList)
        {
            // docNoList is placed verbatim inside IN ( ), so it must be a ready comma-separated
            // list of literals; dates and last_status are not checked here.
            return " SELECT doc_no from ic_trans where doc_no in (" + docNoList.ToString() + ") AND trans_flag = 93 " + this.addTransferFilterCommand( false);
        }

        protected override string DocCountQuery()
        {
            // Count with the header query's join and WHERE, without paging, so the total matches
            // what LoadPage walks through while transFlag stays 93.
            return "select count(ic_trans.doc_no) from ic_trans " +
                " join erp_doc_format on erp_doc_format.code = ic_trans.doc_format_code " +
                " where ic_trans.trans_flag = 93 " +
                " and last_status = 0 and ic_trans.doc_date between '" + transferOption.fromDate + "' and '" + transferOption.toDate + "' "  + ((this.DocTFilter == true) ? " AND upper(erp_doc_format.form_code_5) = 'T' " : "") + this.addTransferFilterCommand( false);
        }
    }
}
