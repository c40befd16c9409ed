/*
 * Builds the filter screen for an accounts-receivable statement report and tells the base form
 * which lookup to open for each code box. The constructor lays out a two-column grid of from/to
 * pairs and then fills in default dates. _getSearchName is called later with a box's code or name.
 * It returns the lookup settings for that box, or an empty list when no rule matches.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using MyLib;
using SMLReport._report;

namespace IxveNex.report
{
    class _conditionReportARStatement : _conditionForm
    {
        /// <summary>
        /// Each from/to pair shares one row: the first call passes _row and the second passes
        /// _row++, so the row index advances only after the right-hand column is filled.
        /// </summary>
        public _conditionReportARStatement(string reportName)
        {
            _label.Text = reportName;
            this.Text = reportName;
            _screen._maxColumn = 2;
            int _row = 0;
            _screen._table_name = "";
            _screen._getResource = false;

            _screen._addDateBox(_row, 0, 1, 1, _g.d.resource_report._from_date, 1, true, true, true, "จากวันที่");
            _screen._addDateBox(_row++, 1, 1, 1, _g.d.resource_report._to_date, 1, true, true, true, "ถึงวันที่");

            _screen._addTextBox(_row, 0, 1, 1, "from_cashier_code", 1, 0, 1, true, false, true, false, true, "จากรหัสพนักงานเก็บบิล");
            _screen._addTextBox(_row++, 1, 1, 1, "to_cashier_code", 1, 0, 1, true, false, true, false, true, "ถึง");

            _screen._addTextBox(_row, 0, 1, 1, "from_sale_area", 1, 0, 1, true, false, true, false, true, "จากรหัสเขตลูกค้า");
            _screen._addTextBox(_row++, 1, 1, 1, "to_sale_area", 1, 0, 1, true, false, true, false, true, "ถึง");

            _screen._addTextBox(_row, 0, 1, 1, "from_customer_code", 1, 0, 1, true, false, true, false, true, "จากลูกค้า");
            _screen._addTextBox(_row++, 1, 1, 1, "to_customer_code", 1, 0, 1, true, false, true, false, true, "ถึง");

            _screen._addTextBox(_row, 0, 1, 1, "from_sale_person", 1, 0, 1, true, false, true, false, true, "จากรหัสพนักงานขาย");
            _screen._addTextBox(_row++, 1, 1, 1, "to_sale_person", 1, 0, 1, true, false, true, false, true, "ถึง");

            _screen._addTextBox(_row, 0, 1, 1, "from_department_code", 1, 0, 1, true, false, true, false, true, "จากรหัสแผนก");
            _screen._addTextBox(_row++, 1, 1, 1, "to_department_code", 1, 0, 1, true, false, true, false, true, "ถึง");

            _screen._addTextBox(_row, 0, 1, 1, _g.d.resource_report._from_customer_group, 1, 0, 1, true, false, true, true, true, "จากกลุ่มลูกค้า");
            _screen._addTextBox(_row++, 1, 1, 1, _g.d.resource_report._to_customer_group, 1, 0, 1, true, false, true, true, true, "ถึง");

            _screen._addTextBox(_row, 0, 1, 1, "from_province", 1, 0, 1, true, false, true, true, true, "จากจังหวัด");
            _screen._addTextBox(_row++, 1, 1, 1, "to_province", 1, 0, 1, true, false, true, true, true, "ถึง");

            // The document format box and the sort checkbox share a row, while each of the two
            // date boxes after it takes a whole row of its own.
            _screen._addTextBox(_row, 0, 1, 1, "doc_format_code", 1, 0, 0, true, false, true, false, true, "สำหรับเอกสาร");
            _screen._addCheckBox(_row++, 1, "sort_bill_user", false, true, false, "จัดเรียงตามพนักงานเก็บบิล");
            _screen._addDateBox(_row++, 0, 1, 1, _g.d.resource_report._to_due_date, 1, true, true, true, "สำหรับบิลครบกำหนดวันที่");
            _screen._addDateBox(_row++, 0, 1, 1, "to_billing_note_date", 1, true, true, true, "วันที่จัดพิมพ์ใบวางบิล");
            // The date range defaults to the current calendar month and the due date to today; the
            // billing note print date gets no default here.
            DateTime _firstDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            _screen._setDataDate(_g.d.resource_report._from_date, _firstDate);
            // The last day comes from stepping to the first of the next month and back one day.
            // For example, the first of April plus a month is the first of May, and one day less
            // is April 30, so Day gives 30; the same steps give the right end for 28-, 29- and
            // 31-day months.
            _screen._setDataDate(_g.d.resource_report._to_date, new DateTime(_firstDate.Year, _firstDate.Month, _firstDate.AddMonths(1).AddDays(-1.0).Day));
            _screen._setDataDate(_g.d.resource_report._to_due_date, DateTime.Now);
        }

        protected override ArrayList _getSearchName(string code, string textboxName)
        {
            ArrayList _result = new ArrayList();
            // The sale person constants are tested against code before any textboxName test, so a
            // match here wins; the branch after it would return the same user lookup by box name
            // anyway.
            if (code == _g.d.resource_report._from_sale_person || code == _g.d.resource_report._to_sale_person)
            {
                _result.Add(_g.g._search_screen_erp_user);
            }
            else if (textboxName == "from_cashier_code" || textboxName == "to_cashier_code" ||
                textboxName == "from_sale_person" || textboxName == "to_sale_person")
            {
                _result.Add(_g.g._search_screen_erp_user);
            }
            else if (textboxName == "from_customer_code" || textboxName == "to_customer_code")
            {
                _result.Add(_g.g._search_screen_ar);
            }
            else if (textboxName == "from_province" || textboxName == "to_province")
            {
                _result.Add(_g.g._screen_erp_province);
            }
            else if (textboxName == _g.d.resource_report._from_customer_group ||
                textboxName == _g.d.resource_report._to_customer_group)
            {
                _result.Add(_g.g._search_master_ar_group);
            }
            else if (textboxName == "from_sale_area" || textboxName == "to_sale_area")
            {
                _result.Add(_g.g._search_master_ar_area_code);
            }
            else if (textboxName == "doc_format_code")
            {
                // Besides the lookup screen, this branch passes the table and a condition that
                // keeps only formats whose screen code is in the listed set.
                _result.Add(_g.g._search_screen_erp_doc_format);
                _result.Add(_g.d.erp_doc_format._table);
                _result.Add(MyLib._myGlobal._addUpper(_g.d.erp_doc_format._screen_code, false) + " in ('SI','ST','SA','EA','EC','EB','AOB','ACO','ADO')");
            }
            return _result;
        }
    }
}
