/*
 * Four receipt slip layouts derived from _printSlip, each replacing only a few of its drawing
 * steps. Every override draws at __y, or below it, and returns the height it used. Each
 * constructor turns on __haveLogo only when the logo file exists. _printSlip6 rewrites the
 * cashier, machine ID and document header lines. _printSlip7 and _printSlip8 draw product rows
 * that differ only in the width of the name column. _printSlip9 drops the separate cashier line
 * and prints the cashier under the base document number and date block instead.
 */
using System;
using System.Text;
using System.Drawing;
using System.IO;

using SMLERPControl;
using VelreTecobal;
using _gc = SMLERPControl;

using SMLPOSControl;

namespace BeltaDor
{
    /// <summary>
    /// Layout that keeps the base product rows but redraws the cashier line, the machine ID line
    /// and the document number, date and time block.
    /// </summary>
    public class _printSlip6 : _printSlip
    {
        /// <summary>
        /// The logo flag is only ever set to true here; when the file is missing, __haveLogo keeps
        /// whatever value the base class gave it.
        /// </summary>
        public _printSlip6()
        {
            if (File.Exists(__logoFileName))
            {
                __haveLogo = true;
            }
        }

        protected override float _printCashier()
        {
            // Stays empty if the lookup below fails, so the line still prints with a blank name.
            string cashierFirstName = "";
            try
            {
                // Keeps only the first space-separated word of the name, so "first last" prints as
                // "first". The empty catch covers a missing row or column, which leaves the name
                // empty.
                cashierFirstName = __trans.Rows[0]["cashier_name"].ToString().Split(' ')[0].ToString().Trim();
            }
            catch
            {
            }

            // On a full tax invoice the cashier code replaces the first name. This lookup sits
            // outside the try, so a missing row or column throws here.
            if (this.mode == _printSlipMode.ใบกำกับภาษีอย่างเต็ม)
            {
                cashierFirstName = __trans.Rows[0][_g.d.ic_trans._cashier_code].ToString();
            }

            // One left-aligned detail line; its height is returned as this step's height.
            return _printSlipText(__g,
                       __width,
                       __width,
                       0,
                       __y,
                       _getResource("พนักงาน", this.languageSelectIndex) + " : " + cashierFirstName,
                       new Font(_option._fontDetailName, _option._fontDetailSize),
                       _printSlipTextStyle.ซ้าย,
                       false);
        }

        protected override float _printPOSMachineID()
        {
            // No try around the lookup, so an empty __trans table or a missing pos_id_desc column
            // throws instead of printing a blank.
            return _printSlipText(__g,
                   __width,
                   __width,
                   0,
                   __y,
                   _getResource("เลขเครื่อง", this.languageSelectIndex) + " : " + __trans.Rows[0]["pos_id_desc"].ToString(),
                   new Font(_option._fontDetailName, _option._fontDetailSize),
                   _printSlipTextStyle.ซ้าย,
                   false);
        }

        protected override float _printDocNoAndDocDate()
        {
            float h = 0;
            // The labels here use ":" with no spaces, unlike the " : " used on the cashier and
            // machine lines.
            string _docNo = _getResource("เลขที่", languageSelectIndex) + ":" + __docNo;
            string _docDate = _getResource("วันที่", languageSelectIndex) + ":" + __docDate;
            h = h + _printSlipText(__g,
                                __width,
                                __width,
                                0,
                                __y + h,
                                _docNo,
                                new Font(_option._fontDetailName, _option._fontDetailSize),
                                _printSlipTextStyle.ซ้าย,
                                false);
            h = h + _printSlipText(__g,
                               __width,
                               __width,
                               0,
                               __y + h,
                               _docDate,
                               new Font(_option._fontDetailName, _option._fontDetailSize),
                               _printSlipTextStyle.ซ้าย,
                               false);
            // The time comes straight from the doc_time column, with no formatting applied.
            h = h + _printSlipText(__g,
                              __width,
                              __width,
                              0,
                              __y + h,
                              _getResource("เวลา", this.languageSelectIndex) + ":" + __trans.Rows[0][_g.d.ic_trans._doc_time].ToString(),
                               new Font(_option._fontDetailName, _option._fontDetailSize),
                              _printSlipTextStyle.ซ้าย,
                              false);
            return h;
        }
    }

    /// <summary>
    /// Layout whose product row puts the name in the left half, the unit in the next fifth, and the
    /// amount on the right.
    /// </summary>
    public class _printSlip7 : _printSlip
    {
        public _printSlip7()
        {
            if (File.Exists(__logoFileName))
            {
                __haveLogo = true;
            }
        }

