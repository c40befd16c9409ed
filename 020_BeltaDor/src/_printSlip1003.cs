/*
 * Another receipt variant, overriding the item row and the document number and date. Each item
 * prints its name, then a line of price, quantity, unit and optional discount, with the row total
 * right-aligned on that second line. The returned height is the sum of both lines, and the name
 * falls back to _itemName when the English name is empty.
 */
using System;
using System.Text;
using MyLib;
using System.Drawing;
using SMLPOSControl;
using VelreTecobal;

namespace BeltaDor
{
    public class _printSlip1003 : _printSlip
    {
        public _printSlip1003()
        {
            if (System.IO.File.Exists(__logoFileName))
            {
                __haveLogo = true;
            }
        }

        protected override float _printProductRow(int row, _itemRowPrintClass item)
        {

            float __h = 0f;
            StringBuilder __tempStr = new StringBuilder();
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
            float __newH = _printSlipText(__g, __width, (__memberCode.Trim().Length == 0) ? (__width * (float)0.8) : (__width), 0, __y + __h, __tempStr.ToString(), new System.Drawing.Font((string)_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.left, true);
            __h = __h + __newH;
            // The unit name uses _unitNameEn only for a non-zero language index and only when it
            // is non-empty; otherwise it uses _unitName.
            string _unitName = item._unitName;
            if (languageSelectIndex > 0)
            {
                if (item._unitNameEn.Length > 0)
                {
                    _unitName = item._unitNameEn;
                }
            }
            string __qty = (item._qty == Math.Round(item._qty, 0)) ? item._qty.ToString(_formatNumber2) : item._qty.ToString(_formatNumber1);
            StringBuilder __addtionTextStr = new StringBuilder();
            // The discount word goes through _getResource so it follows the selected language. The
            // suffix is left out when _discountAmount is zero.
            __addtionTextStr.Append(item._price.ToString(_formatNumber1) + " X " + __qty + " " + _unitName + ((item._discountAmount != 0) ? " " + _getResource("ลด", languageSelectIndex) + " " + item._discountAmount.ToString(_formatNumber1) : ""));
            // Both branches pass the full width, so the member code does not change this line.
            float __twoH = _printSlipText(__g, __width, (__memberCode.Trim().Length == 0) ? __width : __width, 0, __y + __h, __addtionTextStr.ToString(), new System.Drawing.Font((string)_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.left, false);

            __newH = __twoH;
            float pos = __width - 15;
            // The row total shares the price line's y and adds no height.
            _printSlipText(__g, pos, __width - (float)10, 0, __y + __h,
                item._sumAmount.ToString(_formatNumber1), new System.Drawing.Font((string)_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.right, false);
            if (_option._showTaxDetail)
            {
                _printSlipText(__g, __width, __width, 0, __y + __h,
                    item._extraWord, new System.Drawing.Font((string)_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.right, false);
            }
            __h = __h + __newH;
            return __h;
        }

        protected override float _printDocNoAndDocDate()
        {
            float __h = 0f;
            string _str1 = _getResource("เลขที่", languageSelectIndex) + ":" + __docNo;
            // Unlike the time-stamped variants, this date line carries __docDate only.
            string _str2 = _getResource("วันที่", languageSelectIndex) + ":" + __docDate;
            __h = __h + _printSlipText(__g, __width, __width, 0, __y + __h, _str1, new System.Drawing.Font((string)_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.left, false);
            __h = __h + _printSlipText(__g, __width, __width, 0, __y + __h, _str2, new System.Drawing.Font((string)_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.left, false);
            return __h;
        }
    }
}
