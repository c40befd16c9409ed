/*
 * Pages through ap_ar_trans documents with trans flag 213 and last_status 0 in the chosen date
 * range. Each document becomes an APARTransaction carrying its ap_ar_trans_detail rows. Only two
 * statements are batched, the header page and the detail rows. The detail rows are limited to the
 * page by a subquery that repeats the header filter and paging. Unlike the sibling processes, this
 * one loads no VAT, cash/bank, withholding or journal data.
 */
using System.Collections;
using System.Linq;
using System.Text;
using NorreRel.Transaction;
using System.Data;
using MyLib;

namespace NorreRel.DataTransfer
{
    public class APPaymentNotice : BaseDataProcess
    {
        public APPaymentNotice()
        {
            this.processName = "ใบรับวางบิล";
        }

        public override void LoadPage(int page)
        {
            // Child-join template for flag 213; string.Format fills {0} and {1} with the detail
            // table's doc_no and trans_flag columns. Its filter and paging must match queryTrans
            // so the detail rows belong to the same page of documents.
            string jLeftJoin =
              " join " +
          " ( " +
          "  select doc_no, trans_flag from ap_ar_trans " +
          "  join erp_doc_format on erp_doc_format.code = ap_ar_trans.doc_format_code " +
          "  where ap_ar_trans.trans_flag = 213 and last_status = 0 " +
          "  and ap_ar_trans.doc_date between '" + transferOption.fromDate + "' and '" + transferOption.toDate + "' "  + ((this.DocTFilter == true) ? " AND upper(erp_doc_format.form_code_5) = 'T' " : "") + this.addTransferFilterCommand( false) +
          " order by doc_date, doc_no limit " + this.recordPerPage.ToString() + " offset " + this.offsetPage(page).ToString() +
          " ) as ap_ar_trans on ap_ar_trans.doc_no = {0} and ap_ar_trans.trans_flag = {1} "
          ;

            StringBuilder query = new StringBuilder();
            query.Append(MyLib._myGlobal._xmlHeader + "<node>");

            // Result set 0 is the header page: an inclusive date range, an optional form_code_5 T
            // restriction, and doc_date, doc_no order.
            string queryTrans = "select ap_ar_trans.* from ap_ar_trans join erp_doc_format on erp_doc_format.code = ap_ar_trans.doc_format_code " +
          " where ap_ar_trans.trans_flag = 213 and last_status = 0 " +
          "  and ap_ar_trans.doc_date between '" + transferOption.fromDate + "' and '" + transferOption.toDate + "' "  + ((this.DocTFilter == true) ? " AND upper(erp_doc_format.form_code_5) = 'T' " : "") + this.addTransferFilterCommand( false) +
          " order by ap_ar_trans.doc_date, ap_ar_trans.doc_no limit " + this.recordPerPage.ToString() + " offset " + this.offsetPage(page).ToString();

            query.Append(MyLib._myUtil._convertTextToXmlForQuery(queryTrans));

            string queryTransDetail =
             " select ap_ar_trans_detail.* from ap_ar_trans_detail " + string.Format(jLeftJoin, "ap_ar_trans_detail.doc_no", "ap_ar_trans_detail.trans_flag");
            query.Append(MyLib._myUtil._convertTextToXmlForQuery(queryTransDetail));




            // Only two result sets are expected: index 0 holds headers and index 1 holds details.
            ArrayList resultData = new _myFrameWork()._queryListGetData(_myGlobal._databaseName, query.ToString());
            if (resultData.Count > 0)
            {
                DataTable tableTrans = ((DataSet)resultData[0]).Tables[0];

                DataTable tableTransDetail = ((DataSet)resultData[1]).Tables[0];




                for (int r = 0; r < tableTrans.Rows.Count; r++)
                {
                    DataRow row = tableTrans.Rows[r];

                    string docNo = row["doc_no"].ToString();

                    APARTransaction doc = new APARTransaction();
                    doc.LoadFromDataRow(row);

                    // Details are filtered per document only when the detail table has rows. A
                    // document without details still gets SetDataRowDetail with an empty array
                    // when other documents have details.
                    if (tableTransDetail.Rows.Count > 0)
                    {
                        DataRow[] selectDetailRow = tableTransDetail.Select("doc_no = '" + docNo + "' ");
                        doc.SetDataRowDetail(selectDetailRow);
                    }

                    // No journal is assigned to these documents, since no journal query is built
                    // for this process.
                    this.dataList.Add(doc);
                }
            }

        }

        public override string queryCheckTransferModeOption(string docNoList)
        {
            // docNoList goes verbatim inside IN ( ), so it must be a ready comma-separated list of
            // literals; status and dates are not checked here.
            return " SELECT doc_no from ap_ar_trans where doc_no in (" + docNoList.ToString() + ") AND trans_flag = 213 " + this.addTransferFilterCommand( false);
        }



        /// <summary>
        /// Count that matches the header query's join and WHERE, without paging.
        /// </summary>
        protected override string DocCountQuery()
        {
            return "select count(ap_ar_trans.doc_no) from ap_ar_trans " +
                " join erp_doc_format on erp_doc_format.code = ap_ar_trans.doc_format_code " +
                " where ap_ar_trans.trans_flag = 213 " +
                " and last_status = 0 and ap_ar_trans.doc_date between '" + transferOption.fromDate + "' and '" + transferOption.toDate + "' "  + ((this.DocTFilter == true) ? " AND upper(erp_doc_format.form_code_5) = 'T' " : "") + this.addTransferFilterCommand( false);
        }
    }
}
