using System.Data;

namespace BeltaDor.service
{
    /// <summary>A product as the point of sale finds it (one barcode or unit of an item).</summary>
    public class Inventory
    {
        public string itemCode = "";
        public string itemName = "";
        public string barcode = "";
        public string unitCode = "";
        /// <summary>The unit is standValue / divideValue standard units (0 when the unit has no ratio).</summary>
        public decimal standValue = 0M;
        public decimal divideValue = 0M;
        /// <summary>ic_inventory.item_type (3 = set item).</summary>
        public int itemType = 0;
        public int taxType = 0;
        public bool havePoint = true;
        public bool no_discount = false;
        /// <summary>Each scan stays a line of its own.</summary>
        public bool pos_no_sum = false;
        public bool isHoldSale = false;
        /// <summary>The item may be sold without stock (no stock check at the point of sale).</summary>
        public bool balanceControl = false;
        public bool dringType = false;
        public bool barcodeHidden = false;
        public bool isProductSerial = false;
        public string remark = "";
        public string discountGroupCode = "";
        public string discountGroupName = "";
        /// <summary>Stock of the item per warehouse and location (wh_code, shelf_code, balance_qty in standard units).</summary>
        public DataTable BalanceLocationTable = null;
        /// <summary>The customer's last purchase of the item ("date qty unit @price"), empty when none.</summary>
        public string lastBuy = "";
        /// <summary>Price rules of the barcode (ic_inventory_barcode_price, discount_type 1..5).</summary>
        public DataTable inventoryBarcodePriceTable = null;
        public decimal priceBarcodeNornal = 0M;
        public decimal priceBarcodeNornal2 = 0M;
        public decimal priceBarcodeNornal3 = 0M;
        public decimal priceBarcodeNornal4 = 0M;
        public decimal priceBarcodeMember = 0M;
        public decimal priceBarcodeMember2 = 0M;
        public decimal priceBarcodeMember3 = 0M;
        public decimal priceBarcodeMember4 = 0M;
        /// <summary>Standard price of the unit (price_0 of its price formula).</summary>
        public decimal priceBase = 0M;
        /// <summary>Serial lookups: 1 when the serial was sold.</summary>
        public int serialStatus = 0;
        public string serialWarehouse = "";
        public string serialLocation = "";
    }
}
