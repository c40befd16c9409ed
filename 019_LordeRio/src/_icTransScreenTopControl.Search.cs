/*
 * Fills in the display names and reference data that sit beside the header codes of a transaction
 * screen. It sends one batched lookup to the database, then checks each returned result against
 * the field it belongs to. _search reads the codes from the screen and builds a list of select
 * statements inside one XML node. The set and order of those statements depend on
 * _icTransControlType, and a counter records each query's position. One call to
 * _myFrameWork._queryListGetData runs the batch, and a second switch on the same control type
 * passes each DataSet by position to _searchAndWarning, _checkCreditDay or the referenced-document
 * status checks. The two switches must stay in step, because adding, removing or reordering a
 * query in the first shifts every position the second reads.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using MyLib;
using System.Text;

namespace LordeRio
{
    public partial class _icTransScreenTopControl : _myScreen
    {
        /// <summary>
        /// Runs the whole lookup for the current header values. warning is passed on to the
        /// _searchAndWarning calls, except one branch that passes false. Any exception inside is
        /// swallowed by the empty catch at the end, such as a failed cast or an index past the end
        /// of the result list. The method then ends without a message and without updating
        /// _last_cust_code.
        /// </summary>
        public void _search(bool warning)
        {
            // Returns before any database access when _myGlobal._isDesignMode is set, leaving
            // every screen field untouched.
            if (_myGlobal._isDesignMode)
                return;
            // The three messages are looked up once here and reused by the referenced-document
            // checks below. The first is shown when the referenced row has last_status 1, the
            // second when doc_success is 1, and the third when a used status is 1.
            global::System.String _message1 = _myGlobal._resource("เอกสารนี้มีการยกเลิกไปแล้ว ไม่สามารถนำมายกเลิกได้");
            global::System.String _message2 = _myGlobal._resource("เอกสารนี้มีปิดรายการไปแล้ว ไม่สามารถนำมายกเลิกได้");
            global::System.String _message3 = _myGlobal._resource("เอกสารนี้มีการอ้างอิงรายการไปแล้ว ไม่สามารถนำมายกเลิกได้");
            // The code in cust_code is read once and reused by both credit-day queries, by every
            // _checkCreditDay call and by the final assignment to _last_cust_code.
            string _custCode = _getDataStr(_g.d.ic_trans._cust_code);
            try
            {
                // _counter is the zero-based position the next appended query will have in the
                // result list. It is incremented after every Append so that the positions saved
                // later, such as _saleCodeIndex and _whFromIndex, point at the matching DataSet.
                int _counter = 0;
                StringBuilder _query = new StringBuilder();
                // Every query is wrapped by _convertTextToXmlForQuery and placed inside one node
                // element after the XML header. The whole set travels to the server in a single
                // call, and the node is closed only after the last fixed lookup.
                _query.Append(_myGlobal._xmlHeader + "<node>");
                // Position 0 is the document group name for every control type. Each value placed
                // in a literal is uppercased and has every single quote doubled, and the column
                // side is wrapped by _addUpper, so matching ignores letter case. For a code typed
                // as o'k, the literal becomes 'O''K'.
                _query.Append(MyLib._myUtil._convertTextToXmlForQuery(@"select " + _g.d.erp_doc_group._name_1 + @" from " + _g.d.erp_doc_group._table + @" where " + _myGlobal._addUpper(_g.d.erp_doc_group._code) + @"='" + _getDataStr(_g.d.ic_trans._doc_group).ToUpper().Replace("'", "''") + @"'"));
                _counter++;
                // Customer lookup returning name_1, the credit day under the alias held in
                // _creditDayFieldName, credit_status and status. Both detail values come from
                // correlated subqueries on ar_customer_detail wrapped in coalesce. A customer with
                // no detail row therefore reports 0 instead of null, while a code that matches no
                // customer gives a result with no rows.
                string _queryCreditDay = @"select " + _g.d.ar_customer._name_1 + @",coalesce((select " + _g.d.ar_customer_detail._credit_day + @" from " + _g.d.ar_customer_detail._table + @" where " + _g.d.ar_customer_detail._table + @"." + _g.d.ar_customer_detail._ar_code + @"=" + _g.d.ar_customer._table + @"." + _g.d.ar_customer._code + @"),0)  as " + _creditDayFieldName + @",coalesce((select " + _g.d.ar_customer_detail._credit_status + @" from " + _g.d.ar_customer_detail._table + @" where " + _g.d.ar_customer_detail._table + @"." + _g.d.ar_customer_detail._ar_code + @"=" + _g.d.ar_customer._table + @"." + _g.d.ar_customer._code + @"),0)  as " + _g.d.ar_customer_detail._credit_status + @"," + _g.d.ar_customer._status + @" from " + _g.d.ar_customer._table + @" where " + _myGlobal._addUpper(_g.d.ar_customer._code) + @"='" + _custCode.ToUpper().Replace("'", "''") + @"'";
                // Supplier counterpart of the customer query, returning only name_1 and the credit
                // day under the same alias, with the same coalesce default of 0. The customer and
                // supplier results therefore expose the credit day under one column name.
                string _queryCreditDayAP = @"select " + _g.d.ap_supplier._name_1 + @",coalesce((select " + _g.d.ap_supplier_detail._credit_day + @" from " + _g.d.ap_supplier_detail._table + @" where " + _g.d.ap_supplier_detail._table + @"." + _g.d.ap_supplier_detail._ap_code + @"=" + _g.d.ap_supplier._table + @"." + _g.d.ap_supplier._code + @"),0)  as " + _creditDayFieldName + @" from " + _g.d.ap_supplier._table + @" where " + _myGlobal._addUpper(_g.d.ap_supplier._code) + @"='" + _custCode.ToUpper().Replace("'", "''") + @"'";
                // Looks up the name of the user stored in user_request, not sale_code. The
                // sale_code user is looked up separately among the fixed queries after the switch.
                string _querySale = @"select " + _g.d.erp_user._name_1 + @" from " + _g.d.erp_user._table + @" where " + _myGlobal._addUpper(_g.d.erp_user._code) + @"='" + _getDataStr(_g.d.ic_trans._user_request).ToUpper().Replace("'", "''") + @"'";
                string _queryUserApprove = @"select " + _g.d.erp_user._name_1 + @" from " + _g.d.erp_user._table + @" where " + _myGlobal._addUpper(_g.d.erp_user._code) + @"='" + _getDataStr(_g.d.ic_trans._user_approve).ToUpper().Replace("'", "''") + @"'";
                // Approval group name selected by approve_code. Among the types shown,
                // ซื้อ_ใบสั่งซื้อ, ขาย_ขายสินค้าและบริการ, ซื้อ_เสนอซื้อ and ซื้อ_ซื้อสินค้า
                // append it. Whenever the approver query is also appended, this one comes first.
                string _queryApproveGroup = @"select " + _g.d.erp_user_group._name_1 + @" from " + _g.d.erp_user_group._table + @" where " + _myGlobal._addUpper(_g.d.erp_user_group._code) + @"='" + _getDataStr(_g.d.ic_trans._approve_code).ToUpper().Replace("'", "''") + @"'";
                // The referenced document number is uppercased and escaped once here. Every
                // ic_trans status query below shares it to read the referenced row's date and
                // status columns.
                string _docRef = _getDataStr(_g.d.ic_trans._doc_ref).ToUpper().Replace("'", "''");
                // First switch, which chooses the extra queries that follow position 0. A type
                // with no case here appends nothing, so the fixed lookups after the switch then
                // start at position 1.
                switch (_icTransControlType)
                {
                    // The ขาย_เสนอราคา, ขาย_สั่งจอง and ขาย_สั่งขาย types, with or without
                    // _อนุมัติ, append the same three queries. The customer goes at 1, the
                    // user_request user at 2 and the approver at 3, which their second-switch
                    // branches read by those numbers.
                    case _g.g._transControlTypeEnum.ขาย_เสนอราคา:
                    case _g.g._transControlTypeEnum.ขาย_เสนอราคา_อนุมัติ:
                        _query.Append(MyLib._myUtil._convertTextToXmlForQuery(_queryCreditDay));
                        _counter++;
                        _query.Append(MyLib._myUtil._convertTextToXmlForQuery(_querySale));
                        _counter++;
                        _query.Append(MyLib._myUtil._convertTextToXmlForQuery(_queryUserApprove));
                        _counter++;
                        break;
                    case _g.g._transControlTypeEnum.ขาย_สั่งจอง:
                    case _g.g._transControlTypeEnum.ขาย_สั่งจอง_อนุมัติ:
                        _query.Append(MyLib._myUtil._convertTextToXmlForQuery(_queryCreditDay));
                        _counter++;
                        _query.Append(MyLib._myUtil._convertTextToXmlForQuery(_querySale));
                        _counter++;
                        _query.Append(MyLib._myUtil._convertTextToXmlForQuery(_queryUserApprove));
                        _counter++;
                        break;
                    case _g.g._transControlTypeEnum.ขาย_สั่งขาย:
                    case _g.g._transControlTypeEnum.ขาย_สั่งขาย_อนุมัติ:
                        _query.Append(MyLib._myUtil._convertTextToXmlForQuery(_queryCreditDay));
                        _counter++;
                        _query.Append(MyLib._myUtil._convertTextToXmlForQuery(_querySale));
                        _counter++;
                        _query.Append(MyLib._myUtil._convertTextToXmlForQuery(_queryUserApprove));
                        _counter++;
                        break;
                    // The ซื้อ_ขอซื้อ types use the supplier query at 1, then the user_request
                    // user at 2 and the approver at 3.
                    case _g.g._transControlTypeEnum.ซื้อ_ขอซื้อ:
                    case _g.g._transControlTypeEnum.ซื้อ_ขอซื้อ_อนุมัติ:
                        _query.Append(MyLib._myUtil._convertTextToXmlForQuery(_queryCreditDayAP));
                        _counter++;
                        _query.Append(MyLib._myUtil._convertTextToXmlForQuery(_querySale));
                        _counter++;
                        _query.Append(MyLib._myUtil._convertTextToXmlForQuery(_queryUserApprove));
                        _counter++;
                        break;
                    // The ซื้อ_ใบสั่งซื้อ types add the approval group. This gives the supplier at
                    // 1, the requester at 2, the group at 3 and the approver at 4.
                    case _g.g._transControlTypeEnum.ซื้อ_ใบสั่งซื้อ:
                    case _g.g._transControlTypeEnum.ซื้อ_ใบสั่งซื้อ_อนุมัติ:
                        _query.Append(MyLib._myUtil._convertTextToXmlForQuery(_queryCreditDayAP));
                        _counter++;
                        _query.Append(MyLib._myUtil._convertTextToXmlForQuery(_querySale));
                        _counter++;
                        _query.Append(MyLib._myUtil._convertTextToXmlForQuery(_queryApproveGroup));
                        _counter++;
                        _query.Append(MyLib._myUtil._convertTextToXmlForQuery(_queryUserApprove));
                        _counter++;
                        break;
                    // Each single-query case from here to ขาย_รับคืนสินค้า_ลดหนี้ puts only the
                    // customer query at position 1. _saleCodeIndex then becomes 2 and the sale
                    // group lands at 3.
                    case _g.g._transControlTypeEnum.ขาย_ตั้งหนี้_พาเชียล:
                        _query.Append(MyLib._myUtil._convertTextToXmlForQuery(_queryCreditDay));
                        _counter++;
                        break;
                    case _g.g._transControlTypeEnum.ขาย_ส่งสินค้า_พาเชียล:
                        _query.Append(MyLib._myUtil._convertTextToXmlForQuery(_queryCreditDay));
                        _counter++;
                        break;
                    case _g.g._transControlTypeEnum.ขายต่างประเทศ_ขายสินค้า:
                    case _g.g._transControlTypeEnum.ขายต่างประเทศ_ส่งสินค้า:
                        _query.Append(MyLib._myUtil._convertTextToXmlForQuery(_queryCreditDay));
                        _counter++;
                        break;
                    case _g.g._transControlTypeEnum.ขาย_เพิ่มหนี้:
                        _query.Append(MyLib._myUtil._convertTextToXmlForQuery(_queryCreditDay));
                        _counter++;
                        break;
                    case _g.g._transControlTypeEnum.ขาย_รับคืนสินค้า_ลดหนี้:
                        _query.Append(MyLib._myUtil._convertTextToXmlForQuery(_queryCreditDay));
                        _counter++;
                        break;
                    // ขาย_ขายสินค้าและบริการ appends four queries at positions 1 to 4. The sale
                    // code and sale group lookups after the switch therefore land at 5 and 6,
                    // which is where its second-switch branch reads them.
                    case _g.g._transControlTypeEnum.ขาย_ขายสินค้าและบริการ:
                        _query.Append(MyLib._myUtil._convertTextToXmlForQuery(_queryCreditDay));
                        _counter++;
                        _query.Append(MyLib._myUtil._convertTextToXmlForQuery(_querySale));
                        _counter++;
                        _query.Append(MyLib._myUtil._convertTextToXmlForQuery(_queryApproveGroup));
                        _counter++;
                        _query.Append(MyLib._myUtil._convertTextToXmlForQuery(_queryUserApprove));
                        _counter++;
                        break;
                    // These receipt types append only the supplier at 1. For them the fixed
                    // lookups become sale code 2, sale group 3, _whFromIndex 4 and
                    // _locationFromIndex 5.
                    case _g.g._transControlTypeEnum.ซื้อ_รับสินค้า_พาเชียล:
                        _query.Append(MyLib._myUtil._convertTextToXmlForQuery(_queryCreditDayAP));
                        _counter++;
                        break;
                    case _g.g._transControlTypeEnum.ซื้อต่างประเทศ_รับสินค้า:
                        _query.Append(MyLib._myUtil._convertTextToXmlForQuery(_queryCreditDayAP));
                        _counter++;
                        break;
                    case _g.g._transControlTypeEnum.ซื้อ_รับสินค้าฝาก:
                        _query.Append(MyLib._myUtil._convertTextToXmlForQuery(_queryCreditDayAP));
                        _counter++;
                        break;
                    // ซื้อ_เสนอซื้อ has no approver query, so it stops at position 3 with the
                    // approval group. Its second-switch branch reads no further than index 3.
                    case _g.g._transControlTypeEnum.ซื้อ_เสนอซื้อ:
                        _query.Append(MyLib._myUtil._convertTextToXmlForQuery(_queryCreditDayAP));
                        _counter++;
                        _query.Append(MyLib._myUtil._convertTextToXmlForQuery(_querySale));
                        _counter++;
                        _query.Append(MyLib._myUtil._convertTextToXmlForQuery(_queryApproveGroup));
                        _counter++;
                        break;
                    case _g.g._transControlTypeEnum.ซื้อ_จ่ายเงินมัดจำ:
                        _query.Append(MyLib._myUtil._convertTextToXmlForQuery(_queryCreditDayAP));
                        _counter++;
                        break;
                    // ซื้อ_ซื้อสินค้า uses the same four-query layout as ซื้อ_ใบสั่งซื้อ, from
                    // supplier at 1 to approver at 4.
                    case _g.g._transControlTypeEnum.ซื้อ_ซื้อสินค้า:
                        _query.Append(MyLib._myUtil._convertTextToXmlForQuery(_queryCreditDayAP));
                        _counter++;
                        _query.Append(MyLib._myUtil._convertTextToXmlForQuery(_querySale));
                        _counter++;
                        _query.Append(MyLib._myUtil._convertTextToXmlForQuery(_queryApproveGroup));
                        _counter++;
                        _query.Append(MyLib._myUtil._convertTextToXmlForQuery(_queryUserApprove));
                        _counter++;
                        break;
                    // These _ยกเลิก types pair the supplier at 1 with the referenced document at
                    // 2. This query also selects used_status_2, which the matching branch below
                    // tests alongside the other three status columns.
                    case _g.g._transControlTypeEnum.ซื้อ_ซื้อสินค้า_ยกเลิก:
                    case _g.g._transControlTypeEnum.ซื้อ_ตั้งหนี้_พาเชียล_ยกเลิก:
                    case _g.g._transControlTypeEnum.ซื้อ_ส่งคืนสินค้า_ยกเลิก:
                        _query.Append(MyLib._myUtil._convertTextToXmlForQuery(_queryCreditDayAP));
                        _counter++;
                        // The referenced row is found by its uppercased doc_no. A number that
                        // matches no document gives an empty table, not an error.
                        _query.Append(MyLib._myUtil._convertTextToXmlForQuery(@"select " + _g.d.ic_trans._doc_date + @"," + _g.d.ic_trans._last_status + @"," + _g.d.ic_trans._doc_success + @"," + _g.d.ic_trans._used_status + "," + _g.d.ic_trans._used_status_2 + " from " + _g.d.ic_trans._table + @" where " + _myGlobal._addUpper(_g.d.ic_trans._doc_no) + @"='" + _docRef + @"'"));
                        _counter++;
                        break;
                    // These sales _ยกเลิก types read the customer at 1 and the referenced document
                    // at 2. Their status query leaves out used_status_2, so their branch below
                    // tests three columns.
                    case _g.g._transControlTypeEnum.ขาย_เสนอราคา_ยกเลิก:
                    case _g.g._transControlTypeEnum.ขาย_สั่งจอง_ยกเลิก:
                    case _g.g._transControlTypeEnum.ขาย_สั่งขาย_ยกเลิก:
                    case _g.g._transControlTypeEnum.ขาย_ส่งสินค้า_พาเชียล_ยกเลิก:
                        _query.Append(MyLib._myUtil._convertTextToXmlForQuery(_queryCreditDay));
                        _counter++;
                        // Selects doc_date and three status columns but not used_status_2. The
                        // branch for these types must not read that column.
                        _query.Append(MyLib._myUtil._convertTextToXmlForQuery(@"select " + _g.d.ic_trans._doc_date + @"," + _g.d.ic_trans._last_status + @"," + _g.d.ic_trans._doc_success + @"," + _g.d.ic_trans._used_status + " from " + _g.d.ic_trans._table + @" where " + _myGlobal._addUpper(_g.d.ic_trans._doc_no) + @"='" + _docRef + @"'"));
                        _counter++;
                        break;
                    // These _ยกเลิก types do select used_status_2, and their second-switch branch
                    // tests four status columns.
                    case _g.g._transControlTypeEnum.ขาย_ขายสินค้าและบริการ_ยกเลิก:
                    case _g.g._transControlTypeEnum.ขาย_ตั้งหนี้_พาเชียล_ยกเลิก:
                    case _g.g._transControlTypeEnum.ขายต่างประเทศ_ขายสินค้า_ยกเลิก:
                        _query.Append(MyLib._myUtil._convertTextToXmlForQuery(_queryCreditDay));
                        _counter++;
                        _query.Append(MyLib._myUtil._convertTextToXmlForQuery(@"select " + _g.d.ic_trans._doc_date + @"," + _g.d.ic_trans._last_status + @"," + _g.d.ic_trans._doc_success + @"," + _g.d.ic_trans._used_status + @"," + _g.d.ic_trans._used_status_2 + " from " + _g.d.ic_trans._table + @" where " + _myGlobal._addUpper(_g.d.ic_trans._doc_no) + @"='" + _docRef + @"'"));
                        _counter++;
                        break;
                    // The remaining purchase-side _ยกเลิก types select the same columns as the
                    // sales group above, without used_status_2, and put the supplier query at 1.
                    case _g.g._transControlTypeEnum.ซื้อ_เสนอซื้อ_ยกเลิก:
                    case _g.g._transControlTypeEnum.ซื้อ_ใบสั่งซื้อ_ยกเลิก:
                    case _g.g._transControlTypeEnum.ซื้อ_ขอซื้อ_ยกเลิก:
                    case _g.g._transControlTypeEnum.ซื้อ_ขอซื้อ_อนุมัติ_ยกเลิก:
                    case _g.g._transControlTypeEnum.ซื้อ_รับสินค้า_พาเชียล_ยกเลิก:
                    case _g.g._transControlTypeEnum.ซื้อ_เพิ่มหนี้_ยกเลิก:
                    case _g.g._transControlTypeEnum.ซื้อ_ลดหนี้_ยกเลิก:
                    case _g.g._transControlTypeEnum.ซื้อต่างประเทศ_ซื้อสินค้า_ยกเลิก:
                    case _g.g._transControlTypeEnum.ซื้อต่างประเทศ_รับสินค้า_ยกเลิก:
                        _query.Append(MyLib._myUtil._convertTextToXmlForQuery(_queryCreditDayAP));
                        _counter++;
                        _query.Append(MyLib._myUtil._convertTextToXmlForQuery(@"select " + _g.d.ic_trans._doc_date + @"," + _g.d.ic_trans._last_status + @"," + _g.d.ic_trans._doc_success + @"," + _g.d.ic_trans._used_status + " from " + _g.d.ic_trans._table + @" where " + _myGlobal._addUpper(_g.d.ic_trans._doc_no) + @"='" + _docRef + @"'"));
                        _counter++;
                        break;
                    // These types need only the supplier at 1. คลัง_รับฝากสินค้า is listed here
                    // too, so its second-switch branch finds the supplier at 1, the source
                    // warehouse at 4 and the shelf at 5.
                    case _g.g._transControlTypeEnum.เจ้าหนี้_จ่ายเงินล่วงหน้า:
                    case _g.g._transControlTypeEnum.เจ้าหนี้_ตั้งหนี้:
                    case _g.g._transControlTypeEnum.เจ้าหนี้_เพิ่มหนี้อื่น:
                    case _g.g._transControlTypeEnum.เจ้าหนี้_ลดหนี้อื่น:
                    case _g.g._transControlTypeEnum.เจ้าหนี้_ใบรับวางบิล:
                    case _g.g._transControlTypeEnum.เจ้าหนี้_จ่ายชำระหนี้:
                    case _g.g._transControlTypeEnum.เจ้าหนี้_ใบเตรียมจ่าย:
                    case _g.g._transControlTypeEnum.ซื้อ_ตั้งหนี้_พาเชียล:
                    case _g.g._transControlTypeEnum.ซื้อ_เพิ่มหนี้:
                    case _g.g._transControlTypeEnum.ซื้อ_ส่งคืนสินค้า:
                    case _g.g._transControlTypeEnum.ซื้อต่างประเทศ_ซื้อสินค้า:
                    case _g.g._transControlTypeEnum.ซื้อ_ลดหนี้:
                    case _g.g._transControlTypeEnum.คลัง_รับฝากสินค้า:
                        _query.Append(MyLib._myUtil._convertTextToXmlForQuery(_queryCreditDayAP));
                        _counter++;
                        break;
                    // ลูกหนี้_รายได้อื่น and ลูกหนี้_รับเงินมัดจำ append only the customer at 1.
                    // That puts _saleCodeIndex at 2 for the optional sale-code check below.
                    case _g.g._transControlTypeEnum.ลูกหนี้_รายได้อื่น:
                    case _g.g._transControlTypeEnum.ลูกหนี้_รับเงินมัดจำ:
                        _query.Append(MyLib._myUtil._convertTextToXmlForQuery(_queryCreditDay));
                        _counter++;
                        break;
                    // For these เจ้าหนี้ _ยกเลิก types the order is reversed. The referenced
                    // document goes first at 1 and the supplier second at 2, and the second switch
                    // reads them in that same order.
                    case _g.g._transControlTypeEnum.เจ้าหนี้_ตั้งหนี้_ยกเลิก:
                    case _g.g._transControlTypeEnum.เจ้าหนี้_เพิ่มหนี้อื่น_ยกเลิก:
                    case _g.g._transControlTypeEnum.เจ้าหนี้_ลดหนี้อื่น_ยกเลิก:
                        // Only doc_date, last_status and used_status are selected here. Of these,
                        // the branch below reads doc_date and last_status.
                        _query.Append(MyLib._myUtil._convertTextToXmlForQuery(@"select " + _g.d.ic_trans._doc_date + @"," + _g.d.ic_trans._last_status + @"," + _g.d.ic_trans._used_status + @" from " + _g.d.ic_trans._table + @" where " + _myGlobal._addUpper(_g.d.ic_trans._doc_no) + @"='" + _docRef + @"'"));
                        _counter++;
                        _query.Append(MyLib._myUtil._convertTextToXmlForQuery(_queryCreditDayAP));
                        _counter++;
                        break;
                    // The ลูกหนี้ _ยกเลิก types use the same reversed order, with the referenced
                    // document at 1 and the customer at 2.
                    case _g.g._transControlTypeEnum.ลูกหนี้_ตั้งหนี้_ยกเลิก:
                    case _g.g._transControlTypeEnum.ลูกหนี้_เพิ่มหนี้อื่น_ยกเลิก:
                    case _g.g._transControlTypeEnum.ลูกหนี้_ลดหนี้อื่น_ยกเลิก:
                        _query.Append(MyLib._myUtil._convertTextToXmlForQuery(@"select " + _g.d.ic_trans._doc_date + @"," + _g.d.ic_trans._last_status + @"," + _g.d.ic_trans._used_status + @" from " + _g.d.ic_trans._table + @" where " + _myGlobal._addUpper(_g.d.ic_trans._doc_no) + @"='" + _docRef + @"'"));
                        _counter++;
                        _query.Append(MyLib._myUtil._convertTextToXmlForQuery(_queryCreditDay));
                        _counter++;
                        break;
                    // These ลูกหนี้ types append only the customer query, at position 1.
                    case _g.g._transControlTypeEnum.ลูกหนี้_รับเงินล่วงหน้า:
                    case _g.g._transControlTypeEnum.ลูกหนี้_ตั้งหนี้:
                    case _g.g._transControlTypeEnum.ลูกหนี้_เพิ่มหนี้อื่น:
                    case _g.g._transControlTypeEnum.ลูกหนี้_ลดหนี้อื่น:
                    case _g.g._transControlTypeEnum.ลูกหนี้_ใบวางบิล:
                    case _g.g._transControlTypeEnum.ลูกหนี้_รับชำระหนี้:
                    case _g.g._transControlTypeEnum.ลูกหนี้_ใบเตรียมรับ:
                        _query.Append(MyLib._myUtil._convertTextToXmlForQuery(_queryCreditDay));
                        _counter++;
                        break;
                    case _g.g._transControlTypeEnum.เจ้าหนี้_ค่าใช้จ่ายอื่น:
                        _query.Append(MyLib._myUtil._convertTextToXmlForQuery(_queryCreditDayAP));
                        _counter++;
                        break;
                    // These _ยกเลิก types look up only the referenced document, at 1, with no
                    // customer or supplier query. Their branch below reads its doc_date,
                    // last_status and used_status.
                    case _g.g._transControlTypeEnum.เงินสดธนาคาร_ถอนเงิน_ยกเลิก:
                    case _g.g._transControlTypeEnum.เงินสดธนาคาร_โอนเงิน_ยกเลิก:
                    case _g.g._transControlTypeEnum.เงินสดธนาคาร_รายได้อื่น_ยกเลิก:
                    case _g.g._transControlTypeEnum.เจ้าหนี้_ค่าใช้จ่ายอื่น_ยกเลิก:
                    case _g.g._transControlTypeEnum.เงินสดธนาคาร_ค่าใช้จ่ายอื่น_ยกเลิก:
                    case _g.g._transControlTypeEnum.เงินสดธนาคาร_เช็คนำฝาก_ยกเลิก:
                    case _g.g._transControlTypeEnum.เงินสดธนาคาร_เช็คผ่าน_ยกเลิก:
                    case _g.g._transControlTypeEnum.เงินสดธนาคาร_เช็คคืน_ยกเลิก:
                    case _g.g._transControlTypeEnum.เงินสดธนาคาร_เช็คจ่าย_ยกเลิก:
                    case _g.g._transControlTypeEnum.ลูกหนี้_รับเงินล่วงหน้า_ยกเลิก:
                    case _g.g._transControlTypeEnum.ลูกหนี้_รับเงินมัดจำ_ยกเลิก:
                    case _g.g._transControlTypeEnum.ลูกหนี้_คืนเงินมัดจำ_ยกเลิก:
                    case _g.g._transControlTypeEnum.เจ้าหนี้_จ่ายเงินมัดจำ_ยกเลิก:
                    case _g.g._transControlTypeEnum.เจ้าหนี้_คืนเงินมัดจำ_ยกเลิก:
                        _query.Append(MyLib._myUtil._convertTextToXmlForQuery(@"select " + _g.d.ic_trans._doc_date + @"," + _g.d.ic_trans._last_status + @"," + _g.d.ic_trans._used_status + @" from " + _g.d.ic_trans._table + @" where " + _myGlobal._addUpper(_g.d.ic_trans._doc_no) + @"='" + _docRef + @"'"));
                        _counter++;
                        break;
                    // The เงินสดธนาคาร types look up the name of the pass book in pass_book_code
                    // at position 1, instead of any customer or supplier.
                    case _g.g._transControlTypeEnum.เงินสดธนาคาร_ฝากเงิน:
                    case _g.g._transControlTypeEnum.เงินสดธนาคาร_ถอนเงิน:
                    case _g.g._transControlTypeEnum.เงินสดธนาคาร_โอนเงิน:
                    case _g.g._transControlTypeEnum.เงินสดธนาคาร_รายได้อื่น:
                    case _g.g._transControlTypeEnum.เงินสดธนาคาร_ค่าใช้จ่ายอื่น:
                    case _g.g._transControlTypeEnum.เงินสดธนาคาร_เช็คนำฝาก:
                    case _g.g._transControlTypeEnum.เงินสดธนาคาร_เช็คผ่าน:
                        _query.Append(MyLib._myUtil._convertTextToXmlForQuery(@"select " + _g.d.erp_pass_book._name_1 + @" from " + _g.d.erp_pass_book._table + @" where " + _myGlobal._addUpper(_g.d.erp_pass_book._code) + @"='" + _getDataStr(_g.d.ic_trans._pass_book_code).ToUpper().Replace("'", "''") + @"'"));
                        _counter++;
                        break;
                    // คลัง_ปรับปรุง_ขาด_เกิน adds the customer query at 1. Its warehouse and shelf
                    // positions are therefore one higher than those of the other คลัง_ types
                    // handled with it below.
                    case _g.g._transControlTypeEnum.คลัง_ปรับปรุง_ขาด_เกิน:
                        _query.Append(MyLib._myUtil._convertTextToXmlForQuery(_queryCreditDay));
                        _counter++;
                        break;
                    // The บริการ_ types read the customer at 1 and only the referenced document's
                    // doc_date at 2. This puts their sale code at 3.
                    case _g.g._transControlTypeEnum.บริการ_ใบรับงาน:
                    case _g.g._transControlTypeEnum.บริการ_ใบส่งงาน:
                    case _g.g._transControlTypeEnum.บริการ_ใบปิดงาน:
                        _query.Append(MyLib._myUtil._convertTextToXmlForQuery(_queryCreditDay));
                        _counter++;
                        _query.Append(MyLib._myUtil._convertTextToXmlForQuery(@"select " + _g.d.ic_trans._doc_date + @" from " + _g.d.ic_trans._table + @" where " + _myGlobal._addUpper(_g.d.ic_trans._doc_no) + @"='" + _docRef + @"'"));
                        _counter++;
                        break;
                }
                // Each warehouse code is escaped once because it is used twice: in the warehouse
                // name query and as the warehouse filter of the matching shelf query.
                string _whFrom = _getDataStr(_g.d.ic_trans._wh_from).ToUpper().Replace("'", "''");
                string _whTo = _getDataStr(_g.d.ic_trans._wh_to).ToUpper().Replace("'", "''");
                // Six lookups are appended after the switch for every type, so their positions are
                // known only at run time, and each is saved before its Append. For a type with no
                // extra queries, the sale code is at 1, the sale group at 2, and the warehouses
                // and shelves at 3 to 6.
                int _saleCodeIndex = _counter;
                // Name of the user in sale_code. The sale group query that follows has no saved
                // index, and branches read it by fixed numbers such as 3 or 6, which equal
                // _saleCodeIndex plus one for their types.
                _query.Append(MyLib._myUtil._convertTextToXmlForQuery(@"select " + _g.d.erp_user._name_1 + @" from " + _g.d.erp_user._table + @" where " + _myGlobal._addUpper(_g.d.erp_user._code) + @"='" + _getDataStr(_g.d.ic_trans._sale_code).ToUpper().Replace("'", "''") + @"'"));
                _counter++;
                _query.Append(MyLib._myUtil._convertTextToXmlForQuery(@"select " + _g.d.erp_user_group._name_1 + @" from " + _g.d.erp_user_group._table + @" where " + _myGlobal._addUpper(_g.d.erp_user_group._code) + @"='" + _getDataStr(_g.d.ic_trans._sale_group).ToUpper().Replace("'", "''") + @"'"));
                _counter++;
                // The source warehouse name. The location-from index is saved right after it, so
                // the shelf result always sits one position after the warehouse result.
                int _whFromIndex = _counter;
                _query.Append(MyLib._myUtil._convertTextToXmlForQuery(@"select " + _g.d.ic_warehouse._name_1 + @" from " + _g.d.ic_warehouse._table + @" where " + _myGlobal._addUpper(_g.d.ic_warehouse._code) + @"='" + _whFrom + @"'"));
                _counter++;
                int _locationFromIndex = _counter;
                // A shelf is matched on both its warehouse code and its own code. Only a shelf
                // stored under the same warehouse code as wh_from returns a name.
                _query.Append(MyLib._myUtil._convertTextToXmlForQuery(@"select " + _g.d.ic_shelf._name_1 + @" from " + _g.d.ic_shelf._table + @" where " + _myGlobal._addUpper(_g.d.ic_shelf._whcode) + @"='" + _whFrom + @"' and " + _myGlobal._addUpper(_g.d.ic_shelf._code) + @"='" + _getDataStr(_g.d.ic_trans._location_from).ToUpper().Replace("'", "''") + @"'"));
                _counter++;
                int _whToIndex = _counter;
                // The destination warehouse and shelf follow the same pattern. Only the
                // คลัง_โอนออก and คลัง_ขอโอน branch reads them.
                _query.Append(MyLib._myUtil._convertTextToXmlForQuery(@"select " + _g.d.ic_warehouse._name_1 + @" from " + _g.d.ic_warehouse._table + @" where " + _myGlobal._addUpper(_g.d.ic_warehouse._code) + @"='" + _whTo + @"'"));
                _counter++;
                int _locationToIndex = _counter;
                _query.Append(MyLib._myUtil._convertTextToXmlForQuery(@"select " + _g.d.ic_shelf._name_1 + @" from " + _g.d.ic_shelf._table + @" where " + _myGlobal._addUpper(_g.d.ic_shelf._whcode) + @"='" + _whTo + @"' and " + _myGlobal._addUpper(_g.d.ic_shelf._code) + @"='" + _getDataStr(_g.d.ic_trans._location_to).ToUpper().Replace("'", "''") + @"'"));
                _counter++;
                // Closing the node ends the batch. Every saved position must already be final
                // here, because nothing more is appended.
                _query.Append("</node>");
                string __query = _query.ToString();

                ArrayList _srcList = new ArrayList();
                // One round trip runs every query against _myGlobal._databaseName. The code then
                // reads each item of the returned list by the position the counter gave its query,
                // casting it to DataSet. The empty ArrayList created just above is replaced by
                // this result.
                _srcList = _myFrameWork._queryListGetData(_myGlobal._databaseName, __query);

                // The document group is checked for every type, because position 0 holds its query
                // whatever the control type.
                _searchAndWarning(_g.d.ic_trans._doc_group, (DataSet)_srcList[0], warning);
                // Second switch, which hands each result to the field it describes. Every index
                // here must match the append order the first switch used for the same type. A type
                // with no case stops after the group check.
                switch (_icTransControlType)
                {
                    // คลัง_เบิกใช้ภายใน appends nothing in the first switch, so position 1 is the
                    // sale_code lookup, which this reads by number.
                    case _g.g._transControlTypeEnum.คลัง_เบิกใช้ภายใน:
                        _searchAndWarning(_g.d.ic_trans._sale_code, (DataSet)_srcList[1], warning);
                        break;
                    // ลูกหนี้_รับเงินล่วงหน้า and เจ้าหนี้_ค่าใช้จ่ายอื่น each appended one
                    // credit-day query at 1, and that is the result checked against cust_code.
                    case _g.g._transControlTypeEnum.ลูกหนี้_รับเงินล่วงหน้า:
                        _searchAndWarning(_g.d.ic_trans._cust_code, (DataSet)_srcList[1], warning);
                        break;
                    case _g.g._transControlTypeEnum.เจ้าหนี้_ค่าใช้จ่ายอื่น:
                        _searchAndWarning(_g.d.ic_trans._cust_code, (DataSet)_srcList[1], warning);
                        break;
                    // For these คลัง_ types other than คลัง_ปรับปรุง_ขาด_เกิน, _whFromIndex is 3
                    // and _locationFromIndex is 4. For คลัง_ปรับปรุง_ขาด_เกิน, the customer query
                    // at 1 pushes them to 4 and 5.
                    case _g.g._transControlTypeEnum.คลัง_รับสินค้าสำเร็จรูป:
                    case _g.g._transControlTypeEnum.คลัง_เบิกสินค้าวัตถุดิบ:
                    case _g.g._transControlTypeEnum.คลัง_รับคืนสินค้าจากการเบิก:
                    case _g.g._transControlTypeEnum.คลัง_ปรับปรุง_ขาด_เกิน:
                    case _g.g._transControlTypeEnum.คลัง_ขอเบิกสินค้า:
                    case _g.g._transControlTypeEnum.คลัง_ขอรับสินค้า:
                    case _g.g._transControlTypeEnum.คลัง_ส่งคืนวัตถุดิบ:
                        {
                            _searchAndWarning(_g.d.ic_trans._wh_from, (DataSet)_srcList[_whFromIndex], warning);
                            _searchAndWarning(_g.d.ic_trans._location_from, (DataSet)_srcList[_locationFromIndex], warning);
                            // For one OEM setting, compared exactly and case-sensitively,
                            // cust_code is also checked against position 1. warning is forced to
                            // false for this check.
                            if (_myGlobal._OEMVersion.Equals("SINGHA"))
                            {
                                _searchAndWarning(_g.d.ic_trans._cust_code, (DataSet)_srcList[1], false);
                            }
                            // Only คลัง_รับคืนสินค้าจากการเบิก also checks the sale code, through
                            // the saved _saleCodeIndex.
                            if (_icTransControlType == _g.g._transControlTypeEnum.คลัง_รับคืนสินค้าจากการเบิก)
                            {
                                _searchAndWarning(_g.d.ic_trans._sale_code, (DataSet)_srcList[_saleCodeIndex], warning);
                            }
                        }
                        break;
                    // Reads the supplier at 1 and the source warehouse and shelf at the saved
                    // indices, which are 4 and 5 for this type.
                    case _g.g._transControlTypeEnum.คลัง_รับฝากสินค้า:
                        {
                            _searchAndWarning(_g.d.ic_trans._cust_code, (DataSet)_srcList[1], warning);
                            _searchAndWarning(_g.d.ic_trans._wh_from, (DataSet)_srcList[_whFromIndex], warning);
                            _searchAndWarning(_g.d.ic_trans._location_from, (DataSet)_srcList[_locationFromIndex], warning);
                        }
                        break;
                    // Checks both ends of the move. With no extra queries for these types, the
                    // indices are sale code 1, source warehouse and shelf 3 and 4, and destination
                    // warehouse and shelf 5 and 6.
                    case _g.g._transControlTypeEnum.คลัง_โอนออก:
                    case _g.g._transControlTypeEnum.คลัง_ขอโอน:
                        {
                            _searchAndWarning(_g.d.ic_trans._wh_from, (DataSet)_srcList[_whFromIndex], warning);
                            _searchAndWarning(_g.d.ic_trans._location_from, (DataSet)_srcList[_locationFromIndex], warning);
                            _searchAndWarning(_g.d.ic_trans._wh_to, (DataSet)_srcList[_whToIndex], warning);
                            _searchAndWarning(_g.d.ic_trans._location_to, (DataSet)_srcList[_locationToIndex], warning);
                            _searchAndWarning(_g.d.ic_trans._sale_code, (DataSet)_srcList[_saleCodeIndex], warning);
                        }
                        break;
                    // Indices 1 to 3 here rely on the three-query layout appended for these types
                    // in the first switch. The same holds for the next three pairs of cases.
                    case _g.g._transControlTypeEnum.ขาย_เสนอราคา:
                    case _g.g._transControlTypeEnum.ขาย_เสนอราคา_อนุมัติ:
                        {
                            _searchAndWarning(_g.d.ic_trans._cust_code, (DataSet)_srcList[1], warning);
                            _searchAndWarning(_g.d.ic_trans._user_request, (DataSet)_srcList[2], warning);
                            _searchAndWarning(_g.d.ic_trans._user_approve, (DataSet)_srcList[3], warning);
                        }
                        break;
                    case _g.g._transControlTypeEnum.ขาย_สั่งจอง:
                    case _g.g._transControlTypeEnum.ขาย_สั่งจอง_อนุมัติ:
                        {
                            _searchAndWarning(_g.d.ic_trans._cust_code, (DataSet)_srcList[1], warning);
                            _searchAndWarning(_g.d.ic_trans._user_request, (DataSet)_srcList[2], warning);
                            _searchAndWarning(_g.d.ic_trans._user_approve, (DataSet)_srcList[3], warning);
                        }
                        break;
                    case _g.g._transControlTypeEnum.ขาย_สั่งขาย:
                    case _g.g._transControlTypeEnum.ขาย_สั่งขาย_อนุมัติ:
                        {
                            _searchAndWarning(_g.d.ic_trans._cust_code, (DataSet)_srcList[1], warning);
                            _searchAndWarning(_g.d.ic_trans._user_request, (DataSet)_srcList[2], warning);
                            _searchAndWarning(_g.d.ic_trans._user_approve, (DataSet)_srcList[3], warning);
                        }
                        break;
                    case _g.g._transControlTypeEnum.ซื้อ_ขอซื้อ:
                    case _g.g._transControlTypeEnum.ซื้อ_ขอซื้อ_อนุมัติ:
                        {
                            _searchAndWarning(_g.d.ic_trans._cust_code, (DataSet)_srcList[1], warning);
                            _searchAndWarning(_g.d.ic_trans._user_request, (DataSet)_srcList[2], warning);
                            _searchAndWarning(_g.d.ic_trans._user_approve, (DataSet)_srcList[3], warning);
                        }
                        break;
                    // The approval group is read at 3 before the approver at 4, matching the
                    // append order for these types.
                    case _g.g._transControlTypeEnum.ซื้อ_ใบสั่งซื้อ:
                    case _g.g._transControlTypeEnum.ซื้อ_ใบสั่งซื้อ_อนุมัติ:
                        {
                            _searchAndWarning(_g.d.ic_trans._cust_code, (DataSet)_srcList[1], warning);
                            _searchAndWarning(_g.d.ic_trans._user_request, (DataSet)_srcList[2], warning);
                            _searchAndWarning(_g.d.ic_trans._approve_code, (DataSet)_srcList[3], warning);
                            _searchAndWarning(_g.d.ic_trans._user_approve, (DataSet)_srcList[4], warning);
                        }
                        break;
                    // Reads the supplier at 1 and the referenced document at 2. Its doc_date is
                    // copied into doc_ref_date through _convertDateFromQuery in every mode.
                    case _g.g._transControlTypeEnum.ซื้อ_เสนอซื้อ_ยกเลิก:
                    case _g.g._transControlTypeEnum.ซื้อ_ใบสั่งซื้อ_ยกเลิก:
                    case _g.g._transControlTypeEnum.ซื้อ_ขอซื้อ_ยกเลิก:
                    case _g.g._transControlTypeEnum.ซื้อ_ขอซื้อ_อนุมัติ_ยกเลิก:
                    case _g.g._transControlTypeEnum.ซื้อ_รับสินค้า_พาเชียล_ยกเลิก:
                    case _g.g._transControlTypeEnum.ซื้อ_เพิ่มหนี้_ยกเลิก:
                    case _g.g._transControlTypeEnum.ซื้อ_ลดหนี้_ยกเลิก:
                    case _g.g._transControlTypeEnum.ซื้อต่างประเทศ_ซื้อสินค้า_ยกเลิก:
                    case _g.g._transControlTypeEnum.ซื้อต่างประเทศ_รับสินค้า_ยกเลิก:
                        {
                            _searchAndWarning(_g.d.ic_trans._cust_code, (DataSet)_srcList[1], warning);
                            // First table of the referenced-document result. A document number
                            // that matched nothing leaves it with zero rows.
                            DataTable _dtBillDate = ((DataSet)_srcList[2]).Tables[0];
                            // With no row the date is an empty string, which is still passed to
                            // the date conversion below.
                            string _billDate = _dtBillDate.Rows.Count == 0 ? "" : _dtBillDate.Rows[0][_g.d.ic_trans._doc_date].ToString();
                            // กรณีเป็น mode แก้ไขถึงจะสามารถ อ้างอิงเอกสารที่ถูกยกเลิกได้ เนื่องจากกรณีจะ void เอกสาร แล้ว Set ค่าอนาคต จะทำให้ไม่สามารถ Ref เอกสารนั้นได้
                            if (_managerData._mode == 1)
                            {
                                // A missing row counts as status 0 for each column. An unknown
                                // reference therefore passes the checks and is not cleared.
                                int _lastStatus = _dtBillDate.Rows.Count == 0 ? 0 : _myGlobal._intPhase(_dtBillDate.Rows[0][_g.d.ic_trans._last_status].ToString());
                                int _docSuccess = _dtBillDate.Rows.Count == 0 ? 0 : _myGlobal._intPhase(_dtBillDate.Rows[0][_g.d.ic_trans._doc_success].ToString());
                                // Any status equal to 1 rejects the reference. The doc_ref field
                                // is emptied before and after the message, and exactly one message
                                // is shown, chosen by testing last_status before doc_success.
                                if (_lastStatus == 1 || _docSuccess == 1)
                                {
                                    _setDataStr(_g.d.ic_trans._doc_ref, "");
                                    if (_lastStatus == 1)
                                    {
                                        MessageBox.Show(global::MyLib._myGlobal._resource(_message1));
                                    }
                                    else if (_docSuccess == 1)
                                    {
                                        MessageBox.Show(global::MyLib._myGlobal._resource(_message2));
                                    }
                                    _setDataStr(_g.d.ic_trans._doc_ref, "");
                                }
                            }
                            // Runs even when the reference was just cleared. doc_ref_date still
                            // takes the date read from the query result before the clearing.
                            _setDataDate(_g.d.ic_trans._doc_ref_date, _myGlobal._convertDateFromQuery(_billDate));
                        }
                        break;
                    // The customer is at 1, the sale code at 2 and the sale group at 3, because
                    // only one query was appended for this type. _checkCreditDay reuses the same
                    // customer result.
                    case _g.g._transControlTypeEnum.ขาย_ตั้งหนี้_พาเชียล:
                        {
                            _searchAndWarning(_g.d.ic_trans._cust_code, (DataSet)_srcList[1], warning);
                            _searchAndWarning(_g.d.ic_trans._sale_code, (DataSet)_srcList[2], warning);
                            _searchAndWarning(_g.d.ic_trans._sale_group, (DataSet)_srcList[3], warning);
                            // _checkCreditDay receives the code read at the top and the customer
                            // DataSet, whose credit-day column carries the alias from
                            // _creditDayFieldName.
                            _checkCreditDay(_custCode, (DataSet)_srcList[1]);
                        }
                        break;
                    case _g.g._transControlTypeEnum.ขาย_ส่งสินค้า_พาเชียล:
                        {
                            _searchAndWarning(_g.d.ic_trans._cust_code, (DataSet)_srcList[1], warning);
                            _searchAndWarning(_g.d.ic_trans._sale_code, (DataSet)_srcList[2], warning);
                            _searchAndWarning(_g.d.ic_trans._sale_group, (DataSet)_srcList[3], warning);
                            _checkCreditDay(_custCode, (DataSet)_srcList[1]);
                        }
                        break;
                    // These two types follow the same one-query layout: customer 1, sale code 2,
                    // sale group 3.
                    case _g.g._transControlTypeEnum.ขายต่างประเทศ_ขายสินค้า:
                    case _g.g._transControlTypeEnum.ขายต่างประเทศ_ส่งสินค้า:
                        {
                            _searchAndWarning(_g.d.ic_trans._cust_code, (DataSet)_srcList[1], warning);
                            _searchAndWarning(_g.d.ic_trans._sale_code, (DataSet)_srcList[2], warning);
                            _searchAndWarning(_g.d.ic_trans._sale_group, (DataSet)_srcList[3], warning);
                            _checkCreditDay(_custCode, (DataSet)_srcList[1]);
                        }
                        break;
                    // ขาย_เพิ่มหนี้ and ขาย_รับคืนสินค้า_ลดหนี้ read the same three positions but
                    // run no credit-day check.
                    case _g.g._transControlTypeEnum.ขาย_เพิ่มหนี้:
                        {
                            _searchAndWarning(_g.d.ic_trans._cust_code, (DataSet)_srcList[1], warning);
                            _searchAndWarning(_g.d.ic_trans._sale_code, (DataSet)_srcList[2], warning);
                            _searchAndWarning(_g.d.ic_trans._sale_group, (DataSet)_srcList[3], warning);
                        }
                        break;
                    case _g.g._transControlTypeEnum.ขาย_รับคืนสินค้า_ลดหนี้:
                        {
                            _searchAndWarning(_g.d.ic_trans._cust_code, (DataSet)_srcList[1], warning);
                            _searchAndWarning(_g.d.ic_trans._sale_code, (DataSet)_srcList[2], warning);
                            _searchAndWarning(_g.d.ic_trans._sale_group, (DataSet)_srcList[3], warning);
                        }
                        break;
                    // Reads seven results: group 0, customer 1, user_request user 2, approval
                    // group 3, approver 4, sale code 5 and sale group 6.
                    case _g.g._transControlTypeEnum.ขาย_ขายสินค้าและบริการ:
                        {
                            _searchAndWarning(_g.d.ic_trans._cust_code, (DataSet)_srcList[1], warning);
                            _searchAndWarning(_g.d.ic_trans._user_request, (DataSet)_srcList[2], warning);
                            _searchAndWarning(_g.d.ic_trans._approve_code, (DataSet)_srcList[3], warning);
                            _searchAndWarning(_g.d.ic_trans._user_approve, (DataSet)_srcList[4], warning);
                            _searchAndWarning(_g.d.ic_trans._sale_code, (DataSet)_srcList[5], warning);
                            _searchAndWarning(_g.d.ic_trans._sale_group, (DataSet)_srcList[6], warning);
                            _checkCreditDay(_custCode, (DataSet)_srcList[1]);
                        }
                        break;
                    // These receipt types read the supplier at 1 and the source warehouse and
                    // shelf at the saved indices, which are 4 and 5.
                    case _g.g._transControlTypeEnum.ซื้อ_รับสินค้า_พาเชียล:
                        {
                            _searchAndWarning(_g.d.ic_trans._cust_code, (DataSet)_srcList[1], warning);
                            _searchAndWarning(_g.d.ic_trans._wh_from, (DataSet)_srcList[_whFromIndex], warning);
                            _searchAndWarning(_g.d.ic_trans._location_from, (DataSet)_srcList[_locationFromIndex], warning);
                        }
                        break;
                    case _g.g._transControlTypeEnum.ซื้อต่างประเทศ_รับสินค้า:
                        {
                            _searchAndWarning(_g.d.ic_trans._cust_code, (DataSet)_srcList[1], warning);
                            _searchAndWarning(_g.d.ic_trans._wh_from, (DataSet)_srcList[_whFromIndex], warning);
                            _searchAndWarning(_g.d.ic_trans._location_from, (DataSet)_srcList[_locationFromIndex], warning);
                        }
                        break;
                    case _g.g._transControlTypeEnum.ซื้อ_รับสินค้าฝาก:
                        {
                            _searchAndWarning(_g.d.ic_trans._cust_code, (DataSet)_srcList[1], warning);
                            _searchAndWarning(_g.d.ic_trans._wh_from, (DataSet)_srcList[_whFromIndex], warning);
                            _searchAndWarning(_g.d.ic_trans._location_from, (DataSet)_srcList[_locationFromIndex], warning);
                        }
                        break;
                    // ซื้อ_เสนอซื้อ reads up to the approval group at 3, since no approver was
                    // queried for it.
                    case _g.g._transControlTypeEnum.ซื้อ_เสนอซื้อ:
                        {
                            _searchAndWarning(_g.d.ic_trans._cust_code, (DataSet)_srcList[1], warning);
                            _searchAndWarning(_g.d.ic_trans._user_request, (DataSet)_srcList[2], warning);
                            _searchAndWarning(_g.d.ic_trans._approve_code, (DataSet)_srcList[3], warning);
                        }
                        break;
                    // The credit-day check runs on the supplier result at 1. That result carries
                    // the credit day under the same alias as the customer query.
                    case _g.g._transControlTypeEnum.ซื้อ_ซื้อสินค้า:
                        {
                            _searchAndWarning(_g.d.ic_trans._cust_code, (DataSet)_srcList[1], warning);
                            _searchAndWarning(_g.d.ic_trans._user_request, (DataSet)_srcList[2], warning);
                            _searchAndWarning(_g.d.ic_trans._approve_code, (DataSet)_srcList[3], warning);
                            _searchAndWarning(_g.d.ic_trans._user_approve, (DataSet)_srcList[4], warning);
                            _checkCreditDay(_custCode, (DataSet)_srcList[1]);
                        }
                        break;
                    // This group tests four statuses, adding used_status_2, which only its own
                    // status query selected. A row where either used status is 1 gets the third
                    // message.
                    case _g.g._transControlTypeEnum.ซื้อ_ซื้อสินค้า_ยกเลิก:
                    case _g.g._transControlTypeEnum.ซื้อ_ตั้งหนี้_พาเชียล_ยกเลิก:
                    case _g.g._transControlTypeEnum.ซื้อ_ส่งคืนสินค้า_ยกเลิก:
                        {
                            _searchAndWarning(_g.d.ic_trans._cust_code, (DataSet)_srcList[1], warning);
                            DataTable _dtBillDate = ((DataSet)_srcList[2]).Tables[0];
                            string _billDate = _dtBillDate.Rows.Count == 0 ? "" : _dtBillDate.Rows[0][_g.d.ic_trans._doc_date].ToString();
                            // กรณีเป็น mode แก้ไขถึงจะสามารถ อ้างอิงเอกสารที่ถูกยกเลิกได้ เนื่องจากกรณีจะ void เอกสาร แล้ว Set ค่าอนาคต จะทำให้ไม่สามารถ Ref เอกสารนั้นได้
                            if (_managerData._mode == 1)
                            {
                                int _lastStatus = _dtBillDate.Rows.Count == 0 ? 0 : _myGlobal._intPhase(_dtBillDate.Rows[0][_g.d.ic_trans._last_status].ToString());
                                int _docSuccess = _dtBillDate.Rows.Count == 0 ? 0 : _myGlobal._intPhase(_dtBillDate.Rows[0][_g.d.ic_trans._doc_success].ToString());
                                // used_status_2 is read from the row by name. The column is
                                // present only because this group's query in the first switch
                                // selected it, so the two must change together.
                                int _usedStatus = _dtBillDate.Rows.Count == 0 ? 0 : _myGlobal._intPhase(_dtBillDate.Rows[0][_g.d.ic_trans._used_status].ToString());
                                int _usedStatus2 = _dtBillDate.Rows.Count == 0 ? 0 : _myGlobal._intPhase(_dtBillDate.Rows[0][_g.d.ic_trans._used_status_2].ToString());
                                // The tests follow a fixed precedence: last_status, then
                                // doc_success, then either used status. Only the first match
                                // decides which message appears.
                                if (_lastStatus == 1 || _docSuccess == 1 || _usedStatus == 1 || _usedStatus2 == 1)
                                {
                                    _setDataStr(_g.d.ic_trans._doc_ref, "");
                                    if (_lastStatus == 1)
                                    {
                                        MessageBox.Show(global::MyLib._myGlobal._resource(_message1));
                                    }
                                    else if (_docSuccess == 1)
                                    {
                                        MessageBox.Show(global::MyLib._myGlobal._resource(_message2));
                                    }
                                    else if (_usedStatus == 1 || _usedStatus2 == 1)
                                    {
                                        MessageBox.Show(global::MyLib._myGlobal._resource(_message3));
                                    }
                                    _setDataStr(_g.d.ic_trans._doc_ref, "");
                                }
                            }
                            // Here the date goes through _convertDate instead of
                            // _convertDateFromQuery, and the supplier credit-day check follows.
                            _setDataDate(_g.d.ic_trans._doc_ref_date, _myGlobal._convertDate(_billDate));
                            _checkCreditDay(_custCode, (DataSet)_srcList[1]);
                        }
                        break;
                    // These sales _ยกเลิก types test three statuses. used_status_2 was not
                    // selected for them and is not read.
                    case _g.g._transControlTypeEnum.ขาย_เสนอราคา_ยกเลิก:
                    case _g.g._transControlTypeEnum.ขาย_สั่งจอง_ยกเลิก:
                    case _g.g._transControlTypeEnum.ขาย_สั่งขาย_ยกเลิก:
                    case _g.g._transControlTypeEnum.ขาย_ส่งสินค้า_พาเชียล_ยกเลิก:
                        {
                            _searchAndWarning(_g.d.ic_trans._cust_code, (DataSet)_srcList[1], warning);
                            DataTable _dtBillDate = ((DataSet)_srcList[2]).Tables[0];
                            string _billDate = _dtBillDate.Rows.Count == 0 ? "" : _dtBillDate.Rows[0][_g.d.ic_trans._doc_date].ToString();
                            // กรณีเป็น mode แก้ไขถึงจะสามารถ อ้างอิงเอกสารที่ถูกยกเลิกได้ เนื่องจากกรณีจะ void เอกสาร แล้ว Set ค่าอนาคต จะทำให้ไม่สามารถ Ref เอกสารนั้นได้
                            if (_managerData._mode == 1)
                            {
                                int _lastStatus = _dtBillDate.Rows.Count == 0 ? 0 : _myGlobal._intPhase(_dtBillDate.Rows[0][_g.d.ic_trans._last_status].ToString());
                                int _docSuccess = _dtBillDate.Rows.Count == 0 ? 0 : _myGlobal._intPhase(_dtBillDate.Rows[0][_g.d.ic_trans._doc_success].ToString());
                                int _usedStatus = _dtBillDate.Rows.Count == 0 ? 0 : _myGlobal._intPhase(_dtBillDate.Rows[0][_g.d.ic_trans._used_status].ToString());
                                if (_lastStatus == 1 || _docSuccess == 1 || _usedStatus == 1)
                                {
                                    _setDataStr(_g.d.ic_trans._doc_ref, "");
                                    if (_lastStatus == 1)
                                    {
                                        MessageBox.Show(global::MyLib._myGlobal._resource(_message1));
                                    }
                                    else if (_docSuccess == 1)
                                    {
                                        MessageBox.Show(global::MyLib._myGlobal._resource(_message2));
                                    }
                                    else if (_usedStatus == 1)
                                    {
                                        // _message3 already went through _resource when it was set
                                        // at the top, and it is shown directly here.
                                        MessageBox.Show(_message3);
                                    }
                                    _setDataStr(_g.d.ic_trans._doc_ref, "");
                                }
                            }
                            _setDataDate(_g.d.ic_trans._doc_ref_date, _myGlobal._convertDate(_billDate));
                        }
                        break;
                    // Same four-status check as the ซื้อ _ยกเลิก group above, for sales types
                    // whose status query selected used_status_2.
                    case _g.g._transControlTypeEnum.ขาย_ขายสินค้าและบริการ_ยกเลิก:
                    case _g.g._transControlTypeEnum.ขาย_ตั้งหนี้_พาเชียล_ยกเลิก:
                    case _g.g._transControlTypeEnum.ขายต่างประเทศ_ขายสินค้า_ยกเลิก:
                        {
                            _searchAndWarning(_g.d.ic_trans._cust_code, (DataSet)_srcList[1], warning);
                            DataTable _dtBillDate = ((DataSet)_srcList[2]).Tables[0];
                            string _billDate = _dtBillDate.Rows.Count == 0 ? "" : _dtBillDate.Rows[0][_g.d.ic_trans._doc_date].ToString();
                            // กรณีเป็น mode แก้ไขถึงจะสามารถ อ้างอิงเอกสารที่ถูกยกเลิกได้ เนื่องจากกรณีจะ void เอกสาร แล้ว Set ค่าอนาคต จะทำให้ไม่สามารถ Ref เอกสารนั้นได้
                            if (_managerData._mode == 1)
                            {
                                int _lastStatus = _dtBillDate.Rows.Count == 0 ? 0 : _myGlobal._intPhase(_dtBillDate.Rows[0][_g.d.ic_trans._last_status].ToString());
                                int _docSuccess = _dtBillDate.Rows.Count == 0 ? 0 : _myGlobal._intPhase(_dtBillDate.Rows[0][_g.d.ic_trans._doc_success].ToString());
                                int _usedStatus = _dtBillDate.Rows.Count == 0 ? 0 : _myGlobal._intPhase(_dtBillDate.Rows[0][_g.d.ic_trans._used_status].ToString());
                                int _usedStatus2 = _dtBillDate.Rows.Count == 0 ? 0 : _myGlobal._intPhase(_dtBillDate.Rows[0][_g.d.ic_trans._used_status_2].ToString());
                                if (_lastStatus == 1 || _docSuccess == 1 || _usedStatus == 1 || _usedStatus2 == 1)
                                {
                                    _setDataStr(_g.d.ic_trans._doc_ref, "");
                                    if (_lastStatus == 1)
                                    {
                                        MessageBox.Show(global::MyLib._myGlobal._resource(_message1));
                                    }
                                    else if (_docSuccess == 1)
                                    {
                                        MessageBox.Show(global::MyLib._myGlobal._resource(_message2));
                                    }
                                    else if (_usedStatus == 1 || _usedStatus2 == 1)
                                    {
                                        MessageBox.Show(_message3);
                                    }
                                    _setDataStr(_g.d.ic_trans._doc_ref, "");
                                }
                            }
                            _setDataDate(_g.d.ic_trans._doc_ref_date, _myGlobal._convertDate(_billDate));
                        }
                        break;
                    // These types read only the supplier at 1. The fixed lookups after the first
                    // switch were still queried but are not used here.
                    case _g.g._transControlTypeEnum.เจ้าหนี้_จ่ายเงินล่วงหน้า:
                    case _g.g._transControlTypeEnum.ซื้อ_เพิ่มหนี้:
                    case _g.g._transControlTypeEnum.ซื้อ_ลดหนี้:
                        _searchAndWarning(_g.d.ic_trans._cust_code, (DataSet)_srcList[1], warning);
                        break;
                    // Both types check the customer at 1. ลูกหนี้_รายได้อื่น may also check the
                    // sale code at _saleCodeIndex, which is 2 for it.
                    case _g.g._transControlTypeEnum.ลูกหนี้_รายได้อื่น:
                    case _g.g._transControlTypeEnum.ลูกหนี้_รับเงินมัดจำ:
                        {
                            _searchAndWarning(_g.d.ic_trans._cust_code, (DataSet)_srcList[1], warning);
                            if (_icTransControlType == _g.g._transControlTypeEnum.ลูกหนี้_รายได้อื่น)
                            {
                                // The OEM value is lowercased before comparison, so this match
                                // ignores letter case, unlike the exact comparison in the คลัง_
                                // branch.
                                if (_myGlobal._OEMVersion.ToLower().Equals("ims") || _myGlobal._OEMVersion.ToLower().Equals("tallelin"))
                                {
                                    _searchAndWarning(_g.d.ic_trans._sale_code, (DataSet)_srcList[_saleCodeIndex], warning);
                                }
                            }
                        }
                        break;
                    // Reads the supplier at 1 and the warehouse and shelf at 4 and 5, then runs
                    // the credit-day check on the supplier result.
                    case _g.g._transControlTypeEnum.ซื้อ_ตั้งหนี้_พาเชียล:
                        {
                            _searchAndWarning(_g.d.ic_trans._cust_code, (DataSet)_srcList[1], warning);
                            _searchAndWarning(_g.d.ic_trans._wh_from, (DataSet)_srcList[_whFromIndex], warning);
                            _searchAndWarning(_g.d.ic_trans._location_from, (DataSet)_srcList[_locationFromIndex], warning);
                            _checkCreditDay(_custCode, (DataSet)_srcList[1]);
                        }
                        break;
                    case _g.g._transControlTypeEnum.ซื้อต่างประเทศ_ซื้อสินค้า:
                        {
                            _searchAndWarning(_g.d.ic_trans._cust_code, (DataSet)_srcList[1], warning);
                            _searchAndWarning(_g.d.ic_trans._wh_from, (DataSet)_srcList[_whFromIndex], warning);
                            _searchAndWarning(_g.d.ic_trans._location_from, (DataSet)_srcList[_locationFromIndex], warning);
                            _checkCreditDay(_custCode, (DataSet)_srcList[1]);
                        }
                        break;
                    case _g.g._transControlTypeEnum.ซื้อ_ส่งคืนสินค้า:
                        {
                            _searchAndWarning(_g.d.ic_trans._cust_code, (DataSet)_srcList[1], warning);
                            _searchAndWarning(_g.d.ic_trans._wh_from, (DataSet)_srcList[_whFromIndex], warning);
                            _searchAndWarning(_g.d.ic_trans._location_from, (DataSet)_srcList[_locationFromIndex], warning);
                        }
                        break;
                    case _g.g._transControlTypeEnum.ซื้อ_จ่ายเงินมัดจำ:
                        _searchAndWarning(_g.d.ic_trans._cust_code, (DataSet)_srcList[1], warning);
                        break;
                    // The two วางบิล types run _checkCreditDay after the name check. The ใบเตรียม
                    // and ชำระหนี้ types between and after them only check the name.
                    case _g.g._transControlTypeEnum.เจ้าหนี้_ใบรับวางบิล:
                        _searchAndWarning(_g.d.ic_trans._cust_code, (DataSet)_srcList[1], warning);
                        _checkCreditDay(_custCode, (DataSet)_srcList[1]);
                        break;
                    case _g.g._transControlTypeEnum.เจ้าหนี้_ใบเตรียมจ่าย:
                        _searchAndWarning(_g.d.ic_trans._cust_code, (DataSet)_srcList[1], warning);
                        break;
                    case _g.g._transControlTypeEnum.เจ้าหนี้_จ่ายชำระหนี้:
                        _searchAndWarning(_g.d.ic_trans._cust_code, (DataSet)_srcList[1], warning);
                        break;
                    case _g.g._transControlTypeEnum.ลูกหนี้_ใบวางบิล:
                        _searchAndWarning(_g.d.ic_trans._cust_code, (DataSet)_srcList[1], warning);
                        _checkCreditDay(_custCode, (DataSet)_srcList[1]);
                        break;
                    case _g.g._transControlTypeEnum.ลูกหนี้_ใบเตรียมรับ:
                        _searchAndWarning(_g.d.ic_trans._cust_code, (DataSet)_srcList[1], warning);
                        break;
                    case _g.g._transControlTypeEnum.ลูกหนี้_รับชำระหนี้:
                        _searchAndWarning(_g.d.ic_trans._cust_code, (DataSet)_srcList[1], warning);
                        break;
                    case _g.g._transControlTypeEnum.เจ้าหนี้_ตั้งหนี้:
                        _searchAndWarning(_g.d.ic_trans._cust_code, (DataSet)_srcList[1], warning);
                        _checkCreditDay(_custCode, (DataSet)_srcList[1]);
                        break;
                    // Reversed layout: the referenced document is at 1 and the supplier at 2,
                    // matching the append order for these types. Only last_status is tested, so
                    // only the first message can appear.
                    case _g.g._transControlTypeEnum.เจ้าหนี้_ตั้งหนี้_ยกเลิก:
                    case _g.g._transControlTypeEnum.เจ้าหนี้_เพิ่มหนี้อื่น_ยกเลิก:
                    case _g.g._transControlTypeEnum.เจ้าหนี้_ลดหนี้อื่น_ยกเลิก:
                        {
                            // Index 1 is the referenced-document query here, not the supplier,
                            // because of that reversed append order.
                            DataTable _dtBillDate = ((DataSet)_srcList[1]).Tables[0];
                            string _billDate = _dtBillDate.Rows.Count == 0 ? "" : _dtBillDate.Rows[0][_g.d.ic_trans._doc_date].ToString();
                            // กรณีเป็น mode แก้ไขถึงจะสามารถ อ้างอิงเอกสารที่ถูกยกเลิกได้ เนื่องจากกรณีจะ void เอกสาร แล้ว Set ค่าอนาคต จะทำให้ไม่สามารถ Ref เอกสารนั้นได้
                            if (_managerData._mode == 1)
                            {
                                int _lastStatus = _dtBillDate.Rows.Count == 0 ? 0 : _myGlobal._intPhase(_dtBillDate.Rows[0][_g.d.ic_trans._last_status].ToString());
                                if (_lastStatus == 1)
                                {
                                    _setDataStr(_g.d.ic_trans._doc_ref, "");
                                    if (_lastStatus == 1)
                                    {
                                        MessageBox.Show(global::MyLib._myGlobal._resource(_message1));
                                    }
                                    _setDataStr(_g.d.ic_trans._doc_ref, "");
                                }
                            }
                            _setDataDate(_g.d.ic_trans._doc_ref_date, _myGlobal._convertDateFromQuery(_billDate));
                            // The supplier name check comes after the date is set and reads
                            // position 2.
                            _searchAndWarning(_g.d.ic_trans._cust_code, (DataSet)_srcList[2], warning);
                        }
                        break;
                    // ลูกหนี้ counterpart of the เจ้าหนี้ _ยกเลิก branch above, with the
                    // referenced document at 1 and the customer at 2.
                    case _g.g._transControlTypeEnum.ลูกหนี้_ตั้งหนี้_ยกเลิก:
                    case _g.g._transControlTypeEnum.ลูกหนี้_เพิ่มหนี้อื่น_ยกเลิก:
                    case _g.g._transControlTypeEnum.ลูกหนี้_ลดหนี้อื่น_ยกเลิก:
                        {
                            DataTable _dtBillDate = ((DataSet)_srcList[1]).Tables[0];
                            string _billDate = _dtBillDate.Rows.Count == 0 ? "" : _dtBillDate.Rows[0][_g.d.ic_trans._doc_date].ToString();
                            // กรณีเป็น mode แก้ไขถึงจะสามารถ อ้างอิงเอกสารที่ถูกยกเลิกได้ เนื่องจากกรณีจะ void เอกสาร แล้ว Set ค่าอนาคต จะทำให้ไม่สามารถ Ref เอกสารนั้นได้
                            if (_managerData._mode == 1)
                            {
                                int _lastStatus = _dtBillDate.Rows.Count == 0 ? 0 : _myGlobal._intPhase(_dtBillDate.Rows[0][_g.d.ic_trans._last_status].ToString());
                                if (_lastStatus == 1)
                                {
                                    _setDataStr(_g.d.ic_trans._doc_ref, "");
                                    if (_lastStatus == 1)
                                    {
                                        MessageBox.Show(global::MyLib._myGlobal._resource(_message1));
                                    }
                                    _setDataStr(_g.d.ic_trans._doc_ref, "");
                                }
                            }
                            _setDataDate(_g.d.ic_trans._doc_ref_date, _myGlobal._convertDateFromQuery(_billDate));
                            _searchAndWarning(_g.d.ic_trans._cust_code, (DataSet)_srcList[2], warning);
                        }
                        break;
                    case _g.g._transControlTypeEnum.เจ้าหนี้_เพิ่มหนี้อื่น:
                        _searchAndWarning(_g.d.ic_trans._cust_code, (DataSet)_srcList[1], warning);
                        break;
                    case _g.g._transControlTypeEnum.เจ้าหนี้_ลดหนี้อื่น:
                        _searchAndWarning(_g.d.ic_trans._cust_code, (DataSet)_srcList[1], warning);
                        break;
                    // ลูกหนี้_ตั้งหนี้ is the only ลูกหนี้ type in this stretch that also runs the
                    // credit-day check on the customer result at 1.
                    case _g.g._transControlTypeEnum.ลูกหนี้_ตั้งหนี้:
                        _searchAndWarning(_g.d.ic_trans._cust_code, (DataSet)_srcList[1], warning);
                        _checkCreditDay(_custCode, (DataSet)_srcList[1]);
                        break;
                    case _g.g._transControlTypeEnum.ลูกหนี้_เพิ่มหนี้อื่น:
                        _searchAndWarning(_g.d.ic_trans._cust_code, (DataSet)_srcList[1], warning);
                        break;
                    case _g.g._transControlTypeEnum.ลูกหนี้_ลดหนี้อื่น:
                        _searchAndWarning(_g.d.ic_trans._cust_code, (DataSet)_srcList[1], warning);
                        break;
                    // These _ยกเลิก types have only the referenced document at 1. They check no
                    // customer, supplier or pass-book name.
                    case _g.g._transControlTypeEnum.เงินสดธนาคาร_ถอนเงิน_ยกเลิก:
                    case _g.g._transControlTypeEnum.เงินสดธนาคาร_โอนเงิน_ยกเลิก:
                    case _g.g._transControlTypeEnum.เงินสดธนาคาร_รายได้อื่น_ยกเลิก:
                    case _g.g._transControlTypeEnum.เจ้าหนี้_ค่าใช้จ่ายอื่น_ยกเลิก:
                    case _g.g._transControlTypeEnum.เงินสดธนาคาร_ค่าใช้จ่ายอื่น_ยกเลิก:
                    case _g.g._transControlTypeEnum.เงินสดธนาคาร_เช็คนำฝาก_ยกเลิก:
                    case _g.g._transControlTypeEnum.เงินสดธนาคาร_เช็คผ่าน_ยกเลิก:
                    case _g.g._transControlTypeEnum.เงินสดธนาคาร_เช็คคืน_ยกเลิก:
                    case _g.g._transControlTypeEnum.เงินสดธนาคาร_เช็คจ่าย_ยกเลิก:
                    case _g.g._transControlTypeEnum.ลูกหนี้_รับเงินล่วงหน้า_ยกเลิก:
                    case _g.g._transControlTypeEnum.ลูกหนี้_รับเงินมัดจำ_ยกเลิก:
                    case _g.g._transControlTypeEnum.ลูกหนี้_คืนเงินมัดจำ_ยกเลิก:
                    case _g.g._transControlTypeEnum.เจ้าหนี้_จ่ายเงินมัดจำ_ยกเลิก:
                    case _g.g._transControlTypeEnum.เจ้าหนี้_คืนเงินมัดจำ_ยกเลิก:
                        {
                            DataTable _dtBillDate = ((DataSet)_srcList[1]).Tables[0];
                            string _billDate = _dtBillDate.Rows.Count == 0 ? "" : _dtBillDate.Rows[0][_g.d.ic_trans._doc_date].ToString();
                            // กรณีเป็น mode แก้ไขถึงจะสามารถ อ้างอิงเอกสารที่ถูกยกเลิกได้ เนื่องจากกรณีจะ void เอกสาร แล้ว Set ค่าอนาคต จะทำให้ไม่สามารถ Ref เอกสารนั้นได้
                            if (_managerData._mode == 1)
                            {
                                int _lastStatus = _dtBillDate.Rows.Count == 0 ? 0 : _myGlobal._intPhase(_dtBillDate.Rows[0][_g.d.ic_trans._last_status].ToString());
                                int _usedStatus = _dtBillDate.Rows.Count == 0 ? 0 : _myGlobal._intPhase(_dtBillDate.Rows[0][_g.d.ic_trans._used_status].ToString());
                                // last_status takes precedence when both statuses are 1. The
                                // used-status message comes from its own literal through
                                // _resource, not from _message3.
                                if (_lastStatus == 1 || _usedStatus == 1)
                                {
                                    _setDataStr(_g.d.ic_trans._doc_ref, "");
                                    if (_lastStatus == 1)
                                    {
                                        MessageBox.Show(global::MyLib._myGlobal._resource(_message1));
                                    }
                                    else if (_usedStatus == 1)
                                    {
                                        MessageBox.Show(_myGlobal._resource("มีการอ้างอิงเอกสารไปแล้ว ไม่สามารถดำเนินการยกเลิกได้"));
                                    }
                                    _setDataStr(_g.d.ic_trans._doc_ref, "");
                                }
                            }
                            _setDataDate(_g.d.ic_trans._doc_ref_date, _myGlobal._convertDateFromQuery(_billDate));
                        }
                        break;
                    // These types check pass_book_code against the pass book result at 1.
                    case _g.g._transControlTypeEnum.เงินสดธนาคาร_ฝากเงิน:
                    case _g.g._transControlTypeEnum.เงินสดธนาคาร_ถอนเงิน:
                    case _g.g._transControlTypeEnum.เงินสดธนาคาร_โอนเงิน:
                    case _g.g._transControlTypeEnum.เงินสดธนาคาร_รายได้อื่น:
                    case _g.g._transControlTypeEnum.เงินสดธนาคาร_ค่าใช้จ่ายอื่น:
                    case _g.g._transControlTypeEnum.เงินสดธนาคาร_เช็คนำฝาก:
                    case _g.g._transControlTypeEnum.เงินสดธนาคาร_เช็คผ่าน:
                        _searchAndWarning(_g.d.ic_trans._pass_book_code, (DataSet)_srcList[1], warning);
                        break;
                    // The บริการ_ types copy the referenced date from position 2 and check the
                    // sale code at 3, which equals _saleCodeIndex for them.
                    case _g.g._transControlTypeEnum.บริการ_ใบรับงาน:
                    case _g.g._transControlTypeEnum.บริการ_ใบส่งงาน:
                    case _g.g._transControlTypeEnum.บริการ_ใบปิดงาน:
                        {
                            _searchAndWarning(_g.d.ic_trans._cust_code, (DataSet)_srcList[1], warning);
                            DataTable _dtBillDate = ((DataSet)_srcList[2]).Tables[0];
                            string _billDate = _dtBillDate.Rows.Count == 0 ? "" : _dtBillDate.Rows[0][_g.d.ic_trans._doc_date].ToString();
                            // No status check applies here. The referenced date is copied in every
                            // mode, as an empty string when no row matched.
                            _setDataDate(_g.d.ic_trans._doc_ref_date, _myGlobal._convertDateFromQuery(_billDate));
                            _searchAndWarning(_g.d.ic_trans._sale_code, (DataSet)_srcList[3], warning);
                        }
                        break;
                }
                // Reached only when nothing above threw. _last_cust_code then records the code
                // whose lookups completed, and after a swallowed exception it keeps its earlier
                // value.
                this._last_cust_code = _custCode;
            }
            catch
            {
            }
        }
    }
}
