/*
 * Tests _myGrid and _myScreen built in code without a form, reaching cells and fields by column or
 * field name. GridDatabase creates a database holding t_ctl_rows once for the class, and only the
 * first grid test writes to it. The grid tests check how cells coerce values to their column
 * types, how totals and the _alterCellUpdate and _afterCalcTotal events follow updates, and which
 * rows _createQueryForInsert turns into escaped insert statements for _queryList. The screen tests
 * check field round trips, SQL text, required-field messages and when _textBoxChanged and
 * _afterClear are raised.
 */
using System;
using System.Collections;
using System.Data;
using MyLib;
using Xunit;

namespace Tests.MyLib
{
    /// <summary>
    /// Creates the database and the one table the grid tests write, and drops the database after
    /// the last test; the create table result is not checked.
    /// </summary>
    public class GridDatabase : IDisposable
    {
        public const string Name = "t_ctl_grid";

        public GridDatabase()
        {
            TestDb.Create(Name);
            new _myFrameWork()._queryInsertOrUpdate(Name, "create table t_ctl_rows (doc_no varchar(20), account_code varchar(20), balance_mode int, amount numeric(18,2), due_date date)");
        }

        public void Dispose()
        {
            TestDb.Drop(Name);
        }
    }

    /// <summary>_myGrid and _myScreen built and used the way the parts' grids and screens use them.</summary>
    public class GridScreenTests : IClassFixture<GridDatabase>
    {
        /// <summary>A grid like the parts' account grids (CloseAccountGrid, ProductFinalBalanceGrid).</summary>
        static _myGrid _accountGrid()
        {
            // Column type codes, as the casts in the tests show: 1 is text reading "", 2 int, 3
            // decimal, 4 date and 12 any object reading null.
            _myGrid grid = new _myGrid();
            grid._table_name = "t_ctl_rows";
            grid._total_show = true;
            grid._addColumn("account_code", 1, 20, 20, true, false, true, true);
            grid._addColumn("account_name", 1, 20, 40, false, false, false);
            grid._addColumn("balance_mode", 2, 10, 10, false, true, true);
            grid._addColumn("amount", 3, 20, 20, true, false, true, false, "#,###.00");
            grid._addColumn("due_date", 4, 15, 15, true, false, true, false);
            // The expected insert text later lists only account_code, balance_mode, amount and
            // due_date, so neither account_name nor package_data is written.
            grid._addColumn("package_data", 12, 10, 10, false, true);
            grid._calcPersentWidthToScatter();
            return grid;
        }

        [Fact]
        public void GridTakesColumnsAndRowsTotalsADecimalColumnAndInsertsItsRows()
        {
            _myGrid grid = _accountGrid();
            // Like ProductFinalBalanceGrid: a row without an account code is not written.
            grid._queryForInsertCheck += delegate (_myGrid sender, int row) { return sender._cellGet(row, "account_code").ToString().Length > 0; };
            // The apostrophe in O'Neil must be doubled by the generated SQL for the insert to
            // succeed.
            string[] codes = { "1101", "O'Neil", "" };
            decimal[] amounts = { 100.25M, 50M, 7M };
            for (int i = 0; i < codes.Length; i++)
            {
                int row = grid._addRow();
                grid._cellUpdate(row, "account_code", codes[i], false);
                grid._cellUpdate(row, "account_name", "name " + i, false);
                // i % 2 gives balance modes 0, 1, 0.
                grid._cellUpdate(row, "balance_mode", i % 2, false);
                grid._cellUpdate(row, "amount", amounts[i], false);
            }
            // Only row 0 gets a date; the other saved row reads back null.
            grid._cellUpdate(0, "due_date", new DateTime(2024, 2, 29), false);

            Assert.Equal(3, grid._rowData.Count);
            // 100.25 + 50 + 7 = 157.25: the total counts every row, including the one the insert
            // check later skips.
            Assert.Equal(157.25M, grid._columnList[grid._findColumnByName("amount")]._total);

            // Without marking rows changed, _createQueryForInsert returns nothing, as the loading
            // test shows.
            grid._updateRowIsChangeAll(true);
            // The field and value prefixes end in commas because the grid appends its own column
            // list after them; every written row gets doc_no 'D1'.
            string batch = _myGlobal._xmlHeader + "<node>" + grid._createQueryForInsert("t_ctl_rows", "doc_no,", "'D1',", false, true) + "</node>";
            Assert.Equal("", new _myFrameWork()._queryList(GridDatabase.Name, batch));

            // Ordering by amount puts 100.25 before 50, so row 0 is 1101 and row 1 is O'Neil.
            DataTable saved = new _myFrameWork()._query(GridDatabase.Name, "select doc_no, account_code, balance_mode, amount, due_date from t_ctl_rows order by amount desc").Tables[0];
            Assert.Equal(2, saved.Rows.Count);
            Assert.Equal("D1", saved.Rows[0]["doc_no"].ToString());
            Assert.Equal("1101", saved.Rows[0]["account_code"].ToString());
            Assert.Equal(100.25M, (decimal)saved.Rows[0]["amount"]);
            Assert.Equal(new DateTime(2024, 2, 29), (DateTime)saved.Rows[0]["due_date"]);
            Assert.Equal("O'Neil", saved.Rows[1]["account_code"].ToString());
            Assert.Equal(1, (int)saved.Rows[1]["balance_mode"]);
            Assert.True(saved.Rows[1]["due_date"] is DBNull);
        }

