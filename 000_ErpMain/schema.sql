-- Database of the program (PostgreSQL): every table the parts read or write, then the rows the
-- code assumes. Identifiers are unquoted, so the lower-case names the code builds match them.
-- Each table has roworder serial (the sync and transfer code orders and pages by it); text
-- columns default to '' and numbers to 0, since the code compares with '' and 0 and many
-- inserts list only some columns. Load with: psql -v ON_ERROR_STOP=1 -f schema.sql

create table ap_ar_trans (
    roworder serial primary key,
    allocate_code varchar default '',
    branch_code varchar default '',
    cust_code varchar default '',
    department_code varchar default '',
    doc_date date,
    doc_format_code varchar default '',
    doc_no varchar default '',
    job_code varchar default '',
    last_status int default 0,
    lost_profit_exchange_amount numeric default 0,
    project_code varchar default '',
    remark varchar default '',
    sale_code varchar default '',
    side_code varchar default '',
    trans_flag int default 0,
    doc_ref varchar default '',
    doc_time varchar default '',
    trans_type int default 0,
    is_cancel smallint default 0
);
create unique index ap_ar_trans_doc_no_trans_flag on ap_ar_trans (doc_no, trans_flag);

create table ap_ar_trans_detail (
    roworder serial primary key,
    billing_no varchar default '',
    calc_flag int default 0,
    cust_code varchar default '',
    doc_date date,
    doc_no varchar default '',
    sum_pay_money numeric default 0,
    trans_flag int default 0,
    trans_type int default 0
);
create index ap_ar_trans_detail_doc_no on ap_ar_trans_detail (doc_no);

create table ap_ar_transport_label (
    roworder serial primary key,
    ar_ap_type int default 0,
    cust_code varchar default ''
);

create table ap_contactor (
    roworder serial primary key,
    ap_code varchar default ''
);
create index ap_contactor_ap_code on ap_contactor (ap_code);

create table ap_supplier (
    roworder serial primary key,
    ap_status int default 0,
    code varchar default '',
    name_1 varchar default '',
    status int default 0
);
create unique index ap_supplier_code on ap_supplier (code);

create table ap_supplier_connected (
    roworder serial primary key,
    ap_code varchar default '',
    ap_database_name varchar default '',
    ap_provider varchar default '',
    ap_web_service varchar default '',
    start_date date,
    use_ar_code varchar default ''
);
create unique index ap_supplier_connected_ap_code on ap_supplier_connected (ap_code);

create table ap_supplier_detail (
    roworder serial primary key,
    account_code varchar default '',
    ap_code varchar default '',
    credit_day numeric default 0,
    branch_code varchar default '',
    branch_type int default 0,
    tax_id varchar default ''
);
create unique index ap_supplier_detail_ap_code on ap_supplier_detail (ap_code);

create table ar_contactor (
    roworder serial primary key,
    ar_code varchar default ''
);
create index ar_contactor_ar_code on ar_contactor (ar_code);

create table ar_customer (
    roworder serial primary key,
    address varchar default '',
    amper varchar default '',
    ar_branch_code varchar default '',
    ar_status int default 0,
    code varchar default '',
    name_1 varchar default '',
    name_eng_1 varchar default '',
    province varchar default '',
    status int default 0,
    point_balance numeric default 0
);
create unique index ar_customer_code on ar_customer (code);

create table ar_customer_cashier_list (
    roworder serial primary key,
    ar_code varchar default '',
    sale_code varchar default ''
);
create index ar_customer_cashier_list_ar_code on ar_customer_cashier_list (ar_code);

create table ar_customer_connected (
    roworder serial primary key,
    ar_code varchar default '',
    ar_database_name varchar default '',
    ar_provider_code varchar default '',
    ar_webservice_name varchar default '',
    guid_code varchar default ''
);
create unique index ar_customer_connected_ar_code on ar_customer_connected (ar_code);

create table ar_customer_detail (
    roworder serial primary key,
    account_code varchar default '',
    ar_code varchar default '',
    area_code varchar default '',
    branch_code varchar default '',
    branch_type int default 0,
    card_id varchar default '',
    credit_day numeric default 0,
    credit_status int default 0,
    group_main varchar default '',
    tax_id varchar default ''
);
create unique index ar_customer_detail_ar_code on ar_customer_detail (ar_code);

create table ar_group (
    roworder serial primary key,
    code varchar default '',
    name_1 varchar default ''
);
create unique index ar_group_code on ar_group (code);

create table ar_sale_area (
    roworder serial primary key,
    code varchar default '',
    name_1 varchar default ''
);
create unique index ar_sale_area_code on ar_sale_area (code);

create table as_asset (
    roworder serial primary key,
    account_code varchar default '',
    code varchar default '',
    depreciation_account_code varchar default '',
    depreciation_sum_account_code varchar default '',
    name_1 varchar default ''
);
create unique index as_asset_code on as_asset (code);

create table as_asset_detail (
    roworder serial primary key,
    as_code varchar default ''
);

create table as_asset_maintenance_detail (
    roworder serial primary key,
    as_code varchar default ''
);

create table as_trans (
    roworder serial primary key,
    advance_amount numeric default 0,
    allocate_code varchar default '',
    branch_code varchar default '',
    cust_code varchar default '',
    department_code varchar default '',
    doc_date date,
    doc_format_code varchar default '',
    doc_no varchar default '',
    doc_ref varchar default '',
    doc_time varchar default '',
    inquiry_type int default 0,
    is_cancel smallint default 0,
    is_doc_copy smallint default 0,
    job_code varchar default '',
    project_code varchar default '',
    remark varchar default '',
    side_code varchar default '',
    tax_doc_date date,
    tax_doc_no varchar default '',
    total_amount numeric default 0,
    total_before_vat numeric default 0,
    total_discount numeric default 0,
    total_except_vat numeric default 0,
    total_value numeric default 0,
    vat_rate numeric default 0,
    total_vat_value numeric default 0,
    trans_flag int default 0,
    trans_type int default 0,
    vat_type int default 0
);
create unique index as_trans_doc_no_trans_flag on as_trans (doc_no, trans_flag);

create table as_trans_detail (
    roworder serial primary key,
    average_cost numeric default 0,
    branch_code varchar default '',
    doc_date date,
    doc_no varchar default '',
    fee_amount numeric default 0,
    item_code varchar default '',
    line_number int default 0,
    price numeric default 0,
    price_default numeric default 0,
    profit_lost_cost_amount numeric default 0,
    remark varchar default '',
    sum_amount numeric default 0,
    sum_amount_exclude_vat numeric default 0,
    trans_flag int default 0,
    trans_type int default 0,
    transfer_amount numeric default 0
);
create index as_trans_detail_doc_no_trans_flag_line_number on as_trans_detail (doc_no, trans_flag, line_number);

create table cb_chq_list (
    roworder serial primary key,
    amount numeric default 0,
    ap_ar_code varchar default '',
    bank_branch varchar default '',
    bank_code varchar default '',
    chq_due_date date,
    chq_get_date date,
    chq_number varchar default '',
    chq_type int default 0,
    credit_card_type varchar default '',
    doc_line_number int default 0,
    doc_ref varchar default '',
    external_chq int default 0,
    pass_book_code varchar default '',
    remark varchar default '',
    status int default 0,
    person_code varchar default '',
    trans_flag int default 0
);

create table cb_petty_cash (
    roworder serial primary key,
    balance_money numeric default 0,
    chart_of_account varchar default '',
    code varchar default '',
    credit_money numeric default 0,
    currency_code varchar default '',
    guid_code varchar default '',
    name_1 varchar default '',
    name_2 varchar default '',
    remark varchar default '',
    status int default 0
);
create unique index cb_petty_cash_code on cb_petty_cash (code);

create table cb_trans (
    roworder serial primary key,
    advance_amount numeric default 0,
    ap_ar_code varchar default '',
    book_code varchar default '',
    branch_code varchar default '',
    card_amount numeric default 0,
    cash_amount numeric default 0,
    cashier_code varchar default '',
    chq_amount numeric default 0,
    coupon_amount numeric default 0,
    currency_code varchar default '',
    deposit_amount numeric default 0,
    description varchar default '',
    discount_amount numeric default 0,
    doc_date date,
    doc_format_code varchar default '',
    doc_group varchar default '',
    doc_no varchar default '',
    doc_ref varchar default '',
    doc_time varchar default '',
    exchange_rate numeric default 0,
    is_doc_copy smallint default 0,
    money_change numeric default 0,
    pay_cash_amount numeric default 0,
    pay_type int default 0,
    petty_cash_amount numeric default 0,
    point_amount numeric default 0,
    point_qty numeric default 0,
    point_rate numeric default 0,
    remark varchar default '',
    sale_shift_id varchar default '',
    status int default 0,
    total_amount numeric default 0,
    total_amount_pay numeric default 0,
    total_credit_charge numeric default 0,
    total_expense_other numeric default 0,
    total_fee_amount numeric default 0,
    total_income_amount numeric default 0,
    total_income_other numeric default 0,
    total_net_amount numeric default 0,
    total_other_amount numeric default 0,
    total_other_currency numeric default 0,
    total_other_currency_charge numeric default 0,
    total_tax_at_pay numeric default 0,
    tranfer_amount numeric default 0,
    trans_flag int default 0,
    trans_type int default 0,
    wallet_amount numeric default 0
);
create unique index cb_trans_doc_no_trans_flag on cb_trans (doc_no, trans_flag);

