/*
 * Receipt variant that overrides the document number and date, the item rows and the tax
 * description. Item rows tag non-taxed items, add a default-price hint and, for members, a member
 * unit-price line. The tax description prints a legend for the V and N tags in place of the base
 * text.
 */
using System;
using System.Drawing;
using System.Text;
using MyLib;
using SMLPOSControl;
using VelreTecobal;

namespace BeltaDor
{
    public class _printSlip11 : _printSlip
    {
        public _printSlip11()
        {
            if (System.IO.File.Exists(__logoFileName))
            {
                __haveLogo = true;
            }
        }

        protected override float _printDocNoAndDocDate()
        {
            float __h = 0;
            string _str1 = _getResource("เลขที่", languageSelectIndex) + ":" + __docNo;
            string _str2 = _getResource("วันที่", languageSelectIndex) + ":" + __docDate + "@" + __trans.Rows[0][_g.d.ic_trans._doc_time].ToString();
            __h = __h + _printSlipText(__g, __width, __width, 0, __y + __h, _str1, new System.Drawing.Font((string)_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.left, false);
            __h = __h + _printSlipText(__g, __width, __width, 0, __y + __h, _str2, new System.Drawing.Font((string)_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.left, false);
            return __h;
        }

        protected override float _printProductRow(int row, _itemRowPrintClass item)
        {

            float __h = 0f;

            StringBuilder __tempStr = new StringBuilder();

            // Items with _taxType 1 get _extraWord set to "N" on the item itself, which matches
            // the N in the legend printed by _printTaxDescription.
            if (item._taxType == 1)
            {
                item._extraWord = "N";
            }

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

            // The default price is appended only when it is non-zero and differs from the line
            // total, for example a default of 40 on a total of 35.
            if (item._priceDefault != item._sumAmount && item._priceDefault != 0)
            {
                __tempStr.Append(" @" + item._priceDefault.ToString(_formatNumber1));
            }

            float __newH = _printSlipText(__g, __width, (__memberCode.Trim().Length == 0) ? (__width * (float)0.8) : (__width), 0, __y + __h, __tempStr.ToString(), new Font((string)_option._fontDetailName, (float)_option._fontDetailSize), SMLPOSControl._printSlipTextStyle.left, true);

            if (__memberCode.Trim().Length > 0)
            {
                // The member unit price is the line total divided by quantity: a total of 90 over
                // quantity 3 gives 30, shown after "@", with "x" and the quantity added only when
                // the quantity exceeds 1.
                decimal __priceUnit = item._sumAmount / item._qty;
                string __qty = (item._qty == Math.Round(item._qty, 0)) ? item._qty.ToString(_formatNumber2) : item._qty.ToString(_formatNumber1);
                string __tempPriceUnit = __priceUnit.ToString(_formatNumber1);

                StringBuilder __regularPrice = new StringBuilder(_getResource("ราคาสมาชิก", languageSelectIndex) + " @" + __tempPriceUnit);
                if (item._qty > 1)
                {
                    __regularPrice.Append("x");
                    __regularPrice.Append(__qty);
                }

                // The name height is committed here, so the member line and the row total both
                // print on the line after the name.
                __h = __h + __newH;
                __newH = _printSlipText(__g, __width, __width, (float)5, __y + __h, __regularPrice.ToString(), new System.Drawing.Font((string)_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.left, false);
            }

            // Without a member code the total shares the name's line. This style sits 20 units in
            // from the right, further in than the other variants.
            float pos = __width - 20;
            _printSlipText(__g, pos, __width - (float)15, 0, __y + __h,
                item._sumAmount.ToString(_formatNumber1), new System.Drawing.Font((string)_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.right, false);

            if (_option._showTaxDetail)
            {
                _printSlipText(__g, __width, __width, 0, __y + __h,
                    item._extraWord, new System.Drawing.Font((string)_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.right, false);
            }

            // Adds the last line's height: the name's alone for non-members, the member price
            // line's for members.
            __h = __h + __newH;

            return __h;
        }

        protected override float _printTaxDescription()
        {
            // The legend appears only when _showShortDescription is on and the company VAT rate is
            // positive. Otherwise nothing prints, and the base description is never called.
            if (_option._showShortDescription && _g.g._companyProfile._vat_rate > 0)
            {
                return _printSlipText(__g, __width, __width, 0, __y, "V=" + _getResource("สินค้ามีภาษีมูลค่าเพิ่ม", languageSelectIndex) + " N=" + _getResource("สินค้ายกเว้นภาษี", languageSelectIndex), new System.Drawing.Font((string)_option._fontDetailName, (float)_option._fontDetailSize), _printSlipTextStyle.left, false);
            }
            return 0;
        }
    }
}
