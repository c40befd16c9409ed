/*
 * Tests the cost-of-sales closing screen, hosted in a shown form with a message-box closer. The
 * constructor creates a database, reloads the periods, routes the CSC document format to the JV
 * book and adds an inventory account and two expense accounts. One test seeds a saved document
 * with its journal and deletes it through the list's own method, then expects all four tables to
 * be empty. The other fills the top screen and the three grids, reads the totals the bottom screen
 * works out, saves, and checks the journal that was written.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using global::VELRETEC.JournalProductSaleCost;
using Xunit;

namespace Tests.VELRETEC
{
    /// <summary>The cost-of-sales closing journal (J3): totals, journal lines, save.</summary>
    public class SaleCostClosingTests : IDisposable
    {
        string _db;

        public SaleCostClosingTests()
        {
            _db = Tests.TestDb.Create(GlData.Name("t_gl_salecost"));
            GlData.Periods(_db);
            // The saved journal takes its book code from this document format, which is why the
            // save test expects "JV".
            GlData.Exec(_db, "update erp_doc_format set gl_book = 'JV' where code = 'CSC'");
            GlData.Account(_db, "1150", "สินค้าคงเหลือ", 0, 0);
            GlData.Account(_db, "5100", "ซื้อสินค้า", 4, 0);
            GlData.Account(_db, "5000", "ต้นทุนขาย", 4, 0);
        }

        public void Dispose()
        {
            Tests.TestDb.Drop(_db);
        }

        /// <summary>
        /// Adds one grid row. amount_2 is written only when it is non-zero; on the purchase grid a
        /// 500 row with amount_2 50 totals 450.
        /// </summary>
        static void _row(global::MyLib._myGrid grid, string account, decimal amount, decimal amount2)
        {
            int row = grid._addRow();
            grid._cellUpdate(row, "account_code", account, true);
            grid._cellUpdate(row, "amount", amount, true);
            if (amount2 != 0)
            {
                grid._cellUpdate(row, "amount_2", amount2, true);
            }
        }

        [Fact]
        public void DeletingADocumentFromTheListRemovesItAndItsJournal()
        {
            // One row goes into each of gl_account_close, gl_account_close_detail and gl_journal,
            // and GlData.Line adds the fourth, in gl_journal_detail, so the delete has one row to
            // remove from every table.
            GlData.Exec(_db, "insert into gl_account_close (doc_no, doc_date) values ('CSC1', '2024-12-31')", "insert into gl_account_close_detail (doc_no, account_code) values ('CSC1', '1150')", "insert into gl_journal (doc_no, doc_date) values ('CSC1', '2024-12-31')");
            GlData.Line(_db, "CSC1", "2024-12-31", "1150", 0, 1000);
            using (Form form = new Form())
            using (MessageBoxCloser boxes = new MessageBoxCloser())
            {
                _journalProductSaleCostControl control = new _journalProductSaleCostControl();
                form.Controls.Add(control);
                form.Show();
                Application.DoEvents();
                // The list's rows are keyed as loadToScreen reads them.
                global::MyLib.GridRowData row = new global::MyLib.GridRowData();
                // The key is table name, a dot, then the column, because that is how the list's
                // rows are read.
                row[_g.d.gl_account_close._table + "." + _g.d.gl_account_close._doc_no] = "CSC1";
                // The cast to object passes the array as a single argument; without it, the array
                // would be spread across the params array as several arguments.
                Screen.Call(control, "deleteData", (object)new global::MyLib.GridRowData[] { row });
                // The four counts are added up, so any row left in any of the tables makes the
                // total non-zero.
                Assert.Equal(0L, Convert.ToInt64(GlData.Query("select (select count(*) from gl_account_close) + (select count(*) from gl_account_close_detail) + (select count(*) from gl_journal) + (select count(*) from gl_journal_detail)").Rows[0][0]));
            }
        }

        [Fact]
        public void OpeningPlusPurchasesLessReturnsAndClosingIsTheCostOfSales()
        {
            using (Form form = new Form())
            using (MessageBoxCloser boxes = new MessageBoxCloser())
            {
                _journalProductSaleCostControl control = new _journalProductSaleCostControl();
                form.Controls.Add(control);
                form.Show();
                Application.DoEvents();
                global::MyLib._myScreen top = Screen.Field<global::MyLib._myScreen>(control, "_journalSaleCostScreenTop1");
                global::MyLib._myScreen bottom = Screen.Field<global::MyLib._myScreen>(control, "_journalSaleCostScreenBottom1");
                top._setDataDate(_g.d.gl_account_close._doc_date, new DateTime(2024, 12, 31));
                // "CSC" is only a prefix; the saved number is expected to start with CSC2412-, for
                // the December 2024 document date.
                top._setDataStr(_g.d.gl_account_close._doc_no, "CSC");
                top._setDataDate(_g.d.gl_account_close._from_date, new DateTime(2024, 1, 1));
                top._setDataDate(_g.d.gl_account_close._to_date, new DateTime(2024, 12, 31));
                top._setComboBox(_g.d.gl_account_close._gl_entry_type, 1);
                _row(Screen.Field<global::MyLib._myGrid>(control, "_productCostBalanceGrid"), "1150", 1000m, 0m);
                _row(Screen.Field<global::MyLib._myGrid>(control, "_productPurchaseGrid"), "5100", 500m, 50m);
                _row(Screen.Field<global::MyLib._myGrid>(control, "_productCostNextGrid"), "1150", 300m, 0m);
                // The account typed after the amounts: the journal's cost line still takes it.
                bottom._setDataStr(_g.d.gl_account_close._sale_cost_account, "5000");

                Assert.Equal(1000m, bottom._getDataNumber(_g.d.gl_account_close._product_balance_amount));
                Assert.Equal(450m, bottom._getDataNumber(_g.d.gl_account_close._purchase_amount));
                Assert.Equal(300m, bottom._getDataNumber(_g.d.gl_account_close._product_next_amount));
                // Cost of sales is 1,000 opening stock plus 450 net purchases less 300 closing
                // stock, which gives 1,150.
                Assert.Equal(1150m, bottom._getDataNumber(_g.d.gl_account_close._sale_cost));

                Screen.Call(control, "saveData");
                // An empty list means the save did not show any message box.
                Assert.Empty(boxes.Texts);
                string docNo = GlData.Query("select doc_no from gl_account_close").Rows[0][0].ToString();
                Assert.StartsWith("CSC2412-", docNo);
                DataTable journal = GlData.Query("select book_code, debit, credit, trans_flag from gl_journal where doc_no = '" + docNo + "'");
                Assert.Equal("JV", journal.Rows[0]["book_code"].ToString());
                // Debits are 1,150 cost + 300 closing stock + 50 returns = 1,500; credits are
                // 1,000 opening stock + 500 purchases = 1,500.
                Assert.Equal(1500m, Convert.ToDecimal(journal.Rows[0]["debit"]));
                Assert.Equal(1500m, Convert.ToDecimal(journal.Rows[0]["credit"]));
                Assert.Equal(1100, Convert.ToInt32(journal.Rows[0]["trans_flag"]));
                // trim_scale removes trailing decimal zeros so the amounts compare as plain
                // integers. Sorting by account then debit puts each account's zero-debit line
                // first.
                Assert.Equal("1150 0 1000|1150 300 0|5000 1150 0|5100 0 500|5100 50 0", string.Join("|", GlData.Query("select account_code || ' ' || trim_scale(debit) || ' ' || trim_scale(credit) from gl_journal_detail where doc_no = '" + docNo + "' order by account_code, debit").Rows.Cast<DataRow>().Select(r => r[0].ToString())));
                // The document keeps one detail row for each of the three grid rows.
                Assert.Equal(3L, Convert.ToInt64(GlData.Query("select count(*) from gl_account_close_detail where doc_no = '" + docNo + "'").Rows[0][0]));
            }
        }
    }
}
