/*
 * Holds one chart-of-accounts record as plain settable properties with no validation, so any
 * value, including null strings, can be stored. Its only behaviour is ToString, which builds a
 * short label from the category code, the account code and the first name.
 */
namespace NorreRel
{
    public class GLChartOfAccount
    {
        /// <summary>
        /// Account code, printed by ToString between the closing bracket and the colon.
        /// </summary>
        public string code { get; set; }
        /* รหัสระดับบัญชี */
        public int account_level { get; set; }
        /* ชื่อบัญชี 1 */
        public string name_1 { get; set; }
        /* ชื่อบัญชี 2 */
        public string name_2 { get; set; }
        /* บัญชีหมวดหมู่ */
        public string main_code { get; set; }
        /* กลุ่มบัญชี */
        public string account_group { get; set; }
        /* รหัสผังรายงานกระแสเงินสด */
        public string cash_flow_group { get; set; }
        /* สถานะใช้งาน*/
        public int status { get; set; }
        /* ประเภทบัญชี */
        public int account_type { get; set; }
        /* ด้านปรกติบัญชี */
        public int balance_mode { get; set; }
        /* สถานะด้านบัญชี */
        public int side_status { get; set; }
        /* สถานะ แผนก */
        public int department_status { get; set; }
        /* สถานะ กระจายแผนก */
        public int allocate_status { get; set; }
        /* สถานะ โครงการ */
        public int project_status { get; set; }
        /* สถานะ งาน */
        public int job_status { get; set; }
        public int active_status { get; set; }
        /* บัญชีปิด */
        public string account_close { get; set; }
        /* บัญชีสถานะ WIP */
        public int work_in_process_status { get; set; }
        /* บัญชีที่นำไปแสดงงบการเงิน */
        public int balance_sheet_status { get; set; }
        /* ประเภทภาษี */
        public int tax_type { get; set; }
        /* ไอดี */
        public string guid_code { get; set; }
        public string interco { get; set; }
        public string remark { get; set; }
        public override string ToString()
        {
            // Builds "[main_code]code:name_1". A null main_code gives empty brackets, so main_code
            // null, code "1100" and name_1 "Cash" give "[]1100:Cash". A null code or name_1 also
            // joins as empty text.
            return "[" + (this.main_code == null ? "" : this.main_code) + "]" + this.code + ":" + this.name_1;
        }
    }
}
