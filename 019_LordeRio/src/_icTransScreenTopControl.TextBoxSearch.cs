/*
 * Opens a lookup window for whichever text box on a transaction header screen asked for a search,
 * and decides what that window lists. It reuses one search window per field name, holding them in
 * two parallel lists and pointing a shared field at the one in use. From the field name and the
 * current transaction type it builds a list of up to three strings: a search screen name, a table
 * name and an optional SQL where clause. Some fields and transaction types add extra filters:
 * branch, warehouse permission, customer code, or document status. In one deposit case it skips
 * the window and fills the field from a local XML file. Finally it hands the window and filter to
 * the library's search starter and moves focus.
 */
using System;
using System.Text;
using System.Windows.Forms;
using MyLib;
using LordeRio;
using _g;
using SMLERPControl;
using System.Data.SqlClient;
using System.Xml;
using NorreRel;

namespace LordeRio
{
    public partial class _icTransScreenTopControl : _myScreen
    {

    /// <summary>
    /// Handles a search request from a header text box. It first picks or creates the cached search
    /// window for that field, then fills _searchScreenMasterList as [search screen, table, where
    /// clause]. The switch on _icTransControlType may overwrite that list or set _addWhereData. The
    /// result is passed to MyLib._myGlobal._startSearchBox. Except for the cast just below, errors
    /// are caught and shown in a message box.
    /// </summary>
    private void _ictransScreenTopControl__textBoxSearch(object sender)
    {
        // The cast sits outside the try block, so a sender that is not a MyLib._myTextBox raises
        // an InvalidCastException to the caller rather than a message box.
        MyLib._myTextBox tb = (MyLib._myTextBox)sender;
        // Filled later from the text box's _labelName and passed to the search starter as the
        // window's label.
        string _searchLabelName = "";
        // The window lookup below runs only when the field differs from the one used last time.
        // Repeated searches on the same field keep the current window and its typed text. The
        // guard compares lower-cased names, but the buffer search below compares tb._name exactly.
        if (!_old_filed_name.Equals(tb._name.ToLower()))
        {
            // Stays false when no cached window exists for this field name; a new window is then
            // created.
            bool _foundData = false;
            // Remembered in lower case so the next call can skip this whole block for the same
            // field.
            _old_filed_name = tb._name.ToLower();
            // Index into both _search_data_full_buffer_name and _search_data_full_buffer. Entries
            // are appended to both lists together, so position i in one matches position i in the
            // other.
            int _search_addr = 0;
            // Linear search by exact, case-sensitive name. The first match wins, and since a name
            // is only added when not found, each name appears once.
            for (int _loop = 0; _loop < _search_data_full_buffer_name.Count; _loop++)
            {
                if (tb._name.Equals(_search_data_full_buffer_name[_loop].ToString()))
                {
                    // The matching index is reused to pick the window from the parallel window
                    // list.
                    _search_addr = _loop;
                    _foundData = true;
                    break;
                }
            }
            if (!_foundData)
            {
                // The list's Add returns the index of the new entry, which becomes the address of
                // the window added to _search_data_full_buffer just after it.
                _search_addr = _search_data_full_buffer_name.Add(tb._name);
                // A fresh window is created only on the first search from this field; later
                // searches from the same field reuse it.
                _searchDataFull _newData = new _searchDataFull();
                // Icon number 4 opens the window maximized. The state is set only here at
                // creation, so changing the icon later has no effect on a cached window.
                if (tb._iconNumber == 4)
                {
                    _newData.WindowState = FormWindowState.Maximized;
                }
                // Must be appended right after the name so both lists keep the same index for this
                // field.
                _search_data_full_buffer.Add(_newData);
                // The row display handler is attached once, when the window is created, so reusing
                // the window does not add it again.
                _newData._dataList._gridData._beforeDisplayRow += new BeforeDisplayRowEventHandler(_gridData__beforeDisplayRow);
            }
            // _search_data_full_pointer is the window every later step works on; it stays set
            // after this method returns.
            _search_data_full_pointer = (MyLib._searchDataFull)_search_data_full_buffer[_search_addr];
            // Kept alongside the pointer so the buffer index of the active window is also known.
            _search_data_full_buffer_addr = _search_addr;
            // When switching to a field whose box is empty, the window's own search text is
            // cleared too, so a filter typed for the previous use does not carry over.
            if (tb.textBox.Text == "")
            {
                _search_data_full_pointer._dataList._searchText.TextBox.Text = "";
            }
        }
        // The inner textbox, the lower-cased field name and the label are stored on the instance
        // before the filter is built. They are set on every call, even when the window was reused.
        _searchTextBox = tb.textBox;
        // The field name is lower-cased here. Every Equals comparison against _g.d.ic_trans names
        // below relies on that form.
        _searchName = ((MyLib._myTextBox)sender)._label._field_name.ToLower();
        _searchLabelName = ((MyLib._myTextBox)sender)._labelName;
        // Empties the list left from the previous call; the next call to _setColumnSearch replaces
        // it.
        _searchScreenMasterList.Clear();
        try
        {
            // Holds a where clause built by the switch or by the ar/ap checks. It is used only
            // when the list ends up with fewer than three entries, because a third entry replaces
            // it.
            string _addWhereData = "";
            // Asks the screen properties for the default search definition of this field on this
            // screen. With no extra condition it returns the list that most cases below keep or
            // replace.
            _searchScreenMasterList = _searchScreenProperties._setColumnSearch(_searchName, 0, "", _screen_code);
            if (_searchScreenMasterList.Count > 0)
            {
                // The POS-config shortcut is considered only when the field's default search
                // screen is the document format screen.
                if (_searchScreenMasterList[0].ToString().Equals(_g.g._screen_erp_doc_format))
                {
                    // The shortcut applies only in the POS and IC editions of the program.
                    if (MyLib._myGlobal._isVersionEnum == MyLib._myGlobal._versionType.POSVersion || MyLib._myGlobal._isVersionEnum == MyLib._myGlobal._versionType.ICVersion)
                    {
                        // A company profile switch must also be on before the document format is
                        // taken from the POS config instead of a search.
                        if (_g.g._companyProfile._deposit_format_from_pos)
                        {
                            // The shortcut is limited to the ใบมัดจำรับ and ใบมัดจำจ่าย
                            // transaction types; all other types fall through to the switch.
                            if (_icTransControlType == _g.g._transControlTypeEnum.ใบมัดจำรับ || _icTransControlType == _g.g._transControlTypeEnum.ใบมัดจำจ่าย)
                            {
                                // Any failure while reading or parsing the config is caught below,
                                // and the method still returns without opening a search.
                                try
                                {
                                    string _serverName = @"c:\\telrerio\\fenbetoPOSScreenConfig-" + MyLib._myGlobal._webServiceServer.Replace(".", "_").Replace(":", "__").Replace("/", string.Empty) + "-" + MyLib._myGlobal._providerCode + "-" + MyLib._myGlobal._databaseName + ".xml";
                                    XmlDocument _posConfigXmlDocument = new XmlDocument();
                                    // With no resolver, XmlDocument does not fetch external DTDs
                                    // or entities referenced by the file.
                                    _posConfigXmlDocument.XmlResolver = null;
                                    // A failed Load is swallowed here and leaves the document
                                    // empty. DocumentElement is then null, and the next line
                                    // throws into the outer catch, which shows the "Cannot Load
                                    // Pos Config" message.
                                    try
                                    {
                                        _posConfigXmlDocument.Load(_serverName);
                                    }
                                    catch
                                    {
                                    }
                                    // Merges adjacent text nodes so InnerText of the element is
                                    // read as one value.
                                    _posConfigXmlDocument.DocumentElement.Normalize();
                                    // Reads the first _posid element anywhere under the root. If
                                    // none exists, Item(0) returns null and the InnerText access
                                    // throws, which leads to the error message below.
                                    string _posConfigPosId = _posConfigXmlDocument.DocumentElement.GetElementsByTagName("_posid").Item(0).InnerText;
                                    // Writes the POS id straight into the field being searched, so
                                    // the user gets a value without picking from a list.
                                    _setDataStr(_searchName, _posConfigPosId);
                                }
                                catch (Exception _e)
                                {
                                    // The exception text goes to the console, while the user sees
                                    // only a fixed message.
                                    Console.WriteLine(_e.Message.ToString());
                                    MessageBox.Show("Cannot Load Pos Config", "ผิดพลาด");
                                }
                                // Returns in both the success and failure paths, so no search
                                // window opens for this field under the shortcut.
                                return;
                            }
                        }
                    }
                }
            }
            // Each case below tests the field name and may replace the default list. A replaced
            // list holds the search screen at index 0, the table at index 1 and, when given, a
            // where clause at index 2. Types and fields not matched keep the list from
            // _setColumnSearch.
            switch (_icTransControlType)
            {
                // Transfer orders and transfers share these lookups: the source and target
                // warehouse fields search warehouses, and the source and target location fields
                // search shelves.
                case _g.g._transControlTypeEnum.ใบสั่งโอนสินค้า:
                case _g.g._transControlTypeEnum.ใบโอนสินค้า:
                    // For the source warehouse the list has only screen and table entries, so the
                    // filter travels through _addWhereData instead.
                    if (_searchName.Equals(_g.d.ic_trans._wh_from))
                    {
                        _searchScreenMasterList.Clear();
                        _searchScreenMasterList.Add(g._search_master_ic_warehouse);
                        _searchScreenMasterList.Add(_g.d.ic_warehouse._table);
                        // The branch filter applies only when branch mode is on (status 1) and a
                        // _getBranchCode delegate is set. Even then, the code used comes from
                        // MyLib._myGlobal._branchCode, not from calling the delegate.
                        if (_g.g._companyProfile._branchStatus == 1)
                        {
                            if (_getBranchCode != null)
                            {
                                string _p = MyLib._myGlobal._branchCode;
                                // An empty global branch code leaves _addWhereData empty, so all
                                // warehouses are listed.
                                if (_p.Length > 0)
                                {
                                    // Uses a LIKE substring match on the warehouse's branch_use
                                    // column, falling back to branch_code when it is null. For
                                    // example, with branch 01 a value of 01,02 matches, and so
                                    // does 101.
                                    _addWhereData = " coalesce(" + _g.d.ic_warehouse._branch_use + ", branch_code)  like '%" + _p + "%' ";
                                }
                            }
                        }
                    }
                    else if (_searchName.Equals(_g.d.ic_trans._location_from))
                    {
                        _searchScreenMasterList.Clear();
                        _searchScreenMasterList.Add(g._search_master_ic_shelf);
                        _searchScreenMasterList.Add(_g.d.ic_shelf._table);
                        // Shelves are limited to the warehouse currently typed in the source
                        // warehouse field. Single quotes are doubled before quoting, so A'1
                        // becomes 'A''1'. An empty field gives whcode='' and lists no shelves with
                        // a real code.
                        _addWhereData = _g.d.ic_shelf._whcode + "='" + _getDataStr(_g.d.ic_trans._wh_from).Replace("'", "''") + "'";
                        if (_g.g._companyProfile._branchStatus == 1)
                        {
                            if (_getBranchCode != null)
                            {
                                string _p = MyLib._myGlobal._branchCode;
                                if (_p.Length > 0)
                                {
                                    // Appended with "and" to the warehouse clause, so shelves must
                                    // belong to the chosen warehouse and to a warehouse whose
                                    // branch_use or branch_code contains the branch code.
                                    _addWhereData += " and  whcode in (select code from ic_warehouse where coalesce(" + _g.d.ic_warehouse._branch_use + ", branch_code) like '%" + _p + "%')  ";
                                }
                            }
                        }
                    }
                    else if (_searchName.Equals(_g.d.ic_trans._wh_to))
                    {
                        // Same warehouse lookup as the source warehouse, applied to the
                        // destination field.
                        _searchScreenMasterList.Clear();
                        _searchScreenMasterList.Add(g._search_master_ic_warehouse);
                        _searchScreenMasterList.Add(_g.d.ic_warehouse._table);
                        if (_g.g._companyProfile._branchStatus == 1)
                        {
                            if (_getBranchCode != null)
                            {
                                string _p = MyLib._myGlobal._branchCode;
                                if (_p.Length > 0)
                                {
                                    // Same substring branch match as the source warehouse clause.
                                    _addWhereData = " coalesce(" + _g.d.ic_warehouse._branch_use + ", branch_code)  like '%" + _p + "%' ";
                                }
                            }
                        }
                    }
                    else if (_searchName.Equals(_g.d.ic_trans._location_to))
                    {
                        _searchScreenMasterList.Clear();
                        _searchScreenMasterList.Add(g._search_master_ic_shelf);
                        _searchScreenMasterList.Add(_g.d.ic_shelf._table);
                        // Destination shelves are tied to the destination warehouse field rather
                        // than the source one.
                        _addWhereData = _g.d.ic_shelf._whcode + "='" + _getDataStr(_g.d.ic_trans._wh_to).Replace("'", "''") + "'";
                        if (_g.g._companyProfile._branchStatus == 1)
                        {
                            if (_getBranchCode != null)
                            {
                                string _p = MyLib._myGlobal._branchCode;
                                if (_p.Length > 0)
                                {
                                    // Same branch sub-select as the source shelf clause, appended
                                    // after the warehouse condition.
                                    _addWhereData += " and  whcode in (select code from ic_warehouse where coalesce(" + _g.d.ic_warehouse._branch_use + ", branch_code) like '%" + _p + "%')  ";
                                }
                            }
                        }
                    }
                    // Other fields on transfer screens keep the default list from
                    // _setColumnSearch.
                    break;
                // Purchase, return, deposit, issue, defect-repair and production-plan types share
                // a source warehouse and source location lookup. Here branch filtering also needs
                // change_branch_code to be off.
                case _g.g._transControlTypeEnum.ใบซื้อสินค้า:
                case _g.g._transControlTypeEnum.ใบเพิ่มหนี้ซื้อ:
                case _g.g._transControlTypeEnum.ใบส่งคืนสินค้า:
                case _g.g._transControlTypeEnum.ใบรับฝาก:
                case _g.g._transControlTypeEnum.ใบฝาก:
                case _g.g._transControlTypeEnum.ใบถอนสินค้าฝาก:
                case _g.g._transControlTypeEnum.ใบเบิกสินค้า:
                case _g.g._transControlTypeEnum.ใบรับคืนสินค้า:
                case _g.g._transControlTypeEnum.ใบนำของเสียกลับเข้าคลัง:
                case _g.g._transControlTypeEnum.ของเสียส่งซ่อมแรงงาน:
                case _g.g._transControlTypeEnum.ของเสียส่งซ่อมอะไหล่:
                case _g.g._transControlTypeEnum.ปรับปรุงของเสีย:
                case _g.g._transControlTypeEnum.ของเสียส่งซ่อมเก็บเครื่องเสีย:
                case _g.g._transControlTypeEnum.ใบกำหนดแผนการผลิต:
                case _g.g._transControlTypeEnum.ใบเบิกเพื่อส่งซ่อม:
                    // Source warehouse again uses a two-entry list plus _addWhereData.
                    if (_searchName.Equals(_g.d.ic_trans._wh_from))
                    {
                        _searchScreenMasterList.Clear();
                        _searchScreenMasterList.Add(g._search_master_ic_warehouse);
                        _searchScreenMasterList.Add(_g.d.ic_warehouse._table);
                        // All three conditions are needed. Unlike the transfer case, the branch
                        // code here comes from calling _getBranchCode(0).
                        if (_g.g._companyProfile._branchStatus == 1 && g._companyProfile._change_branch_code == false && _getBranchCode != null)
                        {
                            string _getBranchCodeNow = _getBranchCode(0);
                            if (_getBranchCodeNow.Length > 0)
                            {
                                // Substring match on branch_use or branch_code, as in the transfer
                                // lookups.
                                _addWhereData = " coalesce(" + _g.d.ic_warehouse._branch_use + ", branch_code)  like '%" + _getBranchCodeNow + "%' ";
                            }
                        }
                        // หาตาม สิทธิ์ คลัง ชั้น
                        if (g._companyProfile._perm_wh_shelf)
                        {
                            // When warehouse/shelf permissions are on, this assignment replaces
                            // any branch clause set just above, so the permission filter alone
                            // decides the visible warehouses.
                            _addWhereData = _g._icInfoFlag.filterPermissionWarehouseShelfQuery(0, _icTransControlType);
                        }
                    }
                    else if (_searchName.Equals(_g.d.ic_trans._location_from))
                    {
                        _searchScreenMasterList.Clear();
                        _searchScreenMasterList.Add(g._search_master_ic_shelf);
                        _searchScreenMasterList.Add(_g.d.ic_shelf._table);
                        // Base condition tying shelves to the warehouse typed in the source
                        // warehouse field, with quotes doubled.
                        string _query = _g.d.ic_shelf._whcode + "='" + _getDataStr(_g.d.ic_trans._wh_from).Replace("'", "''") + "'";

                        // ตรวจสอบสาขา
                        string _addOnQuery = "";
                        if (_g.g._companyProfile._branchStatus == 1 && g._companyProfile._change_branch_code == false && _getBranchCode != null)
                        {
                            string _getBranchCodeNow = _getBranchCode(0);
                            if (_getBranchCodeNow.Length > 0)
                            {
                                // Begins with " and " because it is appended straight after the
                                // warehouse condition.
                                _addOnQuery = " and  whcode in (select code from ic_warehouse where coalesce(" + _g.d.ic_warehouse._branch_use + ", branch_code) like '%" + _getBranchCodeNow + "%')  ";
                            }
                        }

                        // หาตาม สิทธิ์ คลัง ชั้น
                        if (g._companyProfile._perm_wh_shelf)
                        {
                            // Also assigned rather than appended, so with permissions on the
                            // branch sub-select is dropped and the permission query for shelves
                            // (argument 1) is used instead.
                            _addOnQuery = " and " + _g._icInfoFlag.filterPermissionWarehouseShelfQuery(1, _icTransControlType);
                        }
                        // Here the clause goes in as the third list entry, so it, not
                        // _addWhereData, reaches the search window.
                        _searchScreenMasterList.Add(_query + _addOnQuery);
                    }
                    break;
                // For this type the PO number field searches existing purchase orders. Only those
                // with last_status=0 and used_status=0 are listed, matched by the purchase order
                // trans_flag.
                case _g.g._transControlTypeEnum.ใบขออนุมัติสั่งซื้อหลายแห่ง:
                    if (_searchName.Equals(_g.d.ic_trans._doc_no_po))
                    {
                        _searchScreenMasterList.Clear();
                        // The search screen name is the transaction template of the document type
                        // being looked up, not of the current screen.
                        _searchScreenMasterList.Add(_g.g._transGlobalTemplate._transTemplate(_g.g._transControlTypeEnum.ใบสั่งซื้อ));
                        _searchScreenMasterList.Add(_g.d.ic_trans._table);
                        // No branch filter is added here, unlike the reference lookups that
                        // follow.
                        _searchScreenMasterList.Add(_g.d.ic_trans._last_status + "=0 and " + _g.d.ic_trans._used_status + "=0 and " + _g.d.ic_trans._trans_flag + "=" + _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.ใบสั่งซื้อ));
                    }
                    break;
                // A ใบสั่งผลิต screen's reference field lists open ใบกำหนดแผนการผลิต documents.
                case _g.g._transControlTypeEnum.ใบสั่งผลิต:
                    if (_searchName.Equals(_g.d.ic_trans._doc_ref))
                    {
                        // The branch filter is added only when branch mode is on, the profile
                        // shows only own-branch documents, and branch switching is off. It
                        // compares branch_code exactly with the global branch code, for example "
                        // and branch_code='01'". The same three-part test recurs in many cases
                        // below.
                        string _branch_filter = "";
                        if (_g.g._companyProfile._branchStatus == 1)
                        {
                            if (_g.g._companyProfile._show_branch_doc_only && !_g.g._companyProfile._change_branch_code)
                            {
                                _branch_filter = " and " + _g.d.ic_trans._branch_code + "='" + MyLib._myGlobal._branchCode + "'";
                            }
                        }
                        _searchScreenMasterList.Clear();
                        _searchScreenMasterList.Add(_g.g._transGlobalTemplate._transTemplate(_g.g._transControlTypeEnum.ใบกำหนดแผนการผลิต));
                        _searchScreenMasterList.Add(_g.d.ic_trans._table);
                        // Final clause: last_status=0 and used_status=0 and trans_flag for the
                        // plan type, followed by the optional branch filter.
                        _searchScreenMasterList.Add(_g.d.ic_trans._last_status + "=0 and " + _g.d.ic_trans._used_status + "=0 and " + _g.d.ic_trans._trans_flag + "=" + _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.ใบกำหนดแผนการผลิต) + _branch_filter);
                    }
                    break;
                // Reference lookup for ใบส่งซ่อม: lists open ใบเบิกเพื่อส่งซ่อม documents with the
                // same status and branch rules.
                case _g.g._transControlTypeEnum.ใบส่งซ่อม:
                    if (_searchName.Equals(_g.d.ic_trans._doc_ref))
                    {
                        string _branch_filter = "";
                        if (_g.g._companyProfile._branchStatus == 1)
                        {
                            if (_g.g._companyProfile._show_branch_doc_only && !_g.g._companyProfile._change_branch_code)
                            {
                                _branch_filter = " and " + _g.d.ic_trans._branch_code + "='" + MyLib._myGlobal._branchCode + "'";
                            }
                        }
                        _searchScreenMasterList.Clear();
                        _searchScreenMasterList.Add(_g.g._transGlobalTemplate._transTemplate(_g.g._transControlTypeEnum.ใบเบิกเพื่อส่งซ่อม));
                        _searchScreenMasterList.Add(_g.d.ic_trans._table);
                        _searchScreenMasterList.Add(_g.d.ic_trans._last_status + "=0 and " + _g.d.ic_trans._used_status + "=0 and " + _g.d.ic_trans._trans_flag + "=" + _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.ใบเบิกเพื่อส่งซ่อม) + _branch_filter);
                    }
                    break;
                // Reference lookup for transfer approval: lists open ใบสั่งโอนสินค้า documents.
                case _g.g._transControlTypeEnum.ใบอนุมัติสั่งโอนสินค้า:
                    if (_searchName.Equals(_g.d.ic_trans._doc_ref))
                    {
                        string _branch_filter = "";
                        if (_g.g._companyProfile._branchStatus == 1)
                        {
                            if (_g.g._companyProfile._show_branch_doc_only && !_g.g._companyProfile._change_branch_code)
                            {
                                _branch_filter = " and " + _g.d.ic_trans._branch_code + "='" + MyLib._myGlobal._branchCode + "'";
                            }
                        }
                        _searchScreenMasterList.Clear();
                        _searchScreenMasterList.Add(_g.g._transGlobalTemplate._transTemplate(_g.g._transControlTypeEnum.ใบสั่งโอนสินค้า));
                        _searchScreenMasterList.Add(_g.d.ic_trans._table);
                        _searchScreenMasterList.Add(_g.d.ic_trans._last_status + "=0 and " + _g.d.ic_trans._used_status + "=0 and " + _g.d.ic_trans._trans_flag + "=" + _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.ใบสั่งโอนสินค้า) + _branch_filter);
                    }
                    break;
                // Reference lookup that lists open ของเสียส่งซ่อมเก็บเครื่องเสีย documents for
                // this issue type.
                case _g.g._transControlTypeEnum.เบิกสินค้าเสียจากส่งซ่อมออกเป็นขาย:// ของเสียส่งซ่อม เก็บเครื่องเสีย
                    if (_searchName.Equals(_g.d.ic_trans._doc_ref))
                    {
                        string _branch_filter = "";
                        if (_g.g._companyProfile._branchStatus == 1)
                        {
                            if (_g.g._companyProfile._show_branch_doc_only && !_g.g._companyProfile._change_branch_code)
                            {
                                _branch_filter = " and " + _g.d.ic_trans._branch_code + "='" + MyLib._myGlobal._branchCode + "'";
                            }
                        }
                        _searchScreenMasterList.Clear();
                        _searchScreenMasterList.Add(_g.g._transGlobalTemplate._transTemplate(_g.g._transControlTypeEnum.ของเสียส่งซ่อมเก็บเครื่องเสีย));
                        _searchScreenMasterList.Add(_g.d.ic_trans._table);
                        _searchScreenMasterList.Add(_g.d.ic_trans._last_status + "=0 and " + _g.d.ic_trans._used_status + "=0 and " + _g.d.ic_trans._trans_flag + "=" + _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.ของเสียส่งซ่อมเก็บเครื่องเสีย) + _branch_filter);
                    }
                    break;
                // Same pattern, listing open ของเสียส่งซ่อมอะไหล่ documents.
                case _g.g._transControlTypeEnum.เบิกสินค้าเสียจากส่งซ่อมออกเป็นใช้เบิกอะไหล่: // ของเสียส่งซ่อม ใช้อะไหล่
                    if (_searchName.Equals(_g.d.ic_trans._doc_ref))
                    {
                        string _branch_filter = "";
                        if (_g.g._companyProfile._branchStatus == 1)
                        {
                            if (_g.g._companyProfile._show_branch_doc_only && !_g.g._companyProfile._change_branch_code)
                            {
                                _branch_filter = " and " + _g.d.ic_trans._branch_code + "='" + MyLib._myGlobal._branchCode + "'";
                            }
                        }
                        _searchScreenMasterList.Clear();
                        _searchScreenMasterList.Add(_g.g._transGlobalTemplate._transTemplate(_g.g._transControlTypeEnum.ของเสียส่งซ่อมอะไหล่));
                        _searchScreenMasterList.Add(_g.d.ic_trans._table);
                        _searchScreenMasterList.Add(_g.d.ic_trans._last_status + "=0 and " + _g.d.ic_trans._used_status + "=0 and " + _g.d.ic_trans._trans_flag + "=" + _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.ของเสียส่งซ่อมอะไหล่) + _branch_filter);
                    }
                    break;
                // Same pattern, listing open ของเสียส่งซ่อมแรงงาน documents.
                case _g.g._transControlTypeEnum.เบิกสินค้าเสียจากส่งซ่อมออกเป็นใช้แรงงาน: // ของเสียส่งซ่อม
                    if (_searchName.Equals(_g.d.ic_trans._doc_ref))
                    {
                        string _branch_filter = "";
                        if (_g.g._companyProfile._branchStatus == 1)
                        {
                            if (_g.g._companyProfile._show_branch_doc_only && !_g.g._companyProfile._change_branch_code)
                            {
                                _branch_filter = " and " + _g.d.ic_trans._branch_code + "='" + MyLib._myGlobal._branchCode + "'";
                            }
                        }
                        _searchScreenMasterList.Clear();
                        _searchScreenMasterList.Add(_g.g._transGlobalTemplate._transTemplate(_g.g._transControlTypeEnum.ของเสียส่งซ่อมแรงงาน));
                        _searchScreenMasterList.Add(_g.d.ic_trans._table);
                        _searchScreenMasterList.Add(_g.d.ic_trans._last_status + "=0 and " + _g.d.ic_trans._used_status + "=0 and " + _g.d.ic_trans._trans_flag + "=" + _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.ของเสียส่งซ่อมแรงงาน) + _branch_filter);
                    }
                    break;
                // Lists ปรับปรุงของเสีย documents, but filters on doc_success=0 instead of
                // used_status=0.
                case _g.g._transControlTypeEnum.ของเสียส่งซ่อม:
                    if (_searchName.Equals(_g.d.ic_trans._doc_ref))
                    {
                        string _branch_filter = "";
                        if (_g.g._companyProfile._branchStatus == 1)
                        {
                            if (_g.g._companyProfile._show_branch_doc_only && !_g.g._companyProfile._change_branch_code)
                            {
                                _branch_filter = " and " + _g.d.ic_trans._branch_code + "='" + MyLib._myGlobal._branchCode + "'";
                            }
                        }
                        _searchScreenMasterList.Clear();
                        _searchScreenMasterList.Add(_g.g._transGlobalTemplate._transTemplate(_g.g._transControlTypeEnum.ปรับปรุงของเสีย));
                        _searchScreenMasterList.Add(_g.d.ic_trans._table);
                        // The doc_success test lets a document that was used in part still appear
                        // until it is marked complete.
                        _searchScreenMasterList.Add(_g.d.ic_trans._last_status + "=0 and " + _g.d.ic_trans._doc_success + "=0 and " + _g.d.ic_trans._trans_flag + "=" + _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.ปรับปรุงของเสีย) + _branch_filter);
                    }
                    break;
                // On a ใบเสนอราคา screen the contact field lists contacts of the customer in the
                // customer code field. Any other field is re-queried with a user-group condition.
                case _g.g._transControlTypeEnum.ใบเสนอราคา:
                    if (_searchName.Equals(_g.d.ic_trans._contactor))
                    {
                        _searchScreenMasterList.Clear();
                        _searchScreenMasterList.Add(_g.g._search_screen_ar_contactor);
                        _searchScreenMasterList.Add(_g.d.ar_contactor._table);
                        // Contacts are limited by ar_code equal to the current customer code, with
                        // quotes doubled.
                        _searchScreenMasterList.Add(_g.d.ar_contactor._ar_code + "='" + _getDataStr(_g.d.ic_trans._cust_code).Replace("'", "''") + "'");
                    }
                    else
                    {
                        // This overload passes an extra condition on erp_user_group,
                        // is_price_list_approve=1. It replaces the list fetched at the start for
                        // every non-contact field of this type.
                        _searchScreenMasterList = _searchScreenProperties._setColumnSearch(_searchName, 0, "", _screen_code, _g.d.erp_user_group._is_price_list_approve + "=1");
                    }
                    break;

                case _g.g._transControlTypeEnum.ใบขออนุมัติซื้อสินค้า:
                    // Every field on this type is re-queried with the is_pr_approve=1 user-group
                    // condition. The field name is not checked.
                    _searchScreenMasterList = _searchScreenProperties._setColumnSearch(_searchName, 0, "", _screen_code, _g.d.erp_user_group._is_pr_approve + "=1");
                    break;
                case _g.g._transControlTypeEnum.ใบขออนุมัติสั่งซื้อ:
                case _g.g._transControlTypeEnum.ใบขออนุมัติสั่งซื้อเก่า:
                    // On both purchase-approval types the request field lists open
                    // ใบขออนุมัติซื้อสินค้า documents.
                    if (_searchName.Equals(_g.d.ic_trans._doc_po_request))
                    {
                        // A use case object reads an option that decides which status column marks
                        // a request as still open.
                        _g._options._usecases._optionPurchaseRequestUntilEndUsecase _optionPurchaseRequestUntilEnd = new _g._options._usecases._optionPurchaseRequestUntilEndUsecase();
                        string _branch_filter = "";
                        if (_g.g._companyProfile._branchStatus == 1)
                        {
                            if (_g.g._companyProfile._show_branch_doc_only && !_g.g._companyProfile._change_branch_code)
                            {
                                _branch_filter = " and " + _g.d.ic_trans._branch_code + "='" + MyLib._myGlobal._branchCode + "'";
                            }

                        }
                        string _whereValidate = "";
                        // With the option on, a request stays listed until doc_success is set.
                        // Otherwise it disappears once used_status is set.
                        if (_optionPurchaseRequestUntilEnd.UsedDocSuccessStatus())
                        {
                            _whereValidate = _g.d.ic_trans._doc_success + "=0 ";
                        }
                        else
                        {
                            _whereValidate = _g.d.ic_trans._used_status + "=0 ";
                        }
                        _searchScreenMasterList.Clear();
                        _searchScreenMasterList.Add(_g.g._transGlobalTemplate._transTemplate(_g.g._transControlTypeEnum.ใบขออนุมัติซื้อสินค้า));
                        _searchScreenMasterList.Add(_g.d.ic_trans._table);
                        // Combines last_status=0, the chosen status test, the request trans_flag
                        // and the optional branch filter.
                        _searchScreenMasterList.Add(_g.d.ic_trans._last_status + "=0  and " + _whereValidate + " and " + _g.d.ic_trans._trans_flag + "=" + _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.ใบขออนุมัติซื้อสินค้า) + _branch_filter);
                    }
                    break;
                // For these two types the quotation field lists open quotations, and the contact
                // field lists the customer's contacts as on the quotation screen.
                case _g.g._transControlTypeEnum.ใบสอบราคา:
                case _g.g._transControlTypeEnum.ใบยืนยันใบเสนอราคา:
                    if (_searchName.Equals(_g.d.ic_trans._doc_quotation_no))
                    {
                        string _branch_filter = "";
                        if (_g.g._companyProfile._branchStatus == 1)
                        {
                            if (_g.g._companyProfile._show_branch_doc_only && !_g.g._companyProfile._change_branch_code)
                            {
                                _branch_filter = " and " + _g.d.ic_trans._branch_code + "='" + MyLib._myGlobal._branchCode + "'";
                            }
                        }
                        // Open quotations: last_status=0 and used_status=0 with the quotation
                        // trans_flag.
                        _searchScreenMasterList.Clear();
                        _searchScreenMasterList.Add(_g.g._transGlobalTemplate._transTemplate(_g.g._transControlTypeEnum.ใบเสนอราคา));
                        _searchScreenMasterList.Add(_g.d.ic_trans._table);
                        _searchScreenMasterList.Add(_g.d.ic_trans._last_status + "=0 and " + _g.d.ic_trans._used_status + "=0 and " + _g.d.ic_trans._trans_flag + "=" + _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.ใบเสนอราคา) + _branch_filter);
                    }
                    else if (_searchName.Equals(_g.d.ic_trans._contactor))
                    {
                        _searchScreenMasterList.Clear();
                        _searchScreenMasterList.Add(_g.g._search_screen_ar_contactor);
                        _searchScreenMasterList.Add(_g.d.ar_contactor._table);
                        _searchScreenMasterList.Add(_g.d.ar_contactor._ar_code + "='" + _getDataStr(_g.d.ic_trans._cust_code).Replace("'", "''") + "'");
                    }
                    break;
                // Cancelling or receiving against a booking lists ใบสั่งจอง documents by the
                // field's booking number.
                case _g.g._transControlTypeEnum.ใบยกเลิกใบสั่งจอง:
                case _g.g._transControlTypeEnum.ใบสั่งจองรับสินค้า:
                    if (_searchName.Equals(_g.d.ic_trans._doc_no_po))
                    {
                        string _branch_filter = "";
                        if (_g.g._companyProfile._branchStatus == 1)
                        {
                            if (_g.g._companyProfile._show_branch_doc_only && !_g.g._companyProfile._change_branch_code)
                            {
                                _branch_filter = " and " + _g.d.ic_trans._branch_code + "='" + MyLib._myGlobal._branchCode + "'";
                            }

                        }
                        _searchScreenMasterList.Clear();
                        _searchScreenMasterList.Add(_g.g._transGlobalTemplate._transTemplate(_g.g._transControlTypeEnum.ใบสั่งจอง));
                        _searchScreenMasterList.Add(_g.d.ic_trans._table);
                        // The status test is wrapped in parentheses so the optional OR stays
                        // inside. For ใบสั่งจองรับสินค้า it reads last_status=0 and (used_status=0
                        // or doc_success=0); for the cancel type only used_status=0 remains
                        // inside.
                        _searchScreenMasterList.Add(_g.d.ic_trans._last_status + "=0 and (" + _g.d.ic_trans._used_status + "=0 " + ((_icTransControlType == _g.g._transControlTypeEnum.ใบสั่งจองรับสินค้า) ? " or " + _g.d.ic_trans._doc_success + "=0 " : "") + ") and " + _g.d.ic_trans._trans_flag + "=" + _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.ใบสั่งจอง) + _branch_filter);
                    }
                    break;
                // Sales-order cancel and receive types list ใบสั่งขาย documents by the sales order
                // number field.
                case _g.g._transControlTypeEnum.ใบยกเลิกใบสั่งขาย:
                case _g.g._transControlTypeEnum.ใบสั่งขายรับสินค้า:
                    if (_searchName.Equals(_g.d.ic_trans._doc_saleorder_no))
                    {
                        string _branch_filter = "";
                        if (_g.g._companyProfile._branchStatus == 1)
                        {
                            if (_g.g._companyProfile._show_branch_doc_only && !_g.g._companyProfile._change_branch_code)
                            {
                                _branch_filter = " and " + _g.d.ic_trans._branch_code + "='" + MyLib._myGlobal._branchCode + "'";
                            }
                        }
                        _searchScreenMasterList.Clear();
                        _searchScreenMasterList.Add(_g.g._transGlobalTemplate._transTemplate(_g.g._transControlTypeEnum.ใบสั่งขาย));
                        _searchScreenMasterList.Add(_g.d.ic_trans._table);
                        // Same parenthesised OR as the booking case: the receive type also accepts
                        // orders with doc_success=0, while the cancel type needs used_status=0.
                        _searchScreenMasterList.Add(_g.d.ic_trans._trans_flag + "=" + _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.ใบสั่งขาย) + " and " + _g.d.ic_trans._last_status + "=0 and ( " + _g.d.ic_trans._used_status + "=0 " + ((_icTransControlType == _g.g._transControlTypeEnum.ใบสั่งขายรับสินค้า) ? " or " + _g.d.ic_trans._doc_success + "=0 " : "") + " )" + _branch_filter);
                    }
                    break;
                // On a purchase order the contact field lists supplier contacts, filtered by
                // ap_code equal to the customer code field.
                case _g.g._transControlTypeEnum.ใบสั่งซื้อ:
                    if (_searchName.Equals(_g.d.ic_trans._contactor))
                    {
                        _searchScreenMasterList.Clear();
                        _searchScreenMasterList.Add(_g.g._search_screen_ap_contactor);
                        _searchScreenMasterList.Add(_g.d.ap_contactor._table);
                        _searchScreenMasterList.Add(_g.d.ap_contactor._ap_code + "='" + _getDataStr(_g.d.ic_trans._cust_code).Replace("'", "''") + "'");
                    }
                    break;
                // Cancelling a PO or marking it approved lists open purchase orders. These are
                // orders with last_status=0 and doc_success=0.
                case _g.g._transControlTypeEnum.ใบยกเลิกใบสั่งซื้อ:
                case _g.g._transControlTypeEnum.ใบสั่งซื้ออนุมัติแล้ว:
                    if (_searchName.Equals(_g.d.ic_trans._doc_no_po))
                    {
                        string _branch_filter = "";
                        if (_g.g._companyProfile._branchStatus == 1)
                        {
                            if (_g.g._companyProfile._show_branch_doc_only && !_g.g._companyProfile._change_branch_code)
                            {
                                _branch_filter = " and " + _g.d.ic_trans._branch_code + "='" + MyLib._myGlobal._branchCode + "'";
                            }
                        }
                        string _whereApprove = "";
                        // Only the approved-PO type adds approve_status=0, so orders already
                        // approved drop out; the cancel type lists them regardless.
                        if (_icTransControlType == _g.g._transControlTypeEnum.ใบสั่งซื้ออนุมัติแล้ว)
                        {
                            _whereApprove = " and " + _g.d.ic_trans._approve_status + "=0 ";
                        }
                        _searchScreenMasterList.Clear();
                        _searchScreenMasterList.Add(_g.g._transGlobalTemplate._transTemplate(_g.g._transControlTypeEnum.ใบสั่งซื้อ));
                        _searchScreenMasterList.Add(_g.d.ic_trans._table);
                        // The approval condition is appended after the branch filter; all parts
                        // are joined by "and", so their order does not change the result.
                        _searchScreenMasterList.Add(_g.d.ic_trans._last_status + "=0 and " + _g.d.ic_trans._doc_success + "=0 and " + _g.d.ic_trans._trans_flag + "=" + _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.ใบสั่งซื้อ) + _branch_filter + _whereApprove);
                    }
                    break;
                // Cancelling a deposit payment lists ใบจ่ายเงินมัดจำ documents that are still
                // unused.
                case _g.g._transControlTypeEnum.ใบยกเลิกใบจ่ายเงินมัดจำ:
                    if (_searchName.Equals(_g.d.ic_trans._buy_deposit2))
                    {
                        string _branch_filter = "";
                        if (_g.g._companyProfile._branchStatus == 1)
                        {
                            if (_g.g._companyProfile._show_branch_doc_only && !_g.g._companyProfile._change_branch_code)
                            {
                                _branch_filter = " and " + _g.d.ic_trans._branch_code + "='" + MyLib._myGlobal._branchCode + "'";
                            }
                        }
                        _searchScreenMasterList.Clear();
                        _searchScreenMasterList.Add(_g.g._transGlobalTemplate._transTemplate(_g.g._transControlTypeEnum.ใบจ่ายเงินมัดจำ));
                        _searchScreenMasterList.Add(_g.d.ic_trans._table);
                        System.Text.StringBuilder _sb = new System.Text.StringBuilder();
                        // coalesce treats a NULL used_status as 0, so documents that never had the
                        // flag set are still listed.
                        _sb.Append(_g.d.ic_trans._last_status + "=0 and coalesce(" + _g.d.ic_trans._used_status + ", 0)=0 and " + _g.d.ic_trans._trans_flag + "=" + _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.ใบจ่ายเงินมัดจำ).ToString());
                        string _custCode = _getDataStr(_g.d.ic_trans._cust_code);
                        // The customer condition is added only when a customer code has been
                        // entered; with an empty field, documents of every customer are listed.
                        if (_custCode.Length > 0)
                        {
                            _sb.Append(" and " + _g.d.ic_trans._cust_code + "='" + _custCode.Replace("'", "''") + "' ");
                        }
                        _searchScreenMasterList.Add(_sb.ToString() + _branch_filter);
                    }
                    break;
                // Cancel type that lists ใบรับคืนเงินมัดจำ documents. Here used_status is compared
                // without coalesce, so rows where it is NULL are not matched.
                case _g.g._transControlTypeEnum.ใบยกเลิกใบรับคืนเงินมัดจำ:
                    if (_searchName.Equals(_g.d.ic_trans._doc_ref_name_2))
                    {
                        string _branch_filter = "";
                        if (_g.g._companyProfile._branchStatus == 1)
                        {
                            if (_g.g._companyProfile._show_branch_doc_only && !_g.g._companyProfile._change_branch_code)
                            {
                                _branch_filter = " and " + _g.d.ic_trans._branch_code + "='" + MyLib._myGlobal._branchCode + "'";
                            }
                        }
                        _searchScreenMasterList.Clear();
                        _searchScreenMasterList.Add(_g.g._transGlobalTemplate._transTemplate(_g.g._transControlTypeEnum.ใบรับคืนเงินมัดจำ));
                        _searchScreenMasterList.Add(_g.d.ic_trans._table);
                        System.Text.StringBuilder _sb = new System.Text.StringBuilder();
                        _sb.Append(_g.d.ic_trans._last_status + "=0 and " + _g.d.ic_trans._used_status + "=0 and " + _g.d.ic_trans._trans_flag + "=" + _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.ใบรับคืนเงินมัดจำ).ToString());
                        string _custCode = _getDataStr(_g.d.ic_trans._cust_code);
                        if (_custCode.Length > 0)
                        {
                            _sb.Append(" and " + _g.d.ic_trans._cust_code + "='" + _custCode.Replace("'", "''") + "' ");
                        }
                        _searchScreenMasterList.Add(_sb.ToString() + _branch_filter);
                    }
                    break;
                // Cancelling an advance payment lists ใบจ่ายเงินล่วงหน้า documents. It uses the
                // same coalesce and optional customer rule as the deposit payment case.
                case _g.g._transControlTypeEnum.ใบยกเลิกใบจ่ายเงินล่วงหน้า:
                    if (_searchName.Equals(_g.d.ic_trans._doc_advance_in_no))
                    {
                        string _branch_filter = "";
                        if (_g.g._companyProfile._branchStatus == 1)
                        {
                            if (_g.g._companyProfile._show_branch_doc_only && !_g.g._companyProfile._change_branch_code)
                            {
                                _branch_filter = " and " + _g.d.ic_trans._branch_code + "='" + MyLib._myGlobal._branchCode + "'";
                            }
                        }
                        _searchScreenMasterList.Clear();
                        _searchScreenMasterList.Add(_g.g._transGlobalTemplate._transTemplate(_g.g._transControlTypeEnum.ใบจ่ายเงินล่วงหน้า));
                        _searchScreenMasterList.Add(_g.d.ic_trans._table);
                        System.Text.StringBuilder _sb = new System.Text.StringBuilder();
                        _sb.Append(_g.d.ic_trans._last_status + "=0 and coalesce(" + _g.d.ic_trans._used_status + ", 0)=0 and " + _g.d.ic_trans._trans_flag + "=" + _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.ใบจ่ายเงินล่วงหน้า).ToString());
                        string _custCode = _getDataStr(_g.d.ic_trans._cust_code);
                        if (_custCode.Length > 0)
                        {
                            _sb.Append(" and " + _g.d.ic_trans._cust_code + "='" + _custCode.Replace("'", "''") + "'");
                        }
                        _searchScreenMasterList.Add(_sb.ToString() + _branch_filter);
                    }
                    break;
                // The following cancel types for receivable and payable debt documents all filter
                // by the current customer code and the source document's trans_flag. They do not
                // check last_status or used_status.
                case _g.g._transControlTypeEnum.ใบยกเลิกใบตั้งหนี้ลูกหนี้:
                    if (_searchName.Equals(_g.d.ic_trans._doc_ref))
                    {
                        string _branch_filter = "";
                        if (_g.g._companyProfile._branchStatus == 1)
                        {
                            if (_g.g._companyProfile._show_branch_doc_only && !_g.g._companyProfile._change_branch_code)
                            {
                                _branch_filter = " and " + _g.d.ic_trans._branch_code + "='" + MyLib._myGlobal._branchCode + "'";
                            }
                        }
                        _searchScreenMasterList.Clear();
                        _searchScreenMasterList.Add(_g.g._transGlobalTemplate._transTemplate(_g.g._transControlTypeEnum.ใบตั้งหนี้ลูกหนี้));
                        _searchScreenMasterList.Add(_g.d.ic_trans._table);
                        // Customer code comes first with doubled quotes. An empty customer field
                        // gives cust_code='' and so lists only documents stored without a
                        // customer.
                        _searchScreenMasterList.Add(_g.d.ic_trans._cust_code + "='" + _getDataStr(_g.d.ic_trans._cust_code).Replace("'", "''") + "'  and " + _g.d.ic_trans._trans_flag + "=" + _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.ใบตั้งหนี้ลูกหนี้).ToString() + _branch_filter);
                    }
                    break;
                // Receivable debit-note cancel: same customer plus trans_flag rule.
                case _g.g._transControlTypeEnum.ใบยกเลิกใบเพิ่มหนี้ลูกหนี้:
                    if (_searchName.Equals(_g.d.ic_trans._doc_ref))
                    {
                        string _branch_filter = "";
                        if (_g.g._companyProfile._branchStatus == 1)
                        {
                            if (_g.g._companyProfile._show_branch_doc_only && !_g.g._companyProfile._change_branch_code)
                            {
                                _branch_filter = " and " + _g.d.ic_trans._branch_code + "='" + MyLib._myGlobal._branchCode + "'";
                            }
                        }
                        _searchScreenMasterList.Clear();
                        _searchScreenMasterList.Add(_g.g._transGlobalTemplate._transTemplate(_g.g._transControlTypeEnum.ใบเพิ่มหนี้ลูกหนี้));
                        _searchScreenMasterList.Add(_g.d.ic_trans._table);
                        _searchScreenMasterList.Add(_g.d.ic_trans._cust_code + "='" + _getDataStr(_g.d.ic_trans._cust_code).Replace("'", "''") + "'  and " + _g.d.ic_trans._trans_flag + "=" + _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.ใบเพิ่มหนี้ลูกหนี้).ToString() + _branch_filter);
                    }
                    break;
                // Receivable credit-note cancel: same rule, using the credit-note trans_flag.
                case _g.g._transControlTypeEnum.ใบยกเลิกใบลดหนี้ลูกหนี้:
                    if (_searchName.Equals(_g.d.ic_trans._doc_ref))
                    {
                        string _branch_filter = "";
                        if (_g.g._companyProfile._branchStatus == 1)
                        {
                            if (_g.g._companyProfile._show_branch_doc_only && !_g.g._companyProfile._change_branch_code)
                            {
                                _branch_filter = " and " + _g.d.ic_trans._branch_code + "='" + MyLib._myGlobal._branchCode + "'";
                            }
                        }
                        _searchScreenMasterList.Clear();
                        _searchScreenMasterList.Add(_g.g._transGlobalTemplate._transTemplate(_g.g._transControlTypeEnum.ใบลดหนี้ลูกหนี้));
                        _searchScreenMasterList.Add(_g.d.ic_trans._table);
                        _searchScreenMasterList.Add(_g.d.ic_trans._cust_code + "='" + _getDataStr(_g.d.ic_trans._cust_code).Replace("'", "''") + "'  and " + _g.d.ic_trans._trans_flag + "=" + _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.ใบลดหนี้ลูกหนี้).ToString() + _branch_filter);
                    }
                    break;
                // Payable debt setup cancel: the cust_code column also holds the party code for
                // this lookup.
                case _g.g._transControlTypeEnum.ใบยกเลิกใบตั้งหนี้เจ้าหนี้:
                    if (_searchName.Equals(_g.d.ic_trans._doc_ref))
                    {
                        string _branch_filter = "";
                        if (_g.g._companyProfile._branchStatus == 1)
                        {
                            if (_g.g._companyProfile._show_branch_doc_only && !_g.g._companyProfile._change_branch_code)
                            {
                                _branch_filter = " and " + _g.d.ic_trans._branch_code + "='" + MyLib._myGlobal._branchCode + "'";
                            }
                        }
                        _searchScreenMasterList.Clear();
                        _searchScreenMasterList.Add(_g.g._transGlobalTemplate._transTemplate(_g.g._transControlTypeEnum.ใบตั้งหนี้เจ้าหนี้));
                        _searchScreenMasterList.Add(_g.d.ic_trans._table);
                        _searchScreenMasterList.Add(_g.d.ic_trans._cust_code + "='" + _getDataStr(_g.d.ic_trans._cust_code).Replace("'", "''") + "'  and " + _g.d.ic_trans._trans_flag + "=" + _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.ใบตั้งหนี้เจ้าหนี้).ToString() + _branch_filter);
                    }
                    break;
                // Payable debit-note cancel: same customer plus trans_flag rule.
                case _g.g._transControlTypeEnum.ใบยกเลิกใบเพิ่มหนี้เจ้าหนี้:
                    if (_searchName.Equals(_g.d.ic_trans._doc_ref))
                    {
                        string _branch_filter = "";
                        if (_g.g._companyProfile._branchStatus == 1)
                        {
                            if (_g.g._companyProfile._show_branch_doc_only && !_g.g._companyProfile._change_branch_code)
                            {
                                _branch_filter = " and " + _g.d.ic_trans._branch_code + "='" + MyLib._myGlobal._branchCode + "'";
                            }
                        }
                        _searchScreenMasterList.Clear();
                        _searchScreenMasterList.Add(_g.g._transGlobalTemplate._transTemplate(_g.g._transControlTypeEnum.ใบเพิ่มหนี้เจ้าหนี้));
                        _searchScreenMasterList.Add(_g.d.ic_trans._table);
                        _searchScreenMasterList.Add(_g.d.ic_trans._cust_code + "='" + _getDataStr(_g.d.ic_trans._cust_code).Replace("'", "''") + "'  and " + _g.d.ic_trans._trans_flag + "=" + _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.ใบเพิ่มหนี้เจ้าหนี้).ToString() + _branch_filter);
                    }
                    break;
                // Payable credit-note cancel: same customer plus trans_flag rule.
                case _g.g._transControlTypeEnum.ใบยกเลิกใบลดหนี้เจ้าหนี้:
                    if (_searchName.Equals(_g.d.ic_trans._doc_ref))
                    {
                        string _branch_filter = "";
                        if (_g.g._companyProfile._branchStatus == 1)
                        {
                            if (_g.g._companyProfile._show_branch_doc_only && !_g.g._companyProfile._change_branch_code)
                            {
                                _branch_filter = " and " + _g.d.ic_trans._branch_code + "='" + MyLib._myGlobal._branchCode + "'";
                            }
                        }
                        _searchScreenMasterList.Clear();
                        _searchScreenMasterList.Add(_g.g._transGlobalTemplate._transTemplate(_g.g._transControlTypeEnum.ใบลดหนี้เจ้าหนี้));
                        _searchScreenMasterList.Add(_g.d.ic_trans._table);
                        _searchScreenMasterList.Add(_g.d.ic_trans._cust_code + "='" + _getDataStr(_g.d.ic_trans._cust_code).Replace("'", "''") + "'  and " + _g.d.ic_trans._trans_flag + "=" + _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.ใบลดหนี้เจ้าหนี้).ToString() + _branch_filter);
                    }
                    break;
                // Cancelling an advance receipt lists unused ใบรับเงินล่วงหน้า documents.
                case _g.g._transControlTypeEnum.ใบยกเลิกใบรับเงินล่วงหน้า:
                    if (_searchName.Equals(_g.d.ic_trans._doc_advance_so_no))
                    {
                        string _branch_filter = "";
                        if (_g.g._companyProfile._branchStatus == 1)
                        {
                            if (_g.g._companyProfile._show_branch_doc_only && !_g.g._companyProfile._change_branch_code)
                            {
                                _branch_filter = " and " + _g.d.ic_trans._branch_code + "='" + MyLib._myGlobal._branchCode + "'";
                            }
                        }
                        _searchScreenMasterList.Clear();
                        _searchScreenMasterList.Add(_g.g._transGlobalTemplate._transTemplate(_g.g._transControlTypeEnum.ใบรับเงินล่วงหน้า));
                        _searchScreenMasterList.Add(_g.d.ic_trans._table);
                        System.Text.StringBuilder _sb = new System.Text.StringBuilder(_g.d.ic_trans._last_status + "=0 and coalesce(" + _g.d.ic_trans._used_status + ", 0)=0 and " + _g.d.ic_trans._trans_flag + "=" + _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.ใบรับเงินล่วงหน้า).ToString());
                        // Unlike the payment-side cancels, the customer condition is appended even
                        // when the field is empty, which then requires cust_code=''.
                        _sb.Append(" and " + _g.d.ic_trans._cust_code + "='" + _getDataStr(_g.d.ic_trans._cust_code).Replace("'", "''") + "' ");
                        _searchScreenMasterList.Add(_sb.ToString() + _branch_filter);
                    }
                    break;
                // Cancelling an advance return lists documents of that type for the current
                // customer; it has no status filter.
                case _g.g._transControlTypeEnum.ใบยกเลิกใบคืนเงินล่วงหน้า:
                    if (_searchName.Equals(_g.d.ic_trans._doc_advance_so_return_no))
                    {
                        string _branch_filter = "";
                        if (_g.g._companyProfile._branchStatus == 1)
                        {
                            if (_g.g._companyProfile._show_branch_doc_only && !_g.g._companyProfile._change_branch_code)
                            {
                                _branch_filter = " and " + _g.d.ic_trans._branch_code + "='" + MyLib._myGlobal._branchCode + "'";
                            }
                        }
                        _searchScreenMasterList.Clear();
                        _searchScreenMasterList.Add(_g.g._transGlobalTemplate._transTemplate(_g.g._transControlTypeEnum.ใบคืนเงินล่วงหน้า));
                        _searchScreenMasterList.Add(_g.d.ic_trans._table);
                        string _custCode = _getDataStr(_g.d.ic_trans._cust_code);
                        System.Text.StringBuilder _sb = new System.Text.StringBuilder(_g.d.ic_trans._trans_flag + "=" + _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.ใบคืนเงินล่วงหน้า).ToString());
                        _sb.Append(" and " + _g.d.ic_trans._cust_code + "='" + _custCode.Replace("'", "''") + "' ");
                        _searchScreenMasterList.Add(_sb.ToString() + _branch_filter);
                    }
                    break;
                // On ใบมัดจำรับ the deposit document field lists unused documents for the current
                // customer. The search screen comes from the ใบรับเงินล่วงหน้า template and the
                // flag from ใบรับเงินมัดจำ.
                case _g.g._transControlTypeEnum.ใบมัดจำรับ:
                    if (_searchName.Equals(_g.d.ic_trans._deposit_doc))
                    {
                        string _branch_filter = "";
                        if (_g.g._companyProfile._branchStatus == 1)
                        {
                            if (_g.g._companyProfile._show_branch_doc_only && !_g.g._companyProfile._change_branch_code)
                            {
                                _branch_filter = " and " + _g.d.ic_trans._branch_code + "='" + MyLib._myGlobal._branchCode + "'";
                            }
                        }
                        _searchScreenMasterList.Clear();
                        _searchScreenMasterList.Add(_g.g._transGlobalTemplate._transTemplate(_g.g._transControlTypeEnum.ใบรับเงินล่วงหน้า));
                        _searchScreenMasterList.Add(_g.d.ic_trans._table);
                        string _custCode = _getDataStr(_g.d.ic_trans._cust_code);
                        System.Text.StringBuilder _sb = new System.Text.StringBuilder(_g.d.ic_trans._last_status + "=0 and coalesce(" + _g.d.ic_trans._used_status + ", 0)=0 and " + _g.d.ic_trans._trans_flag + "=" + _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.ใบรับเงินมัดจำ).ToString());
                        _sb.Append(" and " + _g.d.ic_trans._cust_code + "='" + _custCode.Replace("'", "''") + "' ");
                        _searchScreenMasterList.Add(_sb.ToString() + _branch_filter);
                    }
                    break;
                // On ใบมัดจำจ่าย the deposit return field filters only by customer and trans_flag;
                // no status test is applied.
                case _g.g._transControlTypeEnum.ใบมัดจำจ่าย:
                    if (_searchName.Equals(_g.d.ic_trans._deposit_return_doc))
                    {
                        string _branch_filter = "";
                        if (_g.g._companyProfile._branchStatus == 1)
                        {
                            if (_g.g._companyProfile._show_branch_doc_only && !_g.g._companyProfile._change_branch_code)
                            {
                                _branch_filter = " and " + _g.d.ic_trans._branch_code + "='" + MyLib._myGlobal._branchCode + "'";
                            }
                        }
                        _searchScreenMasterList.Clear();
                        _searchScreenMasterList.Add(_g.g._transGlobalTemplate._transTemplate(_g.g._transControlTypeEnum.ใบคืนเงินล่วงหน้า));
                        _searchScreenMasterList.Add(_g.d.ic_trans._table);
                        _searchScreenMasterList.Add(_g.d.ic_trans._cust_code + "='" + _getDataStr(_g.d.ic_trans._cust_code).Replace("'", "''") + "' and " + _g.d.ic_trans._trans_flag + "=" + _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.ใบคืนเงินมัดจำ).ToString() + _branch_filter);
                    }
                    break;
                // Cancelling a sale lists ใบขายสินค้า documents of the current customer, with the
                // optional branch filter.
                case _g.g._transControlTypeEnum.ใบยกเลิกใบขายสินค้า:
                    if (_searchName.Equals(_g.d.ic_trans._doc_invoice_no))
                    {
                        string _branch_filter = "";
                        if (_g.g._companyProfile._branchStatus == 1)
                        {
                            if (_g.g._companyProfile._show_branch_doc_only && !_g.g._companyProfile._change_branch_code)
                            {
                                _branch_filter = " and " + _g.d.ic_trans._branch_code + "='" + MyLib._myGlobal._branchCode + "'";
                            }
                        }
                        _searchScreenMasterList.Clear();
                        _searchScreenMasterList.Add(_g.g._transGlobalTemplate._transTemplate(_g.g._transControlTypeEnum.ใบขายสินค้า));
                        _searchScreenMasterList.Add(_g.d.ic_trans._table);
                        _searchScreenMasterList.Add(_g.d.ic_trans._cust_code + "='" + _getDataStr(_g.d.ic_trans._cust_code).Replace("'", "''") + "'  and " + _g.d.ic_trans._trans_flag + "=" + _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.ใบขายสินค้า).ToString() + _branch_filter);
                    }
                    break;
                // Cancelling a sales credit note: same customer plus trans_flag rule.
                case _g.g._transControlTypeEnum.ใบยกเลิกใบลดหนี้ขาย:
                    if (_searchName.Equals(_g.d.ic_trans._doc_ar_credit_note_no))
                    {
                        string _branch_filter = "";
                        if (_g.g._companyProfile._branchStatus == 1)
                        {
                            if (_g.g._companyProfile._show_branch_doc_only && !_g.g._companyProfile._change_branch_code)
                            {
                                _branch_filter = " and " + _g.d.ic_trans._branch_code + "='" + MyLib._myGlobal._branchCode + "'";
                            }
                        }
                        _searchScreenMasterList.Clear();
                        _searchScreenMasterList.Add(_g.g._transGlobalTemplate._transTemplate(_g.g._transControlTypeEnum.ใบลดหนี้ขาย));
                        _searchScreenMasterList.Add(_g.d.ic_trans._table);
                        _searchScreenMasterList.Add(_g.d.ic_trans._cust_code + "='" + _getDataStr(_g.d.ic_trans._cust_code).Replace("'", "''") + "'  and " + _g.d.ic_trans._trans_flag + "=" + _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.ใบลดหนี้ขาย).ToString() + _branch_filter);
                    }
                    break;
                // Cancelling a sales debit note: same customer plus trans_flag rule.
                case _g.g._transControlTypeEnum.ใบยกเลิกใบเพิ่มหนี้ขาย:
                    if (_searchName.Equals(_g.d.ic_trans._doc_ar_debit_note_no))
                    {
                        string _branch_filter = "";
                        if (_g.g._companyProfile._branchStatus == 1)
                        {
                            if (_g.g._companyProfile._show_branch_doc_only && !_g.g._companyProfile._change_branch_code)
                            {
                                _branch_filter = " and " + _g.d.ic_trans._branch_code + "='" + MyLib._myGlobal._branchCode + "'";
                            }
                        }
                        _searchScreenMasterList.Clear();
                        _searchScreenMasterList.Add(_g.g._transGlobalTemplate._transTemplate(_g.g._transControlTypeEnum.ใบเพิ่มหนี้ขาย));
                        _searchScreenMasterList.Add(_g.d.ic_trans._table);
                        _searchScreenMasterList.Add(_g.d.ic_trans._cust_code + "='" + _getDataStr(_g.d.ic_trans._cust_code).Replace("'", "''") + "'  and " + _g.d.ic_trans._trans_flag + "=" + _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.ใบเพิ่มหนี้ขาย).ToString() + _branch_filter);
                    }
                    break;
                // Cancelling an advance-return receipt lists unused documents of that type.
                case _g.g._transControlTypeEnum.ใบยกเลิกใบรับคืนเงินล่วงหน้า:
                    if (_searchName.Equals(_g.d.ic_trans._doc_ref_name_1))
                    {
                        string _branch_filter = "";
                        if (_g.g._companyProfile._branchStatus == 1)
                        {
                            if (_g.g._companyProfile._show_branch_doc_only && !_g.g._companyProfile._change_branch_code)
                            {
                                _branch_filter = " and " + _g.d.ic_trans._branch_code + "='" + MyLib._myGlobal._branchCode + "'";
                            }
                        }
                        _searchScreenMasterList.Clear();
                        _searchScreenMasterList.Add(_g.g._transGlobalTemplate._transTemplate(_g.g._transControlTypeEnum.ใบรับคืนเงินล่วงหน้า));
                        _searchScreenMasterList.Add(_g.d.ic_trans._table);
                        System.Text.StringBuilder _sb = new System.Text.StringBuilder();
                        // Here the branch filter goes in before the optional customer clause; both
                        // are joined by "and", so the rows matched are the same.
                        _sb.Append(_g.d.ic_trans._last_status + "=0 and " + _g.d.ic_trans._used_status + "=0 and " + _g.d.ic_trans._trans_flag + "=" + _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.ใบรับคืนเงินล่วงหน้า).ToString() + _branch_filter);
                        string _custCode = _getDataStr(_g.d.ic_trans._cust_code);
                        // The customer clause is skipped when the field is empty, so all
                        // customers' documents are listed.
                        if (_custCode.Length > 0)
                        {
                            _sb.Append(" and " + _g.d.ic_trans._cust_code + "='" + _custCode.Replace("'", "''") + "'");
                        }
                        _searchScreenMasterList.Add(_sb.ToString());
                    }
                    break;
                // Purchase cancel lookups filter by the current supplier, held in cust_code, and
                // the source trans_flag.
                case _g.g._transControlTypeEnum.ใบยกเลิกใบซื้อสินค้า:
                    if (_searchName.Equals(_g.d.ic_trans._doc_purchase_no))
                    {
                        string _branch_filter = "";
                        if (_g.g._companyProfile._branchStatus == 1)
                        {
                            if (_g.g._companyProfile._show_branch_doc_only && !_g.g._companyProfile._change_branch_code)
                            {
                                _branch_filter = " and " + _g.d.ic_trans._branch_code + "='" + MyLib._myGlobal._branchCode + "'";
                            }
                        }
                        _searchScreenMasterList.Clear();
                        _searchScreenMasterList.Add(_g.g._transGlobalTemplate._transTemplate(_g.g._transControlTypeEnum.ใบซื้อสินค้า));
                        _searchScreenMasterList.Add(_g.d.ic_trans._table);
                        _searchScreenMasterList.Add(_g.d.ic_trans._cust_code + "='" + _getDataStr(_g.d.ic_trans._cust_code).Replace("'", "''") + "'  and " + _g.d.ic_trans._trans_flag + "=" + _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.ใบซื้อสินค้า).ToString() + _branch_filter);
                    }
                    break;
                // Purchase debit-note cancel: same code plus trans_flag rule.
                case _g.g._transControlTypeEnum.ใบยกเลิกใบเพิ่มหนี้ซื้อ:
                    if (_searchName.Equals(_g.d.ic_trans._doc_purchase_debit_no))
                    {
                        string _branch_filter = "";
                        if (_g.g._companyProfile._branchStatus == 1)
                        {
                            if (_g.g._companyProfile._show_branch_doc_only && !_g.g._companyProfile._change_branch_code)
                            {
                                _branch_filter = " and " + _g.d.ic_trans._branch_code + "='" + MyLib._myGlobal._branchCode + "'";
                            }
                        }
                        _searchScreenMasterList.Clear();
                        _searchScreenMasterList.Add(_g.g._transGlobalTemplate._transTemplate(_g.g._transControlTypeEnum.ใบเพิ่มหนี้ซื้อ));
                        _searchScreenMasterList.Add(_g.d.ic_trans._table);
                        _searchScreenMasterList.Add(_g.d.ic_trans._cust_code + "='" + _getDataStr(_g.d.ic_trans._cust_code).Replace("'", "''") + "'  and " + _g.d.ic_trans._trans_flag + "=" + _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.ใบเพิ่มหนี้ซื้อ).ToString() + _branch_filter);
                    }
                    break;
                // Purchase credit-note cancel: same code plus trans_flag rule.
                case _g.g._transControlTypeEnum.ใบยกเลิกใบลดหนี้ซื้อ:
                    if (_searchName.Equals(_g.d.ic_trans._doc_purchase_credit_no))
                    {
                        string _branch_filter = "";
                        if (_g.g._companyProfile._branchStatus == 1)
                        {
                            if (_g.g._companyProfile._show_branch_doc_only && !_g.g._companyProfile._change_branch_code)
                            {
                                _branch_filter = " and " + _g.d.ic_trans._branch_code + "='" + MyLib._myGlobal._branchCode + "'";
                            }
                        }
                        _searchScreenMasterList.Clear();
                        _searchScreenMasterList.Add(_g.g._transGlobalTemplate._transTemplate(_g.g._transControlTypeEnum.ใบลดหนี้ซื้อ));
                        _searchScreenMasterList.Add(_g.d.ic_trans._table);
                        _searchScreenMasterList.Add(_g.d.ic_trans._cust_code + "='" + _getDataStr(_g.d.ic_trans._cust_code).Replace("'", "''") + "'  and " + _g.d.ic_trans._trans_flag + "=" + _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.ใบลดหนี้ซื้อ).ToString() + _branch_filter);
                    }
                    break;
                // Booking, sales order and both sale types share four lookups, written as separate
                // if statements. Only the one whose field name matches takes effect.
                case _g.g._transControlTypeEnum.ใบสั่งจอง:
                case _g.g._transControlTypeEnum.ใบสั่งขาย:
                case _g.g._transControlTypeEnum.ใบขายสินค้า:
                case _g.g._transControlTypeEnum.ใบขายสินค้าเงินสด:
                    if (_searchName.Equals(_g.d.ic_trans._contactor))
                    {
                        _searchScreenMasterList.Clear();
                        _searchScreenMasterList.Add(_g.g._search_screen_ar_contactor);
                        _searchScreenMasterList.Add(_g.d.ar_contactor._table);
                        _searchScreenMasterList.Add(_g.d.ar_contactor._ar_code + "='" + _getDataStr(_g.d.ic_trans._cust_code).Replace("'", "''") + "'");
                    }
                    // The advance document field lists the customer's advance receipts not yet
                    // referenced by another document. It excludes any ic_trans row whose doc_no
                    // appears in doc_ref_trans of an active row with trans_flag 34.
                    if (_searchName.Equals(_g.d.ic_trans._doc_advance_so_no))
                    {
                        _searchScreenMasterList.Clear();
                        _searchScreenMasterList.Add(_g.g._transGlobalTemplate._transTemplate(_g.g._transControlTypeEnum.ใบรับเงินล่วงหน้า));
                        _searchScreenMasterList.Add(_g.d.ic_trans._table);
                        _searchScreenMasterList.Add(_g.d.ic_trans._cust_code + "='" + _getDataStr(_g.d.ic_trans._cust_code).Replace("'", "''") + "'  and "
                            + _g.d.ic_trans._trans_flag + "=" + _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.ใบรับเงินล่วงหน้า).ToString() + " and "
                            + "not exists (select doc_no from ic_trans as sr where sr.trans_flag = 34 and sr.last_status = 0 and ic_trans.doc_no = sr.doc_ref_trans) ");
                    }
                    // The deposit field lists the customer's deposits whose VAT type equals the
                    // VAT type on this screen and whose doc_success is 0. It uses the same NOT
                    // EXISTS exclusion as the advance lookup.
                    if (_searchName.Equals(_g.d.ic_trans._deposit_doc))
                    {
                        _searchScreenMasterList.Clear();
                        _searchScreenMasterList.Add(_g.g._transGlobalTemplate._transTemplate(_g.g._transControlTypeEnum.ใบรับเงินมัดจำ));
                        _searchScreenMasterList.Add(_g.d.ic_trans._table);
                        _searchScreenMasterList.Add(_g.d.ic_trans._cust_code + "='" + _getDataStr(_g.d.ic_trans._cust_code).Replace("'", "''") + "'  and "
                            + _g.d.ic_trans._trans_flag + "=" + _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.ใบรับเงินมัดจำ).ToString() + " and "
                            + _g.d.ic_trans._vat_type + "=" + _getDataNumber(_g.d.ic_trans._vat_type).ToString() + " and doc_success = 0 "
                            + "  and "
                            + "not exists (select doc_no from ic_trans as sr where sr.trans_flag = 34 and sr.last_status = 0 and ic_trans.doc_no = sr.doc_ref_trans) ");
                    }
                    // The salesperson field keeps its default list and only adds a condition on
                    // erp_user. That condition takes effect only if the default list has fewer
                    // than three entries.
                    if (_searchName.Equals(_g.d.ic_trans._sale_code))
                    {
                        // Uses += so it adds to anything already in _addWhereData. At this point
                        // nothing earlier in this case has set it, so it starts from an empty
                        // string.
                        _addWhereData += "coalesce(" + _g.d.erp_user._is_login_user + ", 0)=0 ";
                    }
                    break;
                // Bank cancel types search the รายการเงินฝากธนาคาร screen, filtered to the
                // trans_flag of the matching original transaction type.
                case _g.g._transControlTypeEnum.ยกเลิกถอนเงินฝาก:
                case _g.g._transControlTypeEnum.ยกเลิกเงินฝาก:
                case _g.g._transControlTypeEnum.ยกเลิกถอนเงินฝากธนาคาร:
                case _g.g._transControlTypeEnum.ยกเลิกเช็คจ่ายผ่าน:
                case _g.g._transControlTypeEnum.ยกเลิกเช็ครับผ่าน:
                case _g.g._transControlTypeEnum.ยกเลิกเช็ครับคืน:
                    if (_searchName.Equals(_g.d.ic_trans._doc_ref))
                    {
                        _searchScreenMasterList.Clear();
                        _searchScreenMasterList.Add(_g.g._transGlobalTemplate._transTemplate(_g.g._transControlTypeEnum.รายการเงินฝากธนาคาร));
                        _searchScreenMasterList.Add(_g.d.ic_trans._table);

                        System.Text.StringBuilder _sb = new System.Text.StringBuilder();
                        // The chain maps each of the six case labels to its original type, so
                        // exactly one branch runs for this case group.
                        if (_icTransControlType == _g.g._transControlTypeEnum.ยกเลิกถอนเงินฝาก)
                        {
                            _sb.Append(_g.d.ic_trans._trans_flag + "=" + _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.ถอนเงินฝาก).ToString());
                        }
                        else if (_icTransControlType == _g.g._transControlTypeEnum.ยกเลิกเงินฝาก)
                        {
                            _sb.Append(_g.d.ic_trans._trans_flag + "=" + _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.เงินฝาก).ToString());
                        }
                        else if (_icTransControlType == _g.g._transControlTypeEnum.ยกเลิกถอนเงินฝากธนาคาร)
                        {
                            _sb.Append(_g.d.ic_trans._trans_flag + "=" + _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.ถอนเงินฝากธนาคาร).ToString());
                        }
                        else if (_icTransControlType == _g.g._transControlTypeEnum.ยกเลิกเช็ครับผ่าน)
                        {
                            _sb.Append(_g.d.ic_trans._trans_flag + "=" + _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.เช็ครับผ่าน).ToString());
                        }
                        else if (_icTransControlType == _g.g._transControlTypeEnum.ยกเลิกเช็คจ่ายผ่าน)
                        {
                            _sb.Append(_g.d.ic_trans._trans_flag + "=" + _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.เช็คจ่ายผ่าน).ToString());
                        }
                        else if (_icTransControlType == _g.g._transControlTypeEnum.ยกเลิกเช็ครับคืน)
                        {
                            _sb.Append(_g.d.ic_trans._trans_flag + "=" + _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.เช็ครับคืน).ToString());
                        }
                        // Every cancel type in this group also needs used_status and last_status
                        // to be 0, with NULLs counted as 0.
                        _sb.Append(" and coalesce(" + _g.d.ic_trans._used_status + ", 0)=0 and  coalesce(" + _g.d.ic_trans._last_status + ", 0)=0");
                        _searchScreenMasterList.Add(_sb.ToString());
                    }
                    break;
                // Same pattern for transfer and cheque deposit cancels. Four labels map to four
                // original types, and the same status test follows.
                case _g.g._transControlTypeEnum.ยกเลิกรับเงินโอนเข้า:
                case _g.g._transControlTypeEnum.ยกเลิกรับเงินโอนออก:
                case _g.g._transControlTypeEnum.ยกเลิกโอนเงินฝาก:
                case _g.g._transControlTypeEnum.ยกเลิกเช็ครับฝาก:
                    if (_searchName.Equals(_g.d.ic_trans._doc_ref))
                    {
                        _searchScreenMasterList.Clear();
                        _searchScreenMasterList.Add(_g.g._transGlobalTemplate._transTemplate(_g.g._transControlTypeEnum.รายการเงินฝากธนาคาร));
                        _searchScreenMasterList.Add(_g.d.ic_trans._table);
                        System.Text.StringBuilder _sb = new System.Text.StringBuilder();
                        if (_icTransControlType == _g.g._transControlTypeEnum.ยกเลิกรับเงินโอนเข้า)
                        {
                            _sb.Append(_g.d.ic_trans._trans_flag + "=" + _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.รับเงินโอนเข้า).ToString());
                        }
                        else if (_icTransControlType == _g.g._transControlTypeEnum.ยกเลิกโอนเงินฝาก)
                        {
                            _sb.Append(_g.d.ic_trans._trans_flag + "=" + _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.โอนเงินฝาก).ToString());
                        }
                        else if (_icTransControlType == _g.g._transControlTypeEnum.ยกเลิกรับเงินโอนออก)
                        {
                            _sb.Append(_g.d.ic_trans._trans_flag + "=" + _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.รับเงินโอนออก).ToString());
                        }
                        else if (_icTransControlType == _g.g._transControlTypeEnum.ยกเลิกเช็ครับฝาก)
                        {
                            _sb.Append(_g.d.ic_trans._trans_flag + "=" + _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.เช็ครับฝาก).ToString());
                        }
                        _sb.Append(" and coalesce(" + _g.d.ic_trans._used_status + ", 0)=0 and  coalesce(" + _g.d.ic_trans._last_status + ", 0)=0");
                        _searchScreenMasterList.Add(_sb.ToString());
                    }
                    break;
                // The remaining bank and petty-cash cancel types filter only by the original
                // trans_flag, with no status or branch test.
                case _g.g._transControlTypeEnum.ยกเลิกรายการเงินฝากธนาคาร:
                    if (_searchName.Equals(_g.d.ic_trans._doc_ref))
                    {
                        _searchScreenMasterList.Clear();
                        _searchScreenMasterList.Add(_g.g._transGlobalTemplate._transTemplate(_g.g._transControlTypeEnum.รายการเงินฝากธนาคาร));
                        _searchScreenMasterList.Add(_g.d.ic_trans._table);
                        _searchScreenMasterList.Add(_g.d.ic_trans._trans_flag + "=" + _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.รายการเงินฝากธนาคาร).ToString());
                    }
                    break;
                // Lists cheque-return documents through the bank transaction screen.
                case _g.g._transControlTypeEnum.ยกเลิกเช็คจ่ายคืน:
                    if (_searchName.Equals(_g.d.ic_trans._doc_ref))
                    {
                        _searchScreenMasterList.Clear();
                        _searchScreenMasterList.Add(_g.g._transGlobalTemplate._transTemplate(_g.g._transControlTypeEnum.รายการเงินฝากธนาคาร));
                        _searchScreenMasterList.Add(_g.d.ic_trans._table);
                        _searchScreenMasterList.Add(_g.d.ic_trans._trans_flag + "=" + _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.เช็คจ่ายคืน).ToString());
                    }
                    break;
                // Lists cancelled-cheque payment documents through the bank transaction screen.
                case _g.g._transControlTypeEnum.ยกเลิกเช็คจ่ายยกเลิก:
                    if (_searchName.Equals(_g.d.ic_trans._doc_ref))
                    {
                        _searchScreenMasterList.Clear();
                        _searchScreenMasterList.Add(_g.g._transGlobalTemplate._transTemplate(_g.g._transControlTypeEnum.รายการเงินฝากธนาคาร));
                        _searchScreenMasterList.Add(_g.d.ic_trans._table);
                        _searchScreenMasterList.Add(_g.d.ic_trans._trans_flag + "=" + _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.เช็คจ่ายยกเลิก).ToString());
                    }
                    break;
                // Lists cancelled received cheques through the bank transaction screen.
                case _g.g._transControlTypeEnum.ยกเลิกเช็ครับยกเลิก:
                    if (_searchName.Equals(_g.d.ic_trans._doc_ref))
                    {
                        _searchScreenMasterList.Clear();
                        _searchScreenMasterList.Add(_g.g._transGlobalTemplate._transTemplate(_g.g._transControlTypeEnum.รายการเงินฝากธนาคาร));
                        _searchScreenMasterList.Add(_g.d.ic_trans._table);
                        _searchScreenMasterList.Add(_g.d.ic_trans._trans_flag + "=" + _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.เช็ครับยกเลิก).ToString());
                    }
                    break;
                // Lists credit card receipts through the bank transaction screen.
                case _g.g._transControlTypeEnum.ยกเลิกบัตรเครดิตรับ:
                    if (_searchName.Equals(_g.d.ic_trans._doc_ref))
                    {
                        _searchScreenMasterList.Clear();
                        _searchScreenMasterList.Add(_g.g._transGlobalTemplate._transTemplate(_g.g._transControlTypeEnum.รายการเงินฝากธนาคาร));
                        _searchScreenMasterList.Add(_g.d.ic_trans._table);
                        _searchScreenMasterList.Add(_g.d.ic_trans._trans_flag + "=" + _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.บัตรเครดิตรับ).ToString());
                    }
                    break;
                // The petty-cash cancels use the petty-cash type's own template as the search
                // screen, not the bank screen.
                case _g.g._transControlTypeEnum.ยกเลิกเงินสดย่อยเบิก:
                    if (_searchName.Equals(_g.d.ic_trans._doc_ref))
                    {
                        _searchScreenMasterList.Clear();
                        _searchScreenMasterList.Add(_g.g._transGlobalTemplate._transTemplate(_g.g._transControlTypeEnum.เงินสดย่อยเบิก));
                        _searchScreenMasterList.Add(_g.d.ic_trans._table);
                        _searchScreenMasterList.Add(_g.d.ic_trans._trans_flag + "=" + _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.เงินสดย่อยเบิก).ToString());
                    }
                    break;
                // Petty-cash setup cancel: template and flag both come from เงินสดย่อยตั้ง.
                case _g.g._transControlTypeEnum.ยกเลิกเงินสดย่อยตั้ง:
                    if (_searchName.Equals(_g.d.ic_trans._doc_ref))
                    {
                        _searchScreenMasterList.Clear();
                        _searchScreenMasterList.Add(_g.g._transGlobalTemplate._transTemplate(_g.g._transControlTypeEnum.เงินสดย่อยตั้ง));
                        _searchScreenMasterList.Add(_g.d.ic_trans._table);
                        _searchScreenMasterList.Add(_g.d.ic_trans._trans_flag + "=" + _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.เงินสดย่อยตั้ง).ToString());
                    }
                    break;
                // Petty-cash return cancel: template and flag both come from เงินสดย่อยคืน.
                case _g.g._transControlTypeEnum.ยกเลิกเงินสดย่อยคืน:
                    if (_searchName.Equals(_g.d.ic_trans._doc_ref))
                    {
                        _searchScreenMasterList.Clear();
                        _searchScreenMasterList.Add(_g.g._transGlobalTemplate._transTemplate(_g.g._transControlTypeEnum.เงินสดย่อยคืน));
                        _searchScreenMasterList.Add(_g.d.ic_trans._table);
                        _searchScreenMasterList.Add(_g.d.ic_trans._trans_flag + "=" + _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.เงินสดย่อยคืน).ToString());
                    }
                    break;
                // Petty-cash increase cancel: template and flag both come from เงินสดย่อยเพิ่ม.
                case _g.g._transControlTypeEnum.ยกเลิกเงินสดย่อยเพิ่ม:
                    if (_searchName.Equals(_g.d.ic_trans._doc_ref))
                    {
                        _searchScreenMasterList.Clear();
                        _searchScreenMasterList.Add(_g.g._transGlobalTemplate._transTemplate(_g.g._transControlTypeEnum.เงินสดย่อยเพิ่ม));
                        _searchScreenMasterList.Add(_g.d.ic_trans._table);
                        _searchScreenMasterList.Add(_g.d.ic_trans._trans_flag + "=" + _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.เงินสดย่อยเพิ่ม).ToString());
                    }
                    break;
                // Petty-cash close cancel: template and flag both come from เงินสดย่อยปิด.
                case _g.g._transControlTypeEnum.ยกเลิกเงินสดย่อยปิด:
                    if (_searchName.Equals(_g.d.ic_trans._doc_ref))
                    {
                        _searchScreenMasterList.Clear();
                        _searchScreenMasterList.Add(_g.g._transGlobalTemplate._transTemplate(_g.g._transControlTypeEnum.เงินสดย่อยปิด));
                        _searchScreenMasterList.Add(_g.d.ic_trans._table);
                        _searchScreenMasterList.Add(_g.d.ic_trans._trans_flag + "=" + _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.เงินสดย่อยปิด).ToString());
                    }
                    break;
                // Petty-cash decrease cancel: template and flag both come from เงินสดย่อยลด.
                case _g.g._transControlTypeEnum.ยกเลิกเงินสดย่อยลด:
                    if (_searchName.Equals(_g.d.ic_trans._doc_ref))
                    {
                        _searchScreenMasterList.Clear();
                        _searchScreenMasterList.Add(_g.g._transGlobalTemplate._transTemplate(_g.g._transControlTypeEnum.เงินสดย่อยลด));
                        _searchScreenMasterList.Add(_g.d.ic_trans._table);
                        _searchScreenMasterList.Add(_g.d.ic_trans._trans_flag + "=" + _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.เงินสดย่อยลด).ToString());
                    }
                    break;
                // For transfer, deposit and withdrawal types, the passbook field lists the
                // passbook master. There is no where clause, so every passbook is shown.
                case _g.g._transControlTypeEnum.รับเงินโอน:
                case _g.g._transControlTypeEnum.รับเงินโอนเข้า:
                case _g.g._transControlTypeEnum.รับเงินโอนออก:
                case _g.g._transControlTypeEnum.โอนเงินฝาก:
                case _g.g._transControlTypeEnum.ถอนเงินฝาก:
                case _g.g._transControlTypeEnum.เงินฝาก:
                case _g.g._transControlTypeEnum.ถอนเงินฝากธนาคาร:
                    if (_searchName.Equals(_g.d.ic_trans._pass_book_code))
                    {
                        _searchScreenMasterList.Clear();
                        _searchScreenMasterList.Add(_g.g._search_screen_สมุดเงินฝาก);
                        _searchScreenMasterList.Add(_g.d.erp_pass_book._table);
                    }
                    break;
                // Reference lookup listing sale invoices of the current customer, with no status
                // filter.
                case _g.g._transControlTypeEnum.ใบลดหนี้ต้นงวดขาย:
                    if (_searchName.Equals(_g.d.ic_trans._doc_ref))
                    {
                        _searchScreenMasterList.Clear();
                        _searchScreenMasterList.Add(_g.g._transGlobalTemplate._transTemplate(_g.g._transControlTypeEnum.ใบขายสินค้า));
                        _searchScreenMasterList.Add(_g.d.ic_trans._table);
                        _searchScreenMasterList.Add(_g.d.ic_trans._trans_flag + "=" + _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.ใบขายสินค้า).ToString() + " and " + _g.d.ic_trans._cust_code + "='" + _getDataStr(_g.d.ic_trans._cust_code).Replace("'", "''") + "'");
                    }
                    break;
                // Reference lookup listing ใบส่งคืนสินค้า documents of the current customer.
                case _g.g._transControlTypeEnum.ใบยกเลิกใบส่งคืนสินค้า:
                    if (_searchName.Equals(_g.d.ic_trans._doc_ref))
                    {
                        _searchScreenMasterList.Clear();
                        _searchScreenMasterList.Add(_g.g._transGlobalTemplate._transTemplate(_g.g._transControlTypeEnum.ใบส่งคืนสินค้า));
                        _searchScreenMasterList.Add(_g.d.ic_trans._table);
                        _searchScreenMasterList.Add(_g.d.ic_trans._trans_flag + "=" + _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.ใบส่งคืนสินค้า).ToString() + " and " + _g.d.ic_trans._cust_code + "='" + _getDataStr(_g.d.ic_trans._cust_code).Replace("'", "''") + "'");
                    }
                    break;
                // Reference lookup listing ใบรับฝาก documents of the current customer.
                case _g.g._transControlTypeEnum.ใบยกเลิกใบรับฝาก:
                    if (_searchName.Equals(_g.d.ic_trans._doc_ref))
                    {
                        _searchScreenMasterList.Clear();
                        _searchScreenMasterList.Add(_g.g._transGlobalTemplate._transTemplate(_g.g._transControlTypeEnum.ใบรับฝาก));
                        _searchScreenMasterList.Add(_g.d.ic_trans._table);
                        _searchScreenMasterList.Add(_g.d.ic_trans._trans_flag + "=" + _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.ใบรับฝาก).ToString() + " and " + _g.d.ic_trans._cust_code + "='" + _getDataStr(_g.d.ic_trans._cust_code).Replace("'", "''") + "'");
                    }
                    break;
                // Reference lookup listing ใบฝาก documents of the current customer.
                case _g.g._transControlTypeEnum.ใบยกเลิกใบฝาก:
                    if (_searchName.Equals(_g.d.ic_trans._doc_ref))
                    {
                        _searchScreenMasterList.Clear();
                        _searchScreenMasterList.Add(_g.g._transGlobalTemplate._transTemplate(_g.g._transControlTypeEnum.ใบฝาก));
                        _searchScreenMasterList.Add(_g.d.ic_trans._table);
                        _searchScreenMasterList.Add(_g.d.ic_trans._trans_flag + "=" + _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.ใบฝาก).ToString() + " and " + _g.d.ic_trans._cust_code + "='" + _getDataStr(_g.d.ic_trans._cust_code).Replace("'", "''") + "'");
                    }
                    break;
                // Reference lookup listing ใบถอนเครดิต documents of the current customer.
                case _g.g._transControlTypeEnum.ใบยกเลิกใบถอนเครดิต:
                    if (_searchName.Equals(_g.d.ic_trans._doc_ref))
                    {
                        _searchScreenMasterList.Clear();
                        _searchScreenMasterList.Add(_g.g._transGlobalTemplate._transTemplate(_g.g._transControlTypeEnum.ใบถอนเครดิต));
                        _searchScreenMasterList.Add(_g.d.ic_trans._table);
                        _searchScreenMasterList.Add(_g.d.ic_trans._trans_flag + "=" + _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.ใบถอนเครดิต).ToString() + " and " + _g.d.ic_trans._cust_code + "='" + _getDataStr(_g.d.ic_trans._cust_code).Replace("'", "''") + "'");
                    }
                    break;
                // Reference lookup listing ใบถอนสินค้าฝาก documents of the current customer.
                case _g.g._transControlTypeEnum.ใบยกเลิกใบถอนสินค้าฝาก:
                    if (_searchName.Equals(_g.d.ic_trans._doc_ref))
                    {
                        _searchScreenMasterList.Clear();
                        _searchScreenMasterList.Add(_g.g._transGlobalTemplate._transTemplate(_g.g._transControlTypeEnum.ใบถอนสินค้าฝาก));
                        _searchScreenMasterList.Add(_g.d.ic_trans._table);
                        _searchScreenMasterList.Add(_g.d.ic_trans._trans_flag + "=" + _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.ใบถอนสินค้าฝาก).ToString() + " and " + _g.d.ic_trans._cust_code + "='" + _getDataStr(_g.d.ic_trans._cust_code).Replace("'", "''") + "'");
                    }
                    break;
            }
            // This runs after the switch and assigns _addWhereData, so for the customer field it
            // replaces anything the switch put there. Only customers with status 0 are listed.
            if (_searchName.Equals(_g.d.ic_trans._ar_code))
            {
                _addWhereData = _g.d.ar_customer._status + "=0 ";
                // Customers are limited to the profile's branch only when customers are kept per
                // branch and branch switching is off. This branch code comes from the company
                // profile, not the global branch code.
                if (g._companyProfile._customer_by_branch)
                {
                    if (!g._companyProfile._change_branch_code)
                    {
                        _addWhereData += " and " + _g.d.ar_customer._ar_branch_code + "='" + g._companyProfile._branch_code + "' ";
                    }
                }
            }
            // The supplier field likewise replaces any earlier clause and lists only suppliers
            // with status 0.
            if (_searchName.Equals(_g.d.ic_trans._ap_code))
            {
                _addWhereData = _g.d.ap_supplier._status + "=0 ";
            }

            // An empty list, such as no search definition for the field, means no window opens and
            // nothing else happens.
            if (_searchScreenMasterList.Count > 0)
            {
                // The name is compared with the lower-cased screen name, while the line below
                // stores it as given.
                if (!_search_data_full_pointer._name.Equals(_searchScreenMasterList[0].ToString().ToLower()))
                {
                    // The view format and handlers are set up only for a window that has no name
                    // yet. A cached window that already has a different name keeps its earlier
                    // format.
                    if (_search_data_full_pointer._name.Length == 0)
                    {
                        _search_data_full_pointer._name = _searchScreenMasterList[0].ToString();
                        // Loads the column layout of the search screen for the user's search group
                        // into the window's grid.
                        _search_data_full_pointer._dataList._loadViewFormat(_search_data_full_pointer._name, MyLib._myGlobal._userSearchScreenGroup, false);
                        // Removing each handler before adding it keeps exactly one subscription,
                        // even if this setup runs again for the same window.
                        _search_data_full_pointer._dataList._gridData._mouseClick -= _gridData__mouseClick;
                        _search_data_full_pointer._dataList._gridData._mouseClick += _gridData__mouseClick;
                        _search_data_full_pointer._searchEnterKeyPress -= _search_data_full__searchEnterKeyPress;
                        _search_data_full_pointer._searchEnterKeyPress += _search_data_full__searchEnterKeyPress;
                    }
                }
                // A third list entry from the switch or from _setColumnSearch wins over
                // _addWhereData. For example, a shelf lookup on a purchase screen passes its
                // whcode clause, while a source warehouse lookup passes the branch clause from
                // _addWhereData.
                _addWhereData = (_searchScreenMasterList.Count == 3) ? _searchScreenMasterList[2].ToString() : _addWhereData;
                // Starts the search with the box, its label, the window and the chosen where
                // clause.
                MyLib._myGlobal._startSearchBox(tb, _searchLabelName, _search_data_full_pointer, false, true, _addWhereData);
                // Icon number 1 keeps the cursor in the text box. Any other icon moves focus into
                // the search window and its first control.
                if (tb._iconNumber == 1)
                {
                    tb.Focus();
                    tb.textBox.Focus();
                }
                else
                {
                    _search_data_full_pointer.Focus();
                    _search_data_full_pointer._firstFocus();
                }
            }
        }
        catch (Exception _e)
        {
            // Errors from building the filter or starting the search are shown with both message
            // and stack trace. The method then returns without rethrowing.
            MessageBox.Show(_e.Message.ToString()+" : "+_e.StackTrace.ToString());
        }

    }



    }


}
