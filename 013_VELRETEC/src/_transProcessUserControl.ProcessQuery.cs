/*
 * Builds the SQL text for a date range and returns it as a string array; nothing is executed here.
 * The array holds a header query, a line-detail query, and up to five dimension queries, in that
 * order. Document types come from one grid row matched by code or from every checked row of the
 * type grid. The document-number filter comes from the passed number or from the begin and end
 * fields of the condition screen. These choices become shared comma lists of trans flags and
 * quoted format codes that every query reuses, and each optional query's array position is written
 * to a ..TableIdx field during the call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using MyLib;

namespace VELRETEC
{
    public partial class _transProcessUserControl : UserControl
    {
        /// <summary>
        /// dateStart and dateStop are inserted verbatim after "between" and "and" in every query,
        /// so the caller must pass them already written as SQL date literals or expressions. A
        /// non-empty doc_format_code selects single-document mode: only the grid row with that code
        /// is used, doc_no becomes an exact match, and the screen's range is ignored. An empty
        /// doc_format_code uses every checked grid row and the screen's range. doc_no is read only
        /// in single-document mode.
        /// </summary>
        string[] _processQuery(string dateStart, string dateStop, string doc_format_code, string doc_no)
        {
            // Queries are collected in the order the caller reads them: headers at index 0, lines
            // at index 1, then the enabled dimension queries.
            List<string> _resultQuery = new List<string>();
            //-------------- build query ---------------//
            string _docNoFind = _conditionScreen._getDataStr(_g.d.gl_resource._doc_begin).Replace("'", "''");
            // Both range ends come from the condition screen with single quotes doubled, so a
            // value such as AB'1 is embedded as 'AB''1' inside a SQL literal. An empty field
            // counts as absent in the range logic below.
            string _docNoFindTo = _conditionScreen._getDataStr(_g.d.gl_resource._doc_end).Replace("'", "''");
            // Stays empty when no number filter applies. Otherwise it holds a clause starting with
            // " and doc_no", which is appended right after each date condition.
            string _whereDocNoIn = "";
            //-------------- build query ---------------//
            StringBuilder _transFlagQueryIn = new StringBuilder();
            // Holds the same flags as the list above, plus the ขายสินค้า flag whenever
            // ขายสินค้าและบริการ is selected. Only the line-detail queries use this wider list;
            // the header and dimension queries use the plain one.
            StringBuilder _transFlagQueryInIc = new StringBuilder();
            // Holds a comma list of single-quoted, upper-cased format codes, used as an in (...)
            // filter by the header and line queries. The dimension queries do not use it.
            StringBuilder _docFormatCodeIn = new StringBuilder();

            // A non-empty code means one document type is wanted, so its grid row is located
            // directly instead of walking the check column.
            if (doc_format_code.Length > 0)
            {
                // The search runs over the grid's code column. A result of -1 means no row has
                // that code, and then all three lists stay empty.
                int rowIndex = _transTypeGrid._findData(_transTypeGrid._findColumnByName(_g.d.erp_doc_format._code), doc_format_code);
                if (rowIndex != -1)
                {
                    // Upper-casing and quote doubling put the code in the same form as codes taken
                    // from the checked-row branch below.
                    string _docFormatCode = _transTypeGrid._cellGet(rowIndex, _g.d.erp_doc_format._code).ToString().ToUpper().Replace("'", "''");
                    // The upper-cased screen code decides the trans flag. A screen code with no
                    // flag comes back as ว่าง, and the whole row is skipped, so its format code is
                    // not added either.
                    _g.g._transControlTypeEnum _transFlag = _g.g._transFlagGlobal._transFlagByScreenCode(_transTypeGrid._cellGet(rowIndex, _g.d.erp_doc_format._screen_code).ToString().ToUpper());
                    if (_transFlag != _g.g._transControlTypeEnum.ว่าง)
                    {
                        // A comma goes before every entry except the first, so two selected types
                        // give x,y with no leading or trailing comma.
                        if (_transFlagQueryIn.Length > 0)
                        {
                            _transFlagQueryIn.Append(",");
                        }
                        _transFlagQueryIn.Append(_g.g._transFlagGlobal._transFlag(_transFlag).ToString());

                        if (_transFlagQueryInIc.Length > 0)
                        {
                            _transFlagQueryInIc.Append(",");
                        }
                        _transFlagQueryInIc.Append(_g.g._transFlagGlobal._transFlag(_transFlag).ToString());
                        // A ขายสินค้าและบริการ type also pulls in ขายสินค้า lines. For that type
                        // the detail list gets two flags while the header list gets one.
                        if (_transFlag == _g.g._transControlTypeEnum.ขายสินค้าและบริการ)
                        {
                            _transFlagQueryInIc.Append(",").Append(_g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.ขายสินค้า).ToString());
                        }

                        if (_docFormatCodeIn.Length > 0)
                        {
                            _docFormatCodeIn.Append(",");
                        }
                        // Each code is wrapped in single quotes because format codes are compared
                        // as text inside in (...).
                        _docFormatCodeIn.Append("'" + _docFormatCode + "'");
                    }
                }
            }
            else
            {
                // Every grid row is visited. A code repeated in the grid produces repeated list
                // entries, which does not change the result of an in (...) test.
                for (int _loop = 0; _loop < _transTypeGrid._rowData.Count; _loop++)
                {
                    // A row counts as selected only when its check column parses to exactly 1; any
                    // other value leaves it out.
                    if (MyLib._myGlobal._decimalPhase(_transTypeGrid._cellGet(_loop, _checkFieldName).ToString()) == 1)
                    {
                        string _docFormatCode = _transTypeGrid._cellGet(_loop, _g.d.erp_doc_format._code).ToString().ToUpper().Replace("'", "''");
                        _g.g._transControlTypeEnum _transFlag = _g.g._transFlagGlobal._transFlagByScreenCode(_transTypeGrid._cellGet(_loop, _g.d.erp_doc_format._screen_code).ToString().ToUpper());

                        // The list building here matches the single-row branch, so both modes
                        // produce lists of the same shape.
                        if (_transFlag != _g.g._transControlTypeEnum.ว่าง)
                        {
                            if (_transFlagQueryIn.Length > 0)
                            {
                                _transFlagQueryIn.Append(",");
                            }
                            _transFlagQueryIn.Append(_g.g._transFlagGlobal._transFlag(_transFlag).ToString());

                            if (_transFlagQueryInIc.Length > 0)
                            {
                                _transFlagQueryInIc.Append(",");
                            }
                            _transFlagQueryInIc.Append(_g.g._transFlagGlobal._transFlag(_transFlag).ToString());
                            if (_transFlag == _g.g._transControlTypeEnum.ขายสินค้าและบริการ)
                            {
                                _transFlagQueryInIc.Append(",").Append(_g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.ขายสินค้า).ToString());
                            }

                            if (_docFormatCodeIn.Length > 0)
                            {
                                _docFormatCodeIn.Append(",");
                            }
                            _docFormatCodeIn.Append("'" + _docFormatCode + "'");
                        }
                    }
                }
            }
            // The number filter follows the same mode switch as the type lists.
            if (doc_format_code.Length > 0)
            {
                // In single-document mode the passed doc_no is matched exactly after quote
                // doubling, and a null doc_no is treated as an empty string.
                _whereDocNoIn = " and doc_no='" + (doc_no ?? "").Replace("'", "''") + "' ";
            }
            else
            {
                // With neither end filled, no number filter is added and every document in the
                // date range qualifies.
                if (_docNoFind.Length != 0 || _docNoFindTo.Length != 0)
                {
                    // A single filled end is treated as an exact number rather than an open range.
                    // For example, only a begin value of AB001 gives doc_no='AB001'.
                    if (_docNoFind.Length != 0 && _docNoFindTo.Length == 0)
                    {
                        _whereDocNoIn = " and doc_no='" + _docNoFind + "'";
                    }
                    else if (_docNoFind.Length == 0 && _docNoFindTo.Length != 0)
                    {
                        _whereDocNoIn = " and doc_no='" + _docNoFindTo + "'";
                    }
                    else if (_docNoFind.Length != 0 && _docNoFindTo.Length != 0)
                    {
                        // With both ends filled the range is inclusive of each end.
                        _whereDocNoIn = " and doc_no between '" + _docNoFind + "' and '" + _docNoFindTo + "'";
                    }
                }
            }
            // --------------- build query  ----------- //
            string _vatField = " case when trans_flag = 19 then (select sum(vat_amount) from gl_journal_vat_buy where gl_journal_vat_buy.doc_no = cb_trans.doc_no and gl_journal_vat_buy.trans_flag = cb_trans.trans_flag and gl_journal_vat_buy.vat_type = 0)  when trans_flag = 239 then (select sum(amount) from gl_journal_vat_sale where gl_journal_vat_sale.doc_no = cb_trans.doc_no and gl_journal_vat_sale.trans_flag = cb_trans.trans_flag and gl_journal_vat_sale.vat_type = 0)  else 0 end ";
            // Like the plain VAT expression above, this chooses a source by trans_flag: 19 reads
            // gl_journal_vat_buy, 239 reads gl_journal_vat_sale, and any other flag gives 0. A row
            // is summed only when the VAT record it references through ref_vat_no and ref_doc_no
            // has vat_type 2 (buy) or 1 (sale). The inner lookup is a scalar subquery, so it must
            // match at most one record, and a missing record counts as vat_type 0 through
            // coalesce.
            string _vatNextField = " case when  trans_flag = 19 then  (select sum(vat_amount) from gl_journal_vat_buy as vatbuy  where vatbuy.doc_no = cb_trans.doc_no and vatbuy.trans_flag = cb_trans.trans_flag and coalesce((select vat_type from gl_journal_vat_buy where gl_journal_vat_buy.vat_doc_no = vatbuy.ref_vat_no and vatbuy.ref_doc_no = gl_journal_vat_buy.doc_no ), 0)=2) when trans_flag = 239 then  (select sum(amount) from gl_journal_vat_sale as vatsale  where vatsale.doc_no = cb_trans.doc_no and vatsale.trans_flag=cb_trans.trans_flag and coalesce((select vat_type from gl_journal_vat_sale where gl_journal_vat_sale.vat_number = vatsale.ref_vat_no and vatsale.ref_doc_no = gl_journal_vat_sale.doc_no ), 0)=1 )  else 0 end  ";
            // Only buy-side flag 19 contributes, summing its vat_type 1 rows; every other flag,
            // including 239, yields 0.
            string _vatNoReturnField = " case when  trans_flag = 19 then (select sum(vat_amount) from gl_journal_vat_buy as vatbuy where vatbuy.doc_no = cb_trans.doc_no and vatbuy.trans_flag = cb_trans.trans_flag and vatbuy.vat_type=1) else 0 end  ";
            // This is a template whose {0} is replaced by a column name. It reads that column from
            // the ap_ar_trans row with the same doc_no and trans_flag as the current cb_trans row.
            string _getFieldApArTrans = " (select {0} from ap_ar_trans where ap_ar_trans.doc_no = cb_trans.doc_no and ap_ar_trans.trans_flag = cb_trans.trans_flag ) ";
            // The cb_trans branch is limited to these two flags as well as the selected-flag list.
            // It returns rows only when 19 or 239 was among the selected types.
            string _cbTransFlag = "239,19";

            //CB_TRANS
            StringBuilder _cbTransQuery1 = new StringBuilder();
            // This is the first branch of the union, so its aliases name the result columns. The
            // other three branches must list the same number of columns in the same order, because
            // union all matches columns by position. Customer name comes from ap_supplier for
            // trans_type 1 or 4 or flag 260, from ar_customer for trans_type 2 or 5, and is null
            // otherwise. Remark, branch and the dimension codes come from the paired ap_ar_trans
            // row.
            _cbTransQuery1.Append("select 'cb' as trans,0 as vat_type,'' as tax_doc_no,(select  case when  trans_type in ( 1,4) or trans_flag in (260) then (select name_1 from ap_supplier where code = ap_ar_code ) else (case when trans_type in (2,5) then (select name_1 from ar_customer where code = ap_ar_code ) end) end ) as cust_name,ap_ar_code as cust_code,(select remark from ap_ar_trans where ap_ar_trans.doc_no = cb_trans.doc_no and ap_ar_trans.trans_flag = cb_trans.trans_flag) as remark,total_amount, 0 as service_amount,0  as total_value,0 as total_before_vat,0 as total_except_vat, " + _vatField + " as total_vat_value,0 as total_discount, cash_amount,total_tax_at_pay as tax_at_pay,0 as point_amount,coupon_amount as coupon_amount,card_amount,chq_amount,tranfer_amount,total_income_amount,petty_cash_amount, discount_amount, doc_no,doc_ref,doc_date,doc_time,doc_format_code ,trans_type,0 as inquiry_type,trans_flag,advance_amount,deposit_amount,card_amount as credit_card_amount,total_credit_charge as credit_card_charge, null::date as tax_doc_date,(select branch_code from ap_ar_trans where ap_ar_trans.doc_no = cb_trans.doc_no and ap_ar_trans.trans_flag = cb_trans.trans_flag) as " + _g.d.cb_trans._branch_code + ", " + String.Format(_getFieldApArTrans, _g.d.ap_ar_trans._department_code) + " as " + _g.d.ic_trans._department_code + ", " + String.Format(_getFieldApArTrans, _g.d.ap_ar_trans._project_code) + " as " + _g.d.ic_trans._project_code + ", " + String.Format(_getFieldApArTrans, _g.d.ap_ar_trans._allocate_code) + " as " + _g.d.ic_trans._allocate_code + "," + _vatNextField + " as vat_next, " + String.Format(_getFieldApArTrans, _g.d.ap_ar_trans._side_code) + " as " + _g.d.ic_trans._side_code + ", " + String.Format(_getFieldApArTrans, _g.d.ap_ar_trans._job_code) + " as " + _g.d.ic_trans._job_code + ", 0 as " + _g.d.ic_trans._total_cost + "," + _g.d.cb_trans._total_income_other + "," + _g.d.cb_trans._total_expense_other + "," + _vatNoReturnField + " as vat_no_return, (select lost_profit_exchange_amount from ap_ar_trans where ap_ar_trans.doc_no = cb_trans.doc_no and ap_ar_trans.trans_flag = cb_trans.trans_flag) as " + _g.d.ap_ar_trans._lost_profit_exchange_amount + ", " + _g.d.cb_trans._total_other_currency + ", " + _g.d.cb_trans._wallet_amount + ", " + _g.d.cb_trans._total_other_currency_charge + " from " + _g.d.cb_trans._table + "  where " + _g.d.cb_trans._doc_date + " between " + dateStart + " and " + dateStop + "  " + _whereDocNoIn + " and " + _g.d.cb_trans._trans_flag + " in (" + _transFlagQueryIn.ToString() + ") ");
            _cbTransQuery1.Append(" and " + _g.d.cb_trans._trans_flag + " in (" + _cbTransFlag + ") ");
            // Only rows whose format code is in the selected list remain; in single-document mode
            // that list holds one code.
            _cbTransQuery1.Append(" and " + _g.d.cb_trans._doc_format_code + " in (" + _docFormatCodeIn.ToString() + ") ");
            // Documents whose number already appears in gl_journal with trans_direct=1 are left
            // out. The match uses doc_no alone, so a journal entry with that number excludes the
            // document whatever its flag.
            _cbTransQuery1.Append(" and " + _g.d.cb_trans._doc_no + " not in (select " + _g.d.gl_journal._doc_no + " from " + _g.d.gl_journal._table + " where " + _g.d.gl_journal._table + "." + _g.d.gl_journal._trans_direct + "=1)");
            // The cancel check goes through the paired ap_ar_trans row. If no such row exists the
            // subquery yields null, and null=0 is not true, so that cb_trans document is dropped
            // as well.
            _cbTransQuery1.Append(" and (select coalesce(is_cancel, 0) from ap_ar_trans where ap_ar_trans.doc_no = cb_trans.doc_no and ap_ar_trans.trans_flag=cb_trans.trans_flag)=0 ");

            // IC_TRANS

            StringBuilder _icTransQuery1 = new StringBuilder();
            // The second branch reads ap_ar_trans headers but labels them 'ic'. It keeps identity
            // columns such as cust_code, doc_no, dates, flags and branch_code. Every amount is
            // filled with 0 and every text attribute with an empty string, so these rows list
            // documents without contributing amounts.
            _icTransQuery1.Append("select 'ic' as trans,0 as vat_type,'' as tax_doc_no,'' as cust_name, cust_code,'' as remark, 0 as total_amount, 0 as service_amount,0  as total_value,0 as total_before_vat,0 as total_except_vat, 0  as total_vat_value,0 as total_discount ");
            _icTransQuery1.Append(" , 0 as cash_amount,0 as tax_at_pay,0 as point_amount,0 as coupon_amount, 0 as card_amount, 0 as chq_amount, 0 as tranfer_amount, 0 as total_income_amount, 0 as petty_cash_amount ");
            _icTransQuery1.Append(" , 0 as discount_amount, doc_no,doc_ref,doc_date,doc_time,doc_format_code ,trans_type,0 as inquiry_type,trans_flag ");
            _icTransQuery1.Append(" , 0 as advance_amount, 0 as deposit_amount,  0 as  credit_card_amount,0 as credit_card_charge, null::date as tax_doc_date ");
            _icTransQuery1.Append(" , branch_code,'' as department_code, '' as project_code, '' as allocate_code ");
            _icTransQuery1.Append(" , 0 as vat_next, '' as side_code , '' as job_code, 0 as total_cost ");
            _icTransQuery1.Append(" , 0 as total_income_other, 0 as total_expense_other,  0 as  vat_no_return  ");
            _icTransQuery1.Append(", 0 as " + _g.d.ap_ar_trans._lost_profit_exchange_amount);
            _icTransQuery1.Append(", 0 as " + _g.d.cb_trans._total_other_currency);
            _icTransQuery1.Append(", 0 as " + _g.d.cb_trans._total_other_currency_charge);
            _icTransQuery1.Append(", 0 as " + _g.d.cb_trans._wallet_amount);
            _icTransQuery1.Append(" from " + _g.d.ap_ar_trans._table);
            _icTransQuery1.Append(" where ");
            // The number clause follows the date condition directly here, as in every query, which
            // is why it must begin with " and".
            _icTransQuery1.Append(_g.d.ap_ar_trans._doc_date + " between " + dateStart + " and " + dateStop + "  " + _whereDocNoIn);
            _icTransQuery1.Append(" and " + _g.d.ap_ar_trans._trans_flag + " in (" + _transFlagQueryIn.ToString() + ") ");
            // Besides being among the selected flags, a document must have flag 23 or 240, so this
            // branch stays empty unless one of those was selected.
            _icTransQuery1.Append(" and " + _g.d.ap_ar_trans._trans_flag + " in (23,240) ");
            _icTransQuery1.Append(" and " + _g.d.ap_ar_trans._doc_format_code + " in (" + _docFormatCodeIn.ToString() + ") ");
            _icTransQuery1.Append(" and " + _g.d.ap_ar_trans._doc_no + " not in (select " + _g.d.gl_journal._doc_no + " from " + _g.d.gl_journal._table + " where " + _g.d.gl_journal._table + "." + _g.d.gl_journal._trans_direct + "=1)");
            // is_cancel is read from ap_ar_trans itself here, and a null counts as not cancelled.
            _icTransQuery1.Append(" and  coalesce(is_cancel, 0) = 0 ");

            //IC_TRANS
            //CB_TRANS FIELD FOR IC_TRANS
            string _getIcTransCbTransFieldIc = "coalesce((select {0} from cb_trans where cb_trans.trans_flag=ic_trans.trans_flag and cb_trans.doc_no=ic_trans.doc_no),0)";
            // Two templates drive the ic_trans money columns. The one above reads a single
            // cb_trans column for the same flag and number; this one sums a cb_trans_detail column
            // over rows with doc_type 3. Both are wrapped in coalesce, so a document with no
            // matching cash-book rows gets 0 instead of null.
            string _transDetailIc = "coalesce((select coalesce(sum({0}),0) from cb_trans_detail where cb_trans_detail.trans_flag=ic_trans.trans_flag and cb_trans_detail.doc_no=ic_trans.doc_no and cb_trans_detail.doc_type=3),0)";
            // Each line substitutes a column name into the cb_trans template. For example,
            // cash_amount becomes coalesce((select cash_amount from cb_trans where ...),0).
            string _cashAmount = String.Format(_getIcTransCbTransFieldIc, "cash_amount");
            string _taxAmount = String.Format(_getIcTransCbTransFieldIc, "total_tax_at_pay");
            string _totalIncomeAmount = String.Format(_getIcTransCbTransFieldIc, "total_income_amount");
            string _pettyCashAmount = String.Format(_getIcTransCbTransFieldIc, "petty_cash_amount");
            string _depositAmount = String.Format(_getIcTransCbTransFieldIc, "deposit_amount");
            string _chqAmount = String.Format(_getIcTransCbTransFieldIc, "chq_amount");
            string _transferAmount = String.Format(_getIcTransCbTransFieldIc, "tranfer_amount");
            string _walletAmount = String.Format(_getIcTransCbTransFieldIc, _g.d.cb_trans._wallet_amount);
            string _discountAmount = String.Format(_getIcTransCbTransFieldIc, _g.d.cb_trans._discount_amount);
            //=== cb_trans_detail
            string _icTransCost = "(select sum(sum_of_cost) from ic_trans_detail where ic_trans_detail.doc_no = ic_trans.doc_no and ic_trans.trans_flag = ic_trans_detail.trans_flag) as " + _g.d.ic_trans._total_cost;
            // Card amount and charge come from the doc_type 3 detail rows through the summing
            // template.
            string _ccAmount = String.Format(_transDetailIc, "amount");
            string _ccCharge = String.Format(_transDetailIc, "charge");
            string _icTransTotalTransferOther = String.Format(_getIcTransCbTransFieldIc, _g.d.cb_trans._total_income_other);
            string _icTransTotalExpenseOther = String.Format(_getIcTransCbTransFieldIc, _g.d.cb_trans._total_expense_other);
            // Builds the vat_next column. For trans_type 2 with a flag other than 260 it sums
            // amount from gl_journal_vat_sale rows with vat_type 1; for everything else it sums
            // vat_amount from gl_journal_vat_buy rows with vat_type 2. The outer coalesce turns a
            // document with no matching VAT rows into 0.
            string _icTransNextVat = " coalesce((case when ic_trans.trans_type = 2 and ic_trans.trans_flag not in (260) then (select sum(coalesce(amount, 0)) from gl_journal_vat_sale where gl_journal_vat_sale.doc_no = ic_trans.doc_no and gl_journal_vat_sale.trans_flag = ic_trans.trans_flag and vat_type = 1) else (select sum(coalesce(vat_amount, 0)) from gl_journal_vat_buy where gl_journal_vat_buy.doc_no = ic_trans.doc_no and gl_journal_vat_buy.trans_flag = ic_trans.trans_flag and vat_type = 2 ) end), 0)  as vat_next ";
            // vat_no_return sums vat_type 1 rows of the buy table for any ic_trans document.
            // Without coalesce it is null when none exist.
            string _icTransVatNoReturn = " (select sum(coalesce(vat_amount, 0)) from gl_journal_vat_buy where gl_journal_vat_buy.doc_no = ic_trans.doc_no and gl_journal_vat_buy.trans_flag = ic_trans.trans_flag and vat_type = 1 ) as vat_no_return ";
            StringBuilder _icTransQuery2 = new StringBuilder();
            // This third branch holds the main ic_trans headers. Customer name uses the same
            // supplier or customer rule as the cb_trans branch. service_amount sums the
            // sum_amount_exclude_vat of item_type 1 lines and is 0 when there are none.
            _icTransQuery2.Append(" select 'ic' as trans,vat_type,tax_doc_no,(select case when  trans_type in ( 1,4) or trans_flag in (260) then (select name_1 from ap_supplier where code = cust_code ) else (case when trans_type in (2,5) then (select name_1 from ar_customer where code = cust_code ) end) end) as cust_name,cust_code as cust_code,remark as remark,total_amount, coalesce((select sum(sum_amount_exclude_vat) from ic_trans_detail where ic_trans_detail.doc_no = ic_trans.doc_no and ic_trans_detail.trans_flag = ic_trans.trans_flag and item_type = 1 ), 0) as service_amount,");
            // For vat_type 1, total_vat_value is subtracted, so 107 with total_vat_value 7 gives
            // 100. Other vat types pass total_value through unchanged.
            _icTransQuery2.Append("case when vat_type=0 then total_value when vat_type=1 then (total_value-total_vat_value) else total_value end as total_value,total_before_vat,total_except_vat,total_vat_value,");
            // The discount is scaled by the VAT rate only when vat_type is 1, total_before_vat is
            // positive and erp_option's discout_type is 1. For example, a discount of 10.7 at
            // vat_rate 7 becomes 10.7*100/107 = 10; every other case passes it through. The
            // erp_option lookup is scalar, so that table must hold a single row.
            _icTransQuery2.Append("case when vat_type=1 and total_before_vat > 0 and (select discout_type from erp_option ) = 1  then (total_discount*100/(100+vat_rate)) when vat_type=0 then total_discount else total_discount end as total_discount," + _cashAmount + " as cash_amount,");
            // advance_amount is scaled for vat_type 1 like the discount but without the erp_option
            // check, so 53.5 at rate 7 gives 50. Cash-book amounts come from the templates, so a
            // document without a cb_trans row shows 0 for each.
            _icTransQuery2.Append(_taxAmount + " as tax_at_pay,coalesce((select point_amount from cb_trans where cb_trans.trans_flag=ic_trans.trans_flag and cb_trans.doc_no=ic_trans.doc_no),0) as point_amount,coalesce((select coupon_amount from cb_trans where cb_trans.trans_flag=ic_trans.trans_flag and cb_trans.doc_no=ic_trans.doc_no),0) as coupon_amount,0 as card_amount, " + _chqAmount + " as chq_amount ," + _transferAmount + " as tranfer_amount ," + _totalIncomeAmount + " as total_income_amount," + _pettyCashAmount + " as petty_cash_amount," + _discountAmount + " as discount_amount,doc_no,doc_ref,doc_date,doc_time,doc_format_code,trans_type,inquiry_type as inquiry_type,trans_flag,case when vat_type=0 then advance_amount when vat_type=1 then (advance_amount*100/(100+vat_rate)) else advance_amount end as advance_amount," + _depositAmount + " as deposit_amount," + _ccAmount + " as credit_card_amount," + _ccCharge + " as credit_card_charge, " + _g.d.ic_trans._tax_doc_date + ", " + _g.d.ic_trans._branch_code + "," + _g.d.ic_trans._department_code + "," + _g.d.ic_trans._project_code + "," + _g.d.ic_trans._allocate_code + "," + _icTransNextVat + ", " + _g.d.ic_trans._side_code + ", " + _g.d.ic_trans._job_code + "," + _icTransCost + "," + _icTransTotalTransferOther + " as " + _g.d.cb_trans._total_income_other + "," + _icTransTotalExpenseOther + " as " + _g.d.cb_trans._total_expense_other + "," + _icTransVatNoReturn + ", " + _g.d.ic_trans._lost_profit_exchange_amount + " as " + _g.d.ap_ar_trans._lost_profit_exchange_amount + ", (" + String.Format(_getIcTransCbTransFieldIc, _g.d.cb_trans._total_other_currency) + ") as " + _g.d.cb_trans._total_other_currency + "," + _walletAmount + " as " + _g.d.cb_trans._wallet_amount + ", (" + String.Format(_getIcTransCbTransFieldIc, _g.d.cb_trans._total_other_currency_charge) + ") as " + _g.d.cb_trans._total_other_currency_charge + " from " + _g.d.ic_trans._table + " where " + _g.d.ic_trans._doc_date + " between " + dateStart + " and " + dateStop + "  " + _whereDocNoIn + " and " + _g.d.ic_trans._trans_flag + " in (" + _transFlagQueryIn.ToString() + ") ");
            _icTransQuery2.Append(" and " + _g.d.ic_trans._doc_format_code + " in (" + _docFormatCodeIn.ToString() + ") ");
            // The journal exclusion is the same as in the other header branches, matched on doc_no
            // alone.
            _icTransQuery2.Append(" and " + _g.d.ic_trans._doc_no + " not in (select " + _g.d.gl_journal._doc_no + " from " + _g.d.gl_journal._table + " where " + _g.d.gl_journal._table + "." + _g.d.gl_journal._trans_direct + "=1) ");
            _icTransQuery2.Append(" and coalesce(" + _g.d.ic_trans._is_cancel + ", 0)=0 ");
            // Rows flagged with is_doc_copy are left out too, and a null counts as not a copy.
            _icTransQuery2.Append(" and coalesce(is_doc_copy , 0)= 0 ");
            // AS_TRANS
            //CB_TRANS FIELD FOR AS_TRANS
            StringBuilder _asTransQuery = new StringBuilder();
            // This template reads one cb_trans column for the as_trans document. Unlike the
            // ic_trans template it has no coalesce, so its values are null when no cb_trans row
            // exists.
            string _getFieldAsTrans = "(select {0} from cb_trans where cb_trans.doc_no = as_trans.doc_no and cb_trans.trans_flag=as_trans.trans_flag)";
            // This fourth branch holds as_trans headers with the single สัญญา flag, filtered by
            // the format-code list but not by the selected-flag list. Customer name is looked up
            // only in ar_customer. For vat_type 1, total_value is divided back by the rate instead
            // of having VAT subtracted, so 107 at vat_rate 7 gives 100. The discount is scaled
            // without the erp_option check. service_amount sums price_default and total_cost sums
            // average_cost over the as_trans_detail lines.
            _asTransQuery.Append(" select  'as' as trans, vat_type, tax_doc_no , (select name_1 from ar_customer where code = cust_code ) as cust_name, cust_code, remark, total_amount, (select sum(" + _g.d.as_trans_detail._price_default + ") from " + _g.d.as_trans_detail._table + " where as_trans_detail.doc_no = as_trans.doc_no and as_trans.trans_flag = as_trans_detail.trans_flag) as service_amount,case when vat_type=0 then total_value when vat_type=1 then (total_value*100/(100+vat_rate)) else total_value end as total_value,total_before_vat,total_except_vat,total_vat_value,case when vat_type=1 and total_before_vat > 0  then (total_discount*100/(100+vat_rate)) when vat_type=0 then total_discount else total_discount end as total_discount," + String.Format(_getFieldAsTrans, _g.d.cb_trans._cash_amount) + " as cash_amount , 0 as tax_at_pay," + String.Format(_getFieldAsTrans, _g.d.cb_trans._point_amount) + " as point_amount ," + String.Format(_getFieldAsTrans, _g.d.cb_trans._coupon_amount) + " as coupon_amount ,0 as card_amount ," + String.Format(_getFieldAsTrans, _g.d.cb_trans._chq_amount) + " as chq_amount ," + String.Format(_getFieldAsTrans, _g.d.cb_trans._tranfer_amount) + " as tranfer_amount ," + String.Format(_getFieldAsTrans, _g.d.cb_trans._total_income_amount) + " as total_income_amount ," + String.Format(_getFieldAsTrans, _g.d.cb_trans._petty_cash_amount) + " as petty_cash_amount ," + String.Format(_getFieldAsTrans, _g.d.cb_trans._discount_amount) + " as discount_amount ,doc_no,doc_ref,doc_date,doc_time,doc_format_code,trans_type,inquiry_type as inquiry_type,trans_flag,case when vat_type=0 then advance_amount when vat_type=1 then (advance_amount*100/(100+vat_rate)) else advance_amount end as advance_amount," + String.Format(_getFieldAsTrans, _g.d.cb_trans._deposit_amount) + " as deposit_amount,coalesce((select coalesce(sum(amount),0) from cb_trans_detail where cb_trans_detail.trans_flag=as_trans.trans_flag and cb_trans_detail.doc_no=as_trans.doc_no and cb_trans_detail.doc_type=3),0) as credit_card_amount,coalesce((select coalesce(sum(charge),0) from cb_trans_detail where cb_trans_detail.trans_flag=as_trans.trans_flag and cb_trans_detail.doc_no=as_trans.doc_no and cb_trans_detail.doc_type=3),0) as credit_card_charge, " + _g.d.ic_trans._tax_doc_date + ", " + _g.d.ic_trans._branch_code + "," + _g.d.ic_trans._department_code + "," + _g.d.ic_trans._project_code + "," + _g.d.ic_trans._allocate_code + ", 0 as vat_next, " + _g.d.ic_trans._side_code + ", " + _g.d.ic_trans._job_code + ", (select sum(" + _g.d.as_trans_detail._average_cost + ") from " + _g.d.as_trans_detail._table + " where as_trans_detail.doc_no = as_trans.doc_no and as_trans.trans_flag = as_trans_detail.trans_flag) as " + _g.d.ic_trans._total_cost + "," + String.Format(_getFieldAsTrans, _g.d.cb_trans._total_income_other) + " as " + _g.d.cb_trans._total_income_other + "," + String.Format(_getFieldAsTrans, _g.d.cb_trans._total_expense_other) + " as " + _g.d.cb_trans._total_expense_other + ", 0 as vat_no_return , 0 as " + _g.d.ap_ar_trans._lost_profit_exchange_amount + ", (" + String.Format(_getFieldAsTrans, _g.d.cb_trans._total_other_currency) + ") as " + _g.d.cb_trans._total_other_currency + "," + String.Format(_getFieldAsTrans, _g.d.cb_trans._wallet_amount) + " as  " + _g.d.cb_trans._wallet_amount + ", (" + String.Format(_getFieldAsTrans, _g.d.cb_trans._total_other_currency_charge) + ") as " + _g.d.cb_trans._total_other_currency_charge + " from " + _g.d.as_trans._table + " where " + _g.d.as_trans._doc_date + " between " + dateStart + " and " + dateStop + "  " + _whereDocNoIn + "and  trans_flag = " + _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.สัญญา) + " and " + _g.d.ic_trans._doc_format_code + " in (" + _docFormatCodeIn.ToString() + ") ");
            // Here the journal check also requires the same trans_flag, so a journal entry with
            // the same number under another flag does not exclude the document.
            _asTransQuery.Append($" and not exists (select {_g.d.gl_journal._doc_no}  from {_g.d.gl_journal._table} where {_g.d.gl_journal._table}.{_g.d.gl_journal._trans_direct}=1 and gl_journal.doc_no = as_trans.doc_no and gl_journal.trans_flag = as_trans.trans_flag ) ");
            _asTransQuery.Append(" and coalesce(" + _g.d.as_trans._is_cancel + ", 0)=0 ");
            _asTransQuery.Append(" and coalesce(is_doc_copy , 0)= 0 ");
            // The four branches are joined into one query. The trailing order by applies to the
            // combined result, sorting all headers by doc_date and then doc_time.
            _resultQuery.Add(_cbTransQuery1.ToString() + " union all " + _icTransQuery1.ToString() + " union all " + _icTransQuery2.ToString() + " union all " + _asTransQuery.ToString() + " order by " + _g.d.as_trans._doc_date + "," + _g.d.as_trans._doc_time);
            //ic_trans_detail
            StringBuilder _icTransDetailQuery = new StringBuilder();
            // The first line branch reads ic_trans_detail rows filtered by the wider flag list.
            // item_type comes from ic_inventory and is 0 for an unknown item. The cheque bank
            // reference matches cb_chq_list on cheque number, doc_ref and ref_row, requiring
            // trans_type 2 for chq_type 1 and 1 otherwise; the card reference requires chq_type 3.
            // For the four listed flags, last_flag is the trans_flag of the latest line from
            // another, earlier-day document whose chq_number equals this item_code. The
            // _getTopAndLimitOneRecord pair wraps that subquery to keep one row.
            _icTransDetailQuery.Append(" select coalesce((select item_type from ic_inventory where ic_inventory.code=item_code),0) as item_type, 0 as charge , '' as trans_number ,coalesce(item_code,'') as item_code , coalesce(item_code,'') as pass_book_code, coalesce(doc_no,'') as doc_no , price, sum_amount as amount, sum_of_cost, sum_amount, sum_amount_exclude_vat, trans_type, trans_flag, 0 as doc_type,coalesce((select bank_code from cb_chq_list where cb_chq_list.chq_number=ic_trans_detail.chq_number and cb_chq_list.doc_ref = ic_trans_detail.doc_ref and (ic_trans_detail.trans_type = (case when chq_type = 1 then 2 else 1 end)) and coalesce(cb_chq_list.doc_line_number, 0) = coalesce(ic_trans_detail.ref_row, 0) ),'') as chq_bank_ref,coalesce((select credit_card_type from cb_chq_list where cb_chq_list.chq_number=ic_trans_detail.chq_number and cb_chq_list.doc_ref = ic_trans_detail.doc_ref and cb_chq_list.chq_type = 3 and coalesce(cb_chq_list.doc_line_number, 0) = coalesce(ic_trans_detail.ref_row, 0) ),'') as credit_card_ref,remark,transfer_amount,fee_amount, case when trans_flag in (" + _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.เปิดบัญชีซื้อ_หน้าต่าง_6) + "," + _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.เปิดบัญชีขาย_หน้าต่าง_6) + "," + _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.ขายฝากสินค้า) + "," + _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.รับคืนสินค้า) + ") then  coalesce((select " + _myGlobal._getTopAndLimitOneRecord()[0] + " trans_flag from ic_trans_detail as x where x.chq_number = ic_trans_detail.item_code  and x.doc_no <> ic_trans_detail.doc_no and date(x.doc_date  || ' ' || x.doc_time) < date (ic_trans_detail.doc_date || ' ' ||  ic_trans_detail.doc_time) order by doc_date desc, doc_time desc " + _myGlobal._getTopAndLimitOneRecord()[1] + " ), 0) else 0 end as last_flag, line_number,branch_code ," + _g.d.ic_trans_detail._profit_lost_cost_amount + ", 0 as lost_profit_exchange_amount , " + _g.d.ic_trans_detail._sum_amount_2 + " from ic_trans_detail where " + _g.d.ic_trans_detail._doc_date + " between " + dateStart + " and " + dateStop + "  " + _whereDocNoIn + " and " + _g.d.ic_trans_detail._trans_flag + " in (" + _transFlagQueryInIc.ToString() + ")   ");
            // Lines carry no format code, so it is read from the ic_trans header with the same
            // date, flag and number. A line without such a header gets null and is dropped.
            _icTransDetailQuery.Append(" and (select doc_format_code from ic_trans where ic_trans.doc_date = ic_trans_detail.doc_date and ic_trans.trans_flag = ic_trans_detail.trans_flag and ic_trans.doc_no = ic_trans_detail.doc_no)  in (" + _docFormatCodeIn.ToString() + ") ");
            _icTransDetailQuery.Append(" union all ");
            // The second branch reads cb_trans_detail payment rows, tagged item_type 9999 so they
            // differ from inventory lines. price is the amount only for doc_type 1, 2 or 4, and
            // pass_book_code takes trans_number except for doc_type 0 and 2. The three unnamed 0
            // columns fill the transfer_amount, fee_amount and last_flag positions.
            _icTransDetailQuery.Append("select 9999 as item_type,charge,coalesce(trans_number,'') as trans_number,'' as item_code,case when doc_type in (0,2) then pass_book_code else trans_number end as pass_book_code,coalesce(doc_no,'') as doc_no ,case when doc_type in (1,2,4) then amount else 0 end as price,amount,0 as sum_of_cost, sum_amount, 0 as sum_amount_exclude_vat, trans_type,trans_flag, doc_type,bank_code as chq_bank_ref,credit_card_type as credit_card_ref,remark,0,0,0, line_number, '' as branch_code, 0 as " + _g.d.ic_trans_detail._profit_lost_cost_amount + ",lost_profit_exchange_amount," + _g.d.cb_trans_detail._sum_amount_2 + " from cb_trans_detail where " + _g.d.ic_trans_detail._doc_date + " between " + dateStart + " and " + dateStop + "  " + _whereDocNoIn + " and " + _g.d.ic_trans_detail._trans_flag + " in (" + _transFlagQueryInIc.ToString() + ")   ");
            // These payment rows are kept when their ic_trans header carries a selected format
            // code.
            _icTransDetailQuery.Append(" and (select doc_format_code from ic_trans where ic_trans.doc_date = cb_trans_detail.doc_date and ic_trans.trans_flag = cb_trans_detail.trans_flag and ic_trans.doc_no = cb_trans_detail.doc_no)  in (" + _docFormatCodeIn.ToString() + ") ");
            _icTransDetailQuery.Append(" union all ");
            // The third branch repeats the cb_trans_detail select, but its format filter goes
            // through ap_ar_trans instead, picking up payment rows of ap_ar_trans documents. A row
            // whose keys match headers in both tables under a selected format is returned once by
            // each branch.
            _icTransDetailQuery.Append("select 9999 as item_type,charge,coalesce(trans_number,'') as trans_number,'' as item_code,case when doc_type in (0,2) then pass_book_code else trans_number end as pass_book_code,coalesce(doc_no,'') as doc_no ,case when doc_type in (1,2,4) then amount else 0 end as price,amount,0 as sum_of_cost, sum_amount, 0 as sum_amount_exclude_vat, trans_type,trans_flag, doc_type,bank_code as chq_bank_ref,credit_card_type as credit_card_ref,remark,0,0,0, line_number, '' as branch_code, 0 as " + _g.d.ic_trans_detail._profit_lost_cost_amount + ",lost_profit_exchange_amount," + _g.d.cb_trans_detail._sum_amount_2 + " from cb_trans_detail where " + _g.d.ic_trans_detail._doc_date + " between " + dateStart + " and " + dateStop + "  " + _whereDocNoIn + " and " + _g.d.ic_trans_detail._trans_flag + " in (" + _transFlagQueryInIc.ToString() + ")   ");
            _icTransDetailQuery.Append(" and (select doc_format_code from ap_ar_trans where ap_ar_trans.doc_date = cb_trans_detail.doc_date and ap_ar_trans.trans_flag = cb_trans_detail.trans_flag and ap_ar_trans.doc_no = cb_trans_detail.doc_no)  in (" + _docFormatCodeIn.ToString() + ") ");
            // Cheque and card references are empty and last_flag is 0 for these lines, because
            // this branch has no cheque lookups.
            StringBuilder _asTransDetailQuery = new StringBuilder();
            // Asset-contract lines reuse the detail column layout. price_default fills charge and
            // average_cost fills sum_of_cost. Their format code is read from their own header.
            _asTransDetailQuery.Append(" select coalesce((select item_type from ic_inventory where ic_inventory.code=item_code),0) as item_type, price_default as charge , '' as trans_number ,coalesce(item_code,'') as item_code , coalesce(item_code,'') as pass_book_code, coalesce(doc_no,'') as doc_no , price, sum_amount as amount, average_cost as sum_of_cost, sum_amount, sum_amount_exclude_vat, trans_type, trans_flag, 0 as doc_type, '' as chq_bank_ref, '' as credit_card_ref,remark,transfer_amount,fee_amount, 0 as last_flag, line_number, branch_code ," + _g.d.ic_trans_detail._profit_lost_cost_amount + ", 0 as lost_profit_exchange_amount , 0 as sum_amount_2  from " + _g.d.as_trans_detail._table + " where " + _g.d.as_trans_detail._doc_date + " between " + dateStart + " and " + dateStop + "  " + _whereDocNoIn + " and " + _g.d.as_trans_detail._trans_flag + " in (" + _transFlagQueryInIc.ToString() + ") and (select doc_format_code from as_trans where as_trans.doc_date = as_trans_detail.doc_date and as_trans.trans_flag = as_trans_detail.trans_flag and as_trans.doc_no = as_trans_detail.doc_no)  in (" + _docFormatCodeIn.ToString() + ") ");
            // The appended select starts with a space, so " union all" needs no trailing one.
            _icTransDetailQuery.Append(" union all" + _asTransDetailQuery.ToString());
            // Sorting by doc_no covers all four branches, so rows of one document come together.
            // This clause does not fix the order within a document.
            _icTransDetailQuery.Append(" order by " + _g.d.ic_trans_detail._doc_no);
            // The line query always sits at index 1, directly after the header query.
            _resultQuery.Add(_icTransDetailQuery.ToString());
            //รายละเอียดแผนก
            if (_g.g._companyProfile._use_department == 1)
            {
                // The index is taken before the Add, so it equals the position the new query will
                // occupy. For example, with departments off and projects on, the project query
                // lands at 2. When a company flag is not 1, its index field is left untouched and
                // keeps whatever value it had.
                _transDepartmentTableIdx = _resultQuery.Count;
                StringBuilder _icTransDetailDepartmentQuery = new StringBuilder();
                // Each dimension query returns every column of its split table, plus the code as
                // code and its name from the list table (null if unlisted). It filters by date,
                // document number and the plain flag list, but not by format code.
                _icTransDetailDepartmentQuery.Append("select * , department_code as code  , (select name_1 from erp_department_list where erp_department_list.code = ic_trans_detail_department.department_code) as name  from " + _g.d.ic_trans_detail_department._table + " where doc_date between " + dateStart + " and " + dateStop + "  " + _whereDocNoIn + " and " + _g.d.ic_trans_detail_department._trans_flag + " in (" + _transFlagQueryIn.ToString() + ")");
                _resultQuery.Add(_icTransDetailDepartmentQuery.ToString());
            }
            //รายละเอียดโปรเจ็ต
            if (_g.g._companyProfile._use_project == 1)
            {
                // The project query follows the same pattern, with names taken from
                // erp_project_list.
                _transProjectTableIdx = _resultQuery.Count;
                StringBuilder _icTransDetailProjectQuery = new StringBuilder();
                _icTransDetailProjectQuery.Append("select * , project_code as code  , (select name_1 from erp_project_list where erp_project_list.code = ic_trans_detail_project.project_code) as name  from " + _g.d.ic_trans_detail_project._table + " where doc_date between " + dateStart + " and " + dateStop + "  " + _whereDocNoIn + " and " + _g.d.ic_trans_detail_project._trans_flag + " in (" + _transFlagQueryIn.ToString() + ")");
                _resultQuery.Add(_icTransDetailProjectQuery.ToString());
            }
            //รายละเอียดเครื่องจักร
            if (_g.g._companyProfile._use_allocate == 1)
            {
                // The allocate query follows the same pattern, with names taken from
                // erp_allocate_list.
                _transAllocateTableIdx = _resultQuery.Count;
                StringBuilder _icTransDetailAllocateQuery = new StringBuilder();
                _icTransDetailAllocateQuery.Append("select * , allocate_code as code  , (select name_1 from erp_allocate_list where erp_allocate_list.code = ic_trans_detail_allocate.allocate_code) as name  from " + _g.d.ic_trans_detail_allocate._table + " where doc_date between " + dateStart + " and " + dateStop + "  " + _whereDocNoIn + " and " + _g.d.ic_trans_detail_allocate._trans_flag + " in (" + _transFlagQueryIn.ToString() + ")");
                _resultQuery.Add(_icTransDetailAllocateQuery.ToString());
            }
            //รายละเอียดไซต์งาน
            if (_g.g._companyProfile._use_unit == 1)
            {
                // This query is controlled by _use_unit, and its site_code names come from
                // erp_side_list.
                _transSiteTableIdx = _resultQuery.Count;
                StringBuilder _icTransDetailSiteQuery = new StringBuilder();
                _icTransDetailSiteQuery.Append("select * , site_code as code , (select name_1 from erp_side_list where erp_side_list.code = ic_trans_detail_site.site_code) as name  from " + _g.d.ic_trans_detail_site._table + " where doc_date between " + dateStart + " and " + dateStop + "  " + _whereDocNoIn + " and " + _g.d.ic_trans_detail_site._trans_flag + " in (" + _transFlagQueryIn.ToString() + ")");
                _resultQuery.Add(_icTransDetailSiteQuery.ToString());
            }
            //รายละเอียดสายงาน
            if (_g.g._companyProfile._use_job == 1)
            {
                // Jobs are added last, so with all five dimensions enabled they occupy indices 2
                // through 6.
                _transJobsTableIdx = _resultQuery.Count;
                StringBuilder _icTransDetailJobsQuery = new StringBuilder();
                _icTransDetailJobsQuery.Append("select * , job_code as code , (select name_1 from erp_job_list where erp_job_list.code = ic_trans_detail_jobs.job_code) as name  from " + _g.d.ic_trans_detail_jobs._table + " where doc_date between " + dateStart + " and " + dateStop + "  " + _whereDocNoIn + " and " + _g.d.ic_trans_detail_jobs._trans_flag + " in (" + _transFlagQueryIn.ToString() + ")");
                _resultQuery.Add(_icTransDetailJobsQuery.ToString());
            }
            // The array holds between 2 and 7 queries depending on the company settings, which is
            // why the recorded indices locate the optional queries.
            return _resultQuery.ToArray();
        }
    }
}
