/*
 * Reads the first row of erp_company_profile, taken by roworder, into a shared _companyProfile
 * object that holds settings such as decimals, VAT rate, branch and sync options. Columns are read
 * through three helpers: _text trims the value and gives an empty string for a column the table
 * lacks, _number parses that text with _intPhase, and _flag is true only for 1. Each load builds a
 * fresh object and replaces the shared one in a single assignment. Each load also drops the cached
 * account periods.
 */
using System;
using System.Data;

namespace _g
{
    public partial class g
    {
        /// <summary>
        /// The company's settings, one row of erp_company_profile. The defaults (one branch, no
        /// sync, two decimals, VAT 7 %) hold until _companyProfileLoad has read the row.
        /// </summary>
        public class _companyProfileClass
        {
            public string _company_name_1 = "";
            public string _company_name_eng = "";
            public string _company_address_eng = "";
            public string _branch_code = "";
            /// <summary>1 when the company works with branches.</summary>
            public int _branchStatus = 0;
            public bool _change_branch_code = false;
            public bool _show_branch_doc_only = false;
            public bool _customer_by_branch = false;
            public bool _multi_currency = false;
            public string _home_currency = "";
            public string _home_currency_name = "";
            /// <summary>VAT in percent.</summary>
            public decimal _vat_rate = 7M;
            /// <summary>
            /// Digits after the point of prices and amounts: for any number type but 1,
            /// _getFormatNumberStr turns 2 into "m02", and _calcFormulaPrice rounds its steps and
            /// result to this many digits.
            /// </summary>
            public int _item_amount_decimal = 2;
            /// <summary>
            /// Digits of quantities, used by _getFormatNumberStr only for number type 1.
            /// </summary>
            public int _item_qty_decimal = 2;
            public int _gl_no_decimal = 2;
            /// <summary>0: journal lines carry the account and item names.</summary>
            public int _gl_trans_type = 0;
            public int _use_allocate = 0;
            public int _use_department = 0;
            public int _use_project = 0;
            public int _use_unit = 0;
            public int _use_job = 0;
            /// <summary>
            /// Set from active_sync; the sync strings below are stored as read, after trimming.
            /// </summary>
            public bool _activeSync = false;
            public string _activeSyncServer = "";
            public string _activeSyncProvider = "";
            public string _activeSyncDatabase = "";
            public string _activeSyncBranchCode = "";
            public string _activeSyncAccessCode = "";
            /// <summary>"" or yyyy-MM-dd.</summary>
            public string _sync_start_date = "";
            public string _report_webservice_url = "";
            public bool _use_point_center = false;
            public bool _deposit_format_from_pos = false;
            public bool _disable_auto_stock_process = false;
            public bool _perm_wh_shelf = false;
            public bool _doc_sale_tax_number_fixed = false;
            public bool _enable_all_ic_wh_shelf = false;
            public bool _promotion_fixed_unitcode = false;
            public bool _use_fenbeto_eorder = false;
            public string _fenbeto_eorder_api_key = "";
        }

        /// <summary>
        /// Each load replaces this object whole rather than changing it field by field, so a
        /// reference taken before a load keeps the old settings.
        /// </summary>
        public static _companyProfileClass _companyProfile = new _companyProfileClass();

        /// <summary>Reads the company profile of MyLib._myGlobal._databaseName.</summary>
        public static void _companyProfileLoad()
        {
            // Shows the message when no profile row is found.
            _companyProfileLoad(true);
        }

