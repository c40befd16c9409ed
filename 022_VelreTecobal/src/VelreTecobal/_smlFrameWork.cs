using System;

namespace VelreTecobal
{
    /// <summary>
    /// Stock processes run after documents are saved: the balances and the average cost kept on
    /// ic_inventory, recomputed from the live ic_trans_detail rows of the items given.
    /// </summary>
    public class _smlFrameWork
    {
        /// <summary>
        /// Recomputes ic_inventory.balance_qty (stock in hand, in the standard unit), accrued_in_qty
        /// (on open purchase orders), accrued_out_qty (on open sale orders) and book_out_qty (on open
        /// reservations) of the items (a quoted list, 'A','B'). transFlag is the trans_flag of the
        /// document that caused the run. "" when done, else the error text.
        /// </summary>
        public string _process_stock_balance(string databaseName, string itemCodePack, string transFlag)
        {
            string[] __codes = MyLib._queryParameter._unpackCodes(itemCodePack);
            if (__codes.Length == 0)
            {
                return "";
            }
            string __qty = "coalesce(sum(ic_trans_detail.calc_flag * ic_trans_detail.qty * (case when coalesce(ic_trans_detail.divide_value, 0) = 0 then 1 else ic_trans_detail.stand_value / ic_trans_detail.divide_value end)), 0)";
            string __openQty = "coalesce((select sum(ic_trans_detail.qty * (case when coalesce(ic_trans_detail.divide_value, 0) = 0 then 1 else ic_trans_detail.stand_value / ic_trans_detail.divide_value end)) from ic_trans_detail"
                + " join ic_trans on ic_trans.doc_no = ic_trans_detail.doc_no and ic_trans.trans_flag = ic_trans_detail.trans_flag"
                + " where ic_trans_detail.item_code = ic_inventory.code and ic_trans_detail.last_status = 0 and coalesce(ic_trans.doc_success, 0) = 0 and ic_trans_detail.trans_flag = {0}), 0)";
            string __query = "update ic_inventory set"
                + " balance_qty = (select " + __qty + " from ic_trans_detail where ic_trans_detail.item_code = ic_inventory.code and ic_trans_detail.last_status = 0 and " + global::_g._icInfoFlag._allFlagQty + ")"
                + ", accrued_in_qty = " + string.Format(__openQty, _flag(global::_g.g._transControlTypeEnum.ใบสั่งซื้อ))
                + ", accrued_out_qty = " + string.Format(__openQty, _flag(global::_g.g._transControlTypeEnum.ใบสั่งขาย))
                + ", book_out_qty = " + string.Format(__openQty, _flag(global::_g.g._transControlTypeEnum.ใบสั่งจอง))
                + " where code = any(?)";
            return new MyLib._myFrameWork()._queryByteData(databaseName, __query, new object[] { __codes });
        }

        /// <summary>
        /// Recomputes the average cost of the items (a quoted list, 'A','B'): ic_inventory.average_cost
        /// is the value of the live lines that bring stock in (calc_flag 1, sum_amount_exclude_vat)
        /// over their quantity, and the lines that take stock out get sum_of_cost = quantity times
        /// that cost. "" when done, else the error text.
        /// </summary>
        public string _process_stock_cost(string databaseName, string itemCodePack, int mode, string dateBegin, string dateEnd)
        {
            string[] __codes = MyLib._queryParameter._unpackCodes(itemCodePack);
            if (__codes.Length == 0)
            {
                return "";
            }
            string __standardQty = "(ic_trans_detail.qty * (case when coalesce(ic_trans_detail.divide_value, 0) = 0 then 1 else ic_trans_detail.stand_value / ic_trans_detail.divide_value end))";
            string __inLines = " from ic_trans_detail where ic_trans_detail.item_code = ic_inventory.code and ic_trans_detail.last_status = 0 and ic_trans_detail.calc_flag = 1 and " + global::_g._icInfoFlag._allFlagQty;
            string __result = new MyLib._myFrameWork()._queryByteData(databaseName,
                "update ic_inventory set average_cost = coalesce((select case when sum(" + __standardQty + ") = 0 then null else sum(ic_trans_detail.sum_amount_exclude_vat) / sum(" + __standardQty + ") end" + __inLines + "), average_cost) where code = any(?)",
                new object[] { __codes });
            if (__result.Length > 0)
            {
                return __result;
            }
            return new MyLib._myFrameWork()._queryByteData(databaseName,
                "update ic_trans_detail set sum_of_cost = round(" + __standardQty + " * coalesce((select average_cost from ic_inventory where ic_inventory.code = ic_trans_detail.item_code), 0), 2)"
                + " where ic_trans_detail.item_code = any(?) and ic_trans_detail.last_status = 0 and ic_trans_detail.calc_flag = -1 and " + global::_g._icInfoFlag._allFlagQty,
                new object[] { __codes });
        }

        static string _flag(global::_g.g._transControlTypeEnum transType)
        {
            return global::_g.g._transFlagGlobal._transFlag(transType).ToString();
        }
    }
}
