/*
 * Holds the database table and column names as compile-time string constants, one static nested
 * class per table inside d, so that SQL text can be put together from named members instead of
 * literals. Nothing here runs or keeps state. Every member is a const, so the compiler copies each
 * value into the code that reads it. Because DataDefinitions derives from d, d.ic_trans._doc_no
 * and DataDefinitions.ic_trans._doc_no name the same constant. Changing a value means rebuilding
 * every assembly that reads it, since an assembly that was already built keeps the old copied
 * string.
 */
namespace _g
{
    /// <summary>
    /// Table and column names: one nested class per table, _table = the table name, every other
    /// constant = the column name without its leading underscore. The parts build their SQL from
    /// these names unquoted, so PostgreSQL folds them to lower case.
    /// </summary>
    public class d
    {
        /// <summary>
        /// d has no public constructor, so new d() compiles only inside d or inside a class derived
        /// from it, such as DataDefinitions. No constant needs an instance, because const members
        /// are implicitly static and are read through the type name.
        /// </summary>
        protected d()
        {
        }

        /// <summary>
        /// Every nested class here is declared static, so it cannot be created, used as a base or
        /// given instance members. Nested types are inherited members, so
        /// DataDefinitions.ap_ar_resource names this same class.
        /// </summary>
        public static class ap_ar_resource
        {
            /// <summary>
            /// In every class the _table value equals the class name, so a caller can take the
            /// table and its columns from one place. Nothing links a column constant to its own
            /// class's _table, so a query that takes _table from one class and columns from another
            /// still compiles.
            /// </summary>
            public const string _table = "ap_ar_resource";
            /// <summary>
            /// _amount and _balance_amount are separate columns. The string "amount" is also
            /// declared, separately, in other classes such as gl_journal_vat_sale, gl_trans_detail,
            /// ic_resource and ic_trans_detail_allocate.
            /// </summary>
            public const string _amount = "amount";
            public const string _ar_code = "ar_code";
            public const string _ar_name = "ar_name";
            public const string _balance_amount = "balance_amount";
            /// <summary>
            /// _doc_date, _doc_no and _due_date recur under many classes. Each class keeps its own
            /// constant, so a new value here affects only readers of ap_ar_resource, and
            /// ic_trans_detail._due_date keeps its own string.
            /// </summary>
            public const string _doc_date = "doc_date";
            public const string _doc_no = "doc_no";
            public const string _due_date = "due_date";
        }

        /// <summary>
        /// Declares _allocate_code, _department_code, _job_code, _project_code and _side_code, the
        /// same five column names that ic_trans declares. The lists they name by code
        /// (erp_allocate_list, erp_department_list, erp_job_list, erp_project_list, erp_side_list)
        /// each call that column _code.
        /// </summary>
        public static class ap_ar_trans
        {
            public const string _table = "ap_ar_trans";
            public const string _allocate_code = "allocate_code";
            public const string _cust_code = "cust_code";
            public const string _department_code = "department_code";
            public const string _doc_date = "doc_date";
            public const string _doc_format_code = "doc_format_code";
            public const string _doc_no = "doc_no";
            public const string _job_code = "job_code";
            /// <summary>
            /// The same value, "lost_profit_exchange_amount", is declared again under ic_trans. The
            /// two constants are independent, so a change to one does not follow into the other.
            /// </summary>
            public const string _lost_profit_exchange_amount = "lost_profit_exchange_amount";
            public const string _project_code = "project_code";
            public const string _side_code = "side_code";
            /// <summary>
            /// "trans_flag" is declared with the same value in many classes, among them
            /// ap_ar_trans_detail, cb_trans, gl_journal, ic_trans and ic_trans_detail. Each
            /// declaration stands on its own.
            /// </summary>
            public const string _trans_flag = "trans_flag";
        }

        /// <summary>
        /// Shares _cust_code, _doc_date, _doc_no and _trans_flag with ap_ar_trans, and adds
        /// _billing_no, _calc_flag and _trans_type, which ap_ar_trans does not declare.
        /// </summary>
        public static class ap_ar_trans_detail
        {
            public const string _table = "ap_ar_trans_detail";
            public const string _billing_no = "billing_no";
            /// <summary>
            /// _calc_flag has the same value as ic_trans_detail._calc_flag. Code that builds SQL
            /// for one table from the other class's constant still gets the right string, but only
            /// while both values stay equal.
            /// </summary>
            public const string _calc_flag = "calc_flag";
            public const string _cust_code = "cust_code";
            public const string _doc_date = "doc_date";
            public const string _doc_no = "doc_no";
            public const string _trans_flag = "trans_flag";
            public const string _trans_type = "trans_type";
        }

        /// <summary>
        /// Only _ar_ap_type and _cust_code are declared for this table, so these are the only
        /// column names of it that callers can take from this class.
        /// </summary>
        public static class ap_ar_transport_label
        {
            public const string _table = "ap_ar_transport_label";
            /// <summary>
            /// The value puts ar before ap, the reverse of class names such as ap_ar_trans. It must
            /// be used exactly as written, because the prefix order is part of the column name.
            /// </summary>
            public const string _ar_ap_type = "ar_ap_type";
            public const string _cust_code = "cust_code";
        }

        /// <summary>
        /// ap_contactor and ar_contactor each declare a single key column, _ap_code and _ar_code.
        /// The prefix differs, so code written for one table cannot reuse the other's constant.
        /// </summary>
        public static class ap_contactor
        {
            public const string _table = "ap_contactor";
            public const string _ap_code = "ap_code";
        }

        /// <summary>
        /// _status and _ap_status are two distinct columns with values "status" and "ap_status".
        /// Choosing the wrong constant points the query at the other column. ar_customer has the
        /// same pair as _status and _ar_status.
        /// </summary>
        public static class ap_supplier
        {
            public const string _table = "ap_supplier";
            public const string _ap_status = "ap_status";
            public const string _code = "code";
            public const string _name_1 = "name_1";
            public const string _status = "status";
        }

        /// <summary>
        /// The column names do not mirror ar_customer_connected. Here they are _ap_provider and
        /// _ap_web_service, while the ar table uses _ar_provider_code and _ar_webservice_name.
        /// Swapping the prefix alone therefore gives names that neither class declares.
        /// </summary>
        public static class ap_supplier_connected
        {
            public const string _table = "ap_supplier_connected";
            public const string _ap_code = "ap_code";
            public const string _ap_database_name = "ap_database_name";
            public const string _ap_provider = "ap_provider";
            public const string _ap_web_service = "ap_web_service";
            public const string _start_date = "start_date";
            /// <summary>
            /// _use_ar_code is the one column of this class that carries the ar prefix.
            /// ar_customer_connected declares no column with an ap prefix and has nothing matching
            /// _start_date.
            /// </summary>
            public const string _use_ar_code = "use_ar_code";
        }

        /// <summary>
        /// Shares _account_code and _credit_day with ar_customer_detail. The key differs: _ap_code
        /// here, _ar_code there.
        /// </summary>
        public static class ap_supplier_detail
        {
            public const string _table = "ap_supplier_detail";
            public const string _account_code = "account_code";
            public const string _ap_code = "ap_code";
            public const string _credit_day = "credit_day";
        }

        public static class ar_contactor
        {
            public const string _table = "ar_contactor";
            public const string _ar_code = "ar_code";
        }

        /// <summary>
        /// _name_1 and _name_eng_1 are separate columns. _ar_branch_code here is not the same
        /// string as _branch_code in ar_customer_detail, so the two tables name their branch column
        /// differently.
        /// </summary>
        public static class ar_customer
        {
            public const string _table = "ar_customer";
            public const string _address = "address";
            public const string _ar_branch_code = "ar_branch_code";
            public const string _ar_status = "ar_status";
            public const string _code = "code";
            public const string _name_1 = "name_1";
            public const string _name_eng_1 = "name_eng_1";
            public const string _status = "status";
        }

        public static class ar_customer_connected
        {
            public const string _table = "ar_customer_connected";
            public const string _ar_code = "ar_code";
            public const string _ar_database_name = "ar_database_name";
            public const string _ar_provider_code = "ar_provider_code";
            public const string _ar_webservice_name = "ar_webservice_name";
        }

        /// <summary>
        /// _branch_code and _branch_type are also declared, with the same values, under
        /// gl_journal_vat_buy and gl_journal_vat_sale. _tax_id here differs from the _tax_no that
        /// those two classes use.
        /// </summary>
        public static class ar_customer_detail
        {
            public const string _table = "ar_customer_detail";
            public const string _account_code = "account_code";
            public const string _ar_code = "ar_code";
            public const string _branch_code = "branch_code";
            public const string _branch_type = "branch_type";
            public const string _card_id = "card_id";
            public const string _credit_day = "credit_day";
            public const string _credit_status = "credit_status";
            public const string _tax_id = "tax_id";
        }

        /// <summary>
        /// The three account columns are distinct names: "account_code",
        /// "depreciation_account_code" and "depreciation_sum_account_code". Each must be picked by
        /// its full constant.
        /// </summary>
        public static class as_asset
        {
            public const string _table = "as_asset";
            public const string _account_code = "account_code";
            public const string _code = "code";
            public const string _depreciation_account_code = "depreciation_account_code";
            public const string _depreciation_sum_account_code = "depreciation_sum_account_code";
            public const string _name_1 = "name_1";
        }

        /// <summary>
        /// _doc_date, _doc_time and _is_cancel are also declared under ic_trans with the same
        /// values, so the same column names exist on both tables.
        /// </summary>
        public static class as_trans
        {
            public const string _table = "as_trans";
            public const string _doc_date = "doc_date";
            public const string _doc_time = "doc_time";
            public const string _is_cancel = "is_cancel";
        }

