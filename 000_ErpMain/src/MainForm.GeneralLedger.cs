/*
 * Builds the general-ledger menu area and hosts a small screen for correcting purchase-VAT lines.
 * Fixed entries go through _addScreen, which stores a factory that the main window turns into a
 * tab or a dialog on click. The designed-statement submenu is rebuilt from gl_design_report each
 * time it drops down, so it follows the table without a restart. The VAT screen loads the lines of
 * one document into a read-only grid, edits one row at a time in a dialog that works on the grid
 * itself, and writes four fields of every row back, keyed by roworder, through one _run call on
 * Save.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace ErpMain
{
    /// <summary>
    /// The general-ledger menu: closing documents, the cost-of-sales closing journal, posting
    /// documents to the GL, the designed financial statements (one entry per row of
    /// gl_design_report) with their designer, and the GL reports of parts 013 VELRETEC and 014 TalviTor.
    /// </summary>
    public partial class MainForm
    {
        partial void _addMenuGeneralLedger(ToolStripMenuItem menu)
        {
            // Each entry holds only a factory, so these screens are constructed when their entry
            // is clicked, not while the menu is built.
            this._addScreen(menu, "ใบสรุปปิดบัญชี", () => new VELRETEC.JournalSummary.JournalSummaryControl());
            this._addScreen(menu, "ปิดบัญชี (ตัวช่วยเดิม)", () => new VELRETEC.AccountCloseWizard.JournalCloseAccountControl());
            this._addScreen(menu, "ปิดบัญชีต้นทุนขาย", () => new VELRETEC.JournalProductSaleCost._journalProductSaleCostControl());
            this._addScreen(menu, "ผ่านรายการบัญชี", () => new VELRETEC._transProcessUserControl());
            // _vatBuyLines returns a new VatBuyLinesScreen on each call, so every click opens a
            // fresh screen with its own grid and document number box.
            this._addScreen(menu, "แก้ไขรายการภาษีซื้อ", () => _vatBuyLines());
            menu.DropDownItems.Add(new ToolStripSeparator());
            ToolStripMenuItem statements = new ToolStripMenuItem(MyLib._myGlobal._resource("งบการเงินตามแบบ"));
            // The placeholder gives the item a dropdown to open, so that opening it raises
            // DropDownOpening; _addStatementEntries removes it before adding the real entries.
            statements.DropDownItems.Add(new ToolStripMenuItem("-"));
            // The handler runs on every opening, so the query is repeated each time the submenu
            // drops down.
            statements.DropDownOpening += (s, e) => this._addStatementEntries(statements);
            menu.DropDownItems.Add(statements);
            this._addScreen(menu, "ออกแบบงบการเงิน (แผ่นงาน)", () => new VELRETEC.StatementDesign._statementDesignScreen());
            menu.DropDownItems.Add(new ToolStripSeparator());
            this._addScreen(menu, "บัญชีประจำวันทั่วไป (ลาว)", () => new VELRETEC._report._report_journal_daily_lao._report_daily_journal_lao());
            this._addScreen(menu, "งบดุลก่อนตรวจสอบ (ลาว)", () => new VELRETEC._report._report_lao_balance_sheet._report_lao_balance_sheet());
            this._addScreen(menu, "งบดุลหลังปรับปรุง (ลาว)", () => new VELRETEC._report._report_balancesheet_asset_lao._report_balancesheet_asset_lao());
            this._addScreen(menu, "งบรายรับรายจ่าย (ลาว)", () => new VELRETEC._report._report_balancesheet_profit_and_lost_lao._report_balancesheet_profit_and_lost_lao());
            this._addScreen(menu, "งบกำไรขาดทุน 12 เดือน", () => new VELRETEC._report._profit_and_lost_sum_year._report_profit_and_lost_sum_year());
            this._addScreen(menu, "รายงานภาษีซื้อ", () => new VELRETEC._report._tax._reportVatBuy());
        }

        /// <summary>One entry per designed statement (gl_design_report), read each time the menu opens.</summary>
        void _addStatementEntries(ToolStripMenuItem statements)
        {
            // Clearing first removes the placeholder and keeps repeated openings from stacking
            // duplicate entries.
            statements.DropDownItems.Clear();
            DataSet data = new MyLib._myFrameWork()._queryShort("select code, name1 from gl_design_report order by code");
            if (data.Tables.Count > 0)
            {
                foreach (DataRow row in data.Tables[0].Rows)
                {
                    // code is declared inside the loop, so each lambda captures its own value:
                    // rows A01 and A02 give entries that load A01 and A02, not both the last code
                    // read.
                    string code = row["code"].ToString();
                    string text = code + " " + row["name1"].ToString();
                    this._addScreen(statements, text, () =>
                    {
                        VELRETEC.StatementDesign._glFinanceReport report = new VELRETEC.StatementDesign._glFinanceReport();
                        // The report is loaded by code when the entry is clicked, not when the
                        // menu is built.
                        report.LoadReportName(code);
                        return report;
                    });
                }
            }
            // When the query gives no table or no rows, a single disabled entry shows instead of
            // an empty submenu.
            if (statements.DropDownItems.Count == 0)
            {
                statements.DropDownItems.Add(new ToolStripMenuItem(MyLib._myGlobal._resource("ไม่พบข้อมูล")) { Enabled = false });
            }
        }

        /// <summary>
        /// The purchase-VAT lines (gl_journal_vat_buy) of a document: a click on a line edits it in
        /// TalviTor.VatBuyEditForm (F2 searches the supplier), Save writes the lines back.
        /// </summary>
        static Control _vatBuyLines()
        {
            return new VatBuyLinesScreen();
        }

        /// <summary>
        /// A UserControl, so _openScreen docks it in a new tab.
        /// </summary>
        class VatBuyLinesScreen : UserControl
        {
            MyLib._myGrid _grid = new MyLib._myGrid();
            TextBox _docNo = new TextBox();

            public VatBuyLinesScreen()
            {
                this._grid.Dock = DockStyle.Fill;
                this._grid._table_name = "gl_journal_vat_buy";
                // In-grid editing is off; rows change only through the dialog opened by a click.
                this._grid._isEdit = false;
                // roworder is loaded with the other columns because _save keys each update on it.
                this._grid._addColumn("roworder", 2, 10, 0, false, true, false);
                this._grid._addColumn("vat_doc_no", 1, 25, 15);
                this._grid._addColumn("vat_date", 4, 10, 10);
                this._grid._addColumn("ap_code", 1, 25, 10);
                this._grid._addColumn("ap_name", 1, 100, 20);
                this._grid._addColumn("tax_no", 1, 20, 12);
                this._grid._addColumn("branch_type", 2, 1, 8);
                this._grid._addColumn("branch_code", 1, 10, 8);
                this._grid._addColumn("vat_base_amount", 3, 15, 9);
                this._grid._addColumn("vat_amount", 3, 15, 8);
                this._grid._calcPersentWidthToScatter();
                this._grid._mouseClick += (s, e) =>
                {
                    // Only a _row that indexes an existing row opens the dialog; any other value
                    // is ignored.
                    if (e._row >= 0 && e._row < this._grid._rowData.Count)
                    {
                        // The dialog gets the grid and the row index and edits that row in place;
                        // using disposes it once the modal dialog closes, and Invalidate repaints
                        // the grid to show the new values.
                        using (TalviTor.VatBuyEditForm form = new TalviTor.VatBuyEditForm(this._grid, e._row))
                        {
                            form.ShowDialog(this);
                        }
                        this._grid.Invalidate();
                    }
                };
                Button load = new Button() { Text = MyLib._myGlobal._resource("ค้นหา"), AutoSize = true };
                load.Click += (s, e) => this._load();
                Button save = new Button() { Text = MyLib._myGlobal._resource("บันทึก"), AutoSize = true };
                save.Click += (s, e) => this._save();
                FlowLayoutPanel top = new FlowLayoutPanel() { Dock = DockStyle.Top, Height = 34 };
                top.Controls.Add(new Label() { Text = MyLib._myGlobal._resource("เลขที่เอกสาร"), AutoSize = true, Padding = new Padding(0, 6, 0, 0) });
                top.Controls.Add(this._docNo);
                top.Controls.Add(load);
                top.Controls.Add(save);
                // The Fill grid is added before the Top panel; docking is laid out from the
                // last-added control, so the panel takes its strip first and the grid fills what
                // is left.
                this.Controls.Add(this._grid);
                this.Controls.Add(top);
            }

            void _load()
            {
                // The document number is passed as a parameter; when the result has no table the
                // grid keeps what it already showed.
                DataSet data = MyLib._queryParameter._query(MyLib._myGlobal._databaseName, "select roworder, vat_doc_no, vat_date, ap_code, ap_name, tax_no, branch_type, branch_code, vat_base_amount, vat_amount from gl_journal_vat_buy where doc_no=? order by roworder", this._docNo.Text);
                if (data.Tables.Count > 0)
                {
                    this._grid._loadFromDataTable(data.Tables[0]);
                }
            }

            void _save()
            {
                MyLib._queryParameter query = new MyLib._queryParameter();
                // One update per grid row, edited or not; only ap_name, tax_no, branch_type and
                // branch_code are written, so dates and amounts stay as loaded.
                for (int row = 0; row < this._grid._rowData.Count; row++)
                {
                    query._add("update gl_journal_vat_buy set ap_name=?, tax_no=?, branch_type=?, branch_code=? where roworder=?", this._grid._cellGet(row, "ap_name").ToString(), this._grid._cellGet(row, "tax_no").ToString(), MyLib._myGlobal._intPhase(this._grid._cellGet(row, "branch_type").ToString()), this._grid._cellGet(row, "branch_code").ToString(), MyLib._myGlobal._intPhase(this._grid._cellGet(row, "roworder").ToString()));
                }
                // An empty result string counts as success and shows the saved message; any other
                // text is shown as it stands.
                string result = query._run(MyLib._myGlobal._databaseName);
                MessageBox.Show(this, (result.Length == 0) ? MyLib._myGlobal._resource("บันทึกเรียบร้อย") : result);
            }
        }
    }
}
