/*
 * Pairs a total record count with a DataSet of detail rows.
 */
using System.Data;

namespace MyLib
{
    public class _queryReturn
    {
        public int totalRecord;
        public DataSet detail;
    }
}