        /// <summary>
        /// _price_default has the same value as ic_trans_detail._price_default. _average_cost is
        /// declared only in this class.
        /// </summary>
        public static class as_trans_detail
        {
            public const string _table = "as_trans_detail";
            public const string _average_cost = "average_cost";
            public const string _doc_date = "doc_date";
            public const string _price_default = "price_default";
            public const string _trans_flag = "trans_flag";
        }

        /// <summary>
        /// The account column of this table is "chart_of_account", not the "account_code" that
        /// classes such as erp_wallet_list and erp_credit_type use.
        /// </summary>
        public static class cb_petty_cash
        {
            public const string _table = "cb_petty_cash";
            public const string _chart_of_account = "chart_of_account";
            public const string _code = "code";
            public const string _name_1 = "name_1";
        }

        /// <summary>
        /// Each payment kind has its own amount column, with names like card_amount, cash_amount,
        /// chq_amount, coupon_amount, point_amount and wallet_amount. A total over them has to name
        /// each constant, because none of these constants holds a total of the others.
        /// </summary>
        public static class cb_trans
        {
            public const string _table = "cb_trans";
            public const string _ap_ar_code = "ap_ar_code";
            public const string _branch_code = "branch_code";
            public const string _card_amount = "card_amount";
            public const string _cash_amount = "cash_amount";
            public const string _chq_amount = "chq_amount";
            public const string _coupon_amount = "coupon_amount";
            public const string _deposit_amount = "deposit_amount";
            public const string _discount_amount = "discount_amount";
            public const string _doc_date = "doc_date";
            public const string _doc_format_code = "doc_format_code";
            public const string _doc_no = "doc_no";
            /// <summary>
            /// _money_change and _pay_cash_amount are separate columns from _cash_amount, so
            /// reading one of them does not give the value of another.
            /// </summary>
            public const string _money_change = "money_change";
            public const string _pay_cash_amount = "pay_cash_amount";
            public const string _petty_cash_amount = "petty_cash_amount";
            public const string _point_amount = "point_amount";
            public const string _point_qty = "point_qty";
            public const string _total_amount_pay = "total_amount_pay";
            public const string _total_expense_other = "total_expense_other";
            public const string _total_income_amount = "total_income_amount";
            public const string _total_income_other = "total_income_other";
            public const string _total_other_currency = "total_other_currency";
            public const string _total_other_currency_charge = "total_other_currency_charge";
            /// <summary>
            /// The value "tranfer_amount" is a different string from
            /// ic_trans_detail._transfer_amount. Each constant matches only its own class and
            /// cannot stand in for the other.
            /// </summary>
            public const string _tranfer_amount = "tranfer_amount";
            public const string _trans_flag = "trans_flag";
            public const string _wallet_amount = "wallet_amount";
        }

        /// <summary>
        /// cb_trans_detail declares _ap_ar_code and _trans_flag with the same values as cb_trans,
        /// and _doc_date_ref where cb_trans has _doc_date.
        /// </summary>
        public static class cb_trans_detail
        {
            public const string _table = "cb_trans_detail";
            public const string _amount = "amount";
            public const string _ap_ar_code = "ap_ar_code";
            /// <summary>
            /// _charge here is a different column name from erp_credit_type._charge_rate.
            /// </summary>
            public const string _charge = "charge";
            public const string _credit_card_type = "credit_card_type";
            public const string _doc_date_ref = "doc_date_ref";
            public const string _doc_no = "doc_no";
            public const string _doc_type = "doc_type";
            public const string _no_approved = "no_approved";
            public const string _pass_book_code = "pass_book_code";
            public const string _remark = "remark";
            /// <summary>
            /// _sum_amount and _sum_amount_2 also appear, with the same values, under
            /// ic_trans_detail. The suffixed name is its own column, not an alias.
            /// </summary>
            public const string _sum_amount = "sum_amount";
            public const string _sum_amount_2 = "sum_amount_2";
            public const string _trans_flag = "trans_flag";
            public const string _trans_number = "trans_number";
        }

        /// <summary>
        /// Names the year column "period_year", while gl_journal and its detail classes call theirs
        /// "account_year". _period_number has the same value in both.
        /// </summary>
        public static class erp_account_period
        {
            public const string _table = "erp_account_period";
            public const string _period_number = "period_number";
            public const string _period_year = "period_year";
        }

        /// <summary>
        /// Has the same two columns, _code and _name_1, as erp_department_list, erp_job_list,
        /// erp_project_list and erp_side_list, so code that reads one list can use the same column
        /// strings for the others.
        /// </summary>
        public static class erp_allocate_list
        {
            public const string _table = "erp_allocate_list";
            public const string _code = "code";
            public const string _name_1 = "name_1";
        }

        /// <summary>
        /// _chq_income_account_code is the only account column declared for this table.
        /// </summary>
        public static class erp_bank
        {
            public const string _table = "erp_bank";
            public const string _chq_income_account_code = "chq_income_account_code";
            public const string _code = "code";
            public const string _name_1 = "name_1";
        }

        /// <summary>
        /// Declares _address_1 and _code but no name column, unlike most erp_ lists here, which
        /// declare _name_1.
        /// </summary>
        public static class erp_branch_list
        {
            public const string _table = "erp_branch_list";
            public const string _address_1 = "address_1";
            public const string _code = "code";
        }

        /// <summary>
        /// _charge_rate and _account_code sit beside the usual _code and _name_1.
        /// cb_trans_detail._credit_card_type is a separate name in another table.
        /// </summary>
        public static class erp_credit_type
        {
            public const string _table = "erp_credit_type";
            public const string _account_code = "account_code";
            public const string _charge_rate = "charge_rate";
            public const string _code = "code";
            public const string _name_1 = "name_1";
        }

        public static class erp_department_list
        {
            public const string _table = "erp_department_list";
            public const string _code = "code";
            public const string _name_1 = "name_1";
        }

        /// <summary>
        /// _code, _format and _doc_running sit beside the gl columns _gl_book and _gl_description.
        /// _screen_code is also declared under logs, and _vat_type under ic_trans, ic_trans_detail
        /// and gl_journal_vat_buy.
        /// </summary>
        public static class erp_doc_format
        {
            public const string _table = "erp_doc_format";
            public const string _code = "code";
            public const string _doc_running = "doc_running";
            public const string _format = "format";
            public const string _gl_book = "gl_book";
            public const string _gl_description = "gl_description";
            public const string _name_1 = "name_1";
            public const string _screen_code = "screen_code";
            public const string _tax_format = "tax_format";
            public const string _vat_type = "vat_type";
        }

        /// <summary>
        /// This table names its document column "doc_code", not "doc_format_code". gl_journal
        /// declares both, so the two strings must be kept apart.
        /// </summary>
        public static class erp_doc_format_gl
        {
            public const string _table = "erp_doc_format_gl";
            public const string _account_code_credit = "account_code_credit";
            public const string _account_code_debit = "account_code_debit";
            public const string _account_name = "account_name";
            /// <summary>
            /// _condition_case and _condition_number are two columns. A row is picked by both
            /// together with _doc_code only if the query names all three, because the constants
            /// carry no rule.
            /// </summary>
            public const string _condition_case = "condition_case";
            public const string _condition_number = "condition_number";
            public const string _doc_code = "doc_code";
            public const string _line_number = "line_number";
        }

        /// <summary>
        /// ic_trans declares a _doc_group column, which is a different name from this table's
        /// _code.
        /// </summary>
        public static class erp_doc_group
        {
            public const string _table = "erp_doc_group";
            public const string _code = "code";
            public const string _name_1 = "name_1";
        }

        /// <summary>
        /// Has the same column set as erp_income_list: _code, _gl_account_code and _name_1.
        /// </summary>
        public static class erp_expenses_list
        {
            public const string _table = "erp_expenses_list";
            public const string _code = "code";
            public const string _gl_account_code = "gl_account_code";
            public const string _name_1 = "name_1";
        }

        public static class erp_income_list
        {
            public const string _table = "erp_income_list";
            public const string _code = "code";
            public const string _gl_account_code = "gl_account_code";
            public const string _name_1 = "name_1";
        }

        /// <summary>
        /// Same two-column shape as erp_allocate_list. Its _code has the same value as every other
        /// class's _code, so only the table name tells them apart.
        /// </summary>
        public static class erp_job_list
        {
            public const string _table = "erp_job_list";
            public const string _code = "code";
            public const string _name_1 = "name_1";
        }

        /// <summary>
        /// _account_code_1 and _account_code_2 are separate columns. _pass_book_code under ic_trans
        /// and cb_trans_detail is a different string from this table's _code.
        /// </summary>
        public static class erp_pass_book
        {
            public const string _table = "erp_pass_book";
            public const string _account_code_1 = "account_code_1";
            public const string _account_code_2 = "account_code_2";
            public const string _code = "code";
            public const string _name_1 = "name_1";
        }

        public static class erp_project_list
        {
            public const string _table = "erp_project_list";
            public const string _code = "code";
            public const string _name_1 = "name_1";
        }

        /// <summary>
        /// Same _code and _name_1 pair as the other erp_ lists. gl_journal_side_list copies both
        /// into _side_code and _side_name.
        /// </summary>
        public static class erp_side_list
        {
            public const string _table = "erp_side_list";
            public const string _code = "code";
            public const string _name_1 = "name_1";
        }

