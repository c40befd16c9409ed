/*
 * Carries a product and the rows of its dependent tables as one SQL text for writing elsewhere.
 * The setters copy loaded rows in: plain rows for units, set lines and prices, and loaded models
 * for barcodes and price formulas. Insert walks the tables in a fixed order and writes one only
 * when its enable flag is set and its data is present. With deleteFirst, that table's rows for the
 * product code are deleted just before its inserts.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using NorreRel.Transaction;

namespace NorreRel.MasterData
{
    /// <summary>
    /// A product of ic_inventory with the tables that hang on it. Insert writes only the tables
    /// whose enable flag is set (a transfer of prices leaves the product row alone); each of them
    /// is first cleared for the product when deleteFirst is set.
    /// </summary>
    public class Inventory : SMLRowDataModelBase
    {
        /// <summary>
        /// Bool fields start false, so a new object writes nothing until the caller sets the flags
        /// it wants.
        /// </summary>
        public bool enable_ic_inventory;
        public bool enable_ic_inventory_detail;
        public bool enable_ic_unit_use;
        public bool enable_ic_inventory_barcode;
        public bool enable_ic_inventory_set;
        public bool enable_ic_inventory_price_formula;
        public bool enable_ic_inventory_price;

        public string code { get; set; }
        /// <summary>
        /// Stock figures are not carried over: a transfer sets them to 0 and the stock process of
        /// the target works them out again.
        /// </summary>
        public decimal balance_qty { get; set; }
        public decimal accrued_in_qty { get; set; }
        public decimal accrued_out_qty { get; set; }
        public decimal book_out_qty { get; set; }
        public InventoryDetail InventoryDetail { get; set; }
        public List<DataRowRecord> UnitUse { get; set; }
        public List<InventoryBarcode> Barcodes { get; set; }
        public List<DataRowRecord> ItemSet { get; set; }
        public List<PriceFormula> PriceFormulas { get; set; }
        public List<DataRowRecord> Prices { get; set; }

        public Inventory() : base("ic_inventory", "code")
        {
        }

        public override string DocNoFilter()
        {
            return this.code;
        }

        public void SetUnitUse(DataRow[] rows)
        {
            this.UnitUse = DataRowRecord.FromRows("ic_unit_use", rows);
        }

        public void SetBarcode(DataRow[] rows)
        {
            // Replaces any earlier list; each row becomes an InventoryBarcode that writes itself.
            this.Barcodes = new List<InventoryBarcode>();
            foreach (DataRow row in rows)
            {
                InventoryBarcode barcode = new InventoryBarcode();
                barcode.LoadFromDataRow(row);
                this.Barcodes.Add(barcode);
            }
        }

        public void SetItemSet(DataRow[] rows)
        {
            this.ItemSet = DataRowRecord.FromRows("ic_inventory_set_detail", rows);
        }

        public void SetPriceFormula(DataRow[] rows)
        {
            // Replaces any earlier list; each row becomes a PriceFormula model written through its
            // own Insert.
            this.PriceFormulas = new List<PriceFormula>();
            foreach (DataRow row in rows)
            {
                PriceFormula formula = new PriceFormula();
                formula.LoadFromDataRow(row);
                this.PriceFormulas.Add(formula);
            }
        }

        public void SetPrice(DataRow[] rows)
        {
            this.Prices = DataRowRecord.FromRows("ic_inventory_price", rows);
        }

        public override string Insert(bool deleteFirst = false)
        {
            StringBuilder query = new StringBuilder();
            if (this.enable_ic_inventory)
            {
                // The product row's own delete on code comes from base.Insert with deleteFirst.
                query.Append(base.Insert(deleteFirst));
            }
            // The detail table is cleared on ic_code with the product's code, and the detail is
            // inserted with false so no second delete is added.
            if (this.enable_ic_inventory_detail && this.InventoryDetail != null)
            {
                query.Append(this.QueryDelete(deleteFirst, "ic_inventory_detail", "ic_code"));
                query.Append(this.InventoryDetail.Insert(false));
            }
            // The delete sits inside the null test, so a flag with no list leaves that table's
            // rows untouched.
            if (this.enable_ic_unit_use && this.UnitUse != null)
            {
                query.Append(this.QueryDelete(deleteFirst, "ic_unit_use", "ic_code")).Append(DataRowRecord.InsertRecords(this.UnitUse));
            }
            if (this.enable_ic_inventory_barcode && this.Barcodes != null)
            {
                query.Append(this.QueryDelete(deleteFirst, "ic_inventory_barcode", "ic_code"));
                foreach (InventoryBarcode barcode in this.Barcodes)
                {
                    // deleteFirst is passed on to each barcode, where the other children get
                    // false.
                    query.Append(barcode.Insert(deleteFirst));
                }
            }
            if (this.enable_ic_inventory_set && this.ItemSet != null)
            {
                // Set lines are cleared on ic_set_code, the set item's code.
                query.Append(this.QueryDelete(deleteFirst, "ic_inventory_set_detail", "ic_set_code")).Append(DataRowRecord.InsertRecords(this.ItemSet));
            }
            if (this.enable_ic_inventory_price_formula && this.PriceFormulas != null)
            {
                query.Append(this.QueryDelete(deleteFirst, "ic_inventory_price_formula", "ic_code"));
                foreach (PriceFormula formula in this.PriceFormulas)
                {
                    query.Append(formula.Insert(false));
                }
            }
            if (this.enable_ic_inventory_price && this.Prices != null)
            {
                query.Append(this.QueryDelete(deleteFirst, "ic_inventory_price", "ic_code")).Append(DataRowRecord.InsertRecords(this.Prices));
            }
            // Order of the text: product, detail, units, barcodes, set lines, price formulas,
            // prices.
            return query.ToString();
        }
    }
}