create table cb_trans_detail (
    roworder serial primary key,
    amount numeric default 0,
    ap_ar_code varchar default '',
    ap_ar_type int default 0,
    approve_code varchar default '',
    approve_date date,
    balance_amount numeric default 0,
    bank_branch varchar default '',
    bank_code varchar default '',
    charge numeric default 0,
    chq_date date,
    chq_due_date date,
    chq_on_hand int default 0,
    chq_ref varchar default '',
    credit_card_type varchar default '',
    currency_code varchar default '',
    doc_date date,
    doc_date_ref date,
    doc_group varchar default '',
    doc_no varchar default '',
    doc_ref varchar default '',
    doc_time varchar default '',
    doc_type int default 0,
    exchange_rate numeric default 0,
    external_chq int default 0,
    fee_amount numeric default 0,
    is_doc_copy smallint default 0,
    last_status int default 0,
    line_number int default 0,
    lost_profit_exchange_amount numeric default 0,
    no_approved varchar default '',
    other_amount numeric default 0,
    pass_book_code varchar default '',
    period_number int default 0,
    ref1 varchar default '',
    ref2 varchar default '',
    remark varchar default '',
    sale_shift_id varchar default '',
    status int default 0,
    sum_amount numeric default 0,
    sum_amount_2 numeric default 0,
    tax_at_pay numeric default 0,
    trans_flag int default 0,
    trans_number varchar default '',
    trans_number_type int default 0,
    trans_type int default 0
);
create index cb_trans_detail_doc_no_trans_flag_line_number on cb_trans_detail (doc_no, trans_flag, line_number);

create table erp_account_period (
    roworder serial primary key,
    date_end date,
    date_start date,
    period_number int default 0,
    period_year int default 0,
    status smallint default 0
);
create unique index erp_account_period_period_year_period_number on erp_account_period (period_year, period_number);

create table erp_allocate_list (
    roworder serial primary key,
    code varchar default '',
    name_1 varchar default ''
);
create unique index erp_allocate_list_code on erp_allocate_list (code);

create table erp_amper (
    roworder serial primary key,
    code varchar default '',
    name_1 varchar default '',
    province varchar default ''
);
create unique index erp_amper_code on erp_amper (code);

create table erp_bank (
    roworder serial primary key,
    chq_income_account_code varchar default '',
    code varchar default '',
    guid_code varchar default '',
    name_1 varchar default '',
    name_2 varchar default '',
    status int default 0
);
create unique index erp_bank_code on erp_bank (code);

create table erp_bank_branch (
    roworder serial primary key,
    bank_code varchar default '',
    code varchar default '',
    guid_code varchar default '',
    name_1 varchar default '',
    name_2 varchar default '',
    status int default 0
);
create unique index erp_bank_branch_code on erp_bank_branch (code);

create table erp_book_bank_trans_type (
    roworder serial primary key,
    code varchar default '',
    guid_code varchar default '',
    name_1 varchar default '',
    name_2 varchar default '',
    status int default 0
);

create table erp_branch_list (
    roworder serial primary key,
    address_1 varchar default '',
    address_2 varchar default '',
    arm_code varchar default '',
    arm_send_ar_change int default 0,
    arm_send_ar_change_to varchar default '',
    arm_send_cancel_doc int default 0,
    arm_send_cancel_doc_to varchar default '',
    arm_send_cn int default 0,
    arm_send_cn_to varchar default '',
    branch_type int default 0,
    code varchar default '',
    fax varchar default '',
    guid_code varchar default '',
    name_1 varchar default '',
    name_2 varchar default '',
    number int default 0,
    phone_number_approve varchar default '',
    remark varchar default '',
    sale_hub_approve varchar default '',
    serial_list varchar default '',
    telephone varchar default ''
);
create unique index erp_branch_list_code on erp_branch_list (code);

create table erp_company_profile (
    roworder serial primary key,
    company_name_1 varchar default '',
    company_name_eng varchar default '',
    company_address_eng varchar default '',
    branch_code varchar default '',
    branch_status int default 0,
    change_branch_code smallint default 0,
    show_branch_doc_only smallint default 0,
    multi_currency smallint default 0,
    home_currency varchar default '',
    home_currency_name varchar default '',
    vat_rate numeric default 0,
    item_amount_decimal int default 0,
    item_qty_decimal int default 0,
    gl_no_decimal int default 0,
    gl_trans_type int default 0,
    use_allocate int default 0,
    use_department int default 0,
    use_project int default 0,
    use_unit int default 0,
    use_job int default 0,
    active_sync smallint default 0,
    active_sync_server varchar default '',
    active_sync_provider varchar default '',
    active_sync_database varchar default '',
    active_sync_branch_code varchar default '',
    active_sync_access_code varchar default '',
    sync_start_date date,
    report_webservice_url varchar default '',
    use_point_center smallint default 0,
    deposit_format_from_pos smallint default 0,
    disable_auto_stock_process smallint default 0,
    perm_wh_shelf smallint default 0,
    customer_by_branch smallint default 0,
    doc_sale_tax_number_fixed smallint default 0,
    enable_all_ic_wh_shelf smallint default 0,
    promotion_fixed_unitcode smallint default 0,
    use_fenbeto_eorder smallint default 0,
    fenbeto_eorder_api_key varchar default ''
);

create table erp_credit_type (
    roworder serial primary key,
    account_code varchar default '',
    charge_rate varchar default '',
    code varchar default '',
    guid_code varchar default '',
    name_1 varchar default '',
    name_2 varchar default '',
    use_charge_rate smallint default 0
);
create unique index erp_credit_type_code on erp_credit_type (code);

create table erp_department_list (
    roworder serial primary key,
    code varchar default '',
    name_1 varchar default ''
);
create unique index erp_department_list_code on erp_department_list (code);

create table erp_doc_format (
    roworder serial primary key,
    branch_list varchar default '',
    code varchar default '',
    doc_running varchar default '',
    form_code varchar default '',
    form_code_1 varchar default '',
    form_code_2 varchar default '',
    form_code_3 varchar default '',
    form_code_4 varchar default '',
    form_code_5 varchar default '',
    format varchar default '',
    gl_book varchar default '',
    gl_description varchar default '',
    guid_code varchar default '',
    name_1 varchar default '',
    name_2 varchar default '',
    scan_computer_id varchar default '',
    scan_folder varchar default '',
    screen_code varchar default '',
    tax_format varchar default '',
    use_branch_select smallint default 0,
    vat_type int default 0
);
create unique index erp_doc_format_code on erp_doc_format (code);

create table erp_doc_format_gl (
    roworder serial primary key,
    account_code_credit varchar default '',
    account_code_debit varchar default '',
    account_name varchar default '',
    account_name2 varchar default '',
    code_compare varchar default '',
    condition_case varchar default '',
    condition_name varchar default '',
    condition_number int default 0,
    doc_code varchar default '',
    line_number int default 0
);
create index erp_doc_format_gl_doc_code on erp_doc_format_gl (doc_code);

create table erp_doc_group (
    roworder serial primary key,
    code varchar default '',
    name_1 varchar default ''
);
create unique index erp_doc_group_code on erp_doc_group (code);

create table erp_expenses_list (
    roworder serial primary key,
    code varchar default '',
    gl_account_code varchar default '',
    guid_code varchar default '',
    name_1 varchar default '',
    name_2 varchar default ''
);
create unique index erp_expenses_list_code on erp_expenses_list (code);

create table erp_income_list (
    roworder serial primary key,
    code varchar default '',
    gl_account_code varchar default '',
    guid_code varchar default '',
    name_1 varchar default '',
    name_2 varchar default ''
);
create unique index erp_income_list_code on erp_income_list (code);

create table erp_job_list (
    roworder serial primary key,
    code varchar default '',
    name_1 varchar default ''
);
create unique index erp_job_list_code on erp_job_list (code);

