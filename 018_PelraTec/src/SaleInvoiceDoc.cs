/*
 * Builds a sale tax invoice as an inventory transaction, gathers its detail lines, then numbers,
 * totals and writes it to the database together with one VAT sale record. The constructor sets the
 * header fields that addDetailItem copies onto each line, so lines are added after construction
 * and before SaveInvoice. SaveInvoice draws the document number, runs Calc, fills the VAT record
 * from the resulting totals and sends the insert as one XML batch through _queryList, returning
 * that call's result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.SqlClient;
using MyLib;
using NorreRel.Transaction;
using NorreRel.MasterData;

namespace PelraTec
{
    public class SaleInvoiceDoc
    {
        public NorreRel.Transaction.InventoryTransaction trans;
        /// <summary>
        /// _customer and _customerDetail are never set here: the caller assigns them before
        /// SaveInvoice reads their name and branch fields (left empty where one is null).
        /// </summary>
        public ARCustomer _customer;
        public ARCustomerDetail _customerDetail;
        /// <summary>
        /// Running-number format from the constructor, read only by SaveInvoice when it requests
        /// the auto number.
        /// </summary>
        string docFormat = "";

        public SaleInvoiceDoc(string docFormatCode ,string formatRunning,DateTime docDate, string custcode)
        {
            this.trans = new InventoryTransaction();
            this.trans.vat_rate = _g.g._companyProfile._vat_rate;
            this.trans.doc_format_code = docFormatCode;
            this.docFormat = formatRunning;
            // Keeps only hours and minutes of docDate, so 14:05:37 is stored as 14:05.
            this.trans.doc_time = docDate.ToString("HH:mm");
            // Flag and type both come from the tax-invoice-sale control type; addDetailItem and
            // the VAT record copy these values.
            this.trans.trans_flag = (int) _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.ใบกำกับภาษีขาย);
            this.trans.trans_type = (int)_g.g._transTypeGlobal._transType(_g.g._transControlTypeEnum.ใบกำกับภาษีขาย);
            this.trans.doc_date = docDate;
            
            this.trans.cust_code = custcode;
            this.trans.details = new List<InventoryTransactionDetail>();
        }

        public void addDetailItem(InventoryTransactionDetail items)
        {
            items.doc_date = this.trans.doc_date;
            items.trans_flag = this.trans.trans_flag;
            items.trans_type = this.trans.trans_type;
            items.cust_code = this.trans.cust_code;
            // The count is taken before the add, so lines are numbered from 0: the first line gets
            // 0 and the third gets 2.
            items.line_number = this.trans.details.Count;
            items.doc_time =  this.trans.doc_time;
            items.doc_date_calc = this.trans.doc_date;
            items.doc_time_calc = this.trans.doc_time;
            items.calc_flag = -1;
            this.trans.details.Add(items);
        }

        public string SaveInvoice()
        {
            // The same number becomes doc_no through setDocNo and also tax_doc_no, and the VAT
            // record below reuses it as vat_number.
            string autoNumber = _g.g._getAutoRun(_g.g._autoRunType.เลขที่ใบกำกับภาษี, this.trans.doc_format_code, MyLib._myGlobal._convertDateToQuery(this.trans.doc_date), this.docFormat, _g.g._transControlTypeEnum.ใบกำกับภาษีขาย, _g.g._transControlTypeEnum.ว่าง);
            this.trans.setDocNo(autoNumber,false);           
            this.trans.tax_doc_no = autoNumber;
            this.trans.tax_doc_date = this.trans.doc_date;
            this.trans.create_datetime = System.DateTime.Now;
            this.trans.creator_code = MyLib._myGlobal._userCode;
            // Calc runs before the VAT record reads total_before_vat and total_vat_value, so it
            // must follow every addDetailItem call.
            this.trans.Calc();

            VatSale vatSaleItem = new VatSale();            
            vatSaleItem.doc_date = this.trans.doc_date;
            vatSaleItem.doc_no = this.trans.doc_no;
            vatSaleItem.vat_number = this.trans.doc_no;
            vatSaleItem.vat_date = this.trans.doc_date;
            vatSaleItem.base_caltax_amount = this.trans.total_before_vat;
            vatSaleItem.tax_rate = this.trans.vat_rate;
            vatSaleItem.amount = this.trans.total_vat_value;
            vatSaleItem.trans_type = this.trans.trans_type;
            vatSaleItem.trans_flag = this.trans.trans_flag;
            vatSaleItem.vat_calc = 1;
            vatSaleItem.vat_effective_period = this.trans.doc_date.Month;
            // The th-TH culture formats with the Thai Buddhist calendar by default, so a 2024 date
            // gives 2567.
            vatSaleItem.vat_effective_year = MyLib._myGlobal._intPhase(this.trans.doc_date.ToString("yyyy", new System.Globalization.CultureInfo("th-TH")));
            vatSaleItem.ar_code = this.trans.cust_code;
            vatSaleItem.branch_type = (this._customerDetail != null) ? this._customerDetail.branch_type : 0;
            vatSaleItem.branch_code = (this._customerDetail != null) ? this._customerDetail.branch_code : "";
            vatSaleItem.ar_name = (this._customer != null) ? this._customer.name_1 : "";
            // The list is replaced rather than appended to, so each call leaves exactly one VAT
            // record.
            this.trans.vatSales = new List<VatSale>();
            this.trans.vatSales.Add(vatSaleItem);

            StringBuilder sqlString = new StringBuilder();
            sqlString.Append(MyLib._myGlobal._xmlHeader + "<node>");
            // The insert text is wrapped in the XML header and a node element to form the batch.
            sqlString.Append(((TransactionBase)this.trans).Insert(false));
            sqlString.Append("</node>");
            MyLib._myFrameWork _myFrameWork = new MyLib._myFrameWork();
            return _myFrameWork._queryList(MyLib._myGlobal._databaseName, sqlString.ToString());
        }
    }
}
