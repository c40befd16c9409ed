/*
 * Builds the filter screen for received-cheque reports and adds extra date fields when the report
 * title matches one of two transaction reports. The constructor checks reportName first. In that
 * mode it lays out the at-date and receive-date rows at the top, which pushes the shared rows
 * down. It then sets defaults that differ by mode. _getSearchName maps each box to its lookup.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using MyLib;
using SMLReport._report;

namespace IxveNex.report
{
    public class _conditionReportChqReceivedByStatusForm : _conditionForm
    {
        /// <summary>
        /// The status and cheque type lists feed the two combo boxes that share one row, and their
        /// entries appear in array order.
        /// </summary>
        public string[] chqStatusLists = new string[] 
        {
            "ทั้งหมด",
            "เช็คในมือ",
            "เช็คนำฝาก",
            "เช็คผ่าน",
            "เช็คคืน",
            "เช็คยกเลิก",
            "เช็คตั้งหนี้ใหม่"
        };
        public string[] chqType = new string[]{"ไม่เลือก","เช็คในเขต","เช็คนอกเขต","ดราฟต์"};
        public _conditionReportChqReceivedByStatusForm(string reportName)
        {
            _label.Text = reportName;
            this.Text = reportName;
            _screen._maxColumn = 2;
            int _row = 0;
            _screen._getResource = false;
            bool __chqReceivedTransReport = false;
            // Only an exact match with one of these two titles switches the mode; any other title,
            // even one spelled slightly differently, gets the plain layout.
            if (reportName == "รายงานรายละเอียดเช็ครับ-ตามวันที่-ตามสถานะเช็ค" || reportName == "รายงานรายละเอียดเช็ครับ - ณ วันที่")
            {
                __chqReceivedTransReport = true;
            }

            if (__chqReceivedTransReport == true)
            {
                _screen._addDateBox(_row++, 0, 1, 1, _g.d.resource_report._at_date, 1, true, true, true, "วันที่");
                _screen._addDateBox(_row, 0, 1, 1, _g.d.resource_report._from_receive_date, 1, true, true, true, "จากวันที่รับ");
                _screen._addDateBox(_row++, 1, 1, 1, _g.d.resource_report._to_receive_date, 1, true, true, true, "ถึงวันที่รับ");
            }

            _screen._addTextBox(_row++, 0, 1, 1, "pass_book_code", 2, 0, 1, true, false, true, false, true, "จากรหัสสมุดบัญชี");
            _screen._addDateBox(_row, 0, 1, 1, _g.d.resource_report._from_date, 1, true, true, true, "จากวันที่ครบกำหนด");
            _screen._addDateBox(_row++, 1, 1, 1, _g.d.resource_report._to_date, 1, true, true, true, "ถึงวันที่ครบกำหนด");
            // Status sits in the left column and cheque type in the right, so only the second call
            // advances _row.
            _screen._addComboBox(_row, 0, "chq_status", true, chqStatusLists, false, "สถานะ", false);
            _screen._addComboBox(_row++, 1, "chq_type", true, chqType, false, "ประเภทเช็ค", false);
            _screen._addTextBox(_row++, 0, 1, 1, "doc_format_code", 1, 0, 0, true, false, true, false, true, "ประเภทเอกสาร");
            // In the transaction mode only the at date is set to today, and the receive and due
            // date ranges get no default here; otherwise both ends of the due date range start at
            // today.
            if (__chqReceivedTransReport == true)
            {
                _screen._setDataDate(_g.d.resource_report._at_date, DateTime.Now);
            }
            else
            {
                _screen._setDataDate(_g.d.resource_report._from_date, DateTime.Now);
                _screen._setDataDate(_g.d.resource_report._to_date, DateTime.Now);
            }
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
