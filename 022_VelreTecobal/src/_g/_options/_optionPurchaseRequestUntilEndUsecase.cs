using System.Data;

namespace _g._options._usecases
{
    /// <summary>
    /// Option erp_option.purchase_request_until_end: 1 keeps a purchase request open until its
    /// doc_success is set (it is used up in parts), 0 closes it when it is first used (used_status).
    /// </summary>
    public class _optionPurchaseRequestUntilEndUsecase
    {
        public bool UsedDocSuccessStatus()
        {
            DataSet __data = new MyLib._myFrameWork()._query(MyLib._myGlobal._databaseName, "select purchase_request_until_end from erp_option order by roworder");
            if (__data.Tables.Count == 0 || __data.Tables[0].Rows.Count == 0)
            {
                return false;
            }
            return MyLib._myGlobal._intPhase(__data.Tables[0].Rows[0][0].ToString()) == 1;
        }
    }
}
