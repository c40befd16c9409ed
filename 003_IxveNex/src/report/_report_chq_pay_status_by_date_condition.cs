/*
 * Builds the filter dialog for a cheque report. The constructor lays out date boxes, a passbook
 * code text box, two combo boxes and a document format text box on a two-column screen. It then
 * presets the at-date field to the current date.
 */
using System;
using SMLReport._report;
using MyLib;
using System.Windows.Forms;
namespace IxveNex.report
{
    public class _report_chq_pay_status_by_date_condition : _conditionForm
    {
        /// <summary>
        /// The status combo box lists these seven entries in this order. Reordering them changes
        /// what each selected position means to any code that reads the selection.
        /// </summary>
        public string[] chqStatusLists = new string[] { "ทั้งหมด", "เช็คในมือ", "เช็คนำฝาก", "เช็คผ่าน", "เช็คคืน", "เช็คยกเลิก", "เช็คตั้งหนี้ใหม่" };
        public string[] chqType = new string[] { "ไม่เลือก", "เช็คในเขต", "เช็คนอกเขต", "ดราฟต์" };
        public _report_chq_pay_status_by_date_condition(string reportName)
        {
            this._label.Text = reportName;
            this.Text = reportName;
            _screen._maxColumn = 2;
            // Both fields of a pair get the same _tabindex and differ only in their second
            // argument, 0 then 1. The post-increment on the second call moves the next pair on.
            int _tabindex = 0;
            _screen._getResource = false;
            _screen._addDateBox(_tabindex++, 0, 1, 1, _g.d.resource_report._at_date, 1, true, true, true, "วันที่");
            _screen._addDateBox(_tabindex, 0, 1, 1, _g.d.resource_report._from_receive_date, 1, true, true, true, "จากวันที่รับ");
            _screen._addDateBox(_tabindex++, 1, 1, 1, _g.d.resource_report._to_receive_date, 1, true, true, true, "ถึงวันที่รับ");
            _screen._addTextBox(_tabindex++, 0, 1, 1, "pass_book_code", 2, 0, 1, true, false, true, false, true, "จากรหัสสมุดบัญชี");
            _screen._addDateBox(_tabindex, 0, 1, 1, _g.d.resource_report._from_date, 1, true, true, true, "จากวันที่ครบกำหนด");
            _screen._addDateBox(_tabindex++, 1, 1, 1, _g.d.resource_report._to_date, 1, true, true, true, "ถึงวันที่ครบกำหนด");
            _screen._addComboBox(_tabindex, 0, "chq_status", true, chqStatusLists, false, "สถานะ", false);
            _screen._addComboBox(_tabindex++, 1, "chq_type", true, chqType, false, "ประเภทเช็ค", false);
            _screen._addTextBox(_tabindex++, 0, 1, 1, "doc_format_code", 1, 0, 0, true, false, true, false, true, "ประเภทเอกสาร");
            // Only the at-date gets a value here. The receive-date and due-date ranges are not set
            // by this constructor.
            _screen._setDataDate(_g.d.resource_report._at_date, DateTime.Now);
        }
    }
}