create table erp_logs (
    roworder serial primary key,
    computer_name varchar default '',
    cust_code varchar default '',
    data_new bytea,
    data_old bytea,
    date_time timestamp,
    doc_amount numeric default 0,
    doc_date date,
    doc_no varchar default '',
    function_code varchar default '',
    menu_name varchar default '',
    old_cust_code varchar default '',
    old_doc_amount numeric default 0,
    old_doc_date date,
    old_doc_no varchar default '',
    trans_flag int default 0,
    trans_type int default 0,
    user_code varchar default ''
);

create table erp_option (
    roworder serial primary key,
    discout_type int default 0,
    purchase_request_until_end smallint default 0
);

create table erp_pass_book (
    roworder serial primary key,
    account_code_1 varchar default '',
    account_code_2 varchar default '',
    bank_branch varchar default '',
    bank_code varchar default '',
    book_number varchar default '',
    book_type varchar default '',
    chq_fee_rate numeric default 0,
    chq_fee_rate_amount numeric default 0,
    code varchar default '',
    currency_code varchar default '',
    guid_code varchar default '',
    max_chq_fee_amount numeric default 0,
    max_chq_fee_rate numeric default 0,
    min_chq_fee_amount numeric default 0,
    min_chq_fee_rate numeric default 0,
    mobile_use int default 0,
    name_1 varchar default '',
    name_2 varchar default '',
    remark varchar default '',
    status int default 0,
    tax_number varchar default ''
);
create unique index erp_pass_book_code on erp_pass_book (code);

create table erp_pass_book_type (
    roworder serial primary key,
    code varchar default '',
    guid_code varchar default '',
    name_1 varchar default '',
    name_2 varchar default '',
    remark varchar default '',
    status int default 0
);
create unique index erp_pass_book_type_code on erp_pass_book_type (code);

create table erp_project_list (
    roworder serial primary key,
    code varchar default '',
    name_1 varchar default ''
);
create unique index erp_project_list_code on erp_project_list (code);

create table erp_province (
    roworder serial primary key,
    code varchar default '',
    name_1 varchar default ''
);
create unique index erp_province_code on erp_province (code);

create table erp_side_list (
    roworder serial primary key,
    code varchar default '',
    name_1 varchar default ''
);
create unique index erp_side_list_code on erp_side_list (code);

create table erp_user (
    roworder serial primary key,
    address varchar default '',
    approve_ar_credit int default 0,
    area_code varchar default '',
    area_paybill varchar default '',
    branch_code varchar default '',
    cancel_code varchar default '',
    cancel_date date,
    cancel_pos_bill_level int default 0,
    change_branch_code int default 0,
    code varchar default '',
    cr_approve_from numeric default 0,
    cr_approve_to numeric default 0,
    delete_item_pos int default 0,
    department varchar default '',
    disable_edit_doc_no_doc_date_user smallint default 0,
    discount_bill_pos int default 0,
    discount_level_1 int default 0,
    edit_code varchar default '',
    edit_date date,
    guid_code varchar default '',
    ic_shelf varchar default '',
    ic_wht varchar default '',
    id_card varchar default '',
    is_copy_doc smallint default 0,
    is_login_user smallint default 0,
    load_approve_percent numeric default 0,
    lock_bill smallint default 0,
    max_cr_approve numeric default 0,
    mobile varchar default '',
    mobile_user int default 0,
    name_1 varchar default '',
    name_2 varchar default '',
    open_cash_drawer int default 0,
    parent_code varchar default '',
    password varchar default '',
    picture_1 varchar default '',
    po_approve_from numeric default 0,
    po_approve_to numeric default 0,
    pos_cashier int default 0,
    price_level_1 int default 0,
    price_level_2 int default 0,
    reset_print_log int default 0,
    salary numeric default 0,
    sale_hub_user varchar default '',
    save_code varchar default '',
    save_date date,
    show_item_cost smallint default 0,
    show_total_balance smallint default 0,
    side varchar default '',
    signature_1 varchar default '',
    sr_approve_from numeric default 0,
    sr_approve_from_percent numeric default 0,
    sr_approve_to numeric default 0,
    sr_approve_to_percent numeric default 0,
    ss_approve_from numeric default 0,
    ss_approve_to numeric default 0,
    status int default 0,
    telephone varchar default '',
    title varchar default ''
);
create unique index erp_user_code on erp_user (code);

create table erp_user_group (
    roworder serial primary key,
    code varchar default '',
    is_pr_approve smallint default 0,
    is_price_list_approve numeric default 0,
    name_1 varchar default ''
);
create unique index erp_user_group_code on erp_user_group (code);

create table erp_wallet_list (
    roworder serial primary key,
    account_code varchar default '',
    code varchar default '',
    name_1 varchar default ''
);
create unique index erp_wallet_list_code on erp_wallet_list (code);

-- Designed print forms (labels, product tags) by code, read by SMLReport._formReport._formDesignLabelPrint:
-- form_xml is <form width height> (hundredths of an inch) with <label>, <field> and <image> objects.
create table form_design (
    roworder serial primary key,
    code varchar default '',
    name_1 varchar default '',
    form_xml text default ''
);
create unique index form_design_code on form_design (code);

create table gl_account_close (
    roworder serial primary key,
    account_month varchar default '',
    account_period varchar default '',
    account_year varchar default '',
    create_datetime timestamp,
    creator_code varchar default '',
    doc_date date,
    doc_format_code varchar default '',
    doc_no varchar default '',
    doc_time varchar default '',
    entry_compound varchar default '',
    entry_normal varchar default '',
    from_date date,
    gl_entry_type int default 0,
    last_editor_code varchar default '',
    lastedit_datetime timestamp,
    product_balance_amount numeric default 0,
    product_next_amount numeric default 0,
    purchase_amount numeric default 0,
    sale_cost numeric default 0,
    sale_cost_account varchar default '',
    to_date date
);
create index gl_account_close_doc_no on gl_account_close (doc_no);

create table gl_account_close_detail (
    roworder serial primary key,
    account_code varchar default '',
    account_name varchar default '',
    account_type int default 0,
    amount numeric default 0,
    amount_2 numeric default 0,
    balance_mode int default 0,
    doc_date date,
    doc_format_code varchar default '',
    doc_no varchar default '',
    doc_time varchar default '',
    line_number int default 0,
    ref_doc_type int default 0
);
create index gl_account_close_detail_doc_no_line_number on gl_account_close_detail (doc_no, line_number);

create table gl_account_group (
    roworder serial primary key,
    code varchar default '',
    name_1 varchar default '',
    name_2 varchar default ''
);
create unique index gl_account_group_code on gl_account_group (code);

create table gl_chart_of_account (
    roworder serial primary key,
    account_close varchar default '',
    account_group varchar default '',
    account_level int default 0,
    account_type int default 0,
    active_status int default 0,
    allocate_status int default 0,
    balance_mode int default 0,
    balance_sheet_status int default 0,
    cash_flow_group varchar default '',
    code varchar default '',
    department_status int default 0,
    guid_code varchar default '',
    interco varchar default '',
    job_status int default 0,
    main_code varchar default '',
    name_1 varchar default '',
    name_2 varchar default '',
    project_status int default 0,
    remark varchar default '',
    side_status int default 0,
    status int default 0,
    tax_type int default 0,
    work_in_process_status int default 0
);
create unique index gl_chart_of_account_code on gl_chart_of_account (code);

create table gl_chart_of_account_allocate_list (
    roworder serial primary key,
    account_code varchar default '',
    allocate_code varchar default ''
);
create index gl_chart_of_account_allocate_list_account_code on gl_chart_of_account_allocate_list (account_code);

create table gl_chart_of_account_depart_list (
    roworder serial primary key,
    account_code varchar default '',
    department_code varchar default ''
);
create index gl_chart_of_account_depart_list_account_code on gl_chart_of_account_depart_list (account_code);

create table gl_chart_of_account_job_list (
    roworder serial primary key,
    account_code varchar default '',
    job_code varchar default ''
);
create index gl_chart_of_account_job_list_account_code on gl_chart_of_account_job_list (account_code);

create table gl_chart_of_account_project_list (
    roworder serial primary key,
    account_code varchar default '',
    project_code varchar default ''
);
create index gl_chart_of_account_project_list_account_code on gl_chart_of_account_project_list (account_code);

create table gl_chart_of_account_side_list (
    roworder serial primary key,
    account_code varchar default '',
    side_code varchar default ''
);
create index gl_chart_of_account_side_list_account_code on gl_chart_of_account_side_list (account_code);

