/*
 * Compares counted quantities on one or more documents with the stock balance that stood just
 * before those documents, and produces per-location differences. Process drives the work in order.
 * It calls GetDataForProcess for the counted quantities and document dates, and records each
 * distinct item, warehouse and shelf. It then picks a cut-off time from _mode and calls
 * GetStockBalanceQty for the balances. Finally it passes both lists to _processDiff, whose output
 * ProcessDiffResult exposes. Progress text is sent through the _processMessageEventHandler event.
 * The public lists and the code lists only grow, so a second Process call on the same instance
 * also includes the first call's rows.
 */
using System;
using System.Collections;
using System.Data;
using System.Text;

using System.Collections.Generic;

// qry
using MyLib;
using g = _g.g;

namespace NorreRel
{
    public class StockDiffProcess
    {
        public delegate void _processMessage(string message);

        public event _processMessage _processMessageEventHandler;

        /// <summary>
        /// Raises the event only when a handler is attached, so processing runs the same with or
        /// without listeners.
        /// </summary>
        public void _sendProcessMessage(string message)
        {
            if (_processMessageEventHandler != null)
            {
                _processMessageEventHandler(message);
            }
        }

        /// <summary>
        /// 0 measures the balance up to the end of the document's day. Any other value stops one
        /// minute before the document's time.
        /// </summary>
        int _mode = 0;
        /// <summary>
        /// Inserted directly into the SQL IN (...) clauses. It must already be a comma-separated
        /// list of quoted document numbers, such as 'A','B'.
        /// </summary>
        string docNoList = "";


        /// <summary>
        /// ให้ผลลัพท์
        /// </summary>
        public List<_stkBalanceInfo> ProcessDiffResult
        {
            get { return _processDiffResult; }
        }

        /// <summary>
        /// field คิดคำนวณ ยอดคงเหลือ
        /// </summary>
        string __fieldBalance = "qty_balance";
        /// <summary>
        /// list รายการที่ต้องนำไปเทียบ ยอดคงเหลือ
        /// </summary>
        public List<_stkBalanceInfo> _stockCountItemsList = new List<_stkBalanceInfo>();
        /// <summary>
        /// list ยอดคงเหลือ
        /// </summary>
        public List<_stkBalanceInfo> _stockBalanceList = new List<_stkBalanceInfo>();
        /// <summary>
        /// list ผลลัพท์หลังการเทียบยอด
        /// </summary>
        List<_stkBalanceInfo> _processDiffResult = new List<_stkBalanceInfo>();

        /// <summary>
        /// Distinct codes seen in the count rows, each checked with a linear Contains. The balance
        /// query filters on each list separately, so it matches every combination of item,
        /// warehouse and shelf, not just the pairs that were counted.
        /// </summary>
        List<string> __itemCodeList = new List<string>();
        List<string> __whCodeList = new List<string>();
        List<string> __shelfCodeList = new List<string>();
        public StockDiffProcess(int mode, string docNo)
        {
            _mode = mode;
            docNoList = docNo;
        }

