namespace BeltaDor.service
{
    /// <summary>Product lookups of the point of sale; each gives null when nothing is found.</summary>
    public interface IPOSProductService
    {
        /// <summary>The product of a barcode with its prices (the item code of a scale label is looked up this way).</summary>
        Inventory findBarcode(string barcode);

        /// <summary>
        /// The product of a scanned barcode for a sale at a terminal: prices, barcode price rules,
        /// the customer's last purchase and, with balanceControl, the stock of each location.
        /// </summary>
        Inventory findBarcodePOS(string barcode, decimal qty, string posId, string custCode, bool isTableCheckOut, bool balanceControl);

        /// <summary>As findBarcodePOS, by item code: the item in its standard unit and that unit's first barcode.</summary>
        Inventory findItemCodePOS(string itemCode, decimal qty, string posId, string custCode, bool isTableCheckOut, bool balanceControl);

        /// <summary>The product of a serial number and where the serial is (sold or in which warehouse and location).</summary>
        Inventory findBySerialNumber(string serialNumber);
    }
}
