/*
 * Three receipt-slip layouts that each derive from _printSlip and change how a sale line is drawn;
 * _printSlip3 and _printSlip4 also change the document number and date block. Each override
 * composes its text, draws it through _printSlipText at __y plus the height used so far in that
 * call, and returns the sum of the heights _printSlipText reported. Graphics, width, member code,
 * language index and options all come from base-class state.
 */
using System;
using System.Linq;
using System.Text;
using System.Drawing;
using SMLPOSControl;
namespace BeltaDor
{
    // แสดงชื่อสินค้าแบบเต็มตลอดเวลา
    public class _printSlip2 : _printSlip
    {
        /// <summary>
        /// __haveLogo is only ever set to true here, and only when the file at __logoFileName
        /// exists; otherwise it keeps whatever value the base class gave it.
        /// </summary>
        public _printSlip2()
        {
            if (System.IO.File.Exists(__logoFileName))
            {
                __haveLogo = true;
            }
        }
        /// <summary>
        /// Draws the quantity, the name, the amount and the optional tax word all at the same __y,
        /// so the row takes a single band whose height comes from the name text alone.
        /// </summary>
        protected override float _printProductRow(int row, _itemRowPrintClass item)
        {
            float __return = 0;

            System.Text.StringBuilder __itemQtyAndPrice = new System.Text.StringBuilder();

            // Whole quantities use _formatNumber2 and fractional ones _formatNumber1: 3.0 equals
            // Math.Round(3.0, 0) and takes the first format, while 2.5 rounds to 2 and takes the
            // second.
            string __qty = (item._qty == Math.Round(item._qty, 0)) ? item._qty.ToString(_formatNumber2) : item._qty.ToString(_formatNumber1);
            _printSlipText(__g, 55, 55, 0, __y, __qty, new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.NONE, false);

            float __nextLineY;
            // Index 0 prints _itemName; any other index prefers _itemNameEnglish and falls back to
            // _itemName when the English name is empty.
            if (languageSelectIndex == 0)
            {
                __itemQtyAndPrice.Append(item._itemName);
            }
            else
            {
                string __tempItemNameEnglish = item._itemNameEnglish;
                if (__tempItemNameEnglish.Length > 0)
                {
                    __itemQtyAndPrice.Append(__tempItemNameEnglish);
                }
                else
                {
                    __itemQtyAndPrice.Append(item._itemName);
                }
            }

            // With a blank or whitespace-only __memberCode the second size argument shrinks to 80%
            // of __width (400 becomes 320); otherwise the full width is passed. This is the only
            // call here that passes true as the last argument, and its returned height is kept.
            __nextLineY = _printSlipText(__g, __width, (__memberCode.Trim().Length == 0) ? __width * 0.8f : __width, 75, __y + __return, __itemQtyAndPrice.ToString(), new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.NONE, true);


            // The heights returned by this call and the tax-word call are discarded, so neither
            // one affects the height of the row.
            _printSlipText(__g, __width - 15, __width - 10, 0, __y + __return, item._sumAmount.ToString(_formatNumber1), new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.RIGHT, false);
            if (_option._showTaxDetail)
            {
                _printSlipText(__g, __width, __width, 0, __y + __return, item._extraWord, new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.RIGHT, false);
            }
            
            // __return is still 0 at this point, so the method returns just the name's height.
            __return += __nextLineY;
            return __return;
        }
    }
    // ยาวแนวนอน 2 คอลัมน์
    public class _printSlip3 : _printSlip
    {
        public _printSlip3()
        {
            if (System.IO.File.Exists(__logoFileName))
            {
                __haveLogo = true;
            }
        }
        /// <summary>
        /// Prints the name on one line, then a price line beneath it with the line total on the
        /// same band, so a row spans two text heights.
        /// </summary>
        protected override float _printProductRow(int row, _itemRowPrintClass item)
        {
            float __return = 0;

            System.Text.StringBuilder __itemQtyAndPrice = new System.Text.StringBuilder();

            if (languageSelectIndex == 0)
            {
                __itemQtyAndPrice.Append(item._itemName);
            }
            else
            {
                string __tempItemNameEnglish = item._itemNameEnglish;
                if (__tempItemNameEnglish.Length > 0)
                {
                    __itemQtyAndPrice.Append(__tempItemNameEnglish);
                }
                else
                {
                    __itemQtyAndPrice.Append(item._itemName);
                }
            }
            // Unlike _printSlip2, the name starts at offset 0 because no quantity column precedes
            // it.
            float __nextLineY;
            __nextLineY = _printSlipText(__g, __width, (__memberCode.Trim().Length == 0) ? __width * 0.8f : __width, 0, __y + __return, __itemQtyAndPrice.ToString(), new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.NONE, true);
            // Adding the name height before the next draw pushes the price line below the name.
            __return += __nextLineY;

            string __qty = (item._qty == Math.Round(item._qty, 0)) ? item._qty.ToString(_formatNumber2) : item._qty.ToString(_formatNumber1);
            System.Text.StringBuilder __printLine = new System.Text.StringBuilder();
            // Builds price, " X ", then quantity, appending the " ลด " discount text only when
            // _discountAmount is non-zero; a price of 25 with quantity 2 and no discount yields
            // only the price, " X " and the quantity.
            __printLine.Append(item._price.ToString(_formatNumber1) + " X " + __qty + ((item._discountAmount != 0M) ? (" ลด " + item._discountAmount.ToString(_formatNumber1)) : ""));

            __nextLineY = _printSlipText(__g, __width, __width, 0, __y + __return, __printLine.ToString(), new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.NONE, false);

            // The amount is right-aligned on the price line's y, and its height is ignored.
            _printSlipText(__g, __width - 15, __width - 10, 0, __y + __return, item._sumAmount.ToString(_formatNumber1), new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.RIGHT, false);
            if (_option._showTaxDetail)
            {
                _printSlipText(__g, __width, __width, 0, __y + __return, item._extraWord, new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.RIGHT, false);
            }
            
            // The result is the name height plus the price-line height.
            __return += __nextLineY;
            return __return;
        }

