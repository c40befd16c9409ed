/*
 * Links an account code to a side code for gl_chart_of_account_side_list, and DocNoFilter returns
 * a constant instead of either code.
 */
using MyLib;
namespace NorreRel.MasterData
{
    public class ChartOfAccountSide :NorreRel.Transaction.TransactionBase
    {
        /// <summary>
        /// รหัสผังบัญชี
        /// </summary>
        public string account_code { get; set; }

        /// <summary>
        /// รหัสประเภทด้านบัญชี
        /// </summary>
        public string side_code { get; set; }

        public override string DocNoFilter()
        {
            return "";
        }
    }
}
