using System;
using System.Collections.Generic;
using System.Linq;
using IxveNex.report;
using Xunit;

namespace Tests.IxveNex
{
    public class ChequeDatabase : QcDatabase
    {
        public ChequeDatabase() : base("t_qc_cheque")
        {
            this.Sql(
                "insert into ap_supplier (code, name_1) values ('A001', 'Supplier A'), ('AP01', 'Supplier B')",
                "insert into ar_customer (code, name_1) values ('C001', 'Customer C')",
                "insert into erp_bank (code, name_1) values ('BBL', 'Bangkok Bank')",
                "insert into erp_user (code, name_1) values ('S01', 'Somchai')",
                "insert into erp_doc_format (code, form_code_5) values ('RC', 'T'), ('RR', 'R')");
        }
    }

    /// <summary>The cheque reports of 003 (J13-J16c) on cheques in different states.</summary>
    public class ChequeReportTests : IClassFixture<ChequeDatabase>
    {
        readonly ChequeDatabase _db;

        public ChequeReportTests(ChequeDatabase db)
        {
            _db = db;
            _db.Sql("delete from cb_chq_list", "delete from cb_trans_detail", "delete from ic_trans_detail", "delete from ic_trans", "delete from ap_ar_trans");
        }

        static void Dates(SMLReport._report._conditionForm condition, DateTime from, DateTime to)
        {
            condition._screen._setDataDate(_g.d.resource_report._from_date, from);
            condition._screen._setDataDate(_g.d.resource_report._to_date, to);
        }

        [Fact]
        public void PaidChequesByDateAndStatus()
        {
            _db.Sql("insert into cb_chq_list (chq_type, chq_number, chq_get_date, chq_due_date, status, amount, doc_ref, ap_ar_code, bank_code, pass_book_code) values "
                + "(2, 'CHQ100', '2024-03-10', '2024-04-10', 0, 5000, 'PV001', 'A001', 'BBL', 'PB1'), "
                + "(2, 'CHQ101', '2024-03-10', '2024-04-10', 2, 700, 'RV002', 'A001', 'BBL', 'PB1')");
            _conditionReportChqPayByStatusForm condition = new _conditionReportChqPayByStatusForm("pay");
            Dates(condition, new DateTime(2024, 3, 1), new DateTime(2024, 3, 31));
            List<string> all = Qc.Export(new report_chq_pay_by_status(), condition);
            foreach (var l in all) Console.WriteLine("J13 " + l);

            condition._screen._setComboBox("chq_status", 1);
            List<string> inHand = Qc.Export(new report_chq_pay_by_status(), condition);
            foreach (var l in inHand) Console.WriteLine("J13b " + l);
        }
    
        [Fact]
        public void ReceivedChequesByDateAndStatus()
        {
            _db.Sql("insert into cb_chq_list (chq_type, chq_number, chq_get_date, chq_due_date, status, amount, doc_ref, ap_ar_code, bank_code, external_chq, trans_flag) values "
                + "(1, 'CHQ100', '2024-03-10', '2024-04-10', 0, 5000, 'T001', 'C001', 'BBL', 1, 44)",
                "insert into ic_trans (doc_no, trans_flag, sale_code) values ('T001', 44, 'S01')");
            _conditionReportChqReceivedByStatusForm condition = new _conditionReportChqReceivedByStatusForm("รายงานรายละเอียดเช็ครับ-ตามวันที่รับ-ตามสถานะเช็ค");
            Dates(condition, new DateTime(2024, 3, 1), new DateTime(2024, 3, 31));
            foreach (var l in Qc.Export(new _report_chq_receive_by_status(), condition)) Console.WriteLine("J14 " + l);
            condition._screen._setComboBox("chq_status", 1);
            foreach (var l in Qc.Export(new _report_chq_receive_by_status(), condition)) Console.WriteLine("J14b " + l);
        }