        /// <summary>
        /// _is_login_user is the only flag column declared for this table. Its _code and _name_1
        /// match the erp_ list pattern.
        /// </summary>
        public static class erp_user
        {
            public const string _table = "erp_user";
            public const string _code = "code";
            public const string _is_login_user = "is_login_user";
            public const string _name_1 = "name_1";
        }

        /// <summary>
        /// _is_pr_approve and _is_price_list_approve are separate flags. Testing one says nothing
        /// about the other.
        /// </summary>
        public static class erp_user_group
        {
            public const string _table = "erp_user_group";
            public const string _code = "code";
            public const string _is_pr_approve = "is_pr_approve";
            public const string _is_price_list_approve = "is_price_list_approve";
            public const string _name_1 = "name_1";
        }

        /// <summary>
        /// _account_code here matches the string used by erp_credit_type and as_asset. cb_trans
        /// keeps a separate _wallet_amount column.
        /// </summary>
        public static class erp_wallet_list
        {
            public const string _table = "erp_wallet_list";
            public const string _account_code = "account_code";
            public const string _code = "code";
            public const string _name_1 = "name_1";
        }

        /// <summary>
        /// _create_datetime, _creator_code, _last_editor_code and _lastedit_datetime also appear
        /// under gl_journal_summary and ic_trans. The datetime name has no underscore after "last"
        /// while the editor name does, so each must be used exactly as written.
        /// </summary>
        public static class gl_account_close
        {
            public const string _table = "gl_account_close";
            /// <summary>
            /// _account_month, _account_period and _account_year are three columns.
            /// gl_journal_summary declares the same three strings.
            /// </summary>
            public const string _account_month = "account_month";
            public const string _account_period = "account_period";
            public const string _account_year = "account_year";
            public const string _create_datetime = "create_datetime";
            public const string _creator_code = "creator_code";
            public const string _doc_date = "doc_date";
            public const string _doc_format_code = "doc_format_code";
            public const string _doc_no = "doc_no";
            public const string _doc_time = "doc_time";
            public const string _entry_compound = "entry_compound";
            public const string _entry_normal = "entry_normal";
            public const string _from_date = "from_date";
            public const string _gl_entry_type = "gl_entry_type";
            public const string _last_editor_code = "last_editor_code";
            public const string _lastedit_datetime = "lastedit_datetime";
            public const string _product_balance_amount = "product_balance_amount";
            public const string _product_next_amount = "product_next_amount";
            public const string _purchase_amount = "purchase_amount";
            public const string _sale_cost = "sale_cost";
            public const string _sale_cost_account = "sale_cost_account";
            public const string _to_date = "to_date";
        }

        /// <summary>
        /// Shares _doc_date, _doc_format_code, _doc_no and _doc_time with gl_account_close, and
        /// adds per-account columns such as _amount and _amount_2.
        /// </summary>
        public static class gl_account_close_detail
        {
            public const string _table = "gl_account_close_detail";
            public const string _account_code = "account_code";
            public const string _account_name = "account_name";
            public const string _account_type = "account_type";
            public const string _amount = "amount";
            public const string _amount_2 = "amount_2";
            /// <summary>
            /// "balance_mode" is also declared under gl_chart_of_account and
            /// gl_journal_summary_detail.
            /// </summary>
            public const string _balance_mode = "balance_mode";
            public const string _doc_date = "doc_date";
            public const string _doc_format_code = "doc_format_code";
            public const string _doc_no = "doc_no";
            public const string _doc_time = "doc_time";
            /// <summary>
            /// _ref_doc_type has the same value as ic_qc_lab._ref_doc_type.
            /// </summary>
            public const string _ref_doc_type = "ref_doc_type";
        }

        /// <summary>
        /// _account_group, _account_type and _balance_mode sit beside _code and _name_1.
        /// gl_account_close_detail also declares _account_type with the same value.
        /// </summary>
        public static class gl_chart_of_account
        {
            public const string _table = "gl_chart_of_account";
            public const string _account_group = "account_group";
            public const string _account_type = "account_type";
            public const string _balance_mode = "balance_mode";
            public const string _code = "code";
            public const string _name_1 = "name_1";
        }

        /// <summary>
        /// The name columns here are "name1" and "name2", without the underscore that _name_1
        /// carries elsewhere, so the strings are not interchangeable with ic_discount_group._name_1
        /// and _name_2.
        /// </summary>
        public static class gl_design_report
        {
            public const string _table = "gl_design_report";
            public const string _code = "code";
            public const string _data = "data";
            public const string _name1 = "name1";
            public const string _name2 = "name2";
        }

        /// <summary>
        /// Declares both _account_period and _period_number, and both _account_year and _book_code,
        /// which also appear under gl_journal_detail.
        /// </summary>
        public static class gl_journal
        {
            public const string _table = "gl_journal";
            /// <summary>
            /// _account_period and _period_number are separate columns. A query that filters on one
            /// leaves the other unconstrained.
            /// </summary>
            public const string _account_period = "account_period";
            public const string _account_year = "account_year";
            public const string _book_code = "book_code";
            public const string _branch_code = "branch_code";
            public const string _credit = "credit";
            public const string _debit = "debit";
            public const string _description = "description";
            /// <summary>
            /// _doc_code and _doc_format_code are both declared, so the table has two document-code
            /// columns with different names.
            /// </summary>
            public const string _doc_code = "doc_code";
            public const string _doc_date = "doc_date";
            public const string _doc_format_code = "doc_format_code";
            public const string _doc_no = "doc_no";
            public const string _journal_type = "journal_type";
            public const string _period_number = "period_number";
            /// <summary>
            /// _trans_direct is declared only in this class. _journal_type also appears in the
            /// detail and list classes below.
            /// </summary>
            public const string _trans_direct = "trans_direct";
            public const string _trans_flag = "trans_flag";
        }

        /// <summary>
        /// The five gl_journal_*_list classes share account_code, account_name, account_year,
        /// allocate_amount, allocate_persent, book_code, doc_date, doc_no, journal_type,
        /// line_number, line_number_detail, period_number and trans_flag. Each differs only in its
        /// own code and name pair.
        /// </summary>
        public static class gl_journal_allocate_list
        {
            public const string _table = "gl_journal_allocate_list";
            public const string _account_code = "account_code";
            public const string _account_name = "account_name";
            public const string _account_year = "account_year";
            public const string _allocate_amount = "allocate_amount";
            public const string _allocate_code = "allocate_code";
            public const string _allocate_name = "allocate_name";
            /// <summary>
            /// "allocate_persent" is declared with this exact value in all five gl_journal_*_list
            /// classes. A query on any of them must use the string as written.
            /// </summary>
            public const string _allocate_persent = "allocate_persent";
            public const string _book_code = "book_code";
            public const string _doc_date = "doc_date";
            public const string _doc_no = "doc_no";
            public const string _journal_type = "journal_type";
            public const string _line_number = "line_number";
            /// <summary>
            /// _line_number and _line_number_detail are two columns. A row in these lists needs
            /// both to be named if a query is to pick it out.
            /// </summary>
            public const string _line_number_detail = "line_number_detail";
            public const string _period_number = "period_number";
            public const string _trans_flag = "trans_flag";
        }

        /// <summary>
        /// Declares only _code. The journal classes refer to a book through their own _book_code
        /// column, which is a different string.
        /// </summary>
        public static class gl_journal_book
        {
            public const string _table = "gl_journal_book";
            public const string _code = "code";
        }

        /// <summary>
        /// Its own columns are _department_code and _department_name, yet it still names its amount
        /// and share columns _allocate_amount and _allocate_persent, with the same values as
        /// gl_journal_allocate_list.
        /// </summary>
        public static class gl_journal_depart_list
        {
            public const string _table = "gl_journal_depart_list";
            public const string _account_code = "account_code";
            public const string _account_name = "account_name";
            public const string _account_year = "account_year";
            public const string _allocate_amount = "allocate_amount";
            public const string _allocate_persent = "allocate_persent";
            public const string _book_code = "book_code";
            public const string _department_code = "department_code";
            public const string _department_name = "department_name";
            public const string _doc_date = "doc_date";
            public const string _doc_no = "doc_no";
            public const string _journal_type = "journal_type";
            public const string _line_number = "line_number";
            public const string _line_number_detail = "line_number_detail";
            public const string _period_number = "period_number";
            public const string _trans_flag = "trans_flag";
        }

        /// <summary>
        /// Shares _book_code, _journal_type, _period_number and _trans_flag with gl_journal, and
        /// adds per-line columns such as _line_number and _account_code.
        /// </summary>
        public static class gl_journal_detail
        {
            public const string _table = "gl_journal_detail";
            public const string _account_code = "account_code";
            public const string _account_name = "account_name";
            public const string _account_year = "account_year";
            public const string _book_code = "book_code";
            public const string _branch_code = "branch_code";
            public const string _credit = "credit";
            public const string _debit = "debit";
            /// <summary>
            /// _debit_or_credit is a separate column from _debit and _credit. A value read from one
            /// does not update or come from the others.
            /// </summary>
            public const string _debit_or_credit = "debit_or_credit";
            public const string _description = "description";
            public const string _doc_date = "doc_date";
            public const string _doc_no = "doc_no";
            /// <summary>
            /// "is_pass" is also declared under gl_resource.
            /// </summary>
            public const string _is_pass = "is_pass";
            public const string _journal_type = "journal_type";
            public const string _line_number = "line_number";
            public const string _period_number = "period_number";
            public const string _trans_flag = "trans_flag";
        }

