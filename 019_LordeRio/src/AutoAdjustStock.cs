/*
 * Turns stock-count documents into automatic lot-level adjustment documents.
 * _stockAutoAdjustLotControl._processNow reads the counted quantities per item, warehouse, shelf
 * and lot. It also reads the book balance and the per-lot balance as of the latest count date, and
 * hands both as lists of _stkBalanceInfo to _stockAutoAdjustLotProcess._processDiff, which returns
 * only the differences, with their direction in processFlag. The differences are written in one
 * batch: an adjustment header, an optional reducing header numbered the same with a leading '-',
 * detail lines, links from the count documents and a log row; document flow and stock balance are
 * then reprocessed. _compareBalance is a plain field holder, and the lot not-found form only
 * forwards its constructor to its base.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Collections;
using System.Data;

using MyLib;
using SMLERPControl;
using NorreRel;
using VelreTecobal;

namespace LordeRio
{
    /// <summary>
    /// Plain holder pairing an item, warehouse, location and lot with old, new and difference
    /// quantities plus an amount and item type; it has no behavior of its own and each field starts
    /// empty or zero.
    /// </summary>
    public class _compareBalance
    {
        public string _itemCode = "";
        public string _whCode = "", _locationCode = "", _itemName = "", _unitCode = "";
        /// <summary>
        /// _qtyDiff is its own field, not computed from _qtyOld and _qtyNew, so code that fills the
        /// object has to keep the three consistent.
        /// </summary>
        public decimal _qtyOld = 0M, _qtyNew = 0M, _qtyDiff = 0M;
        public int _item_type = 0;
        public decimal _amount = 0M;
        public string _lotNumber = "";
    }

    /// <summary>
    /// Lot-aware variant of the auto adjust control: it overrides the not-found dialog and the
    /// processing step so counts and balances are compared per lot as well as per item, warehouse
    /// and shelf.
    /// </summary>
    public class _stockAutoAdjustLotControl : _stockAutoAdjustControl
    {
        public _stockAutoAdjustLotControl()
        {
        }

        /// <summary>
        /// Shows the lot not-found form modally, giving it the condition screen, the packed count
        /// document numbers and the end date read from the screen's ic_resource date_end field.
        /// </summary>
        protected override void _productNotFoundButton_Click(object sender, EventArgs e)
        {
            _stockAutoAdjustProductLotNotFoundForm _form = new _stockAutoAdjustProductLotNotFoundForm(_conditionScreen, _docNoPack(), _myGlobal._convertDate(_conditionScreen._getDataStr(_g.d.ic_resource._date_end)));
            _form.ShowDialog();
        }

        /// <summary>
        /// Runs the adjustment in three round trips: one batch reads the counts and their dates, a
        /// second reads the book balance, the lot balance and item data, and a third writes
        /// everything. When the first read returns no data set or _processDiff finds no difference,
        /// nothing is written but the success message still shows; only a failing write batch
        /// returns before it.
        /// </summary>
        protected override void _processNow()
        {
            // Packed list of the selected count document numbers, placed inside SQL IN clauses and
            // later split on commas for the account link rows, so its elements must already be SQL
            // literals.
            string _docNoPack1 = _docNoPack();
            System.Text.StringBuilder _query = new System.Text.StringBuilder();
            // Counted quantity per item, warehouse, shelf and lot from the count documents
            // (trans_flag 76), converted by qty*stand_value/divide_value; for example 3 with
            // stand_value 12 and divide_value 1 sums as 36.
            _query.Append("SELECT  item_code, wh_code, shelf_code, lot_number_1, sum(qty*(stand_value/divide_value)) as qty FROM ic_trans_detail where doc_no in (" + _docNoPack1 + ") and trans_flag = 76 group by item_code, wh_code, shelf_code, lot_number_1 ");

            MyLib._myFrameWork _myFrameWork = new _myFrameWork();


            // Both reads go in one XML node, so _queryListGetData returns one DataSet per
            // statement in the same order: index 0 the counts, index 1 the document dates.
            StringBuilder _group_query_1 = new StringBuilder(_myGlobal._xmlHeader + "<node>");
            _group_query_1.Append(_myUtil._convertTextToXmlForQuery(_query.ToString()));

            string _sss = " in (" + _docNoPack1 + ") ";
            // Sorted newest first so row 0 gives the latest date and time among the selected count
            // documents; that date is the balance cut-off and the date of the new documents.
            _group_query_1.Append(_myUtil._convertTextToXmlForQuery("select " + _myGlobal._fieldAndComma(_g.d.ic_trans._doc_date, _g.d.ic_trans._doc_time) + " from " + _g.d.ic_trans._table + " where " + _g.d.ic_trans._doc_no + _sss + " AND " + _g.d.ic_trans._trans_flag + "=76  order by doc_date desc, doc_time desc"));
            _group_query_1.Append("</node>");
            // An empty list here skips all processing and falls through to the success message.
            ArrayList _dsq_1 = _myFrameWork._queryListGetData(_myGlobal._databaseName, _group_query_1.ToString());

            // _planBalanceInfo holds what was counted, _realBalanceInfo what the books hold per
            // lot, and result the differences from _processDiff.
            List<_stkBalanceInfo> _planBalanceInfo = new List<_stkBalanceInfo>();
            List<_stkBalanceInfo> _realBalanceInfo = new List<_stkBalanceInfo>();
            List<_stkBalanceInfo> result = new List<_stkBalanceInfo>();

            // Distinct codes gathered from the count rows, later joined into quoted IN lists for
            // the balance, lot and item queries.
            List<string> _itemCodeList = new List<string>();
            List<string> _whCodeList = new List<string>();
            List<string> _shelfCodeList = new List<string>();

            if (_dsq_1.Count > 0)
            {
                DataTable _dt1 = ((DataSet)_dsq_1[0]).Tables[0];
                DataTable _dt2 = ((DataSet)_dsq_1[1]).Tables[0];
                for (int i = 0; i < _dt1.Rows.Count; i++)
                {
                    string _itemCode = _dt1.Rows[i]["item_code"].ToString();
                    string _whCode = _dt1.Rows[i]["wh_code"].ToString();
                    string _shelfCode = _dt1.Rows[i]["shelf_code"].ToString();
                    string _lotNumber = _dt1.Rows[i]["lot_number_1"].ToString();
                    decimal _qty = _myGlobal._decimalPhase(_dt1.Rows[i]["qty"].ToString());

                    // The linear Contains check keeps each code once, since the IN lists only need
                    // distinct values.
                    if (!_itemCodeList.Contains(_itemCode))
                    {
                        _itemCodeList.Add(_itemCode);
                    }
                    if (!_whCodeList.Contains(_whCode))
                    {
                        _whCodeList.Add(_whCode);
                    }
                    if (!_shelfCodeList.Contains(_shelfCode))
                    {
                        _shelfCodeList.Add(_shelfCode);
                    }

                    // Each grouped count row becomes one plan entry; lot_number comes from
                    // ToString, so a missing lot is an empty string, not null.
                    _stkBalanceInfo _info = new _stkBalanceInfo();
                    _info.item_code = _itemCode;
                    _info.wh_code = _whCode;
                    _info.shelf_code = _shelfCode;
                    _info.lot_number = _lotNumber;
                    _info.qty = _qty;
                    _planBalanceInfo.Add(_info);
                }

                // Each code is escaped with _convertStrToQuery and the list wrapped in quotes,
                // e.g. codes A and B become 'A','B'.
                string _itemCp = "'" + string.Join("','", _itemCodeList.ConvertAll(x => _myGlobal._convertStrToQuery(x)).ToArray()) + "'";
                string _whCp = "'" + string.Join("','", _whCodeList.ConvertAll(x => _myGlobal._convertStrToQuery(x)).ToArray()) + "'";
                string _slCp = "'" + string.Join("','", _shelfCodeList.ConvertAll(x => _myGlobal._convertStrToQuery(x)).ToArray()) + "'";

                DateTime _docDate = _myGlobal._convertDateFromQuery(_dt2.Rows[0][_g.d.ic_trans._doc_date].ToString());
                // The day before the latest count date, used in the balance filter below.
                DateTime _docDateOne = _docDate.AddDays(-1);
                // Kept as text and written unchanged into the doc_time and doc_time_calc columns
                // of the new rows.
                string _time = _dt2.Rows[0][_g.d.ic_trans._doc_time].ToString();
                string[] _timeSubSplit = _time.Split(new char[] { ':' });

                int _hour = (int)_myGlobal._decimalPhase(_timeSubSplit[0].ToString());
                int _minute = (int)_myGlobal._decimalPhase(_timeSubSplit[1].ToString());
                if ((_minute -= 1) < 0)
                {
                    _minute = 59;
                    _hour--;
                }
                string.Format("{0:00}:{1:00}", _hour, _minute);
                string _qtyBalanceField = "qty";

                // Book balance per item, warehouse and shelf: calc_flag gives the direction of
                // each line, quantities are converted to the stand unit, and lines with trans_flag
                // 14 or 16 and inquiry_type 1 add nothing. Only lines that pass _allFlagQty, have
                // last_status 0 and are dated on or before the latest count date are summed. The
                // three IN lists apply separately, so any combination of listed items, warehouses
                // and shelves can appear, not only the counted ones.
                string _queryBalanceProcess = "select " + _g.d.ic_trans_detail._item_code + ","
                                              + _g.d.ic_trans_detail._wh_code + ","
                                              + _g.d.ic_trans_detail._shelf_code + ",sum("
                                              + _g.d.ic_trans_detail._calc_flag + "*((case when "
                                              + _g.d.ic_trans_detail._trans_flag + " in (14,16) and " + _g.d.ic_trans_detail._inquiry_type + "=1"
                                              + " then 0 else " + _g.d.ic_trans_detail._qty + " end) * ("
                                              + _g.d.ic_trans_detail._stand_value + "/" + _g.d.ic_trans_detail._divide_value + "))) as " + _qtyBalanceField + " from " + _g.d.ic_trans_detail._table
                                              + " where " + _g._icInfoFlag._allFlagQty + " and " + _g.d.ic_trans_detail._last_status + " =0 " + " and "
                                              + _g.d.ic_trans_detail._item_code + " in (" + _itemCp.ToString() + ") " + " and "
                                              + _g.d.ic_trans_detail._wh_code + " in (" + _whCp.ToString() + ") " + " and "
                                              + _g.d.ic_trans_detail._shelf_code + " in (" + _slCp.ToString() + ") " + " and ("
                                              + _g.d.ic_trans_detail._doc_date_calc + "<='" + _myGlobal._convertDateToQuery(_docDateOne) + "' or ("
                                              + _g.d.ic_trans_detail._doc_date_calc + "='" + _myGlobal._convertDateToQuery(_docDate) + "')) "
                                              + " group by " + _g.d.ic_trans_detail._item_code + "," + _g.d.ic_trans_detail._wh_code + "," + _g.d.ic_trans_detail._shelf_code + " order by "
                                              + _g.d.ic_trans_detail._item_code + "," + _g.d.ic_trans_detail._wh_code + "," + _g.d.ic_trans_detail._shelf_code;

                // The lot balance query takes item ranges from a grid, so a temporary grid gets
                // one row per counted item with the same code as from and to.
                SMLERPControl._icInfoProcess _icInfo = new _icInfoProcess();
                MyLib._myGrid _tmpGrid = new MyLib._myGrid();
                _tmpGrid._addColumn("from_code", 1, 10, 10);
                _tmpGrid._addColumn("to_code", 1, 10, 10);

                foreach (string _item in _itemCodeList)
                {
                    int _addrow = _tmpGrid._addRow();
                    _tmpGrid._cellUpdate(_addrow, 0, _item, false);
                    _tmpGrid._cellUpdate(_addrow, 1, _item, false);
                }

                // Extra filter that limits the lot query to the counted warehouses and shelves,
                // matching the book balance query.
                string _extraTableSqlString = _g.d.ic_trans_detail._wh_code + " in (" + _whCp.ToString() + ")" + " AND " + _g.d.ic_trans_detail._shelf_code + " in (" + _slCp.ToString() + ")";
                // Per-lot balance as of the latest count date with the average cost type and the
                // balance-type option shown; its rows carry ic_code, wh_code, shelf_code,
                // lot_number and balance_qty, the columns read below.
                string _queryLotProcess = _icInfo._stkStockInfoAndBalanceByLotQuery(_g.g._productCostType.ค่าเฉลี่ย, _tmpGrid, "", "", _docDate, true, SMLERPControl._icInfoProcess._stockBalanceType.เฉพาะคงเหลือน้อยกว่าจำนวน, _extraTableSqlString);

                // Second batch, read back by index: 0 the book balance, 1 the lot balance, 2 the
                // item master rows for cost, name and type.
                StringBuilder _query2 = new StringBuilder(_myGlobal._xmlHeader + "<node>");
                _query2.Append(_myUtil._convertTextToXmlForQuery(_queryBalanceProcess));
                _query2.Append(_myUtil._convertTextToXmlForQuery(_queryLotProcess));
                _query2.Append(_myUtil._convertTextToXmlForQuery("select code, unit_cost, name_1, item_type from " + _g.d.ic_inventory._table + " where " + _g.d.ic_inventory._code + " in (" + _itemCp + ") "));
                _query2.Append("</node>");
                ArrayList _dsq_2 = _myFrameWork._queryListGetData(_myGlobal._databaseName, _query2.ToString());
                DataTable _loadCost = null;
                if (_dsq_2.Count > 0)
                {
                    DataTable _dt3 = ((DataSet)_dsq_2[0]).Tables[0];  // plan
                    DataTable _dt4 = ((DataSet)_dsq_2[1]).Tables[0]; // real
                    _loadCost = ((DataSet)_dsq_2[2]).Tables[0];
                    // For each book balance row, the lot rows of the same item, warehouse and
                    // shelf are copied into _realBalanceInfo and summed.
                    for (int i = 0; i < _dt3.Rows.Count; i++)
                    {
                        string _itemCode = _dt3.Rows[i][_g.d.ic_trans_detail._item_code].ToString();
                        string _whCode = _dt3.Rows[i][_g.d.ic_trans_detail._wh_code].ToString();
                        string _shelfCode = _dt3.Rows[i][_g.d.ic_trans_detail._shelf_code].ToString();
                        decimal _qty = _myGlobal._decimalPhase(_dt3.Rows[i]["qty"].ToString());
                        // Values are escaped before going into the DataTable.Select filter so a
                        // quote inside a code does not break the expression.
                        DataRow[] _realBalance = _dt4.Select(" ic_code = '" + _myGlobal._convertStrToQuery(_itemCode) +
                            "' AND wh_code = '" + _myGlobal._convertStrToQuery(_whCode) + "' AND shelf_code = '" + _myGlobal._convertStrToQuery(_shelfCode) + "' ");
                        // Starts at zero, so a book row with no lot rows yields a gap entry of its
                        // whole quantity, while a book row of 0 with no lots adds nothing.
                        decimal _totalBalance = 0M;
                        for (int j = 0; j < _realBalance.Length; j++)
                        {
                            string _itemCodeReal = _realBalance[j]["ic_code"].ToString();
                            string _whCodeReal = _realBalance[j]["wh_code"].ToString();
                            string _shelfCodeReal = _realBalance[j]["shelf_code"].ToString();
                            string _lotNumber = _realBalance[j]["lot_number"].ToString();
                            decimal _qtyReal = _myGlobal._decimalPhase(_realBalance[j]["balance_qty"].ToString());
                            _stkBalanceInfo _info = new _stkBalanceInfo();
                            _info.item_code = _itemCodeReal;
                            _info.wh_code = _whCodeReal;
                            _info.shelf_code = _shelfCodeReal;
                            _info.lot_number = _lotNumber;
                            _info.qty = _qtyReal;
                            _totalBalance += _qtyReal;
                            _realBalanceInfo.Add(_info);
                        }
                        // When the lots do not add up to the book balance, the gap becomes one
                        // extra entry without a lot number; book 10 with lots of 6 and 3 adds an
                        // entry of 1, and lots of 6 and 5 add an entry of -1.
                        if (_qty.CompareTo(_totalBalance) != 0)
                        {
                            _stkBalanceInfo _info = new _stkBalanceInfo();
                            _info.item_code = _itemCode;
                            _info.wh_code = _whCode;
                            _info.shelf_code = _shelfCode;
                            _info.qty = (_qty - _totalBalance);
                            _realBalanceInfo.Add(_info);
                        }

                    }
                }
                // Set when any difference is a decrease; together with _isVersionAccount it
                // decides whether the reducing header and its account links are written.
                bool _versionAccountFlow = false;
                if (_planBalanceInfo.Count > 0)
                {
                    _stockAutoAdjustLotProcess _pro = new _stockAutoAdjustLotProcess();

                    // _processDiff also overwrites processFlag on the entries of _realBalanceInfo,
                    // a list that is not read again afterwards.
                    result = _pro._processDiff(_planBalanceInfo, _realBalanceInfo);

                    foreach (_stkBalanceInfo bf in result)
                    {
                        if (bf.processFlag < 0)
                        {
                            _versionAccountFlow = true;
                            break;
                        }
                    }
                }

                //  ทำรายการปรับปรุงสต๊อกติดลบ และ รายการปรับปรุงลบ

                if (result.Count > 0)
                {
                    // One running number for the adjustment document, taken from the format chosen
                    // on the condition screen and the latest count date.
                    string _docFormatCode = _g.g._getAutoRun(_g.g._autoRunType.เอกสารเลขที่, _conditionScreen._getDataStr(_g.d.ic_resource._doc_format_code), _myGlobal._convertDateToQuery(_docDate), _conditionScreen._getDataStr(_g.d.ic_resource._doc_format), _g.g._transControlTypeEnum.สินค้าวัตถุดิบ_สต๊อกสินค้าติดลบ, _g.g._transControlTypeEnum.การรับสินค้า);

                    // The reducing document reuses that number with a leading '-', e.g. AD001
                    // becomes -AD001, so both stay paired without a second running number.
                    string _docFormatCodeAdjDown = "-" + _docFormatCode;

                    ArrayList _itemCodeGroupUpdataCost = new ArrayList();

                    // Third batch: each insert below is appended here and sent in one _queryList
                    // call at the end, so nothing is written until all statements are built.
                    System.Text.StringBuilder _query3 = new System.Text.StringBuilder();
                    _query3.Append(_myGlobal._xmlHeader + "<node>");

                    // Trans flags for the main and the reducing document, turned into numbers
                    // ready to embed in the SQL text.
                    string _transFlagAdjustWithLot = ((int)_g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.สินค้าวัตถุดิบ_สต๊อกสินค้าติดลบ)).ToString();
                    string _transFlagAdjustWithLotDown = ((int)_g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.สินค้าวัตถุดิบ_สต๊อกสินค้าติดลบ_ลบ)).ToString();
                    string _trans_type_1 = "";

                    // Header of the main adjustment document, dated and timed like the latest
                    // count document, with trans_type 3 and the status fields at 0.
                    _query3.Append(_myUtil._convertTextToXmlForQuery("insert into " + _g.d.ic_trans._table + " ("
                                        + _myGlobal._fieldAndComma(_g.d.ic_trans._doc_date, _g.d.ic_trans._doc_time,
                                        _g.d.ic_trans._doc_no, _g.d.ic_trans._doc_ref, _g.d.ic_trans._doc_ref_date,
                                        _g.d.ic_trans._trans_flag, _g.d.ic_trans._trans_type, _g.d.ic_trans._last_status, _g.d.ic_trans._inquiry_type,
                                        _g.d.ic_trans._cust_code, _g.d.ic_trans._used_status, _g.d.ic_trans._doc_success, _g.d.ic_trans._is_pos, _g.d.ic_trans._doc_format_code,
                                        _g.d.ic_trans._branch_code, _g.d.ic_trans._creator_code, _g.d.ic_trans._create_datetime)
                                        + ") values ("
                                        + _myGlobal._fieldAndComma("'" + _myGlobal._convertDateToQuery(_docDate) + "'", "'" + _time + "'", "'" + _docFormatCode + "'",
                                        "'" + _trans_type_1 + "'", "'" + _myGlobal._convertDateToQuery(_docDate) + "'", _transFlagAdjustWithLot,
                                        "3", "0", "0", "''", "0", "0", "0", "'" + _conditionScreen._getDataStr(_g.d.ic_resource._doc_format_code) + "'",
                                        "'" + _myGlobal._branchCode + "'", "'" + _myGlobal._userCode + "'", "'" + _myGlobal._convertDateTimeToQuery(System.DateTime.Now) + "'")
                                        + ")"));
                    // The reducing header exists only when the account version is on and at least
                    // one difference is a decrease; it uses the '-' number, the reducing trans
                    // flag and the adjust-down format from the screen.
                    if (_myGlobal._isVersionAccount && _versionAccountFlow)
                    {
                        _query3.Append(_myUtil._convertTextToXmlForQuery("insert into " + _g.d.ic_trans._table + " ("
                                            + _myGlobal._fieldAndComma(_g.d.ic_trans._doc_date, _g.d.ic_trans._doc_time, _g.d.ic_trans._doc_no,
                                            _g.d.ic_trans._doc_ref, _g.d.ic_trans._doc_ref_date,
                                        _g.d.ic_trans._trans_flag, _g.d.ic_trans._trans_type, _g.d.ic_trans._last_status, _g.d.ic_trans._inquiry_type,
                                        _g.d.ic_trans._cust_code, _g.d.ic_trans._used_status, _g.d.ic_trans._doc_success, _g.d.ic_trans._is_pos, _g.d.ic_trans._doc_format_code,
                                        _g.d.ic_trans._branch_code)
                                        + ") values ("
                                        + _myGlobal._fieldAndComma("'" + _myGlobal._convertDateToQuery(_docDate) + "'", "'" + _time + "'", "'" + _docFormatCodeAdjDown + "'",
                                        "'" + _trans_type_1 + "'", "'" + _myGlobal._convertDateToQuery(_docDate) + "'", _transFlagAdjustWithLotDown,
                                        "3", "0", "0", "''", "0", "0", "0", "'" + _conditionScreen._getDataStr(_g.d.ic_resource._doc_format_code_adjust_down) + "'",
                                        "'" + _myGlobal._branchCode + "'")
                                        + ")"));
                    }
                    // One detail line per difference; line_number is the index in result, so when
                    // lines are split over two documents the numbers in each can have gaps.
                    for (int i = 0; i < result.Count; i++)
                    {
                        // Item master row for this code; when none is found the cost text and name
                        // stay empty and the item type stays 0.
                        DataRow[] _icCost = _loadCost.Select(_g.d.ic_inventory._code + "='" + _myGlobal._convertStrToQuery(result[i].item_code) + "'");
                        string _costQuery = "";
                        string _itemName = "";
                        int _itemType = 0;
                        if (_icCost.Length > 0)
                        {
                            _costQuery = _icCost[0][_g.d.ic_inventory._unit_cost].ToString();
                            _itemName = _icCost[0][_g.d.ic_inventory._name_1].ToString();
                            _itemType = _myGlobal._intPhase(_icCost[0][_g.d.ic_inventory._item_type].ToString());
                        }
                        // In the account version a decrease goes to the '-' document with the
                        // reducing trans flag and calc_flag -1, and qty is the positive difference
                        // from _processDiff.
                        if (_myGlobal._isVersionAccount && result[i].processFlag < 0)
                        {
                            decimal _lastQty = result[i].qty;
                            _query3.Append(_myUtil._convertTextToXmlForQuery("insert into " + _g.d.ic_trans_detail._table + " ("
                                            + _myGlobal._fieldAndComma(_g.d.ic_trans_detail._doc_date, _g.d.ic_trans_detail._doc_time, _g.d.ic_trans_detail._doc_no,
                                                _g.d.ic_trans_detail._doc_ref, _g.d.ic_trans_detail._doc_date_calc, _g.d.ic_trans_detail._doc_time_calc,
                                                _g.d.ic_trans_detail._trans_flag,
                                                _g.d.ic_trans_detail._trans_type, _g.d.ic_trans_detail._last_status, _g.d.ic_trans_detail._item_code,
                                                _g.d.ic_trans_detail._unit_code, _g.d.ic_trans_detail._item_name, _g.d.ic_trans_detail._line_number,
                                                _g.d.ic_trans_detail._qty, _g.d.ic_trans_detail._ratio, _g.d.ic_trans_detail._stand_value, _g.d.ic_trans_detail._divide_value,
                                                _g.d.ic_trans_detail._wh_code, _g.d.ic_trans_detail._shelf_code, _g.d.ic_trans_detail._calc_flag, _g.d.ic_trans_detail._item_type,
                                                _g.d.ic_trans_detail._branch_code,
                                                _g.d.ic_trans_detail._lot_number_1, _g.d.ic_trans_detail._date_expire, _g.d.ic_trans_detail._mfd_date, _g.d.ic_trans_detail._mfn_name)
                                                + ") values ("
                                                + _myGlobal._fieldAndComma("'" + _myGlobal._convertDateToQuery(_docDate) + "'", "'" + _time + "'", "'" + _docFormatCodeAdjDown + "'",
                                                "'" + _trans_type_1 + "'", "'" + _myGlobal._convertDateToQuery(_docDate) + "'", "'" + _time + "'",
                                                _transFlagAdjustWithLotDown,
                                                "3", "0", "'" + _myGlobal._convertStrToQuery(result[i].item_code) + "'", "'" + _costQuery + "'", "'" + _myGlobal._convertStrToQuery(_itemName) + "'", i.ToString(),
                                                _lastQty.ToString(), "1", "1", "1", "'" + _myGlobal._convertStrToQuery(result[i].wh_code ?? "") + "'", "'" + _myGlobal._convertStrToQuery(result[i].shelf_code ?? "") + "'", "-1", _itemType.ToString(),
                                                "'" + _myGlobal._branchCode + "'", "'" + _myGlobal._convertStrToQuery(result[i].lot_number ?? "") + "'",
                                                (((result[i].expire_date != null) && (result[i].expire_date.Length > 0)) ? ("'" + _myGlobal._convertStrToQuery(result[i].expire_date) + "'") : "null"),
                                                (((result[i].mfd_date != null) && (result[i].mfd_date.Length > 0)) ? ("'" + _myGlobal._convertStrToQuery(result[i].mfd_date) + "'") : ("null")),
                                                "'" + _myGlobal._convertStrToQuery(result[i].mfn_name ?? "") + "'")
                                                + ")"));
                        }
                        else
                        {
                            // Otherwise the line goes to the main document and processFlag becomes
                            // calc_flag, so outside the account version a decrease stays here with
                            // calc_flag -1. Null warehouse, shelf, lot and manufacturer become
                            // empty strings, and a null or empty expiry or manufacture date
                            // becomes SQL null.
                            _query3.Append(_myUtil._convertTextToXmlForQuery("insert into " + _g.d.ic_trans_detail._table + " ("
                                            + _myGlobal._fieldAndComma(_g.d.ic_trans_detail._doc_date, _g.d.ic_trans_detail._doc_time, _g.d.ic_trans_detail._doc_no,
                                                _g.d.ic_trans_detail._doc_ref, _g.d.ic_trans_detail._doc_date_calc, _g.d.ic_trans_detail._doc_time_calc,
                                                _g.d.ic_trans_detail._trans_flag,
                                                _g.d.ic_trans_detail._trans_type, _g.d.ic_trans_detail._last_status, _g.d.ic_trans_detail._item_code,
                                                _g.d.ic_trans_detail._unit_code, _g.d.ic_trans_detail._item_name, _g.d.ic_trans_detail._line_number,
                                                _g.d.ic_trans_detail._qty, _g.d.ic_trans_detail._ratio, _g.d.ic_trans_detail._stand_value, _g.d.ic_trans_detail._divide_value,
                                                _g.d.ic_trans_detail._wh_code, _g.d.ic_trans_detail._shelf_code, _g.d.ic_trans_detail._calc_flag, _g.d.ic_trans_detail._item_type,
                                                _g.d.ic_trans_detail._branch_code,
                                                _g.d.ic_trans_detail._lot_number_1, _g.d.ic_trans_detail._date_expire, _g.d.ic_trans_detail._mfd_date, _g.d.ic_trans_detail._mfn_name)
                                                + ") values ("
                                                + _myGlobal._fieldAndComma("'" + _myGlobal._convertDateToQuery(_docDate) + "'", "'" + _time + "'", "'" + _docFormatCode + "'",
                                                "'" + _trans_type_1 + "'", "'" + _myGlobal._convertDateToQuery(_docDate) + "'", "'" + _time + "'",
                                                _transFlagAdjustWithLot,
                                                "3", "0", "'" + _myGlobal._convertStrToQuery(result[i].item_code) + "'", "'" + _costQuery + "'", "'" + _myGlobal._convertStrToQuery(_itemName) + "'", i.ToString(),
                                                result[i].qty.ToString(), "1", "1", "1", "'" + _myGlobal._convertStrToQuery(result[i].wh_code ?? "") + "'", "'" + _myGlobal._convertStrToQuery(result[i].shelf_code ?? "") + "'", result[i].processFlag.ToString(), _itemType.ToString(),
                                                "'" + _myGlobal._branchCode + "'", "'" + _myGlobal._convertStrToQuery(result[i].lot_number ?? "") + "'",
                                                (((result[i].expire_date != null) && (result[i].expire_date.Length > 0)) ? ("'" + _myGlobal._convertStrToQuery(result[i].expire_date) + "'") : "null"),
                                                (((result[i].mfd_date != null) && (result[i].mfd_date.Length > 0)) ? ("'" + _myGlobal._convertStrToQuery(result[i].mfd_date) + "'") : ("null")),
                                                "'" + _myGlobal._convertStrToQuery(result[i].mfn_name ?? "") + "'")
                                                + ")"));
                        }
                        _itemCodeGroupUpdataCost.Add(result[i].item_code);
                    }

                    // เปบการเงิน

                    string _transFlAcc = _g.d.ap_ar_trans_detail._calc_flag + "," + _g.d.ap_ar_trans_detail._trans_type + "," +
                        _g.d.ap_ar_trans_detail._trans_flag + "," + _g.d.ap_ar_trans_detail._doc_date + "," +
                        _g.d.ap_ar_trans_detail._doc_no;

                    // Values for the account link rows in the column order of _transFlAcc: calc
                    // type, trans type, trans flag, date and number of the main document.
                    string _retransFlAcc = ((int)_g.g._transCalcTypeGlobal._apArTransCalcType(_g.g._transControlTypeEnum.สินค้าวัตถุดิบ_สต๊อกสินค้าติดลบ)).ToString() + "," + ((int)_g.g._arapTransTypeGlobal._transType(_g.g._transControlTypeEnum.สินค้าวัตถุดิบ_สต๊อกสินค้าติดลบ)).ToString() + "," +
                         _transFlagAdjustWithLot + ",'" +
                        _myGlobal._convertDateToQuery(_docDate) + "','" + _docFormatCode + "'";
                    // Splitting on commas gives one element per count document; each is inserted
                    // verbatim as billing_no, so it must already be a SQL literal.
                    string[] _docFromSelectA = _docNoPack1.Split(new char[] { ',' });

                    foreach (string _vv in _docFromSelectA)
                    {
                        // Links the count document to the new adjustment document in
                        // ap_ar_trans_detail.
                        _query3.Append(_myUtil._convertTextToXmlForQuery("insert into " + _g.d.ap_ar_trans_detail._table + "(" +
                            _transFlAcc + "," +
                            _g.d.ap_ar_trans_detail._billing_no + ") values (" +
                            _retransFlAcc + "," +
                            _vv + ")"));
                        // Under the same condition as the reducing header, the count document is
                        // also linked to the '-' document with the reducing calc type, trans type
                        // and trans flag.
                        if (_myGlobal._isVersionAccount && _versionAccountFlow)
                        {

                            _transFlAcc = _g.d.ap_ar_trans_detail._calc_flag + "," + _g.d.ap_ar_trans_detail._trans_type + "," +
                        _g.d.ap_ar_trans_detail._trans_flag + "," + _g.d.ap_ar_trans_detail._doc_date + "," +
                        _g.d.ap_ar_trans_detail._doc_no;
                            _retransFlAcc = ((int)_g.g._transCalcTypeGlobal._apArTransCalcType(_g.g._transControlTypeEnum.สินค้าวัตถุดิบ_สต๊อกสินค้าติดลบ_ลบ)).ToString() +
                                "," + ((int)_g.g._arapTransTypeGlobal._transType(_g.g._transControlTypeEnum.สินค้าวัตถุดิบ_สต๊อกสินค้าติดลบ_ลบ)).ToString() + "," +
                                _transFlagAdjustWithLotDown + ",'" +
                                _myGlobal._convertDateToQuery(_docDate) + "','" + _docFormatCodeAdjDown + "'";
                            _query3.Append(_myUtil._convertTextToXmlForQuery("insert into " + _g.d.ap_ar_trans_detail._table + "(" +
                                _transFlAcc + "," +
                                _g.d.ap_ar_trans_detail._billing_no + ") values (" +
                                _retransFlAcc + "," +
                                _vv + ")"));
                        }
                    }
                    _query3.Append(_g.g._queryUpdateTrans());

                    // Log text naming the source documents, escaped because it goes into a quoted
                    // SQL value.
                    StringBuilder _logDesc = new StringBuilder("Process Auto Adjust from doc : " + _myGlobal._convertStrToQuery(_docNoPack1));
                    string processTermResult = "";
                    // Log row of function type 2 for the main document, with the computer name, a
                    // fresh GUID, the adjust trans flag as screen code and the current time; the
                    // en-US culture keeps the text yyyy-MM-dd HH:mm:ss on the Gregorian calendar
                    // whatever the local settings.
                    _query3.Append(_myUtil._convertTextToXmlForQuery("insert into " + _g.d.logs._table + " (" + _g.d.logs._function_type + "," + _g.d.logs._computer_name + "," + _g.d.logs._guid + "," +
                                _g.d.logs._doc_date + "," + _g.d.logs._doc_no + "," +
                                _g.d.logs._doc_amount + "," + _g.d.logs._doc_date_old + "," + _g.d.logs._doc_no_old + "," +
                                _g.d.logs._doc_amount_old + "," +
                                _g.d.logs._menu_name + "," + _g.d.logs._screen_code + "," + _g.d.logs._function_code + "," +
                                _g.d.logs._user_code + "," +
                                _g.d.logs._date_time + "," + _g.d.logs._data1 + "," + _g.d.logs._data2 + ") values (2,'" + SystemInformation.ComputerName + "','" +
                                System.Guid.NewGuid().ToString("N") + "','" + _myGlobal._convertDateToQuery(_docDate) + "','" + _docFormatCode + "',0,'" + _myGlobal._convertDateToQuery(_docDate) + "','',0,'"
                                    + "ปรับปรุงสินค้าวัตถุดิบ อัตโนมัติ',"
                                + ((int)_g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.สินค้าวัตถุดิบ_สต๊อกสินค้าติดลบ)).ToString() + ", 0,'" + _myGlobal._userCode + "','" +
                                System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", new System.Globalization.CultureInfo("en-US")) + "','" + (_logDesc.ToString()) + "','" + processTermResult + "')"));

                    _query3.Append("</node>");
                    string _ret3 = _query3.ToString();
                    // An empty string back means the batch ran without error; any other text is
                    // the error message.
                    string _ret4 = _myFrameWork._queryList(_myGlobal._databaseName, _ret3);
                    if (_ret4.Length == 0)
                    {
                        // new docFlow.
                        new _docFlow()._processAll(_g.g._transControlTypeEnum.สินค้าวัตถุดิบ_สต๊อกสินค้าติดลบ, _itemCp, "'" + _docFormatCode + "'" + ",'" + _docFormatCodeAdjDown + "'");
                        //รันสต๊อกใหม่
                        VelreTecobal._smlFrameWork _fenbetoLib = new VelreTecobal._smlFrameWork();
                        // Recalculates stock balance for the adjusted items after the document
                        // flow step; a non-empty return is shown to the user.
                        string _processResult = _fenbetoLib._process_stock_balance(_myGlobal._databaseName, _itemCp, _transFlagAdjustWithLot);

                        if (_processResult.Length > 0)
                        {
                            MessageBox.Show(_processResult);
                        }
                    }
                    else
                    {
                        // On failure the error is shown and the method returns before the success
                        // message.
                        MessageBox.Show(_ret4);
                        return;
                    }
                }

            }

            MessageBox.Show("ประมวลผลสำเร็จ");
            _setProcessMessage("Process Success!!");


        }
    }

    /// <summary>
    /// Compares counted entries with balance entries keyed by item, warehouse, shelf and lot, and
    /// returns only what has to change.
    /// </summary>
    public class _stockAutoAdjustLotProcess
    {
        /// <summary>
        /// Returns clones, never the input objects; processFlag 1 means add qty and -1 means remove
        /// qty. As a side effect, each stockBalance entry is left with processFlag 0 if a count
        /// matched it or -1 if none did.
        /// </summary>
        public List<_stkBalanceInfo> _processDiff(List<_stkBalanceInfo> stockCount, List<_stkBalanceInfo> stockBalance)
        {
            List<_stkBalanceInfo> stockResult = new List<_stkBalanceInfo>();
            // Every balance entry starts as unmatched; those still at -1 after the count loop are
            // stock that nobody counted.
            for (int i = 0; i < stockBalance.Count; i++)
            {
                stockBalance[i].processFlag = -1;
            }

            for (int i = 0; i < stockCount.Count; i++)
            {
                _stkBalanceInfo _stockCount = stockCount[i];
                // Keys are compared with ==, so an empty lot and a null lot differ; the lot-less
                // gap entries built in _processNow have a null lot and the counted entries there
                // never do, so those gaps only leave through the last loop.
                _stkBalanceInfo _stockQueryFind = stockBalance.Find(
                        delegate(_stkBalanceInfo x)
                        { return x.item_code == _stockCount.item_code && x.wh_code == _stockCount.wh_code && x.shelf_code == _stockCount.shelf_code && x.lot_number == _stockCount.lot_number; }
                );
                if (_stockQueryFind != null)
                {
                    // FindIndex with the same predicate gives the position of the same first
                    // match, so with duplicate balance keys only the first is marked and later
                    // ones are treated as uncounted.
                    int positionIndex = stockBalance.FindIndex(
                        delegate(_stkBalanceInfo x)
                        { return x.item_code == _stockCount.item_code && x.wh_code == _stockCount.wh_code && x.shelf_code == _stockCount.shelf_code && x.lot_number == _stockCount.lot_number; }
                    );

                    // Counted 8 against a balance of 5 gives flag 1 with qty 3; counted 2 against
                    // 5 gives flag -1 with qty 3; equal quantities produce no entry.
                    if (_stockCount.qty != _stockQueryFind.qty)
                    {
                        _stkBalanceInfo _reBuildInfo = (_stkBalanceInfo)_stockCount.Clone();
                        if (_stockCount.qty > _stockQueryFind.qty)
                        {
                            _reBuildInfo.processFlag = 1;
                            _reBuildInfo.qty = _stockCount.qty - _stockQueryFind.qty;
                        }
                        else
                        {
                            _reBuildInfo.processFlag = -1;
                            _reBuildInfo.qty = _stockQueryFind.qty - _stockCount.qty;
                        }
                        stockResult.Add(_reBuildInfo);
                    }
                    // Marked as matched even when the quantities were equal, so it is not reported
                    // again as uncounted stock.
                    stockBalance[positionIndex].processFlag = 0;
                }
                else
                {
                    // Counted with no balance entry at all: the whole counted quantity is an
                    // increase.
                    _stkBalanceInfo _reBuildInfo = (_stkBalanceInfo)_stockCount.Clone();
                    _reBuildInfo.processFlag = 1;
                    _reBuildInfo.qty = _stockCount.qty;
                    stockResult.Add(_reBuildInfo);
                }
            }

            // Balance with nothing counted is removed in full, e.g. a lot holding 4 gives flag -1
            // with qty 4; qty keeps its sign, so a negative balance gives a negative qty.
            for (int i = 0; i < stockBalance.Count; i++)
            {
                if (stockBalance[i].processFlag == -1)
                {
                    _stkBalanceInfo _reBuildInfo = (_stkBalanceInfo)stockBalance[i].Clone();
                    // Set again because Clone goes through the copy constructor, which does not
                    // copy processFlag.
                    _reBuildInfo.processFlag = -1;
                    stockResult.Add(_reBuildInfo);
                }
            }

            return stockResult;
        }
    }

    /// <summary>
    /// One quantity at an item, warehouse, shelf and lot, used alike for counted, balance and
    /// difference entries; processFlag carries the direction of a difference.
    /// </summary>
    public class _stkBalanceInfo : ICloneable
    {
        public string item_code;
        public string lot_number;
        public string mfn_name;
        public string expire_date;
        public string mfd_date;
        public string wh_code;
        public string shelf_code;
        public decimal qty;
        public int processFlag;

        public _stkBalanceInfo()
        {
        }

        /// <summary>
        /// Copies every field except processFlag, which stays 0 on the copy.
        /// </summary>
        public _stkBalanceInfo(_stkBalanceInfo s)
        {
            this.item_code = s.item_code;
            this.lot_number = s.lot_number;
            this.expire_date = s.expire_date;
            this.mfn_name = s.mfn_name;
            this.mfd_date = s.mfd_date;
            this.wh_code = s.wh_code;
            this.shelf_code = s.shelf_code;
            this.qty = s.qty;
        }

        /// <summary>
        /// Shallow copy through the copy constructor, so the clone also starts with processFlag 0.
        /// </summary>
        public object Clone()
        {
            return new _stkBalanceInfo(this);
        }
    }

    /// <summary>
    /// Lot variant of the not-found form; it only forwards the condition screen, packed document
    /// numbers and end date to its base.
    /// </summary>
    public class _stockAutoAdjustProductLotNotFoundForm : _stockAutoAdjustProductNotFoundForm
    {
        public _stockAutoAdjustProductLotNotFoundForm(MyLib._myScreen conditionScreen, string docNoPack, DateTime endDate) 
            : base(conditionScreen, docNoPack, endDate)
        {
        }
    }
}
