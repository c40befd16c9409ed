/*
 * Plain result holders for profit-and-loss processing. One pairs a nullable total with
 * _glDetailStruct lines, and the other carries two DataTables as public fields.
 */
using Evaluant.Calculator;
using MyLib;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace VELRETEC._process
{
    public class LostProfitProcessResult
    {
        public decimal? LostProfitAmount { get; set; }
        public List<_glDetailStruct> LostProfitDetails { get; set; }
    }

    public class DataTableProcessLostProfitResult
    {
        public DataTable tableSumLostProfit;
        public DataTable tableLostProfit;
    }
}