        /// <summary>
        /// Same shared column set as gl_journal_allocate_list, with _job_code and _job_name in
        /// place of the allocate pair.
        /// </summary>
        public static class gl_journal_job_list
        {
            public const string _table = "gl_journal_job_list";
            public const string _account_code = "account_code";
            public const string _account_name = "account_name";
            public const string _account_year = "account_year";
            public const string _allocate_amount = "allocate_amount";
            public const string _allocate_persent = "allocate_persent";
            public const string _book_code = "book_code";
            public const string _doc_date = "doc_date";
            public const string _doc_no = "doc_no";
            public const string _job_code = "job_code";
            public const string _job_name = "job_name";
            public const string _journal_type = "journal_type";
            public const string _line_number = "line_number";
            public const string _line_number_detail = "line_number_detail";
            public const string _period_number = "period_number";
            public const string _trans_flag = "trans_flag";
        }

        /// <summary>
        /// Same shared column set, with _project_code and _project_name.
        /// </summary>
        public static class gl_journal_project_list
        {
            public const string _table = "gl_journal_project_list";
            public const string _account_code = "account_code";
            public const string _account_name = "account_name";
            public const string _account_year = "account_year";
            public const string _allocate_amount = "allocate_amount";
            public const string _allocate_persent = "allocate_persent";
            public const string _book_code = "book_code";
            public const string _doc_date = "doc_date";
            public const string _doc_no = "doc_no";
            public const string _journal_type = "journal_type";
            public const string _line_number = "line_number";
            public const string _line_number_detail = "line_number_detail";
            public const string _period_number = "period_number";
            public const string _project_code = "project_code";
            public const string _project_name = "project_name";
            public const string _trans_flag = "trans_flag";
        }

        /// <summary>
        /// Same shared column set, with _side_code and _side_name.
        /// </summary>
        public static class gl_journal_side_list
        {
            public const string _table = "gl_journal_side_list";
            public const string _account_code = "account_code";
            public const string _account_name = "account_name";
            public const string _account_year = "account_year";
            public const string _allocate_amount = "allocate_amount";
            public const string _allocate_persent = "allocate_persent";
            public const string _book_code = "book_code";
            public const string _doc_date = "doc_date";
            public const string _doc_no = "doc_no";
            public const string _journal_type = "journal_type";
            public const string _line_number = "line_number";
            public const string _line_number_detail = "line_number_detail";
            public const string _period_number = "period_number";
            public const string _side_code = "side_code";
            public const string _side_name = "side_name";
            public const string _trans_flag = "trans_flag";
        }

        /// <summary>
        /// Has _from_date and _to_date, and also _process_from_date and _process_to_date. These are
        /// four separate columns, so a date filter has to choose which pair it means.
        /// </summary>
        public static class gl_journal_summary
        {
            public const string _table = "gl_journal_summary";
            public const string _account_month = "account_month";
            public const string _account_period = "account_period";
            public const string _account_year = "account_year";
            public const string _book_code = "book_code";
            public const string _branch_code = "branch_code";
            public const string _close_account_code = "close_account_code";
            public const string _close_account_type = "close_account_type";
            public const string _close_all_balance = "close_all_balance";
            public const string _create_datetime = "create_datetime";
            public const string _creator_code = "creator_code";
            public const string _doc_date = "doc_date";
            public const string _doc_format_code = "doc_format_code";
            public const string _doc_no = "doc_no";
            public const string _doc_type = "doc_type";
            /// <summary>
            /// _doc_type, _doc_type_balance and _doc_type_summary are three columns, not one column
            /// with variants.
            /// </summary>
            public const string _doc_type_balance = "doc_type_balance";
            public const string _doc_type_summary = "doc_type_summary";
            public const string _from_date = "from_date";
            public const string _last_editor_code = "last_editor_code";
            public const string _lastedit_datetime = "lastedit_datetime";
            public const string _process_from_date = "process_from_date";
            public const string _process_to_date = "process_to_date";
            public const string _product_final_balance = "product_final_balance";
            public const string _remark = "remark";
            public const string _to_date = "to_date";
            public const string _total_credit = "total_credit";
            public const string _total_debit = "total_debit";
        }

        /// <summary>
        /// Declares debit and credit columns in several groups: adjust, balance, plain amount and
        /// total.
        /// </summary>
        public static class gl_journal_summary_detail
        {
            public const string _table = "gl_journal_summary_detail";
            public const string _account_code = "account_code";
            public const string _account_name = "account_name";
            public const string _adjust_credit = "adjust_credit";
            public const string _adjust_debit = "adjust_debit";
            public const string _adjust_summary = "adjust_summary";
            public const string _balance_credit = "balance_credit";
            public const string _balance_debit = "balance_debit";
            public const string _balance_mode = "balance_mode";
            /// <summary>
            /// "balance_summery" and "period_summery" end in summery, while "adjust_summary" and
            /// "total_summary" end in summary. Each constant matches its own value, so names cannot
            /// be built by a common suffix.
            /// </summary>
            public const string _balance_summery = "balance_summery";
            public const string _credit_amount = "credit_amount";
            public const string _debit_amount = "debit_amount";
            public const string _doc_date = "doc_date";
            public const string _doc_no = "doc_no";
            public const string _period_summery = "period_summery";
            public const string _total_credit = "total_credit";
            public const string _total_debit = "total_debit";
            public const string _total_summary = "total_summary";
        }

        /// <summary>
        /// Shares _branch_code, _branch_type and _tax_no with gl_journal_vat_sale, but its document
        /// column is _vat_doc_no, not _doc_no.
        /// </summary>
        public static class gl_journal_vat_buy
        {
            public const string _table = "gl_journal_vat_buy";
            public const string _ap_code = "ap_code";
            public const string _ap_name = "ap_name";
            public const string _branch_code = "branch_code";
            public const string _branch_type = "branch_type";
            public const string _tax_no = "tax_no";
            public const string _trans_flag = "trans_flag";
            public const string _vat_calc = "vat_calc";
            public const string _vat_doc_no = "vat_doc_no";
            /// <summary>
            /// _vat_effective_period and _vat_effective_year are separate columns from _vat_type
            /// and _vat_calc.
            /// </summary>
            public const string _vat_effective_period = "vat_effective_period";
            public const string _vat_effective_year = "vat_effective_year";
            public const string _vat_type = "vat_type";
        }

        /// <summary>
        /// _amount and _base_caltax_amount are separate columns. _vat_date and _vat_number are
        /// declared only in this class.
        /// </summary>
        public static class gl_journal_vat_sale
        {
            public const string _table = "gl_journal_vat_sale";
            public const string _amount = "amount";
            public const string _base_caltax_amount = "base_caltax_amount";
            public const string _branch_code = "branch_code";
            public const string _branch_type = "branch_type";
            public const string _doc_date = "doc_date";
            public const string _doc_no = "doc_no";
            public const string _tax_no = "tax_no";
            public const string _vat_date = "vat_date";
            public const string _vat_number = "vat_number";
        }

        /// <summary>
        /// Declares range pairs _account_code_begin/_end, _date_begin/_end and _doc_begin/_end, the
        /// select flags, and one column per period.
        /// </summary>
        public static class gl_resource
        {
            public const string _table = "gl_resource";
            public const string _account_code = "account_code";
            public const string _account_code_begin = "account_code_begin";
            public const string _account_code_end = "account_code_end";
            public const string _account_name = "account_name";
            public const string _account_year = "account_year";
            public const string _all_data_check = "all_data_check";
            public const string _book_code = "book_code";
            public const string _date_begin = "date_begin";
            public const string _date_end = "date_end";
            public const string _debit_credit = "debit_credit";
            public const string _doc_begin = "doc_begin";
            public const string _doc_end = "doc_end";
            public const string _is_pass = "is_pass";
            public const string _period = "period";
            public const string _period_1 = "period_1";
            /// <summary>
            /// The period constants are declared in string order (1, 10, 11, 12, 2, and so on), not
            /// numeric order. A loop that builds "period_" plus 1 to 12 produces the same set of
            /// strings.
            /// </summary>
            public const string _period_10 = "period_10";
            public const string _period_11 = "period_11";
            public const string _period_12 = "period_12";
            public const string _period_2 = "period_2";
            public const string _period_3 = "period_3";
            public const string _period_4 = "period_4";
            public const string _period_5 = "period_5";
            public const string _period_6 = "period_6";
            public const string _period_7 = "period_7";
            public const string _period_8 = "period_8";
            public const string _period_9 = "period_9";
            /// <summary>
            /// _select_account_adj, _select_account_balance and _select_all_account are three
            /// columns. Setting one does not change the others.
            /// </summary>
            public const string _select_account_adj = "select_account_adj";
            public const string _select_account_balance = "select_account_balance";
            public const string _select_all_account = "select_all_account";
        }

        /// <summary>
        /// The class name and the _table value are the same string letter for letter, so any SQL or
        /// lookup that names this table must use that exact spelling.
        /// </summary>
        public static class gl_summary_close_account_detaiil
        {
            public const string _table = "gl_summary_close_account_detaiil";
            public const string _account_code = "account_code";
            public const string _account_name = "account_name";
            public const string _doc_no = "doc_no";
        }

        /// <summary>
        /// Only _from_date and _to_date are declared for this table.
        /// </summary>
        public static class gl_trans
        {
            public const string _table = "gl_trans";
            public const string _from_date = "from_date";
            public const string _to_date = "to_date";
        }

