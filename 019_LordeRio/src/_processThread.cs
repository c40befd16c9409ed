/*
 * Runs the follow-up processing after documents of one transaction type are saved. The constructor
 * only stores the transaction type, the item list and the document-number string, and no work
 * starts until _run or _runProcessNow is called. Each of those methods builds a repacked item-code
 * string from the list, runs the document flow, updates the calculation timestamp, and then asks
 * _smlFrameWork to recompute stock. _run maps some transaction types to a related type before
 * taking the flag for the stock-balance call. _runProcessNow instead calls stock-cost processing,
 * and only when the company profile leaves automatic stock processing on.
 */
using System;
using System.Collections;
using NorreRel;
using MyLib;
using VelreTecobal;

namespace LordeRio
{
    public class _processThread
    {
        /// <summary>
        /// _run may reassign this field when it remaps the type, so any later call on the same
        /// instance works with the remapped type.
        /// </summary>
        _g.g._transControlTypeEnum _transControlType;
        ArrayList _itemList = new ArrayList();
        /// <summary>
        /// Passed unchanged to _docFlow._processAll. This class never parses it.
        /// </summary>
        string _docNoList =  "";
        /// <summary>
        /// Only stores its arguments. The empty list made by the field initializer is replaced by
        /// itemList.
        /// </summary>
        public _processThread(_g.g._transControlTypeEnum transControlType, ArrayList itemList, string docNoList)
        {
            
            _transControlType = transControlType;
            _itemList = itemList;
            _docNoList = docNoList;
        }

