namespace _g
{
    /// <summary>Conditions on the stock documents.</summary>
    public static class _icInfoFlag
    {
        /// <summary>
        /// ic_trans_detail rows that move stock: purchases and their notes, partial receipts and
        /// returns, sales and their notes, issues and returns, finished goods, adjustments and
        /// transfers (quantity times calc_flag).
        /// </summary>
        public static string _allFlagQty
        {
            get
            {
                return d.ic_trans_detail._table + "." + d.ic_trans_detail._trans_flag + " in (12,14,16,44,46,48,56,58,60,62,64,66,68,70,72,310,311)";
            }
        }

        /// <summary>
        /// Condition on ic_warehouse (mode 0) or ic_shelf (mode 1) keeping the codes that the user
        /// may use: the comma lists erp_user.ic_wht and erp_user.ic_shelf of MyLib._myGlobal._userCode.
        /// </summary>
        public static string filterPermissionWarehouseShelfQuery(int mode, g._transControlTypeEnum transType)
        {
            string __table = (mode == 0) ? d.ic_warehouse._table : d.ic_shelf._table;
            string __column = (mode == 0) ? "ic_wht" : "ic_shelf";
            return "(',' || replace(coalesce((select " + __column + " from " + d.erp_user._table + " where upper(" + d.erp_user._table + "." + d.erp_user._code + ")='"
                + MyLib._myGlobal._userCode.ToUpper().Replace("'", "''") + "'),''), ' ', '') || ',') like ('%,' || " + __table + ".code || ',%')";
        }
    }
}
