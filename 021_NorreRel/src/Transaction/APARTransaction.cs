/*
 * Copies a payment, receipt or billing document as SQL text. LoadFromDataRow keeps the whole
 * header row, and SetDataRowDetail turns the line rows into records. Insert puts together optional
 * deletes, the header, the lines and the base class's child inserts, in that order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

namespace NorreRel.Transaction
{
    /// <summary>
    /// Payment, receipt and billing documents of ap_ar_trans with their ap_ar_trans_detail lines.
    /// The header row is kept whole, so every column of the source is written again.
    /// </summary>
    public class APARTransaction : TransactionDocumentBase
    {
        public string doc_no { get; set; }
        public int trans_flag { get; set; }
        public DateTime doc_date { get; set; }
        public DataRowRecord header { get; set; }
        public List<DataRowRecord> details { get; set; }

        protected override string HeaderDocNo()
        {
            return this.doc_no;
        }

        protected override int HeaderTransFlag()
        {
            return this.trans_flag;
        }

        public override void LoadFromDataRow(DataRow row)
        {
            base.LoadFromDataRow(row);
            // The header record is built from the same row the base has just loaded.
            this.header = new DataRowRecord("ap_ar_trans", row);
        }

        public void SetDataRowDetail(DataRow[] rows)
        {
            this.details = DataRowRecord.FromRows("ap_ar_trans_detail", rows);
        }

        public override string Insert(bool deleteFirst = false)
        {
            StringBuilder query = new StringBuilder();
            if (deleteFirst)
            {
                // Deletes of the header and detail tables are added only when deleteFirst is set.
                query.Append(this.QueryDeleteChild("ap_ar_trans", "ap_ar_trans_detail"));
            }
            if (this.header != null)
            {
                // With no row loaded there is no header insert; the lines are still written.
                query.Append(this.header.InsertFrom(this));
            }
            query.Append(DataRowRecord.InsertRecords(this.details));
            // The base class's child text comes last, after the header and the lines.
            query.Append(this.QueryInsertChild(deleteFirst));
            return query.ToString();
        }
    }
}