        /// <summary>
        /// ให้ชุดข้อมูลสำหรับการ process
        /// </summary>
        /// <returns></returns>
        public ArrayList GetDataForProcess()
        {
            // Two queries are wrapped in one XML node and sent in a single _queryListGetData call.
            // Process reads the results by position, so [0] must stay the detail query and [1] the
            // header query.
            _sendProcessMessage(string.Format("Get Data For Process ({0}) ", docNoList));

            string _docNoQuote = " in (" + docNoList + ")";

            MyLib._myFrameWork _myFrameWork = new MyLib._myFrameWork();

            StringBuilder _queryList = new StringBuilder();
            _queryList.Append(_myGlobal._xmlHeader + "<node>");


            // Sums quantities per item, warehouse and shelf in base units through
            // qty*(stand_value/divide_value). For example, qty 2 with stand_value 12 and
            // divide_value 1 counts as 24. The item type comes from a correlated subquery on the
            // inventory table, aliased with the detail table's _item_type name that Process reads.
            _queryList.Append(_myUtil._convertTextToXmlForQuery(
               "select " +
               " (select " + _g.d.ic_inventory._table + "." + _g.d.ic_inventory._item_type + " from " +
               _g.d.ic_inventory._table + " where " + _g.d.ic_inventory._table + "." + _g.d.ic_inventory._code + " = " +
               _g.d.ic_trans_detail._table + "." + _g.d.ic_trans_detail._item_code + ") as " + _g.d.ic_trans_detail._item_type + "," +
               _myGlobal._fieldAndComma(
                        _g.d.ic_trans_detail._item_code,
                    _g.d.ic_trans_detail._wh_code,
                    _g.d.ic_trans_detail._shelf_code,
                    "sum(" + _g.d.ic_trans_detail._qty + "*(" + _g.d.ic_trans_detail._stand_value + "/" +
                    _g.d.ic_trans_detail._divide_value + ")) as " + _g.d.ic_trans_detail._qty) +
                " from " + _g.d.ic_trans_detail._table +
                " where " + _g.d.ic_trans_detail._doc_no + _docNoQuote +
                " group by " + _myGlobal._fieldAndComma(
                    _g.d.ic_trans_detail._item_code,
                    _g.d.ic_trans_detail._wh_code,
                    _g.d.ic_trans_detail._shelf_code)));




            // Sorted by date and time so that row 0 is the earliest document; Process takes its
            // cut-off from that row only.
            _queryList.Append(_myUtil._convertTextToXmlForQuery(
                    "select " + _myGlobal._fieldAndComma(
                    _g.d.ic_trans._doc_date,
                    _g.d.ic_trans._doc_time
                ) + " from " + _g.d.ic_trans._table +
                " where " + _g.d.ic_trans._doc_no + _docNoQuote +
                " order by doc_date, doc_time "));



            _queryList.Append("</node>");
            string _queryListData = _queryList.ToString();

            ArrayList result = _myFrameWork._queryListGetData(_myGlobal._databaseName, _queryListData);

            return result;
        }


        /// <summary>
        /// ให้ชุดข้อมูลสำหรับการ process
        /// </summary>
        /// <param name="docDate"></param>
        /// <param name="docTime"></param>
        /// <param name="itemList"></param>
        /// <param name="warehouseList"></param>
        /// <param name="locationList"></param>
        /// <returns></returns>
        public ArrayList GetStockBalanceQty(DateTime docDate, string docTime, string itemList, string warehouseList, string locationList)
        {
            //==== ย้อนหลังไปหนึ่งวัน
            DateTime _prevDate = docDate.AddDays(-1);

            _sendProcessMessage(string.Format("Get Balance Qty For Process ({0}) ", docNoList));

            MyLib._myFrameWork _myFrameWork = new MyLib._myFrameWork();

            // Balance is the sum of calc_flag times the base-unit quantity. Lines whose trans_flag
            // is 14 or 16 with inquiry_type 1 contribute 0. Only rows with last_status 0 that
            // satisfy _allFlagQty are included. A row counts if its calc date is on or before the
            // day before docDate, or on docDate at or before docTime. Times are compared as text,
            // so "24:58" includes the whole of docDate.
            String _queryList =
                              "select " + _g.d.ic_trans_detail._item_code + "," + _g.d.ic_trans_detail._wh_code +
                              "," +
                              _g.d.ic_trans_detail._shelf_code + ",sum(" +
                              _g.d.ic_trans_detail._calc_flag + "*((case when " + _g.d.ic_trans_detail._trans_flag + " in (14,16) and " + _g.d.ic_trans_detail._inquiry_type + "=1 then 0 else " + _g.d.ic_trans_detail._qty + " end) * (" + _g.d.ic_trans_detail._stand_value +
                              "/" + _g.d.ic_trans_detail._divide_value + "))) as " + __fieldBalance + " from " +
                              _g.d.ic_trans_detail._table +
                              " where " + _g._icInfoFlag._allFlagQty + " and " + _g.d.ic_trans_detail._last_status + "=0 " +
                              " and " + _g.d.ic_trans_detail._item_code + " in (" + itemList.ToString() + ") " +
                              " and " + _g.d.ic_trans_detail._wh_code + " in (" + warehouseList.ToString() + ") " +
                              " and " + _g.d.ic_trans_detail._shelf_code + " in (" + locationList.ToString() + ") " +
                              " and (" + _g.d.ic_trans_detail._doc_date_calc + "<='" + MyLib._myGlobal._convertDateToQuery(_prevDate) +
                              "' or " +
                              "(" + _g.d.ic_trans_detail._doc_date_calc + "='" + MyLib._myGlobal._convertDateToQuery(docDate) +
                              "' and " + _g.d.ic_trans_detail._doc_time_calc + "<='" + docTime + "')) " +
                              " group by " + _g.d.ic_trans_detail._item_code + "," + _g.d.ic_trans_detail._wh_code + "," +
                              _g.d.ic_trans_detail._shelf_code +
                              " order by " + _g.d.ic_trans_detail._item_code + "," + _g.d.ic_trans_detail._wh_code + "," +
                              _g.d.ic_trans_detail._shelf_code;



            StringBuilder _query = new StringBuilder();
            _query.Append(_myGlobal._xmlHeader + "<node>");
            _query.Append(_myUtil._convertTextToXmlForQuery(_queryList));

            //==== คำนวณหาค่าทุนเฉลี่ย
            _query.Append(_myUtil._convertTextToXmlForQuery(
                                                       "select " + _myGlobal._fieldAndComma(_g.d.ic_inventory._code, _g.d.ic_inventory._unit_cost, _g.d.ic_inventory._name_1) +
                                                       " from " + _g.d.ic_inventory._table +
                                                       " where " + _g.d.ic_inventory._code + " in (" + itemList.ToString() +
                                                       ") order by " + _g.d.ic_inventory._code));




            _query.Append("</node>");

            string _queryListData = _query.ToString();

            ArrayList results = _myFrameWork._queryListGetData(_myGlobal._databaseName, _queryListData);

            return results;
        }

