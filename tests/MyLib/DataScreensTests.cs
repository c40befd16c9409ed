/*
 * Tests the MyLib data screens on their own databases: the search form and its word filter, the
 * paging data list, the view templates, the raw slip printer and a master-code screen built on
 * _manageMasterCodeFull. The search and list tests type into a box or the search text, refresh,
 * and read the grid rows or click them as a user would. The template test builds a select from
 * each template's columns, table and sort, and runs it. The printer test writes to the spool file
 * named for a unique printer and compares its bytes with what the raster and raw calls should have
 * added. Helpers that click rows and find buttons come from CashBankBalanceTests.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using MyLib;
using Xunit;

namespace Tests.MyLib
{
    /// <summary>The search lists, the view templates and the raw slip printer of MyLib.</summary>
    public class DataScreensTests
    {
        /// <summary>
        /// Runs a write statement and treats any non-empty return as a failure.
        /// </summary>
        static void _run(string sql)
        {
            Assert.Equal("", new _myFrameWork()._queryInsertOrUpdate(_myGlobal._databaseName, sql));
        }

        [Fact]
        public void SearchFormFindsARowByCodeAndHandsBackCodeAndName()
        {
            // Creates a database from the schema and makes it the program's database.
            TestDb.Create("t_ds_search");
            // The doubled quote stores the name O'Neil sales.
            _run("insert into gl_chart_of_account (code, name_1, account_type) values ('1101', 'Cash in hand', 0), ('1102', 'Cash at bank', 0), ('2101', 'Payables', 2), ('4101', 'O''Neil sales', 3)");
            using (Form owner = new Form())
            using (_searchDataMasterForm search = new _searchDataMasterForm(_g.g._search_screen_gl_chart_of_account, "", false))
            {
                _myTextBox box = new _myTextBox();
                owner.Controls.Add(box);
                owner.Show();
                string picked = null;
                search._afterSelectedSearch += delegate (string code, string name) { picked = code + "|" + name; };

                // The words of the box filter the list (code or name, any case).
                box._textFirst = "1102";
                // Opens the search form from the box, with the box text as the starting filter.
                _myGlobal._startSearchBox(owner, box, "", search, true, true, null);
                Assert.True(search.Visible);
                // Only account 1102 matches the text 1102.
                Assert.Equal(1, search._dataList._gridData._rowData.Count);
                // Clicking a row raises _afterSelectedSearch with its code and name, then hides
                // the search form.
                Tests.IXDATRO.CashBankBalanceTests._clickRow(search._dataList._gridData, 0, 1);
                Assert.Equal("1102|Cash at bank", picked);
                Assert.False(search.Visible);

                // Every word must match; a quote in the words is only data.
                search._dataList._searchText.Text = "cash BANK";
                search._dataList._refreshData();
                // Both words must match in any case: 1101 Cash in hand has no "bank", so only 1102
                // is left.
                Assert.Equal(1, search._dataList._gridData._rowData.Count);
                search._dataList._searchText.Text = "o'neil";
                search._dataList._refreshData();
                // The lower-case word with its quote finds 4101 as plain text, so the statement
                // does not break.
                Assert.Equal("4101", search._dataList._gridData._cellGet(0, "gl_chart_of_account.code"));

                // The caller's condition stays on top of the words.
                search._dataList._searchText.Text = "";
                search._dataList._extraWhere = _g.d.gl_chart_of_account._account_type + "=2";
                search._dataList._refreshData();
                // With no words, _extraWhere alone keeps account type 2, which is only 2101.
                Assert.Equal(1, search._dataList._gridData._rowData.Count);
                Assert.Equal("2101", search._dataList._gridData._cellGet(0, 0));
            }
        }

        [Fact]
        public void ListPagesAndKeepsTickedRowsAcrossPages()
        {
            TestDb.Create("t_ds_pages");
            // Makes 205 customers, C0001 to C0205, with codes padded to four digits.
            _run("insert into ar_customer (code, name_1) select 'C' || lpad(g::text, 4, '0'), 'Customer ' || g from generate_series(1, 205) g");
            using (Form owner = new Form())
            {
                _myDataList list = new _myDataList();
                owner.Controls.Add(list);
                owner.Show();
                list._loadViewFormat(_g.g._search_screen_ar, 1, true);
                List<string> deleted = new List<string>();
                // The delete handler gets one _deleteDataType for each ticked row, and the test
                // keeps each row's where clause.
                list._deleteData += delegate (System.Collections.ArrayList rows)
                {
                    foreach (_deleteDataType row in rows)
                    {
                        deleted.Add(row.whereString);
                    }
                };
                list._refreshData();
                // The first page holds 200 of the 205 rows.
                Assert.Equal(200, list._gridData._rowData.Count);
                Assert.Equal("C0001", list._gridData._cellGet(0, "ar_customer.code"));
                // Column 0 is the tick box, and row 1 is C0002.
                list._gridData._cellUpdate(1, 0, 1, true);

                ToolStripItem next = null, delete = null;
                // The next-page and delete buttons are found by their captions on the list's tool
                // strip.
                foreach (Control child in list.Controls)
                {
                    if (child is ToolStrip)
                    {
                        foreach (ToolStripItem item in ((ToolStrip)child).Items)
                        {
                            if (item.Text == ">") next = item;
                            if (item.Text == "ลบ") delete = item;
                        }
                    }
                }
                next.PerformClick();
                // The second page holds the last five rows, so row 4 is C0205.
                Assert.Equal(5, list._gridData._rowData.Count);
                Assert.Equal("C0201", list._gridData._cellGet(0, "ar_customer.code"));
                list._gridData._cellUpdate(4, 0, 1, true);

                // The rows ticked on both pages are deleted, each named by its code.
                delete.PerformClick();
                // The tick on page one survives the page change, so both rows are deleted, in page
                // order.
                Assert.Equal(new string[] { " where code='C0002'", " where code='C0205'" }, deleted.ToArray());
            }
        }

        [Fact]
        public void EveryScreenCodeTheCodeAsksForHasATemplateThatReadsItsTable()
        {
            TestDb.Create("t_ds_templates");
            string[] asked =
            {
                "screen_cb_cash_payin", "screen_qc_manage", "screen_qc_lab", "screen_ar_customer_connected", "ic_qc_lab_container",
                "ic_qc_purchase_packing_size_container", "ic_qc_purchase_packing_size", "screen_manufacturer_list", "screen_pass_book",
                "screen_vendor_approved_list", "screen_sale_cost_product_closing", "screen_gl_summary",
                _g.g._search_screen_purchase, _g.g._search_screen_erp_doc_format, _g.g._search_screen_ar, _g.g._search_screen_ap,
                _g.g._search_screen_bank, _g.g._search_screen_gl_chart_of_account, _g.g._search_screen_gl_journal_book,
                _g.g._search_screen_ic_inventory, _g.g._search_master_ic_warehouse, _g.g._search_master_ic_shelf_warehouse,
                _g.g._search_master_ic_shelf, _g.g._search_master_erp_branch_list, _g.g._screen_erp_doc_format, _g.g._screen_ap_supplier_search,
            };
            _smlViewTemplate templates = new _smlViewTemplate();
            foreach (string code in asked)
            {
                // A template must exist for each asked code; its columns, table and sort order
                // make a select, and one returned table counts as the template reading its table.
                _erpViewTable table = templates.FindViewTemplateSystem(code);
                Assert.True(table != null, "no template " + code);
                StringBuilder sql = new StringBuilder("select ");
                for (int i = 0; i < table.detail.Count; i++)
                {
                    sql.Append((i > 0) ? "," : "").Append(table.detail[i].column_field_name);
                }
                sql.Append(" from " + table.table_name + " order by " + table.sort);
                Assert.True(new _myFrameWork()._queryShort(sql.ToString()).Tables.Count == 1, code + ": " + sql);
            }
        }

        [Fact]
        public void SlipPrintsAsRasterAndRawBytesToThePrintersFile()
        {
            // A printer name that is new on each run gives a spool file that no other run writes
            // to.
            string printer = "t_ds_slip_" + Guid.NewGuid().ToString("N");
            string file = _rawPrinterSpool._fileName(printer);
            try
            {
                // The canvas is 64 dots wide, and the height is cut to 20 after drawing so only
                // the drawn part is sent.
                _printRaw slip = new _printRaw(64, 300);
                using (Font font = new Font(FontFamily.GenericMonospace, 10f))
                {
                    slip._g.DrawString("TOTAL 100.00", font, Brushes.Black, 0, 0);
                }
                slip._height = 20;
                // Raster bytes: an 8-byte header, then 8 bytes a row for each of the 20 rows, 168
                // bytes in all.
                byte[] raster = slip._getDataBytes();
                // Three prints to one printer append to its spool file: the raster, then plain
                // text, then command bytes sent as given.
                slip._print(printer);
                slip._print(printer, Encoding.ASCII.GetBytes("TOTAL 100.00\n"));
                slip._print(printer, new byte[] { 0x1D, 0x56, 0x42, 0x0A });
                slip._dispose();

                // GS v 0: 8 bytes a row (64 dots), 20 rows: only the drawn part, with dark dots.
                Assert.Equal(new byte[] { 0x1D, 0x76, 0x30, 0x00, 8, 0, 20, 0 }, new ArraySegment<byte>(raster, 0, 8));
                Assert.Equal(8 + 8 * 20, raster.Length);
                Assert.Contains(raster, b => b != 0 && b != 0x1D);
                byte[] printed = File.ReadAllBytes(file);
                // A raster print is written as ESC @ (printer reset), then the raster, then one
                // line feed; raw bytes follow with nothing added.
                List<byte> expected = new List<byte>(new byte[] { 0x1B, 0x40 });
                expected.AddRange(raster);
                expected.Add(0x0A);
                expected.AddRange(Encoding.ASCII.GetBytes("TOTAL 100.00\n"));
                expected.AddRange(new byte[] { 0x1D, 0x56, 0x42, 0x0A });
                Assert.Equal(expected.ToArray(), printed);
            }
            finally
            {
                // The spool file is removed even when a check fails.
                File.Delete(file);
            }
        }
    }
}

namespace Tests.MyLib
{
    /// <summary>The master-code screen base as 011's ar_customer_connected sets it up.</summary>
    public class MasterCodeScreenTests
    {
        /// <summary>
        /// A master-code screen for ar_customer_connected, keyed on ar_code, with the database name
        /// as a second column.
        /// </summary>
        class _connectedCustomers : _manageMasterCodeFull
        {
            public _connectedCustomers()
            {
                this._dataTableName = _g.d.ar_customer_connected._table;
                this._addColumn(_g.d.ar_customer_connected._ar_code, 1, 20, 1, 1, true);
                this._addColumn(_g.d.ar_customer_connected._ar_database_name, 100, 40);
                this._finish();
            }
        }

        static System.Data.DataTable _rows()
        {
            return new _myFrameWork()._queryShort("select ar_code, ar_database_name from ar_customer_connected order by ar_code").Tables[0];
        }

        [Fact]
        public void SavingRefusesATakenKeyAndAnEditReplacesTheLoadedRow()
        {
            TestDb.Create("t_ds_master");
            _myGlobal._mainForm = null;
            using (Form form = new Form())
            {
                _connectedCustomers screen = new _connectedCustomers();
                form.Controls.Add(screen);
                form.Show();
                ToolStripItem save = Tests.IXDATRO.CashBankBalanceTests._button(screen, "บันทึก");
                ToolStripItem add = Tests.IXDATRO.CashBankBalanceTests._button(screen, "เพิ่มข้อมูล");
                ToolStripItem delete = Tests.IXDATRO.CashBankBalanceTests._button(screen, "ลบ");

                screen._inputScreen._setDataStr("ar_code", "C001");
                screen._inputScreen._setDataStr("ar_database_name", "db01");
                // The first save inserts C001 with db01.
                save.PerformClick();
                // A new row with a code that is taken is refused.
                add.PerformClick();
                screen._inputScreen._setDataStr("ar_code", "C001");
                screen._inputScreen._setDataStr("ar_database_name", "other");
                save.PerformClick();
                // The second save under C001 is refused, so the one row still holds db01.
                Assert.Equal(1, _rows().Rows.Count);
                Assert.Equal("db01", _rows().Rows[0]["ar_database_name"]);

                // A row picked from the list and saved under a new code replaces it.
                add.PerformClick();
                _myGrid list = Tests.IXDATRO.CashBankBalanceTests._find<_myGrid>(screen);
                Assert.Equal(1, list._rowData.Count);
                // Clicking a row in the list loads it into the input screen for editing.
                Tests.IXDATRO.CashBankBalanceTests._clickRow(list, 0, 0);
                Assert.Equal("db01", screen._inputScreen._getDataStr("ar_database_name"));
                screen._inputScreen._setDataStr("ar_code", "C002");
                save.PerformClick();
                // Saving the loaded row under C002 replaces C001, so there is still one row.
                Assert.Equal(1, _rows().Rows.Count);
                Assert.Equal("C002", _rows().Rows[0]["ar_code"]);

                Tests.IXDATRO.CashBankBalanceTests._clickRow(list, 0, 0);
                // A row picked from the list and deleted leaves the table empty.
                delete.PerformClick();
                Assert.Equal(0, _rows().Rows.Count);
            }
        }
    }
}
