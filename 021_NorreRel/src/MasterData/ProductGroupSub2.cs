/*
 * Maps the second subgroup level to ic_group_sub2, keyed, sorted and filtered by code. It carries
 * both main_group and ic_group_sub_code as plain strings with no check against their tables.
 */
using MyLib;

namespace NorreRel.MasterData
{
    public class ProductGroupSub2 : NorreRel.Transaction.MasterDataTransactionBase
    {
        public string code { get; set; }
        public string name_1 { get; set; }
        public string name_2 { get; set; }
        public int sub_no { get; set; }
        public int status { get; set; }
        public string guid_code { get; set; }
        public string main_group { get; set; }
        public string ic_group_sub_code { get; set; }

        public override string TableName()
        {
            return "ic_group_sub2";
        }
        public override string OrderBy()
        {
            return "code";
        }
        public override string PrimaryKey()
        {
            return "code";
        }
        /// <summary>
        /// Returns the same Thai label as ProductGroupSub, so the label alone does not tell the two
        /// subgroup levels apart.
        /// </summary>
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
