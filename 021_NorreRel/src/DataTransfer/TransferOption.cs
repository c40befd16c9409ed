/*
 * Holds the transfer mode and the date range. The dates are strings placed unchanged inside quoted
 * SQL literals by the data processes.
 */
namespace NorreRel.DataTransfer
{
    public class TransferOption
    {
        public int transferOption;
        public string fromDate;
        public string toDate;

        public TransferOption()
        {
            this.transferOption = 0;
            this.fromDate = "";
            this.toDate = "";
        }
    }
}