        void ReceivedCheque()
        {
            // CHQ200 received on RC001 (1 March), deposited on 5 March.
            _db.Sql("insert into cb_trans_detail (doc_no, doc_date, trans_flag, doc_type, trans_number_type, trans_number, chq_due_date, ap_ar_code, bank_code, sum_amount, external_chq, status, chq_on_hand) values "
                + "('RC001', '2024-03-01', 239, 2, 1, 'CHQ200', '2024-04-01', 'C001', 'BBL', 10000, 0, 0, 0)",
                "insert into ap_ar_trans (doc_no, doc_date, trans_flag, sale_code, doc_format_code, cust_code) values ('RC001', '2024-03-01', 239, 'S01', 'RC', 'C001')",
                "insert into cb_chq_list (chq_type, chq_number, chq_get_date, chq_due_date, status, amount, doc_ref, ap_ar_code, bank_code, external_chq, trans_flag, person_code) values "
                + "(1, 'CHQ200', '2024-03-01', '2024-04-01', 1, 10000, 'RC001', 'C001', 'BBL', 0, 239, 'S01')",
                "insert into ic_trans (doc_no, doc_date, trans_flag, doc_format_code) values ('DP001', '2024-03-05', 410, 'RC')",
                "insert into ic_trans_detail (doc_no, doc_date, trans_flag, chq_number, doc_ref, item_code, bank_name, sum_amount, sum_amount_2, last_status) values "
                + "('DP001', '2024-03-05', 410, 'CHQ200', 'RC001', 'PB1', 'BBL', 10000, 10000, 0)");
        }

        static _conditionReportChqReceivedByStatusForm AtDate(string name, DateTime at)
        {
            _conditionReportChqReceivedByStatusForm condition = new _conditionReportChqReceivedByStatusForm(name);
            condition._screen._setDataDate(_g.d.resource_report._at_date, at);
            return condition;
        }

        [Fact]
        public void ReceivedChequesStatusAtADate()
        {
            ReceivedCheque();
            string name = "รายงานรายละเอียดเช็ครับ-ตามวันที่-ตามสถานะเช็ค";
            foreach (var l in Qc.Export(new _report_chq_receive_status_by_date(), AtDate(name, new DateTime(2024, 3, 3)))) Console.WriteLine("J15a3 " + l);
            foreach (var l in Qc.Export(new _report_chq_receive_status_by_date(), AtDate(name, new DateTime(2024, 3, 10)))) Console.WriteLine("J15a10 " + l);
            foreach (var l in Qc.Export(new _report_chq_receive_status_by_date_2(), AtDate(name, new DateTime(2024, 3, 5)))) Console.WriteLine("J15b5 " + l);
            foreach (var l in Qc.Export(new _report_chq_receive_last_status_by_date(), AtDate("รายงานรายละเอียดเช็ครับ - ณ วันที่", new DateTime(2024, 3, 10)))) Console.WriteLine("J16a " + l);
        }

        [Fact]
        public void PaidChequesStatusAtADate()
        {
            _db.Sql("insert into cb_trans_detail (doc_no, doc_date, trans_flag, doc_type, trans_number_type, trans_number, chq_due_date, ap_ar_code, bank_code, sum_amount, external_chq, status, chq_on_hand, pass_book_code) values "
                + "('PV001', '2024-03-02', 19, 2, 2, 'CHQ300', '2024-04-02', 'AP01', 'BBL', 7000, 0, 0, 0, 'PB1')",
                "insert into ap_ar_trans (doc_no, doc_date, trans_flag, sale_code, doc_format_code, cust_code) values ('PV001', '2024-03-02', 19, 'S01', 'RC', 'AP01')",
                "insert into cb_chq_list (chq_type, chq_number, chq_get_date, chq_due_date, status, amount, doc_ref, ap_ar_code, bank_code, external_chq, trans_flag, pass_book_code) values "
                + "(2, 'CHQ300', '2024-03-02', '2024-04-02', 2, 7000, 'PV001', 'AP01', 'BBL', 0, 19, 'PB1')",
                "insert into ic_trans (doc_no, doc_date, trans_flag, doc_format_code) values ('PP001', '2024-03-08', 451, 'RC')",
                "insert into ic_trans_detail (doc_no, doc_date, trans_flag, chq_number, doc_ref, item_code, bank_name, sum_amount, sum_amount_2, last_status) values "
                + "('PP001', '2024-03-08', 451, 'CHQ300', 'PV001', 'PB1', 'BBL', 7000, 7000, 0)");
            foreach (var l in Qc.Export(new _report_chq_pay_status_by_date(), Pay(new DateTime(2024, 3, 5)))) Console.WriteLine("J16b5 " + l);
            foreach (var l in Qc.Export(new _report_chq_pay_status_by_date(), Pay(new DateTime(2024, 3, 9)))) Console.WriteLine("J16b9 " + l);
            foreach (var l in Qc.Export(new _report_chq_pay_last_status_by_date(), Pay(new DateTime(2024, 3, 9)))) Console.WriteLine("J16c " + l);
        }

        static _report_chq_pay_status_by_date_condition Pay(DateTime at)
        {
            _report_chq_pay_status_by_date_condition condition = new _report_chq_pay_status_by_date_condition("pay");
            condition._screen._setDataDate(_g.d.resource_report._at_date, at);
            return condition;
        }
    }
}
