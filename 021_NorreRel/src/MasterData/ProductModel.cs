/*
 * Holds one ic_model record: code, two names, status and guid_code. Through the
 * MasterDataTransactionBase overrides it supplies that table, code as the primary key and sort
 * column, a display name, and its code as the document filter.
 */
namespace NorreRel.MasterData
{
    public class ProductModel : Transaction.MasterDataTransactionBase
    {
        public string code { get; set; }

        public string name_1 { get; set; }

        public string name_2 { get; set; }

        public int status { get; set; }

        public string guid_code { get; set; }

        public override string TableName()
        {
            return "ic_model";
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
            return "รุ่นสินค้า";
        }

        public override string DocNoFilter()
        {
            return code;
        }
    }
}