        /// <summary>
        /// ทำการ เทียบยอดคงเหลือ
        /// </summary>
        /// <param name="stockCount"></param>
        /// <param name="stockBalance"></param>
        /// <returns></returns>
        public List<_stkBalanceInfo> _processDiff(List<_stkBalanceInfo> stockCount, List<_stkBalanceInfo> stockBalance)
        {
            // Marks every balance row -1 first. Matched rows are then set to 0, so the rows still
            // at -1 after the loop are the ones no count row matched.
            List<_stkBalanceInfo> result = new List<_stkBalanceInfo>();

            for (int i = 0; i < stockBalance.Count; i++)
            {
                stockBalance[i].processFlag = -1;
            }

            for (int i = 0; i < stockCount.Count; i++)
            {
                _stkBalanceInfo _stockCount = stockCount[i];
                // Matches on item, warehouse, shelf and lot. Find and FindIndex both return the
                // first match, so if the balance list has duplicate keys, only the first is set to
                // 0 and the rest are reported as -1 below. Process never fills lot_number, so
                // there it is null on both sides and matching falls to item, warehouse and shelf.
                _stkBalanceInfo _findData = stockBalance.Find(delegate(_stkBalanceInfo x)
                {
                    return (
                        x.item_code == _stockCount.item_code
                        && x.wh_code == _stockCount.wh_code
                        && x.shelf_code == _stockCount.shelf_code
                        && x.lot_number == _stockCount.lot_number);
                });
                if (_findData != null)
                {
                    int _findIndex = stockBalance.FindIndex(delegate(_stkBalanceInfo x)
                    {
                        return (
                            x.item_code == _stockCount.item_code
                            && x.wh_code == _stockCount.wh_code
                            && x.shelf_code == _stockCount.shelf_code
                            && x.lot_number == _stockCount.lot_number);
                    });

                    //===================== เทียบ
                    if (_stockCount.qty != _findData.qty)
                    {
                        // The copy constructor does not copy processFlag, so each branch sets it
                        // explicitly. For example, count 10 against balance 7 gives flag 1 and qty
                        // 3, while count 4 against balance 7 gives flag -1 and qty 3.
                        _stkBalanceInfo _diff = (_stkBalanceInfo)_stockCount.Clone();

                        if (_stockCount.qty > _findData.qty)
                        {
                            _diff.processFlag = 1;
                            _diff.qty = _stockCount.qty - _findData.qty;
                        }
                        else
                        {
                            _diff.processFlag = -1;
                            _diff.qty = _findData.qty - _stockCount.qty;
                        }
                        result.Add(_diff);
                    }
                    // Equal quantities add nothing to the result but still mark the balance row as
                    // matched.
                    stockBalance[_findIndex].processFlag = 0;
                }
                else
                {
                    // A counted location with no balance row is reported whole, so count 5 gives
                    // flag 1 and qty 5.
                    _stkBalanceInfo _diff = (_stkBalanceInfo)_stockCount.Clone();
                    _diff.processFlag = 1;
                    _diff.qty = _stockCount.qty;
                    result.Add(_diff);
                }
            }

            //==== Record to send to 0 for status -1
            for (int i = 0; i < stockBalance.Count; i++)
            {
                // A balance row no count matched is added with its full balance qty and flag -1.
                // Because of the cross-product filter in GetStockBalanceQty, this can include
                // combinations that were never counted.
                if (stockBalance[i].processFlag == -1)
                {
                    _stkBalanceInfo _diff = (_stkBalanceInfo)stockBalance[i].Clone();
                    _diff.processFlag = -1;
                    result.Add(_diff);
                }
            }

            // The flags set on the caller's stockBalance objects stay changed after this method
            // returns.
            return result;
        }