        /// <summary>
        /// _account_code, _account_name and _amount are the only columns declared. The same strings
        /// appear in many gl_ classes.
        /// </summary>
        public static class gl_trans_detail
        {
            public const string _table = "gl_trans_detail";
            public const string _account_code = "account_code";
            public const string _account_name = "account_name";
            public const string _amount = "amount";
        }

        /// <summary>
        /// _name_1 and _name_2 carry underscores, unlike gl_design_report. ic_trans_discount_group
        /// refers to a group through _discount_group_code, a different string from this class's
        /// _code.
        /// </summary>
        public static class ic_discount_group
        {
            public const string _table = "ic_discount_group";
            public const string _code = "code";
            public const string _name_1 = "name_1";
            public const string _name_2 = "name_2";
        }

        /// <summary>
        /// _account_code_1 to _account_code_4 are four separate columns. _item_type and _tax_type
        /// have the same values as in ic_trans_detail.
        /// </summary>
        public static class ic_inventory
        {
            public const string _table = "ic_inventory";
            public const string _account_code_1 = "account_code_1";
            public const string _account_code_2 = "account_code_2";
            public const string _account_code_3 = "account_code_3";
            public const string _account_code_4 = "account_code_4";
            public const string _code = "code";
            public const string _cost_type = "cost_type";
            public const string _drink_type = "drink_type";
            public const string _ic_serial_no = "ic_serial_no";
            public const string _item_type = "item_type";
            public const string _name_1 = "name_1";
            public const string _qc_product_retest_day = "qc_product_retest_day";
            public const string _tax_type = "tax_type";
            public const string _unit_cost = "unit_cost";
            public const string _unit_type = "unit_type";
        }

        /// <summary>
        /// This table names its item column "ic_code", while ic_trans_detail and the QC classes use
        /// "item_code". The two strings are not interchangeable.
        /// </summary>
        public static class ic_inventory_barcode
        {
            public const string _table = "ic_inventory_barcode";
            public const string _barcode = "barcode";
            public const string _hidden_text = "hidden_text";
            public const string _ic_code = "ic_code";
            public const string _unit_code = "unit_code";
        }

        /// <summary>
        /// _discount_type is the only column declared for this table.
        /// </summary>
        public static class ic_inventory_barcode_price
        {
            public const string _table = "ic_inventory_barcode_price";
            public const string _discount_type = "discount_type";
        }

        /// <summary>
        /// _start_sale_shelf and _start_sale_wh are two columns, keyed here by _ic_code.
        /// </summary>
        public static class ic_inventory_detail
        {
            public const string _table = "ic_inventory_detail";
            public const string _ic_code = "ic_code";
            public const string _start_sale_shelf = "start_sale_shelf";
            public const string _start_sale_wh = "start_sale_wh";
        }

        /// <summary>
        /// Declares only _from_date and _to_date, the same two strings as
        /// ic_inventory_purchase_price, gl_trans and resource_report.
        /// </summary>
        public static class ic_inventory_price
        {
            public const string _table = "ic_inventory_price";
            public const string _from_date = "from_date";
            public const string _to_date = "to_date";
        }

        /// <summary>
        /// _price_0 to _price_9 are ten columns with the same values as the price_0 to price_9
        /// constants in ic_price_adjust_detail.
        /// </summary>
        public static class ic_inventory_price_formula
        {
            public const string _table = "ic_inventory_price_formula";
            public const string _ic_code = "ic_code";
            public const string _price_0 = "price_0";
            public const string _price_1 = "price_1";
            public const string _price_2 = "price_2";
            public const string _price_3 = "price_3";
            public const string _price_4 = "price_4";
            public const string _price_5 = "price_5";
            public const string _price_6 = "price_6";
            public const string _price_7 = "price_7";
            public const string _price_8 = "price_8";
            public const string _price_9 = "price_9";
            public const string _sale_type = "sale_type";
            public const string _tax_type = "tax_type";
            public const string _unit_code = "unit_code";
        }

        public static class ic_inventory_purchase_price
        {
            public const string _table = "ic_inventory_purchase_price";
            public const string _from_date = "from_date";
            public const string _to_date = "to_date";
        }

        /// <summary>
        /// Most price columns have a new_ counterpart: price_0 to price_9, barcode_price_1 to 4,
        /// barcode_member_price_1 to 4, price_exclude_vat and price_include_vat.
        /// </summary>
        public static class ic_price_adjust_detail
        {
            public const string _table = "ic_price_adjust_detail";
            public const string _barcode_member_price_1 = "barcode_member_price_1";
            public const string _barcode_member_price_2 = "barcode_member_price_2";
            public const string _barcode_member_price_3 = "barcode_member_price_3";
            public const string _barcode_member_price_4 = "barcode_member_price_4";
            public const string _barcode_price_1 = "barcode_price_1";
            public const string _barcode_price_2 = "barcode_price_2";
            public const string _barcode_price_3 = "barcode_price_3";
            public const string _barcode_price_4 = "barcode_price_4";
            public const string _ic_code = "ic_code";
            public const string _ic_name = "ic_name";
            public const string _new_barcode_member_price_1 = "new_barcode_member_price_1";
            public const string _new_barcode_member_price_2 = "new_barcode_member_price_2";
            public const string _new_barcode_member_price_3 = "new_barcode_member_price_3";
            public const string _new_barcode_member_price_4 = "new_barcode_member_price_4";
            public const string _new_barcode_price_1 = "new_barcode_price_1";
            public const string _new_barcode_price_2 = "new_barcode_price_2";
            public const string _new_barcode_price_3 = "new_barcode_price_3";
            public const string _new_barcode_price_4 = "new_barcode_price_4";
            /// <summary>
            /// _new_price has no plain "price" column beside it in this class. The price_* columns
            /// without a new_ twin include _price_formula, _price_mode, _price_standard and
            /// _price_group_1 to _price_group_4.
            /// </summary>
            public const string _new_price = "new_price";
            public const string _new_price_0 = "new_price_0";
            public const string _new_price_1 = "new_price_1";
            public const string _new_price_2 = "new_price_2";
            public const string _new_price_3 = "new_price_3";
            public const string _new_price_4 = "new_price_4";
            public const string _new_price_5 = "new_price_5";
            public const string _new_price_6 = "new_price_6";
            public const string _new_price_7 = "new_price_7";
            public const string _new_price_8 = "new_price_8";
            public const string _new_price_9 = "new_price_9";
            public const string _new_price_exclude_vat = "new_price_exclude_vat";
            public const string _new_price_include_vat = "new_price_include_vat";
            public const string _price_0 = "price_0";
            public const string _price_1 = "price_1";
            public const string _price_2 = "price_2";
            public const string _price_3 = "price_3";
            public const string _price_4 = "price_4";
            public const string _price_5 = "price_5";
            public const string _price_6 = "price_6";
            public const string _price_7 = "price_7";
            public const string _price_8 = "price_8";
            public const string _price_9 = "price_9";
            public const string _price_exclude_vat = "price_exclude_vat";
            public const string _price_formula = "price_formula";
            public const string _price_group_1 = "price_group_1";
            public const string _price_group_2 = "price_group_2";
            public const string _price_group_3 = "price_group_3";
            public const string _price_group_4 = "price_group_4";
            public const string _price_include_vat = "price_include_vat";
            public const string _price_mode = "price_mode";
            public const string _price_standard = "price_standard";
            public const string _sale_type = "sale_type";
            public const string _unit_code = "unit_code";
        }

        /// <summary>
        /// Declares four groups of three columns each: warehouse, location and transfer doc format
        /// code for inprocess, pass, quarantine and reject. A change to one group's names leaves
        /// the other three as they are.
        /// </summary>
        public static class ic_qc_config
        {
            public const string _table = "ic_qc_config";
            public const string _inprocess_location_code = "inprocess_location_code";
            public const string _inprocess_warehouse_code = "inprocess_warehouse_code";
            public const string _pass_location_code = "pass_location_code";
            public const string _pass_warehouse_code = "pass_warehouse_code";
            public const string _quarantine_location_code = "quarantine_location_code";
            public const string _quarantine_warehouse_code = "quarantine_warehouse_code";
            public const string _reject_location_code = "reject_location_code";
            public const string _reject_warehouse_code = "reject_warehouse_code";
            public const string _transfer_inprocess_doc_format_code = "transfer_inprocess_doc_format_code";
            public const string _transfer_pass_doc_format_code = "transfer_pass_doc_format_code";
            public const string _transfer_quarantine_doc_format_code = "transfer_quarantine_doc_format_code";
            public const string _transfer_reject_doc_format_code = "transfer_reject_doc_format_code";
        }

        /// <summary>
        /// _lab_no also appears under ic_qc_lab_container and ic_quality_control. _ref_lab_no is a
        /// separate column.
        /// </summary>
        public static class ic_qc_lab
        {
            public const string _table = "ic_qc_lab";
            public const string _container_qty = "container_qty";
            public const string _container_weight = "container_weight";
            public const string _create_date = "create_date";
            public const string _cust_code = "cust_code";
            public const string _doc_line_number = "doc_line_number";
            public const string _doc_ref = "doc_ref";
            public const string _doc_ref_date = "doc_ref_date";
            public const string _expire_date = "expire_date";
            public const string _identify_by = "identify_by";
            public const string _item_code = "item_code";
            public const string _item_name = "item_name";
            public const string _lab_no = "lab_no";
            public const string _lab_status = "lab_status";
            public const string _lot_number = "lot_number";
            public const string _mfd_date = "mfd_date";
            public const string _mfn_name = "mfn_name";
            public const string _qty = "qty";
            public const string _ref_doc_type = "ref_doc_type";
            public const string _ref_lab_no = "ref_lab_no";
            public const string _retest_date = "retest_date";
            public const string _unit_code = "unit_code";
        }