create table gl_design_report (
    roworder serial primary key,
    code varchar default '',
    data varchar default '',
    name1 varchar default '',
    name2 varchar default ''
);
create unique index gl_design_report_code on gl_design_report (code);

create table gl_journal (
    roworder serial primary key,
    account_period int default 0,
    account_year int default 0,
    ap_ar_code varchar default '',
    ap_ar_originate_from varchar default '',
    book_code varchar default '',
    branch_code varchar default '',
    credit numeric default 0,
    debit numeric default 0,
    description varchar default '',
    doc_code varchar default '',
    doc_date date,
    doc_format_code varchar default '',
    doc_no varchar default '',
    guid_code varchar default '',
    is_pass smallint default 0,
    journal_type int default 0,
    period_number int default 0,
    ref_date date,
    ref_no varchar default '',
    trans_direct smallint default 0,
    trans_flag int default 0
);
create unique index gl_journal_doc_no_trans_flag on gl_journal (doc_no, trans_flag);

create table gl_journal_allocate_list (
    roworder serial primary key,
    account_code varchar default '',
    account_name varchar default '',
    account_year int default 0,
    allocate_amount numeric default 0,
    allocate_code varchar default '',
    allocate_name varchar default '',
    allocate_persent numeric default 0,
    book_code varchar default '',
    doc_date date,
    doc_no varchar default '',
    journal_type int default 0,
    line_number int default 0,
    line_number_detail int default 0,
    period_number int default 0,
    trans_flag int default 0
);
create index gl_journal_allocate_list_doc_no_trans_flag_line_number on gl_journal_allocate_list (doc_no, trans_flag, line_number);

create table gl_journal_book (
    roworder serial primary key,
    code varchar default ''
);
create unique index gl_journal_book_code on gl_journal_book (code);

create table gl_journal_depart_list (
    roworder serial primary key,
    account_code varchar default '',
    account_name varchar default '',
    account_year int default 0,
    allocate_amount numeric default 0,
    allocate_persent numeric default 0,
    book_code varchar default '',
    department_code varchar default '',
    department_name varchar default '',
    doc_date date,
    doc_no varchar default '',
    journal_type int default 0,
    line_number int default 0,
    line_number_detail int default 0,
    period_number int default 0,
    trans_flag int default 0
);
create index gl_journal_depart_list_doc_no_trans_flag_line_number on gl_journal_depart_list (doc_no, trans_flag, line_number);

create table gl_journal_detail (
    roworder serial primary key,
    account_code varchar default '',
    account_name varchar default '',
    account_year int default 0,
    book_code varchar default '',
    branch_code varchar default '',
    credit numeric default 0,
    debit numeric default 0,
    debit_or_credit int default 0,
    description varchar default '',
    doc_date date,
    doc_no varchar default '',
    is_pass smallint default 0,
    journal_type int default 0,
    line_number int default 0,
    period_number int default 0,
    trans_flag int default 0
);
create index gl_journal_detail_doc_no_trans_flag_line_number on gl_journal_detail (doc_no, trans_flag, line_number);

create table gl_journal_job_list (
    roworder serial primary key,
    account_code varchar default '',
    account_name varchar default '',
    account_year int default 0,
    allocate_amount numeric default 0,
    allocate_persent numeric default 0,
    book_code varchar default '',
    doc_date date,
    doc_no varchar default '',
    job_code varchar default '',
    job_name varchar default '',
    journal_type int default 0,
    line_number int default 0,
    line_number_detail int default 0,
    period_number int default 0,
    trans_flag int default 0
);
create index gl_journal_job_list_doc_no_trans_flag_line_number on gl_journal_job_list (doc_no, trans_flag, line_number);

create table gl_journal_project_list (
    roworder serial primary key,
    account_code varchar default '',
    account_name varchar default '',
    account_year int default 0,
    allocate_amount numeric default 0,
    allocate_persent numeric default 0,
    book_code varchar default '',
    doc_date date,
    doc_no varchar default '',
    journal_type int default 0,
    line_number int default 0,
    line_number_detail int default 0,
    period_number int default 0,
    project_code varchar default '',
    project_name varchar default '',
    trans_flag int default 0
);
create index gl_journal_project_list_doc_no_trans_flag_line_number on gl_journal_project_list (doc_no, trans_flag, line_number);

create table gl_journal_side_list (
    roworder serial primary key,
    account_code varchar default '',
    account_name varchar default '',
    account_year int default 0,
    allocate_amount numeric default 0,
    allocate_persent numeric default 0,
    book_code varchar default '',
    doc_date date,
    doc_no varchar default '',
    journal_type int default 0,
    line_number int default 0,
    line_number_detail int default 0,
    period_number int default 0,
    side_code varchar default '',
    side_name varchar default '',
    trans_flag int default 0
);
create index gl_journal_side_list_doc_no_trans_flag_line_number on gl_journal_side_list (doc_no, trans_flag, line_number);

create table gl_journal_summary (
    roworder serial primary key,
    account_month varchar default '',
    account_period varchar default '',
    account_year varchar default '',
    book_code varchar default '',
    branch_code varchar default '',
    close_account_code varchar default '',
    close_account_type int default 0,
    close_account_type_1 int default 0,
    close_from_account_1 varchar default '',
    close_to_account_1 varchar default '',
    close_account_type_2 int default 0,
    close_from_account_2 varchar default '',
    close_to_account_2 varchar default '',
    close_account_type_3 int default 0,
    close_from_account_3 varchar default '',
    close_to_account_3 varchar default '',
    close_account_type_4 int default 0,
    close_from_account_4 varchar default '',
    close_to_account_4 varchar default '',
    close_account_type_5 int default 0,
    close_from_account_5 varchar default '',
    close_to_account_5 varchar default '',
    close_all_balance numeric default 0,
    create_datetime timestamp,
    creator_code varchar default '',
    doc_date date,
    doc_format_code varchar default '',
    doc_no varchar default '',
    doc_type int default 0,
    doc_type_balance numeric default 0,
    doc_type_summary varchar default '',
    from_date date,
    last_editor_code varchar default '',
    lastedit_datetime timestamp,
    process_from_date date,
    process_to_date date,
    product_final_balance numeric default 0,
    remark varchar default '',
    to_date date,
    total_credit numeric default 0,
    total_debit numeric default 0
);
create index gl_journal_summary_doc_no on gl_journal_summary (doc_no);

create table gl_journal_summary_detail (
    roworder serial primary key,
    account_code varchar default '',
    account_name varchar default '',
    adjust_credit numeric default 0,
    adjust_debit numeric default 0,
    adjust_summary varchar default '',
    balance_credit numeric default 0,
    balance_debit numeric default 0,
    balance_mode int default 0,
    balance_summery numeric default 0,
    credit_amount numeric default 0,
    debit_amount numeric default 0,
    doc_date date,
    doc_no varchar default '',
    period_summery varchar default '',
    total_credit numeric default 0,
    total_debit numeric default 0,
    total_summary numeric default 0
);
create index gl_journal_summary_detail_doc_no on gl_journal_summary_detail (doc_no);

create table gl_journal_vat_buy (
    roworder serial primary key,
    ap_code varchar default '',
    ap_name varchar default '',
    branch_code varchar default '',
    branch_type int default 0,
    doc_no varchar default '',
    ref_doc_no varchar default '',
    ref_vat_no varchar default '',
    tax_no varchar default '',
    trans_flag int default 0,
    vat_calc numeric default 0,
    vat_doc_no varchar default '',
    vat_effective_period numeric default 0,
    vat_effective_year numeric default 0,
    vat_type int default 0,
    doc_date date,
    vat_date date,
    vat_base_amount numeric default 0,
    vat_amount numeric default 0,
    tax_rate numeric default 0,
    trans_type int default 0,
    is_add smallint default 0
);
create index gl_journal_vat_buy_doc_no_trans_flag on gl_journal_vat_buy (doc_no, trans_flag);

create table gl_journal_vat_sale (
    roworder serial primary key,
    amount numeric default 0,
    base_caltax_amount numeric default 0,
    branch_code varchar default '',
    branch_type int default 0,
    doc_date date,
    doc_no varchar default '',
    ref_doc_no varchar default '',
    ref_vat_no varchar default '',
    tax_no varchar default '',
    trans_flag int default 0,
    vat_date date,
    vat_number varchar default '',
    vat_type int default 0,
    trans_type int default 0,
    vat_calc int default 0,
    tax_rate numeric default 0,
    vat_effective_period int default 0,
    vat_effective_year int default 0,
    ar_code varchar default '',
    ar_name varchar default ''
);
create index gl_journal_vat_sale_doc_no_trans_flag on gl_journal_vat_sale (doc_no, trans_flag);

