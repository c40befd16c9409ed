/*
 * Maps top-level product groups to ic_group, with code as key, sort column and document-number
 * filter, and a Thai label meaning product group.
 */
using MyLib;

namespace NorreRel.MasterData
{
    public class ProductGroupMain : NorreRel.Transaction.MasterDataTransactionBase
    {
        public string code { get; set; }
        public string name_1 { get; set; }
        public string name_2 { get; set; }
        public int status { get; set; }
        public string guid_code { get; set; }
        /// <summary>
        /// sort_order is stored with the row, but OrderBy still returns code, so anything sorting
        /// by OrderBy follows code, not sort_order.
        /// </summary>
        public int sort_order { get; set; }
        public override string TableName()
        {
            return "ic_group";
        }
        public override string OrderBy()
        {
            return "code";
        }
        public override string PrimaryKey()
        {
            return "code";
        }
        public override string DataProcessName()
        {
            return "กลุ่มสินค้า";
        }
        public override string DocNoFilter()
        {
            return this.code;
        }

    }
}
