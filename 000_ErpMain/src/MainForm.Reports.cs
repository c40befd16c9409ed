/*
 * Fills the reports area with _addQcEntry from the quality-control file, so each report is picked
 * by its menu name through IxveNex._selectMenu at click time and its item carries that name.
 */
using System.Windows.Forms;

namespace ErpMain
{
    public partial class MainForm
    {
        /// <summary>
        /// Reports of 003 IxveNex (AR statement, cheques, monthly sales) through its menu factory.
        /// </summary>
        partial void _addMenuReports(ToolStripMenuItem menu)
        {
            // Menu names are passed as they stand, with or without a menu_ prefix; the factory
            // decides what each name opens.
            this._addQcEntry(menu, "ใบรับบิลเพื่อการเก็บเงินลูกค้า (Statement ลูกหนี้)", "menu_report_tallelin_ar_statement");
            this._addQcEntry(menu, "เช็คจ่าย ตามวันที่จ่าย ตามสถานะเช็ค", "tallelin_report_cheque_pay_by_date_by_status");
            this._addQcEntry(menu, "เช็ครับ ตามวันที่รับ ตามสถานะเช็ค", "tallelin_report_cheque_received_by_date_by_status");
            this._addQcEntry(menu, "เช็ครับ ตามวันที่ ตามสถานะเช็ค", "menu_tallelin_report_chqreceive_status_by_date");
            this._addQcEntry(menu, "เช็ครับ ตามสถานะเช็ค (เช็คในมือ)", "menu_tallelin_report_chqreceive_status_by_date_only_hand");
            this._addQcEntry(menu, "เช็คจ่าย ตามวันที่ ตามสถานะเช็ค", "tallelin_report_cheque_pay_status_by_date");
            this._addQcEntry(menu, "เช็ครับ ณ วันที่", "menu_tallelin_report_chq_receive_at_date");
            this._addQcEntry(menu, "เช็คจ่าย ณ วันที่", "menu_tallelin_report_chq_pay_at_date");
            this._addQcEntry(menu, "สินค้าขายประจำเดือน", "menu_report_product_sale_monthly");
        }
    }
}
