using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

namespace NorreRel.Transaction
{
    /// <summary>
    /// Deposit and advance documents: the header is an ic_trans row like any inventory document,
    /// the lines are ap_ar_trans_detail rows.
    /// </summary>
    public class DepositTransaction : InventoryTransaction
    {
        public List<DataRowRecord> depositDetails { get; set; }

        public new void SetDataRowDetail(DataRow[] rows)
        {
            this.depositDetails = DataRowRecord.FromRows("ap_ar_trans_detail", rows);
        }

        public override string Insert(bool deleteFirst = false)
        {
            StringBuilder query = new StringBuilder(base.Insert(deleteFirst));
            if (deleteFirst)
            {
                query.Append(this.QueryDeleteChild("ap_ar_trans_detail"));
            }
            this.SetRecordDocNo(this.depositDetails, this.doc_no);
            query.Append(DataRowRecord.InsertRecords(this.depositDetails));
            return query.ToString();
        }
    }
}
