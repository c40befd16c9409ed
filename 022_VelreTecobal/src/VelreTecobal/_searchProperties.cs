/*
 * Maps a header field of a document screen to the search screen and table that look up its value,
 * plus an optional row filter, returned as an ArrayList the caller reads by position. The
 * four-argument overload forwards with no extra filter. The five-argument one rejects other modes
 * and tables and normalises the field and screen code. It then tests the field against a fixed
 * chain of ic_trans columns, where the first match wins.
 */
using System.Collections;

namespace VelreTecobal
{
    /// <summary>Settings of the search boxes of a document screen.</summary>
    public class _searchProperties
    {
        /// <summary>
        /// The search list of a field of a document header (mode 0, table ic_trans or ""): [0] the
        /// search screen, [1] its table, [2] (when there is one) the filter of its rows. The
        /// document-number fields list the formats of the screen code (erp_doc_format.screen_code);
        /// the partner field lists suppliers for purchase and payable screens, else customers. An
        /// empty list for a field without one.
        /// </summary>
        public ArrayList _setColumnSearch(string fieldName, int mode, string tableName, string screenCode)
        {
            // An empty extraWhere means the approve_code and sale_group lists come back with two
            // entries and no filter.
            return _setColumnSearch(fieldName, mode, tableName, screenCode, "");
        }

        /// <summary>As the 4-argument form; extraWhere filters the user-group lists (approve_code, sale_group).</summary>
        public ArrayList _setColumnSearch(string fieldName, int mode, string tableName, string screenCode, string extraWhere)
        {
            ArrayList __result = new ArrayList();
            // A null or empty table name is accepted like ic_trans; any mode but 0, or any other
            // table, yields the empty list.
            if (mode != 0 || (tableName != null && tableName.Length > 0 && !tableName.Equals(global::_g.d.ic_trans._table)))
            {
                return __result;
            }
            // The field is lower-cased before the ordinal comparisons below, and a null field or
            // screen code becomes empty.
            string __field = (fieldName ?? "").ToLower();
            string __screenCode = (screenCode ?? "").Trim();
            if (__field.Equals(global::_g.d.ic_trans._doc_no) || __field.Equals(global::_g.d.ic_trans._doc_format_code))
            {
                __result.Add(global::_g.g._screen_erp_doc_format);
                __result.Add(global::_g.d.erp_doc_format._table);
                if (__screenCode.Length > 0)
                {
                    // Single quotes are doubled so the code stays inside the SQL literal; with no
                    // screen code the list has only two entries and every format is listed.
                    __result.Add(global::_g.d.erp_doc_format._table + "." + global::_g.d.erp_doc_format._screen_code + "='" + __screenCode.Replace("'", "''") + "'");
                }
            }
            else if (__field.Equals(global::_g.d.ic_trans._cust_code))
            {
                // The screen code is turned into a trans flag and that flag into a side; only the
                // two sides tested below select suppliers, and every other result selects
                // customers.
                global::_g.g._transTypeEnum __side = global::_g.g._transTypeGlobal._transType(global::_g.g._transFlagGlobal._transFlagByScreenCode(__screenCode));
                bool __supplier = (__side == global::_g.g._transTypeEnum.ซื้อ || __side == global::_g.g._transTypeEnum.เจ้าหนี้);
                // Screen and table are chosen by the same flag, so a supplier screen is always
                // paired with ap_supplier and a customer screen with ar_customer.
                __result.Add((__supplier) ? global::_g.g._search_screen_ap : global::_g.g._search_screen_ar);
                __result.Add((__supplier) ? global::_g.d.ap_supplier._table : global::_g.d.ar_customer._table);
            }
            else if (__field.Equals(global::_g.d.ic_trans._ar_code))
            {
                __result.Add(global::_g.g._search_screen_ar);
                __result.Add(global::_g.d.ar_customer._table);
            }
            else if (__field.Equals(global::_g.d.ic_trans._ap_code))
            {
                __result.Add(global::_g.g._search_screen_ap);
                __result.Add(global::_g.d.ap_supplier._table);
            }
            else if (__field.Equals(global::_g.d.ic_trans._sale_code) || __field.Equals(global::_g.d.ic_trans._user_request) || __field.Equals(global::_g.d.ic_trans._user_approve))
            {
                __result.Add(global::_g.g._search_screen_erp_user);
                __result.Add(global::_g.d.erp_user._table);
            }
            else if (__field.Equals(global::_g.d.ic_trans._approve_code) || __field.Equals(global::_g.d.ic_trans._sale_group))
            {
                __result.Add("search_erp_user_group");
                __result.Add(global::_g.d.erp_user_group._table);
                // A blank extraWhere adds no third entry, so callers must check the count before
                // reading index 2.
                if (extraWhere != null && extraWhere.Trim().Length > 0)
                {
                    __result.Add(extraWhere);
                }
            }
            else if (__field.Equals(global::_g.d.ic_trans._wh_from) || __field.Equals(global::_g.d.ic_trans._wh_to))
            {
                __result.Add(global::_g.g._search_master_ic_warehouse);
                __result.Add(global::_g.d.ic_warehouse._table);
            }
            else if (__field.Equals(global::_g.d.ic_trans._location_from) || __field.Equals(global::_g.d.ic_trans._location_to))
            {
                __result.Add(global::_g.g._search_master_ic_shelf);
                __result.Add(global::_g.d.ic_shelf._table);
            }
            else if (__field.Equals(global::_g.d.ic_trans._pass_book_code))
            {
                __result.Add(global::_g.g._search_screen_สมุดเงินฝาก);
                __result.Add(global::_g.d.erp_pass_book._table);
            }
            else if (__field.Equals(global::_g.d.ic_trans._doc_ref))
            {
                // The reference field searches ic_trans itself, with no filter on the referenced
                // document.
                __result.Add("search_ic_trans");
                __result.Add(global::_g.d.ic_trans._table);
            }
            else if (__field.Equals(global::_g.d.ic_trans._contactor))
            {
                __result.Add(global::_g.g._search_screen_ar_contactor);
                __result.Add(global::_g.d.ar_contactor._table);
            }
            // A field that matches no branch reaches here with the list still empty.
            return __result;
        }
    }
}
