/*
 * Builds the single-column header form for a product QC lab record and fills it from purchase and
 * receiving documents. The user first picks a reference document, which loads its date and
 * customer. Then picking an item looks up that document's detail line for the item and lot, and
 * fills in the lot, manufacturer, dates, unit and container figures. Lookups are driven by two
 * base-screen events: a search-button handler opens picker dialogs, and a change handler
 * re-queries the database whenever the doc ref or item code field changes. The trans flag and
 * detail line number of the current selection are kept in public fields.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using MyLib;

namespace IxveNex.QualityControl
{
    public class ProductReceiveScreenTop : _myScreen
    {
        /// <summary>
        /// Picker for the doc ref field. It is created and set up on the first search and then
        /// reused, so its filter and grid handlers are attached only once.
        /// </summary>
        _searchDataFull searchData;
        /// <summary>
        /// Trans flag of the document that doc ref last resolved to. It is not reset when a later
        /// lookup finds nothing or the field is cleared.
        /// </summary>
        public int transFlagSelected = 0;
        /// <summary>
        /// Line number of the matched detail row from the last successful item lookup. Like
        /// transFlagSelected, it keeps its old value when a lookup fails.
        /// </summary>
        public int docLineNumberSelected = 0;
        /// <summary>
        /// Text box whose search button was pressed last, used to decide which picker to open.
        /// </summary>
        _myTextBox searchTextbox;
        public ProductReceiveScreenTop()
        {
            // Controls are laid out top to bottom: r goes up by one per field in a single column.
            // The order of the calls below is therefore the order on screen.
            this._table_name = _g.d.ic_qc_lab._table;
            int r = 0;
            this._maxColumn = 1;
            this._addDateBox(r++, 0, 1, 1, _g.d.ic_qc_lab._create_date, 1, true);
            this._addTextBox(r++, 0, 1, 1, _g.d.ic_qc_lab._lab_no, 1, 10, 5, true, false, false);
            this._addTextBox(r++, 0, 1, 1, _g.d.ic_qc_lab._doc_ref, 1, 25, 5, true, false, false);
            this._addDateBox(r++, 0, 1, 1, _g.d.ic_qc_lab._doc_ref_date, 1, true);
            this._addTextBox(r++, 0, 1, 1, _g.d.ic_qc_lab._cust_code, 1, 25);
            this._addTextBox(r++, 0, 1, 1, _g.d.ic_qc_lab._item_code, 1, 10, 5, true, false, false);
            this._addTextBox(r++, 0, 1, 1, _g.d.ic_qc_lab._item_name, 1, 10, 0, true, false, true, false);
            this._addTextBox(r++, 0, _g.d.ic_qc_lab._lot_number, 10);
            this._addTextBox(r++, 0, _g.d.ic_qc_lab._mfn_name, 10);
            this._addDateBox(r++, 0, 1, 1, _g.d.ic_qc_lab._mfd_date, 1, true);
            this._addDateBox(r++, 0, 1, 1, _g.d.ic_qc_lab._expire_date, 1, true);            
            this._addDateBox(r++, 0, 1, 1, _g.d.ic_qc_lab._retest_date, 1, true);
            this._addNumberBox(r++, 0, 1, 1, _g.d.ic_qc_lab._qty, 1, 2, true);
            this._addTextBox(r++, 0, 1, 1, _g.d.ic_qc_lab._unit_code, 1, 10, 0, true, false, false, true);
            this._addNumberBox(r++, 0, 1, 1, _g.d.ic_qc_lab._container_qty, 1, 2, true);
            this._addNumberBox(r++, 0, 1, 1, _g.d.ic_qc_lab._container_weight, 1, 2, true);
            this._addTextBox(r++, 0, _g.d.ic_qc_lab._identify_by, 10);
            
            // These fields are filled from the document and item lookups in the change handler, so
            // they are made read-only here.
            this._enabedControl(_g.d.ic_qc_lab._doc_ref_date, false);
            this._enabedControl(_g.d.ic_qc_lab._cust_code, false);
            this._enabedControl(_g.d.ic_qc_lab._item_name, false);            
            this._enabedControl(_g.d.ic_qc_lab._lot_number, false);
            this._enabedControl(_g.d.ic_qc_lab._mfn_name, false);
            this._enabedControl(_g.d.ic_qc_lab._mfd_date, false);
            this._enabedControl(_g.d.ic_qc_lab._expire_date, false);
            
            // A new record's create date defaults to the current time.
            this._setDataDate(_g.d.ic_qc_lab._create_date, DateTime.Now);

            // Both handlers are attached after all controls exist, so they cover every field added
            // above.
            this._textBoxSearch += new TextBoxSearchHandler(ProductReceiveScreenTop__textBoxSearch);
            this._textBoxChanged += new TextBoxChangedHandler(ProductReceiveScreenTop__textBoxChanged);
        }

        /// <summary>
        /// Reacts to edits of the item code or doc ref field and ignores the rest. Each lookup
        /// either copies the first matching database row into the dependent fields or blanks those
        /// fields, so they never keep values from an earlier selection.
        /// </summary>
        void ProductReceiveScreenTop__textBoxChanged(object sender, string name)
        {
            if (name.Equals(_g.d.ic_qc_lab._item_code))
            {
                // The item lookup is narrowed by the doc ref and lot number fields as well as the
                // item code. A lot number left from an earlier pick therefore changes which row
                // matches.
                string _docRef = this._getDataStr(_g.d.ic_qc_lab._doc_ref);
                string _itemCode = this._getDataStr(_g.d.ic_qc_lab._item_code);
                string _lotNumber = this._getDataStr(_g.d.ic_qc_lab._lot_number);
                // An empty item code skips the query and goes straight to clearing the dependent
                // fields below.
                if (_itemCode.Length > 0)
                {
                    // The inner query takes detail rows with trans flag 12, 310 or 60 whose item
                    // is flagged as a QC product. It drops any row that already has a QC lab
                    // record with the same doc ref, item, lot and line number. It also computes
                    // the retest date as the manufacture date (or today if there is none) plus the
                    // item's retest days, or 365 days if those are null. For example, an item with
                    // no manufacture date and no retest days gets today plus 365. Quotes in the
                    // typed values are doubled before they are embedded.
                    string _query =  " select doc_no, trans_flag, item_code, item_name, qty, unit_code," + _g.d.ic_trans_detail._lot_number_1 + "," + _g.d.ic_trans_detail._mfn_name + "," + _g.d.ic_trans_detail._mfd_date + "," + _g.d.ic_trans_detail._date_expire + ", qc_product_retest_day, retest_date, total_qty, stand_value, divide_value, line_number  from (        select doc_no, trans_flag, item_code, item_name, qty, unit_code, line_number," + _g.d.ic_trans_detail._lot_number_1 + "," + _g.d.ic_trans_detail._mfn_name + "," + _g.d.ic_trans_detail._mfd_date + "," + _g.d.ic_trans_detail._date_expire + "        , ic_inventory.qc_product_retest_day, (coalesce(mfd_date, date(now())) + coalesce(ic_inventory.qc_product_retest_day, 365)) as retest_date         , " + _g.d.ic_trans_detail._total_qty + "        , stand_value, divide_value        from ic_trans_detail        join ic_inventory on ic_inventory.code = ic_trans_detail.item_code        where trans_flag in (12, 310, 60)  and ic_inventory.qc_product = 1        and not exists(            select doc_no from ic_qc_lab where ic_qc_lab.doc_ref = ic_trans_detail.doc_no and ic_qc_lab.item_code = ic_trans_detail.item_code            and ic_trans_detail.lot_number_1 = ic_qc_lab.lot_number             and ic_qc_lab.doc_line_number = ic_trans_detail.line_number         )\t) as d where d.doc_no = '" + _docRef.Replace("'", "''") + "' AND " + _g.d.ic_trans_detail._item_code  + "='" + _itemCode.Replace("'", "''")  + "' and " + _g.d.ic_trans_detail._lot_number_1  + "='" + _lotNumber.Replace("'", "''")  +"'";
                    DataSet _getData = new _myFrameWork()._queryShort(_query);
                    // Only the first matching row is used if several detail lines share this
                    // document, item and lot.
                    if (_getData.Tables.Count > 0 && _getData.Tables[0].Rows.Count > 0)
                    {
                        decimal _qty = MyLib._myGlobal._decimalPhase(_getData.Tables[0].Rows[0][_g.d.ic_trans_detail._qty].ToString());
                        decimal _totalQty = MyLib._myGlobal._decimalPhase(_getData.Tables[0].Rows[0][_g.d.ic_trans_detail._total_qty].ToString());
                        decimal _standValue = MyLib._myGlobal._decimalPhase(_getData.Tables[0].Rows[0][_g.d.ic_trans_detail._stand_value].ToString());
                        decimal _divideValue = MyLib._myGlobal._decimalPhase(_getData.Tables[0].Rows[0][_g.d.ic_trans_detail._divide_value].ToString());

                        // Average quantity per container: qty divided by total qty, or 0 when
                        // total qty is 0, which avoids a divide-by-zero. For example, qty 100 over
                        // total 4 gives 25.
                        decimal _weight = (_totalQty == 0) ? 0 : _qty / _totalQty;
                        
                        // Writes back the item code from the row together with its name as display
                        // text, so the field shows the canonical code.
                        this._setDataStr(_g.d.ic_qc_lab._item_code, _getData.Tables[0].Rows[0][_g.d.ic_trans_detail._item_code].ToString(), _getData.Tables[0].Rows[0][_g.d.ic_trans_detail._item_name].ToString(), true);
                        this._setDataStr(_g.d.ic_qc_lab._item_name, _getData.Tables[0].Rows[0][_g.d.ic_trans_detail._item_name].ToString());
                        this._setDataStr(_g.d.ic_qc_lab._lot_number, _getData.Tables[0].Rows[0][_g.d.ic_trans_detail._lot_number_1].ToString());
                        this._setDataStr(_g.d.ic_qc_lab._mfn_name, _getData.Tables[0].Rows[0][_g.d.ic_trans_detail._mfn_name].ToString());
                        this._setDataDate(_g.d.ic_qc_lab._mfd_date, _myGlobal._convertDateFromQuery(_getData.Tables[0].Rows[0][_g.d.ic_trans_detail._mfd_date].ToString()));
                        this._setDataDate(_g.d.ic_qc_lab._expire_date, _myGlobal._convertDateFromQuery(_getData.Tables[0].Rows[0][_g.d.ic_trans_detail._date_expire].ToString()));
                        this._setDataDate(_g.d.ic_qc_lab._retest_date, _myGlobal._convertDateFromQuery(_getData.Tables[0].Rows[0]["retest_date"].ToString()));
                        this._setDataStr(_g.d.ic_qc_lab._unit_code, _getData.Tables[0].Rows[0][_g.d.ic_trans_detail._unit_code].ToString());
                        // The container count shown is the detail row's total qty, and the weight
                        // is the per-container average computed above.
                        this._setDataNumber(_g.d.ic_qc_lab._container_qty, _totalQty);                        
                        this._setDataNumber(_g.d.ic_qc_lab._container_weight, _weight);
                        this.docLineNumberSelected = _myGlobal._intPhase(_getData.Tables[0].Rows[0][_g.d.ic_trans_detail._line_number].ToString());
                    }
                    else
                    {
                        // No unchecked detail row matched. The dependent fields are cleared, and
                        // qty is zeroed along with them, although the match branch never sets qty.
                        this._setDataStr(_g.d.ic_qc_lab._item_name, "");
                        this._setDataStr(_g.d.ic_qc_lab._lot_number, "");
                        this._setDataStr(_g.d.ic_qc_lab._mfn_name, "");
                        this._setDataDate(_g.d.ic_qc_lab._mfd_date, null);
                        this._setDataDate(_g.d.ic_qc_lab._expire_date, null);
                        this._setDataDate(_g.d.ic_qc_lab._retest_date, null);
                        this._setDataNumber(_g.d.ic_qc_lab._qty, 0);
                        this._setDataStr(_g.d.ic_qc_lab._unit_code, "");
                        this._setDataNumber(_g.d.ic_qc_lab._container_qty, 0);
                        this._setDataNumber(_g.d.ic_qc_lab._container_weight, 0);
                    }
                }
                else
                {
                    this._setDataStr(_g.d.ic_qc_lab._item_name, "");
                    this._setDataStr(_g.d.ic_qc_lab._lot_number, "");
                    this._setDataStr(_g.d.ic_qc_lab._mfn_name, "");
                    this._setDataDate(_g.d.ic_qc_lab._mfd_date, null);
                    this._setDataDate(_g.d.ic_qc_lab._expire_date, null);
                    this._setDataDate(_g.d.ic_qc_lab._retest_date, null);
                    this._setDataNumber(_g.d.ic_qc_lab._qty, 0);
                    this._setDataStr(_g.d.ic_qc_lab._unit_code, "");
                    this._setDataNumber(_g.d.ic_qc_lab._container_qty, 0);
                    this._setDataNumber(_g.d.ic_qc_lab._container_weight, 0);
                }
            }
            else if (name.Equals(_g.d.ic_qc_lab._doc_ref))
            {
                // A new doc ref invalidates any item chosen for the previous document, so every
                // branch below clears the item code.
                string _docRef = this._getDataStr(_g.d.ic_qc_lab._doc_ref);
                if (_docRef.Length > 0)
                {
                    // Looks up the document header by number only. Trans flag is not part of the
                    // filter, so the first row returned wins.
                    string _query = "select doc_no, doc_date, cust_code, trans_flag from ic_trans where doc_no = '" + _docRef.Replace("'", "''") + "' ";
                    DataSet _getData = new _myFrameWork()._queryShort(_query);
                    if (_getData.Tables.Count > 0 && _getData.Tables[0].Rows.Count > 0)
                    {
                        // Writes back the stored document number, with the customer code as its
                        // display text.
                        this._setDataStr(_g.d.ic_qc_lab._doc_ref, _getData.Tables[0].Rows[0][_g.d.ic_trans._doc_no].ToString(), _getData.Tables[0].Rows[0][_g.d.ic_trans._cust_code].ToString(), true);
                        this._setDataStr(_g.d.ic_qc_lab._cust_code, _getData.Tables[0].Rows[0][_g.d.ic_trans._cust_code].ToString());
                        this.transFlagSelected = _myGlobal._intPhase(_getData.Tables[0].Rows[0][_g.d.ic_trans._trans_flag].ToString());
                        this._setDataDate(_g.d.ic_qc_lab._doc_ref_date, _myGlobal._convertDateFromQuery(_getData.Tables[0].Rows[0][_g.d.ic_trans._doc_date].ToString()));
                        // Clearing the item code here means the user must pick the item again for
                        // the new document.
                        this._setDataStr(_g.d.ic_qc_lab._item_code, "");
                    }
                    else
                    {
                        this._setDataStr(_g.d.ic_qc_lab._cust_code, "");
                        this._setDataDate(_g.d.ic_qc_lab._doc_ref_date, null);
                        this._setDataStr(_g.d.ic_qc_lab._item_code, "");
                    }
                }
                else
                {
                    this._setDataStr(_g.d.ic_qc_lab._cust_code, "");
                    this._setDataDate(_g.d.ic_qc_lab._doc_ref_date, null);
                    this._setDataStr(_g.d.ic_qc_lab._item_code, "");
                }
            }
        }

        /// <summary>
        /// Opens a picker that depends on which field's search button was pressed. The doc ref
        /// picker is cached in searchData; the lab no and item pickers are built fresh on every
        /// press.
        /// </summary>
        void ProductReceiveScreenTop__textBoxSearch(object sender)
        {
            searchTextbox = (_myTextBox)sender;
            if (searchTextbox._name.Equals(_g.d.ic_qc_lab._doc_ref))
            {
                // The whole setup below runs only on the first doc ref search; later presses just
                // show the same dialog again.
                if (searchData == null)
                {
                    searchData = new _searchDataFull();
                    searchData.Load += delegate
                    {
                        // Refreshes the list when the form loads, so the extra filter set below is
                        // applied to the data shown.
                        this.searchData._dataList._refreshData();
                    };
                    searchData._dataList._loadViewFormat(_g.g._search_screen_purchase, MyLib._myGlobal._userSearchScreenGroup, true);
                searchData._dataList._gridData._addColumn(_g.d.ic_trans._table + "." + _g.d.ic_trans._trans_flag, 2, 0, 0, false, true);
                // Lists only documents whose trans flag is one of the three enum values. The
                // document must also have a QC-product detail line with total qty above 0 whose
                // qty is still greater than the qty already recorded in QC lab records for that
                // document, item, lot and line, counted as 0 when there are none. For example, a
                // line of 100 with 60 already recorded stays listed; at 100 recorded it drops out.
                searchData._dataList._extraWhere =
                    _g.d.ic_trans._trans_flag + " in (" + _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.สั่งซื้อ).ToString() + "," + _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.รับสินค้าและหรือรับชำระตามใบสั่งซื้อ).ToString() + "," + _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.รับสินค้าจากใบกำกับภาษีซื้อ).ToString() + ")  and exists (    select doc_no, trans_flag, item_code, item_name, qty, unit_code from(        select doc_no, trans_flag, item_code, item_name, qty, unit_code        from ic_trans_detail        join ic_inventory on ic_inventory.code = ic_trans_detail.item_code        where trans_flag in (12, 310, 60)  and ic_inventory.qc_product = 1 and total_qty > 0  and qty > coalesce(( select sum(qty) from ic_qc_lab  where ic_qc_lab.doc_ref = ic_trans_detail.doc_no and ic_qc_lab.item_code = ic_trans_detail.item_code  and ic_trans_detail.lot_number_1 = ic_qc_lab.lot_number  AND ic_trans_detail.line_number = ic_qc_lab.doc_line_number   ), 0)     ) as d where d.doc_no = ic_trans.doc_no and d.trans_flag = ic_trans.trans_flag\t) ";
                    // Either a mouse click or Enter in the grid ends the pick and runs
                    // searchDataSelected.
                    searchData._dataList._gridData._mouseClick += new MouseClickHandler(_gridData__mouseClick);
                    searchData._searchEnterKeyPress += new SearchEnterKeyPressEventHandler(SearchData__searchEnterKeyPress);
                    searchData.WindowState = FormWindowState.Maximized;
                }
                searchData.ShowDialog(this);
            }
            else if(searchTextbox._name.Equals(_g.d.ic_qc_lab._lab_no))
            {
                // Lists document format rows whose screen code is QCLAB.
                _searchDataFull search = new _searchDataFull();
                search._dataList._loadViewFormat(_g.g._search_screen_erp_doc_format, 1, false);
                search._dataList._extraWhere = _g.d.erp_doc_format._screen_code + "='QCLAB' ";
                // A clicked format row's code and format are combined with the lab table and
                // column and the current time. The result of Next() becomes the lab number.
                search._dataList._gridData._mouseClick +=
                    delegate(object searchSender, GridCellEventArgs searchEvent)
                    {
                        // The dialog is closed before the row is read. The grid cells are still
                        // readable, because the form object stays referenced here.
                        search.Close();
                        string _code = search._dataList._gridData._cellGet(searchEvent._row, _g.d.erp_doc_format._table + "." + _g.d.erp_doc_format._code).ToString();
                        string _format = search._dataList._gridData._cellGet(searchEvent._row, _g.d.erp_doc_format._table + "." + _g.d.erp_doc_format._format).ToString();
                        string _runReturn = new _g.SMLAutoRunning(_g.d.ic_qc_lab._table, _g.d.ic_qc_lab._lab_no, _code, _format, DateTime.Now).Next();
                        this._setDataStr(_g.d.ic_qc_lab._lab_no, _runReturn);
                    };
                search.WindowState = FormWindowState.Maximized;
                search.ShowDialog(this);                 
            }            
            else if (searchTextbox._name.Equals(_g.d.ic_qc_lab._item_code))
            {
                // Lists the current doc ref's detail lines that are QC products with total qty
                // above 0 and have no QC lab record for the same item, lot and line yet. This
                // mirrors the exclusion used by the change handler.
                string _docRef = this._getDataStr(_g.d.ic_qc_lab._doc_ref);                
                string _query = " select doc_no, trans_flag, item_code, item_name, qty, unit_code," +
                _g.d.ic_trans_detail._lot_number_1 + "," + _g.d.ic_trans_detail._mfn_name + "," + _g.d.ic_trans_detail._mfd_date + "," + _g.d.ic_trans_detail._date_expire +
                " from (" +
                "        select doc_no, trans_flag, item_code, item_name, qty, unit_code," + 
                _g.d.ic_trans_detail._lot_number_1 + "," + _g.d.ic_trans_detail._mfn_name + "," + _g.d.ic_trans_detail._mfd_date + "," + _g.d.ic_trans_detail._date_expire +
                "        from ic_trans_detail        join ic_inventory on ic_inventory.code = ic_trans_detail.item_code        where trans_flag in (12, 310, 60)  and ic_inventory.qc_product = 1 and total_qty > 0  " +
                "        and not exists(            select doc_no from ic_qc_lab where ic_qc_lab.doc_ref = ic_trans_detail.doc_no and ic_qc_lab.item_code = ic_trans_detail.item_code" +
                "            and ic_trans_detail.lot_number_1 = ic_qc_lab.lot_number " +
                "            and ic_qc_lab.doc_line_number = ic_trans_detail.line_number " +
                "        )\t" +
                	") as d where d.doc_no = '" + _docRef.Replace("'", "''") + "' ";
                DataSet _getData = new _myFrameWork()._queryShort(_query);
                
                searchProductQC search = new searchProductQC();
                // The query result is loaded straight into the grid, so column names match the
                // detail table fields read back on click.
                search._dataList._gridData._loadFromDataTable(_getData.Tables[0]);
                search._dataList._gridData._mouseClick +=
                    delegate(object searchSender, GridCellEventArgs searchEvent)
                    {
                        search.Close();
                        string _code = search._dataList._gridData._cellGet(searchEvent._row, _g.d.ic_trans_detail._item_code).ToString();
                        string _lotNumber = search._dataList._gridData._cellGet(searchEvent._row, _g.d.ic_trans_detail._lot_number_1).ToString();                        
                        // The lot is written before the item code because the item-code lookup in
                        // the change handler filters on the lot number field, and with a stale lot
                        // it would match the wrong line or none at all.
                        this._setDataStr(_g.d.ic_qc_lab._lot_number, _lotNumber);
                        this._setDataStr(_g.d.ic_qc_lab._item_code, _code);

                    };
                // The dialog title shows the document the items come from.
                search.Text = "สินค้า : " + _docRef;
                search.WindowState = FormWindowState.Maximized;
                search.ShowDialog(this);
            }
        }
        /// <summary>
        /// Enter in the doc ref picker grid: closes the picker and applies the highlighted row, the
        /// same as a mouse click.
        /// </summary>
        void SearchData__searchEnterKeyPress(_myGrid sender, int row)
        {
            searchData.Close();
            _searchDataFull _getParent = (_searchDataFull)((_myDataList)((_myGrid)sender).Parent).Parent;
            this.searchDataSelected(row);
        }

        /// <summary>
        /// Mouse click in the doc ref picker grid: closes the picker and applies the clicked row.
        /// </summary>
        void _gridData__mouseClick(object sender, GridCellEventArgs e)
        {            
            searchData.Close();
            this.searchDataSelected(e._row);
        } 
        /// <summary>
        /// Reads the table-qualified doc no column of the given row in the cached picker and writes
        /// it as both the value and the display text of doc ref. This requires the picker to have
        /// been built by a doc ref search first.
        /// </summary>
        public void searchDataSelected(int row)
        {
            string _code = (string)searchData._dataList._gridData._cellGet(row, _g.d.ic_trans._table + "." + _g.d.ic_trans._doc_no);
            this._setDataStr(_g.d.ic_qc_lab._doc_ref, _code, _code, false);
        }
    }
}
