namespace PelraTec
{
    /// <summary>
    /// Which fields SaleFromStockCountSaveScreen builds: none, those of the sale from stock-count
    /// differences, or those of the sale from a connected shop's POS sales (with warehouse and
    /// shelf).
    /// </summary>
    public enum ScreenMode
    {
        None,
        SaleImportFromStockDiff,
        SaleImportFromPOSReport
    }
}
