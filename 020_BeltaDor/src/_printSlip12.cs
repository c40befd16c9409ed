/*
 * Prints another slip variant derived from _printSlip. It drops the tax-bill and tax-description
 * sections by returning zero height for both, and it prints each item row with an optional
 * member-price line when a member code is set.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;

using System.Drawing;
using System.Drawing.Printing;
using System.Drawing.Imaging;




namespace BeltaDor
{
    public class _printSlip12 : _printSlip
    {
        public _printSlip12()
            : base()
        {
            if (System.IO.File.Exists(__logoFileName))
            {
                __haveLogo = true;
            }
        }
        override protected float _printTaxBill()
        {
            return 0;
        }

        override protected float _printTaxDescription()
        {
            return 0;
        }
        /// <summary>
        /// Prints the name, then a member-price line when a member code is present. The
        /// right-aligned total goes on the last line printed. Returns the combined height.
        /// </summary>
        override protected float _printProductRow(int row, _itemRowPrintClass item)
        {
            float __hh = 0;

            StringBuilder __itemName = new StringBuilder();
            if (languageSelectIndex == 0)
            {
                __itemName.Append(item._itemName);
            }
            else
            {
                if (item._itemNameEnglish.Length > 0)
                {
                    __itemName.Append(item._itemNameEnglish);
                }
                else
                {
                    __itemName.Append(item._itemName);
                }
            }
            // The unit price suffix is added whenever the price differs from the line total.
            if (item._price != item._sumAmount)
            {
                __itemName.Append(" @" + item._price.ToString(_formatNumber1));
            }
            // Without a member code the name wraps within 80% of the width, which leaves room for
            // the total on the same line.
            float __hh1 = this._printSlipText(__g, __width, (__memberCode.Trim().Length == 0) ? __width * 0.8F : __width, 0, __y + __hh, __itemName.ToString(), new System.Drawing.Font(_option._fontDetailName, _option._fontDetailSize), SMLPOSControl._printSlipTextStyle.Left, true);
            if (__memberCode.Trim().Length > 0)
            {
                // The member unit price is the line total divided by the quantity. For example, 90
                // over 3 gives 30.
                decimal __memberPrice = item._sumAmount / item._qty;
                string __qty = (item._qty == Math.Round(item._qty, 0)) ? __qty = item._qty.ToString(_formatNumber2) : __qty = item._qty.ToString(_formatNumber1);
                string __price = __memberPrice.ToString(_formatNumber1);
                StringBuilder __texttable = new StringBuilder(_getResource("ราคาสมาชิก", languageSelectIndex) + " @" + __price);
                // "x" and the quantity are appended only when the quantity is above 1.
                if (item._qty > 1)
                {
                    __texttable.Append("x");
                    __texttable.Append(__qty);
                }
                __hh += __hh1;
                __hh1 = this._printSlipText(__g, __width, __width, 5, __y + __hh, __texttable.ToString(), new System.Drawing.Font(_option._fontDetailName, _option._fontDetailSize), SMLPOSControl._printSlipTextStyle.Left, false);
            }
            this._printSlipText(__g, __width - 15, __width - 10, 0, __y + __hh, item._sumAmount.ToString(_formatNumber1), new System.Drawing.Font(_option._fontDetailName, _option._fontDetailSize), SMLPOSControl._printSlipTextStyle.Right, false);
            // The extra word also requires a company VAT rate above zero.
            if (_option._showTaxDetail && _g.g._companyProfile._vat_rate > 0)
            {
                this._printSlipText(__g, __width, __width, 0, __y + __hh, item._extraWord, new System.Drawing.Font(_option._fontDetailName, _option._fontDetailSize), SMLPOSControl._printSlipTextStyle.Right, false);
            }
            __hh += __hh1;
            return __hh;
        }
    }
}
