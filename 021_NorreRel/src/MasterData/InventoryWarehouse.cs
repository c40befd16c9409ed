/*
 * Binds the warehouse record to ic_warehouse, with code as key, sort column and document-number
 * filter, plus a fixed Thai label. The class only carries values and these overrides.
 */
using MyLib;

namespace NorreRel.MasterData
{
    public class InventoryWarehouse : NorreRel.Transaction.MasterDataTransactionBase
    {
        public string code { get; set; }
        public string name_1 { get; set; }
        public string name_2 { get; set; }
        public string address { get; set; }
        public string telephone { get; set; }
        public string fax { get; set; }
        public string user_group { get; set; }
        public string wh_manager { get; set; }
        public int status { get; set; }
        public string guid_code { get; set; }
        /// <summary>
        /// branch_code and branch_use are both plain strings; nothing here links them to
        /// erp_branch_list rows or checks their format.
        /// </summary>
        public string branch_code { get; set; }
        public string branch_use { get; set; }

        public override string DataProcessName()
        {
            return "คลังสินค้า";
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
            return "ic_warehouse";
        }
    }
}
