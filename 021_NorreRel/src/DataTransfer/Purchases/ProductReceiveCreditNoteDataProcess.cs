namespace NorreRel.DataTransfer.Purchases
{
    using MyLib;
    using NorreRel.Transaction;
    using System.Collections;
    using System.Data;
    using System.Text;

    public class ProductReceiveCreditNoteDataProcess : BaseDataProcess
    {
        public ProductReceiveCreditNoteDataProcess() => 
            this.processName = "ลดหนี้จากใบตั้งหนี้";

        public override void LoadPage(int page)
        {
            string str = " join (" + " select doc_no, trans_flag from ic_trans " + " join erp_doc_format on erp_doc_format.code = ic_trans.doc_format_code " + " where ic_trans.trans_flag = 317 and last_status = 0 " + " and ic_trans.doc_date between '" + base.transferOption.fromDate + "' and '" + base.transferOption.toDate + "' ";
            object[] objArray = new object[] { str, this.DocTFilter ? " AND upper(erp_doc_format.form_code_5) = 'T' " : "", this.addTransferFilterCommand(false), " order by doc_date, doc_no limit ", base.recordPerPage, " offset ", this.offsetPage(page), " ) as ic_trans on ic_trans.doc_no = {0} and ic_trans.trans_flag = {1} " };
            string format = string.Concat(objArray);
            StringBuilder builder = new StringBuilder();
            builder.Append(MyLib._myGlobal._xmlHeader + "<node>");
            objArray = new object[] { "select ic_trans.* from ic_trans join erp_doc_format on erp_doc_format.code = ic_trans.doc_format_code ", " where ic_trans.trans_flag = 317 and last_status = 0  ", " and ic_trans.doc_date between '", base.transferOption.fromDate, "' and '", base.transferOption.toDate, "' ", this.DocTFilter ? " AND upper(erp_doc_format.form_code_5) = 'T' " : "", this.addTransferFilterCommand(false), " order by ic_trans.doc_date, ic_trans.doc_no limit ", base.recordPerPage, " offset ", this.offsetPage(page) };
            string t = string.Concat(objArray);
            builder.Append(MyLib._myUtil._convertTextToXmlForQuery(t));
            objArray = new object[] { " select ic_trans_detail.* from ic_trans_detail ", string.Format(format, "ic_trans_detail.doc_no", "ic_trans_detail.trans_flag") };
            string str4 = string.Concat(objArray);
            builder.Append(MyLib._myUtil._convertTextToXmlForQuery(str4));
            objArray = new object[] { " select gl_journal_vat_buy.* from gl_journal_vat_buy ", string.Format(format, "gl_journal_vat_buy.doc_no", "gl_journal_vat_buy.trans_flag") };
            string str5 = string.Concat(objArray);
            builder.Append(MyLib._myUtil._convertTextToXmlForQuery(str5));
            objArray = new object[] { " select cb_trans.* from cb_trans ", string.Format(format, "cb_trans.doc_no", "cb_trans.trans_flag") };
            string str6 = string.Concat(objArray);
            builder.Append(MyLib._myUtil._convertTextToXmlForQuery(str6));
            objArray = new object[] { " select cb_trans_detail.* from cb_trans_detail ", string.Format(format, "cb_trans_detail.doc_no", "cb_trans_detail.trans_flag") };
            string str7 = string.Concat(objArray);
            builder.Append(MyLib._myUtil._convertTextToXmlForQuery(str7));
            objArray = new object[] { " select gl_wht_list.* from gl_wht_list ", string.Format(format, "gl_wht_list.doc_no", "gl_wht_list.trans_flag") };
            string str8 = string.Concat(objArray);
            builder.Append(MyLib._myUtil._convertTextToXmlForQuery(str8));
            objArray = new object[] { " select gl_wht_list_detail.* from gl_wht_list_detail ", string.Format(format, "gl_wht_list_detail.doc_no", "gl_wht_list_detail.trans_flag") };
            string str9 = string.Concat(objArray);
            builder.Append(MyLib._myUtil._convertTextToXmlForQuery(str9));
            builder.Append(NorreRel.Transaction.JournalTransaction.QueryLoadJournalPage("ic_trans", base.transferOption.fromDate, base.transferOption.toDate, this.addTransferFilterCommand(false), "317", base.recordPerPage, this.offsetPage(page), this.DocTFilter, "T"));
            builder.Append("</node>");
            ArrayList list = new MyLib._myFrameWork()._queryListGetData(MyLib._myGlobal._databaseName, builder.ToString());
            if (list.Count > 0)
            {
                DataTable table = ((DataSet) list[0]).Tables[0];
                DataTable table2 = ((DataSet) list[1]).Tables[0];
                DataTable table3 = ((DataSet) list[2]).Tables[0];
                DataTable table4 = ((DataSet) list[3]).Tables[0];
                DataTable table5 = ((DataSet) list[4]).Tables[0];
                DataTable table6 = ((DataSet) list[5]).Tables[0];
                DataTable table7 = ((DataSet) list[6]).Tables[0];
                NorreRel.Transaction.DataJournal journal = new NorreRel.Transaction.DataJournal(list, 6);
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
                    if (table3.Rows.Count > 0)
                    {
                        DataRow[] rowArray2 = table3.Select("doc_no = '" + item + "' ");
                        transaction.SetDataRowVatBuy(rowArray2);
                    }
                    if (table4.Rows.Count > 0)
                    {
                        DataRow[] rowArray3 = table4.Select("doc_no = '" + item + "' ");
                        transaction.SetPayment(rowArray3);
                    }
                    if (table5.Rows.Count > 0)
                    {
                        transaction.SetPaymentDetail(table5, item);
                    }
                    if (table6.Rows.Count > 0)
                    {
                        DataRow[] rowArray4 = table6.Select("doc_no = '" + item + "' ");
                        if (rowArray4.Length > 0)
                        {
                            transaction.SetWithHoldingTaxData(rowArray4, table7, item);
                        }
                    }
                    transaction.journal = journal.getDocNo(item, 317);
                    base.dataList.Add(transaction);
                }
            }
        }

        public override string queryCheckTransferModeOption(string docNoList) => 
            (" SELECT doc_no from ic_trans where doc_no in (" + docNoList.ToString() + ") AND trans_flag = 317 " + this.addTransferFilterCommand(false));

        protected override string DocCountQuery() => 
            ("select count(ic_trans.doc_no) from ic_trans  join erp_doc_format on erp_doc_format.code = ic_trans.doc_format_code  where ic_trans.trans_flag = 317 and last_status = 0 and ic_trans.doc_date between '" + base.transferOption.fromDate + "' and '" + base.transferOption.toDate + "' " + (this.DocTFilter ? " AND upper(erp_doc_format.form_code_5) = 'T' " : "") + this.addTransferFilterCommand(false));
    }
}
