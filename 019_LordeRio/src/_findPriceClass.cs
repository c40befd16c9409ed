using System;
using System.Data;
using Npgsql;

namespace LordeRio
{
    /// <summary>Finds the sale price of an item in a unit from the price list and the price formula.</summary>
    public class _findPriceClass
    {
        public delegate string getCurrencyCodeEventHandler();
        /// <summary>Asks the host for the document's currency; the price list and formula rows of another currency are skipped.</summary>
        public event getCurrencyCodeEventHandler getCurrencyCodeEventArgs;

        /// <summary>
        /// The price of itemCode in unitCode for qty on docDate ("yyyy-MM-dd"): _price from the
        /// price list (ic_inventory_price: the customer's own row before the general one, valid on
        /// the date, for the quantity from_qty..to_qty, sale type 0 or saleType; sale_price1, or
        /// sale_price2 for priceNumber 2), _stand_price and _price1 from the price formula
        /// (ic_inventory_price_formula price_0 and price_1, sale type 0 or saleType, tax type
        /// taxType). barcode, memberCode, isExport, saleCode and vatType are taken as the item grid
        /// passes them; they choose no other price here.
        /// </summary>
        public _icTransItemGridControl._priceStruct _findPriceByItem(string itemCode, string barcode, string unitCode, decimal qty, string custCode, string memberCode, bool isExport, string saleCode, string docDate, _g.g._vatTypeEnum vatType, int saleType, int priceNumber, int taxType)
        {
            _icTransItemGridControl._priceStruct __result = new _icTransItemGridControl._priceStruct();
            string __currency = (this.getCurrencyCodeEventArgs != null) ? (this.getCurrencyCodeEventArgs() ?? "") : "";
            DateTime __date = MyLib._myGlobal._convertDateFromQuery(docDate);
            using (NpgsqlConnection __connection = new NpgsqlConnection(new MyLib._myFrameWork()._connectionString(MyLib._myGlobal._databaseName)))
            {
                __connection.Open();
                DataTable __list = _select(__connection,
                    "select " + ((priceNumber == 2) ? "sale_price2" : "sale_price1") + " as price from ic_inventory_price" +
                    " where ic_code = @item and unit_code = @unit and (from_date is null or from_date <= @date) and (to_date is null or to_date >= @date)" +
                    " and @qty >= from_qty and (to_qty = 0 or @qty <= to_qty) and (cust_code = '' or cust_code = @cust) and sale_type in (0, @saleType)" +
                    " and (currency_code = '' or currency_code = @currency)" +
                    " order by (cust_code = '') , sale_type desc, from_date desc nulls last limit 1",
                    itemCode, unitCode, __date, qty, custCode ?? "", saleType, __currency, taxType);
                if (__list.Rows.Count > 0)
                {
                    __result._price = MyLib._myGlobal._decimalPhase(__list.Rows[0]["price"].ToString());
                    __result._type = (__result._price != 0M) ? 1 : 0;
                }
                DataTable __formula = _select(__connection,
                    "select price_0, price_1 from ic_inventory_price_formula" +
                    " where ic_code = @item and unit_code = @unit and sale_type in (0, @saleType) and tax_type = @taxType and (currency_code = '' or currency_code = @currency)" +
                    " order by sale_type desc limit 1",
                    itemCode, unitCode, __date, qty, custCode ?? "", saleType, __currency, taxType);
                if (__formula.Rows.Count > 0)
                {
                    __result._stand_price = MyLib._myGlobal._decimalPhase(__formula.Rows[0]["price_0"].ToString());
                    __result._price1 = MyLib._myGlobal._decimalPhase(__formula.Rows[0]["price_1"].ToString());
                    if (__result._type == 0 && __result._price1 != 0M)
                    {
                        __result._type = 2;
                    }
                }
            }
            return __result;
        }

        static DataTable _select(NpgsqlConnection connection, string query, string itemCode, string unitCode, DateTime date, decimal qty, string custCode, int saleType, string currency, int taxType)
        {
            using (NpgsqlCommand __command = new NpgsqlCommand(query, connection))
            {
                __command.Parameters.AddWithValue("item", itemCode ?? "");
                __command.Parameters.AddWithValue("unit", unitCode ?? "");
                __command.Parameters.AddWithValue("date", date.Date);
                __command.Parameters.AddWithValue("qty", qty);
                __command.Parameters.AddWithValue("cust", custCode);
                __command.Parameters.AddWithValue("saleType", saleType);
                __command.Parameters.AddWithValue("currency", currency);
                __command.Parameters.AddWithValue("taxType", taxType);
                using (NpgsqlDataAdapter __adapter = new NpgsqlDataAdapter(__command))
                {
                    DataTable __result = new DataTable();
                    __adapter.Fill(__result);
                    return __result;
                }
            }
        }
    }
}
