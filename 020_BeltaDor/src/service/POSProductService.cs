/*
 * Looks up a point-of-sale product by barcode, item code or serial number and turns one database
 * row into an Inventory. Each public lookup joins the shared select list to its own FROM and WHERE
 * text and hands it to _find. _find runs the query for one row, maps the columns, then adds the
 * barcode's price rules, the stock per warehouse and location when asked, and the customer's last
 * sale. The serial lookup first reads the serial's newest row, then loads that item by code and
 * adds where the serial is. Every query goes through _table, which passes each value as a
 * parameter.
 */
using System;
using System.Data;

namespace BeltaDor.service
{
    /// <summary>
    /// IPOSProductService on the program's database (MyLib._myGlobal._databaseName): products from
    /// ic_inventory_barcode and ic_inventory, unit ratios from ic_unit_use, barcode price rules from
    /// ic_inventory_barcode_price, stock from ic_trans_detail, serials from ic_trans_serial_number.
    /// </summary>
    public class POSProductService : IPOSProductService
    {
        // The unit of the row: the barcode's, else (an item without barcode) the standard unit.
        const string _unitCode = "coalesce(b.unit_code, i.unit_standard)";

        /// <summary>
        /// The columns every lookup reads, with b as the barcode row (null through a left join) and
        /// i as the item; coalesce turns missing barcode values into '' or 0. The unit ratio comes
        /// from ic_unit_use for the row's unit. Without such a row it is 1/1 for the standard unit
        /// and 0/0 for any other: standard unit PCS with no row gives 1/1, BOX with no row gives
        /// 0/0. price_0 takes the formula with the lowest sale_type for that unit.
        /// </summary>
        static readonly string _productSelect =
            "select coalesce(b.barcode, '') as barcode, i.code as ic_code, " + _unitCode + " as unit_code, coalesce(b.hidden_text, 0) as hidden_text, coalesce(b.no_point, 0) as no_point" +
            ", coalesce(b.price, 0) as price, coalesce(b.price_2, 0) as price_2, coalesce(b.price_3, 0) as price_3, coalesce(b.price_4, 0) as price_4" +
            ", coalesce(b.price_member, 0) as price_member, coalesce(b.price_member_2, 0) as price_member_2, coalesce(b.price_member_3, 0) as price_member_3, coalesce(b.price_member_4, 0) as price_member_4" +
            ", i.name_1, i.item_type, i.tax_type, i.drink_type, i.remark, i.ic_serial_no, i.no_discount, i.pos_no_sum, i.is_hold_sale, i.balance_control, i.discount_group" +
            ", (select g.name_1 from ic_discount_group g where g.code = i.discount_group limit 1) as discount_group_name" +
            ", coalesce((select u.stand_value from ic_unit_use u where u.ic_code = i.code and u.code = " + _unitCode + " limit 1), case when " + _unitCode + " = i.unit_standard then 1 else 0 end) as stand_value" +
            ", coalesce((select u.divide_value from ic_unit_use u where u.ic_code = i.code and u.code = " + _unitCode + " limit 1), case when " + _unitCode + " = i.unit_standard then 1 else 0 end) as divide_value" +
            ", (select f.price_0 from ic_inventory_price_formula f where f.ic_code = i.code and f.unit_code = " + _unitCode + " order by f.sale_type limit 1) as price_0";

        public Inventory findBarcode(string barcode)
        {
            // The inner join means only a barcode that exists, on an item that exists, gives a
            // result; no customer or stock figures are read.
            return _find(_productSelect + " from ic_inventory_barcode b join ic_inventory i on i.code = b.ic_code where b.barcode = ?", barcode, null, false);
        }

        public Inventory findBarcodePOS(string barcode, decimal qty, string posId, string custCode, bool isTableCheckOut, bool balanceControl)
        {
            // The same query as findBarcode, but the customer code and the stock flag go on to
            // _find.
            return _find(_productSelect + " from ic_inventory_barcode b join ic_inventory i on i.code = b.ic_code where b.barcode = ?", barcode, custCode, balanceControl);
        }