        /// <summary>
        /// Keyed by _lab_no and _line_number. _container_no and _container_pack_size are declared
        /// only here and in the packing-size container class.
        /// </summary>
        public static class ic_qc_lab_container
        {
            public const string _table = "ic_qc_lab_container";
            public const string _container_no = "container_no";
            public const string _container_pack_size = "container_pack_size";
            public const string _lab_no = "lab_no";
            public const string _line_number = "line_number";
        }

        /// <summary>
        /// Only _doc_date and _doc_no are declared for this table. Both strings also appear under
        /// the _container and _item classes that follow.
        /// </summary>
        public static class ic_qc_purchase_packing_size
        {
            public const string _table = "ic_qc_purchase_packing_size";
            public const string _doc_date = "doc_date";
            public const string _doc_no = "doc_no";
        }

        /// <summary>
        /// Shares _doc_date, _doc_no, _item_code, _line_number, _lot_number, _packing_size and
        /// _unit_code with the _item class, and adds _container_no.
        /// </summary>
        public static class ic_qc_purchase_packing_size_container
        {
            public const string _table = "ic_qc_purchase_packing_size_container";
            public const string _container_no = "container_no";
            public const string _doc_date = "doc_date";
            public const string _doc_no = "doc_no";
            public const string _item_code = "item_code";
            public const string _line_number = "line_number";
            public const string _lot_number = "lot_number";
            public const string _packing_size = "packing_size";
            public const string _unit_code = "unit_code";
        }

        /// <summary>
        /// Adds _same_size and _total_container to the columns it shares with the _container class.
        /// </summary>
        public static class ic_qc_purchase_packing_size_item
        {
            public const string _table = "ic_qc_purchase_packing_size_item";
            public const string _doc_date = "doc_date";
            public const string _doc_no = "doc_no";
            public const string _item_code = "item_code";
            public const string _line_number = "line_number";
            public const string _lot_number = "lot_number";
            public const string _packing_size = "packing_size";
            public const string _same_size = "same_size";
            public const string _total_container = "total_container";
            public const string _unit_code = "unit_code";
        }

        /// <summary>
        /// _ic_qc_inprocess, _ic_qc_pass, _ic_qc_quarantine and _ic_qc_reject are four columns
        /// named after the same four words as the ic_qc_config groups. _ic_qc_status is a fifth,
        /// separate column.
        /// </summary>
        public static class ic_quality_control
        {
            public const string _table = "ic_quality_control";
            public const string _doc_date = "doc_date";
            public const string _doc_format_code = "doc_format_code";
            public const string _doc_no = "doc_no";
            public const string _exp_date = "exp_date";
            public const string _ic_code = "ic_code";
            public const string _ic_name = "ic_name";
            public const string _ic_qc_inprocess = "ic_qc_inprocess";
            public const string _ic_qc_pass = "ic_qc_pass";
            public const string _ic_qc_quarantine = "ic_qc_quarantine";
            public const string _ic_qc_reject = "ic_qc_reject";
            public const string _ic_qc_status = "ic_qc_status";
            public const string _lab_no = "lab_no";
            /// <summary>
            /// _lab_retest, _lab_retest_date and _retest_date are three separate columns. Only
            /// _retest_date also appears under ic_qc_lab.
            /// </summary>
            public const string _lab_retest = "lab_retest";
            public const string _lab_retest_date = "lab_retest_date";
            public const string _lot_number = "lot_number";
            public const string _mfd_date = "mfd_date";
            public const string _mfn = "mfn";
            public const string _print_qty = "print_qty";
            public const string _qty = "qty";
            public const string _retest_date = "retest_date";
            public const string _trans_flag = "trans_flag";
            public const string _unit_code = "unit_code";
        }

        /// <summary>
        /// Only _doc_date and _doc_no are declared for this table.
        /// </summary>
        public static class ic_quality_control_detail
        {
            public const string _table = "ic_quality_control_detail";
            public const string _doc_date = "doc_date";
            public const string _doc_no = "doc_no";
        }

        /// <summary>
        /// Declares range pairs _date_begin/_end and _ic_code_begin/_end, and separate in/out
        /// columns such as _amount and _amount_in, and _qty and _qty_in.
        /// </summary>
        public static class ic_resource
        {
            public const string _table = "ic_resource";
            public const string _amount = "amount";
            public const string _amount_in = "amount_in";
            public const string _ar_code = "ar_code";
            public const string _balance_amount = "balance_amount";
            public const string _balance_qty = "balance_qty";
            public const string _cost_in = "cost_in";
            public const string _date_begin = "date_begin";
            public const string _date_end = "date_end";
            public const string _discount = "discount";
            public const string _doc_format = "doc_format";
            public const string _doc_format_code = "doc_format_code";
            /// <summary>
            /// _doc_format, _doc_format_code and _doc_format_code_adjust_down are three different
            /// strings.
            /// </summary>
            public const string _doc_format_code_adjust_down = "doc_format_code_adjust_down";
            public const string _doc_no = "doc_no";
            public const string _ic_code = "ic_code";
            public const string _ic_code_begin = "ic_code_begin";
            public const string _ic_code_end = "ic_code_end";
            public const string _ic_name = "ic_name";
            public const string _ic_unit_code = "ic_unit_code";
            public const string _location = "location";
            public const string _lot_number = "lot_number";
            public const string _price = "price";
            public const string _qty = "qty";
            public const string _qty_in = "qty_in";
            public const string _show_all = "show_all";
            public const string _sort_order = "sort_order";
            public const string _sum_amount = "sum_amount";
            public const string _tab_group_status = "tab_group_status";
            public const string _unit_code = "unit_code";
            public const string _warehouse = "warehouse";
        }

        /// <summary>
        /// The warehouse column is "whcode", with no underscore, while ic_trans_detail uses
        /// "wh_code". The constants are not interchangeable.
        /// </summary>
        public static class ic_shelf
        {
            public const string _table = "ic_shelf";
            public const string _code = "code";
            public const string _name_1 = "name_1";
            public const string _whcode = "whcode";
        }

        /// <summary>
        /// Declares the largest set of columns of any class here. Many values (doc_no, doc_date,
        /// trans_flag, vat_type) repeat in other classes as separate constants with the same
        /// string.
        /// </summary>
        public static class ic_trans
        {
            public const string _table = "ic_trans";
            public const string _adjust_reason = "adjust_reason";
            public const string _advance_amount = "advance_amount";
            public const string _allocate_code = "allocate_code";
            public const string _ap_code = "ap_code";
            public const string _approve_code = "approve_code";
            public const string _approve_status = "approve_status";
            public const string _ar_code = "ar_code";
            public const string _branch_code = "branch_code";
            public const string _buy_deposit2 = "buy_deposit2";
            public const string _cashier_code = "cashier_code";
            public const string _contactor = "contactor";
            public const string _create_datetime = "create_datetime";
            public const string _creator_code = "creator_code";
            public const string _cust_code = "cust_code";
            public const string _cust_name = "cust_name";
            public const string _cust_name_en = "cust_name_en";
            public const string _department_code = "department_code";
            public const string _deposit_doc = "deposit_doc";
            public const string _deposit_return_doc = "deposit_return_doc";
            public const string _discount_word = "discount_word";
            /// <summary>
            /// The doc_*_no columns, from doc_advance_in_no down to doc_saleorder_no, are each a
            /// distinct column, so a query has to name the one it means.
            /// </summary>
            public const string _doc_advance_in_no = "doc_advance_in_no";
            public const string _doc_advance_so_no = "doc_advance_so_no";
            public const string _doc_advance_so_return_no = "doc_advance_so_return_no";
            public const string _doc_ar_credit_note_no = "doc_ar_credit_note_no";
            public const string _doc_ar_debit_note_no = "doc_ar_debit_note_no";
            public const string _doc_date = "doc_date";
            public const string _doc_format_code = "doc_format_code";
            public const string _doc_group = "doc_group";
            public const string _doc_invoice_no = "doc_invoice_no";
            public const string _doc_no = "doc_no";
            public const string _doc_no_guid = "doc_no_guid";
            public const string _doc_no_po = "doc_no_po";
            public const string _doc_po_request = "doc_po_request";
            public const string _doc_purchase_credit_no = "doc_purchase_credit_no";
            public const string _doc_purchase_debit_no = "doc_purchase_debit_no";
            public const string _doc_purchase_no = "doc_purchase_no";
            public const string _doc_quotation_no = "doc_quotation_no";
            public const string _doc_ref = "doc_ref";
            public const string _doc_ref_date = "doc_ref_date";
            public const string _doc_ref_name_1 = "doc_ref_name_1";
            public const string _doc_ref_name_2 = "doc_ref_name_2";
            public const string _doc_ref_trans = "doc_ref_trans";
            public const string _doc_saleorder_no = "doc_saleorder_no";
            public const string _doc_success = "doc_success";
            public const string _doc_time = "doc_time";
            public const string _expire_date = "expire_date";
            public const string _expire_day = "expire_day";
            public const string _inquiry_type = "inquiry_type";
            /// <summary>
            /// "is_cancel" is also declared under as_trans.
            /// </summary>
            public const string _is_cancel = "is_cancel";
            public const string _is_pos = "is_pos";
            public const string _job_code = "job_code";
            public const string _last_editor_code = "last_editor_code";
            public const string _last_status = "last_status";
            public const string _lastedit_datetime = "lastedit_datetime";
            public const string _location_from = "location_from";
            public const string _location_to = "location_to";
            public const string _lost_profit_exchange_amount = "lost_profit_exchange_amount";
            public const string _member_code = "member_code";
            public const string _pass_book_code = "pass_book_code";
            public const string _point_telephone = "point_telephone";
            public const string _pos_id = "pos_id";
            public const string _project_code = "project_code";
            public const string _remark = "remark";
            public const string _sale_code = "sale_code";
            public const string _sale_group = "sale_group";
            public const string _sale_type = "sale_type";
            public const string _service_charge_word = "service_charge_word";
            public const string _side_code = "side_code";
            public const string _sum_point = "sum_point";
            /// <summary>
            /// "table_number" is also declared under table_trans. table_order_cancel uses
            /// "table_number_2" instead.
            /// </summary>
            public const string _table_number = "table_number";
            public const string _tax_doc_date = "tax_doc_date";
            public const string _tax_doc_no = "tax_doc_no";
            public const string _total_amount = "total_amount";
            public const string _total_before_vat = "total_before_vat";
            public const string _total_cost = "total_cost";
            public const string _total_discount = "total_discount";
            public const string _total_except_vat = "total_except_vat";
            public const string _total_service_charge = "total_service_charge";
            public const string _total_value = "total_value";
            public const string _total_vat_value = "total_vat_value";
            public const string _trans_flag = "trans_flag";
            public const string _trans_type = "trans_type";
            /// <summary>
            /// _used_status and _used_status_2 are two columns. The suffix is part of the name.
            /// </summary>
            public const string _used_status = "used_status";
            public const string _used_status_2 = "used_status_2";
            public const string _user_approve = "user_approve";
            public const string _user_request = "user_request";
            public const string _vat_rate = "vat_rate";
            public const string _vat_type = "vat_type";
            /// <summary>
            /// _wh_from/_wh_to and _location_from/_location_to are separate pairs. ic_trans_detail
            /// names its warehouse columns _wh_code and _wh_code_2.
            /// </summary>
            public const string _wh_from = "wh_from";
            public const string _wh_to = "wh_to";
        }

