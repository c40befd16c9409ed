/*
 * Binds product colours to ic_color with code as primary key, sort column and document-number
 * filter. DataProcessName returns a fixed Thai label meaning product colour, and the class holds
 * no other logic; status and guid_code are plain values.
 */
using MyLib;

namespace NorreRel.MasterData
{
    public class ProductColor : NorreRel.Transaction.MasterDataTransactionBase
    {
        public string code { get; set; }
        public string name_1 { get; set; }
        public string name_2 { get; set; }
        public int status { get; set; }
        public string guid_code { get; set; }

        public override string TableName()
        {
            return "ic_color";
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
            return "สีสินค้า";
        }
        public override string DocNoFilter()
        {
            return this.code;
        }

    }
}