        public Inventory findItemCodePOS(string itemCode, decimal qty, string posId, string custCode, bool isTableCheckOut, bool balanceControl)
        {
            // The item code is matched without regard to case. The left join picks the first
            // barcode of the standard unit by line_number, then roworder. An item without such a
            // barcode still comes back, with barcode "" and the standard unit, and then gets no
            // price rule table.
            return _find(_productSelect + " from ic_inventory i left join ic_inventory_barcode b on b.roworder = (select x.roworder from ic_inventory_barcode x where x.ic_code = i.code and x.unit_code = i.unit_standard order by x.line_number, x.roworder limit 1) where upper(i.code) = upper(?)", itemCode, custCode, balanceControl);
        }

        public Inventory findBySerialNumber(string serialNumber)
        {
            // A null serial is searched as ""; the descending roworder takes the serial's newest
            // movement.
            DataTable serial = _table("select ic_code, trans_flag, wh_code, shelf_code from ic_trans_serial_number where serial_number = ? order by roworder desc limit 1", serialNumber ?? "");
            if (serial.Rows.Count == 0)
            {
                return null;
            }
            // The item is matched by exact code here, with no customer and no stock, through the
            // same first-barcode join as findItemCodePOS.
            Inventory result = _find(_productSelect + " from ic_inventory i left join ic_inventory_barcode b on b.roworder = (select x.roworder from ic_inventory_barcode x where x.ic_code = i.code and x.unit_code = i.unit_standard order by x.line_number, x.roworder limit 1) where i.code = ?", serial.Rows[0]["ic_code"].ToString(), null, false);
            if (result == null)
            {
                return null;
            }
            // The last document of the serial tells where it is: a sale took it out.
            int lastFlag = MyLib._myGlobal._intPhase(serial.Rows[0]["trans_flag"].ToString());
            // Only a newest row carrying the sale flag gives 1; any other flag gives 0.
            result.serialStatus = (lastFlag == _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.ขาย_ขายสินค้าและบริการ)) ? 1 : 0;
            // Warehouse and location come from that same newest row, so a sold serial reports
            // where its sale took place.
            result.serialWarehouse = serial.Rows[0]["wh_code"].ToString();
            result.serialLocation = serial.Rows[0]["shelf_code"].ToString();
            return result;
        }

