using System;
using System.Data;

namespace NorreRel
{
    public partial class _posProcess
    {
        /// <summary>
        /// The price of an item line at the point of sale. It starts from the barcode's price of
        /// the terminal's price level (price), or its member price (priceMember, when set) for a
        /// member or staff sale. The price rules of the barcode (ic_inventory_barcode_price rows,
        /// valid today: from_date/to_date empty or around today) then apply: discount_type 1 sets
        /// the normal price, 2 (special price), 3 (special price for a quantity from_qty..to_qty)
        /// and 4 (price of a date range) give their price when it is lower, and 5 gives the
        /// discount word of the quantity. A rule's price_member is its price for members.
        /// </summary>
        public static _itemPriceClass _findPOSPrice(string custCode, string memberCode, string defaultCustCode, bool isStaff, string itemCode, string barcode, decimal qty, string unitCode, decimal price, decimal priceMember,
            DataRow[] normalPriceRows, DataRow[] specialPriceRows, DataRow[] specialPriceQtyRows, DataRow[] fromDateToDateRows, DataRow[] qtyDiscountRows)
        {
            bool __member = isStaff || (memberCode != null && memberCode.Trim().Length > 0 && !memberCode.Equals(defaultCustCode));
            _itemPriceClass __result = new _itemPriceClass();
            __result._price = price;
            if (__member && priceMember > 0M)
            {
                __result._price = priceMember;
                __result._priceInfo = "ราคาสมาชิก";
            }
            DataRow __normal = _findPOSPriceRow(normalPriceRows, qty, false);
            if (__normal != null)
            {
                __result._price = _findPOSPriceOfRow(__normal, __member);
                __result._priceInfo = "ราคาปกติ";
                __result._price_type = 1;
            }
            string[] __info = { "ราคาพิเศษ", "ราคาพิเศษตามจำนวน", "ราคาตามช่วงวันที่" };
            DataRow[][] __rules = { specialPriceRows, specialPriceQtyRows, fromDateToDateRows };
            for (int __rule = 0; __rule < __rules.Length; __rule++)
            {
                DataRow __row = _findPOSPriceRow(__rules[__rule], qty, __rule == 1);
                if (__row != null)
                {
                    decimal __rulePrice = _findPOSPriceOfRow(__row, __member);
                    if (__rulePrice > 0M && __rulePrice < __result._price)
                    {
                        __result._price = __rulePrice;
                        __result._priceInfo = __info[__rule];
                        __result._price_type = __rule + 2;
                    }
                }
            }
            DataRow __discount = _findPOSPriceRow(qtyDiscountRows, qty, true);
            if (__discount != null)
            {
                __result._discountWord = __discount["discount_word"].ToString().Trim();
                __result._discountNumber = MyLib._myGlobal._intPhase(__discount["line_number"].ToString());
            }
            return __result;
        }

        /// <summary>The first rule valid today (and for the quantity when byQty), null when none.</summary>
        static DataRow _findPOSPriceRow(DataRow[] rows, decimal qty, bool byQty)
        {
            if (rows == null)
            {
                return null;
            }
            DateTime __today = DateTime.Today;
            foreach (DataRow __row in rows)
            {
                if ((__row["from_date"] != DBNull.Value && Convert.ToDateTime(__row["from_date"]).Date > __today) ||
                    (__row["to_date"] != DBNull.Value && Convert.ToDateTime(__row["to_date"]).Date < __today))
                {
                    continue;
                }
                if (byQty)
                {
                    decimal __fromQty = MyLib._myGlobal._decimalPhase(__row["from_qty"].ToString());
                    decimal __toQty = MyLib._myGlobal._decimalPhase(__row["to_qty"].ToString());
                    if (qty < __fromQty || (__toQty > 0M && qty > __toQty))
                    {
                        continue;
                    }
                }
                return __row;
            }
            return null;
        }

        static decimal _findPOSPriceOfRow(DataRow row, bool member)
        {
            decimal __memberPrice = MyLib._myGlobal._decimalPhase(row["price_member"].ToString());
            return (member && __memberPrice > 0M) ? __memberPrice : MyLib._myGlobal._decimalPhase(row["price"].ToString());
        }
    }
}
