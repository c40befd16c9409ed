namespace NorreRel.DataTransfer
{
    using MyLib;
    using NorreRel.Transaction;
    using System.Collections;
    using System.Data;
    using System.Text;

    public class StockWithDrawReturnDataProcess : BaseDataProcess
    {
        public StockWithDrawReturnDataProcess() => 
            this.processName = "รับคืนสินค้าจากการเบิกสินค้า/วัตถุดิบ";

        public override void LoadPage(int page)
        {
            string str = this.DocTFilter ? " AND upper(erp_doc_format.form_code_5) = 'T' " : "";
            string str2 = " join (" + " select doc_no, trans_flag from ic_trans " + " join erp_doc_format on erp_doc_format.code = ic_trans.doc_format_code " + " where ic_trans.trans_flag = 58 and last_status = 0 " + " and ic_trans.doc_date between '" + base.transferOption.fromDate + "' and '" + base.transferOption.toDate + "' " + str + this.addTransferFilterCommand(false) + " order by doc_date, doc_no limit " + base.recordPerPage.ToString() + " offset " + this.offsetPage(page).ToString() + " ) as ic_trans on ic_trans.doc_no = {0} and ic_trans.trans_flag = {1} ";
            StringBuilder builder = new StringBuilder();
            builder.Append(MyLib._myGlobal._xmlHeader + "<node>");
            string t = "select ic_trans.* from ic_trans  join erp_doc_format on erp_doc_format.code = ic_trans.doc_format_code " + " where ic_trans.trans_flag = 58 and last_status = 0  " + " and ic_trans.doc_date between '" + base.transferOption.fromDate + "' and '" + base.transferOption.toDate + "' " + str + this.addTransferFilterCommand(false) + " order by ic_trans.doc_date, ic_trans.doc_no limit " + base.recordPerPage.ToString() + " offset " + this.offsetPage(page).ToString();
            builder.Append(MyLib._myUtil._convertTextToXmlForQuery(t));
            string str4 = " select ic_trans_detail.* from ic_trans_detail " + string.Format(str2, "ic_trans_detail.doc_no", "ic_trans_detail.trans_flag");
            builder.Append(MyLib._myUtil._convertTextToXmlForQuery(str4));
            builder.Append(NorreRel.Transaction.JournalTransaction.QueryLoadJournalPage("ic_trans", base.transferOption.fromDate, base.transferOption.toDate, this.addTransferFilterCommand(false), "58", base.recordPerPage, this.offsetPage(page), this.DocTFilter, "T"));
            builder.Append("</node>");
            ArrayList list = new MyLib._myFrameWork()._queryListGetData(MyLib._myGlobal._databaseName, builder.ToString());
            if (list.Count > 0)
            {
                DataTable table = ((DataSet) list[0]).Tables[0];
                DataTable table2 = ((DataSet) list[1]).Tables[0];
                NorreRel.Transaction.DataJournal journal = new NorreRel.Transaction.DataJournal(list, 1);
                for (int i = 0; i < table.Rows.Count; i++)
                {
                    DataRow dr = table.Rows[i];
                    string item = dr["doc_no"].ToString();
                    InventoryTransaction transaction = new InventoryTransaction();
                    transaction.LoadFromDataRow(dr);
                    if (table2.Rows.Count > 0)
                    {
                        DataRow[] drs = table2.Select("doc_no = '" + item + "' ");
                        transaction.SetDataRowDetail(drs);
                    }
                    transaction.journal = journal.getDocNo(item, 58);
                    base.dataList.Add(transaction);
                }
            }
        }

        public override string queryCheckTransferModeOption(string docNoList) => 
            (" SELECT doc_no from ic_trans where doc_no in (" + docNoList.ToString() + ") AND trans_flag = 58 " + this.addTransferFilterCommand(false));

        protected override string DocCountQuery()
        {
            string str = this.DocTFilter ? " AND upper(erp_doc_format.form_code_5) = 'T' " : "";
            return ("select count(ic_trans.doc_no) from ic_trans " + " join erp_doc_format on erp_doc_format.code = ic_trans.doc_format_code " + " where ic_trans.trans_flag = 58 and last_status = 0 and ic_trans.doc_date between '" + base.transferOption.fromDate + "' and '" + base.transferOption.toDate + "' " + str + this.addTransferFilterCommand(false));
        }
    }
}
