using System;

namespace BeltaDor.process
{
    /// <summary>A scanned item has not enough stock at the terminal's warehouse and location.</summary>
    public class ProductStockBalanceException : Exception
    {
        public ProductStockBalanceException(string message) : base(message)
        {
        }
    }
}
