using System.Data;

namespace NorreRel.DataComponent
{
    public partial class CreditCardRepository
    {
        /// <summary>
        /// The credit card lines (cb_trans_detail, doc_type 3) of one card number on one document:
        /// the document that took the card (doc_no) and those that refer to it (doc_ref), oldest
        /// first. No line gives an empty table.
        /// </summary>
        public DataTable findCreditCardMovement(string creditCardNumber, string docRef)
        {
            string query = "select * from cb_trans_detail where doc_type = 3 and trans_number = ? and (doc_no = ? or doc_ref = ?) order by doc_date, doc_no, line_number";
            DataSet result = MyLib._queryParameter._query(MyLib._myGlobal._databaseName, query, creditCardNumber ?? "", docRef ?? "", docRef ?? "");
            if (result.Tables.Count == 0)
            {
                return new DataTable();
            }
            return result.Tables[0];
        }
    }
}
