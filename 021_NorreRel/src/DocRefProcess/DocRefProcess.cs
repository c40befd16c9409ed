/*
 * Collects referenced document numbers through AddDocRef. ProcessDocRef then reads those
 * documents' ic_trans_detail lines in one query and turns them into the details of a single
 * InventoryTransaction. Each detail carries the source line's item, unit, warehouse and shelf, a
 * price adjusted for VAT type, and the quantity still open on that line. The open quantity is the
 * line's quantity minus what live lines referencing it have already taken, unless OriginalQuantity
 * asks for the full amount. The returned DocRefProcessResponse says whether any source rows were
 * found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;

using NorreRel.Transaction;
using _g;
using MyLib;

namespace NorreRel.DocRefProcess
{
    public class _docReferenceProcess
    {
        MyLib._myFrameWork __myFrameWork;

        /// <summary>
        /// The document type being built. Only the value 152 changes the query: it takes warehouse
        /// and shelf from the item's start-sale columns in ic_inventory_detail.
        /// </summary>
        private _g.g._transControlTypeEnum DocTransFlag { get; set; }
        /// <summary>
        /// References in the order they were added. Duplicates are kept, so the IN list can repeat
        /// a number, which SQL treats as a single match.
        /// </summary>
        private List<DocRef> refs = new List<DocRef>();

        public _docReferenceProcess(_g.g._transControlTypeEnum docTypeFlag)
        {
            DocTransFlag = docTypeFlag;
            __myFrameWork = new _myFrameWork();
        }

        public _docReferenceProcess(_g.g._transControlTypeEnum docTypeFlag,MyLib._myFrameWork myFrameWork)
        {
            DocTransFlag = docTypeFlag;
            __myFrameWork = myFrameWork;
        }

        public void AddDocRef(DocRef doc)
        {
            refs.Add(doc);
        }

        private int _vatTypeNumber;
        private decimal _vatRate;

        /// <summary>
        /// When true, each detail gets its line's full quantity instead of the quantity left after
        /// other lines that reference it.
        /// </summary>
        public bool OriginalQuantity { get; set; }

        /// <summary>
        /// With no references, or when the query returns no rows, the response keeps its defaults:
        /// FoundDocRef is false and ReferenceData is null.
        /// </summary>
        public DocRefProcessResponse ProcessDocRef()
        {
            DocRefProcessResponse response = new DocRefProcessResponse();

            if (refs.Count > 0)
            {
                InventoryTransaction iTrans = new InventoryTransaction();
                iTrans.details = new List<InventoryTransactionDetail>();

                MyLib._myFrameWork mFramework = new _myFrameWork();

                string getRefQuery = "";
                DataSet getRefResult;

                // Subquery for a default "wh_code~shelf_code" pair: the first ic_wh_shelf row for
                // the line's item, ordered by roworder. The database-specific top/limit text comes
                // from _getTopAndLimitOneRecord, with [0] as the prefix and [1] as the suffix. The
                // pair is used only when a line's own wh_code is blank.
                string _strWhDefault = "(select " + _myGlobal._getTopAndLimitOneRecord()[0] + "wh_code||'~'||shelf_code from " + _g.d.ic_wh_shelf._table + " where " + _g.d.ic_wh_shelf._table + "." + _g.d.ic_wh_shelf._ic_code + "=" + _g.d.ic_trans_detail._table + "." + _g.d.ic_trans_detail._item_code + " order by roworder " + _myGlobal._getTopAndLimitOneRecord()[1] + ") ";

                // When _enable_all_ic_wh_shelf is set, the default pair comes from the first
                // ic_shelf row whose code equals the item code.
                if (_g.g._companyProfile._enable_all_ic_wh_shelf)
                {
                    _strWhDefault = "(select " + _myGlobal._getTopAndLimitOneRecord()[0] + "wh_code || '~' || shelf_code from " + _g.d.ic_shelf._table + " where " + _g.d.ic_shelf._table + "." + _g.d.ic_shelf._code + " = " + _g.d.ic_trans_detail._table + "." + _g.d.ic_trans_detail._item_code + " order by roworder " + _myGlobal._getTopAndLimitOneRecord()[1] + ") ";
                }

                StringBuilder _iTransQuery = new StringBuilder();
                
                // For flag 152, the wh_code and shelf_code columns are replaced by the item's
                // start_sale_wh and start_sale_shelf, with empty string in place of null. They
                // keep the same aliases, so the row-reading code below does not change. Other
                // flags read the line's own columns.
                if ((int)DocTransFlag == 152)
                {
                    string _strWhDefault2 = "coalesce((select " + _g.d.ic_inventory_detail._start_sale_wh + " from " + _g.d.ic_inventory_detail._table + " where " + _g.d.ic_inventory_detail._table + "." + _g.d.ic_inventory_detail._ic_code + "=" + _g.d.ic_trans_detail._table + "." + _g.d.ic_trans_detail._item_code + "),'') as " + _g.d.ic_trans_detail._wh_code + "";
                    string _strWhDefault3 = "coalesce((select " + _g.d.ic_inventory_detail._start_sale_shelf + " from " + _g.d.ic_inventory_detail._table + " where " + _g.d.ic_inventory_detail._table + "." + _g.d.ic_inventory_detail._ic_code + "=" + _g.d.ic_trans_detail._table + "." + _g.d.ic_trans_detail._item_code + "),'') as " + _g.d.ic_trans_detail._shelf_code + "";

                    _iTransQuery.Append(","+_strWhDefault2+","+_strWhDefault3);
                }
                else
                {
                    _iTransQuery.Append(","+_g.d.ic_trans_detail._wh_code + "," + _g.d.ic_trans_detail._shelf_code);
                }

                string _docNoPack = DocNoPack();

                if (_docNoPack.Length > 0)
                {
                    string _whLocTemp = "wh_temp";

                    // Open quantity in standard units: qty × stand_value / divide_value, minus the
                    // same product summed over ic_trans_detail rows that have ref_doc_no equal to
                    // this document, the same item_code, ref_row equal to this line_number, and
                    // last_status 0. Coalesce makes the sum 0 when nothing references the line.
                    // For example, 10 boxes with stand_value 12 and divide_value 1 give 120 units;
                    // if 36 units are already referenced, 84 remain.
                    string qtyQuery = "(" + _g.d.ic_trans_detail._qty + "*(" + _g.d.ic_trans_detail._stand_value + "/" + _g.d.ic_trans_detail._divide_value + "))-"
                                + "coalesce((select sum(x." + _g.d.ic_trans_detail._qty + "*(x." + _g.d.ic_trans_detail._stand_value + "/x." + _g.d.ic_trans_detail._divide_value + ")) from " + _g.d.ic_trans_detail._table + " as x "
                                + " where x." + _g.d.ic_trans_detail._ref_doc_no + "=" + _g.d.ic_trans_detail._table + "." + _g.d.ic_trans_detail._doc_no + " and x." + _g.d.ic_trans_detail._item_code + "="
                                + _g.d.ic_trans_detail._table + "." + _g.d.ic_trans_detail._item_code + " and x." + _g.d.ic_trans_detail._ref_row + " = " + _g.d.ic_trans_detail._table + "." + _g.d.ic_trans_detail._line_number + " and x." + _g.d.ic_trans_detail._last_status + "=0),0)";

                    if (OriginalQuantity)
                    {
                        // The full line quantity in standard units, with no subtraction.
                        qtyQuery = _g.d.ic_trans_detail._qty + "*(" + _g.d.ic_trans_detail._stand_value + "/" + _g.d.ic_trans_detail._divide_value + ")";
                    }

                    // The open standard quantity is divided back by stand_value/divide_value to
                    // return to the line's own unit, so 84 units at 12 per box become 7. Lines
                    // with an empty item_code get qty 0 and are always kept. Other lines are kept
                    // only when the result is not 0, so fully used lines drop out and a negative
                    // remainder stays in. Rows come back ordered by doc_no and then line_number.
                    getRefQuery = "select " +
                        _g.d.ic_trans_detail._item_code + "," +
                        _g.d.ic_trans_detail._item_name + "," +
                        _g.d.ic_trans_detail._barcode + "," +
                        _g.d.ic_trans_detail._doc_no + "," +
                        _g.d.ic_trans_detail._unit_code + "," +
                        _g.d.ic_trans_detail._vat_type + "," +
                        _g.d.ic_trans_detail._tax_type + "," +
                        _g.d.ic_trans_detail._price + "," +
                        _g.d.ic_trans_detail._discount + ", " +
                        "case when coalesce(item_code, '') = '' then 0 else" +
                        "  ((" + qtyQuery + ")/(" + _g.d.ic_trans_detail._stand_value + "/" + _g.d.ic_trans_detail._divide_value + ")) end as " + _g.d.ic_trans_detail._qty + "," + _strWhDefault + " as " + _whLocTemp + "" +
                        "," + _g.d.ic_trans_detail._is_serial_number + "" +
                        "," + _g.d.ic_trans_detail._line_number + "" +
                        _iTransQuery.ToString() +
                        "," + _g.d.ic_trans_detail._wh_code_2 +
                        "," + _g.d.ic_trans_detail._ref_guid +
                        "," + _g.d.ic_trans_detail._set_ref_line +
                        "," + _g.d.ic_trans_detail._ref_doc_no +
                        "," + _g.d.ic_trans_detail._set_ref_qty +
                        "," + _g.d.ic_trans_detail._set_ref_price +
                        "," + _g.d.ic_trans_detail._item_code_main +
                        "," + _g.d.ic_trans_detail._item_type +
                        "," + _g.d.ic_trans_detail._is_get_price +
                        "," + _g.d.ic_trans_detail._shelf_code_2 +
                        "," + _g.d.ic_trans_detail._due_date +
                        "," + _g.d.ic_trans_detail._remark +
                        "," + _g.d.ic_trans_detail._stand_value +
                        "," + _g.d.ic_trans_detail._divide_value +
                        " from " + _g.d.ic_trans_detail._table +
                        " where " + _g.d.ic_trans_detail._doc_no + " in (" + _docNoPack + ") " +
                        " and ( coalesce(item_code, '') = '' or " +
                        "  ((" + qtyQuery + ")/(" + _g.d.ic_trans_detail._stand_value + "/" + _g.d.ic_trans_detail._divide_value + ")) <> 0 ) " +
                        " order by " + _g.d.ic_trans_detail._doc_no + "," + _g.d.ic_trans_detail._line_number;

                    getRefResult = mFramework._query(_myGlobal._databaseName, getRefQuery);

                    // FoundDocRef and ReferenceData are set only when the first table has at least
                    // one row.
                    if (getRefResult.Tables.Count > 0 && getRefResult.Tables[0].Rows.Count > 0)
                    {
                        for (int rowIndex = 0; rowIndex < getRefResult.Tables[0].Rows.Count; rowIndex++)
                        {
                            // ref_row on the new detail points back at the source line's
                            // line_number. The same value is also copied into line_number.
                            int _refRow = _myGlobal._intPhase(getRefResult.Tables[0].Rows[rowIndex][_g.d.ic_trans_detail._line_number].ToString());

                            string _itemCode = getRefResult.Tables[0].Rows[rowIndex][_g.d.ic_trans_detail._item_code].ToString();
                            string _barcode = getRefResult.Tables[0].Rows[rowIndex][_g.d.ic_trans_detail._barcode].ToString();
                            string _itemName = getRefResult.Tables[0].Rows[rowIndex][_g.d.ic_trans_detail._item_name].ToString();
                            string _refDocNo = getRefResult.Tables[0].Rows[rowIndex][_g.d.ic_trans_detail._doc_no].ToString();

                            string _unitCode = getRefResult.Tables[0].Rows[rowIndex][_g.d.ic_trans_detail._unit_code].ToString();
                            string _whCode = getRefResult.Tables[0].Rows[rowIndex][_g.d.ic_trans_detail._wh_code].ToString();
                            string _shelfCode = getRefResult.Tables[0].Rows[rowIndex][_g.d.ic_trans_detail._shelf_code].ToString();


                            decimal _qty = _myGlobal._decimalPhase(getRefResult.Tables[0].Rows[rowIndex][_g.d.ic_trans_detail._qty].ToString());
                            decimal _price = _myGlobal._decimalPhase(getRefResult.Tables[0].Rows[rowIndex][_g.d.ic_trans_detail._price].ToString());
                            decimal _standValue = _myGlobal._decimalPhase(getRefResult.Tables[0].Rows[rowIndex][_g.d.ic_trans_detail._stand_value].ToString());
                            decimal _divideValue = _myGlobal._decimalPhase(getRefResult.Tables[0].Rows[rowIndex][_g.d.ic_trans_detail._divide_value].ToString());

                            int _vatType = _myGlobal._intPhase(getRefResult.Tables[0].Rows[rowIndex][_g.d.ic_trans_detail._vat_type].ToString());
                            int _taxType = _myGlobal._intPhase(getRefResult.Tables[0].Rows[rowIndex][_g.d.ic_trans_detail._tax_type].ToString());
                            string _discount = getRefResult.Tables[0].Rows[rowIndex][_g.d.ic_trans_detail._discount].ToString();

                            int _isSerialNumber = _myGlobal._intPhase(getRefResult.Tables[0].Rows[rowIndex][_g.d.ic_trans_detail._is_serial_number].ToString());

                            string _setRefLine = getRefResult.Tables[0].Rows[rowIndex][_g.d.ic_trans_detail._set_ref_line].ToString();

                            string _whCode2 = getRefResult.Tables[0].Rows[rowIndex][_g.d.ic_trans_detail._wh_code_2].ToString();
                            string _shelfCode2 = getRefResult.Tables[0].Rows[rowIndex][_g.d.ic_trans_detail._shelf_code_2].ToString();

                            int lineNumber = _myGlobal._intPhase(getRefResult.Tables[0].Rows[rowIndex][_g.d.ic_trans_detail._line_number].ToString());

                            DateTime _dueDate = _myGlobal._convertDateFromQuery(getRefResult.Tables[0].Rows[rowIndex][_g.d.ic_trans_detail._due_date].ToString());
                                                        
                            string _remark = getRefResult.Tables[0].Rows[rowIndex][_g.d.ic_trans_detail._remark].ToString();

                            string _refGuid = getRefResult.Tables[0].Rows[rowIndex][_g.d.ic_trans_detail._ref_guid].ToString();

                            // When the line's vat_type differs from _vatTypeNumber, the price is
                            // converted toward it. For target 0 it is divided out: with a rate of
                            // 7, a price of 107 becomes 107 × 100 / 107 = 100. For target 1 it is
                            // added on: 100 becomes 107. Other targets leave the price as it is.
                            if (_vatType != _vatTypeNumber)
                            {
                                if (_vatTypeNumber == 0)
                                {
                                    _price = (_price * 100) / (100 + _vatRate);
                                }

                                if (_vatTypeNumber == 1)
                                {
                                    _price = _price + ((_price * _vatRate) / 100);
                                }
                            }

                            // A blank warehouse falls back to the wh_temp pair split on '~'. Both
                            // parts are used only when the split yields at least two. A null
                            // subquery result reads as an empty string, splits into one part, and
                            // leaves warehouse and shelf blank.
                            if (_whCode.Trim().Length == 0)
                            {
                                string[] whSplit = getRefResult.Tables[0].Rows[rowIndex][_whLocTemp].ToString().Split('~');
                                if (whSplit.Length > 1)
                                {
                                    _whCode = whSplit[0].ToString();
                                    _shelfCode = whSplit[1].ToString();
                                }
                            }

                            // Rows with a set_ref_line value are left out of the details. They
                            // still count toward FoundDocRef below.
                            if (_setRefLine == null || _setRefLine == "")
                            {
                                InventoryTransactionDetail iTransDetail = new InventoryTransactionDetail();
                                iTransDetail.doc_no = _refDocNo;

                                iTransDetail.item_code = _itemCode;
                                iTransDetail.item_name = _itemName;
                                iTransDetail.ref_row = _refRow;
                                iTransDetail.barcode = _barcode;
                                iTransDetail.unit_code = _unitCode;
                                iTransDetail.wh_code = _whCode;
                                iTransDetail.shelf_code = _shelfCode;
                                iTransDetail.price = _price;
                                // sum_amount is the VAT-adjusted price times the open quantity.
                                // The discount text is carried over separately and is not applied
                                // to this amount.
                                iTransDetail.sum_amount = _price * _qty;
                                iTransDetail.wh_code_2 = _whCode2;
                                iTransDetail.shelf_code_2 = _shelfCode2;
                                iTransDetail.discount = _discount;
                                iTransDetail.vat_type = _vatType;
                                iTransDetail.tax_type = _taxType;
                                iTransDetail.is_serial_number = _isSerialNumber;
                                iTransDetail.qty = _qty;
                                iTransDetail.line_number = lineNumber;
                                iTransDetail.due_date = _dueDate;
                                iTransDetail.remark = _remark;
                                iTransDetail.ref_guid = _refGuid;
                                iTransDetail.stand_value = _standValue;
                                iTransDetail.divide_value = _divideValue;
                                
                                iTrans.details.Add(iTransDetail);
                            }
                        }

                        // Set even when every row was skipped for set_ref_line, so ReferenceData
                        // can hold an empty details list.
                        response.FoundDocRef = true;
                        response.ReferenceData = iTrans;
                    }

                }
            }
            return response;
        }

        /// <summary>
        /// Builds the SQL IN list from the references. For example, A1 and O'K become 'A1','O''K',
        /// and a null DocNo becomes ''. With no references it returns an empty string.
        /// </summary>
        public string DocNoPack()
        {
            StringBuilder result = new StringBuilder();

            foreach (DocRef r in refs)
            {
                if (result.Length > 0)
                {
                    result.Append(",");
                }

                result.Append("'" + (r.DocNo ?? "").Replace("'", "''") + "'");
            }
            return result.ToString();
        }
    }

    /// <summary>
    /// ProcessDocRef reads only DocNo from a reference. TransFlag and docRefType are carried along
    /// with it.
    /// </summary>
    public class DocRef
    {
        public _g.g._transControlTypeEnum TransFlag { get; set; }
        public string DocNo { get; set; }
        public int docRefType { get; set; }
    }

    /// <summary>
    /// Both properties keep their C# defaults (false and null) unless ProcessDocRef finds rows.
    /// </summary>
    public class DocRefProcessResponse
    {
        public bool FoundDocRef { get; set; }
        public InventoryTransaction ReferenceData { get; set; }
    }
}