        /// <summary>
        /// Prints the number and the date as two stacked lines and returns their combined height.
        /// </summary>
        protected override float _printDocNoAndDocDate()
        {
            float __return = 0;

            string __printLine1 = _getResource("เลขที่", languageSelectIndex) + ":" + __docNo;
            // Joins the date and the _doc_time column of the first __trans row with "@", so
            // __trans must hold at least one row or Rows[0] throws.
            string __printLine2 = _getResource("วันที่", languageSelectIndex) + ":" + __docDate + "@" + __trans.Rows[0][_g.d.ic_trans._doc_time].ToString();
            
            __return += _printSlipText(__g, __width, __width, 0, __y + __return, __printLine1, new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.NONE, false);
            __return += _printSlipText(__g, __width, __width, 0, __y + __return, __printLine2, new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.NONE, false);
            return __return;
        }
    }

    // ลดช่องว่างระหว่างแถว
    public class _printSlip4 : _printSlip
    {
        public _printSlip4()
        {
            if (System.IO.File.Exists(__logoFileName))
            {
                __haveLogo = true;
            }
        }
        /// <summary>
        /// Same two-line layout as _printSlip3, with the unit name added after the quantity.
        /// </summary>
        protected override float _printProductRow(int row, _itemRowPrintClass item)
        {
            float __return = 0;

            System.Text.StringBuilder __itemQtyAndPrice = new System.Text.StringBuilder();

            if (languageSelectIndex == 0)
            {
                __itemQtyAndPrice.Append(item._itemName);
            }
            else
            {
                string __tempItemNameEnglish = item._itemNameEnglish;
                if (__tempItemNameEnglish.Length > 0)
                {
                    __itemQtyAndPrice.Append(__tempItemNameEnglish);
                }
                else
                {
                    __itemQtyAndPrice.Append(item._itemName);
                }
            }
            float __nextLineY;
            __nextLineY = _printSlipText(__g, __width, (__memberCode.Trim().Length == 0) ? __width * 0.8f : __width, 0, __y + __return, __itemQtyAndPrice.ToString(), new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.NONE, true);
            __return += __nextLineY;

            string __unitName = item._unitName;
            // The English unit name is used only when a non-zero language index is selected and
            // _unitNameEn is non-empty; otherwise _unitName stays.
            if (languageSelectIndex > 0 && item._unitNameEn.Length > 0)
            {
                __unitName = item._unitNameEn;
            }
            string __qty = (item._qty == Math.Round(item._qty, 0)) ? item._qty.ToString(_formatNumber2) : item._qty.ToString(_formatNumber1);
            System.Text.StringBuilder __printLine = new System.Text.StringBuilder();
            // The quantity and unit are separated by a space; an empty unit name leaves a trailing
            // space before any discount text.
            __printLine.Append(item._price.ToString(_formatNumber1) + " X " + __qty + " " + __unitName + ((item._discountAmount != 0M) ? (" ลด " + item._discountAmount.ToString(_formatNumber1)) : ""));

            __nextLineY = _printSlipText(__g, __width, __width, 0, __y + __return, __printLine.ToString(), new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.NONE, false);

            _printSlipText(__g, __width - 15, __width - 10, 0, __y + __return, item._sumAmount.ToString(_formatNumber1), new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.RIGHT, false);
            if (_option._showTaxDetail)
            {
                _printSlipText(__g, __width, __width, 0, __y + __return, item._extraWord, new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.RIGHT, false);
            }

            // The result is the name height plus the price-line height, as in _printSlip3.
            __return += __nextLineY;
            return __return;
        }
        /// <summary>
        /// Identical to the _printSlip3 override, including its need for at least one row in
        /// __trans.
        /// </summary>
        protected override float _printDocNoAndDocDate()
        {
            float __return = 0;

            string __printLine1 = _getResource("เลขที่", languageSelectIndex) + ":" + __docNo;
            string __printLine2 = _getResource("วันที่", languageSelectIndex) + ":" + __docDate + "@" + __trans.Rows[0][_g.d.ic_trans._doc_time].ToString();
            
            __return += _printSlipText(__g, __width, __width, 0, __y + __return, __printLine1, new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.NONE, false);
            __return += _printSlipText(__g, __width, __width, 0, __y + __return, __printLine2, new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.NONE, false);
            return __return;
        }
    }

}