        [Fact]
        public void GridCellsHoldTheirColumnTypesWhateverTheyAreGiven()
        {
            _myGrid grid = _accountGrid();
            // Type 11 is a check column, stored as an int.
            grid._addColumn("check", 11, 10, 10);
            int row = grid._addRow();
            // The parts cast cells straight to their type: (decimal), (int), (DateTime).
            Assert.Equal(0M, (decimal)grid._cellGet(row, "amount"));
            Assert.Equal(0, (int)grid._cellGet(row, "balance_mode"));
            Assert.Equal("", grid._cellGet(row, "account_code"));
            Assert.Null(grid._cellGet(row, "package_data"));

            // Each update converts to the column type: grouped text to decimal, 1.0M to int 1,
            // true to 1 and ISO text to a DateTime, while the object column keeps the very
            // instance.
            grid._cellUpdate(row, "amount", "1,234.50", false);
            grid._cellUpdate(row, "balance_mode", 1.0M, false);
            grid._cellUpdate(row, "check", true, false);
            grid._cellUpdate(row, "due_date", "2024-01-31", false);
            object package = new object();
            grid._cellUpdate(row, "package_data", package, false);
            Assert.Equal(1234.50M, (decimal)grid._cellGet(row, "amount"));
            Assert.Equal(1, (int)grid._cellGet(row, "balance_mode"));
            Assert.Equal(1, (int)grid._cellGet(row, "check"));
            Assert.Equal(new DateTime(2024, 1, 31), (DateTime)grid._cellGet(row, "due_date"));
            Assert.Same(package, grid._cellGet(row, "package_data"));

            // A column name from another table class, or a row past the end, reads as "".
            Assert.Equal("", grid._cellGet(row, "no_such_column"));
            Assert.Equal("", grid._cellGet(5, "amount"));
            // Writing an unknown column with the event on is ignored without throwing.
            grid._cellUpdate(row, "no_such_column", "x", true);

            // A row added straight to _rowData (values then the changed flag) reads like any other.
            grid._rowData.Add(new ArrayList() { "2201", "", 0, 5M, new DateTime(), null, 0, false });
            grid.Invalidate();
            // Searching column 0, account_code, finds the new row at index 1.
            Assert.Equal(1, grid._findData(0, "2201"));
            Assert.Equal(5M, (decimal)grid._cellGet(1, "amount"));
        }

