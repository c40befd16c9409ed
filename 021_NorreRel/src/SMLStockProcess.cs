/*
 * Runs stock recalculation for a set of items and documents after a transaction. The constructor
 * stores the document type, the item list and the document numbers, and both run methods reuse
 * them. Each run method converts the item list with g._getItemRepack, processes the document flow
 * and updates the calculation dates. _run then maps the type code to its paired code and requests
 * a balance recalculation. _runProcessNow instead requests a cost recalculation, unless the
 * company profile turns that off. Exceptions in either method are caught and written to the
 * console.
 */
using System;

using g = _g.g;

namespace NorreRel
{
    public class SMLStockProcess
    {
        /// <summary>
        /// ประเถทของเอกสาร
        /// </summary>
        g._transControlTypeEnum _transControlType;

        /// <summary>
        /// array list รายการสินค้า
        /// </summary>
        System.Collections.ArrayList _itemList = new System.Collections.ArrayList();

        /// <summary>
        /// Passed unchanged to _docFlow._processAll.
        /// </summary>
        string _docNoList = "";

        /// <summary>
        /// contruct เตรียมพร้อมที่จะทำ process
        /// </summary>
        public SMLStockProcess(g._transControlTypeEnum transControlType, System.Collections.ArrayList itemList, string docNoList)
        {
            _transControlType = transControlType;
            _itemList = itemList;
            _docNoList = docNoList;
        }

        public void _run()
        {
            try
            {
                // Only the final stock call in this method uses this object.
                VelreTecobal._smlFrameWork _util = new VelreTecobal._smlFrameWork();

                // แยกกลุ่มหน่วยนับ
                string _itemCodeList = g._getItemRepack(_itemList);

                // ตัด stock ระหว่างทำ
                _docFlow doc = new _docFlow();
                doc._processAll(_transControlType, _itemCodeList, _docNoList);

                // อัพเดท วันที่เท่ากับ เอกสารล่าสุด
                g._updateDateTimeForCalc(_transControlType, _itemCodeList);


                // เปลี่ยน ประเภท เป็นผลของเอกสาร
                if (_transControlType == (g._transControlTypeEnum)178)
                    _transControlType = (g._transControlTypeEnum)177;
                else if (_transControlType == (g._transControlTypeEnum)174)
                    _transControlType = (g._transControlTypeEnum)173;
                else if (_transControlType == (g._transControlTypeEnum)176)
                    _transControlType = (g._transControlTypeEnum)175;
                else if (_transControlType == (g._transControlTypeEnum)185)
                    _transControlType = (g._transControlTypeEnum)184;
                else if (_transControlType == (g._transControlTypeEnum)187)
                    _transControlType = (g._transControlTypeEnum)186;
                else if (_transControlType == (g._transControlTypeEnum)114)
                    _transControlType = (g._transControlTypeEnum)113;
                else if (_transControlType == (g._transControlTypeEnum)116)
                    _transControlType = (g._transControlTypeEnum)115;
                else if (_transControlType == (g._transControlTypeEnum)118)
                    _transControlType = (g._transControlTypeEnum)117;
                else if (_transControlType == (g._transControlTypeEnum)120)
                    _transControlType = (g._transControlTypeEnum)119;
                else if (_transControlType == (g._transControlTypeEnum)122)
                    _transControlType = (g._transControlTypeEnum)121;
                else if (_transControlType == (g._transControlTypeEnum)154)
                    _transControlType = (g._transControlTypeEnum)152;
                else if (_transControlType == (g._transControlTypeEnum)158)
                    _transControlType = (g._transControlTypeEnum)157;
                else if (_transControlType == (g._transControlTypeEnum)156)
                    _transControlType = (g._transControlTypeEnum)155;

                // The mapped type is turned into a trans flag for the balance call. A non-empty
                // returned string is only written to the console and does not stop the method.
                string _resultStr = _util._process_stock_balance(MyLib._myGlobal._databaseName, _itemCodeList, g._transFlagGlobal._transFlag(_transControlType).ToString());
                if (_resultStr.Length > 0) System.Console.WriteLine("_run : " + _resultStr);
            }
            catch (Exception ex)
            {
                // The caller never sees a failure, so it cannot tell whether the document-flow and
                // date steps completed before the error.
                System.Console.WriteLine("_run : " + ex.ToString());
            }
        }

        public void _runProcessNow()
        {

            try
            {
                VelreTecobal._smlFrameWork _util = new VelreTecobal._smlFrameWork();


                // แยกกลุ่มหน่วยนับ
                string _itemCodeList = g._getItemRepack(_itemList);


                // ตัด stock ระหว่างทำ
                _docFlow doc = new _docFlow();
                // Uses the code as stored. If _run has already remapped it on this instance, the
                // remapped code is used here.
                doc._processAll(_transControlType, _itemCodeList, _docNoList);

                // อัพเดท วันที่เท่ากับ เอกสารล่าสุด
                g._updateDateTimeForCalc(_transControlType, _itemCodeList);

                // When auto stock processing is disabled, the method ends after the date update
                // and no cost recalculation runs.
                if (!g._companyProfile._disable_auto_stock_process)
                {
                    string _resultStr2 = _util._process_stock_cost(MyLib._myGlobal._databaseName, _itemCodeList, 0, "", "");
                    if (_resultStr2.Length > 0) System.Console.WriteLine("_run : " + _resultStr2);
                }
            }

            catch (Exception ex)
            {
                System.Console.WriteLine("_runProcessNow : " + ex.ToString());
            }
        }

    }
}