create table gl_summary_close_account_detaiil (
    roworder serial primary key,
    account_code varchar default '',
    account_name varchar default '',
    doc_no varchar default ''
);
create index gl_summary_close_account_detaiil_doc_no on gl_summary_close_account_detaiil (doc_no);

create table gl_wht_list (
    roworder serial primary key,
    doc_no varchar default '',
    trans_flag int default 0
);
create index gl_wht_list_doc_no on gl_wht_list (doc_no);

create table gl_wht_list_detail (
    roworder serial primary key,
    doc_no varchar default '',
    trans_flag int default 0
);
create index gl_wht_list_detail_doc_no on gl_wht_list_detail (doc_no);

create table guid_delete (
    roworder serial primary key,
    guid varchar default '',
    table_name varchar default ''
);

create table ic_brand (
    roworder serial primary key,
    code varchar default '',
    guid_code varchar default '',
    name_1 varchar default '',
    name_2 varchar default '',
    status int default 0
);
create unique index ic_brand_code on ic_brand (code);

create table ic_color (
    roworder serial primary key,
    code varchar default '',
    guid_code varchar default '',
    name_1 varchar default '',
    name_2 varchar default '',
    status int default 0
);
create unique index ic_color_code on ic_color (code);

create table ic_description (
    roworder serial primary key,
    description varchar default '',
    ic_code varchar default ''
);
create index ic_description_ic_code on ic_description (ic_code);

create table ic_discount_group (
    roworder serial primary key,
    code varchar default '',
    name_1 varchar default '',
    name_2 varchar default ''
);
create unique index ic_discount_group_code on ic_discount_group (code);

create table ic_group (
    roworder serial primary key,
    code varchar default '',
    guid_code varchar default '',
    name_1 varchar default '',
    name_2 varchar default '',
    sort_order int default 0,
    status int default 0
);
create unique index ic_group_code on ic_group (code);

create table ic_group_sub (
    roworder serial primary key,
    code varchar default '',
    guid_code varchar default '',
    main_group varchar default '',
    name_1 varchar default '',
    name_2 varchar default '',
    status int default 0,
    sub_no int default 0
);
create unique index ic_group_sub_code on ic_group_sub (code);

create table ic_group_sub2 (
    roworder serial primary key,
    code varchar default '',
    guid_code varchar default '',
    ic_group_sub_code varchar default '',
    main_group varchar default '',
    name_1 varchar default '',
    name_2 varchar default '',
    status int default 0,
    sub_no int default 0
);
create unique index ic_group_sub2_code on ic_group_sub2 (code);

create table ic_inventory (
    roworder serial primary key,
    account_code_1 varchar default '',
    account_code_2 varchar default '',
    account_code_3 varchar default '',
    account_code_4 varchar default '',
    code varchar default '',
    cost_type int default 0,
    drink_type int default 0,
    group_main varchar default '',
    ic_code varchar default '',
    ic_serial_no varchar default '',
    is_eordershow smallint default 0,
    item_brand varchar default '',
    item_model varchar default '',
    item_type int default 0,
    name_1 varchar default '',
    name_eng_1 varchar default '',
    qc_product_retest_day int default 0,
    remark varchar default '',
    tax_type int default 0,
    unit_cost varchar default '',
    unit_standard varchar default '',
    unit_standard_name varchar default '',
    unit_type int default 0,
    qc_product smallint default 0,
    balance_qty numeric default 0,
    accrued_in_qty numeric default 0,
    accrued_out_qty numeric default 0,
    book_out_qty numeric default 0,
    average_cost numeric default 0,
    date_time_for_calc timestamp,
    no_discount smallint default 0,
    pos_no_sum smallint default 0,
    is_hold_sale smallint default 0,
    balance_control smallint default 0,
    discount_group varchar default ''
);
create unique index ic_inventory_code on ic_inventory (code);

create table ic_inventory_barcode (
    roworder serial primary key,
    barcode varchar default '',
    description varchar default '',
    guid_code varchar default '',
    hidden_text int default 0,
    ic_code varchar default '',
    line_number int default 0,
    no_point int default 0,
    price numeric default 0,
    price_2 numeric default 0,
    price_3 numeric default 0,
    price_4 numeric default 0,
    price_member numeric default 0,
    price_member_2 numeric default 0,
    price_member_3 numeric default 0,
    price_member_4 numeric default 0,
    shelf_code varchar default '',
    status int default 0,
    unit_code varchar default '',
    wh_code varchar default ''
);
create unique index ic_inventory_barcode_barcode on ic_inventory_barcode (barcode);

-- Price rules of a barcode at the point of sale: discount_type 1 normal price, 2 special price,
-- 3 special price for a quantity, 4 price of a date range, 5 discount for a quantity.
create table ic_inventory_barcode_price (
    roworder serial primary key,
    barcode varchar default '',
    line_number int default 0,
    discount_type int default 0,
    from_date date,
    to_date date,
    from_qty numeric default 0,
    to_qty numeric default 0,
    price numeric default 0,
    price_member numeric default 0,
    discount_word varchar default ''
);
create index ic_inventory_barcode_price_barcode on ic_inventory_barcode_price (barcode);

create table ic_inventory_detail (
    roworder serial primary key,
    ic_code varchar default '',
    start_sale_shelf varchar default '',
    start_sale_wh varchar default ''
);
create unique index ic_inventory_detail_ic_code on ic_inventory_detail (ic_code);

create table ic_inventory_price (
    roworder serial primary key,
    from_date date,
    ic_code varchar default '',
    to_date date,
    unit_code varchar default '',
    from_qty numeric default 0,
    to_qty numeric default 0,
    cust_code varchar default '',
    sale_type int default 0,
    currency_code varchar default '',
    sale_price1 numeric default 0,
    sale_price2 numeric default 0
);

create table ic_inventory_price_formula (
    roworder serial primary key,
    code varchar default '',
    currency_code varchar default '',
    currency_name varchar default '',
    ic_code varchar default '',
    ic_name varchar default '',
    price_0 varchar default '',
    price_1 varchar default '',
    price_2 varchar default '',
    price_3 varchar default '',
    price_4 varchar default '',
    price_5 varchar default '',
    price_6 varchar default '',
    price_7 varchar default '',
    price_8 varchar default '',
    price_9 varchar default '',
    price_currency int default 0,
    sale_1 varchar default '',
    sale_2 varchar default '',
    sale_type int default 0,
    tax_type int default 0,
    tax_type_exclude varchar default '',
    tax_type_include varchar default '',
    tax_type_none varchar default '',
    tax_type_zero varchar default '',
    unit_code varchar default '',
    unit_name varchar default ''
);
create unique index ic_inventory_price_formula_ic_code_unit_code_sale_type_tax_type on ic_inventory_price_formula (ic_code, unit_code, sale_type, tax_type);

create table ic_inventory_purchase_price (
    roworder serial primary key,
    code varchar default '',
    from_date date,
    ic_code varchar default '',
    to_date date
);

create table ic_inventory_set_detail (
    roworder serial primary key,
    ic_set_code varchar default ''
);

create table ic_model (
    roworder serial primary key,
    code varchar default '',
    guid_code varchar default '',
    name_1 varchar default '',
    name_2 varchar default '',
    status int default 0
);
create unique index ic_model_code on ic_model (code);

create table ic_promotion_formula (
    roworder serial primary key,
    code varchar default ''
);
create unique index ic_promotion_formula_code on ic_promotion_formula (code);

create table ic_promotion_formula_action (
    roworder serial primary key,
    code varchar default ''
);
create index ic_promotion_formula_action_code on ic_promotion_formula_action (code);

create table ic_promotion_formula_condition (
    roworder serial primary key,
    code varchar default ''
);
create index ic_promotion_formula_condition_code on ic_promotion_formula_condition (code);

create table ic_promotion_formula_group_qty (
    roworder serial primary key,
    code varchar default ''
);
create index ic_promotion_formula_group_qty_code on ic_promotion_formula_group_qty (code);

create table ic_promotion_formula_price_discount (
    roworder serial primary key,
    code varchar default ''
);
create index ic_promotion_formula_price_discount_code on ic_promotion_formula_price_discount (code);

create table ic_qc_config (
    roworder serial primary key,
    inprocess_location_code varchar default '',
    inprocess_warehouse_code varchar default '',
    pass_location_code varchar default '',
    pass_warehouse_code varchar default '',
    quarantine_location_code varchar default '',
    quarantine_warehouse_code varchar default '',
    reject_location_code varchar default '',
    reject_warehouse_code varchar default '',
    transfer_inprocess_doc_format_code varchar default '',
    transfer_pass_doc_format_code varchar default '',
    transfer_quarantine_doc_format_code varchar default '',
    transfer_reject_doc_format_code varchar default ''
);

