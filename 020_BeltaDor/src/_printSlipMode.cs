namespace BeltaDor
{
    /// <summary>Kind of a printed slip.</summary>
    public enum _printSlipMode
    {
        /// <summary>Receipt (with payments, points and the short tax invoice of a cash sale).</summary>
        ใบเสร็จรับเงิน,
        /// <summary>Full tax invoice (customer block, total in words, signature).</summary>
        ใบกำกับภาษีอย่างเต็ม,
        /// <summary>Cash sale and short tax invoice.</summary>
        ขายสดและภาษีอย่างย่อ
    }
}
