/*
 * Builds a report condition dialog and checks the summary text it gives of the entered values, and
 * that its process button closes it with OK. The dialog lays out two date boxes, two customer-code
 * boxes, a status combo and a sort check box on a two-column screen, with both dates preset.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using SMLReport._report;
using Xunit;

namespace Tests.Report
{
    /// <summary>A condition dialog written the way the reports' condition forms are.</summary>
    class ChequeCondition : _conditionForm
    {
        public ChequeCondition(string reportName)
        {
            _label.Text = reportName;
            this.Text = reportName;
            _screen._maxColumn = 2;
            _screen._getResource = false;
            int _row = 0;
            // Each pair is placed with _row and then _row++, so both boxes share a row before the
            // next row starts.
            _screen._addDateBox(_row, 0, 1, 1, "from_date", 1, true, true, true, "จากวันที่");
            _screen._addDateBox(_row++, 1, 1, 1, "to_date", 1, true, true, true, "ถึงวันที่");
            _screen._addTextBox(_row, 0, 1, 1, "from_customer_code", 1, 0, 1, true, false, true, false, true, "จากลูกค้า");
            _screen._addTextBox(_row++, 1, 1, 1, "to_customer_code", 1, 0, 1, true, false, true, false, true, "ถึง");
            _screen._addComboBox(_row++, 0, "chq_status", true, new string[] { "ทั้งหมด", "เช็คในมือ" }, false, "สถานะ", false);
            _screen._addCheckBox(_row++, 0, "sort_bill_user", false, true, false, "จัดเรียงตามพนักงานเก็บบิล");
            _screen._setDataDate("from_date", new DateTime(2024, 1, 1));
            _screen._setDataDate("to_date", new DateTime(2024, 1, 31));
        }
    }

    public class ConditionFormTests
    {
        [Fact]
        public void TheConditionTextSumsUpTheEnteredValuesAndProcessAnswersOk()
        {
            using (ChequeCondition form = new ChequeCondition("รายงานเช็ค"))
            {
                form.Show();
                Application.DoEvents();
                form._screen._setDataStr("from_customer_code", "C001");
                form._screen._setComboBox("chq_status", 1);
                form._screen._setCheckBox("sort_bill_user", true);

                // The empty to_customer_code is left out, the combo gives the text of its chosen
                // item and the checked box gives its own label; dates read as day/month/year.
                Assert.Equal("จากวันที่ 01/01/2024 ถึงวันที่ 31/01/2024 จากลูกค้า C001 สถานะ เช็คในมือ จัดเรียงตามพนักงานเก็บบิล", form.getConditionText());
                Assert.Equal("2024-01-31", form._screen._getDataDate("to_date").ToString("yyyy-MM-dd"));

                // The process button is found by its text in the dialog's single FlowLayoutPanel.
                Button process = form.Controls.OfType<FlowLayoutPanel>().Single().Controls.OfType<Button>().Single(b => b.Text == "ประมวลผล");
                process.PerformClick();
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }
        }
    }
}
