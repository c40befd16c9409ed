/*
 * Holds the names of list and search screens as constants, plus _transTemplate, which picks the
 * list screen for a document type. The type is first turned into its flag by
 * _transFlagGlobal._transFlag. That flag is turned into a _transTypeEnum group by
 * _transTypeGlobal._transTypeByFlag, and the group decides the screen name.
 */
namespace _g
{
    public partial class g
    {
        // Names of the list and search screens (view formats that MyLib's search list loads by
        // name: _loadViewFormat, _setTextboxSearchSceen, _searchDataMasterForm).
        public const string _search_screen_erp_doc_format = "search_erp_doc_format";
        public const string _screen_erp_doc_format = "screen_erp_doc_format";
        public const string _search_screen_gl_chart_of_account = "search_gl_chart_of_account";
        public const string _search_screen_gl_journal_book = "search_gl_journal_book";
        /// <summary>
        /// Constant names and their values do not always follow one pattern: _search_screen_ar
        /// holds search_ar_customer. Callers should therefore use the constant rather than build
        /// the name.
        /// </summary>
        public const string _search_screen_ar = "search_ar_customer";
        public const string _search_screen_ap = "search_ap_supplier";
        public const string _screen_ap_supplier_search = "screen_ap_supplier_search";
        public const string _search_screen_ar_contactor = "search_ar_contactor";
        public const string _search_screen_ap_contactor = "search_ap_contactor";
        public const string _search_screen_ic_inventory = "search_ic_inventory";
        public const string _search_screen_purchase = "search_purchase";
        public const string _search_screen_erp_user = "search_erp_user";
        public const string _search_screen_bank = "search_erp_bank";
        public const string _search_screen_สมุดเงินฝาก = "search_erp_pass_book";
        public const string _search_master_ic_warehouse = "master_ic_warehouse";
        public const string _search_master_ic_shelf = "master_ic_shelf";
        public const string _search_master_ic_shelf_warehouse = "master_ic_shelf_warehouse";
        public const string _search_master_ar_group = "master_ar_group";
        public const string _search_master_ar_area_code = "master_ar_sale_area";
        public const string _search_master_erp_branch_list = "master_erp_branch_list";
        public const string _screen_erp_province = "screen_erp_province";

        /// <summary>The list screen of the documents of a type (rows of ic_trans, filtered by the caller).</summary>
        public static class _transGlobalTemplate
        {
            public static string _transTemplate(_transControlTypeEnum transType)
            {
                // The choice is made on the group, not on the document type itself, so every type
                // whose flag maps to the same group gets the same screen.
                switch (_transTypeGlobal._transTypeByFlag(_transFlagGlobal._transFlag(transType)))
                {
                    case _transTypeEnum.ซื้อ:
                        return "search_ic_trans_purchase";
                    case _transTypeEnum.ขาย:
                        return "search_ic_trans_sale";
                    case _transTypeEnum.เจ้าหนี้:
                        return "search_ic_trans_ap";
                    case _transTypeEnum.ลูกหนี้:
                        return "search_ic_trans_ar";
                    case _transTypeEnum.เงินสดธนาคาร:
                        return "search_ic_trans_cash_bank";
                }
                // Any group without a case falls back to the general search_ic_trans screen.
                return "search_ic_trans";
            }
        }
    }
}
