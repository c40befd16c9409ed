/*
 * Builds a six-column grid holding one VAT line, opens VatBuyEditForm on that row, runs a search
 * for a seeded supplier and then for an unknown code, presses the form's button, and checks the
 * row. The constructor creates and seeds the supplier database, and Dispose drops it.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Tests.VELRETEC
{
    /// <summary>Editing a purchase-VAT line (J20, 014): the supplier search fills the line.</summary>
    public class VatBuyEditTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own database.
        /// </summary>
        string _db;

        public VatBuyEditTests()
        {
            _db = Tests.TestDb.Create(GlData.Name("t_gl_vatedit"));
            // The header row and the detail row share code S01, which ties the tax id and branch
            // to the name.
            GlData.Exec(_db, "insert into ap_supplier (code, name_1) values ('S01', 'ผู้ขายหนึ่ง')",
                "insert into ap_supplier_detail (ap_code, tax_id, branch_type, branch_code) values ('S01', '0105500000001', 1, '00001')");
        }

        public void Dispose()
        {
            Tests.TestDb.Drop(_db);
        }

        [Fact]
        public void TheChosenSupplierFillsNameTaxNumberAndBranchOfTheLine()
        {
            global::MyLib._myGrid grid = new global::MyLib._myGrid();
            grid._addColumn("vat_doc_no", 1, 25, 20);
            grid._addColumn("ap_name", 1, 100, 30);
            grid._addColumn("tax_no", 1, 20, 20);
            grid._addColumn("branch_type", 2, 1, 10);
            grid._addColumn("branch_code", 1, 10, 10);
            grid._addColumn("vat_amount", 3, 15, 10);
            int row = grid._addRow();
            grid._cellUpdate(row, "vat_doc_no", "TX-9", false);
            grid._cellUpdate(row, "vat_amount", 70m, false);
            using (global::TalviTor.VatBuyEditForm form = new global::TalviTor.VatBuyEditForm(grid, row))
            {
                form.Show();
                // Lets the shown form handle queued window messages before the searches run.
                Application.DoEvents();
                form._searchAP("S01");
                // The assertions require that a code with no supplier leaves the values filled for
                // S01 in place.
                form._searchAP("NONE");
                // Single throws unless the form holds exactly one FlowLayoutPanel containing
                // exactly one button with this caption.
                Button ok = form.Controls.OfType<FlowLayoutPanel>().Single().Controls.OfType<Button>().Single(b => b.Text == "ตกลง");
                ok.PerformClick();
            }
            Assert.Equal("ผู้ขายหนึ่ง", grid._cellGet(row, "ap_name"));
            Assert.Equal("0105500000001", grid._cellGet(row, "tax_no"));
            Assert.Equal(1, grid._cellGet(row, "branch_type"));
            Assert.Equal("00001", grid._cellGet(row, "branch_code"));
            // Columns the search does not fill keep the values set before the form opened.
            Assert.Equal("TX-9", grid._cellGet(row, "vat_doc_no"));
            Assert.Equal(70m, grid._cellGet(row, "vat_amount"));
        }
    }
}