        /// <summary>
        /// Unlike _runProcessNow, this method never checks _disable_auto_stock_process and always
        /// calls _process_stock_balance.
        /// </summary>
        public void _run()
        {
            // The catch is empty, so an exception in any step stops the later steps without any
            // output.
            try
            {

                _smlFrameWork _libStockBalance = new _smlFrameWork();

                // The doc flow, the timestamp update and the stock call all use this one repacked
                // string, so they work on the same set of items.
                string _itemCodeRepack = _g.g._getItemRepack(_itemList);
                _docFlow _docFlow = new _docFlow();
                // ทำ flow เอกสาร
               
                _docFlow._processAll(_transControlType, _itemCodeRepack, _docNoList);

                // update datetime เพิ่อ process
               
                _g.g._updateDateTimeForCalc(_transControlType, _itemCodeRepack);

                // This remapping runs after the doc flow and the timestamp update, so those two
                // steps get the original type and only the stock-balance flag uses the mapped one.
                // For example, ใบสั่งซื้อ_174 becomes ใบขอซื้อ_173. A type not listed in this
                // chain keeps its own flag.
                if ( _transControlType == _g.g._transControlTypeEnum.ใบส่งของชั่วคราว_178 )
                {
                    _transControlType = _g.g._transControlTypeEnum.ใบเสนอราคา_177;
                }
                else if (_transControlType == _g.g._transControlTypeEnum.ใบสั่งซื้อ_174)
                {
                    _transControlType = _g.g._transControlTypeEnum.ใบขอซื้อ_173;
                }
                else if (_transControlType == _g.g._transControlTypeEnum.ใบสั่งสินค้า_176)
                {
                    _transControlType = _g.g._transControlTypeEnum.ใบเสนอซื้อ_175;
                }
                else if (_transControlType == _g.g._transControlTypeEnum.ใบลดหนี้รับคืนสินค้า_185)
                {
                    _transControlType = _g.g._transControlTypeEnum.ใบลดหนี้_184;
                }
                else if (_transControlType == _g.g._transControlTypeEnum.ใบลดหนี้ตั้งหนี้ใหม่_187)
                {
                    _transControlType = _g.g._transControlTypeEnum.ใบลดหนี้_186;
                }
                else if (_transControlType == _g.g._transControlTypeEnum.รับชำระหนี้ปรับปรุง_114)
                {
                    _transControlType = _g.g._transControlTypeEnum.รับชำระหนี้ปรับปรุง_113;
                }
                else if (_transControlType == _g.g._transControlTypeEnum.จ่ายชำระหนี้ปรับปรุง_120)
                {
                    _transControlType = _g.g._transControlTypeEnum.จ่ายชำระหนี้ปรับปรุง_119;
                }
                else if (_transControlType == _g.g._transControlTypeEnum.วางบิลเรียกเก็บ_116)
                {
                    _transControlType = _g.g._transControlTypeEnum.วางบิลเรียกเก็บ_115;
                }
                else if (_transControlType == _g.g._transControlTypeEnum.วางบิลเจ้าหนี้_118)
                {
                    _transControlType = _g.g._transControlTypeEnum.วางบิลเจ้าหนี้_117;
                }
                else if (_transControlType == _g.g._transControlTypeEnum.รับวางบิลเรียกเก็บ_122)
                {
                    _transControlType = _g.g._transControlTypeEnum.รับวางบิลเรียกเก็บ_121;
                }
                else if (_transControlType == _g.g._transControlTypeEnum.ใบกำกับรับของเก่า_154)
                {
                    _transControlType = _g.g._transControlTypeEnum.ใบรับสินค้า_152;
                }
                else if (_transControlType == _g.g._transControlTypeEnum.ใบกำกับปรับปรุงรับของเก่า_158)
                {
                    _transControlType = _g.g._transControlTypeEnum.ใบกำกับรับของเก่า_157;
                }
                else if (_transControlType == _g.g._transControlTypeEnum.ใบกำกับปรับปรุงของเก่ารับชำระหนี้_156)
                {
                    _transControlType = _g.g._transControlTypeEnum.ใบกำกับรับของเก่า_155;
                }

                else if (_transControlType == _g.g._transControlTypeEnum.ใบกำกับเช่า_135 || _transControlType == _g.g._transControlTypeEnum.ใบกำกับเช่า_134)
                {
                    // Both rental types, _134 and _135, take the flag of ใบวางบิล_133.
                    _transControlType = _g.g._transControlTypeEnum.ใบวางบิล_133;
                }
                else if (_transControlType == _g.g._transControlTypeEnum.ใบบิลค่าใช้จ่ายไม่มีสินค้าลด_40)
                {
                    _transControlType = _g.g._transControlTypeEnum.ใบวางบิล_39;
                }

               
                // The flag from _transFlag is passed as a string together with the global database
                // name.
                string _result = _libStockBalance._process_stock_balance(_myGlobal._databaseName, _itemCodeRepack, _g.g._transFlagGlobal._transFlag(_transControlType).ToString());
                // An empty result string prints nothing. Any other result is written to the
                // console.
                if (_result.Length > 0)
                {
                    System.Console.WriteLine("_run : " + _result);
                }
            }
            catch
            {

            }
        }

        //เรียกคำนวณสินค้า ทันที
        public void _runProcessNow()
        {
            // Exceptions are swallowed here as in _run, so a failure in the doc flow also skips
            // the cost calculation.
            try
            {

                _smlFrameWork _libStockBalance = new _smlFrameWork();

                string _itemCodeRepack = _g.g._getItemRepack(_itemList);
                _docFlow _docFlow = new _docFlow();
                // ทำ flow เอกสาร

              
                _docFlow._processAll(_transControlType, _itemCodeRepack, _docNoList);

                // update datetime เพิ่อ process
              
                _g.g._updateDateTimeForCalc(_transControlType, _itemCodeRepack);


                // When the setting is true, the doc flow and the timestamp update still run, but
                // no cost calculation is done.
                if (_g.g._companyProfile._disable_auto_stock_process == false)
                {
                    //  คำนวณราคาทุน สุดท้าย table stock transaction 
                    string _result = _libStockBalance._process_stock_cost(_myGlobal._databaseName, _itemCodeRepack, 0, "", "");
                    // Output uses the same "_run : " prefix as _run.
                    if (_result.Length > 0)
                    {
                        System.Console.WriteLine("_run : " + _result);
                    }
                }
            }
            catch
            {

            }
        }
    }
}
