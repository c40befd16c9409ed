/*
 * Variant receipt layout that overrides the cashier line, the item rows, the document number and
 * date, and the tax description. An item row prints the name on one line, then a line of price,
 * quantity and discount with the row total on the right. Text heights are summed and returned so
 * the caller can advance its vertical cursor.
 */
using System;
using System.Text;
using MyLib;
using System.Drawing;
using SMLPOSControl;
using VelreTecobal;

namespace BeltaDor
{
    public class _printSlip1002 : _printSlip
    {
        public _printSlip1002()
        {
            if (System.IO.File.Exists(__logoFileName))
            {
                __haveLogo = true;
            }
        }

        protected override float _printCashier()
        {
            // The cashier shown is the first space-separated word of cashier_name, so "A B" prints
            // as "A". Any exception on reading it, such as a missing column, a missing row or a
            // null value, is swallowed and leaves the field empty.
            string _cashierCode = "";
            try
            {
                _cashierCode = __trans.Rows[0]["cashier_name"].ToString().Split(' ')[0].ToString().Trim();
            }
            catch
            {
            }
            return _printSlipText(__g, __width, __width, 0, __y, _getResource("พนักงาน", languageSelectIndex) + " : " + _cashierCode, new Font((string)_option._fontDetailName, (float)_option._fontDetailSize), SMLPOSControl._printSlipTextStyle.right, false);
        }

        protected override float _printProductRow(int row, _itemRowPrintClass item)
        {

            float __h = 0f;
            StringBuilder __tempStr = new StringBuilder();
            // Index 0 prints _itemName. Any other language uses the English name and falls back to
            // _itemName when that is empty.
            if (languageSelectIndex == 0)
            {
                __tempStr.Append(item._itemName);
            }
            else
            {
                string _itemNameEnglish = item._itemNameEnglish;
                if (_itemNameEnglish.Length > 0)
                {
                    __tempStr.Append(_itemNameEnglish);
                }
                else
                {
                    __tempStr.Append(item._itemName);
                }
            }
            // Without a member code the name wraps within 80% of the width; with one it may use
            // the full width.
            float __newH = _printSlipText(__g, __width, (__memberCode.Trim().Length == 0) ? (__width * (float)0.8) : (__width), 0, __y + __h, __tempStr.ToString(), new System.Drawing.Font((string)_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.left, true);
            __h = __h + __newH;

            string __qty = (item._qty == Math.Round(item._qty, 0)) ? item._qty.ToString(_formatNumber2) : item._qty.ToString(_formatNumber1);
            StringBuilder __addtionTextStr = new StringBuilder();
            // The second line is price, " X ", quantity, plus a discount suffix only when
            // _discountAmount is non-zero.
            __addtionTextStr.Append(item._price.ToString(_formatNumber1) + " X " + __qty + ((item._discountAmount != 0) ? " ลด " + item._discountAmount.ToString(_formatNumber1) : ""));
            float __twoH = _printSlipText(__g, __width, (__memberCode.Trim().Length == 0) ? __width : __width, 0, __y + __h, __addtionTextStr.ToString(), new System.Drawing.Font((string)_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.left, false);
            __newH = __twoH;
            float pos = __width - 15;
            // The row total is right-aligned on the same line as the price text, 15 units in from
            // the right edge, and its height is not counted.
            _printSlipText(__g, pos, __width - (float)10, 0, __y + __h,
                item._sumAmount.ToString(_formatNumber1), new System.Drawing.Font((string)_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.right, false);
            if (_option._showTaxDetail)
            {

                // When _showTaxDetail is on, the tax marker _extraWord is right-aligned on that
                // same line.
                _printSlipText(__g, __width, __width, 0, __y + __h,
                    item._extraWord, new System.Drawing.Font((string)_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.right, false);
            }
            // Row height is the name's height plus the price line's height.
            __h = __h + __newH;
            return __h;
        }

        protected override float _printDocNoAndDocDate()
        {
            float __h = 0f;
            string _str1 = _getResource("เลขที่", languageSelectIndex) + ":" + __docNo;
            // The date line appends the doc_time column after "@".
            string _str2 = _getResource("วันที่", languageSelectIndex) + ":" + __docDate + "@" + __trans.Rows[0][_g.d.ic_trans._doc_time].ToString();
            __h = __h + _printSlipText(__g, __width, __width, 0, __y + __h, _str1, new System.Drawing.Font((string)_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.left, false);
            __h = __h + _printSlipText(__g, __width, __width, 0, __y + __h, _str2, new System.Drawing.Font((string)_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.left, false);
            return __h;
        }

        protected override float _printTaxDescription()
        {
            // The base output is kept, and the extra line is placed below it at __y + __h.
            float __h = base._printTaxDescription();
            string _saleCode = __trans.Rows[0][_g.d.ic_trans._sale_code].ToString();
            // The salesperson line is added only on receipts, and only when the salesperson
            // differs from the cashier.
            if (__trans.Rows[0][_g.d.ic_trans._cashier_code].ToString().Equals(_saleCode) == false && mode == _printSlipMode.ใบเสร็จรับเงิน)
            {
                __h = __h + _printSlipText(__g, __width, __width, 0, __y + __h, _getResource("พนักงานขาย", languageSelectIndex) + " : " + _saleCode, new System.Drawing.Font((string)_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.left, false);
            }
            return __h;
        }
    }
}
