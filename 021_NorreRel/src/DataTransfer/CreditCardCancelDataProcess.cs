/*
 * Loads one page of ic_trans documents with trans_flag 462, last_status 0 and doc_date in the
 * transfer range, each with its ic_trans_detail rows and journal entries. It adds one
 * InventoryTransaction per header to dataList. When DocTFilter is set, only documents whose
 * erp_doc_format has form_code_5 'T', compared in upper case, are taken. The header, detail and
 * journal queries go out in one XML batch and are read back by position. The count query repeats
 * the header conditions without paging, so the count matches the pages LoadPage returns.
 */
using System;
using System.Collections;
using System.Linq;
using System.Text;
using NorreRel.Transaction;

namespace NorreRel.DataTransfer
{
    public class CreditCardCancelDataProcess : BaseDataProcess
    {
        public CreditCardCancelDataProcess()
        {
            processName = "บัตรเครดิตยกเลิก";
        }
        public override void LoadPage(int page)
        {
            // Repeats the header's conditions, order, limit and offset to yield this page's doc_no
            // and trans_flag pairs. {0} and {1} take the child table's doc_no and trans_flag
            // columns.
            string tableFilterForJoin = " join (" +
                " select doc_no, trans_flag from ic_trans " +
                " join erp_doc_format on erp_doc_format.code = ic_trans.doc_format_code" +
                " where ic_trans.trans_flag = 462 and last_status = 0 " +
                 " and ic_trans.doc_date between '" + transferOption.fromDate + "' and '" + transferOption.toDate + "' " +
                (DocTFilter ? " AND upper(erp_doc_format.form_code_5) = 'T' " : "") +
                this.addTransferFilterCommand(false) +
                " order by doc_date, doc_no" +
                " limit " + recordPerPage.ToString() + " offset " + this.offsetPage(page).ToString() +
                " ) as ic_trans on ic_trans.doc_no = {0} and ic_trans.trans_flag = {1} ";

            System.Text.StringBuilder queryComm = new System.Text.StringBuilder();
            queryComm.Append(MyLib._myGlobal._xmlHeader + "<node>");
            // header
            string strComm1 = "select ic_trans.* from ic_trans " +
            " join erp_doc_format on erp_doc_format.code = ic_trans.doc_format_code" +
            " where ic_trans.trans_flag = 462 and last_status = 0  " +
            " and ic_trans.doc_date between '" + transferOption.fromDate + "' and '" + transferOption.toDate + "' " +
            (DocTFilter ? " AND upper(erp_doc_format.form_code_5) = 'T' " : "") +
             this.addTransferFilterCommand(false) +
            " order by ic_trans.doc_date, ic_trans.doc_no" +
            " limit " + recordPerPage.ToString() + " offset " + this.offsetPage(page).ToString();
            queryComm.Append(MyLib._myUtil._convertTextToXmlForQuery(strComm1));
            // detail
            string strComm2 = " select ic_trans_detail.* from ic_trans_detail " + string.Format(tableFilterForJoin, "ic_trans_detail.doc_no", "ic_trans_detail.trans_flag");
            queryComm.Append(MyLib._myUtil._convertTextToXmlForQuery(strComm2));
            // journal
            queryComm.Append(JournalTransaction.QueryLoadJournalPage("ic_trans", transferOption.fromDate, transferOption.toDate, this.addTransferFilterCommand(false), "462", recordPerPage, this.offsetPage(page), this.DocTFilter, "T"));

            queryComm.Append("</node>");
            // Result order is 0 header, 1 detail, then the journal results. The journal query is
            // built with the same dates, filter, flag, page size, offset and T setting as the
            // header. It is appended without _convertTextToXmlForQuery.
            ArrayList _data = new MyLib._myFrameWork()._queryListGetData(MyLib._myGlobal._databaseName, queryComm.ToString());

            if (_data.Count > 0)
            {
                System.Data.DataTable _table = ((System.Data.DataSet)_data[0]).Tables[0];
                System.Data.DataTable _tableDetail = ((System.Data.DataSet)_data[1]).Tables[0];
                // DataJournal receives the whole result list. The argument 1 is the index of the
                // detail result, the last one appended before the journal query. The 461 process,
                // which adds one more table, passes 2.
                DataJournal _journal = new DataJournal(_data, 1);


                for (int i = 0; i < _table.Rows.Count; i++)
                {
                    System.Data.DataRow _row = _table.Rows[i];
                    string _docNo = _row["doc_no"].ToString();
                    InventoryTransaction _inventoryTrans = new InventoryTransaction();
                    _inventoryTrans.LoadFromDataRow(_row);
                    if (_tableDetail.Rows.Count > 0)
                    {
                        // Detail rows are matched on doc_no alone, because the join already
                        // limited them to flag 462. Quotes in the number are doubled for the
                        // Select expression.
                        System.Data.DataRow[] _rowDetail = _tableDetail.Select("doc_no = '" + _docNo.Replace("'", "''") + "' ");
                        _inventoryTrans.SetDataRowDetail(_rowDetail);
                    }

                    _inventoryTrans.journal = _journal.getDocNo(_docNo, 462);
                    this.dataList.Add(_inventoryTrans);
                }
            }
        }

        public override string queryCheckTransferModeOption(string docNoList)
        {
            // Unlike the page query, this check ignores date, status and format. It keeps only the
            // flag and the transfer filter.
            return " SELECT doc_no from ic_trans where doc_no in (" + docNoList.ToString() + ") AND trans_flag = 462 " + this.addTransferFilterCommand(false);
        }
        protected override string DocCountQuery()
        {
            // Same conditions as the header query, including the optional T format rule, but
            // without order, limit or offset.
            return "select count(ic_trans.doc_no) from ic_trans " +
           " join erp_doc_format on erp_doc_format.code = ic_trans.doc_format_code" +
            " where ic_trans.trans_flag = 462 " +
            " and last_status = 0 and ic_trans.doc_date between '" + transferOption.fromDate + "' and '" + transferOption.toDate + "' " +
            (DocTFilter ? " AND upper(erp_doc_format.form_code_5) = 'T' " : "") +
            this.addTransferFilterCommand(false);
        }
    }
}
