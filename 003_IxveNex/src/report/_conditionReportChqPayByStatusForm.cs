/*
 * Builds the filter screen for a cheque payment report by status, with an account book code, a due
 * date range, a status list and a document type box. _getSearchName maps each box to the lookup it
 * opens.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using MyLib;
using SMLReport._report;

namespace IxveNex.report
{
    public class _conditionReportChqPayByStatusForm : _conditionForm
    {
        /// <summary>
        /// Entries for the status combo box, shown in this order, so a selection's position follows
        /// this array.
        /// </summary>
        public string[] chqStatusLists = new string[] {
                "ทั้งหมด",
                "เช็คในมือ",
                "เช็คผ่าน",
                "เช็คคืน",
                "เช็คยกเลิก"
        };

        public _conditionReportChqPayByStatusForm(string reportName)
        {
            _label.Text = reportName;
            this.Text = reportName;
            _screen._maxColumn = 2;
            int _row = 0;
            _screen._getResource = false;

            _screen._addTextBox(_row++, 0, 1, 1, "pass_book_code", 2, 0, 1, true, false, true, false, true, "จากรหัสสมุดบัญชี");
            _screen._addDateBox(_row, 0, 1, 1, _g.d.resource_report._from_date, 1, true, true, true, "จากวันที่ครบกำหนด");
            _screen._addDateBox(_row++, 1, 1, 1, _g.d.resource_report._to_date, 1, true, true, true, "ถึงวันที่ครบกำหนด");
            _screen._addComboBox(_row++, 0, "chq_status", true, chqStatusLists, false, "สถานะ", false);
            _screen._addTextBox(_row++, 0, 1, 1, "doc_format_code", 1, 0, 0, true, false, true, false, true, "ประเภทเอกสาร");
            // Both ends of the due date range start at today, so a report run without edits covers
            // a single day.
            _screen._setDataDate(_g.d.resource_report._from_date, DateTime.Now);
            _screen._setDataDate(_g.d.resource_report._to_date, DateTime.Now);
        }

        /// <summary>
        /// The document type box opens the document format lookup, every other box the account
        /// book lookup; the empty strings fill the remaining slots.
        /// </summary>
        protected override ArrayList _getSearchName(string code, string textboxName)
        {
            if (textboxName == "doc_format_code")
            {
                return new ArrayList() { _g.g._search_screen_erp_doc_format, _g.d.erp_doc_format._table, "", "" };
            }
            return new ArrayList()
            {
                "screen_pass_book","","",""
            };
        }
    }
}