        [Fact]
        public void GridLoadsATableByColumnNameAndWritesOnlyChangedNonEmptyRows()
        {
            _myGrid grid = _accountGrid();
            DataTable table = new DataTable();
            table.Columns.Add("account_code", typeof(string));
            table.Columns.Add("amount", typeof(decimal));
            table.Columns.Add("due_date", typeof(DateTime));
            table.Rows.Add("1101", 10.5M, new DateTime(2024, 3, 1));
            table.Rows.Add("1102", DBNull.Value, DBNull.Value);
            table.Rows.Add("", DBNull.Value, DBNull.Value);
            int totals = 0;
            grid._afterCalcTotal += delegate (object sender) { totals++; };

            // Cells are filled by matching table column names; grid columns absent from the table,
            // such as balance_mode, get their type's default.
            grid._loadFromDataTable(table);

            Assert.Equal(3, grid._rowData.Count);
            // A DBNull amount reads as 0M, and only 10.5 adds to the total.
            Assert.Equal(0M, (decimal)grid._cellGet(1, "amount"));
            Assert.Equal(10.5M, grid._columnList[grid._findColumnByName("amount")]._total);
            // The whole load raises _afterCalcTotal once, not once per row.
            Assert.Equal(1, totals);
            // Loaded rows are not changed rows: nothing is written until they are marked.
            Assert.Equal("", grid._createQueryForInsert("t_ctl_rows", "", ""));
            grid._updateRowIsChangeAll(true);
            // The third row, empty throughout, is left out though no _queryForInsertCheck handler
            // is set; each statement is escaped on its own, dates go as 'yyyy-MM-dd' and an empty
            // date as null.
            string expected = _myUtil._convertTextToXmlForQuery("insert into t_ctl_rows (account_code,balance_mode,amount,due_date) values ('1101',0,10.5,'2024-03-01')")
                + _myUtil._convertTextToXmlForQuery("insert into t_ctl_rows (account_code,balance_mode,amount,due_date) values ('1102',0,0,null)");
            Assert.Equal(expected, grid._createQueryForInsert("t_ctl_rows", "", ""));

            // A list grid's columns are named table.field; a query gives the plain field name.
            _myGrid list = new _myGrid();
            list._addColumn("gl_resource.account_code", 1, 10, 10);
            list._loadFromDataTable(table);
            // The value is found under the full table.field name although the DataTable column is
            // the plain field name.
            Assert.Equal("1102", list._cellGet(1, "gl_resource.account_code"));
        }

        [Fact]
        public void GridCellEventsRunOnlyWhenAskedAndAHandlerMayUpdateOtherCells()
        {
            _myGrid grid = _accountGrid();
            int row = grid._addRow();
            int updates = 0;
            int totals = 0;
            // Like JournalSummaryDetailGrid: the handler writes another cell with the event on.
            grid._alterCellUpdate += delegate (object sender, int r, int column)
            {
                updates++;
                // Only the account_code column writes other cells; the nested updates reach this
                // handler too but fail this test, so it does not recurse.
                if (column == grid._findColumnByName("account_code"))
                {
                    grid._cellUpdate(r, "account_name", "found", true);
                    grid._cellUpdate(r, "amount", 8M, true);
                }
            };
            grid._afterCalcTotal += delegate (object sender) { totals++; };

            // With the event flag false no handler runs, yet the total still follows the new
            // value.
            grid._cellUpdate(row, "amount", 3M, false);
            Assert.Equal(0, updates);
            Assert.Equal(0, totals);
            Assert.Equal(3M, grid._columnList[grid._findColumnByName("amount")]._total);

            grid._cellUpdate(row, "account_code", "1101", true);
            // The account_code update plus the two nested ones make three calls.
            Assert.Equal(3, updates);
            Assert.True(totals >= 1);
            Assert.Equal("found", grid._cellGet(row, "account_name"));
            // The nested write replaced 3 with 8, and the total followed.
            Assert.Equal(8M, grid._columnList[grid._findColumnByName("amount")]._total);
        }

