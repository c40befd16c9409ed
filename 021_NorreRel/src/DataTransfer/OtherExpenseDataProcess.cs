/*
 * Loads one page of documents with trans flag 260 and last status 0 in the transfer date range.
 * Along with each document it loads item lines, purchase VAT rows, cb_trans payments and their
 * details, gl_wht_list withholding-tax rows with their detail lines, and journal rows. The seven
 * per-document queries and the journal query travel in one XML batch, and LoadPage reads the
 * returned DataSets by their append position. Each master row becomes an InventoryTransaction
 * carrying the child rows that share its doc number.
 */
using System.Collections;
using System.Linq;
using System.Text;
using System.Data;
using System.Windows.Forms;
using MyLib;
using NorreRel.Transaction;
namespace NorreRel.DataTransfer
{
    /// <summary>
    /// กระบวนการค่าใช้จ่ายอื่นๆ
    /// </summary>
    public class OtherExpenseDataProcess : BaseDataProcess
    {
        public OtherExpenseDataProcess()
        {
            processName = "ค่าใช้จ่ายอื่น ๆ";
        }

        public override void LoadPage(int page)
        {
            
            // The page subquery's filters, ordering, limit and offset must stay identical to the
            // master query, so every child query below joins only to documents on this page.
            // BETWEEN includes both end dates. The date strings are quoted as given, so they must
            // already be in a form the database accepts.
            string _joinQueryData = " join (" +
                "  select doc_no, trans_flag from ic_trans " +
                " join erp_doc_format on erp_doc_format.code = ic_trans.doc_format_code " +
                " where ic_trans.trans_flag = 260 and last_status = 0" +
                " and ic_trans.doc_date between '" + transferOption.fromDate + "' and '" + transferOption.toDate + "' " +
                 (DocTFilter ? " AND upper(erp_doc_format.form_code_5) = 'T' " : "") +
                this.addTransferFilterCommand(false) +
                " order by doc_date, doc_no limit " + recordPerPage.ToString() + " offset " + this.offsetPage(page).ToString() + " ) as ic_trans on ic_trans.doc_no = {0} and ic_trans.trans_flag = {1} ";

            System.Text.StringBuilder _query = new System.Text.StringBuilder();
            _query.Append(_myGlobal._xmlHeader + "<node>");

            // Data master.
            string _getMaster =
                "select ic_trans.* from ic_trans " +
                " join erp_doc_format on erp_doc_format.code = ic_trans.doc_format_code " +
                " where ic_trans.trans_flag = 260 and last_status = 0" +
                " and ic_trans.doc_date between '" + transferOption.fromDate + "' and '" + transferOption.toDate + "' " +
                 (DocTFilter ? " AND upper(erp_doc_format.form_code_5) = 'T' " : "") +
                this.addTransferFilterCommand(false) +
                " order by ic_trans.doc_date, ic_trans.doc_no limit " + recordPerPage.ToString() + " offset " + this.offsetPage(page).ToString();
            // Result positions follow the append order: 0 master, 1 detail, 2 VAT, 3 cb_trans, 4
            // cb_trans_detail, 5 gl_wht_list, 6 gl_wht_list_detail.
            _query.Append(_myUtil._convertTextToXmlForQuery(_getMaster));


            string _getDetail =
                " select ic_trans_detail.* from ic_trans_detail " + string.Format(_joinQueryData, "ic_trans_detail.doc_no", "ic_trans_detail.trans_flag");
            _query.Append(_myUtil._convertTextToXmlForQuery(_getDetail));

            string _getVatBuyMaster =
                " select gl_journal_vat_buy.* from gl_journal_vat_buy " + string.Format(_joinQueryData, "gl_journal_vat_buy.doc_no", "gl_journal_vat_buy.trans_flag");
            _query.Append(_myUtil._convertTextToXmlForQuery(_getVatBuyMaster));

            string _getCbTrans =
                " select cb_trans.* from cb_trans " + string.Format(_joinQueryData, "cb_trans.doc_no", "cb_trans.trans_flag");
            _query.Append(_myUtil._convertTextToXmlForQuery(_getCbTrans));

            string _getCbTransDetail =
                " select cb_trans_detail.* from cb_trans_detail " + string.Format(_joinQueryData, "cb_trans_detail.doc_no", "cb_trans_detail.trans_flag");
            _query.Append(_myUtil._convertTextToXmlForQuery(_getCbTransDetail));

            // Both withholding-tax tables are limited by the page subquery, so their detail rows
            // cover only this page's documents.
            string _getWhtTransDetail =
                " select gl_wht_list.* from gl_wht_list " + string.Format(_joinQueryData, "gl_wht_list.doc_no", "gl_wht_list.trans_flag");
            _query.Append(_myUtil._convertTextToXmlForQuery(_getWhtTransDetail));

            string _getWhtTransDetailDetail =
                " select gl_wht_list_detail.* from gl_wht_list_detail " + string.Format(_joinQueryData, "gl_wht_list_detail.doc_no", "gl_wht_list_detail.trans_flag");
            _query.Append(_myUtil._convertTextToXmlForQuery(_getWhtTransDetailDetail));

            // Appended last, so the journal sets come after all seven per-document result sets.
            _query.Append(JournalTransaction.QueryLoadJournalPage("ic_trans", transferOption.fromDate, transferOption.toDate, addTransferFilterCommand(false), "260", recordPerPage, offsetPage(page), this.DocTFilter, "T"));

            _query.Append("</node>");

            ArrayList _result = new _myFrameWork()._queryListGetData(_myGlobal._databaseName, _query.ToString());
            if (_result.Count > 0)
            {
                DataTable _itemMaster = ((DataSet)_result[0]).Tables[0];
                DataTable _itemDetail = ((DataSet)_result[1]).Tables[0];
                DataTable _itemVatBuyDetail = ((DataSet)_result[2]).Tables[0];
                DataTable _itemPayment = ((DataSet)_result[3]).Tables[0];
                DataTable _itemPaymentDetail = ((DataSet)_result[4]).Tables[0];
                DataTable _itemWhtTransDetail = ((DataSet)_result[5]).Tables[0];
                DataTable _itemWhtTransDetailDetail = ((DataSet)_result[6]).Tables[0];
                // 6 is the index of the gl_wht_list_detail set, the last result before the journal
                // sets. Adding a query before the journal query means raising it.
                DataJournal _dataJournal = new DataJournal(_result, 6);
                for (int i = 0; i < _itemMaster.Rows.Count; i++)
                {
                    DataRow _row = _itemMaster.Rows[i];
                    string _docNo = _row["doc_no"].ToString();
                    InventoryTransaction _inventoryTransaction = new InventoryTransaction();
                    _inventoryTransaction.LoadFromDataRow(_row);
                    // Each child table is filtered by this doc number. A setter is skipped only
                    // when its whole table is empty, so it may still receive an empty array.
                    if (_itemDetail.Rows.Count > 0)
                    {
                        DataRow[] _rowDetail = _itemDetail.Select("doc_no = '" + _docNo + "' ");
                        _inventoryTransaction.SetDataRowDetail(_rowDetail);
                    }
                    if (_itemVatBuyDetail.Rows.Count > 0)
                    {
                        DataRow[] _rowVatBuyDetail = _itemVatBuyDetail.Select("doc_no = '" + _docNo + "' ");
                        _inventoryTransaction.SetDataRowVatBuy(_rowVatBuyDetail);
                    }
                    if (_itemPayment.Rows.Count > 0)
                    {
                        DataRow[] _rowPayment = _itemPayment.Select("doc_no = '" + _docNo + "' ");
                        _inventoryTransaction.SetPayment(_rowPayment);
                    }
                    if (_itemPaymentDetail.Rows.Count > 0)
                    {
                        _inventoryTransaction.SetPaymentDetail(_itemPaymentDetail, _docNo);
                    }
                    // Withholding tax is set only when this document has gl_wht_list rows. The
                    // gl_wht_list_detail table is passed whole, together with the doc number,
                    // rather than pre-filtered.
                    if (_itemWhtTransDetail.Rows.Count > 0)
                    {
                        DataRow[] _rowWhtTrans = _itemWhtTransDetail.Select("doc_no = '" + _docNo + "' ");
                        if (_rowWhtTrans.Length != 0)
                        {
                            _inventoryTransaction.SetWithHoldingTaxData(_rowWhtTrans, _itemWhtTransDetailDetail, _docNo);
                        }
                    }
                    // Journal rows are looked up by doc number and flag 260.
                    _inventoryTransaction.journal = _dataJournal.getDocNo(_docNo, 260);

                    this.dataList.Add(_inventoryTransaction);
                }
            }
        }

        public override string queryCheckTransferModeOption(string docNoList)
        {
            // docNoList is placed unchanged inside IN (...), for example 'E1','E2'.
            return " SELECT doc_no from ic_trans where doc_no in (" + docNoList.ToString() + ") AND trans_flag = 260 " + this.addTransferFilterCommand(false);
        }

        protected override string DocCountQuery()
        {
            // Uses the same filters as the master query without paging, so it counts every
            // document LoadPage can return over all pages.
            return "select count(ic_trans.doc_no) from ic_trans " +
                " join erp_doc_format on erp_doc_format.code = ic_trans.doc_format_code " +
                " where ic_trans.trans_flag = 260" +
                " and last_status = 0 and ic_trans.doc_date between '" + transferOption.fromDate + "' and '" + transferOption.toDate + "' " +
                 (DocTFilter ? " AND upper(erp_doc_format.form_code_5) = 'T' " : "") +
                this.addTransferFilterCommand(false);
        }
    }
}