        /// <summary>
        /// ประมวลผลระบบ
        /// </summary>
        public void Process()
        {
            VelreTecobal._smlFrameWork _util = new VelreTecobal._smlFrameWork();

            ArrayList results = GetDataForProcess();
            // Reads results[0] and results[1] by position and expects the header table to have a
            // row whenever detail rows exist.
            if (results.Count > 0)
            {
                DataTable _stockCountItemDataList = ((DataSet)results[0]).Tables[0];
                DataTable _docDateData = ((DataSet)results[1]).Tables[0];

                for (int row = 0; row < _stockCountItemDataList.Rows.Count; row++)
                {
                    string _item_code = _stockCountItemDataList.Rows[row]["item_code"].ToString();
                    string _wh_code = _stockCountItemDataList.Rows[row]["wh_code"].ToString();
                    string _shelf_code = _stockCountItemDataList.Rows[row]["shelf_code"].ToString();
                    decimal _qty = _myGlobal._decimalPhase(_stockCountItemDataList.Rows[row]["qty"].ToString());
                    int _itemType = _myGlobal._intPhase(_stockCountItemDataList.Rows[row][_g.d.ic_trans_detail._item_type].ToString());

                    if (!__itemCodeList.Contains(_item_code))
                        __itemCodeList.Add(_item_code);

                    if (!__whCodeList.Contains(_wh_code))
                        __whCodeList.Add(_wh_code);

                    if (!__shelfCodeList.Contains(_shelf_code))
                        __shelfCodeList.Add(_shelf_code);

                    _stkBalanceInfo _temp = new _stkBalanceInfo();
                    _temp.item_code = _item_code;
                    _temp.wh_code = _wh_code;
                    _temp.shelf_code = _shelf_code;
                    _temp.qty = _qty;
                    _temp.itemType = _itemType;
                    _stockCountItemsList.Add(_temp);
                }

                // Each code has its single quotes doubled and the codes are joined as 'a','b' for
                // the IN clauses in GetStockBalanceQty.
                string _item = "'" + string.Join("','", __itemCodeList.ConvertAll(x => x.Replace("'", "''")).ToArray()) + "'";
                string _wh = "'" + string.Join("','", __whCodeList.ConvertAll(x => x.Replace("'", "''")).ToArray()) + "'";
                string _shelf = "'" + string.Join("','", __shelfCodeList.ConvertAll(x => x.Replace("'", "''")).ToArray()) + "'";

                if (_stockCountItemDataList.Rows.Count > 0)
                {
                    DateTime _docDate = _myGlobal._convertDateFromQuery(_docDateData.Rows[0][_g.d.ic_trans._doc_date].ToString());
                    _docDate.AddDays(-1);
                    string _docTime = _docDateData.Rows[0][_g.d.ic_trans._doc_time].ToString();

                    string _docTimeBalance = "";
                    // Mode 0 passes "24:58", which is later than any real HH:MM time as text, so
                    // the whole document day counts toward the balance.
                    if (_mode == 0)
                    {
                        // ตรวจสอบจากวันที่ในระบบ
                        _docTimeBalance = "24:58";
                        _docTime = "24:59";
                    }
                    else
                    {
                        // ตรวจสอบตามวันที่
                        string[] _timeSpit = _docTime.Split(new char[] { ':' });
                        int _hour = (int)_myGlobal._decimalPhase(_timeSpit[0].ToString());
                        int _min = (int)_myGlobal._decimalPhase(_timeSpit[1].ToString());
                        if ((_min = _min - 1) < 0)
                        {
                            _min = 59;
                            _hour--;
                        }
                        _docTimeBalance = string.Format("{0:00}:{1:00}", _hour, _min);
                    }

                    // The date is taken from the earliest document's header row, as found by the
                    // date ordering in GetDataForProcess.
                    ArrayList _resultBalance = GetStockBalanceQty(_docDate, _docTimeBalance, _item.ToString(), _wh.ToString(), _shelf.ToString());

                    DataTable _stockBalance = ((DataSet)_resultBalance[0]).Tables[0];
                    DataTable _stockCost = ((DataSet)_resultBalance[1]).Tables[0];
                    // Balance rows get no lot_number or itemType, so itemType stays 0 in any -1
                    // result built from them.
                    for (int row = 0; row < _stockBalance.Rows.Count; row++)
                    {
                        string _item_code = _stockBalance.Rows[row][_g.d.ic_trans_detail._item_code].ToString();
                        string _wh_code = _stockBalance.Rows[row][_g.d.ic_trans_detail._wh_code].ToString();
                        string _shelf_code = _stockBalance.Rows[row][_g.d.ic_trans_detail._shelf_code].ToString();

                        decimal _qty = _myGlobal._decimalPhase(_stockBalance.Rows[row][__fieldBalance].ToString());

                        _stkBalanceInfo _temp = new _stkBalanceInfo();
                        _temp.item_code = _item_code;
                        _temp.wh_code = _wh_code;
                        _temp.shelf_code = _shelf_code;
                        _temp.qty = _qty;
                        _stockBalanceList.Add(_temp);
                    }

                    // Overwrites the earlier result. The inputs are the accumulated lists, so
                    // repeated Process calls compare all rows gathered so far.
                    _processDiffResult = _processDiff(_stockCountItemsList, _stockBalanceList);
                }
            }
        }

    }

