using System;
using System.Collections.Generic;
using System.Text;
using MyLib;

namespace SMLERPControl
{
    /// <summary>
    /// Stock information queries over the live stock lines (ic_trans_detail rows that move stock).
    /// </summary>
    public class _icInfoProcess
    {
        /// <summary>Which rows a balance query keeps.</summary>
        public enum _stockBalanceType
        {
            /// <summary>Every item, warehouse, shelf and lot that has lines, a zero balance included.</summary>
            ทั้งหมด,
            /// <summary>Only the rows whose balance is not zero.</summary>
            เฉพาะคงเหลือน้อยกว่าจำนวน
        }

        /// <summary>
        /// SQL of the stock balance per item, warehouse, shelf and lot at a date, with the columns
        /// ic_code, ic_name, ic_unit_code, wh_code, shelf_code, lot_number, balance_qty (in the
        /// standard unit) and balance_amount (the balance at the item's cost, by costType).
        /// itemRange holds rows from_code/to_code (an empty to_code is that one code; no rows is
        /// every item); whCodeList and shelfCodeList are comma lists of codes ("" for all);
        /// includeDate counts the lines of the date itself, else only those before it;
        /// extraWhere is a further condition on ic_trans_detail.
        /// </summary>
        public string _stkStockInfoAndBalanceByLotQuery(_g.g._productCostType costType, MyLib._myGrid itemRange, string whCodeList, string shelfCodeList, DateTime date, bool includeDate, _stockBalanceType balanceType, string extraWhere)
        {
            string __detail = _g.d.ic_trans_detail._table + ".";
            // Lines of a purchase note that only change the price (inquiry_type 1) move no quantity.
            string __qty = "sum(" + __detail + _g.d.ic_trans_detail._calc_flag + "*((case when " + __detail + _g.d.ic_trans_detail._trans_flag + " in (14,16) and " + __detail + _g.d.ic_trans_detail._inquiry_type + "=1 then 0 else " + __detail + _g.d.ic_trans_detail._qty + " end)*(case when coalesce(" + __detail + _g.d.ic_trans_detail._divide_value + ",0)=0 then 1 else " + __detail + _g.d.ic_trans_detail._stand_value + "/" + __detail + _g.d.ic_trans_detail._divide_value + " end)))";
            string __cost = "";
            switch (costType)
            {
                case _g.g._productCostType.ค่าเฉลี่ย:
                    __cost = "coalesce(max(" + _g.d.ic_inventory._table + ".average_cost" + "),0)";
                    break;
            }
            StringBuilder __where = new StringBuilder();
            __where.Append(__detail + _g.d.ic_trans_detail._last_status + "=0 and " + _g._icInfoFlag._allFlagQty);
            __where.Append(" and " + __detail + _g.d.ic_trans_detail._doc_date_calc + ((includeDate) ? "<='" : "<'") + _myGlobal._convertDateToQuery(date) + "'");
            List<string> __ranges = new List<string>();
            if (itemRange != null)
            {
                for (int __row = 0; __row < itemRange._rowData.Count; __row++)
                {
                    string __from = itemRange._cellGet(__row, "from_code").ToString().Trim();
                    string __to = itemRange._cellGet(__row, "to_code").ToString().Trim();
                    if (__from.Length == 0 && __to.Length == 0)
                    {
                        continue;
                    }
                    if (__to.Length == 0 || __to.Equals(__from))
                    {
                        __ranges.Add(__detail + _g.d.ic_trans_detail._item_code + "='" + _myGlobal._convertStrToQuery(__from) + "'");
                    }
                    else
                    {
                        __ranges.Add(__detail + _g.d.ic_trans_detail._item_code + " between '" + _myGlobal._convertStrToQuery(__from) + "' and '" + _myGlobal._convertStrToQuery(__to) + "'");
                    }
                }
            }
            if (__ranges.Count > 0)
            {
                __where.Append(" and (" + string.Join(" or ", __ranges.ToArray()) + ")");
            }
            __where.Append(_inList(__detail + _g.d.ic_trans_detail._wh_code, whCodeList));
            __where.Append(_inList(__detail + _g.d.ic_trans_detail._shelf_code, shelfCodeList));
            if (extraWhere != null && extraWhere.Trim().Length > 0)
            {
                __where.Append(" and (" + extraWhere + ")");
            }
            StringBuilder __query = new StringBuilder();
            __query.Append("select " + __detail + _g.d.ic_trans_detail._item_code + " as ic_code");
            __query.Append(",max(" + _g.d.ic_inventory._table + "." + _g.d.ic_inventory._name_1 + ") as ic_name");
            __query.Append(",max(" + _g.d.ic_inventory._table + "." + _g.d.ic_inventory._unit_cost + ") as ic_unit_code");
            __query.Append("," + __detail + _g.d.ic_trans_detail._wh_code + " as wh_code");
            __query.Append("," + __detail + _g.d.ic_trans_detail._shelf_code + " as shelf_code");
            __query.Append("," + __detail + _g.d.ic_trans_detail._lot_number_1 + " as lot_number");
            __query.Append("," + __qty + " as balance_qty");
            __query.Append(",round(" + __qty + "*" + __cost + ",2) as balance_amount");
            __query.Append(" from " + _g.d.ic_trans_detail._table + " left join " + _g.d.ic_inventory._table + " on " + _g.d.ic_inventory._table + "." + _g.d.ic_inventory._code + "=" + __detail + _g.d.ic_trans_detail._item_code);
            __query.Append(" where " + __where.ToString());
            __query.Append(" group by " + __detail + _g.d.ic_trans_detail._item_code + "," + __detail + _g.d.ic_trans_detail._wh_code + "," + __detail + _g.d.ic_trans_detail._shelf_code + "," + __detail + _g.d.ic_trans_detail._lot_number_1);
            if (balanceType == _stockBalanceType.เฉพาะคงเหลือน้อยกว่าจำนวน)
            {
                __query.Append(" having " + __qty + "<>0");
            }
            __query.Append(" order by ic_code,wh_code,shelf_code,lot_number");
            return __query.ToString();
        }

        static string _inList(string field, string codeList)
        {
            if (codeList == null || codeList.Trim().Length == 0)
            {
                return "";
            }
            List<string> __codes = new List<string>();
            foreach (string __code in codeList.Split(','))
            {
                if (__code.Trim().Length > 0)
                {
                    __codes.Add("'" + _myGlobal._convertStrToQuery(__code.Trim()) + "'");
                }
            }
            return (__codes.Count == 0) ? "" : " and " + field + " in (" + string.Join(",", __codes.ToArray()) + ")";
        }
    }
}
