/*
 * Loads one page of ap_ar_trans headers with trans_flag 235 and last_status 0 in the transfer date
 * range, each with its ap_ar_trans_detail rows, as APARTransaction objects added to dataList. The
 * two queries travel in one XML batch and are read back by position. The detail query is limited
 * to the page's documents through the shared paged subquery. No cash/bank, VAT, withholding-tax or
 * journal data is loaded for these documents.
 */
using System.Data;
using System.Text;
using MyLib;
using System.Collections;

namespace NorreRel.DataTransfer
{
    public class ARPaymentNotice:BaseDataProcess
    {
        public ARPaymentNotice()
        {
            processName = "ใบวางบิล";
        }

        public override void LoadPage(int page)
        {
            // Repeats the header page as a derived table. The detail query joins it on doc_no and
            // trans_flag, so only flag-235 detail rows of this page's documents come back. Keep it
            // identical to cmd5.
            string queryLimit = " join ( " +
                " select doc_no, trans_flag from ap_ar_trans " +
                " join erp_doc_format on erp_doc_format.code = ap_ar_trans.doc_format_code " +
                " where ap_ar_trans.trans_flag = 235 and last_status = 0 " + // 235-ใบวางบิล (ลูกหนี้)
                " and ap_ar_trans.doc_date between '" + transferOption.fromDate + "' and '" + transferOption.toDate + "' " + (DocTFilter ? " AND upper(erp_doc_format.form_code_5) = 'T' " : "") +
                addTransferFilterCommand(false) + 
                " order by doc_date, doc_no limit " + recordPerPage.ToString() + " offset " + offsetPage(page).ToString() + " ) as ap_ar_trans " +
                " on ap_ar_trans.doc_no = {0} and ap_ar_trans.trans_flag = {1} ";

            StringBuilder query = new StringBuilder();

            query.Append(MyLib._myGlobal._xmlHeader + "<node>");

            string cmd5 = "select ap_ar_trans.* from ap_ar_trans join erp_doc_format on erp_doc_format.code = ap_ar_trans.doc_format_code " +
                " where ap_ar_trans.trans_flag = 235 and last_status = 0 " + // 235-ใบวางบิล (ลูกหนี้)
                " and ap_ar_trans.doc_date between '" + transferOption.fromDate + "' and '" + transferOption.toDate + "' " + (DocTFilter ? " AND upper(erp_doc_format.form_code_5) = 'T' " : "") +
                addTransferFilterCommand(false) + 
                " order by ap_ar_trans.doc_date, ap_ar_trans.doc_no limit " + recordPerPage.ToString() + " offset " + offsetPage(page).ToString();
            query.Append(MyLib._myUtil._convertTextToXmlForQuery(cmd5));

            string cmd1detail = " select ap_ar_trans_detail.* from ap_ar_trans_detail " + string.Format(queryLimit, "ap_ar_trans_detail.doc_no", "ap_ar_trans_detail.trans_flag");
            query.Append(MyLib._myUtil._convertTextToXmlForQuery(cmd1detail));

            // The batch holds exactly two queries, so the results are index 0 for headers and
            // index 1 for detail.
            query.Append("</node>");

            ArrayList result = new _myFrameWork()._queryListGetData(_myGlobal._databaseName, query.ToString());


            if (result.Count > 0)
            {
                DataTable dtTrans = ((DataSet)result[0]).Tables[0];
                DataTable dtTransDetail = ((DataSet)result[1]).Tables[0];

                for (int loop = 0; loop < dtTrans.Rows.Count; loop++)
                {
                    DataRow dr = dtTrans.Rows[loop];
                    string doc_no = dr["doc_no"].ToString();
                    Transaction.APARTransaction doc = new Transaction.APARTransaction();
                    doc.LoadFromDataRow(dr);

                    // An empty detail table skips the lookup. Otherwise the matching rows,
                    // possibly none, are passed on.
                    if (dtTransDetail.Rows.Count > 0)
                    {
                        DataRow[] findRow = dtTransDetail.Select("doc_no = '" + doc_no + "' ");
                        doc.SetDataRowDetail(findRow);
                    }

                    dataList.Add(doc);
                }
            }
        }

        /// <summary>
        /// docNoList is inserted verbatim into IN (...). Only the flag and the transfer filter
        /// restrict the rows.
        /// </summary>
        public override string queryCheckTransferModeOption(string docNoList)
        {
            string cmd = " SELECT doc_no from ap_ar_trans where doc_no in (" + docNoList.ToString() + ") AND trans_flag = 235 " + addTransferFilterCommand(false);
            return cmd;

        }

        /// <summary>
        /// Counts the same headers the pages return, without limit or offset.
        /// </summary>
        protected override string DocCountQuery()
        {
            return "select count(ap_ar_trans.doc_no) from ap_ar_trans " +
                " join erp_doc_format on erp_doc_format.code = ap_ar_trans.doc_format_code " +
                " where ap_ar_trans.trans_flag = 235 " + // 235-ใบวางบิล (ลูกหนี้)
                " and last_status = 0 and ap_ar_trans.doc_date between '" + transferOption.fromDate + "' and '" + transferOption.toDate + "' " + (DocTFilter ? " AND upper(erp_doc_format.form_code_5) = 'T' " : "") +
                addTransferFilterCommand(false);
        }
    }
}