        /// <summary>
        /// Shares key columns such as _doc_no, _trans_flag and _cust_code with ic_trans, and adds
        /// per-line columns starting with _line_number.
        /// </summary>
        public static class ic_trans_detail
        {
            public const string _table = "ic_trans_detail";
            public const string _barcode = "barcode";
            public const string _branch_code = "branch_code";
            public const string _calc_flag = "calc_flag";
            public const string _cust_code = "cust_code";
            public const string _date_expire = "date_expire";
            public const string _discount = "discount";
            public const string _discount_amount = "discount_amount";
            public const string _divide_value = "divide_value";
            public const string _doc_date = "doc_date";
            /// <summary>
            /// _doc_date_calc and _doc_time_calc are columns in their own right beside _doc_date
            /// and _doc_time.
            /// </summary>
            public const string _doc_date_calc = "doc_date_calc";
            public const string _doc_no = "doc_no";
            public const string _doc_ref = "doc_ref";
            public const string _doc_time = "doc_time";
            public const string _doc_time_calc = "doc_time_calc";
            public const string _due_date = "due_date";
            public const string _fee_amount = "fee_amount";
            public const string _inquiry_type = "inquiry_type";
            public const string _is_get_price = "is_get_price";
            public const string _is_serial_number = "is_serial_number";
            public const string _item_code = "item_code";
            public const string _item_code_main = "item_code_main";
            public const string _item_name = "item_name";
            public const string _item_name_en = "item_name_en";
            public const string _item_type = "item_type";
            public const string _last_status = "last_status";
            public const string _line_number = "line_number";
            public const string _lot_number_1 = "lot_number_1";
            public const string _mfd_date = "mfd_date";
            public const string _mfn_name = "mfn_name";
            public const string _price = "price";
            public const string _price_default = "price_default";
            public const string _profit_lost_cost_amount = "profit_lost_cost_amount";
            public const string _qty = "qty";
            public const string _ratio = "ratio";
            public const string _ref_doc_no = "ref_doc_no";
            public const string _ref_guid = "ref_guid";
            public const string _ref_row = "ref_row";
            public const string _remark = "remark";
            public const string _set_ref_line = "set_ref_line";
            public const string _set_ref_price = "set_ref_price";
            public const string _set_ref_qty = "set_ref_qty";
            public const string _shelf_code = "shelf_code";
            /// <summary>
            /// _shelf_code_2 and _wh_code_2 pair with _shelf_code and _wh_code. Each pair is two
            /// columns.
            /// </summary>
            public const string _shelf_code_2 = "shelf_code_2";
            public const string _stand_value = "stand_value";
            public const string _start_qty = "start_qty";
            public const string _sum_amount = "sum_amount";
            public const string _sum_amount_2 = "sum_amount_2";
            public const string _sum_amount_exclude_vat = "sum_amount_exclude_vat";
            public const string _sum_of_cost = "sum_of_cost";
            public const string _tax_type = "tax_type";
            public const string _total_qty = "total_qty";
            public const string _trans_flag = "trans_flag";
            public const string _trans_type = "trans_type";
            public const string _transfer_amount = "transfer_amount";
            public const string _unit_code = "unit_code";
            public const string _unit_name = "unit_name";
            public const string _unit_name_en = "unit_name_en";
            public const string _vat_type = "vat_type";
            public const string _wh_code = "wh_code";
            public const string _wh_code_2 = "wh_code_2";
        }

        /// <summary>
        /// The detail split classes key lines by "doc_line_number", not by the "line_number" of
        /// ic_trans_detail. _allocate, _department and _project carry _amount and _ratio, and _jobs
        /// and _site do not.
        /// </summary>
        public static class ic_trans_detail_allocate
        {
            public const string _table = "ic_trans_detail_allocate";
            public const string _allocate_code = "allocate_code";
            public const string _amount = "amount";
            public const string _doc_line_number = "doc_line_number";
            public const string _doc_no = "doc_no";
            public const string _ratio = "ratio";
            public const string _trans_flag = "trans_flag";
        }

        public static class ic_trans_detail_department
        {
            public const string _table = "ic_trans_detail_department";
            public const string _amount = "amount";
            public const string _department_code = "department_code";
            public const string _doc_line_number = "doc_line_number";
            public const string _doc_no = "doc_no";
            public const string _ratio = "ratio";
            public const string _trans_flag = "trans_flag";
        }

        /// <summary>
        /// Declares _doc_line_number, _doc_no, _job_code and _trans_flag, with no _amount or _ratio
        /// column.
        /// </summary>
        public static class ic_trans_detail_jobs
        {
            public const string _table = "ic_trans_detail_jobs";
            public const string _doc_line_number = "doc_line_number";
            public const string _doc_no = "doc_no";
            public const string _job_code = "job_code";
            public const string _trans_flag = "trans_flag";
        }

        public static class ic_trans_detail_lot
        {
            public const string _table = "ic_trans_detail_lot";
            public const string _item_code = "item_code";
        }

        public static class ic_trans_detail_project
        {
            public const string _table = "ic_trans_detail_project";
            public const string _amount = "amount";
            public const string _doc_line_number = "doc_line_number";
            public const string _doc_no = "doc_no";
            public const string _project_code = "project_code";
            public const string _ratio = "ratio";
            public const string _trans_flag = "trans_flag";
        }

        /// <summary>
        /// Unlike the other ic_trans_detail_ classes, this one keys lines by _line_number rather
        /// than _doc_line_number.
        /// </summary>
        public static class ic_trans_detail_promotion
        {
            public const string _table = "ic_trans_detail_promotion";
            public const string _doc_no = "doc_no";
            public const string _line_number = "line_number";
            public const string _price = "price";
            public const string _promotion_code = "promotion_code";
            public const string _promotion_name = "promotion_name";
            public const string _qty = "qty";
            public const string _sum_amount = "sum_amount";
            public const string _trans_flag = "trans_flag";
        }

        /// <summary>
        /// Declares the same key set as ic_trans_detail_jobs, with _site_code in place of
        /// _job_code.
        /// </summary>
        public static class ic_trans_detail_site
        {
            public const string _table = "ic_trans_detail_site";
            public const string _doc_line_number = "doc_line_number";
            public const string _doc_no = "doc_no";
            public const string _site_code = "site_code";
            public const string _trans_flag = "trans_flag";
        }

        /// <summary>
        /// _discount_word also appears under ic_trans. _group_amount and _discount_amount are
        /// separate columns.
        /// </summary>
        public static class ic_trans_discount_group
        {
            public const string _table = "ic_trans_discount_group";
            public const string _discount_amount = "discount_amount";
            public const string _discount_group_code = "discount_group_code";
            public const string _discount_word = "discount_word";
            public const string _doc_no = "doc_no";
            public const string _group_amount = "group_amount";
        }

        /// <summary>
        /// Keys a serial by _doc_no, _doc_line_number and _ic_code. The item column here is
        /// "ic_code", not "item_code".
        /// </summary>
        public static class ic_trans_serial_number
        {
            public const string _table = "ic_trans_serial_number";
            public const string _cust_code = "cust_code";
            public const string _doc_line_number = "doc_line_number";
            public const string _doc_no = "doc_no";
            public const string _ic_code = "ic_code";
            public const string _serial_number = "serial_number";
            public const string _trans_flag = "trans_flag";
        }

        /// <summary>
        /// Only _cust_code and _trans_flag are declared for this table.
        /// </summary>
        public static class ic_trans_shipment
        {
            public const string _table = "ic_trans_shipment";
            public const string _cust_code = "cust_code";
            public const string _trans_flag = "trans_flag";
        }