        /// <summary>
        /// Reads the company profile of MyLib._myGlobal._databaseName into _companyProfile (and
        /// drops the account periods read before, so they are read again from that database).
        /// When the database gives no row the defaults stay; showMessage tells the user so.
        /// </summary>
        public static void _companyProfileLoad(bool showMessage)
        {
            // Clears the cached account periods, so the next period lookup reads them from the
            // database now named by _databaseName.
            _accountPeriodList = null;
            DataSet __data = new MyLib._myFrameWork()._query(MyLib._myGlobal._databaseName, "select * from erp_company_profile order by roworder");
            // With no table or no row, the profile goes back to the class defaults, even if one
            // was loaded before.
            if (__data.Tables.Count == 0 || __data.Tables[0].Rows.Count == 0)
            {
                _companyProfile = new _companyProfileClass();
                if (showMessage)
                {
                    System.Windows.Forms.MessageBox.Show("ไม่พบข้อมูลกิจการ (erp_company_profile) ในฐานข้อมูล " + MyLib._myGlobal._databaseName, _productName);
                }
                return;
            }
            // Only the first row by roworder is used; any further rows are ignored.
            DataRow __row = __data.Tables[0].Rows[0];
            // Filled in a new object and assigned at the end, so _companyProfile keeps its
            // previous value until the whole row has been read.
            _companyProfileClass __profile = new _companyProfileClass();
            __profile._company_name_1 = _text(__row, "company_name_1");
            __profile._company_name_eng = _text(__row, "company_name_eng");
            __profile._company_address_eng = _text(__row, "company_address_eng");
            __profile._branch_code = _text(__row, "branch_code");
            // A missing or blank column does not keep the class default: the field gets whatever
            // _intPhase makes of empty text, and the same holds for vat_rate through
            // _decimalPhase.
            __profile._branchStatus = _number(__row, "branch_status");
            __profile._change_branch_code = _flag(__row, "change_branch_code");
            __profile._show_branch_doc_only = _flag(__row, "show_branch_doc_only");
            __profile._customer_by_branch = _flag(__row, "customer_by_branch");
            __profile._multi_currency = _flag(__row, "multi_currency");
            __profile._home_currency = _text(__row, "home_currency");
            __profile._home_currency_name = _text(__row, "home_currency_name");
            __profile._vat_rate = MyLib._myGlobal._decimalPhase(_text(__row, "vat_rate"));
            __profile._item_amount_decimal = _number(__row, "item_amount_decimal");
            __profile._item_qty_decimal = _number(__row, "item_qty_decimal");
            __profile._gl_no_decimal = _number(__row, "gl_no_decimal");
            __profile._gl_trans_type = _number(__row, "gl_trans_type");
            __profile._use_allocate = _number(__row, "use_allocate");
            __profile._use_department = _number(__row, "use_department");
            __profile._use_project = _number(__row, "use_project");
            __profile._use_unit = _number(__row, "use_unit");
            __profile._use_job = _number(__row, "use_job");
            __profile._activeSync = _flag(__row, "active_sync");
            __profile._activeSyncServer = _text(__row, "active_sync_server");
            __profile._activeSyncProvider = _text(__row, "active_sync_provider");
            __profile._activeSyncDatabase = _text(__row, "active_sync_database");
            __profile._activeSyncBranchCode = _text(__row, "active_sync_branch_code");
            __profile._activeSyncAccessCode = _text(__row, "active_sync_access_code");
            string __syncStartDate = _text(__row, "sync_start_date");
            // A stored date is parsed and written back in query form, so the field's format does
            // not depend on how the database returns the date; an empty value stays empty.
            __profile._sync_start_date = (__syncStartDate.Length == 0) ? "" : MyLib._myGlobal._convertDateToQuery(MyLib._myGlobal._convertDateFromQuery(__syncStartDate));
            __profile._report_webservice_url = _text(__row, "report_webservice_url");
            __profile._use_point_center = _flag(__row, "use_point_center");
            __profile._deposit_format_from_pos = _flag(__row, "deposit_format_from_pos");
            __profile._disable_auto_stock_process = _flag(__row, "disable_auto_stock_process");
            __profile._perm_wh_shelf = _flag(__row, "perm_wh_shelf");
            __profile._doc_sale_tax_number_fixed = _flag(__row, "doc_sale_tax_number_fixed");
            __profile._enable_all_ic_wh_shelf = _flag(__row, "enable_all_ic_wh_shelf");
            __profile._promotion_fixed_unitcode = _flag(__row, "promotion_fixed_unitcode");
            __profile._use_fenbeto_eorder = _flag(__row, "use_fenbeto_eorder");
            __profile._fenbeto_eorder_api_key = _text(__row, "fenbeto_eorder_api_key");
            _companyProfile = __profile;
        }

        static string _text(DataRow row, string column)
        {
            // Columns.Contains keeps a missing column from throwing. A DBNull value becomes an
            // empty string through ToString, and Trim removes padding such as that of fixed-width
            // char columns.
            return (row.Table.Columns.Contains(column)) ? row[column].ToString().Trim() : "";
        }

        static int _number(DataRow row, string column)
        {
            return MyLib._myGlobal._intPhase(_text(row, column));
        }

        static bool _flag(DataRow row, string column)
        {
            // Only exactly 1 counts as true; values such as 2 or -1 give false.
            return _number(row, column) == 1;
        }
    }
}
