/*
 * Drives the bank opening balance screen _cb_bank_balance in a shown form against a database named
 * for this process. The test sets the date, picks the document format and the pass book through
 * their search windows, and saves. It then checks the stored ic_trans row with trans_flag 604 and
 * the screen's list, confirms the cash balance screen lists nothing, and deletes the row through
 * the list. _openSearch raises a box's button click through the protected Control.OnClick and
 * returns the visible _searchDataFull window that opened. _find, _clickRow and _button come from
 * CashBankBalanceTests.
 */
using System;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using MyLib;
using Xunit;

namespace Tests.IXDATRO
{
    /// <summary>012's bank opening balance (trans_flag 604), in a shown window.</summary>
    public class BankBalanceTests : IDisposable
    {
        /// <summary>
        /// The process id in the name keeps test runs in separate processes from sharing one
        /// database.
        /// </summary>
        static readonly string Db = "t_sy_bank_" + System.Diagnostics.Process.GetCurrentProcess().Id.ToString();

        public void Dispose()
        {
            // xUnit disposes the test class after each test, so the database made in the test is
            // dropped even when an assert fails.
            TestDb.Drop(Db);
        }

        /// <summary>Clicks the search button of a box and gives the search window it opened.</summary>
        static _searchDataFull _openSearch(_myScreen screen, string fieldName)
        {
            _myTextBox box = (_myTextBox)screen._getControl(fieldName);
            // OnClick is protected, so it is called through reflection on the Button found inside
            // the box.
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(CashBankBalanceTests._find<Button>(box), new object[] { EventArgs.Empty });
            // Only a visible search form counts, so hidden ones left from earlier are skipped;
            // null means no window opened.
            foreach (Form open in Application.OpenForms)
            {
                if (open is _searchDataFull && open.Visible)
                {
                    return (_searchDataFull)open;
                }
            }
            return null;
        }

        [Fact]
        public void BankOpeningBalanceSavesWithItsPassBookListsAndDeletes()
        {
            TestDb.Create(Db);
            _myGlobal._mainForm = null;
            // This user code is expected back later as creator_code in the saved row.
            _myGlobal._userCode = "CLERK";
            _myFrameWork frameWork = new _myFrameWork();
            // This single pass book is the one row the pass book search should list.
            frameWork._queryInsertOrUpdate(_myGlobal._databaseName, "insert into erp_pass_book (code, name_1, bank_code, book_number) values ('PB01', 'Main account', 'BBL', '123-4-56789-0')");
            using (Form form = new Form())
            {
                global::IXDATRO._cb_bank_balance screen = new global::IXDATRO._cb_bank_balance();
                screen.Dock = DockStyle.Fill;
                form.Size = new System.Drawing.Size(900, 600);
                form.Controls.Add(screen);
                // The form is shown so the screen and its list are created before the search
                // windows are opened.
                form.Show();
                global::IXDATRO.BankBalanceScreenTop top = CashBankBalanceTests._find<global::IXDATRO.BankBalanceScreenTop>(screen);
                _myDataList list = CashBankBalanceTests._find<_myDataList>(screen);

                // The number comes from format BBL (the only one of screen BBL); the pass book from its list.
                top._setDataDate(_g.d.ic_trans._doc_date, new DateTime(2024, 1, 15));
                _searchDataFull formats = _openSearch(top, _g.d.ic_trans._doc_no);
                // Screen BBL has exactly one format, so the list holds one row, and picking it
                // fills both the number and the format code.
                Assert.Equal(1, formats._dataList._gridData._rowData.Count);
                CashBankBalanceTests._clickRow(formats._dataList._gridData, 0, 0);
                Assert.Equal("BBL2401-0001", top._getDataStr(_g.d.ic_trans._doc_no));
                Assert.Equal("BBL", top._getDataStr(_g.d.ic_trans._doc_format_code));
                _searchDataFull passBooks = _openSearch(top, _g.d.ic_trans._pass_book_code);
                Assert.Equal(1, passBooks._dataList._gridData._rowData.Count);
                CashBankBalanceTests._clickRow(passBooks._dataList._gridData, 0, 0);
                Assert.Equal("PB01", top._getDataStr(_g.d.ic_trans._pass_book_code));
                top._setDataNumber(_g.d.ic_trans._total_amount, 1200M);
                // The save button, labelled บันทึก, writes the row to the database and refreshes
                // the list checked below.
                CashBankBalanceTests._button(screen, "บันทึก").PerformClick();

                DataTable saved = frameWork._queryShort("select doc_no, doc_format_code, pass_book_code, total_amount, creator_code from ic_trans where trans_flag = 604").Tables[0];
                Assert.Equal(1, saved.Rows.Count);
                Assert.Equal("BBL2401-0001", saved.Rows[0]["doc_no"]);
                Assert.Equal("BBL", saved.Rows[0]["doc_format_code"]);
                Assert.Equal("PB01", saved.Rows[0]["pass_book_code"]);
                Assert.Equal(1200M, saved.Rows[0]["total_amount"]);
                Assert.Equal("CLERK", saved.Rows[0]["creator_code"]);
                Assert.Equal(1, list._gridData._rowData.Count);
                Assert.Equal("BBL2401-0001", list._gridData._cellGet(0, "ic_trans.doc_no"));

                // The cash screen does not list it.
                using (global::IXDATRO._cb_cash_balance cash = new global::IXDATRO._cb_cash_balance())
                {
                    // The cash screen is added to the form so it loads its own list, and the using
                    // block disposes it.
                    form.Controls.Add(cash);
                    Assert.Equal(0, CashBankBalanceTests._find<_myDataList>(cash)._gridData._rowData.Count);
                }

                // Setting the first cell of row 0 to 1 selects that row for the delete button,
                // labelled ลบ.
                list._gridData._cellUpdate(0, 0, 1, true);
                CashBankBalanceTests._button(list, "ลบ").PerformClick();
                Assert.Equal(0, list._gridData._rowData.Count);
                // The whole table is checked, so the delete removed the only row.
                Assert.Equal(0, frameWork._queryShort("select * from ic_trans").Tables[0].Rows.Count);
                // The search windows are separate forms outside the using block, so they are
                // disposed by hand.
                formats.Dispose();
                passBooks.Dispose();
            }
        }
    }
}
