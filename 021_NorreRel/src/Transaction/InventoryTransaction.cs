/*
 * Models a stock-type document with a typed header and typed lines, recalculates its totals and
 * writes it back as a string of SQL statements. When the header and lines are loaded from rows,
 * each keeps a DataRowRecord of its source row. Insert writes that record with the typed
 * properties laid over it, so columns with no property survive the copy. setDocNo, setVatType and
 * AdjustPrice change the header and lines together; the latter two call Calc so the totals match
 * the lines. Insert emits the optional deletes, then the header, each line, and finally the
 * records handled by TransactionDocumentBase, in that order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

namespace NorreRel.Transaction
{
    /// <summary>
    /// A stock, sale, purchase or cash document: header in ic_trans, lines in ic_trans_detail, plus
    /// the VAT, payment, withholding tax, shipment and journal records it carries. Insert writes
    /// them all.
    /// </summary>
    public class InventoryTransaction : TransactionDocumentBase
    {
        public int trans_type { get; set; }
        public int trans_flag { get; set; }
        public DateTime doc_date { get; set; }
        public string doc_no { get; set; }
        public string doc_time { get; set; }
        public string doc_group { get; set; }
        public string doc_format_code { get; set; }
        public string tax_doc_no { get; set; }
        public DateTime tax_doc_date { get; set; }
        public string cust_code { get; set; }
        public string sale_code { get; set; }
        public string sale_group { get; set; }
        public int sale_type { get; set; }
        public int inquiry_type { get; set; }
        public int vat_type { get; set; }
        public decimal vat_rate { get; set; }
        public string doc_ref { get; set; }
        public DateTime doc_ref_date { get; set; }
        public string remark { get; set; }
        public string discount_word { get; set; }
        public decimal total_value { get; set; }
        public decimal total_discount { get; set; }
        public decimal total_before_vat { get; set; }
        public decimal total_vat_value { get; set; }
        public decimal total_except_vat { get; set; }
        public decimal total_amount { get; set; }
        public decimal advance_amount { get; set; }
        public string wh_from { get; set; }
        public string location_from { get; set; }
        public string wh_to { get; set; }
        public string location_to { get; set; }
        public string pass_book_code { get; set; }
        public string branch_code { get; set; }
        public string department_code { get; set; }
        public string project_code { get; set; }
        public string allocate_code { get; set; }
        public string side_code { get; set; }
        public string job_code { get; set; }
        public int last_status { get; set; }
        public int used_status { get; set; }
        public int doc_success { get; set; }
        public int expire_day { get; set; }
        public DateTime expire_date { get; set; }
        public string doc_no_guid { get; set; }
        public DateTime create_datetime { get; set; }
        public string creator_code { get; set; }
        public List<InventoryTransactionDetail> details { get; set; }
        /// <summary>
        /// Source row of the header; null when the document was not loaded from a row, in which
        /// case Insert builds the INSERT from the properties alone.
        /// </summary>
        private DataRowRecord _source;

        /// <summary>
        /// Keeps the source row as well, so that Insert writes back every column it had.
        /// </summary>
        public override void LoadFromDataRow(DataRow row)
        {
            base.LoadFromDataRow(row);
            // Taken after base.LoadFromDataRow from the same row; InsertFrom later puts the
            // property values back over it.
            this._source = new DataRowRecord("ic_trans", row);
        }

        protected override string HeaderDocNo()
        {
            return this.doc_no;
        }

        protected override int HeaderTransFlag()
        {
            return this.trans_flag;
        }

        /// <summary>
        /// Replaces any earlier lines; rows is iterated directly, so it must not be null.
        /// </summary>
        public void SetDataRowDetail(DataRow[] rows)
        {
            this.details = new List<InventoryTransactionDetail>();
            foreach (DataRow row in rows)
            {
                InventoryTransactionDetail detail = new InventoryTransactionDetail();
                detail.LoadFromDataRow(row);
                this.details.Add(detail);
            }
        }

        /// <summary>
        /// Gives the document and every record it carries the number newDocNo; with
        /// withTaxDocNo the tax invoice number and the VAT record number follow it too.
        /// </summary>
        public void setDocNo(string newDocNo, bool withTaxDocNo)
        {
            this.doc_no = newDocNo;
            if (withTaxDocNo)
            {
                this.tax_doc_no = newDocNo;
            }
            // The lines follow the header's number here; the VAT, payment, withholding, shipment
            // and journal records follow in SetChildDocNo.
            if (this.details != null)
            {
                foreach (InventoryTransactionDetail detail in this.details)
                {
                    detail.doc_no = newDocNo;
                }
            }
            this.SetChildDocNo(newDocNo, withTaxDocNo);
        }

        public void setVatType(_g.g._vatTypeEnum vatType)
        {
            // The type is written to the header and every line before recalculating, because Calc
            // reads only the header's vat_type.
            this.vat_type = (int)vatType;
            if (this.details != null)
            {
                foreach (InventoryTransactionDetail detail in this.details)
                {
                    detail.vat_type = (int)vatType;
                }
            }
            this.Calc();
        }

        /// <summary>
        /// Raises every line price by percent ("10%" or "10"), recomputes the line amounts and the
        /// totals.
        /// </summary>
        public void AdjustPrice(string percent)
        {
            // The % sign is stripped first, so "10%" and "10" both give rate 10; a null percent is
            // passed on as an empty string.
            decimal rate = MyLib._myGlobal._decimalPhase((percent ?? "").Replace("%", ""));
            if (this.details != null)
            {
                foreach (InventoryTransactionDetail detail in this.details)
                {
                    // Example: price 99.99 at rate 10 gives 99.99 + 9.999 = 109.989, rounded to
                    // 109.99; with qty 3 and discount_amount 5, sum_amount = 329.97 − 5 = 324.97.
                    detail.price = Math.Round(detail.price + (detail.price * rate / 100M), 2, MidpointRounding.AwayFromZero);
                    detail.sum_amount = Math.Round(detail.qty * detail.price, 2, MidpointRounding.AwayFromZero) - detail.discount_amount;
                }
            }
            this.Calc();
        }

        /// <summary>
        /// Totals from the lines: value, bill discount (discount_word), the part without VAT (lines
        /// with tax_type other than 0), then VAT by vat_type: 0 added on top, 1 included in the
        /// prices, otherwise none.
        /// </summary>
        public void Calc()
        {
            decimal totalValue = 0M;
            decimal exceptVat = 0M;
            if (this.details != null)
            {
                // Lines with tax_type 0 carry VAT; every other line adds its sum_amount to
                // exceptVat as well as to the total.
                foreach (InventoryTransactionDetail detail in this.details)
                {
                    totalValue += detail.sum_amount;
                    if (detail.tax_type != 0)
                    {
                        exceptVat += detail.sum_amount;
                    }
                }
            }
            this.total_value = totalValue;
            this.total_discount = 0M;
            // A null or blank discount_word means no bill discount; otherwise the word is
            // evaluated against the full line value.
            if (this.discount_word != null && this.discount_word.Trim().Length > 0)
            {
                this.total_discount = MyLib._myGlobal._calcDiscountOnly(totalValue, this.discount_word, totalValue, 2)._discountAmount;
            }
            decimal afterDiscount = totalValue - this.total_discount;
            // The bill discount is shared out over the VAT and non-VAT parts by their share.
            if (totalValue != 0M && exceptVat != 0M)
            {
                // Example: value 1000, of which 200 is non-VAT, with a bill discount of 100:
                // afterDiscount 900, exceptVat = 200 × 900 / 1000 = 180, vatBase 720. The
                // totalValue check avoids dividing by zero.
                exceptVat = Math.Round(exceptVat * afterDiscount / totalValue, 2, MidpointRounding.AwayFromZero);
            }
            decimal vatBase = afterDiscount - exceptVat;
            this.total_except_vat = exceptVat;
            decimal afterVat;
            switch (this.vat_type)
            {
                case 0:
                    // vat_type 0 adds VAT on top: vatBase 720 at rate 7 gives VAT 50.40 and
                    // before-VAT 720, so the total is 770.40 + 180 = 950.40.
                    this.total_vat_value = Math.Round(vatBase * this.vat_rate / 100M, 2, MidpointRounding.AwayFromZero);
                    this.total_before_vat = vatBase;
                    afterVat = vatBase + this.total_vat_value;
                    break;
                case 1:
                    // vat_type 1 takes VAT out of an inclusive base: 720 × 7 / 107 = 47.1028,
                    // rounded to 47.10, leaving before-VAT 672.90; the total is 720 + 180 = 900.
                    this.total_vat_value = Math.Round(vatBase * this.vat_rate / (100M + this.vat_rate), 2, MidpointRounding.AwayFromZero);
                    this.total_before_vat = vatBase - this.total_vat_value;
                    afterVat = vatBase;
                    break;
                default:
                    // Any other vat_type means no VAT, and the whole base counts as before-VAT.
                    this.total_vat_value = 0M;
                    this.total_before_vat = vatBase;
                    afterVat = vatBase;
                    break;
            }
            // The non-VAT part is added back after VAT, so total_amount covers both parts.
            this.total_amount = afterVat + exceptVat;
        }

        public override string Insert(bool deleteFirst = false)
        {
            StringBuilder query = new StringBuilder();
            if (deleteFirst)
            {
                // The old header and line rows are deleted by doc_no and trans_flag before the
                // header is written again.
                query.Append(this.QueryDeleteChild("ic_trans", "ic_trans_detail"));
            }
            // With a source row the insert keeps its unmapped columns; without one, only this
            // class's properties are written.
            query.Append((this._source != null) ? this._source.InsertFrom(this) : MyLib._myUtil._convertTextToXmlForQuery(this.CreateQueryInsert("ic_trans")));
            if (this.details != null)
            {
                foreach (InventoryTransactionDetail detail in this.details)
                {
                    // Lines with no number take the header's; lines already numbered keep theirs,
                    // so setDocNo is the way to renumber all of them.
                    if (detail.doc_no == null)
                    {
                        detail.doc_no = this.doc_no;
                    }
                    query.Append(detail.InsertLine());
                }
            }
            // The carried records come last and get the same deleteFirst flag, so their old rows
            // are replaced along with the header.
            query.Append(this.QueryInsertChild(deleteFirst));
            return query.ToString();
        }
    }
}
