using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

namespace _g
{
    public partial class g
    {
        /// <summary>Caption of the program's message boxes.</summary>
        public static string _productName = "ERP";
        /// <summary>The program's main window (owner of dialogs); set by the start.</summary>
        public static Form _mainForm = null;
        /// <summary>ic_quality_control.trans_flag of a passed quantity (4002 is a retest, 003 QCRetest.cs:254).</summary>
        public static int _transFlagQcPassQty = 4001;

        /// <summary>Combo items of ic_trans.vat_type, in the order of _vatTypeEnum.</summary>
        public static string[] _vatType = new string[] { "แยกนอก", "รวมใน", "ยกเว้นภาษี" };
        /// <summary>Combo items of ic_trans.inquiry_type of a sale (0 on credit, 1 in cash).</summary>
        public static string[] _saleType = new string[] { "ขายเงินเชื่อ", "ขายเงินสด" };

        public static string _databaseName
        {
            get { return MyLib._myGlobal._databaseName; }
        }

        public static int _intPhase(string str)
        {
            return MyLib._myGlobal._intPhase(str);
        }

        public static decimal _decimalPhase(string str)
        {
            return MyLib._myGlobal._decimalPhase(str);
        }

        public static DateTime _convertDateFromQuery(string dateText)
        {
            return MyLib._myGlobal._convertDateFromQuery(dateText);
        }

        public static string _formatNumberForReport(int decimals, decimal value)
        {
            return MyLib._myGlobal._formatNumberForReport(decimals, value);
        }

        /// <summary>
        /// Number format code (for MyLib._myGlobal._getFormatNumber and grid columns) of a kind of
        /// number: 1 quantity, 2 price, 3 amount; "m02" is two decimals.
        /// </summary>
        public static string _getFormatNumberStr(int numberType)
        {
            int __decimals = (numberType == 1) ? _companyProfile._item_qty_decimal : _companyProfile._item_amount_decimal;
            return "m" + __decimals.ToString("00");
        }

        /// <summary>Resource keys of the month names, January first (the index is the month - 1).</summary>
        public static string[] _monthName()
        {
            return (string[])MyLib._myGlobal._monthList.Clone();
        }

        /// <summary>The codes as a quoted SQL list without repeats: 'A','B'.</summary>
        public static string _getItemRepack(ArrayList itemList)
        {
            List<string> __codes = new List<string>();
            StringBuilder __result = new StringBuilder();
            if (itemList != null)
            {
                foreach (object __item in itemList)
                {
                    string __code = (__item == null) ? "" : __item.ToString();
                    if (__codes.Contains(__code) == false)
                    {
                        __codes.Add(__code);
                        if (__result.Length > 0)
                        {
                            __result.Append(",");
                        }
                        __result.Append("'" + __code.Replace("'", "''") + "'");
                    }
                }
            }
            return __result.ToString();
        }

        /// <summary>
        /// Sets ic_inventory.date_time_for_calc of the items (a list from _getItemRepack) to the date
        /// of their latest live document line, so the stock process knows from when to count.
        /// </summary>
        public static void _updateDateTimeForCalc(_transControlTypeEnum transType, string itemCodePack)
        {
            string[] __codes = MyLib._queryParameter._unpackCodes(itemCodePack);
            if (__codes.Length == 0)
            {
                return;
            }
            string __result = new MyLib._myFrameWork()._queryByteData(MyLib._myGlobal._databaseName,
                "update ic_inventory set date_time_for_calc = (select max(ic_trans_detail.doc_date) from ic_trans_detail where ic_trans_detail.item_code = ic_inventory.code and ic_trans_detail.last_status = 0) where code = any(?)",
                new object[] { __codes });
            if (__result.Length > 0)
            {
                Console.Error.WriteLine("_updateDateTimeForCalc: " + __result);
            }
        }

        /// <summary>
        /// Batch part (for MyLib._myFrameWork._queryList) that marks as used (used_status 1) the
        /// documents that ap_ar_trans_detail rows refer to through billing_no.
        /// </summary>
        public static string _queryUpdateTrans()
        {
            return MyLib._myUtil._convertTextToXmlForQuery("update ic_trans set used_status = 1 where coalesce(used_status, 0) = 0 and exists (select 1 from ap_ar_trans_detail where ap_ar_trans_detail.billing_no = ic_trans.doc_no)");
        }