        /// <summary>
        /// Only _code and _name_1 are declared. ic_trans_detail refers to a unit through _unit_code
        /// and _unit_name, which are different strings.
        /// </summary>
        public static class ic_unit
        {
            public const string _table = "ic_unit";
            public const string _code = "code";
            public const string _name_1 = "name_1";
        }

        /// <summary>
        /// _divide_value and _stand_value have the same values as in ic_trans_detail.
        /// </summary>
        public static class ic_unit_use
        {
            public const string _table = "ic_unit_use";
            public const string _code = "code";
            public const string _divide_value = "divide_value";
            public const string _ic_code = "ic_code";
            public const string _stand_value = "stand_value";
        }

        /// <summary>
        /// _branch_use is the only column besides _code and _name_1.
        /// </summary>
        public static class ic_warehouse
        {
            public const string _table = "ic_warehouse";
            public const string _branch_use = "branch_use";
            public const string _code = "code";
            public const string _name_1 = "name_1";
        }

        /// <summary>
        /// _ic_code is the only column declared for this table.
        /// </summary>
        public static class ic_wh_shelf
        {
            public const string _table = "ic_wh_shelf";
            public const string _ic_code = "ic_code";
        }

        /// <summary>
        /// _guid_code, _image_file and _image_id are three columns.
        /// </summary>
        public static class images
        {
            public const string _table = "images";
            public const string _guid_code = "guid_code";
            public const string _image_file = "image_file";
            public const string _image_id = "image_id";
        }

        /// <summary>
        /// _date_time also appears under sync_access_log and sync_log, and _screen_code under
        /// erp_doc_format.
        /// </summary>
        public static class logs
        {
            public const string _table = "logs";
            public const string _computer_name = "computer_name";
            public const string _data1 = "data1";
            public const string _data2 = "data2";
            public const string _date_time = "date_time";
            public const string _doc_amount = "doc_amount";
            /// <summary>
            /// Each of _doc_amount, _doc_date and _doc_no has an _old partner column. Both of a
            /// pair are separate columns.
            /// </summary>
            public const string _doc_amount_old = "doc_amount_old";
            public const string _doc_date = "doc_date";
            public const string _doc_date_old = "doc_date_old";
            public const string _doc_no = "doc_no";
            public const string _doc_no_old = "doc_no_old";
            public const string _function_code = "function_code";
            public const string _function_type = "function_type";
            public const string _guid = "guid";
            public const string _menu_name = "menu_name";
            public const string _screen_code = "screen_code";
            public const string _user_code = "user_code";
        }

        /// <summary>
        /// The table name and _MACHINECODE are upper case. If they are not quoted, PostgreSQL reads
        /// them as pos_id and machinecode. If they are quoted, only an identifier with this exact
        /// case matches.
        /// </summary>
        public static class POS_ID
        {
            public const string _table = "POS_ID";
            public const string _doc_format_deposit_return = "doc_format_deposit_return";
            public const string _doc_format_deposit_return_cancel = "doc_format_deposit_return_cancel";
            /// <summary>
            /// _MACHINECODE has the same value as POSCashierSettle._MACHINECODE.
            /// </summary>
            public const string _MACHINECODE = "MACHINECODE";
            public const string _pos_id = "pos_id";
        }

        /// <summary>
        /// Mixes camel-case values (CashAmount, CashierCode, DocDate, DocNo) with snake-case ones.
        /// Unquoted, DocNo reads as docno, which is still a different name from the doc_no used
        /// elsewhere.
        /// </summary>
        public static class POSCashierSettle
        {
            public const string _table = "POSCashierSettle";
            public const string _CashAmount = "CashAmount";
            public const string _cashier_password = "cashier_password";
            public const string _CashierCode = "CashierCode";
            public const string _doc_time = "doc_time";
            public const string _DocDate = "DocDate";
            public const string _DocNo = "DocNo";
            public const string _MACHINECODE = "MACHINECODE";
            public const string _manager_code = "manager_code";
            public const string _manager_password = "manager_password";
            public const string _remark = "remark";
        }

        /// <summary>
        /// Declares _item_code, _manufacturer_code and _supplier_code beside _doc_date and _doc_no.
        /// </summary>
        public static class qc_approved_vendor_list
        {
            public const string _table = "qc_approved_vendor_list";
            public const string _doc_date = "doc_date";
            public const string _doc_no = "doc_no";
            public const string _item_code = "item_code";
            public const string _manufacturer_code = "manufacturer_code";
            public const string _supplier_code = "supplier_code";
        }

        /// <summary>
        /// Most filter columns come in from_/to_ pairs. _to_due_date has no from_ partner, and
        /// _at_date stands alone.
        /// </summary>
        public static class resource_report
        {
            public const string _table = "resource_report";
            public const string _at_date = "at_date";
            public const string _custom_code = "custom_code";
            public const string _from_customer_group = "from_customer_group";
            public const string _from_date = "from_date";
            public const string _from_receive_date = "from_receive_date";
            public const string _from_sale_person = "from_sale_person";
            public const string _item_code = "item_code";
            public const string _to_customer_group = "to_customer_group";
            public const string _to_date = "to_date";
            public const string _to_due_date = "to_due_date";
            public const string _to_receive_date = "to_receive_date";
            public const string _to_sale_person = "to_sale_person";
        }

        /// <summary>
        /// _vat_month and _vat_year are separate columns from _report_vat_type and _doc_type.
        /// </summary>
        public static class resource_report_vat
        {
            public const string _table = "resource_report_vat";
            public const string _branch_code = "branch_code";
            public const string _doc_type = "doc_type";
            public const string _report_vat_type = "report_vat_type";
            public const string _sort_by = "sort_by";
            public const string _vat_month = "vat_month";
            public const string _vat_year = "vat_year";
        }

        /// <summary>
        /// _branch_code and _date_time are the only columns declared.
        /// </summary>
        public static class sync_access_log
        {
            public const string _table = "sync_access_log";
            public const string _branch_code = "branch_code";
            public const string _date_time = "date_time";
        }

        /// <summary>
        /// _start_sync_time and _end_sync_time are two columns, separate from _sync_time_active and
        /// _wait_time.
        /// </summary>
        public static class sync_branch_list
        {
            public const string _table = "sync_branch_list";
            public const string _access_code = "access_code";
            public const string _active = "active";
            public const string _branch_code = "branch_code";
            public const string _branch_computer_name = "branch_computer_name";
            public const string _end_sync_time = "end_sync_time";
            public const string _start_sync_time = "start_sync_time";
            public const string _sync_time_active = "sync_time_active";
            public const string _wait_time = "wait_time";
        }

        /// <summary>
        /// _old_code, _new_code and _change_mode are three columns.
        /// </summary>
        public static class sync_change_code
        {
            public const string _table = "sync_change_code";
            public const string _change_mode = "change_mode";
            public const string _new_code = "new_code";
            public const string _old_code = "old_code";
        }

        /// <summary>
        /// _branch_code and _date_time repeat the sync_access_log values. _message is declared only
        /// here.
        /// </summary>
        public static class sync_log
        {
            public const string _table = "sync_log";
            public const string _branch_code = "branch_code";
            public const string _date_time = "date_time";
            public const string _message = "message";
        }

        /// <summary>
        /// _table_name is a column named "table_name". It is a different member from _table, which
        /// holds this table's own name.
        /// </summary>
        public static class sync_receive_data
        {
            public const string _table = "sync_receive_data";
            public const string _branch_code = "branch_code";
            public const string _sync_count = "sync_count";
            public const string _table_name = "table_name";
        }

        /// <summary>
        /// _trans_type is the only column declared. The same string appears under ic_trans and
        /// ic_trans_detail.
        /// </summary>
        public static class sync_table_list
        {
            public const string _table = "sync_table_list";
            public const string _trans_type = "trans_type";
        }

        /// <summary>
        /// _number and _name_1 are the only columns declared.
        /// </summary>
        public static class table_master
        {
            public const string _table = "table_master";
            public const string _name_1 = "name_1";
            public const string _number = "number";
        }

        /// <summary>
        /// The table column here is "table_number_2", not the "table_number" used by table_trans
        /// and ic_trans.
        /// </summary>
        public static class table_order_cancel
        {
            public const string _table = "table_order_cancel";
            public const string _cancel_flag = "cancel_flag";
            public const string _item_name = "item_name";
            public const string _sum_amount = "sum_amount";
            public const string _table_number_2 = "table_number_2";
        }

        /// <summary>
        /// _cashier_doc_no also appears under table_trans with the same value.
        /// </summary>
        public static class table_order_doc
        {
            public const string _table = "table_order_doc";
            public const string _cashier_doc_no = "cashier_doc_no";
            public const string _doc_no = "doc_no";
        }

        /// <summary>
        /// _open_doc_time and _close_doc_time are two columns.
        /// </summary>
        public static class table_trans
        {
            public const string _table = "table_trans";
            public const string _cashier_doc_no = "cashier_doc_no";
            public const string _close_doc_time = "close_doc_time";
            public const string _open_doc_time = "open_doc_time";
            public const string _table_number = "table_number";
        }
    }

    /// <summary>The same table and column names under the name one part uses.</summary>
    public class DataDefinitions : d
    {
        /// <summary>
        /// With its only constructor private, no code outside this class can create it or derive
        /// from it. It still reaches d's protected constructor as a derived class.
        /// </summary>
        private DataDefinitions()
        {
        }
    }
}
