/*
 * Maps a storage-location record to the ic_shelf table. code serves as primary key, sort column
 * and document-number filter, and a fixed Thai label names the data set. The class only supplies
 * these values through the MasterDataTransactionBase overrides.
 */
using MyLib;

namespace NorreRel.MasterData
{
    public class InventoryLocation : NorreRel.Transaction.MasterDataTransactionBase
    {
        public string code { get; set; }
        public string name_1 { get; set; }
        public string name_2 { get; set; }
        public string whcode { get; set; }
        /// <summary>
        /// width, weight, height and depth are strings, not numbers, so no numeric range or unit is
        /// enforced here.
        /// </summary>
        public string width { get; set; }
        public string weight { get; set; }
        public string height { get; set; }
        public string depth { get; set; }
        public int status { get; set; }
        public string guid_code { get; set; }
        public int stock_control { get; set; }
        public string remark { get; set; }
        public override string DataProcessName()
        {
            return "ที่เก็บสินค้า";
        }
        public override string DocNoFilter()
        {
            return this.code;
        }
        public override string OrderBy()
        {
            return "code";
        }
        public override string PrimaryKey()
        {
            return "code";
        }
        public override string TableName()
        {
            return "ic_shelf";
        }
    }
}
