/*
 * Holds the fields of one transaction detail line, built either directly through the constructors
 * or from a DataRow by tryPhase, which reads each column as text and converts the numeric ones
 * with the MyLib parse helpers.
 */
using System;
using System.Data;
using System.Windows.Forms;
using MyLib;

namespace VELRETEC
{
    public class _transDataDetail
    {
        public int lineNumber;
        public string itemCode;
        public string passBookCode;
        public string creditCardRef;
        public string chqBankRef;
        public string branchCode;
        public string transNumber;
        public string remark;
        public decimal transferAmount;
        public decimal feeAmount;
        public decimal sumAmount;

        public decimal sumOfCost;
        public decimal price;
        public decimal sumAmount2;
        public decimal amount;
        public decimal sumAmountExcludeVat;
        public decimal charge;

        public int itemType;
        public int docType;


        /// <summary>
        /// Sets only the line number, item code and pass book code; every other field keeps its
        /// default, so strings stay null and numbers stay zero.
        /// </summary>
        public _transDataDetail(int lineNumber, string itemCode, string passBookCode)
        {
            this.lineNumber = lineNumber;
            this.itemCode = itemCode;
            this.passBookCode = passBookCode;
        }

        public _transDataDetail()
        {
        }

        /// <summary>
        /// Column names come partly from the _g.d constants and partly from literals such as
        /// "item_type", "charge" and "doc_type", so the row's table must carry all of them.
        /// </summary>
        public static _transDataDetail tryPhase(DataRow row)
        {

            // Each value goes through ToString first, so a DBNull cell becomes an empty string
            // before trimming or parsing.
            try
            {
                // itemCode is the only string field stored untrimmed; the other strings are
                // trimmed.
                return new _transDataDetail
                {
                    itemType = MyLib._myGlobal._intPhase(row["item_type"].ToString()),
                    lineNumber = MyLib._myGlobal._intPhase(row[_g.d.ic_trans_detail._line_number].ToString()),
                    itemCode = row[_g.d.ic_trans_detail._item_code].ToString(),
                    passBookCode = row["pass_book_code"].ToString().Trim(),
                    creditCardRef = row["credit_card_ref"].ToString().Trim(),
                    chqBankRef = row["chq_bank_ref"].ToString().Trim(),
                    branchCode = row[_g.d.ic_trans_detail._branch_code].ToString().Trim(),
                    transNumber = row[_g.d.cb_trans_detail._trans_number].ToString().Trim(),
                    remark = row[_g.d.cb_trans_detail._remark].ToString().Trim(),
                    transferAmount = MyLib._myGlobal._decimalPhase(row[_g.d.ic_trans_detail._transfer_amount].ToString()),
                    feeAmount = MyLib._myGlobal._decimalPhase(row[_g.d.ic_trans_detail._fee_amount].ToString()),
                    sumAmount = MyLib._myGlobal._decimalPhase(row[_g.d.ic_trans_detail._sum_amount].ToString()),
                    sumOfCost = MyLib._myGlobal._decimalPhase(row[_g.d.ic_trans_detail._sum_of_cost].ToString()),
                    price = MyLib._myGlobal._decimalPhase(row[_g.d.ic_trans_detail._price].ToString()),
                    sumAmount2 = MyLib._myGlobal._decimalPhase(row[_g.d.ic_trans_detail._sum_amount_2].ToString()),
                    amount = MyLib._myGlobal._decimalPhase(row[_g.d.cb_trans_detail._amount].ToString()),
                    sumAmountExcludeVat = MyLib._myGlobal._decimalPhase(row[_g.d.ic_trans_detail._sum_amount_exclude_vat].ToString()),
                    charge = MyLib._myGlobal._decimalPhase(row["charge"].ToString()),
                    docType = MyLib._myGlobal._intPhase(row["doc_type"].ToString()) };
            }
            catch (Exception ex)
            {
                // The exception is only written to the console and not rethrown.
                Console.WriteLine(ex.ToString());
            }

            // Reached only after an exception, such as the ArgumentException the DataRow indexer
            // throws for an absent column, so callers must check for null instead of getting a
            // partly filled object.
            return null;
        }


    }
}
