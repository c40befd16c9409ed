/*
 * Holds the records a document carries beside its header and lines, loads them from rows,
 * renumbers them and writes them out. Subclasses supply the header's doc_no and trans_flag through
 * two abstract methods, which the deletes and DocNoFilter use. When both are used, SetPayment must
 * run before SetPaymentDetail, because SetPayment replaces the payment object the details are
 * added to. SetChildDocNo gives the carried records a new number. QueryInsertChild returns
 * optional deletes, then the inserts of VAT sales, VAT buys, payment, withholding tax, shipment
 * and journal.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

namespace NorreRel.Transaction
{
    /// <summary>
    /// What a document carries beside its header and lines: VAT records, the payment (cb_trans and
    /// cb_trans_detail), withholding tax, shipment and journal. InventoryTransaction,
    /// DepositTransaction and APARTransaction share it; each writes its own header and lines.
    /// </summary>
    public abstract class TransactionDocumentBase : TransactionBase
    {
        public List<VatSale> vatSales { get; set; }
        public List<DataRowRecord> vatBuys { get; set; }
        public Payment payment { get; set; }
        public List<DataRowRecord> withHoldingTax { get; set; }
        public List<DataRowRecord> withHoldingTaxDetail { get; set; }
        public Shipment shipment { get; set; }
        public JournalTransaction journal { get; set; }

        /// <summary>
        /// Number and flag of the header row, which the child rows share; used by QueryDeleteChild
        /// and DocNoFilter.
        /// </summary>
        protected abstract string HeaderDocNo();
        protected abstract int HeaderTransFlag();

        public void SetDataRowVatSale(DataRow[] rows)
        {
            // Replaces any earlier VAT records with one per row.
            this.vatSales = new List<VatSale>();
            foreach (DataRow row in rows)
            {
                VatSale vat = new VatSale();
                vat.LoadFromDataRow(row);
                this.vatSales.Add(vat);
            }
        }

        public void SetDataRowVatBuy(DataRow[] rows)
        {
            this.vatBuys = DataRowRecord.FromRows("gl_journal_vat_buy", rows);
        }

        /// <summary>
        /// The first cb_trans row of the document becomes its payment.
        /// </summary>
        public void SetPayment(DataRow[] rows)
        {
            // With no rows the payment is left as it was, possibly null; only rows[0] is read.
            if (rows != null && rows.Length > 0)
            {
                this.payment = new Payment();
                this.payment.LoadFromDataRow(rows[0]);
            }
        }

        /// <summary>
        /// Takes the cb_trans_detail rows of docNo out of the whole page and sorts them by doc_type:
        /// 1 transfer, 2 cheque, 3 credit card, any other kind.
        /// </summary>
        public void SetPaymentDetail(DataTable paymentDetail, string docNo)
        {
            // Quotes in docNo are doubled for the DataTable filter expression, so a number like
            // O'1 still matches; a null docNo is matched as an empty number.
            DataRow[] rows = paymentDetail.Select("doc_no = '" + (docNo ?? "").Replace("'", "''") + "'");
            if (rows.Length == 0)
            {
                return;
            }
            // A payment is created when SetPayment found no cb_trans row, so the details have an
            // object to go to and QueryInsertChild still calls its Insert.
            if (this.payment == null)
            {
                this.payment = new Payment();
            }
            List<DataRow> transfer = new List<DataRow>();
            List<DataRow> cheque = new List<DataRow>();
            List<DataRow> creditCard = new List<DataRow>();
            List<DataRow> other = new List<DataRow>();
            foreach (DataRow row in rows)
            {
                // Without a doc_type column every row gets type 0 and goes to the other list.
                int docType = paymentDetail.Columns.Contains("doc_type") ? MyLib._myGlobal._intPhase(row["doc_type"].ToString()) : 0;
                switch (docType)
                {
                    case 1: transfer.Add(row); break;
                    case 2: cheque.Add(row); break;
                    case 3: creditCard.Add(row); break;
                    default: other.Add(row); break;
                }
            }
            // All four setters are called on every run, empty arrays included.
            this.payment.SetPaymentTransferDataRow(transfer.ToArray());
            this.payment.SetPaymentChequeDetail(cheque.ToArray());
            this.payment.SetPaymentCreditCardDetail(creditCard.ToArray());
            this.payment.SetPayOtherDetail(other.ToArray());
        }

        /// <summary>
        /// rows are the gl_wht_list rows of the document; the details are taken out of the whole
        /// page by docNo.
        /// </summary>
        public void SetWithHoldingTaxData(DataRow[] rows, DataTable whtDetail, string docNo)
        {
            this.withHoldingTax = DataRowRecord.FromRows("gl_wht_list", rows);
            // A null or empty detail table gives no details, instead of running Select on it.
            DataRow[] detailRows = (whtDetail == null || whtDetail.Rows.Count == 0) ? new DataRow[0] : whtDetail.Select("doc_no = '" + (docNo ?? "").Replace("'", "''") + "'");
            this.withHoldingTaxDetail = DataRowRecord.FromRows("gl_wht_list_detail", detailRows);
        }

        public void SetShipment(DataRow row)
        {
            this.shipment = new Shipment();
            this.shipment.LoadFromDataRow(row);
        }

        /// <summary>
        /// Gives every record the document carries the new number.
        /// </summary>
        protected void SetChildDocNo(string newDocNo, bool withVatNumber)
        {
            if (this.vatSales != null)
            {
                foreach (VatSale vat in this.vatSales)
                {
                    vat.doc_no = newDocNo;
                    if (withVatNumber)
                    {
                        vat.vat_number = newDocNo;
                    }
                }
            }
            this.SetRecordDocNo(this.vatBuys, newDocNo);
            this.SetRecordDocNo(this.withHoldingTax, newDocNo);
            this.SetRecordDocNo(this.withHoldingTaxDetail, newDocNo);
            if (this.payment != null)
            {
                this.payment.setDocNo(newDocNo);
            }
            if (this.shipment != null)
            {
                this.shipment.doc_no = newDocNo;
            }
            if (this.journal != null)
            {
                this.journal.doc_no = newDocNo;
                if (this.journal.details != null)
                {
                    foreach (JournalTransactionDetail detail in this.journal.details)
                    {
                        detail.doc_no = newDocNo;
                    }
                }
            }
        }

        protected void SetRecordDocNo(List<DataRowRecord> records, string newDocNo)
        {
            if (records != null)
            {
                foreach (DataRowRecord record in records)
                {
                    // The indexer appends doc_no to a record that lacks the column, so every
                    // record's insert carries it.
                    record["doc_no"] = newDocNo;
                }
            }
        }

        /// <summary>
        /// Deletes of the child tables by doc_no and trans_flag, so that a document saved again
        /// replaces its old rows.
        /// </summary>
        protected string QueryDeleteChild(params string[] tables)
        {
            StringBuilder query = new StringBuilder();
            string docNo = MyLib._myGlobal._convertStrToQuery(this.HeaderDocNo() ?? "");
            foreach (string table in tables)
            {
                // Each table gets its own delete on the same escaped doc_no and header trans_flag;
                // for example, ic_trans and ic_trans_detail give two statements.
                query.Append(MyLib._myUtil._convertTextToXmlForQuery("DELETE FROM " + table + " WHERE doc_no = '" + docNo + "' AND trans_flag = " + this.HeaderTransFlag().ToString() + " "));
            }
            return query.ToString();
        }

        protected string QueryInsertChild(bool deleteFirst)
        {
            StringBuilder query = new StringBuilder();
            if (deleteFirst)
            {
                // The old child rows are deleted before any new insert, so re-saving a document
                // with fewer records leaves none of the old ones in these tables.
                query.Append(this.QueryDeleteChild("gl_journal_vat_sale", "gl_journal_vat_buy", "cb_trans", "cb_trans_detail", "gl_wht_list", "gl_wht_list_detail", "ic_trans_shipment"));
            }
            if (this.vatSales != null)
            {
                foreach (VatSale vat in this.vatSales)
                {
                    query.Append(vat.Insert(false));
                }
            }
            query.Append(DataRowRecord.InsertRecords(this.vatBuys));
            if (this.payment != null)
            {
                query.Append(this.payment.Insert(false));
            }
            query.Append(DataRowRecord.InsertRecords(this.withHoldingTax, this.withHoldingTaxDetail));
            if (this.shipment != null)
            {
                query.Append(MyLib._myUtil._convertTextToXmlForQuery(this.shipment.CreateQueryInsert("ic_trans_shipment")));
            }
            if (this.journal != null)
            {
                // deleteFirst is passed on to the journal instead of the journal being listed
                // among the deletes above.
                query.Append(this.journal.Insert(deleteFirst));
            }
            return query.ToString();
        }

        public override string DocNoFilter()
        {
            // A document filters by its header number.
            return this.HeaderDocNo();
        }
    }
}