        /// <summary>A screen like IXDATRO.CashBalanceScreenTop.</summary>
        static _myScreen _cashScreen()
        {
            // The row index goes up after the second field of a row, giving rows 0 to 4: date and
            // time, number and format code, total, VAT type, and remark across two columns.
            _myScreen screen = new _myScreen();
            screen._maxColumn = 2;
            screen._table_name = "ic_trans";
            int row = 0;
            screen._addDateBox(row, 0, 1, 0, "doc_date", 1, true, false);
            screen._addTextBox(row++, 1, 1, 0, "doc_time", 1, 1, 0, true, false, false);
            screen._addTextBox(row, 0, 1, 0, "doc_no", 1, 1, 1, true, false, false);
            screen._addTextBox(row++, 1, 1, 0, "doc_format_code", 1, 1, 0, true, false, true);
            screen._addNumberBox(row++, 0, 1, 0, "total_amount", 1, 2, true, "#,##0.00");
            // The combo's value is the index of the chosen item.
            screen._addComboBox(row++, 0, "vat_type", true, new string[] { "แยกนอก", "รวมใน" }, false);
            screen._addTextBox(row, 0, 2, 0, "remark", 2, 1, 0, true, false, true);
            return screen;
        }

        [Fact]
        public void ScreenGivesBackByFieldNameWhatWasSetAndNamesAnEmptyRequiredField()
        {
            _myScreen screen = _cashScreen();
            screen._setDataDate("doc_date", new DateTime(2024, 5, 17));
            screen._setDataStr("doc_time", "14:05");
            screen._setDataNumber("total_amount", 1234.5M);
            screen._setComboBox("vat_type", 1);
            screen._setDataStr("remark", "it's paid");

            Assert.Equal(new DateTime(2024, 5, 17), screen._getDataDate("doc_date"));
            Assert.Equal("14:05", screen._getDataStr("doc_time"));
            Assert.Equal(1234.5M, screen._getDataNumber("total_amount"));
            Assert.Equal("1", screen._getDataStr("vat_type"));
            // The apostrophe is doubled and the text quoted for SQL.
            Assert.Equal("'it''s paid'", screen._getDataStrQuery("remark"));
            Assert.Equal("'2024-05-17'", screen._getDataStrQuery("doc_date"));

            // doc_no was added as required (its eleventh argument is false); remark may be empty.
            string empty = screen._checkEmtryField();
            // The message lists the label of each required field that is empty.
            Assert.Contains(screen._getLabelName("doc_no"), empty);
            Assert.DoesNotContain(screen._getLabelName("remark"), empty);
            Assert.DoesNotContain(screen._getLabelName("doc_format_code"), empty);
            screen._setDataStr("doc_no", "CB-0001");
            Assert.Equal("", screen._checkEmtryField());

            ArrayList query = screen._createQueryForDatabase();
            // Fields come in the order they were added; values are SQL literals, with the number
            // at two decimals, the combo index unquoted and an empty text as ''.
            Assert.Equal("doc_date,doc_time,doc_no,doc_format_code,total_amount,vat_type,remark", query[0]);
            Assert.Equal("'2024-05-17','14:05','CB-0001','',1234.50,1,'it''s paid'", query[1]);
        }

