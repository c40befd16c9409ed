/*
 * Maps product subgroups to ic_group_sub, with code as key, sort column and document-number
 * filter, and a Thai label meaning product subgroup.
 */
using MyLib;

namespace NorreRel.MasterData
{
    public class ProductGroupSub : NorreRel.Transaction.MasterDataTransactionBase
    {
        public string code { get; set; }
        public string name_1 { get; set; }
        public string name_2 { get; set; }
        public int sub_no { get; set; }
        public int status { get; set; }
        public string guid_code { get; set; }
        /// <summary>
        /// main_group is a plain string, and nothing here checks it against ic_group rows; sub_no
        /// is likewise an unchecked int.
        /// </summary>
        public string main_group { get; set; }

        public override string TableName()
        {
            return "ic_group_sub";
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
            return "กลุ่มสินค้าย่อย";
        }
        public override string DocNoFilter()
        {
            return this.code;
        }

    }
}