        Inventory _find(string query, string code, string custCode, bool balanceControl)
        {
            // A null or blank code returns null before any query is run.
            if (code == null || code.Trim().Length == 0)
            {
                return null;
            }
            // " limit 1" is appended, so a query passed in must not carry its own limit; the code
            // is trimmed before it is bound.
            DataTable product = _table(query + " limit 1", code.Trim());
            if (product.Rows.Count == 0)
            {
                return null;
            }
            DataRow row = product.Rows[0];
            Inventory result = new Inventory();
            result.itemCode = row["ic_code"].ToString();
            result.itemName = row["name_1"].ToString();
            result.barcode = row["barcode"].ToString();
            result.unitCode = row["unit_code"].ToString();
            result.standValue = _decimal(row["stand_value"]);
            result.divideValue = _decimal(row["divide_value"]);
            // item_type and tax_type are parsed as decimals and cast, so any fraction is dropped.
            result.itemType = (int)_decimal(row["item_type"]);
            result.taxType = (int)_decimal(row["tax_type"]);
            // The flag is inverted: no_point 0 means the item earns points.
            result.havePoint = _decimal(row["no_point"]) == 0M;
            result.no_discount = _decimal(row["no_discount"]) != 0M;
            result.pos_no_sum = _decimal(row["pos_no_sum"]) != 0M;
            result.isHoldSale = _decimal(row["is_hold_sale"]) != 0M;
            result.balanceControl = _decimal(row["balance_control"]) != 0M;
            // Only a drink_type of exactly 1 counts; any other value gives false.
            result.dringType = _decimal(row["drink_type"]) == 1M;
            result.barcodeHidden = _decimal(row["hidden_text"]) != 0M;
            result.isProductSerial = row["ic_serial_no"].ToString().Trim().Equals("1");
            result.remark = row["remark"].ToString();
            result.discountGroupCode = row["discount_group"].ToString();
            result.discountGroupName = row["discount_group_name"].ToString();
            result.priceBarcodeNornal = _decimal(row["price"]);
            result.priceBarcodeNornal2 = _decimal(row["price_2"]);
            result.priceBarcodeNornal3 = _decimal(row["price_3"]);
            result.priceBarcodeNornal4 = _decimal(row["price_4"]);
            result.priceBarcodeMember = _decimal(row["price_member"]);
            result.priceBarcodeMember2 = _decimal(row["price_member_2"]);
            result.priceBarcodeMember3 = _decimal(row["price_member_3"]);
            result.priceBarcodeMember4 = _decimal(row["price_member_4"]);
            result.priceBase = _decimal(row["price_0"]);
            // Price rules are read only when the row has a barcode, ordered by discount_type, then
            // roworder.
            result.inventoryBarcodePriceTable = (result.barcode.Length > 0) ? _table("select * from ic_inventory_barcode_price where barcode = ? order by discount_type, roworder", result.barcode) : null;
            if (balanceControl)
            {
                // Runs on the caller's balanceControl argument, not on the item's own flag. Each
                // active line adds calc_flag × qty × stand_value / divide_value, in standard
                // units. A line of 2 boxes at 12/1 with calc_flag 1 adds 24, and 5 pieces at 1/1
                // with calc_flag -1 take off 5, leaving 19; a divide_value of 0 adds 0.
                result.BalanceLocationTable = _table("select wh_code, shelf_code, sum(calc_flag * (case when divide_value = 0 then 0 else qty * stand_value / divide_value end)) as balance_qty from ic_trans_detail where item_code = ? and last_status = 0 and " + _g._icInfoFlag._allFlagQty + " group by wh_code, shelf_code order by wh_code, shelf_code", result.itemCode);
            }
            // The last purchase is looked up only for a customer code that is not blank.
            if (custCode != null && custCode.Trim().Length > 0)
            {
                // The newest active sale line of this item to this customer, by date, then time,
                // then roworder.
                DataTable last = _table("select doc_date, qty, unit_code, price from ic_trans_detail where item_code = ? and cust_code = ? and last_status = 0 and trans_flag = " + _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.ขาย_ขายสินค้าและบริการ) + " order by doc_date desc, doc_time desc, roworder desc limit 1", result.itemCode, custCode.Trim());
                if (last.Rows.Count > 0)
                {
                    // Quantities show up to two decimals and prices exactly two: qty 1234.5 and
                    // price 35 give "1,234.5" and "@35.00".
                    result.lastBuy = Convert.ToDateTime(last.Rows[0]["doc_date"]).ToString("dd-MM-yyyy") + " " + _decimal(last.Rows[0]["qty"]).ToString("#,0.##") + " " + last.Rows[0]["unit_code"].ToString() + " @" + _decimal(last.Rows[0]["price"]).ToString("#,0.00");
                }
            }
            return result;
        }

        static decimal _decimal(object value)
        {
            // A null value is parsed as "".
            return MyLib._myGlobal._decimalPhase(value == null ? "" : value.ToString());
        }

        /// <summary>A SELECT with its values (each ? takes the next): the first table of its result.</summary>
        static DataTable _table(string query, params object[] values)
        {
            DataSet result = MyLib._queryParameter._query(MyLib._myGlobal._databaseName, query, values);
            // A result without tables gives an empty table, so callers test Rows.Count and never
            // get null.
            return (result.Tables.Count > 0) ? result.Tables[0] : new DataTable();
        }
    }
}
