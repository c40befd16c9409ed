using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using IxveNex.report;
using SMLReport._report;
using Xunit;

namespace Tests.IxveNex
{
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

        public SalesReportTests(SalesDatabase db)
        {
            _db = db;
            _db.Sql("delete from ic_trans", "delete from ic_trans_detail", "delete from ap_ar_trans", "delete from ap_ar_trans_detail", "delete from ar_customer", "delete from ic_inventory", "delete from ic_group", "delete from erp_user");
        }

        static string Cell(_pageListType page, int objectIndex, int column)
        {
            return ((_cellListType)((_columnListType)((_objectListType)page._objectList[objectIndex])._columnList[column])._cellList[0])._text;
        }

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
            object condition = Activator.CreateInstance(typeof(_reportARStatement).Assembly.GetType("IxveNex.report._conditionReportARStatement"), "statement");
            SMLReport._report._conditionForm form = (SMLReport._report._conditionForm)condition;
            form._screen._setDataDate(_g.d.resource_report._from_date, new DateTime(2024, 3, 1));
            form._screen._setDataDate(_g.d.resource_report._to_date, new DateTime(2024, 3, 31));
            form._screen._setDataDate(_g.d.resource_report._to_due_date, new DateTime(2024, 4, 30));

            _reportARStatement report = new _reportARStatement();
            Qc.Set(report, "_condition", condition);
            List<string> dialogs = new List<string>();
            Dialogs.Run(() => report._view1._buildReport(_reportType.Default), dialogs);
            Assert.Empty(dialogs);
            foreach (_pageListType page in report._view1._pageList)
            {
                using (Bitmap bitmap = new Bitmap(900, 1200))
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    report._view1._paper._drawPage(graphics, report._view1._pageList.IndexOf(page), 0, 0);
                }
                foreach (_objectListType o in page._objectList)
                {
                    Console.WriteLine("J12 " + string.Join(" | ", o._columnList.Cast<object>().Select(c => c is _columnDataListType ? ((_columnDataListType)c)._text : string.Join(",", ((_columnListType)c)._cellList.Cast<_cellListType>().Select(x => x._text)))));
                }
            }
        }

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
            condition._screen._setComboBox("sort_type", 1);
            List<string> dialogs = new List<string>();
            foreach (string l in Qc.Export(new report_product_sale_monthly(), condition, dialogs)) Console.WriteLine("J16d " + l);
            Assert.Empty(dialogs);
        }
    }
}
