/*
 * Lays out one style of printed slip by overriding how product rows and the document number and
 * date are drawn, and by turning on the logo when the logo file is present. Each override draws
 * text at the shared __y cursor plus its own running offset and returns the height it used. The
 * caller can then move down by that amount. Labels and item names follow languageSelectIndex.
 */
using System;
using System.Text;
using SMLERPControl;
using VelreTecobal;

namespace BeltaDor
{
    public class _printSlip1006 : _printSlip
    {
        /// <summary>
        /// The logo flag is set only when the file exists at construction time. This constructor
        /// never clears it.
        /// </summary>
        public _printSlip1006()
        {
            if (System.IO.File.Exists(__logoFileName))
            {
                __haveLogo = true;
            }
        }

        /// <summary>
        /// Returns the height of the name block plus the detail line. Both are drawn starting at
        /// __y.
        /// </summary>
        protected override float _printProductRow(int row, _itemRowPrintClass item)
        {
            float rowUsed = 0;
            System.Text.StringBuilder _productName = new StringBuilder();

            float itemNameHeight;
            // Index 0 prints the native item name. Any other index uses the English name, falling
            // back to the native name when the English one is empty.
            if (languageSelectIndex == 0)
            {
                _productName.Append(item._itemName);
            }
            else
            {
                string _nameEn = item._itemNameEnglish;
                if (_nameEn.Length > 0)
                    _productName.Append(_nameEn);
                else
                {
                    _productName.Append(item._itemName);
                }
            }
            // Without a member code the name wraps at 80% of the width, so a width of 200 gives
            // 160. With a member code it uses the full width.
            itemNameHeight = _printSlipText(__g, __width, __memberCode.Trim().Length == 0 ? (__width * 0.8f) : __width, 0, __y + rowUsed, _productName.ToString(), new System.Drawing.Font(_option._fontDetailName, _option._fontDetailSize), SMLPOSControl._printSlipTextStyle.NORMAL, true, false, 2);
            rowUsed += itemNameHeight;

            string unitName = item._unitName;
            if (languageSelectIndex > 0 && item._unitNameEn.Length > 0)
            {
                unitName = item._unitNameEn;
            }

            // Whole quantities use _formatNumber2 and fractional ones use _formatNumber1, so 3.0
            // and 2.5 are formatted differently.
            string qtyStr = (item._qty == Math.Round(item._qty, 0)) ? (item._qty.ToString(_formatNumber2)) : (item._qty.ToString(_formatNumber1));
            System.Text.StringBuilder detailStr = new StringBuilder();
            // The discount text is appended only when the discount amount is non-zero.
            detailStr.Append(item._price.ToString(_formatNumber1) + " X " + qtyStr + " " + unitName + (item._discountAmount != 0 ? " ลด " + item._discountAmount.ToString(_formatNumber1) : ""));
            float detailHeight = _printSlipText(__g, __width, __width, 0, __y + rowUsed, detailStr.ToString(), new System.Drawing.Font(_option._fontDetailName, _option._fontDetailSize), SMLPOSControl._printSlipTextStyle.NORMAL, false);
            _printSlipText(__g, __width -15 , __width - 10 , 0, __y + rowUsed, item._sumAmount.ToString(_formatNumber1), new System.Drawing.Font(_option._fontDetailName, _option._fontDetailSize), SMLPOSControl._printSlipTextStyle.RIGHT, false);
            if (_option._showTaxDetail)
            {
                //ใส่ข้อความในวงเล็บ เมื่อ กำหนดว่า ใส่ ข้อความในตัวเงิน 
                _printSlipText(__g, __width, __width, 0, __y + rowUsed, item._extraWord, new System.Drawing.Font(_option._fontDetailName, _option._fontDetailSize), SMLPOSControl._printSlipTextStyle.RIGHT, false);
            }
            // Only the detail line's height is added, so the right-aligned amount and extra word
            // share that line.
            rowUsed += detailHeight;
            return rowUsed;
        }

        protected override float _printDocNoAndDocDate()
        {
            float rowUsed = 0;
            String docNo = _getResource("เลขที่", languageSelectIndex) + ":" + __docNo;
            // The time comes from the first row of __trans, so the table must hold at least one
            // row.
            String docDate = _getResource("วันที่", languageSelectIndex) + ":" + __docDate + "@" + __trans.Rows[0][_g.d.ic_trans._doc_time].ToString();
            rowUsed += _printSlipText(__g, __width, __width, 0, __y + rowUsed, docNo, new System.Drawing.Font(_option._fontDetailName, _option._fontDetailSize), SMLPOSControl._printSlipTextStyle.NORMAL, false);
            rowUsed += _printSlipText(__g, __width, __width, 0, __y + rowUsed, docDate, new System.Drawing.Font(_option._fontDetailName, _option._fontDetailSize), SMLPOSControl._printSlipTextStyle.NORMAL, false);
            return rowUsed;
        }

    }
}
