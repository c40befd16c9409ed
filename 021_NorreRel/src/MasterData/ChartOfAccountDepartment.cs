/*
 * Links an account code to a department code for gl_chart_of_account_depart_list, and DocNoFilter
 * returns a constant instead of either code.
 */
using MyLib;

namespace NorreRel.MasterData
{
    public class ChartOfAccountDepartment : NorreRel.Transaction.TransactionBase
    {
        /// <summary>
        /// รหัสผังบัญชี
        /// </summary>
        public string account_code { get; set; }

        /// <summary>
        /// รหัสหน่วยงาน
        /// </summary>
        public string department_code { get; set; }

        public override string DocNoFilter()
        {
            return "";
        }
    }
}