create table ic_qc_lab (
    roworder serial primary key,
    container_qty numeric default 0,
    container_weight numeric default 0,
    create_date date,
    cust_code varchar default '',
    doc_line_number int default 0,
    doc_no varchar default '',
    doc_ref varchar default '',
    doc_ref_date date,
    expire_date date,
    identify_by varchar default '',
    item_code varchar default '',
    item_name varchar default '',
    lab_no varchar default '',
    lab_status int default 0,
    lot_number varchar default '',
    mfd_date date,
    mfn_name varchar default '',
    qty numeric default 0,
    ref_doc_type int default 0,
    ref_lab_no varchar default '',
    retest_date date,
    unit_code varchar default ''
);
create index ic_qc_lab_doc_no on ic_qc_lab (doc_no);

create table ic_qc_lab_container (
    roworder serial primary key,
    container_no int default 0,
    container_pack_size numeric default 0,
    lab_no varchar default '',
    lab_status int default 0,
    line_number int default 0
);

create table ic_qc_purchase_packing_size (
    roworder serial primary key,
    doc_date date,
    doc_no varchar default ''
);
create index ic_qc_purchase_packing_size_doc_no on ic_qc_purchase_packing_size (doc_no);

create table ic_qc_purchase_packing_size_container (
    roworder serial primary key,
    container_no int default 0,
    doc_date date,
    doc_no varchar default '',
    item_code varchar default '',
    line_number int default 0,
    lot_number varchar default '',
    packing_size numeric default 0,
    unit_code varchar default ''
);
create index ic_qc_purchase_packing_size_container_doc_no_line_number on ic_qc_purchase_packing_size_container (doc_no, line_number);

create table ic_qc_purchase_packing_size_item (
    roworder serial primary key,
    doc_date date,
    doc_no varchar default '',
    item_code varchar default '',
    line_number int default 0,
    lot_number varchar default '',
    packing_size numeric default 0,
    same_size numeric default 0,
    total_container numeric default 0,
    unit_code varchar default ''
);
create index ic_qc_purchase_packing_size_item_doc_no_line_number on ic_qc_purchase_packing_size_item (doc_no, line_number);

create table ic_quality_control (
    roworder serial primary key,
    doc_date date,
    doc_format_code varchar default '',
    doc_no varchar default '',
    exp_date date,
    ic_code varchar default '',
    ic_name varchar default '',
    ic_qc_inprocess varchar default '',
    ic_qc_pass varchar default '',
    ic_qc_quarantine varchar default '',
    ic_qc_reject varchar default '',
    ic_qc_status int default 0,
    lab_no varchar default '',
    lab_retest varchar default '',
    lab_retest_date date,
    lot_number varchar default '',
    mfd_date date,
    mfn varchar default '',
    print_qty numeric default 0,
    qty numeric default 0,
    retest_date date,
    trans_flag int default 0,
    unit_code varchar default ''
);
create index ic_quality_control_doc_no_trans_flag on ic_quality_control (doc_no, trans_flag);

create table ic_quality_control_detail (
    roworder serial primary key,
    container_no int default 0,
    container_pack_size numeric default 0,
    doc_date date,
    doc_no varchar default ''
);
create index ic_quality_control_detail_doc_no on ic_quality_control_detail (doc_no);

create table ic_shelf (
    roworder serial primary key,
    code varchar default '',
    depth varchar default '',
    guid_code varchar default '',
    height varchar default '',
    name_1 varchar default '',
    name_2 varchar default '',
    remark varchar default '',
    shelf_code varchar default '',
    status int default 0,
    stock_control int default 0,
    weight varchar default '',
    wh_code varchar default '',
    whcode varchar default '',
    width varchar default ''
);
create unique index ic_shelf_code on ic_shelf (code);

create table ic_trans (
    roworder serial primary key,
    adjust_reason varchar default '',
    advance_amount numeric default 0,
    allocate_code varchar default '',
    ap_code varchar default '',
    approve_code varchar default '',
    approve_status int default 0,
    ar_code varchar default '',
    branch_code varchar default '',
    buy_deposit2 varchar default '',
    cashier_code varchar default '',
    contactor varchar default '',
    create_datetime timestamp,
    creator_code varchar default '',
    credit_date date,
    credit_day int default 0,
    cust_code varchar default '',
    cust_name varchar default '',
    cust_name_en varchar default '',
    department_code varchar default '',
    deposit_doc varchar default '',
    deposit_return_doc varchar default '',
    discount_word varchar default '',
    doc_advance_in_no varchar default '',
    doc_advance_so_no varchar default '',
    doc_advance_so_return_no varchar default '',
    doc_ar_credit_note_no varchar default '',
    doc_ar_debit_note_no varchar default '',
    doc_date date,
    doc_format_code varchar default '',
    doc_group varchar default '',
    doc_invoice_no varchar default '',
    doc_no varchar default '',
    doc_no_guid varchar default '',
    doc_no_po varchar default '',
    doc_po_request varchar default '',
    doc_purchase_credit_no varchar default '',
    doc_purchase_debit_no varchar default '',
    doc_purchase_no varchar default '',
    doc_quotation_no varchar default '',
    doc_reason varchar default '',
    doc_ref varchar default '',
    doc_ref_date date,
    doc_ref_name_1 varchar default '',
    doc_ref_name_2 varchar default '',
    doc_ref_trans varchar default '',
    doc_saleorder_no varchar default '',
    doc_success int default 0,
    doc_time varchar default '',
    expire_date date,
    expire_day int default 0,
    inquiry_type int default 0,
    is_cancel smallint default 0,
    is_doc_copy smallint default 0,
    is_pos smallint default 0,
    job_code varchar default '',
    last_editor_code varchar default '',
    last_status int default 0,
    lastedit_datetime timestamp,
    location_from varchar default '',
    location_to varchar default '',
    lost_profit_exchange_amount numeric default 0,
    member_code varchar default '',
    pass_book_code varchar default '',
    point_telephone varchar default '',
    pos_id varchar default '',
    project_code varchar default '',
    remark varchar default '',
    sale_code varchar default '',
    sale_group varchar default '',
    sale_type int default 0,
    service_charge_word varchar default '',
    side_code varchar default '',
    sum_point numeric default 0,
    table_number varchar default '',
    tax_doc_date date,
    tax_doc_no varchar default '',
    total_amount numeric default 0,
    total_before_vat numeric default 0,
    total_cost numeric default 0,
    total_discount numeric default 0,
    total_except_vat numeric default 0,
    total_service_charge numeric default 0,
    total_value numeric default 0,
    total_vat_value numeric default 0,
    trans_flag int default 0,
    trans_type int default 0,
    used_status int default 0,
    used_status_2 int default 0,
    user_approve varchar default '',
    user_request varchar default '',
    vat_rate numeric default 0,
    vat_type int default 0,
    wh_from varchar default '',
    wh_to varchar default ''
);
create unique index ic_trans_doc_no_trans_flag on ic_trans (doc_no, trans_flag);

create table ic_trans_detail (
    roworder serial primary key,
    bank_branch varchar default '',
    bank_name varchar default '',
    barcode varchar default '',
    branch_code varchar default '',
    calc_flag int default 0,
    chq_number varchar default '',
    cust_code varchar default '',
    date_expire date,
    discount varchar default '',
    discount_amount numeric default 0,
    divide_value numeric default 0,
    doc_date date,
    doc_date_calc date,
    doc_no varchar default '',
    doc_ref varchar default '',
    doc_time varchar default '',
    doc_time_calc varchar default '',
    due_date date,
    fee_amount numeric default 0,
    inquiry_type int default 0,
    is_get_price numeric default 0,
    is_serial_number smallint default 0,
    item_code varchar default '',
    item_code_main varchar default '',
    item_name varchar default '',
    item_name_en varchar default '',
    item_type int default 0,
    last_status int default 0,
    line_number int default 0,
    lot_number_1 varchar default '',
    mfd_date date,
    mfn_name varchar default '',
    price numeric default 0,
    price_default numeric default 0,
    profit_lost_cost_amount numeric default 0,
    qty numeric(18,4) default 0,
    ratio numeric default 0,
    ref_doc_no varchar default '',
    ref_guid varchar default '',
    ref_row int default 0,
    remark varchar default '',
    sale_code varchar default '',
    set_ref_line varchar default '',
    set_ref_price numeric default 0,
    set_ref_qty numeric default 0,
    shelf_code varchar default '',
    shelf_code_2 varchar default '',
    stand_value numeric default 0,
    start_qty numeric default 0,
    sum_amount numeric default 0,
    sum_amount_2 numeric default 0,
    sum_amount_exclude_vat numeric default 0,
    sum_of_cost numeric default 0,
    tax_type int default 0,
    total_qty numeric default 0,
    trans_flag int default 0,
    trans_type int default 0,
    transfer_amount numeric default 0,
    unit_code varchar default '',
    unit_name varchar default '',
    unit_name_en varchar default '',
    vat_type int default 0,
    wh_code varchar default '',
    wh_code_2 varchar default ''
);
create index ic_trans_detail_doc_no_trans_flag_line_number on ic_trans_detail (doc_no, trans_flag, line_number);

