/*
 * Links an account code to an allocate code for gl_chart_of_account_allocate_list, and DocNoFilter
 * returns a constant instead of either code.
 */
using MyLib;

namespace NorreRel.MasterData
{
    public class ChartOfAccountAllocate : NorreRel.Transaction.TransactionBase
    {
        /// <summary>
        /// รหัสผังบัญชี
        /// </summary>
        public string account_code { get; set; }
        /// <summary>
        /// รหัสระดับ
        /// </summary>
        public string allocate_code { get; set; }

        public override string DocNoFilter()
        {
            return "";
        }
    }
}
