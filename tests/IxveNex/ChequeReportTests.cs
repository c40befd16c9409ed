/*
 * Checks the cheque reports against a shared database. The class fixture inserts suppliers, a
 * customer, a bank, a user and document formats once for the class. The test class constructor
 * then empties the cheque and transaction tables, so each test sees only its own inserts. A test
 * inserts cheques and their movements, fills a condition screen with dates, a status or pass book
 * codes, and exports a report. It then compares the lines after the column titles, either whole or
 * through Groups, which drops the per-cheque detail. Conditions are reused and changed between
 * exports, so the order of steps inside a test matters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxveNex.report;
using Xunit;

namespace Tests.IxveNex
{
    /// <summary>
    /// xUnit builds one instance for the whole class. The master rows inserted here stay for every
    /// test, because the test constructor never deletes these tables. Their names show up in the
    /// expected detail lines, such as 'Supplier A', 'Bangkok Bank' and 'S01/Somchai', so changing a
    /// row here changes those assertions.
    /// </summary>
    public class ChequeDatabase : QcDatabase
    {
        public ChequeDatabase() : base("t_qc_cheque")
        {
            // The document format codes RC and RR are the ones the receipt and movement rows below
            // refer to through doc_format_code.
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
        /// <summary>
        /// This is the class-wide fixture, shared by every test in this class.
        /// </summary>
        readonly ChequeDatabase _db;

        public ChequeReportTests(ChequeDatabase db)
        {
            _db = db;
            // This runs before each test, because xUnit creates a new instance of the class per
            // test. It clears the cheque list, cheque movements, stock documents and their lines,
            // and ap_ar_trans, and keeps the fixture's master rows. Without it, cheques from one
            // test would add to another test's counts and totals.
            _db.Sql("delete from cb_chq_list", "delete from cb_trans_detail", "delete from ic_trans_detail", "delete from ic_trans", "delete from ap_ar_trans");
        }

        /// <summary>The exported rows after the column titles.</summary>
        static List<string> Rows(List<string> export)
        {
            // Lines are skipped up to and including the first one holding the cheque-number column
            // title, so report titles and condition lines stay out of the comparison. If no line
            // holds that title, the result is an empty list.
            return export.SkipWhile(line => !line.Contains("เลขที่เช็ค")).Skip(1).ToList();
        }

        [Fact]
        public void PaidChequesByDateAndStatus()
        {
            // Two paid cheques (chq_type 2) are both received on 10 March, inside the 1–31 March
            // range set below. CHQ100 is at status 0 for 5,000 and CHQ101 at status 2 for 700.
            // Both reference supplier A001, bank BBL and pass book PB1.
            _db.Sql("insert into cb_chq_list (chq_type, chq_number, chq_get_date, chq_due_date, status, amount, doc_ref, ap_ar_code, bank_code, pass_book_code) values "
                + "(2, 'CHQ100', '2024-03-10', '2024-04-10', 0, 5000, 'PV001', 'A001', 'BBL', 'PB1'), "
                + "(2, 'CHQ101', '2024-03-10', '2024-04-10', 2, 700, 'RV002', 'A001', 'BBL', 'PB1')");
            _conditionReportChqPayByStatusForm condition = new _conditionReportChqPayByStatusForm("pay");
            condition._screen._setDataDate(_g.d.resource_report._from_date, new DateTime(2024, 3, 1));
            condition._screen._setDataDate(_g.d.resource_report._to_date, new DateTime(2024, 3, 31));
            // With no status chosen, both cheques fall under the single date 10/03/2024. Each
            // status gets its own heading, detail line and total line, and one closing count line
            // ends the list: eight lines in all.
            Assert.Equal(new[]
            {
                "10/03/2024", "เช็คในมือ", "\tCHQ100\t10/04/2024\tPV001\tA001\tSupplier A\tBBL\tPB1\tBangkok Bank\t\t5,000.00\t", "\tรวม : 10/03/2024 เช็คในมือ 1 ฉบับ\t5,000.00\t",
                "เช็คผ่าน", "\tCHQ101\t10/04/2024\tRV002\tA001\tSupplier A\tBBL\tPB1\tBangkok Bank\t\t700.00\t", "\tรวม : 10/03/2024 เช็คผ่าน 1 ฉบับ\t700.00\t", "\tเช็ค R จำนวน  1 ฉบับ\t\t"
            }, Rows(Qc.Export(new report_chq_pay_by_status(), condition)));
            // The first status of the list is the cheque in hand (0).
            condition._screen._setComboBox("chq_status", 1);
            // Restricting to the in-hand status leaves four lines, fewer than the eight of the
            // unfiltered export, because CHQ101 drops out.
            Assert.Equal(4, Rows(Qc.Export(new report_chq_pay_by_status(), condition)).Count);
            condition._screen._setComboBox("chq_status", 2);
            // The third combo entry keeps CHQ101, whose status total is its own 700.00.
            Assert.Contains("\tรวม : 10/03/2024 เช็คผ่าน 1 ฉบับ\t700.00\t", Rows(Qc.Export(new report_chq_pay_by_status(), condition)));
            // The document type box looks up document formats, the pass book box pass books.
            Assert.Equal("search_erp_doc_format", ((System.Collections.ArrayList)Qc.Call(condition, "_getSearchName", "doc_format_code", "doc_format_code"))[0]);
            // Element 0 of the returned list is the search screen name the condition uses for that
            // field.
            Assert.Equal("screen_pass_book", ((System.Collections.ArrayList)Qc.Call(condition, "_getSearchName", "pass_book_code", "pass_book_code"))[0]);
        }

        [Fact]
        public void ReceivedChequesByDateAndStatus()
        {
            // Two received cheques (chq_type 1) are both linked by trans_flag 44 to stock
            // documents T001 and T002. Those documents carry sale_code S01, which the detail line
            // prints as 'S01/Somchai'. CHQ100 has external_chq 1 and CHQ101 has external_chq 0, so
            // the summary lines count them as out-of-area and in-area respectively.
            _db.Sql("insert into cb_chq_list (chq_type, chq_number, chq_get_date, chq_due_date, status, amount, doc_ref, ap_ar_code, bank_code, external_chq, trans_flag) values "
                + "(1, 'CHQ100', '2024-03-10', '2024-04-10', 0, 5000, 'T001', 'C001', 'BBL', 1, 44), (1, 'CHQ101', '2024-03-10', '2024-04-10', 1, 300, 'T002', 'C001', 'BBL', 0, 44)",
                "insert into ic_trans (doc_no, trans_flag, sale_code) values ('T001', 44, 'S01'), ('T002', 44, 'S01')");
            _conditionReportChqReceivedByStatusForm condition = new _conditionReportChqReceivedByStatusForm("รายงานรายละเอียดเช็ครับ-ตามวันที่รับ-ตามสถานะเช็ค");
            condition._screen._setDataDate(_g.d.resource_report._from_date, new DateTime(2024, 3, 1));
            condition._screen._setDataDate(_g.d.resource_report._to_date, new DateTime(2024, 3, 31));
            // Only CHQ100 (status 0) is kept. Its detail line starts with the (C) marker of an
            // external cheque. The closing line splits the 5,000.00 into 0 in-area cheques, 1
            // out-of-area cheque and 0 drafts.
            condition._screen._setComboBox("chq_status", 1);
            Assert.Equal(new[]
            {
                "10/03/2024", "เช็คในมือ", "(C)\tCHQ100\t10/04/2024\tT001\tC001\tCustomer C\tBBL\tBangkok Bank\t\t5,000.00\tS01/Somchai", "\tรวม : 10/03/2024 เช็คในมือ 1 ฉบับ เช็คนอกเขต 1 ฉบับ\t5,000.00\t",
                "\tเช็ค T จำนวน  1 ฉบับ มูลค่า 5,000.00 บาท  ในเขต (B) - 0 ฉบับ มูลค่า 0.00 บาท  นอกเขต(C) 1 ฉบับ มูลค่า 5,000.00 บาท  ดร๊าฟ - 0 ฉบับ มูลค่า 0.00 บาท\t\t"
            }, Rows(Qc.Export(new _report_chq_receive_by_status(), condition)));
            condition._screen._setComboBox("chq_status", 2);
            // The next status entry keeps CHQ101 (status 1), listed as deposited and in-area
            // because its external_chq is 0, for 300.00.
            Assert.Contains("\tรวม : 10/03/2024 เช็คนำฝาก 1 ฉบับ เช็คในเขต 1 ฉบับ\t300.00\t", Rows(Qc.Export(new _report_chq_receive_by_status(), condition)));
            Assert.Equal("search_erp_doc_format", ((System.Collections.ArrayList)Qc.Call(condition, "_getSearchName", "doc_format_code", "doc_format_code"))[0]);
        }

        /// <summary>CHQ200 received on RC001 (1 March) and deposited on 5 March; CHQ201 received the same day and set up as a new debt on 7 March.</summary>
        void ReceivedCheques()
        {
            // The receipt RC001 is seeded as cb_trans_detail lines with flag 239 and an
            // ap_ar_trans header with sale S01 and format RC. The two cheques are added to
            // cb_chq_list at current statuses 1 and 8. Two ic_trans movements follow. DP001 (flag
            // 410) on 5 March names CHQ200 in chq_number and pass book PB1 in item_code. ND001
            // (flag 418) on 7 March has an empty chq_number and carries CHQ201 in item_code. The
            // tests below show the at-date reports listing each cheque by the last of these
            // movements on or before the chosen date.
            _db.Sql("insert into cb_trans_detail (doc_no, doc_date, trans_flag, doc_type, trans_number_type, trans_number, chq_due_date, ap_ar_code, bank_code, sum_amount, external_chq, status, chq_on_hand) values "
                + "('RC001', '2024-03-01', 239, 2, 1, 'CHQ200', '2024-04-01', 'C001', 'BBL', 10000, 0, 0, 0), ('RC001', '2024-03-01', 239, 2, 1, 'CHQ201', '2024-04-01', 'C001', 'BBL', 2000, 0, 0, 0)",
                "insert into ap_ar_trans (doc_no, doc_date, trans_flag, sale_code, doc_format_code, cust_code) values ('RC001', '2024-03-01', 239, 'S01', 'RC', 'C001')",
                "insert into cb_chq_list (chq_type, chq_number, chq_get_date, chq_due_date, status, amount, doc_ref, ap_ar_code, bank_code, external_chq, trans_flag, person_code) values "
                + "(1, 'CHQ200', '2024-03-01', '2024-04-01', 1, 10000, 'RC001', 'C001', 'BBL', 0, 239, 'S01'), (1, 'CHQ201', '2024-03-01', '2024-04-01', 8, 2000, 'RC001', 'C001', 'BBL', 0, 239, 'S01')",
                "insert into ic_trans (doc_no, doc_date, trans_flag, doc_format_code) values ('DP001', '2024-03-05', 410, 'RC'), ('ND001', '2024-03-07', 418, 'RC')",
                "insert into ic_trans_detail (doc_no, doc_date, trans_flag, chq_number, doc_ref, item_code, bank_name, sum_amount, sum_amount_2, last_status) values "
                + "('DP001', '2024-03-05', 410, 'CHQ200', 'RC001', 'PB1', 'BBL', 10000, 10000, 0), ('ND001', '2024-03-07', 418, '', 'RC001', 'CHQ201', 'BBL', 2000, 2000, 0)");
        }

        static _conditionReportChqReceivedByStatusForm AtDate(string name, DateTime at)
        {
            _conditionReportChqReceivedByStatusForm condition = new _conditionReportChqReceivedByStatusForm(name);
            // Only the at-date is set here. Callers add receive dates, due dates or pass book
            // codes to the returned condition afterwards.
            condition._screen._setDataDate(_g.d.resource_report._at_date, at);
            return condition;
        }

        /// <summary>The group and status lines and the status totals of a report.</summary>
        static List<string> Groups(List<string> export)
        {
            // Date, status and total lines are kept. Lines starting with '(' (cheque details with
            // a marker) and lines starting with a tab and the word for cheque (closing count
            // lines) are dropped, so assertions check grouping and totals rather than every detail
            // column.
            return Rows(export).Where(line => !line.StartsWith("(") && !line.StartsWith("\tเช็ค")).ToList();
        }

        [Fact]
        public void ReceivedChequesStatusAtADate()
        {
            ReceivedCheques();
            string name = "รายงานรายละเอียดเช็ครับ-ตามวันที่-ตามสถานะเช็ค";
            // On 3 March neither movement has happened yet. Both cheques are therefore still in
            // hand under their receive date 01/03/2024, with 10,000 + 2,000 = 12,000.00.
            Assert.Equal(new[]
            {
                "01/03/2024", "เช็คในมือ", "\tรวม : 01/03/2024 เช็คในมือ 2 ฉบับ เช็คในเขต 2 ฉบับ\t12,000.00\t0.00\t12,000.00\t", "\tรวมทั้งสิ้น : 2 ฉบับ เช็คในเขต 2 ฉบับ รวมมูลค่า 12,000.00 บาท\t\t\t\t"
            }, Groups(Qc.Export(new _report_chq_receive_status_by_date(), AtDate(name, new DateTime(2024, 3, 3)))));
            // A cheque set up as a new debt (418, the cheque number in item_code) leaves the hand.
            Assert.Equal(new[]
            {
                "01/03/2024", "เช็คนำฝาก", "\tรวม : 01/03/2024 เช็คนำฝาก 1 ฉบับ เช็คในเขต 1 ฉบับ\t10,000.00\t0.00\t10,000.00\t",
                "เช็คตั้งหนี้ใหม่", "\tรวม : 01/03/2024 เช็คตั้งหนี้ใหม่ 1 ฉบับ เช็คในเขต 1 ฉบับ\t2,000.00\t0.00\t2,000.00\t", "\tรวมทั้งสิ้น : 2 ฉบับ เช็คในเขต 2 ฉบับ รวมมูลค่า 12,000.00 บาท\t\t\t\t"
            }, Groups(Qc.Export(new _report_chq_receive_status_by_date(), AtDate(name, new DateTime(2024, 3, 10)))));
            // On its deposit day CHQ200 is listed once, under its new status.
            Assert.Equal(new[]
            {
                "เช็คในมือ", "\tรวม : เช็คในมือ 1 ฉบับ เช็คในเขต 1 ฉบับ\t2,000.00\t0.00\t2,000.00\t",
                "เช็คนำฝาก", "\tรวม : เช็คนำฝาก 1 ฉบับ เช็คในเขต 1 ฉบับ\t10,000.00\t0.00\t10,000.00\t", "\tรวมทั้งสิ้น : 2 ฉบับ เช็คในเขต 2 ฉบับ รวมมูลค่า 12,000.00 บาท\t\t\t\t"
            }, Groups(Qc.Export(new _report_chq_receive_status_by_date_2(), AtDate(name, new DateTime(2024, 3, 5)))));
            // After its new debt (418) on 7 March CHQ201 is no longer in hand, though that status is not listed.
            Assert.DoesNotContain("เช็คในมือ", Groups(Qc.Export(new _report_chq_receive_status_by_date_2(), AtDate(name, new DateTime(2024, 3, 10)))));
            // The last-status report groups by the date of each cheque's latest movement instead
            // of its receive date: 05/03/2024 for CHQ200's deposit and 07/03/2024 for CHQ201's new
            // debt. Take(5) keeps the comparison to the first group and the heading of the second.
            Assert.Equal(new[]
            {
                "05/03/2024", "เช็คนำฝาก", "\tรวม : 05/03/2024 เช็คนำฝาก 1 ฉบับ เช็คในเขต 1 ฉบับ\t10,000.00\t0.00\t10,000.00\t", "07/03/2024", "เช็คตั้งหนี้ใหม่"
            }, Groups(Qc.Export(new _report_chq_receive_last_status_by_date(), AtDate("รายงานรายละเอียดเช็ครับ - ณ วันที่", new DateTime(2024, 3, 10)))).Take(5));
        }

        [Fact]
        public void ReceivedChequesByDueDateAndTwoPassBookRanges()
        {
            ReceivedCheques();
            string name = "รายงานรายละเอียดเช็ครับ-ตามวันที่-ตามสถานะเช็ค";
            // The second date pair of the screen is the due date: both cheques fall due on 1 April.
            _conditionReportChqReceivedByStatusForm due = AtDate(name, new DateTime(2024, 3, 3));
            due._screen._setDataDate(_g.d.resource_report._from_receive_date, new DateTime(2024, 3, 1));
            due._screen._setDataDate(_g.d.resource_report._to_receive_date, new DateTime(2024, 3, 31));
            due._screen._setDataDate(_g.d.resource_report._from_date, new DateTime(2024, 4, 1));
            // The receive range covers the 1 March receipt and the due range covers 1 April, so
            // both cheques pass both filters and the grand total stays 12,000.00.
            due._screen._setDataDate(_g.d.resource_report._to_date, new DateTime(2024, 4, 30));
            Assert.Contains("\tรวมทั้งสิ้น : 2 ฉบับ เช็คในเขต 2 ฉบับ รวมมูลค่า 12,000.00 บาท\t\t\t\t", Groups(Qc.Export(new _report_chq_receive_status_by_date(), due)));
            // A receive date with no end date takes the cheques received from it on.
            _conditionReportChqReceivedByStatusForm from = AtDate(name, new DateTime(2024, 3, 3));
            from._screen._setDataDate(_g.d.resource_report._from_receive_date, new DateTime(2024, 3, 1));
            // The same condition goes to all three at-date reports. On 3 March both cheques are
            // still in hand, so each report must list that status.
            foreach (SMLReport._report._viewReport report in new SMLReport._report._viewReport[] { new _report_chq_receive_status_by_date(), new _report_chq_receive_status_by_date_2(), new _report_chq_receive_last_status_by_date() })
                Assert.Contains("เช็คในมือ", Groups(Qc.Export(report, from)));
            // Of two passbook ranges, PB1 (where CHQ200 was deposited) lies in the first.
            _conditionReportChqReceivedByStatusForm books = AtDate(name, new DateTime(2024, 3, 10));
            // Codes are separated by commas and a colon marks a range, so PA:PC covers PB1 while
            // PX:PZ covers nothing seeded here.
            books._screen._setDataStr("pass_book_code", "PA:PC,PX:PZ");
            // By 10 March CHQ200 has been deposited through DP001 with PB1, so the first three
            // lines are that deposit under the 01/03/2024 receive date.
            Assert.Equal(new[] { "01/03/2024", "เช็คนำฝาก", "\tรวม : 01/03/2024 เช็คนำฝาก 1 ฉบับ เช็คในเขต 1 ฉบับ\t10,000.00\t0.00\t10,000.00\t" },
                Groups(Qc.Export(new _report_chq_receive_status_by_date(), books)).Take(3));
            Assert.Contains("เช็คนำฝาก", Groups(Qc.Export(new _report_chq_receive_status_by_date_2(), books)));
            Assert.Contains("เช็คนำฝาก", Groups(Qc.Export(new _report_chq_receive_last_status_by_date(), books)));
            // A single code and a range are alternatives too.
            books._screen._setDataStr("pass_book_code", "PB1,PX:PZ");
            Assert.Contains("เช็คนำฝาก", Groups(Qc.Export(new _report_chq_receive_status_by_date(), books)));
            Assert.Contains("เช็คนำฝาก", Groups(Qc.Export(new _report_chq_receive_status_by_date_2(), books)));
            Assert.Contains("เช็คนำฝาก", Groups(Qc.Export(new _report_chq_receive_last_status_by_date(), books)));
        }

        [Fact]
        public void PaidChequesStatusAtADate()
        {
            // Payment PV001 (flag 19) pays supplier AP01 two cheques from pass book PB1: CHQ300
            // for 7,000 and CHQ301 for 900. On 8 March, PP001 (451) passes CHQ300 with PB1 in
            // item_code, and PX001 (452) cancels CHQ301 with an empty item_code.
            _db.Sql("insert into cb_trans_detail (doc_no, doc_date, trans_flag, doc_type, trans_number_type, trans_number, chq_due_date, ap_ar_code, bank_code, sum_amount, external_chq, status, chq_on_hand, pass_book_code) values "
                + "('PV001', '2024-03-02', 19, 2, 2, 'CHQ300', '2024-04-02', 'AP01', 'BBL', 7000, 0, 0, 0, 'PB1'), ('PV001', '2024-03-02', 19, 2, 2, 'CHQ301', '2024-04-02', 'AP01', 'BBL', 900, 0, 0, 0, 'PB1')",
                "insert into ap_ar_trans (doc_no, doc_date, trans_flag, sale_code, doc_format_code, cust_code) values ('PV001', '2024-03-02', 19, 'S01', 'RC', 'AP01')",
                "insert into cb_chq_list (chq_type, chq_number, chq_get_date, chq_due_date, status, amount, doc_ref, ap_ar_code, bank_code, external_chq, trans_flag, pass_book_code) values "
                + "(2, 'CHQ300', '2024-03-02', '2024-04-02', 2, 7000, 'PV001', 'AP01', 'BBL', 0, 19, 'PB1'), (2, 'CHQ301', '2024-03-02', '2024-04-02', 4, 900, 'PV001', 'AP01', 'BBL', 0, 19, 'PB1')",
                "insert into ic_trans (doc_no, doc_date, trans_flag, doc_format_code) values ('PP001', '2024-03-08', 451, 'RC'), ('PX001', '2024-03-08', 452, 'RC')",
                "insert into ic_trans_detail (doc_no, doc_date, trans_flag, chq_number, doc_ref, item_code, bank_name, sum_amount, sum_amount_2, last_status) values "
                + "('PP001', '2024-03-08', 451, 'CHQ300', 'PV001', 'PB1', 'BBL', 7000, 7000, 0), ('PX001', '2024-03-08', 452, 'CHQ301', 'PV001', '', 'BBL', 900, 900, 0)");
            // On 5 March neither movement has happened, so the listing starts with the pay date
            // 02/03/2024 and the plain paid status.
            Assert.Equal(new[] { "02/03/2024", "เช็คจ่าย" }, Groups(Qc.Export(new _report_chq_pay_status_by_date(), Pay(new DateTime(2024, 3, 5)))).Take(2));
            // Passed (451) and cancelled (452) paid cheques.
            Assert.Equal(new[] { "02/03/2024", "เช็คจ่ายผ่าน", "\tรวม : 02/03/2024 เช็คจ่ายผ่าน 1 ฉบับ เช็คในเขต 1 ฉบับ\t7,000.00\t0.00\t7,000.00\t", "เช็คจ่ายยกเลิก" },
                Groups(Qc.Export(new _report_chq_pay_status_by_date(), Pay(new DateTime(2024, 3, 9)))).Take(4));
            // Today the cheques stand in their latest status, as after their last movement.
            Assert.Equal(Groups(Qc.Export(new _report_chq_pay_status_by_date(), Pay(new DateTime(2024, 3, 9)))),
                Groups(Qc.Export(new _report_chq_pay_status_by_date(), Pay(DateTime.Today))));
            // The pass book of a passed cheque is its movement's.
            _report_chq_pay_status_by_date_condition passBook = Pay(new DateTime(2024, 3, 9));
            // PB1 alone still finds CHQ300 after it has passed, through the pass book in the PP001
            // line.
            passBook._screen._setDataStr("pass_book_code", "PB1");
            Assert.Equal(new[] { "02/03/2024", "เช็คจ่ายผ่าน" }, Groups(Qc.Export(new _report_chq_pay_status_by_date(), passBook)).Take(2));
            passBook._screen._setDataStr("pass_book_code", "PB1,PX:PZ");
            // The same check is made with PB1 given as one of two alternatives, then in the
            // last-status report.
            Assert.Equal(new[] { "02/03/2024", "เช็คจ่ายผ่าน" }, Groups(Qc.Export(new _report_chq_pay_status_by_date(), passBook)).Take(2));
            Assert.Contains("เช็คจ่ายผ่าน", Groups(Qc.Export(new _report_chq_pay_last_status_by_date(), passBook)));
            // A receive date with no end date takes the cheques paid from it on.
            _report_chq_pay_status_by_date_condition from = Pay(new DateTime(2024, 3, 9));
            from._screen._setDataDate(_g.d.resource_report._from_receive_date, new DateTime(2024, 3, 1));
            Assert.Contains("เช็คจ่ายผ่าน", Groups(Qc.Export(new _report_chq_pay_status_by_date(), from)));
            Assert.Contains("เช็คจ่ายผ่าน", Groups(Qc.Export(new _report_chq_pay_last_status_by_date(), from)));

            // The first exported line of the last-status report is its title. Its groups are dated
            // by the movement (08/03/2024). The grand total adds both cheques under their two
            // statuses: 7,000 + 900 = 7,900.00.
            List<string> last = Qc.Export(new _report_chq_pay_last_status_by_date(), Pay(new DateTime(2024, 3, 9)));
            Assert.Equal("รายงานรายละเอียดเช็คจ่าย - ณ วันที่", last[0]);
            List<string> groups = Groups(last);
            Assert.Equal(new[] { "08/03/2024", "เช็คจ่ายผ่าน", "\tรวม : 08/03/2024 เช็คจ่ายผ่าน 1 ฉบับ เช็คในเขต 1 ฉบับ\t7,000.00\t0.00\t7,000.00\t" }, groups.Take(3));
            Assert.Contains("\tรวมทั้งสิ้น : 2 ฉบับ เช็คในเขต 2 ฉบับ รวมมูลค่า 7,900.00 บาท\t\t\t\t", groups);
        }

        static _report_chq_pay_status_by_date_condition Pay(DateTime at)
        {
            // This is the paid-cheque counterpart of AtDate: a fresh condition with only the
            // at-date set, so each caller can change it without affecting the others.
            _report_chq_pay_status_by_date_condition condition = new _report_chq_pay_status_by_date_condition("pay");
            condition._screen._setDataDate(_g.d.resource_report._at_date, at);
            return condition;
        }
    }
}