create table ic_trans_detail_allocate (
    roworder serial primary key,
    allocate_code varchar default '',
    amount numeric default 0,
    doc_date date,
    doc_line_number int default 0,
    doc_no varchar default '',
    ratio numeric default 0,
    trans_flag int default 0
);
create index ic_trans_detail_allocate_doc_no on ic_trans_detail_allocate (doc_no);

create table ic_trans_detail_department (
    roworder serial primary key,
    amount numeric default 0,
    department_code varchar default '',
    doc_date date,
    doc_line_number int default 0,
    doc_no varchar default '',
    ratio numeric default 0,
    trans_flag int default 0
);
create index ic_trans_detail_department_doc_no on ic_trans_detail_department (doc_no);

create table ic_trans_detail_jobs (
    roworder serial primary key,
    doc_date date,
    doc_line_number int default 0,
    doc_no varchar default '',
    job_code varchar default '',
    trans_flag int default 0
);
create index ic_trans_detail_jobs_doc_no on ic_trans_detail_jobs (doc_no);

create table ic_trans_detail_lot (
    roworder serial primary key,
    item_code varchar default ''
);

create table ic_trans_detail_project (
    roworder serial primary key,
    amount numeric default 0,
    doc_date date,
    doc_line_number int default 0,
    doc_no varchar default '',
    project_code varchar default '',
    ratio numeric default 0,
    trans_flag int default 0
);
create index ic_trans_detail_project_doc_no on ic_trans_detail_project (doc_no);

create table ic_trans_detail_promotion (
    roworder serial primary key,
    doc_no varchar default '',
    line_number int default 0,
    price numeric default 0,
    promotion_code varchar default '',
    promotion_name varchar default '',
    qty numeric default 0,
    sum_amount numeric default 0,
    trans_flag int default 0
);
create index ic_trans_detail_promotion_doc_no_trans_flag_line_number on ic_trans_detail_promotion (doc_no, trans_flag, line_number);

create table ic_trans_detail_site (
    roworder serial primary key,
    doc_date date,
    doc_line_number int default 0,
    doc_no varchar default '',
    site_code varchar default '',
    trans_flag int default 0
);
create index ic_trans_detail_site_doc_no on ic_trans_detail_site (doc_no);

create table ic_trans_discount_group (
    roworder serial primary key,
    discount_amount numeric default 0,
    discount_group_code varchar default '',
    discount_word varchar default '',
    doc_no varchar default '',
    group_amount numeric default 0
);
create index ic_trans_discount_group_doc_no on ic_trans_discount_group (doc_no);

create table ic_trans_serial_number (
    roworder serial primary key,
    cust_code varchar default '',
    doc_line_number int default 0,
    doc_no varchar default '',
    ic_code varchar default '',
    serial_number varchar default '',
    trans_flag int default 0,
    wh_code varchar default '',
    shelf_code varchar default ''
);
create index ic_trans_serial_number_doc_no_trans_flag on ic_trans_serial_number (doc_no, trans_flag);

create table ic_trans_shipment (
    roworder serial primary key,
    cust_code varchar default '',
    destination varchar default '',
    doc_date date,
    doc_no varchar default '',
    latitude numeric default 0,
    logistic_area varchar default '',
    longitude numeric default 0,
    remark varchar default '',
    remark_2 varchar default '',
    ship_code varchar default '',
    trans_flag int default 0,
    transport_address varchar default '',
    transport_amper varchar default '',
    transport_code varchar default '',
    transport_country varchar default '',
    transport_fax varchar default '',
    transport_name varchar default '',
    transport_province varchar default '',
    transport_tambon varchar default '',
    transport_telephone varchar default ''
);
create index ic_trans_shipment_doc_no_trans_flag on ic_trans_shipment (doc_no, trans_flag);

create table ic_unit (
    roworder serial primary key,
    code varchar default '',
    guid_code varchar default '',
    name_1 varchar default '',
    name_2 varchar default '',
    status int default 0
);
create unique index ic_unit_code on ic_unit (code);

create table ic_unit_use (
    roworder serial primary key,
    code varchar default '',
    divide_value numeric default 0,
    ic_code varchar default '',
    stand_value numeric default 0
);
create unique index ic_unit_use_ic_code_code on ic_unit_use (ic_code, code);

create table ic_warehouse (
    roworder serial primary key,
    address varchar default '',
    branch_code varchar default '',
    branch_use varchar default '',
    code varchar default '',
    fax varchar default '',
    guid_code varchar default '',
    name_1 varchar default '',
    name_2 varchar default '',
    status int default 0,
    telephone varchar default '',
    user_group varchar default '',
    wh_manager varchar default ''
);
create unique index ic_warehouse_code on ic_warehouse (code);

create table ic_wh_shelf (
    roworder serial primary key,
    ic_code varchar default '',
    shelf_code varchar default '',
    wh_code varchar default ''
);
create index ic_wh_shelf_ic_code_wh_code_shelf_code on ic_wh_shelf (ic_code, wh_code, shelf_code);

create table images (
    roworder serial primary key,
    guid_code varchar default '',
    image_file bytea,
    image_id varchar default ''
);

create table logs (
    roworder serial primary key,
    computer_name varchar default '',
    data1 varchar default '',
    data2 varchar default '',
    date_time timestamp,
    doc_amount numeric default 0,
    doc_amount_old numeric default 0,
    doc_date date,
    doc_date_old date,
    doc_no varchar default '',
    doc_no_old varchar default '',
    function_code varchar default '',
    function_type int default 0,
    guid varchar default '',
    menu_name varchar default '',
    screen_code varchar default '',
    user_code varchar default ''
);

create table manufacturer_list (
    roworder serial primary key,
    code varchar default '',
    name_1 varchar default ''
);
create unique index manufacturer_list_code on manufacturer_list (code);

-- Cash a cashier hands in at the end of a shift (the money hand-in screens of the point of sale).
create table poscashiersettle (
    roworder serial primary key,
    machinecode varchar default '',
    docdate date,
    doc_time varchar default '',
    docno varchar default '',
    cashiercode varchar default '',
    cashier_password varchar default '',
    cashamount numeric default 0,
    manager_code varchar default '',
    manager_password varchar default '',
    remark varchar default ''
);

create table pos_id (
    roworder serial primary key,
    doc_format_deposit_return varchar default '',
    doc_format_deposit_return_cancel varchar default '',
    machinecode varchar default '',
    pos_id varchar default ''
);

create table qc_approved_vendor_list (
    roworder serial primary key,
    doc_date date,
    doc_no varchar default '',
    item_code varchar default '',
    manufacturer_code varchar default '',
    supplier_code varchar default ''
);
create index qc_approved_vendor_list_doc_no on qc_approved_vendor_list (doc_no);

create table sml_access_list (
    roworder serial primary key,
    access_time timestamp,
    access_type int default 0,
    user_code varchar default '',
    computer_name varchar default '',
    database_code varchar default ''
);

create table sml_custom_language (
    roworder serial primary key,
    language_code varchar default '',
    code varchar default '',
    name_1 varchar default ''
);

create table sml_database_group (
    roworder serial primary key,
    group_code varchar default '',
    group_name varchar default ''
);

create table sml_database_group_admin (
    roworder serial primary key,
    group_code varchar default '',
    admin_code varchar default ''
);

create table sml_database_list (
    roworder serial primary key,
    data_group varchar default '',
    data_code varchar default '',
    data_name varchar default '',
    data_database_name varchar default ''
);

create table sml_database_list_user_and_group (
    roworder serial primary key,
    data_group varchar default '',
    data_code varchar default '',
    user_or_group_code varchar default '',
    user_or_group_status int default 0
);

create table sml_group_list (
    roworder serial primary key,
    group_code varchar default '',
    group_name varchar default '',
    active_status int default 0,
    search varchar default ''
);

create table sml_guid (
    roworder serial primary key,
    guid_code varchar default '',
    login_time timestamp,
    last_access_time timestamp,
    user_code varchar default '',
    computer_name varchar default '',
    database_code varchar default ''
);
create index sml_guid_guid_code on sml_guid (guid_code);