        [Fact]
        public void ScreenRaisesTextChangedOnlyWhereTheCallersExpectIt()
        {
            _myScreen screen = _cashScreen();
            int cleared = 0;
            ArrayList changed = new ArrayList();
            screen._textBoxChanged += delegate (object sender, string name)
            {
                changed.Add(name);
                // The sender is the inner control; its parent is the _myTextBox carrying the field
                // name.
                Assert.Equal(name, ((_myTextBox)((System.Windows.Forms.Control)sender).Parent)._name);
                // Like CashBalanceScreenTop: the handler replaces the text with the 4-argument
                // form, which must not raise the event again.
                if (name == "doc_no")
                {
                    screen._setDataStr("doc_no", "CB-0002", "", true);
                }
            };
            screen._afterClear += delegate (object sender) { cleared++; };

            // The two-argument form raises the event, and the handler's own write is the value
            // that stays.
            screen._setDataStr("doc_no", "CAB");
            Assert.Equal(new ArrayList() { "doc_no" }, changed);
            Assert.Equal("CB-0002", screen._getDataStr("doc_no"));
            screen._setDataStr("doc_time", "");
            // doc_time, still empty on this new screen, is given "" and the list still holds one
            // name.
            Assert.Single(changed);

            // A value picked in a search goes in with its name beside it and runs the handlers.
            screen._setDataStr("doc_format_code", "CAB", "Cash", false);
            Assert.Equal("Cash", ((_myTextBox)screen._getControl("doc_format_code"))._textSecond);
            // With its last argument false the four-argument form raises the event, unlike the
            // true passed by the handler.
            Assert.Equal(2, changed.Count);

            // Loading a document fills the boxes without running the handlers.
            DataTable table = new DataTable();
            table.Columns.Add("doc_no", typeof(string));
            table.Columns.Add("doc_date", typeof(DateTime));
            table.Columns.Add("total_amount", typeof(decimal));
            table.Columns.Add("vat_type", typeof(int));
            table.Rows.Add("CB-0009", new DateTime(2023, 12, 31), 99.99M, 1);
            // Values are matched to fields by column name, and the unchanged count shows no
            // handler ran.
            screen._loadData(table);
            Assert.Equal(2, changed.Count);
            Assert.Equal("CB-0009", screen._getDataStr("doc_no"));
            Assert.Equal(new DateTime(2023, 12, 31), screen._getDataDate("doc_date"));
            Assert.Equal(99.99M, screen._getDataNumber("total_amount"));
            // vat_type is a combo, read back as a number giving its index.
            Assert.Equal(1, (int)screen._getDataNumber("vat_type"));

            // An empty date reads as a year below 1001 and as null in SQL; a field that is not on
            // the screen is left alone.
            screen._setDataDate("doc_date", null);
            screen._setDataDate("retest_date", DateTime.Now);
            Assert.True(screen._getDataDate("doc_date").Year < 1001);
            Assert.Equal("null", screen._getDataStrQuery("doc_date"));

            // _clear raises _afterClear once and resets text to "", numbers to 0 and the combo to
            // index 0.
            screen._clear();
            Assert.Equal(1, cleared);
            Assert.Equal("", screen._getDataStr("doc_no"));
            Assert.Equal(0M, screen._getDataNumber("total_amount"));
            Assert.Equal("0", screen._getDataStr("vat_type"));
        }

        [Fact]
        public void ScreenGroupBoxHoldsTheValueOfItsCheckedRadioButton()
        {
            // Like VELRETEC _statementConditionScreen.
            _myScreen screen = new _myScreen();
            screen._maxColumn = 2;
            // The group box takes its value from whichever radio button is checked; the first is
            // added checked, so it reads "0".
            _myGroupBox group = screen._addGroupBox(0, 0, 1, 3, 2, "condition_type", true, "เงื่อนไข");
            screen._addRadioButtonOnGroupBox(0, 0, group, "at_date", 0, true, "ถึงวันที่");
            _myRadioButton second = screen._addRadioButtonOnGroupBox(0, 1, group, "from_to_date", 1, false, "จากวันที่-ถึงวันที่");
            screen._addRadioButtonOnGroupBox(0, 2, group, "date_period", 2, false, "หลายช่วงวันที่");
            screen._addCheckBox(2, 0, "select_all_account", true, false);
            int radioChanges = 0;
            second.CheckedChanged += delegate (object sender, EventArgs e) { radioChanges++; };

            Assert.Equal("0", screen._getDataStr("condition_type"));
            // Checking the value-1 button raises its CheckedChanged once.
            screen._setGroupbox("condition_type", "1");
            Assert.True(second.Checked);
            Assert.Equal(1, radioChanges);
            // _setDataStr also selects a radio button by its value.
            screen._setDataStr("condition_type", "2");
            Assert.Equal("2", screen._getDataStr("condition_type"));
            screen._setCheckBox("select_all_account", false);

            // _clear puts the radio and check box back to how they were added.
            screen._clear();
            Assert.Equal("0", screen._getDataStr("condition_type"));
            // The check box was added checked, so "1" comes back after _clear.
            Assert.Equal("1", screen._getDataStr("select_all_account"));
        }
    }
}