        /// <summary>
        /// Only the name's height, plus the quantity line when there is one, counts toward the row
        /// height. The unit, amount and extra word are drawn on the name's first line, and their
        /// heights are discarded.
        /// </summary>
        protected override float _printProductRow(int row, _itemRowPrintClass item)
        {
            float curY = 0;
            
            StringBuilder _itemName = new StringBuilder();
            // Language 0 always uses _itemName. Any other language uses the English name, falling
            // back to _itemName when the English name is empty.
            if (languageSelectIndex == 0) { 
                _itemName.Append(item._itemName); 
            } else {
                if (item._itemNameEnglish.Length > 0) {
                    _itemName.Append(item._itemNameEnglish);
                } else {
                    _itemName.Append(item._itemName);
                }
            }

            // The name gets half the width with the last flag set to true, the same flag the unit
            // call uses. Its returned height becomes the base of this row's height.
            float _y1 = _printSlipText(__g,
                       __width,
                       __width * (float)0.5,
                       0,
                       __y + curY,
                       _itemName.ToString(),
                       new Font(_option._fontDetailName, _option._fontDetailSize),
                       _printSlipTextStyle.ซ้าย,
                       true);
            string _unitNameReal = item._unitName;
            // The English unit is used only for a language other than 0 and only when it is
            // non-empty; otherwise the local unit name stays.
            if (this.languageSelectIndex > 0 && item._unitNameEn.Length > 0) {
                _unitNameReal = item._unitNameEn;
            }
            // Starts at the 0.5 mark where the name column ends and takes 0.2 of the width, so
            // with __width 200 the unit sits from 100 to 140.
            _printSlipText(__g,
                __width,
                 __width * (float)0.2,
                 __width * (float)0.5,
                __y + curY,
                _unitNameReal,
                new Font(_option._fontDetailName, _option._fontDetailSize),
                _printSlipTextStyle.ซ้าย,
                true);


            // The line total is right-aligned, with the two width arguments pulled in by 15 and 10
            // from the full width.
            _printSlipText(__g,
                           __width - 15,
                           __width - 10,
                           0,
                           __y + curY,
                           item._sumAmount.ToString(this._formatNumber1),
                           new Font(_option._fontDetailName, _option._fontDetailSize),
                           _printSlipTextStyle.ขวา,
                           false);


            // The extra word prints only when tax detail is on and the company VAT rate is above
            // zero. It is right-aligned across the full width on the same line as the amount.
            if (_option._showTaxDetail && _g.g._companyProfile._vat_rate > 0)
            {
                _printSlipText(__g,
                           __width,
                           __width,
                           0,
                           __y + curY,
                           item._extraWord,
                           new Font(_option._fontDetailName, _option._fontDetailSize),
                           _printSlipTextStyle.ขวา,
                           false);
            }

            // A quantity of 1 or less, including fractions such as 0.5, prints no per-unit line.
            // Quantity 3 at price 25 prints "3 x @" followed by 25 in _formatNumber1.
            if (item._qty > 1)
            {
                // Whole quantities use _formatNumber2 and fractional ones use _formatNumber1.
                // Whole is tested by comparing the value with itself rounded to 0 places.
                string _qty_str = item._qty == System.Math.Round(item._qty, 0) ? item._qty.ToString(this._formatNumber2) : item._qty.ToString(this._formatNumber1);
                string _price_each = item._price.ToString(this._formatNumber1);
                StringBuilder _printPerEach = new StringBuilder(_qty_str + " x @" + _price_each);
                // The name height is added before drawing so the per-unit line starts below the
                // name, indented by 5. _y1 then holds that line's height instead.
                curY += _y1;
                _y1 = _printSlipText(__g,
                     __width,
                     __width,
                     5,
                     __y + curY,
                     _printPerEach.ToString(),
                     new Font(_option._fontDetailName, _option._fontDetailSize),
                     _printSlipTextStyle.ซ้าย,
                     false);
            }
            // Adds the last height drawn: the name height alone, or the per-unit line height on
            // top of the name height already added.
            curY += _y1;
            return curY;
        }
    }

    /// <summary>
    /// Same product row as _printSlip7, but the name column is narrowed to 0.45 of the width and
    /// the unit column moves left to start there.
    /// </summary>
    public class _printSlip8 : _printSlip
    {
        public _printSlip8()
        {
            if (File.Exists(__logoFileName))
            {
                __haveLogo = true;
            }
        }