create table sml_language (
    roworder serial primary key,
    thai_lang varchar default '',
    english_lang varchar default '',
    chinese_lang varchar default '',
    malay_lang varchar default '',
    india_lang varchar default '',
    lao_lang varchar default ''
);

create table sml_permission_links (
    roworder serial primary key,
    menu_code varchar default '',
    menu_main varchar default '',
    menu_name varchar default ''
);

create table sml_permissions_group (
    roworder serial primary key,
    usercode varchar default '',
    image_file varchar default '',
    system_id varchar default '',
    guid_code varchar default '',
    menucode varchar default '',
    menuname varchar default '',
    isread int default 0,
    isadd int default 0,
    isdelete int default 0,
    isedit int default 0
);

create table sml_permissions_user (
    roworder serial primary key,
    usercode varchar default '',
    image_file varchar default '',
    system_id varchar default '',
    guid_code varchar default '',
    menucode varchar default '',
    menuname varchar default '',
    isread int default 0,
    isadd int default 0,
    isdelete int default 0,
    isedit int default 0
);

create table sml_resource (
    roworder serial primary key,
    data_group varchar default '',
    code varchar default '',
    name_1 varchar default '',
    name_2 varchar default '',
    name_3 varchar default '',
    name_4 varchar default '',
    name_5 varchar default '',
    name_6 varchar default '',
    status int default 0,
    length int default 0
);

create table sml_screen_capture (
    roworder serial primary key,
    guid_code varchar default '',
    request int default 0,
    capture_time timestamp,
    capture_screen bytea,
    computer_name varchar default '',
    database_code varchar default '',
    user_code varchar default '',
    capture_screen_thumbnail bytea
);

create table sml_screen_realtime (
    roworder serial primary key,
    computer_name varchar default '',
    screen_thumbnail bytea,
    request_time timestamp,
    update_time timestamp
);

create table sml_user_and_group (
    roworder serial primary key,
    user_code varchar default '',
    group_code varchar default ''
);

create table sml_user_list (
    roworder serial primary key,
    user_code varchar default '',
    user_name varchar default '',
    user_password varchar default '',
    user_level int default 0,
    active_status int default 0,
    search varchar default '',
    device_id varchar default ''
);
create unique index sml_user_list_user_code on sml_user_list (user_code);

create table sml_view_template (
    roworder serial primary key,
    screen_code varchar default '',
    screen_group int default 0,
    name_1 varchar default '',
    name_2 varchar default '',
    table_name varchar default '',
    table_list varchar default '',
    width_persent int default 0,
    sort varchar default '',
    sort_mode int default 0,
    filter varchar default ''
);
create index sml_view_template_screen_code on sml_view_template (screen_code);

create table sml_view_template_column (
    roworder serial primary key,
    screen_code varchar default '',
    column_number int default 0,
    column_name varchar default '',
    column_name_2 varchar default '',
    column_field_name varchar default '',
    column_field_sort varchar default '',
    column_type int default 0,
    column_format varchar default '',
    column_resource varchar default '',
    column_field_search varchar default '',
    column_width int default 0,
    column_no_search int default 0
);
create index sml_view_template_column_screen_code on sml_view_template_column (screen_code);

create table sync_access_log (
    roworder serial primary key,
    branch_code varchar default '',
    date_time timestamp
);

create table sync_branch_list (
    roworder serial primary key,
    access_code varchar default '',
    active varchar default '',
    branch_code varchar default '',
    branch_computer_name varchar default '',
    end_sync_time varchar default '',
    start_sync_time varchar default '',
    sync_time_active varchar default '',
    wait_time varchar default ''
);

create table sync_change_code (
    roworder serial primary key,
    branch_code varchar default '',
    change_mode varchar default '',
    new_code varchar default '',
    old_code varchar default ''
);

create table sync_field_list (
    roworder serial primary key,
    default_value varchar default '',
    field_name varchar default '',
    table_name varchar default ''
);

create table sync_log (
    roworder serial primary key,
    branch_code varchar default '',
    date_time timestamp,
    message varchar default ''
);

create table sync_receive_data (
    roworder serial primary key,
    branch_code varchar default '',
    sync_count int default 0,
    table_name varchar default ''
);

create table sync_reset_receive_data (
    roworder serial primary key,
    branch_code varchar default '',
    table_name varchar default ''
);

create table sync_send_data (
    roworder serial primary key,
    branch_code varchar default '',
    command_mode int default 0,
    guid varchar default '',
    table_name varchar default ''
);

create table sync_send_data_truncate_table (
    roworder serial primary key,
    branch_code varchar default '',
    table_name varchar default ''
);

create table sync_table_list (
    roworder serial primary key,
    always_sync int default 0,
    table_name varchar default '',
    trans_command varchar default '',
    trans_type int default 0
);

create table table_master (
    roworder serial primary key,
    name_1 varchar default '',
    number varchar default ''
);

create table table_order (
    roworder serial primary key,
    guid_line varchar default ''
);

create table table_order_cancel (
    roworder serial primary key,
    cancel_flag int default 0,
    guid_line varchar default '',
    item_code varchar default '',
    item_name varchar default '',
    sum_amount numeric default 0,
    table_number_2 varchar default ''
);

create table table_order_doc (
    roworder serial primary key,
    cashier_doc_no varchar default '',
    doc_no varchar default ''
);
create index table_order_doc_doc_no on table_order_doc (doc_no);

create table table_trans (
    roworder serial primary key,
    cashier_doc_no varchar default '',
    close_doc_time varchar default '',
    open_doc_time varchar default '',
    table_number varchar default ''
);
-- Rows the code assumes ------------------------------------------------------------------------

-- The company profile (one row; _g.g._companyProfileLoad reads it) and the options row
-- ((select discout_type from erp_option) must give at most one row).
insert into erp_company_profile (company_name_1, company_name_eng, branch_code, branch_status, vat_rate,
    item_amount_decimal, item_qty_decimal, gl_no_decimal, home_currency, home_currency_name)
values ('บริษัท ตัวอย่าง จำกัด', 'Example Company Limited', '00', 0, 7, 2, 2, 2, 'THB', 'บาท');
insert into erp_option (discout_type, purchase_request_until_end) values (0, 0);

-- Account periods: twelve calendar months a year (status 0 = open).
insert into erp_account_period (period_year, period_number, date_start, date_end, status)
select y, m, make_date(y, m, 1), (make_date(y, m, 1) + interval '1 month' - interval '1 day')::date, 0
from generate_series(2020, 2035) as y, generate_series(1, 12) as m
order by y, m;

-- Document formats of the screen codes the screens search by. In format, @ is the format code,
-- YYYY/YY/MM/DD the document date and a run of # the running number.
insert into erp_doc_format (code, name_1, screen_code, format, doc_running, vat_type) values
('SI', 'ขายสินค้าและบริการ', 'SI', '@YYMM-####', '', 0),
('CAB', 'เงินสดยกมา', 'CAB', '@YYMM-####', '', 0),
('BBL', 'เงินฝากธนาคารยกมา', 'BBL', '@YYMM-####', '', 0),
('CSC', 'ปิดบัญชีต้นทุนขาย', 'CSC', '@YYMM-####', '', 0),
('IA', 'ปรับปรุงสต๊อกเพิ่ม', 'IA', '@YYMM-####', '', 0),
('IS', 'ปรับปรุงสต๊อกลด', 'IS', '@YYMM-####', '', 0),
('SJV', 'ปิดบัญชีสิ้นงวด', 'SJV', '@YYMM-####', '', 0),
('QCR', 'ตรวจสอบคุณภาพซ้ำ', 'QCR', '@YYMM-####', '', 0),
('QCLAB', 'ผลตรวจสอบคุณภาพ', 'QCLAB', '@YYMM-####', '', 0),
('QCVDA', 'อนุมัติผู้จำหน่าย', 'QCVDA', '@YYMM-####', '', 0);
-- The asset sale screen (016) numbers its documents and tax invoices by screen code AS.
insert into erp_doc_format (code, name_1, screen_code, format, tax_format, doc_running, vat_type) values
('AS', 'ขายทรัพย์สิน', 'AS', '@YYMM-####', '@YYMM-####', '', 1);

-- One unit, warehouse and shelf (the condition screens preset the first shelf row).
insert into ic_unit (code, name_1, status) values ('PCS', 'ชิ้น', 0);
insert into ic_warehouse (code, name_1, status) values ('WH01', 'คลังสินค้าหลัก', 0);
insert into ic_shelf (code, name_1, whcode, wh_code, status) values ('SH01', 'ที่เก็บหลัก', 'WH01', 'WH01', 0);
