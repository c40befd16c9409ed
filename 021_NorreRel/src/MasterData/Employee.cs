/*
 * Describes one erp_user row as plain properties and binds it to that table through the
 * MasterDataTransactionBase overrides. Primary key, sort column and document-number filter all
 * point at code, and DataProcessName gives a fixed Thai label. The class builds no query text
 * itself and checks none of its values.
 */
using System;
using MyLib;

namespace NorreRel.MasterData
{
    public class Employee : Transaction.MasterDataTransactionBase
    {
        public string code { get; set; }
        public string name_1 { get; set; }
        public string name_2 { get; set; }
        public string address { get; set; }
        public string telephone { get; set; }
        public string mobile { get; set; }
        public string id_card { get; set; }
        public string side { get; set; }
        public string department { get; set; }
        public string title { get; set; }
        /// <summary>
        /// salary and the approval amounts below are decimal, so money values keep exact base-10
        /// digits instead of binary rounding.
        /// </summary>
        public decimal salary { get; set; }
        public string save_code { get; set; }
        /// <summary>
        /// The three date properties are non-nullable DateTime, so a record never saved, edited or
        /// cancelled still carries DateTime.MinValue in them unless they are set.
        /// </summary>
        public DateTime save_date { get; set; }
        public string edit_code { get; set; }
        public DateTime edit_date { get; set; }
        public string cancel_code { get; set; }
        public DateTime cancel_date { get; set; }
        /// <summary>
        /// status and the many int switches that follow are plain numbers; their allowed values are
        /// not limited anywhere in this class.
        /// </summary>
        public int status { get; set; }
        public string guid_code { get; set; }
        public int price_level_1 { get; set; }
        public int price_level_2 { get; set; }
        public string password { get; set; }
        public int pos_cashier { get; set; }
        public int discount_level_1 { get; set; }
        public int cancel_pos_bill_level { get; set; }
        public string ic_wht { get; set; }
        public string ic_shelf { get; set; }
        public int discount_bill_pos { get; set; }
        public int open_cash_drawer { get; set; }
        public int show_total_balance { get; set; }
        public string branch_code { get; set; }
        public int change_branch_code { get; set; }
        public int lock_bill { get; set; }
        public string parent_code { get; set; }
        public int approve_ar_credit { get; set; }
        public int show_item_cost { get; set; }
        public int disable_edit_doc_no_doc_date_user { get; set; }
        public int delete_item_pos { get; set; }
        public string area_code { get; set; }
        public string area_paybill { get; set; }
        public int reset_print_log { get; set; }
        public int is_login_user { get; set; }
        public string signature_1 { get; set; }
        public string picture_1 { get; set; }
        /// <summary>
        /// Approval limits come in from/to pairs (po, sr, ss, cr, and a percent pair for sr). The
        /// class does not compare the two ends of a pair, so a from above its to is kept as given.
        /// </summary>
        public decimal po_approve_from { get; set; }
        public decimal po_approve_to { get; set; }
        public decimal sr_approve_from { get; set; }
        public decimal sr_approve_to { get; set; }
        public decimal ss_approve_from { get; set; }
        public decimal ss_approve_to { get; set; }
        public decimal cr_approve_from { get; set; }
        public decimal cr_approve_to { get; set; }
        public decimal max_cr_approve { get; set; }
        public decimal sr_approve_from_percent { get; set; }
        public decimal sr_approve_to_percent { get; set; }
        public decimal load_approve_percent { get; set; }
        public int mobile_user { get; set; }
        public string sale_hub_user { get; set; }
        public int is_copy_doc { get; set; }
        /// <summary>
        /// Returns a fixed Thai label meaning "employee", kept apart from the table name erp_user.
        /// </summary>
        public override string DataProcessName()
        {
            return "พนักงาน";
        }
        public override string DocNoFilter()
        {
            return this.code;
        }
        /// <summary>
        /// OrderBy, PrimaryKey and DocNoFilter all use code, so the column that sorts rows is also
        /// the one that identifies them.
        /// </summary>
        public override string OrderBy()
        {
            return "code";
        }
        public override string PrimaryKey()
        {
            return "code";
        }
        public override string TableName()
        {
            return "erp_user";
        }

    }
}
