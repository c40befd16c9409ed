/*
 * Wallet identifiers with explicit values, so each number stays fixed even if members are
 * reordered; None is 0.
 */
namespace MyLib.PaymentGateway
{
    public enum eWalletNameEnum
    {
        None = 0, 
        BCEL = 1,
        LUGENT_THAIQR = 2,
        LUGENT_ALIPAY = 3,
        LUGENT_WECHAT = 4,
        LUGENT_LINEPAY = 5,
        LUGENT_WAVES = 6,
        THAI_PROMPTPAY = 7,
        THAI_QR_PROMPTPAY = 8,
        THAI_QR_WALLET = 9
    }
}