        /// <summary>
        /// Price of an item from a price formula (ic_inventory_price_formula.price_N) and the base
        /// price: empty gives the base price, a plain number is the price itself, and otherwise
        /// the formula is a discount word on the base price ("10%", "10%+5", "-10%"; "+5%" adds).
        /// </summary>
        public static MyLib._calcDiscountResultStruct _calcFormulaPrice(decimal qty, decimal basePrice, string formula)
        {
            int __decimals = _companyProfile._item_amount_decimal;
            string __formula = (formula == null) ? "" : formula.Replace(" ", "").Trim();
            MyLib._calcDiscountResultStruct __result = new MyLib._calcDiscountResultStruct();
            __result._discountWord = __formula;
            decimal __price = basePrice;
            decimal __number;
            if (__formula.Length > 0 && decimal.TryParse(__formula, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture, out __number))
            {
                __price = __number;
            }
            else if (__formula.Length > 0)
            {
                foreach (string __part in __formula.Split(new char[] { ',' }))
                {
                    string __rest = __part;
                    while (__rest.Length > 0)
                    {
                        int __sign = (__rest[0] == '+') ? 1 : -1;
                        if (__rest[0] == '+' || __rest[0] == '-')
                        {
                            __rest = __rest.Substring(1);
                        }
                        int __next = __rest.IndexOfAny(new char[] { '+', '-' });
                        string __step = (__next == -1) ? __rest : __rest.Substring(0, __next);
                        __rest = (__next == -1) ? "" : __rest.Substring(__next);
                        decimal __change = __step.EndsWith("%")
                            ? __price * MyLib._myGlobal._decimalPhase(__step.Substring(0, __step.Length - 1)) / 100M
                            : MyLib._myGlobal._decimalPhase(__step);
                        __price += __sign * MyLib._myGlobal._round(__change, __decimals);
                    }
                }
            }
            __result._newPrice = MyLib._myGlobal._round(__price, __decimals);
            __result._realPrice = __result._newPrice;
            __result._discountAmount = MyLib._myGlobal._round(basePrice - __result._newPrice, __decimals);
            return __result;
        }

        /// <summary>
        /// Next document number (doc_no) or tax invoice number (tax_doc_no) of a format in the
        /// document table (ic_trans unless given), for the date dateQuery (yyyy-MM-dd); a doc_running
        /// number is where a new series starts.
        /// </summary>
        public static string _getAutoRun(_autoRunType runType, string docFormatCode, string dateQuery, string docFormat, _transControlTypeEnum transType, _transControlTypeEnum transTypeRef)
        {
            return _getAutoRun(runType, docFormatCode, dateQuery, docFormat, transType, transTypeRef, "", "");
        }

        public static string _getAutoRun(_autoRunType runType, string docFormatCode, string dateQuery, string docFormat, _transControlTypeEnum transType, _transControlTypeEnum transTypeRef, string transTable)
        {
            return _getAutoRun(runType, docFormatCode, dateQuery, docFormat, transType, transTypeRef, transTable, "");
        }

        public static string _getAutoRun(_autoRunType runType, string docFormatCode, string dateQuery, string docFormat, _transControlTypeEnum transType, _transControlTypeEnum transTypeRef, string transTable, string docRunning)
        {
            bool __taxNumber = (runType == _autoRunType.formatRunningTaxNumber || runType == _autoRunType.เลขที่ใบกำกับภาษี);
            string __table = (transTable == null || transTable.Trim().Length == 0) ? d.ic_trans._table : transTable.Trim();
            string __field = (__taxNumber) ? d.ic_trans._tax_doc_no : d.ic_trans._doc_no;
            int __start = MyLib._myGlobal._intPhase(docRunning ?? "");
            return SMLAutoRunning._next(__table, __field, (docFormatCode ?? "").Trim(), docFormat, MyLib._myGlobal._convertDateFromQuery(dateQuery), "", __start);
        }
    }
}
