/*
 * Prints the item rows, document header lines, cashier line and item-count/total footer line of a
 * sales slip, as overrides of _printSlip hooks. Each override draws with _printSlipText at __y
 * plus its own offset and returns the height it used. The caller adds that height to __y, so none
 * of these methods move __y themselves. Text labels go through _getResource with
 * languageSelectIndex, so index 0 prints the base-language labels and names.
 */
using System;
using System.Drawing;
using System.Text;
using MyLib;
using SMLPOSControl;

namespace BeltaDor
{
    public class _printSlip10 : _printSlip
    {
        /// <summary>
        /// Sets __haveLogo only when the file at __logoFileName exists, so a missing logo file
        /// leaves the flag as the base constructor set it.
        /// </summary>
        public _printSlip10() : base()
        {
            if (System.IO.File.Exists(__logoFileName))
            {
                __haveLogo = true;
            }
        }

        /// <summary>
        /// Draws one item as a name line followed by a price line, and returns the sum of both
        /// heights so the caller can advance __y past the row.
        /// </summary>
        protected override float _printProductRow(int row, _itemRowPrintClass item)
        {
            float _itemY = 0;
            System.Text.StringBuilder _itemName = new System.Text.StringBuilder();

            // With a non-zero language index the English name is used, falling back to the base
            // name when the English name is empty.
            if (languageSelectIndex == 0)
            {
                _itemName.Append(item._itemName);
            }
            else
            {
                string _nameEn = item._itemNameEnglish;
                if (_nameEn.Length > 0)
                {
                    _itemName.Append(_nameEn);
                }
                else
                {
                    _itemName.Append(item._itemName);
                }
            }

            // Passes 80% of __width instead of the full width when __memberCode is blank; the
            // trailing true flag is only given to the name call.
            float _yUse = _printSlipText(__g, __width, (__memberCode.Trim().Length == 0) ? __width * 0.8f : __width, 0, __y + _itemY, _itemName.ToString(), new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.Left, true);
            _itemY += _yUse;

            // print price qty amtount dis

            string _unitName = item._unitName;
            if (languageSelectIndex > 0 && item._unitNameEn.Length > 0)
            {
                _unitName = item._unitNameEn;
            }

            string _qtyName = (item._qty == Math.Round(item._qty, 0)) ? item._qty.ToString(_formatNumber2) : item._qty.ToString(_formatNumber1); // ถ้าเป็นทศนิยมเต็ม ก็ใส่ทศนิยม 2 จุดไป
            System.Text.StringBuilder _priceToPrint = new StringBuilder();

            // Builds text such as "25.00 X 2 box", and appends the discount part only when
            // _discountAmount is non-zero.
            _priceToPrint.Append(item._price.ToString(_formatNumber1) + " X " + _qtyName + " " + _unitName +
                ((item._discountAmount != (decimal)0) ? " ลด " + item._discountAmount.ToString(_formatNumber1) : ""));

            float _yUse2 = _printSlipText(__g, __width, __width, 0, __y + _itemY, _priceToPrint.ToString(), new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.Left);
            // The amount shares the price line's y, so only the price line's height is added to
            // _itemY.
            _printSlipText(__g, __width - 15, __width - 10, 0, __y + _itemY, item._sumAmount.ToString(_formatNumber1), new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.Center);
            //ใส่ vat หรือ ไม่
            if (_option._showTaxDetail)
            {
                // _extraWord is drawn on the same y as the price line when tax detail is enabled.
                _printSlipText(__g, __width, __width, 0, __y + _itemY, item._extraWord, new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.Center);
            }

            _itemY += _yUse2;

            return _itemY;
        }

        protected override float _printDocNoAndDocDate()
        {
            float _printY = 0;
            string _docText = _getResource("เลขที่", languageSelectIndex) + ":" + __docNo;
            // The date line joins __docDate and the doc_time column of the first transaction row
            // with "@".
            string _dateText = _getResource("วันที่", languageSelectIndex) + ":" + __docDate + "@" + __trans.Rows[0][_g.d.ic_trans._doc_time].ToString();
            _printY += _printSlipText(__g, __width, __width, 0, __y + _printY, _docText, new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.Left);
            _printY += _printSlipText(__g, __width, __width, 0, __y + _printY, _dateText, new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.Left);

            return _printY;
        }

        protected override float _printPOSMachineID()
        {
            return _printSlipText(__g, __width, __width, 0, __y, _getResource("เลขเครื่อง", languageSelectIndex) + " : " + __trans.Rows[0]["pos_id_desc"].ToString(), new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.Left);
        }

        protected override float _printFooterTotalItemLine()
        {
            float _printH = 0;

            // Service charge is read from the transaction row so it can be subtracted from
            // __totalAmount in the printed total.
            decimal _totalServiceCharge = MyLib._myGlobal._decimalPhase(__trans.Rows[0][_g.d.ic_trans._total_service_charge].ToString());

            string _countDetail = __transCount.ToString() + " " + _getResource("รายการ", languageSelectIndex) + " " +
                __itemQtyCount.ToString(_formatNumber1) + " " + _getResource("ชิ้น", languageSelectIndex);



            // footer

            _printH = _printSlipText(__g, __width, __width, 0, __y, _countDetail, new Font(_option._fontDetailName, _option._fontDetailSize, FontStyle.Bold), _printSlipTextStyle.Left);

            // The label and the amount below are drawn at the same y, and only the amount's height
            // is added, so both share one line.
            _printSlipText(__g, __width, __width, 0, __y + _printH, _getResource("รวม", languageSelectIndex), new Font(_option._fontDetailName, _option._fontDetailSize, FontStyle.Bold), _printSlipTextStyle.Left);
            _printH += _printSlipText(__g, __width, __width, 0, __y + _printH, (__totalAmount - _totalServiceCharge).ToString(_formatNumber1), new Font(_option._fontDetailName, _option._fontDetailSize, FontStyle.Bold), _printSlipTextStyle.Center);

            return _printH;
        }

        // เรียกแคชเชี่ยร์
        protected override float _printCashier()
        {
            // Keeps only the first space-separated word of cashier_name; any exception leaves the
            // name empty instead of stopping the print.
            string _orgName = "";
            try
            {
                _orgName = __trans.Rows[0]["cashier_name"].ToString().Split(' ')[0].ToString().Trim();
            }
            catch { }

            // In the ใบกำกับภาษีอย่างเต็ม mode the cashier code replaces the name.
            if (mode == _printSlipMode.ใบกำกับภาษีอย่างเต็ม)
            {
                _orgName = __trans.Rows[0][_g.d.ic_trans._cashier_code].ToString();
            }

            return _printSlipText(__g, __width, __width, 0, __y, _getResource("พนักงาน", languageSelectIndex) + " : " + _orgName, new Font(_option._fontDetailName, _option._fontDetailSize), _printSlipTextStyle.Left);
        }
    }
}
