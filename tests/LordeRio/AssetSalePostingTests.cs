/*
 * An end-to-end test. It sets the company globals, adds a customer, an asset and GL mapping rows
 * for the AS document format, and saves a sale of one asset at 1000 through the sale screen. It
 * waits for the screen's background thread, then runs the posting control over May 2024. Finally
 * it checks that gl_journal holds one balanced row for the document.
 */
using System;
using System.Data;
using System.Windows.Forms;
using MyLib;
using Xunit;

namespace Tests.LordeRio
{
    /// <summary>An asset sale saved on 016's screen is posted to the GL by 013's posting screen.</summary>
    public class AssetSalePostingTests
    {
        static DataTable _rows(string sql)
        {
            return new _myFrameWork()._queryShort(sql).Tables[0];
        }

        static void _exec(string sql)
        {
            // An empty string back from _queryInsertOrUpdate counts as success.
            Assert.Equal("", new _myFrameWork()._queryInsertOrUpdate(_myGlobal._databaseName, sql));
        }

        [Fact]
        public void ASavedAssetSaleIsPostedToTheJournal()
        {
            using (new InventoryDb("t_inv_asset_gl"))
            {
                _myGlobal._mainForm = null;
                _myGlobal._userCode = "CLERK";
                _myGlobal._branchCode = "";
                // These globals are set before the screen is built, because the screen reads them
                // when it works out VAT, decimals and the period.
                _myGlobal._isVersionAccount = true;
                _g.g._companyProfile._vat_rate = 7M;
                _g.g._companyProfile._item_amount_decimal = 2;
                _g.g._accountPeriodGet();
                // The working date in May 2024 gives the document number AS2405-0001 and falls
                // inside the posting range below.
                _myGlobal._workingDate = new DateTime(2024, 5, 10);
                _exec("insert into ar_customer (code, name_1) values ('C001', 'ABC Co')");
                _exec("insert into as_asset (code, name_1) values ('A01', 'Truck')");
                _exec("update erp_doc_format set gl_book = 'JV', gl_description = 'ขายทรัพย์สิน &DOC_NO&' where code = 'AS'");
                // The three mapping rows are: debit 1130 with total_amount, credit 1210 with
                // total_before_vat, and credit 2150 with total_vat_value. With price 1000, qty 1
                // and VAT 7 percent, this gives a debit of 1000 + 70 = 1070 and credits of 1000 +
                // 70 = 1070.
                _exec("insert into erp_doc_format_gl (doc_code, line_number, condition_number, account_code_debit, account_code_credit, condition_case, account_name) values ('AS', 1, 1, '1130', '', 'total_amount', 'ลูกหนี้'), ('AS', 2, 2, '', '1210', 'total_before_vat', 'ทรัพย์สิน'), ('AS', 3, 3, '', '2150', 'total_vat_value', 'ภาษีขาย')");
                using (Form form = new Form())
                {
                    GARLANIA._saleAssets screen = new GARLANIA._saleAssets("ขายทรัพย์สิน");
                    screen.Dock = DockStyle.Fill;
                    form.Size = new System.Drawing.Size(1000, 700);
                    form.Controls.Add(screen);
                    form.Show();
                    // Only the format code is given, and the saved number AS2405-0001 is checked
                    // later.
                    screen._icTransScreenTop._setDataStr(_g.d.ic_trans._doc_no, "AS");
                    screen._icTransScreenTop._setDataStr(_g.d.ic_trans._cust_code, "C001");
                    int row = screen._icTransItemGrid._addRow();
                    screen._icTransItemGrid._cellUpdate(row, _g.d.ic_trans_detail._item_code, "A01", true);
                    screen._icTransItemGrid._cellUpdate(row, _g.d.ic_trans_detail._price, 1000M, true);
                    screen._icTransItemGrid._cellUpdate(row, _g.d.ic_trans_detail._qty, 1M, true);
                    Assert.Equal("", screen._saveDocument());
                    // Waits for the screen's last background thread, so that posting below sees
                    // the finished document.
                    screen._processThreadLast.Join();
                }
                using (global::VELRETEC._transProcessUserControl control = new global::VELRETEC._transProcessUserControl())
                {
                    control.setProcessDoc("AS");
                    // The date range covers the working date of the saved sale.
                    control.setProcessDate("2024-05-01", "2024-05-31", "", "");
                    control._process();
                }
                DataTable journal = _rows("select doc_no, trans_flag, debit, credit from gl_journal");
                // One journal row is expected, carrying the document's total debit and credit.
                Assert.Equal(1, journal.Rows.Count);
                Assert.Equal("AS2405-0001", journal.Rows[0]["doc_no"].ToString());
                Assert.Equal(_g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.ขายสินทรัพย์), Convert.ToInt32(journal.Rows[0]["trans_flag"]));
                Assert.Equal(1070M, Convert.ToDecimal(journal.Rows[0]["debit"]));
                Assert.Equal(1070M, Convert.ToDecimal(journal.Rows[0]["credit"]));
            }
        }
    }
}