        protected override float _printProductRow(int row, _itemRowPrintClass item)
        {
            float curY = 0;
            
            StringBuilder _itemName = new StringBuilder();
            if (languageSelectIndex == 0) { 
                _itemName.Append(item._itemName); 
            } else {
                if (item._itemNameEnglish.Length > 0) {
                    _itemName.Append(item._itemNameEnglish);
                } else {
                    _itemName.Append(item._itemName);
                }
            }
            // With __width 200 the name takes 90 and the unit column starts at 90 instead of 100.
            // The amount and quantity lines are unchanged.
            float _y1 = _printSlipText(__g,
                       __width,
                       __width * (float)0.45,
                       0,
                       __y + curY,
                       _itemName.ToString(),
                       new Font(_option._fontDetailName, _option._fontDetailSize),
                       _printSlipTextStyle.ซ้าย,
                       true);
            string _unitNameReal = item._unitName;
            if (this.languageSelectIndex > 0 && item._unitNameEn.Length > 0) {
                _unitNameReal = item._unitNameEn;
            }
            _printSlipText(__g,
                __width,
                 __width * (float)0.2,
                 __width * (float)0.45,
                __y + curY,
                _unitNameReal,
                new Font(_option._fontDetailName, _option._fontDetailSize),
                _printSlipTextStyle.ซ้าย,
                true);

            _printSlipText(__g,
                           __width - 15,
                           __width - 10,
                           0,
                           __y + curY,
                           item._sumAmount.ToString(this._formatNumber1),
                           new Font(_option._fontDetailName, _option._fontDetailSize),
                           _printSlipTextStyle.ขวา,
                           false);


            if (_option._showTaxDetail && _g.g._companyProfile._vat_rate > 0)
            {
                _printSlipText(__g,
                           __width,
                           __width,
                           0,
                           __y + curY,
                           item._extraWord,
                           new Font(_option._fontDetailName, _option._fontDetailSize),
                           _printSlipTextStyle.ขวา,
                           false);
            }

            if (item._qty > 1)
            {
                string _qty_str = item._qty == System.Math.Round(item._qty, 0) ? item._qty.ToString(this._formatNumber2) : item._qty.ToString(this._formatNumber1);
                string _price_each = item._price.ToString(this._formatNumber1);
                StringBuilder _printPerEach = new StringBuilder(_qty_str + " x @" + _price_each);
                curY += _y1;
                _y1 = _printSlipText(__g,
                     __width,
                     __width,
                     5,
                     __y + curY,
                     _printPerEach.ToString(),
                     new Font(_option._fontDetailName, _option._fontDetailSize),
                     _printSlipTextStyle.ซ้าย,
                     false);
            }
            curY += _y1;
            return curY;
        }
    }

    /// <summary>
    /// Layout that moves the cashier line from its own step to just below the document number and
    /// date block.
    /// </summary>
    public class _printSlip9 : _printSlip
    {
        public _printSlip9()
        {
            if (File.Exists(__logoFileName))
            {
                __haveLogo = true;
            }
        }

        /// <summary>
        /// Same machine ID line as _printSlip6, which also throws on a missing row or column.
        /// </summary>
        protected override float _printPOSMachineID()
        {
            return _printSlipText(__g,
                   __width,
                   __width,
                   0,
                   __y,
                   _getResource("เลขเครื่อง", this.languageSelectIndex) + " : " + __trans.Rows[0]["pos_id_desc"].ToString(),
                   new Font(_option._fontDetailName, _option._fontDetailSize),
                   _printSlipTextStyle.ซ้าย,
                   false);
        }

        /// <summary>
        /// Returning 0 takes up no height, because the cashier is printed inside
        /// _printDocNoAndDocDate instead.
        /// </summary>
        protected override float _printCashier()
        {
            return 0;
        }

        protected override float _printDocNoAndDocDate()
        {
            // The base block is drawn first and its height starts h, so the cashier line goes at
            // __y + h directly beneath it.
            float h = base._printDocNoAndDocDate();

            string cashierFirstName = "";
            try
            {
                // Same first-word rule and silent fallback to an empty name as in _printSlip6.
                cashierFirstName = __trans.Rows[0]["cashier_name"].ToString().Split(' ')[0].ToString().Trim();
            }
            catch
            {
            }
            // Full tax invoices show the cashier code, and this lookup is not inside the try.
            if (this.mode == _printSlipMode.ใบกำกับภาษีอย่างเต็ม)
            {
                cashierFirstName = __trans.Rows[0][_g.d.ic_trans._cashier_code].ToString();
            }
            h = h + _printSlipText(__g,
                                   __width,
                                   __width,
                                   0,
                                   __y + h,
                                   _getResource("พนักงาน", this.languageSelectIndex) + " : " + cashierFirstName,
                                   new Font(_option._fontDetailName, _option._fontDetailSize),
                                   _printSlipTextStyle.ซ้าย,
                                   false);
            // The result is the base block height plus the cashier line height.
            return h;

        }
    }


}
