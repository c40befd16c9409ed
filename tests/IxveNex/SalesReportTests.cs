/*
 * Checks two reports against a database fixture shared by the test class: the AR statement and the
 * monthly product sales with year to date. Each test inserts its own rows with raw SQL, fills a
 * condition screen, and attaches the condition to a report. It then builds the report with dialogs
 * captured, and compares the text the report produced. The AR tests read cells off the built page
 * objects, while the monthly test compares the exported rows.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using IxveNex.report;
using SMLReport._report;
using Xunit;

namespace Tests.IxveNex
{
    /// <summary>
    /// Passes "t_qc_sales" to the base constructor; xUnit creates one instance and hands it to
    /// every test of SalesReportTests.
    /// </summary>
    public class SalesDatabase : QcDatabase
    {
        public SalesDatabase() : base("t_qc_sales")
        {
        }
    }

    /// <summary>The AR statement (J12) and the monthly product sales (J16d).</summary>
    public class SalesReportTests : IClassFixture<SalesDatabase>
    {
        readonly SalesDatabase _db;

        /// <summary>
        /// xUnit builds a new test class instance per test, so these deletes run before every test
        /// and each test's inserts start from emptied tables.
        /// </summary>
        public SalesReportTests(SalesDatabase db)
        {
            _db = db;
            _db.Sql("delete from ic_trans", "delete from ic_trans_detail", "delete from ap_ar_trans", "delete from ap_ar_trans_detail", "delete from ar_customer", "delete from ic_inventory", "delete from ic_group", "delete from erp_user");
        }

        /// <summary>
        /// Reads the text of the first cell only, in the given column of the object at objectIndex;
        /// a column with no cells would throw.
        /// </summary>
        static string Cell(_pageListType page, int objectIndex, int column)
        {
            return ((_cellListType)((_columnListType)((_objectListType)page._objectList[objectIndex])._columnList[column])._cellList[0])._text;
        }

        /// <summary>
        /// Of four invoices, two qualify: INV003 is the only one with inquiry_type 1 and INV004's
        /// credit date 2024-06-09 is past the due date limit 2024-04-30. INV002's 1,500 less the
        /// 500 paid by RE001 leaves 1,000, so the totals are 2 documents and 1,000 + 1,000 =
        /// 2,000.00.
        /// </summary>
        [Fact]
        public void ArStatementForTwoCustomers()
        {
            _db.Sql("insert into erp_user (code, name_1) values ('S01', 'Somchai')",
                "insert into erp_province (code, name_1) values ('10', 'Bangkok')",
                "insert into erp_amper (code, name_1, province) values ('1001', 'Pathumwan', '10')",
                "insert into ar_group (code, name_1) values ('G1', 'Retail')",
                "insert into ar_customer (code, name_1, province, amper) values ('C001', 'Customer One', '10', '1001'), ('C002', 'Customer Two', '10', '1001')",
                "insert into ar_customer_detail (ar_code, group_main) values ('C001', 'G1'), ('C002', 'G1')",
                "insert into ic_trans (doc_no, doc_date, credit_date, trans_flag, inquiry_type, total_amount, cust_code, sale_code) values "
                + "('INV001', '2024-03-05', '2024-04-04', 44, 0, 1000, 'C001', 'S01'), "
                + "('INV002', '2024-03-07', '2024-04-06', 44, 0, 1500, 'C002', 'S01'), "
                + "('INV003', '2024-03-08', '2024-04-07', 44, 1, 800, 'C002', 'S01'), "
                + "('INV004', '2024-03-09', '2024-06-09', 44, 0, 300, 'C002', 'S01')",
                "insert into ap_ar_trans (doc_no, doc_date, trans_flag, cust_code) values ('RE001', '2024-03-20', 239, 'C002')",
                "insert into ap_ar_trans_detail (doc_no, doc_date, trans_flag, billing_no, sum_pay_money) values ('RE001', '2024-03-20', 239, 'INV002', 500)");
            // The condition class is looked up by name in the report's assembly and constructed
            // with "statement". It is then cast to the condition form so that its screen can take
            // dates.
            object condition = Activator.CreateInstance(typeof(_reportARStatement).Assembly.GetType("IxveNex.report._conditionReportARStatement"), "statement");
            SMLReport._report._conditionForm form = (SMLReport._report._conditionForm)condition;
            form._screen._setDataDate(_g.d.resource_report._from_date, new DateTime(2024, 3, 1));
            form._screen._setDataDate(_g.d.resource_report._to_date, new DateTime(2024, 3, 31));
            form._screen._setDataDate(_g.d.resource_report._to_due_date, new DateTime(2024, 4, 30));

            _reportARStatement report = new _reportARStatement();
            // The report's condition is set through the member named "_condition" rather than
            // through the report's own interface.
            Qc.Set(report, "_condition", condition);
            List<string> dialogs = new List<string>();
            // The build runs with any dialog text collected into the list. The test requires the
            // list to stay empty, so a warning or error shown during the build fails it.
            Dialogs.Run(() => report._view1._buildReport(_reportType.Default), dialogs);
            Assert.Empty(dialogs);
            _pageListType page = (_pageListType)Assert.Single(report._view1._pageList);
            // The page is drawn onto an offscreen 900 by 1200 bitmap before its header cells are
            // read.
            using (Bitmap bitmap = new Bitmap(900, 1200))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                report._view1._paper._drawPage(graphics, 0, 0, 0);
            }
            // The collector and the province and customer group of the page, the lines, the page and running totals.
            Assert.Equal("ใบรับบิลเพื่อการเก็บเงินลูกค้า โดย Somchai", Cell(page, 2, 0));
            Assert.Equal("เขต/จังหวัด Bangkok-Retail", Cell(page, 2, 1));
            // Line rows are the objects whose first column is a data column. The texts of their
            // first seven columns are joined with "|" to give one comparable string per row.
            List<string> lines = page._objectList.Cast<_objectListType>().Where(o => o._columnList.Count > 0 && o._columnList[0] is _columnDataListType)
                .Select(o => string.Join("|", o._columnList.Cast<_columnDataListType>().Take(7).Select(c => c._text))).ToList();
            Assert.Equal(new[]
            {
                "1.|INV001|05/03/2024|04/04/2024|C001|Customer One อ.Pathumwan จ.Bangkok|1,000.00",
                "2.|INV002|07/03/2024|06/04/2024|C002|Customer Two อ.Pathumwan จ.Bangkok|1,000.00"
            }, lines);
            // The last two objects hold the totals, with the document count in column 1 and the
            // amount in column 2.
            int count = page._objectList.Count;
            Assert.Equal("2 ใบ", Cell(page, count - 2, 1));
            Assert.Equal("2,000.00", Cell(page, count - 2, 2));
            Assert.Equal("2,000.00", Cell(page, count - 1, 2));
        }

        /// <summary>
        /// Both customers have an invoice in range, and only C002's INV002 may remain once the
        /// start code is set.
        /// </summary>
        [Fact]
        public void ArStatementForAStartCustomerCodeAlone()
        {
            _db.Sql("insert into ar_customer (code, name_1) values ('C001', 'Customer One'), ('C002', 'Customer Two')",
                "insert into ic_trans (doc_no, doc_date, credit_date, trans_flag, inquiry_type, total_amount, cust_code, sale_code) values "
                + "('INV001', '2024-03-05', '2024-04-04', 44, 0, 1000, 'C001', 'S01'), ('INV002', '2024-03-07', '2024-04-06', 44, 0, 1500, 'C002', 'S01')");
            SMLReport._report._conditionForm form = (SMLReport._report._conditionForm)Activator.CreateInstance(typeof(_reportARStatement).Assembly.GetType("IxveNex.report._conditionReportARStatement"), "statement");
            form._screen._setDataDate(_g.d.resource_report._from_date, new DateTime(2024, 3, 1));
            form._screen._setDataDate(_g.d.resource_report._to_date, new DateTime(2024, 3, 31));
            form._screen._setDataDate(_g.d.resource_report._to_due_date, new DateTime(2024, 4, 30));
            // With the end code left empty, only the start code is taken, as for the sale person.
            form._screen._setDataStr("from_customer_code", "C002");

            _reportARStatement report = new _reportARStatement();
            Qc.Set(report, "_condition", form);
            Dialogs.Run(() => report._view1._buildReport(_reportType.Default));
            _pageListType page = (_pageListType)Assert.Single(report._view1._pageList);
            // Column 1 of each data row holds the document number, so this lists the documents
            // printed.
            List<string> docs = page._objectList.Cast<_objectListType>().Where(o => o._columnList.Count > 1 && o._columnList[0] is _columnDataListType)
                .Select(o => ((_columnDataListType)o._columnList[1])._text).ToList();
            Assert.Equal(new[] { "INV002" }, docs);
        }

        /// <summary>
        /// With the at date in March 2024 and the period starting on 2024-01-01, SI001 fills the
        /// month and both SI001 and February's SI000 fill the year to date. Item A's year to date
        /// is 540 + 500 = 1,040 from 6 + 5 = 11 units. The shares are 540 / 900 = 60 % for the
        /// month and 1,040 / 1,600 = 65 % for the year, and group G1 has 1,400 / 1,600 = 87.5 %.
        /// </summary>
        [Fact]
        public void MonthlySalesWithYearToDate()
        {
            _db.Sql("insert into ic_group (code, name_1) values ('G1', 'Group One'), ('G2', 'Group Two')",
                "insert into ic_inventory (code, name_1, group_main) values ('A', 'Item A', 'G1'), ('B', 'Item B', 'G1'), ('C', 'Item C', 'G2')",
                "insert into ic_trans (doc_no, doc_date, trans_flag, total_value, total_discount) values ('SI001', '2024-03-10', 44, 1000, 100), ('SI000', '2024-02-05', 44, 700, 0)",
                "insert into ic_trans_detail (doc_no, doc_date, trans_flag, line_number, item_code, qty, sum_amount, cust_code, sale_code) values "
                + "('SI001', '2024-03-10', 44, 0, 'A', 6, 600, 'C001', 'S01'), ('SI001', '2024-03-10', 44, 1, 'B', 4, 400, 'C001', 'S01'), "
                + "('SI000', '2024-02-05', 44, 0, 'A', 5, 500, 'C001', 'S01'), ('SI000', '2024-02-05', 44, 1, 'C', 2, 200, 'C001', 'S01')");
            report_product_sale_monthly_condition condition = new report_product_sale_monthly_condition("monthly");
            condition._screen._setDataDate(_g.d.resource_report._at_date, new DateTime(2024, 3, 15));
            condition._screen._setDataDate(_g.d.resource_report._from_receive_date, new DateTime(2024, 1, 1));
            // The combo box is set by index, not by text.
            condition._screen._setComboBox("sort_type", 1);
            List<string> dialogs = new List<string>();
            // The export returns each report row as one string with its columns joined by tabs,
            // and it collects dialogs the same way as the AR build.
            List<string> rows = Qc.Export(new report_product_sale_monthly(), condition, dialogs);
            Assert.Empty(dialogs);
            Assert.Equal(new[]
            {
                "รายงานสินค้า ขายประจำเดือน",
                "รหัสสินค้า\tชื่อสินค้า\tมีนาคม 2024\tตั้งแต่ต้นงวด (YTD)\t% มูลค่าขาย/มูลค่าขายรวม",
                "\t\tจำนวนขาย\tมูลค่าขาย(บาท)\tจำนวนขาย\tมูลค่าขาย(บาท)\tมี.ค. 2024\tตั้งแต่ต้นงวด",
                // The bill discount of 100 is spread by the lines' shares (60 %, the rest on the last line).
                "G1\tGroup One\t10.00\t900.00\t15.00\t1,400.00\t100.00 %\t87.50 %",
                "A\tItem A\t6.00\t540.00\t11.00\t1,040.00\t60.00 %\t65.00 %",
                "B\tItem B\t4.00\t360.00\t4.00\t360.00\t40.00 %\t22.50 %",
                // Sold only in February: still in the year to date.
                "G2\tGroup Two\t0.00\t0.00\t2.00\t200.00\t0.00 %\t12.50 %",
                "C\tItem C\t0.00\t0.00\t2.00\t200.00\t0.00 %\t12.50 %",
                "\tรวม\t10.00\t900.00\t17.00\t1,600.00\t100.00\t100.00"
            }, rows);
            // A product filter keeps the line's own share of the bill discount.
            condition._screen._setDataStr(_g.d.resource_report._item_code, "A");
            // Item A alone keeps 540 rather than absorbing the whole 100 discount, and as the only
            // row its shares become 100 % for both periods.
            Assert.Contains("A\tItem A\t6.00\t540.00\t11.00\t1,040.00\t100.00 %\t100.00 %", Qc.Export(new report_product_sale_monthly(), condition));
        }
    }
}