    /// <summary>
    /// ข้อมูลคงเหลือ ทั้ง start และ run
    /// </summary>
    public class _stkBalanceInfo : ICloneable
    {
        /// <summary>
        /// รหัสสินค้า
        /// </summary>
        public string item_code;

        /// <summary>
        /// The copy constructor and Clone carry these fields, but Process never sets them.
        /// </summary>
        public string lot_number;
        public string mfn_name;
        public string expire_date;
        public string mfd_date;

        /// <summary>
        /// รหัสคลัง
        /// </summary>
        public string wh_code;
        /// <summary>
        /// รหัสที่เก็บ
        /// </summary>
        public string shelf_code;

        /// <summary>
        /// จำนวน
        /// </summary>
        public decimal qty;
        /// <summary>
        /// ประเภท
        /// 0 = สินค้าทั่วไป
        /// 1 = เซียว
        /// 2 = ชุด
        /// </summary>
        public int itemType;
        /// <summary>
        /// ประมวลผล -1 = ตีLสีแดง, 0 = นับเท่ากัน, 1 = ตัดชื่อ
        /// </summary>
        public int processFlag;

        /// <summary>
        /// Constructor
        /// </summary>
        public _stkBalanceInfo()
        {
        }

        /// <summary>
        /// Copy
        /// </summary>
        /// <param name="s"></param>
        public _stkBalanceInfo(_stkBalanceInfo s)
        {
            // Copies every field except processFlag. Strings are shared, which is harmless because
            // they cannot be changed.
            this.item_code = s.item_code;
            this.lot_number = s.lot_number;
            this.expire_date = s.expire_date;
            this.mfn_name = s.mfn_name;
            this.mfd_date = s.mfd_date;
            this.wh_code = s.wh_code;
            this.shelf_code = s.shelf_code;
            this.qty = s.qty;
            this.itemType = s.itemType;
        }

        public object Clone()
        {
            // Returns a new instance via the copy constructor, so processFlag on the clone always
            // starts at 0.
            _stkBalanceInfo d = new _stkBalanceInfo(this);
            return (object)d;
        }
    }


}
