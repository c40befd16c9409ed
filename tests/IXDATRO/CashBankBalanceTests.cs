/*
 * A test that drives the cash opening balance screen inside a real, shown form. It finds the
 * screen's top part and list by type, fills the document number through the doc_no search window,
 * and saves. It then reloads the saved row for edit, saves again, and deletes the ticked row.
 * After each step it checks both the grid and the ic_trans table. The steps must run in this
 * order, because each one uses what the one before left behind: the listed row is loaded for edit,
 * then ticked for deletion.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using MyLib;
using Xunit;

namespace Tests.IXDATRO
{
    /// <summary>012's opening balances on the MyLib document screen base, in a shown window.</summary>
    public class CashBankBalanceTests
    {
        /// <summary>
        /// Searches depth-first and tests a child before that child's descendants, so a deep match
        /// under an earlier sibling wins over a shallow one under a later sibling. The root itself
        /// is never tested, and the result is null when nothing matches.
        /// </summary>
        internal static T _find<T>(Control root) where T : Control
        {
            foreach (Control child in root.Controls)
            {
                if (child is T)
                {
                    return (T)child;
                }
                T found = _find<T>(child);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first visible item whose Text equals text exactly, found in any ToolStrip
        /// under root. Hidden items are skipped, so a hidden button with the same text is never
        /// returned. Each child's own strip items are checked before the search goes down into that
        /// child.
        /// </summary>
        internal static ToolStripItem _button(Control root, string text)
        {
            foreach (Control child in root.Controls)
            {
                ToolStrip strip = child as ToolStrip;
                if (strip != null)
                {
                    foreach (ToolStripItem item in strip.Items)
                    {
                        if (item.Text == text && item.Visible)
                        {
                            return item;
                        }
                    }
                }
                ToolStripItem found = _button(child, text);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>A click on a grid row, as the grid raises it.</summary>
        internal static void _clickRow(_myGrid grid, int row, int column)
        {
            // Reads the grid's private _mouseClick delegate and raises it, so the handlers run
            // without a real mouse event. The column name is taken from _columnList, so column
            // must be a valid column index.
            MulticastDelegate handlers = (MulticastDelegate)typeof(_myGrid).GetField("_mouseClick", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(grid);
            handlers.DynamicInvoke(grid, new GridCellEventArgs() { _row = row, _column = column, _columnName = grid._columnList[column]._name });
        }

        static DataTable _rows(string sql)
        {
            // Returns only the first table of the query result.
            return new _myFrameWork()._queryShort(sql).Tables[0];
        }

        [Fact]
        public void CashOpeningBalanceSavesListsEditsAndDeletes()
        {
            // _userCode CLERK is set before anything is saved, so the first save records CLERK as
            // the creator. The test checks this after the edit.
            TestDb.Create("t_ds_cash");
            _myGlobal._mainForm = null;
            _myGlobal._userCode = "CLERK";
            // A bank balance with the same number must stay out of the cash screen's reach.
            new _myFrameWork()._queryInsertOrUpdate(_myGlobal._databaseName, "insert into ic_trans (doc_no, doc_date, trans_flag, total_amount) values ('CAB2401-0001', '2024-01-02', 604, 9)");
            using (Form form = new Form())
            {
                global::IXDATRO._cb_cash_balance screen = new global::IXDATRO._cb_cash_balance();
                screen.Dock = DockStyle.Fill;
                form.Size = new System.Drawing.Size(900, 600);
                form.Controls.Add(screen);
                form.Show();
                global::IXDATRO.CashBalanceScreenTop top = _find<global::IXDATRO.CashBalanceScreenTop>(screen);
                _myDataList list = _find<_myDataList>(screen);
                // The list starts empty even though a 604 row exists, because the cash list shows
                // 602 rows only.
                Assert.Equal(0, list._gridData._rowData.Count);

                // The number comes from the document format picked in the search list of doc_no
                // (formats of screen CAB only), counted among cash rows only.
                top._setDataDate(_g.d.ic_trans._doc_date, new DateTime(2024, 1, 15));
                _myTextBox docNoBox = (_myTextBox)top._getControl(_g.d.ic_trans._doc_no);
                // The search button of the box (it takes no focus, so it is clicked as the mouse does).
                typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(_find<Button>(docNoBox), new object[] { EventArgs.Empty });
                // Keeps the last visible search window that this form owns.
                _searchDataFull search = null;
                foreach (Form open in Application.OpenForms)
                {
                    if (open is _searchDataFull && open.Visible && open.Owner == form)
                    {
                        search = (_searchDataFull)open;
                    }
                }
                Assert.NotNull(search);
                // Exactly one format row is listed, the CAB format.
                Assert.Equal(1, search._dataList._gridData._rowData.Count);
                Assert.Equal("CAB", search._dataList._gridData._cellGet(0, "erp_doc_format.code"));
                // Picking the format closes the search window and fills doc_no. With date
                // 2024-01-15 the number is CAB2401-0001, because the 604 row with that same number
                // is not counted.
                _clickRow(search._dataList._gridData, 0, 0);
                Assert.False(search.Visible);
                Assert.Equal("CAB2401-0001", top._getDataStr(_g.d.ic_trans._doc_no));
                Assert.Equal("CAB", top._getDataStr(_g.d.ic_trans._doc_format_code));

                top._setDataNumber(_g.d.ic_trans._total_amount, 1500.25M);
                top._setDataStr(_g.d.ic_trans._remark, "opening cash");
                // Clicks the visible toolbar button with this text on the screen; the list checks
                // below show that the row was saved.
                _button(screen, "บันทึก").PerformClick();

                // Listed back through screen_cb_cash_payin, filtered to trans_flag 602.
                Assert.Equal(1, list._gridData._rowData.Count);
                Assert.Equal("CAB2401-0001", list._gridData._cellGet(0, "ic_trans.doc_no"));
                Assert.Equal(1500.25M, list._gridData._cellGet(0, "ic_trans.total_amount"));
                Assert.Equal(new DateTime(2024, 1, 15), list._gridData._cellGet(0, "ic_trans.doc_date"));
                // After a save the top part is cleared for the next entry.
                Assert.Equal("", top._getDataStr(_g.d.ic_trans._doc_no));

                // A picked row is loaded for edit; saving replaces it and keeps its creator.
                _clickRow(list._gridData, 0, 2);
                Assert.Equal("CAB2401-0001", top._getDataStr(_g.d.ic_trans._doc_no));
                Assert.Equal(1500.25M, top._getDataNumber(_g.d.ic_trans._total_amount));
                // The user is switched before the second save, so the row's creator and last
                // editor can be told apart.
                _myGlobal._userCode = "EDITOR";
                top._setDataNumber(_g.d.ic_trans._total_amount, 2000M);
                _button(screen, "บันทึก").PerformClick();
                DataTable saved = _rows("select total_amount, creator_code, last_editor_code, remark from ic_trans where trans_flag = 602");
                // A single 602 row shows that saving a loaded row replaces it instead of adding a
                // second one.
                Assert.Equal(1, saved.Rows.Count);
                Assert.Equal(2000M, saved.Rows[0]["total_amount"]);
                Assert.Equal("CLERK", saved.Rows[0]["creator_code"]);
                Assert.Equal("EDITOR", saved.Rows[0]["last_editor_code"]);
                Assert.Equal("opening cash", saved.Rows[0]["remark"]);
                Assert.Equal(1, list._gridData._rowData.Count);

                // Ticked rows are deleted; the bank row of the same number stays.
                list._gridData._cellUpdate(0, 0, 1, true);
                // The row was ticked in column 0 just above; the button is looked up inside the
                // list only.
                _button(list, "ลบ").PerformClick();
                Assert.Equal(0, list._gridData._rowData.Count);
                Assert.Equal(0, _rows("select * from ic_trans where trans_flag = 602").Rows.Count);
                Assert.Equal(1, _rows("select * from ic_trans where trans_flag = 604").Rows.Count);
                // The search window was only hidden when its row was picked, so it is disposed
                // here.
                search.Dispose();
            }
        }
    }
}
