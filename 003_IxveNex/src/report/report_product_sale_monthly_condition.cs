/*
 * Builds a sales-report condition form: two date boxes, three code text boxes and two option combo
 * boxes. It also tells the form which lookup screen belongs to each code field. The constructor
 * places the fields in a two-column screen. The `_getSearchName` override maps a field code to a
 * lookup screen.
 */
using System.Collections;
using System.Windows.Forms;

namespace IxveNex.report
{
    public class report_product_sale_monthly_condition : SMLReport._report._conditionForm
    {
        /// <summary>
        /// Choices for the sort_type combo box: by sales representative, or by product group.
        /// </summary>
        public string[] report_sort_type = new string[] { "ตามผู้แทน", "ตามกลุ่มสินค้า" };

        /// <summary>
        /// Choices for the data_mode combo box: sales together with returns, or sales only.
        /// </summary>
        public string[] report_data_type = new string[] { "การขายและรับคืน", "เฉพาะการขาย" };

        public report_product_sale_monthly_condition(string reportName)
        {           
            _label.Text = reportName;
            this.Text = reportName;
            this._screen._maxColumn = 2;

            // row is post-incremented on each add, so the seven fields sit on rows 0 to 6;
            // inserting a field shifts every later row down.
            int row = 0;
            this._screen._getResource = false;

            this._screen._addDateBox(row++, 0, 1, 1, _g.d.resource_report._at_date, 1, true, true, true, "ประจำเดือน");
            this._screen._addDateBox(row++, 0, 1, 1, _g.d.resource_report._from_receive_date, 1, true, true, true, "ตั้งแต่ต้นงวดเดือน");
            this._screen._addTextBox(row++, 0, 1, 1, _g.d.resource_report._item_code, 2, 0, 1, true, false, true, false, true, "รหัสสินค้า");
            this._screen._addTextBox(row++, 0, 1, 1, _g.d.resource_report._custom_code, 2, 0, 1, true, false, true, false, true, "รหัสลูกค้า");
            this._screen._addTextBox(row++, 0, 1, 1, _g.d.resource_report._from_sale_person, 2, 0, 1, true, false, true, false, true, "พนักงานขาย");
            this._screen._addComboBox(row++, 0, "sort_type", true, this.report_sort_type, false, "การเรียงข้อมูล", false);
            this._screen._addComboBox(row++, 0, "data_mode", true, this.report_data_type, false, "ขอบเขตการคำนวณ", false);
        }

        /// <summary>
        /// For the sale-person, item-code and customer-code fields, returns four entries: a search
        /// screen name followed by three empty strings. Any other code returns an empty list.
        /// </summary>
        protected override ArrayList _getSearchName(string code, string textboxName)
        {
            ArrayList tempArray = new ArrayList();
            if (code == _g.d.resource_report._from_sale_person)
            {
                tempArray.Add(_g.g._search_screen_erp_user);
                tempArray.Add("");
                tempArray.Add("");
                tempArray.Add("");
            }
            else if (code == _g.d.resource_report._item_code)
            {
                tempArray.Add(_g.g._search_screen_ic_inventory);
                tempArray.Add("");
                tempArray.Add("");
                tempArray.Add("");
            }
            else if (code == _g.d.resource_report._custom_code)
            {
                tempArray.Add(_g.g._search_screen_ar);
                tempArray.Add("");
                tempArray.Add("");
                tempArray.Add("");
            }
            return tempArray;
        }



    }
}
