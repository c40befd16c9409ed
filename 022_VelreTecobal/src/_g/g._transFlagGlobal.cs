/*
 * Maps document types to the trans_flag numbers they are stored under, maps those numbers back to
 * one type each, and maps erp_doc_format screen codes to document types. The static constructor
 * fills all three dictionaries once, through _add and direct Add calls, and nothing in the class
 * writes them afterwards. Every type of an _add group is stored under the group's flag, but only
 * the group's first type becomes the answer for that flag, so many types give one number while a
 * number gives back one type. _transFlag and _transFlagByNumber fall back to the enum's own
 * integer value for types that no group names. _transTypeGlobal and _transCalcTypeGlobal classify
 * documents by the number _transFlag returns.
 */
using System.Collections.Generic;

namespace _g
{
    public partial class g
    {
        /// <summary>
        /// The trans_flag number under which each document type is stored (ic_trans, ic_trans_detail,
        /// cb_trans, ap_ar_trans, gl_journal, ...). Where the parts' SQL names a number for a
        /// document (trans_flag = 44 for a sale, 239 for a debtor receipt, ...) the types of that
        /// document give that number; the names of one document in the different screens
        /// (ขาย_ขายสินค้าและบริการ, ใบขายสินค้า, Sale_Invoice, ...) share it. A type that no SQL names
        /// by number is stored under its own enum value.
        /// </summary>
        public static class _transFlagGlobal
        {
            /// <summary>Modes of a manage screen (its int _mode: 1 new, 2 edit).</summary>
            public const int _insert = 1;
            /// <summary>
            /// These match _transMode.เพิ่มข้อมูล and _transMode.แก้ไข, so a screen's _mode can be
            /// compared with either set of constants.
            /// </summary>
            public const int _update = 2;
            public const int _delete = 3;

            /// <summary>
            /// Type to flag: a type can be a key only once, so each type may appear in at most one
            /// _add call.
            /// </summary>
            private static readonly Dictionary<_transControlTypeEnum, int> _flagByType = new Dictionary<_transControlTypeEnum, int>();
            /// <summary>
            /// Flag to type: it holds only the first type registered for each flag, so the order of
            /// _add calls that share a flag decides what _transFlagByNumber returns.
            /// </summary>
            private static readonly Dictionary<int, _transControlTypeEnum> _typeByFlag = new Dictionary<int, _transControlTypeEnum>();
            /// <summary>
            /// Keys are stored in upper case; _transFlagByScreenCode trims and upper-cases its
            /// input before looking it up.
            /// </summary>
            private static readonly Dictionary<string, _transControlTypeEnum> _typeByScreenCode = new Dictionary<string, _transControlTypeEnum>();

            /// <summary>
            /// Static field initializers run before this body, so the dictionaries exist when _add
            /// fills them. Any exception here, such as a type or screen code added twice, leaves
            /// the class unusable: every later access to it throws TypeInitializationException.
            /// </summary>
            static _transFlagGlobal()
            {
                // ซื้อ (purchase)
                _add(2, _transControlTypeEnum.ซื้อ_ขอซื้อ, _transControlTypeEnum.ใบขออนุมัติซื้อสินค้า, _transControlTypeEnum.Purchase_Request);
                _add(3, _transControlTypeEnum.ซื้อ_ขอซื้อ_ยกเลิก, _transControlTypeEnum.Purchase_RequestCancel);
                _add(4, _transControlTypeEnum.ซื้อ_ขอซื้อ_อนุมัติ, _transControlTypeEnum.Purchase_RequestConfirm);
                _add(5, _transControlTypeEnum.ซื้อ_ขอซื้อ_อนุมัติ_ยกเลิก);
                _add(6, _transControlTypeEnum.ซื้อ_ใบสั่งซื้อ, _transControlTypeEnum.ใบสั่งซื้อ, _transControlTypeEnum.Purchase_Order);
                _add(7, _transControlTypeEnum.ซื้อ_ใบสั่งซื้อ_ยกเลิก, _transControlTypeEnum.ใบยกเลิกใบสั่งซื้อ, _transControlTypeEnum.Purchase_OrderCancel);
                _add(8, _transControlTypeEnum.ซื้อ_ใบสั่งซื้อ_อนุมัติ, _transControlTypeEnum.ใบสั่งซื้ออนุมัติแล้ว, _transControlTypeEnum.Purchase_OrderConfirm);
                // This is the first group for flag 12, so _transFlagByNumber(12) gives
                // ซื้อ_ซื้อสินค้า. The second group for 12 below only adds to the type-to-flag
                // map. Purchase_InvoiceConfirm also shares 12 instead of having a flag of its own.
                _add(12, _transControlTypeEnum.ซื้อ_ซื้อสินค้า, _transControlTypeEnum.ใบซื้อสินค้า, _transControlTypeEnum.ซื้อสินค้า, _transControlTypeEnum.เจ้าหนี้_ซื้อสินค้าและบริการ, _transControlTypeEnum.ใบซื้อสินค้าและบริการ, _transControlTypeEnum.Purchase_Invoice, _transControlTypeEnum.Purchase_InvoiceConfirm);
                // The QC screens list (12, 310, 60) in this order next to these types
                // (003 ICQCPurchaesPackingSizeSplitScreenTop.cs:48-57, productReceiveScreenTop.cs:193).
                _add(12, _transControlTypeEnum.ซื้อ_ไม่แยกสต๊อก, _transControlTypeEnum.สั่งซื้อ);
                // Flag 13 lies in the purchase range 12 to 17 of _transTypeByFlag, so the
                // cancellation gets trans_type ซื้อ like the invoice it cancels.
                _add(13, _transControlTypeEnum.ซื้อ_ซื้อสินค้า_ยกเลิก, _transControlTypeEnum.ใบยกเลิกใบซื้อสินค้า, _transControlTypeEnum.ยกเลิกซื้อสินค้า, _transControlTypeEnum.Purchase_InvoiceCancel);
                _add(14, _transControlTypeEnum.ซื้อ_เพิ่มหนี้, _transControlTypeEnum.ใบเพิ่มหนี้ซื้อ, _transControlTypeEnum.Purchase_PriceIncrease);
                _add(15, _transControlTypeEnum.ซื้อ_เพิ่มหนี้_ยกเลิก, _transControlTypeEnum.ใบยกเลิกใบเพิ่มหนี้ซื้อ, _transControlTypeEnum.Purchase_PriceIncreaseCancel);
                // Returns and price decreases share flag 16, which _apArTransCalcType lists as
                // lowering a balance (ลด). Both kinds of document therefore write the same sign.
                _add(16, _transControlTypeEnum.ซื้อ_ลดหนี้, _transControlTypeEnum.ซื้อ_ส่งคืนสินค้า, _transControlTypeEnum.ใบลดหนี้ซื้อ, _transControlTypeEnum.ใบส่งคืนสินค้า, _transControlTypeEnum.Purchase_Return, _transControlTypeEnum.Purchase_PriceDecrease);
                _add(17, _transControlTypeEnum.ซื้อ_ลดหนี้_ยกเลิก, _transControlTypeEnum.ซื้อ_ส่งคืนสินค้า_ยกเลิก, _transControlTypeEnum.ใบยกเลิกใบลดหนี้ซื้อ, _transControlTypeEnum.ใบยกเลิกใบส่งคืนสินค้า, _transControlTypeEnum.Purchase_ReturnCancel, _transControlTypeEnum.Purchase_PriceDecreaseCancel);
                _add(24, _transControlTypeEnum.ซื้อต่างประเทศ_ซื้อสินค้า, _transControlTypeEnum.Purchase_Import);
                _add(25, _transControlTypeEnum.ซื้อต่างประเทศ_ซื้อสินค้า_ยกเลิก, _transControlTypeEnum.Purchase_ImportCancel);
                // Flags 310 to 318 count as the purchase side in _transTypeByFlag. Of these, 311
                // and 317 are in the ลด list of _apArTransCalcType, while 310 is not.
                _add(310, _transControlTypeEnum.ซื้อ_รับสินค้า_พาเชียล, _transControlTypeEnum.ซื้อ_ยังไม่บันทึกของเข้า, _transControlTypeEnum.รับสินค้าและหรือรับชำระตามใบสั่งซื้อ);
                _add(311, _transControlTypeEnum.ซื้อ_รับสินค้า_พาเชียล_ยกเลิก);
                _add(315, _transControlTypeEnum.ซื้อ_ตั้งหนี้_พาเชียล, _transControlTypeEnum.Purchase_Credit);
                _add(318, _transControlTypeEnum.ซื้อ_ตั้งหนี้_พาเชียล_ยกเลิก, _transControlTypeEnum.Purchase_CreditCancel);
                // เจ้าหนี้ (creditors)
                _add(10, _transControlTypeEnum.เจ้าหนี้_จ่ายเงินล่วงหน้า, _transControlTypeEnum.ใบจ่ายเงินล่วงหน้า, _transControlTypeEnum.Ap_AdvancePayment);
                _add(11, _transControlTypeEnum.ซื้อ_จ่ายเงินมัดจำ, _transControlTypeEnum.ใบจ่ายเงินมัดจำ, _transControlTypeEnum.เจ้าหนี้_จ่ายเงินมัดจำ, _transControlTypeEnum.ใบมัดจำจ่าย, _transControlTypeEnum.จ่ายเงินมัดจำ, _transControlTypeEnum.Purchase_Deposit, _transControlTypeEnum.Ap_DepositPayment);
                // Flag 19 is in the ลด list of _apArTransCalcType, so a creditor payment writes
                // calc_flag -1. Its cancellation, 23, writes 1.
                _add(19, _transControlTypeEnum.เจ้าหนี้_จ่ายชำระหนี้, _transControlTypeEnum.ชำระหนี้, _transControlTypeEnum.Ap_Payment);
                _add(21, _transControlTypeEnum.ใบยกเลิกใบจ่ายเงินล่วงหน้า, _transControlTypeEnum.Ap_AdvancePaymentCancel);
                // Flags 19 to 29 fall in the creditor range of _transTypeByFlag, so every
                // cancellation here gets trans_type เจ้าหนี้.
                _add(22, _transControlTypeEnum.ใบยกเลิกใบจ่ายเงินมัดจำ, _transControlTypeEnum.เจ้าหนี้_จ่ายเงินมัดจำ_ยกเลิก, _transControlTypeEnum.Purchase_DepositCancel, _transControlTypeEnum.Ap_DepositPaymentCancel);
                // ap_ar_trans rows of flags 23 and 240 are read together as the cancelled payments
                // and receipts (013 _transProcessUserControl.ProcessQuery.cs:192).
                _add(23, _transControlTypeEnum.Ap_PaymentCancel);
                _add(26, _transControlTypeEnum.ใบรับคืนเงินล่วงหน้า, _transControlTypeEnum.Ap_AdvanceReturn);
                _add(27, _transControlTypeEnum.ใบยกเลิกใบรับคืนเงินล่วงหน้า, _transControlTypeEnum.Ap_AdvanceReturnCancel);
                _add(28, _transControlTypeEnum.ใบรับคืนเงินมัดจำ, _transControlTypeEnum.เจ้าหนี้_รับชำระเงินมัดจำ, _transControlTypeEnum.Purchase_DepositReturn);
                _add(29, _transControlTypeEnum.ใบยกเลิกใบรับคืนเงินมัดจำ, _transControlTypeEnum.เจ้าหนี้_คืนเงินมัดจำ_ยกเลิก, _transControlTypeEnum.Purchase_DepositReturnCancel);
                // Flags 85 and 86 lie in 85 to 92, which _transTypeByFlag gives to the creditor
                // side (เจ้าหนี้).
                _add(85, _transControlTypeEnum.Ap_DebtBalance);
                _add(86, _transControlTypeEnum.Ap_DebtBalanceCancel);
                _add(87, _transControlTypeEnum.เจ้าหนี้_ตั้งหนี้, _transControlTypeEnum.ใบตั้งหนี้เจ้าหนี้);
                _add(88, _transControlTypeEnum.เจ้าหนี้_ตั้งหนี้_ยกเลิก, _transControlTypeEnum.ใบยกเลิกใบตั้งหนี้เจ้าหนี้);
                _add(89, _transControlTypeEnum.เจ้าหนี้_เพิ่มหนี้อื่น, _transControlTypeEnum.ใบเพิ่มหนี้เจ้าหนี้, _transControlTypeEnum.Ap_DebtIncrease);
                _add(90, _transControlTypeEnum.เจ้าหนี้_เพิ่มหนี้อื่น_ยกเลิก, _transControlTypeEnum.ใบยกเลิกใบเพิ่มหนี้เจ้าหนี้, _transControlTypeEnum.Ap_DebtIncreaseCancel);
                // Flag 91 is in the ลด list of _apArTransCalcType; its cancellation, 92, is not.
                _add(91, _transControlTypeEnum.เจ้าหนี้_ลดหนี้อื่น, _transControlTypeEnum.ใบลดหนี้เจ้าหนี้, _transControlTypeEnum.ลดหนี้เจ้าหนี้, _transControlTypeEnum.Ap_DebtDecrease);
                _add(92, _transControlTypeEnum.เจ้าหนี้_ลดหนี้อื่น_ยกเลิก, _transControlTypeEnum.ใบยกเลิกใบลดหนี้เจ้าหนี้, _transControlTypeEnum.ยกเลิกลดหนี้เจ้าหนี้, _transControlTypeEnum.Ap_DebtDecreaseCancel);
                // Billing flags 213 to 217 are all in the creditor range of _transTypeByFlag.
                _add(213, _transControlTypeEnum.เจ้าหนี้_ใบรับวางบิล, _transControlTypeEnum.ใบรับวางบิล, _transControlTypeEnum.Ap_Billing);
                _add(214, _transControlTypeEnum.Ap_BillingCancel);
                _add(215, _transControlTypeEnum.เจ้าหนี้_ใบเตรียมจ่าย);
                _add(217, _transControlTypeEnum.Ap_PaymentOther);
                // ขาย (sale)
                _add(30, _transControlTypeEnum.ขาย_เสนอราคา, _transControlTypeEnum.ใบเสนอราคา, _transControlTypeEnum.Sale_Quotation);
                _add(31, _transControlTypeEnum.ขาย_เสนอราคา_ยกเลิก, _transControlTypeEnum.Sale_QuotationCancel);
                _add(32, _transControlTypeEnum.ขาย_เสนอราคา_อนุมัติ, _transControlTypeEnum.ใบยืนยันใบเสนอราคา, _transControlTypeEnum.Sale_QuotationConfirm);
                // Flag 34 is the sale reservation: a live one holds the advance or deposit it
                // refers to (019 _icTransScreenTopControl.TextBoxSearch.cs:989,1002).
                _add(34, _transControlTypeEnum.ขาย_สั่งจอง, _transControlTypeEnum.ใบสั่งจอง, _transControlTypeEnum.Sale_Reserve);
                _add(35, _transControlTypeEnum.ขาย_สั่งจอง_ยกเลิก, _transControlTypeEnum.ใบยกเลิกใบสั่งจอง, _transControlTypeEnum.Sale_ReserveCancel);
                // Flag 33 is registered after 34 and 35. For different flags the order of calls
                // does not matter; it matters only for calls that share one flag.
                _add(33, _transControlTypeEnum.ขาย_สั่งจอง_อนุมัติ, _transControlTypeEnum.Sale_ReserveConfirm);
                _add(36, _transControlTypeEnum.ขาย_สั่งขาย, _transControlTypeEnum.ใบสั่งขาย, _transControlTypeEnum.สั่งขาย, _transControlTypeEnum.Sale_Order);
                _add(37, _transControlTypeEnum.ขาย_สั่งขาย_ยกเลิก, _transControlTypeEnum.ใบยกเลิกใบสั่งขาย, _transControlTypeEnum.Sale_OrderCancel);
                // Every name here gives 44 through _transFlag, but _transFlagByNumber(44) gives
                // only ขาย_ขายสินค้าและบริการ, the first one listed. For example,
                // _transFlag(Sale_Pos) is 44, yet the number 44 does not lead back to Sale_Pos.
                _add(44, _transControlTypeEnum.ขาย_ขายสินค้าและบริการ, _transControlTypeEnum.ใบขายสินค้า, _transControlTypeEnum.ใบกำกับภาษีขาย, _transControlTypeEnum.ใบขายสินค้าเงินสด, _transControlTypeEnum.ขายสินค้า, _transControlTypeEnum.ขายสินค้าและบริการ, _transControlTypeEnum.ขายสินค้าและรับชำระเงิน, _transControlTypeEnum.ขาย_44, _transControlTypeEnum.ขายสงค้า_ใบเสร็จรับเงิน_ใบกำกับภาษี, _transControlTypeEnum.Sale_Invoice, _transControlTypeEnum.Sale_Pos);
                _add(45, _transControlTypeEnum.ขาย_ขายสินค้าและบริการ_ยกเลิก, _transControlTypeEnum.ใบยกเลิกใบขายสินค้า, _transControlTypeEnum.ยกเลิกขายสินค้า, _transControlTypeEnum.ยกเลิกขายสินค้าแบบรับชำระเงินทันที, _transControlTypeEnum.Sale_InvoiceCancel, _transControlTypeEnum.Sale_PosCancel);
                _add(46, _transControlTypeEnum.ขาย_เพิ่มหนี้, _transControlTypeEnum.ใบเพิ่มหนี้ขาย, _transControlTypeEnum.Sale_PriceIncrease);
                _add(47, _transControlTypeEnum.ใบยกเลิกใบเพิ่มหนี้ขาย, _transControlTypeEnum.ยกเลิกเพิ่มหนี้สินค้า, _transControlTypeEnum.Sale_PriceIncreaseCancel);
                // Flag 48 is in the ลด list of _apArTransCalcType, so sale returns and price
                // decreases write calc_flag -1.
                _add(48, _transControlTypeEnum.ขาย_รับคืนสินค้า_ลดหนี้, _transControlTypeEnum.ใบลดหนี้ขาย, _transControlTypeEnum.ใบรับคืนสินค้า, _transControlTypeEnum.ลดหนี้ลูกหนี้, _transControlTypeEnum.ขายสงค้า_ใบลดหนี้_เพิ่มหนี้_ใบส่งสินค้า_ใบกำกับภาษี, _transControlTypeEnum.Sale_Return, _transControlTypeEnum.Sale_PriceDecrease);
                _add(49, _transControlTypeEnum.ใบยกเลิกใบลดหนี้ขาย, _transControlTypeEnum.ยกเลิกลดหนี้ลูกหนี้, _transControlTypeEnum.Sale_ReturnCancel, _transControlTypeEnum.Sale_PriceDecreaseCancel);
                _add(52, _transControlTypeEnum.ขาย_สั่งขาย_อนุมัติ, _transControlTypeEnum.Sale_OrderConfirm);
                _add(53, _transControlTypeEnum.ขาย_ส่งสินค้า_พาเชียล);
                _add(54, _transControlTypeEnum.ขาย_ส่งสินค้า_พาเชียล_ยกเลิก);
                // The asset sale: 016's screen saves it as ขายทรัพย์สิน, 013's posting names it ขายสินทรัพย์.
                _add(1036, _transControlTypeEnum.ขายสินทรัพย์, _transControlTypeEnum.ขายทรัพย์สิน);
                // Flag 1036 above lies in none of the ranges of _transTypeByFlag, so it gets
                // ไม่ระบุ. Flags 320 and 321 are listed there by number as the sale side (ขาย).
                _add(320, _transControlTypeEnum.ขาย_ตั้งหนี้_พาเชียล);
                _add(321, _transControlTypeEnum.ขาย_ตั้งหนี้_พาเชียล_ยกเลิก);
                // ลูกหนี้ (debtors)
                _add(40, _transControlTypeEnum.ลูกหนี้_รับเงินล่วงหน้า, _transControlTypeEnum.ใบรับเงินล่วงหน้า, _transControlTypeEnum.Ar_AdvanceReceive);
                _add(41, _transControlTypeEnum.ลูกหนี้_รับเงินล่วงหน้า_ยกเลิก, _transControlTypeEnum.ใบยกเลิกใบรับเงินล่วงหน้า, _transControlTypeEnum.Ar_AdvanceReceiveCancel);
                _add(42, _transControlTypeEnum.ใบคืนเงินล่วงหน้า, _transControlTypeEnum.Ar_AdvanceReturn);
                _add(43, _transControlTypeEnum.ใบยกเลิกใบคืนเงินล่วงหน้า, _transControlTypeEnum.Ar_AdvanceReturnCancel);
                _add(93, _transControlTypeEnum.Ar_DebtBalance);
                _add(94, _transControlTypeEnum.Ar_DebtBalanceCancel);
                // Flag 97 lies in the debtor range 93 to 112 of _transTypeByFlag and is in the ลด
                // list of _apArTransCalcType.
                _add(97, _transControlTypeEnum.ใบลดหนี้ต้นงวดขาย);
                _add(99, _transControlTypeEnum.ลูกหนี้_ตั้งหนี้, _transControlTypeEnum.ใบตั้งหนี้ลูกหนี้);
                _add(100, _transControlTypeEnum.ลูกหนี้_ตั้งหนี้_ยกเลิก, _transControlTypeEnum.ใบยกเลิกใบตั้งหนี้ลูกหนี้);
                _add(101, _transControlTypeEnum.ลูกหนี้_เพิ่มหนี้อื่น, _transControlTypeEnum.ใบเพิ่มหนี้ลูกหนี้, _transControlTypeEnum.Ar_DebtIncrease);
                _add(102, _transControlTypeEnum.ลูกหนี้_เพิ่มหนี้อื่น_ยกเลิก, _transControlTypeEnum.ใบยกเลิกใบเพิ่มหนี้ลูกหนี้, _transControlTypeEnum.Ar_DebtIncreaseCancel);
                _add(103, _transControlTypeEnum.ลูกหนี้_ลดหนี้อื่น, _transControlTypeEnum.ใบลดหนี้ลูกหนี้, _transControlTypeEnum.Ar_DebtDecrease);
                _add(104, _transControlTypeEnum.ลูกหนี้_ลดหนี้อื่น_ยกเลิก, _transControlTypeEnum.ใบยกเลิกใบลดหนี้ลูกหนี้, _transControlTypeEnum.Ar_DebtDecreaseCancel);
                _add(110, _transControlTypeEnum.ลูกหนี้_รับเงินมัดจำ, _transControlTypeEnum.ใบรับเงินมัดจำ, _transControlTypeEnum.ใบมัดจำรับ, _transControlTypeEnum.เงินมัดจำรับ, _transControlTypeEnum.รายรับเงินมัดจำค่าสินค้า, _transControlTypeEnum.บันทึกเงินมัดจำค่าสินค้า, _transControlTypeEnum.Sale_Deposit, _transControlTypeEnum.Ar_DepositReceive);
                _add(111, _transControlTypeEnum.ลูกหนี้_รับเงินมัดจำ_ยกเลิก, _transControlTypeEnum.Sale_DepositCancel, _transControlTypeEnum.Ar_DepositReceiveCancel);
                _add(112, _transControlTypeEnum.ใบคืนเงินมัดจำ, _transControlTypeEnum.บันทึกเงินมัดจำคืน, _transControlTypeEnum.รายจ่ายเงินมัดจำคืน, _transControlTypeEnum.Sale_DepositReturn);
                // Flag 109 is registered after 112, but it still lies in 93 to 112, so
                // _transTypeByFlag gives it ลูกหนี้.
                _add(109, _transControlTypeEnum.ลูกหนี้_คืนเงินมัดจำ_ยกเลิก, _transControlTypeEnum.Sale_DepositReturnCancel);
                _add(235, _transControlTypeEnum.ลูกหนี้_ใบวางบิล, _transControlTypeEnum.ใบวางบิล, _transControlTypeEnum.Ar_Billing);
                _add(236, _transControlTypeEnum.Ar_BillingCancel);
                _add(237, _transControlTypeEnum.ลูกหนี้_ใบเตรียมรับ);
                // Flag 239 is in the ลด list of _apArTransCalcType, so a debtor receipt writes
                // calc_flag -1. Flag 240 on the next line writes 1.
                _add(239, _transControlTypeEnum.ลูกหนี้_รับชำระหนี้, _transControlTypeEnum.รับชำระหนี้, _transControlTypeEnum.Ar_Receive);
                _add(240, _transControlTypeEnum.ยกเลิกรับชำระหนี้, _transControlTypeEnum.Ar_ReceiveCancel);
                _add(241, _transControlTypeEnum.รับชำระหนี้_อื่น, _transControlTypeEnum.Ar_ReceiveOther);
                // รายได้และค่าใช้จ่ายอื่น (other income and expense)
                _add(250, _transControlTypeEnum.เงินสดธนาคาร_รายได้อื่น, _transControlTypeEnum.ลูกหนี้_รายได้อื่น, _transControlTypeEnum.Ar_OtherIncome);
                // Flags 250 to 305, including petty cash below, fall in one range that
                // _transTypeByFlag gives to เงินสดธนาคาร.
                _add(251, _transControlTypeEnum.เงินสดธนาคาร_รายได้อื่น_ยกเลิก, _transControlTypeEnum.Ar_OtherIncomeCancel);
                _add(260, _transControlTypeEnum.เงินสดธนาคาร_ค่าใช้จ่ายอื่น, _transControlTypeEnum.เจ้าหนี้_ค่าใช้จ่ายอื่น, _transControlTypeEnum.Purchase_Expense);
                _add(261, _transControlTypeEnum.เงินสดธนาคาร_ค่าใช้จ่ายอื่น_ยกเลิก, _transControlTypeEnum.เจ้าหนี้_ค่าใช้จ่ายอื่น_ยกเลิก, _transControlTypeEnum.Purchase_ExpenseCancel);
                // เงินสดย่อย (petty cash)
                _add(300, _transControlTypeEnum.เงินสดย่อยเบิก);
                _add(301, _transControlTypeEnum.เงินสดย่อยคืน);
                _add(302, _transControlTypeEnum.เงินสดย่อยตั้ง);
                _add(303, _transControlTypeEnum.เงินสดย่อยเพิ่ม);
                _add(304, _transControlTypeEnum.เงินสดย่อยลด);
                // Petty cash has no cancel flags of its own here. Each of 300 to 305 holds a
                // single type, so it maps back to that type.
                _add(305, _transControlTypeEnum.เงินสดย่อยปิด);
                // คลัง (stock)
                _add(56, _transControlTypeEnum.คลัง_เบิกสินค้าวัตถุดิบ, _transControlTypeEnum.คลัง_เบิกใช้วัตถุดิบ, _transControlTypeEnum.ใบเบิกสินค้า);
                // Flag 58 is not in the ลด list of _apArTransCalcType, so a return from a
                // withdrawal writes calc_flag 1.
                _add(58, _transControlTypeEnum.คลัง_รับคืนสินค้าจากการเบิก, _transControlTypeEnum.คลัง_รับคืนเบิกใช้วัตถุดิบ);
                _add(60, _transControlTypeEnum.คลัง_รับสินค้าสำเร็จรูป, _transControlTypeEnum.คลัง_สินค้าสำเร็จรูป);
                // This is a second group under flag 60, so _transFlagByNumber(60) still gives
                // คลัง_รับสินค้าสำเร็จรูป from the call above.
                _add(60, _transControlTypeEnum.คืนสินค้าและบริการ, _transControlTypeEnum.รับสินค้าจากใบกำกับภาษีซื้อ);
                _add(62, _transControlTypeEnum.คลัง_เบิกใช้ภายใน);
                _add(64, _transControlTypeEnum.คลัง_ส่งคืนวัตถุดิบ);
                // Flag 66 (stock up) gives calc_flag 1 and flag 68 (stock down) gives -1. Both lie
                // in the stock range 56 to 76 of _transTypeByFlag.
                _add(66, _transControlTypeEnum.สินค้าวัตถุดิบ_สต๊อกสินค้าติดลบ, _transControlTypeEnum.คลัง_ปรับสต็อกเพิ่ม);
                _add(68, _transControlTypeEnum.สินค้าวัตถุดิบ_สต๊อกสินค้าติดลบ_ลบ, _transControlTypeEnum.คลัง_ปรับสต็อกลง);
                _add(72, _transControlTypeEnum.คลัง_โอนออก, _transControlTypeEnum.คลัง_โอนสินค้า_ออก, _transControlTypeEnum.ใบโอนสินค้า);
                // The counted stock that the automatic adjustment reads (019 AutoAdjustStock.cs:42).
                _add(76, _transControlTypeEnum.คลัง_ปรับปรุง_ขาด_เกิน);
                // เช็ค บัตรเครดิต โอนเงิน (cheques, credit cards, transfers)
                _add(410, _transControlTypeEnum.เช็ครับฝาก, _transControlTypeEnum.เงินสดธนาคาร_เช็คนำฝาก);
                // Cheque, card and transfer flags 410 to 462 lie in the range 405 to 462, which
                // _transTypeByFlag gives to เงินสดธนาคาร.
                _add(411, _transControlTypeEnum.เช็ครับผ่าน, _transControlTypeEnum.เงินสดธนาคาร_เช็คผ่าน);
                _add(412, _transControlTypeEnum.เช็ครับคืน, _transControlTypeEnum.Ar_ChequeReturn);
                _add(413, _transControlTypeEnum.เช็ครับยกเลิก);
                _add(420, _transControlTypeEnum.รับเงินโอนเข้า, _transControlTypeEnum.รับเงินโอน);
                _add(422, _transControlTypeEnum.โอนเงินฝาก, _transControlTypeEnum.เงินสดธนาคาร_โอนเงิน);
                _add(451, _transControlTypeEnum.เช็คจ่ายผ่าน);
                _add(452, _transControlTypeEnum.เช็คจ่ายยกเลิก);
                _add(453, _transControlTypeEnum.เช็คจ่ายคืน, _transControlTypeEnum.Ap_ChequeReturn);
                _add(461, _transControlTypeEnum.บัตรเครดิตรับ);
                _add(462, _transControlTypeEnum.ยกเลิกบัตรเครดิตรับ);
                // The cancellation flags are registered after the documents they cancel. Because
                // these flags differ, the order has no effect on any lookup.
                _add(414, _transControlTypeEnum.ยกเลิกเช็ครับฝาก, _transControlTypeEnum.เงินสดธนาคาร_เช็คนำฝาก_ยกเลิก);
                _add(415, _transControlTypeEnum.ยกเลิกเช็ครับผ่าน, _transControlTypeEnum.เงินสดธนาคาร_เช็คผ่าน_ยกเลิก);
                _add(417, _transControlTypeEnum.ยกเลิกเช็ครับคืน, _transControlTypeEnum.เงินสดธนาคาร_เช็คคืน_ยกเลิก, _transControlTypeEnum.Ar_ChequeReturnCancel);
                _add(419, _transControlTypeEnum.ยกเลิกเช็ครับยกเลิก);
                _add(421, _transControlTypeEnum.ยกเลิกรับเงินโอนเข้า);
                _add(423, _transControlTypeEnum.ยกเลิกโอนเงินฝาก, _transControlTypeEnum.เงินสดธนาคาร_โอนเงิน_ยกเลิก);
                _add(424, _transControlTypeEnum.รับเงินโอนออก);
                _add(425, _transControlTypeEnum.ยกเลิกรับเงินโอนออก);
                _add(426, _transControlTypeEnum.เงินฝาก, _transControlTypeEnum.เงินสดธนาคาร_ฝากเงิน);
                _add(427, _transControlTypeEnum.ยกเลิกเงินฝาก);
                _add(428, _transControlTypeEnum.ถอนเงินฝาก, _transControlTypeEnum.เงินสดธนาคาร_ถอนเงิน);
                _add(429, _transControlTypeEnum.ยกเลิกถอนเงินฝาก, _transControlTypeEnum.เงินสดธนาคาร_ถอนเงิน_ยกเลิก);
                _add(430, _transControlTypeEnum.ถอนเงินฝากธนาคาร);
                _add(431, _transControlTypeEnum.ยกเลิกถอนเงินฝากธนาคาร);
                _add(455, _transControlTypeEnum.ยกเลิกเช็คจ่ายผ่าน, _transControlTypeEnum.เงินสดธนาคาร_เช็คจ่าย_ยกเลิก);
                _add(457, _transControlTypeEnum.ยกเลิกเช็คจ่ายยกเลิก);
                _add(458, _transControlTypeEnum.ยกเลิกเช็คจ่ายคืน, _transControlTypeEnum.Ap_ChequeReturnCancel);

                // erp_doc_format.screen_code of the formats the parts name (013 _data/_glData.cs,
                // 012 CashBalanceScreenTop.cs, 013 JournalSummaryScreenTop.cs, 019 _genConditionScreen.cs, ...).
                _typeByScreenCode.Add("SI", _transControlTypeEnum.ขายสินค้าและบริการ);
                _typeByScreenCode.Add("PU", _transControlTypeEnum.เจ้าหนี้_ซื้อสินค้าและบริการ);
                _typeByScreenCode.Add("PD", _transControlTypeEnum.เจ้าหนี้_จ่ายชำระหนี้);
                // No _add call names เจ้าหนี้_รับชำระหนี้, so _transFlag gives this type its own
                // enum value as its flag.
                _typeByScreenCode.Add("PDR", _transControlTypeEnum.เจ้าหนี้_รับชำระหนี้);
                _typeByScreenCode.Add("PC", _transControlTypeEnum.เจ้าหนี้_จ่ายเงินมัดจำ);
                _typeByScreenCode.Add("PCR", _transControlTypeEnum.เจ้าหนี้_รับชำระเงินมัดจำ);
                // IF leads to flag 60 through _transFlag. Because คลัง_สินค้าสำเร็จรูป is not
                // first in its group, _transFlagByNumber(60) gives คลัง_รับสินค้าสำเร็จรูป
                // instead.
                _typeByScreenCode.Add("IF", _transControlTypeEnum.คลัง_สินค้าสำเร็จรูป);
                _typeByScreenCode.Add("IO", _transControlTypeEnum.คลัง_เบิกใช้วัตถุดิบ);
                _typeByScreenCode.Add("IR", _transControlTypeEnum.คลัง_รับคืนเบิกใช้วัตถุดิบ);
                _typeByScreenCode.Add("IM", _transControlTypeEnum.คลัง_โอนสินค้า_ออก);
                _typeByScreenCode.Add("IA", _transControlTypeEnum.คลัง_ปรับสต็อกเพิ่ม);
                _typeByScreenCode.Add("IS", _transControlTypeEnum.คลัง_ปรับสต็อกลง);
                // AS leads to ขายสินทรัพย์, which _transFlag turns into 1036.
                _typeByScreenCode.Add("AS", _transControlTypeEnum.ขายสินทรัพย์);
            }

            /// <summary>
            /// Registers a group of types under one flag. The forward map gets every type; the
            /// reverse map gets the first type only when the flag is still free. Callers must pass
            /// at least one type, because types[0] is read. Every call in the static constructor
            /// does.
            /// </summary>
            private static void _add(int transFlag, params _transControlTypeEnum[] types)
            {
                foreach (_transControlTypeEnum __type in types)
                {
                    // Add throws ArgumentException when the type is already a key, so no type can
                    // be placed under two flags.
                    _flagByType.Add(__type, transFlag);
                }
                // Checking the key keeps the first registration. A later group for the same flag,
                // such as the second group for 12 or for 60, changes nothing here.
                if (!_typeByFlag.ContainsKey(transFlag))
                {
                    _typeByFlag.Add(transFlag, types[0]);
                }
            }

            /// <summary>trans_flag of a document type.</summary>
            public static int _transFlag(_transControlTypeEnum transType)
            {
                int __flag;
                // For example, Purchase_InvoiceConfirm is found here and gives 12.
                if (_flagByType.TryGetValue(transType, out __flag))
                {
                    return __flag;
                }
                // A type that no group names is stored under its own enum value. That number can
                // equal a flag registered for other types, and _transFlagByNumber then returns the
                // registered type.
                return (int)transType;
            }

            /// <summary>The document type stored under a trans_flag (ว่าง when none).</summary>
            public static _transControlTypeEnum _transFlagByNumber(int transFlag)
            {
                _transControlTypeEnum __type;
                // Registered flags come first, so the first type of the first group wins, such as
                // ขาย_ขายสินค้าและบริการ for 44.
                if (_typeByFlag.TryGetValue(transFlag, out __type))
                {
                    return __type;
                }
                // An enum member with this value is returned only if _add has not placed that
                // member under a different flag. If it has, this number no longer names the
                // member.
                if (System.Enum.IsDefined(typeof(_transControlTypeEnum), transFlag) && !_flagByType.ContainsKey((_transControlTypeEnum)transFlag))
                {
                    // This mirrors the fallback in _transFlag, so an unregistered type comes back
                    // from its own value.
                    return (_transControlTypeEnum)transFlag;
                }
                // The result is ว่าง when the number is neither registered nor the value of an
                // enum member that keeps its own number.
                return _transControlTypeEnum.ว่าง;
            }

            /// <summary>The document type of an erp_doc_format screen code (ว่าง when none).</summary>
            public static _transControlTypeEnum _transFlagByScreenCode(string screenCode)
            {
                _transControlTypeEnum __type;
                // The null check comes before Trim. For example, " pu " becomes "PU", which gives
                // เจ้าหนี้_ซื้อสินค้าและบริการ, whose flag is 12.
                if (screenCode != null && _typeByScreenCode.TryGetValue(screenCode.Trim().ToUpper(), out __type))
                {
                    return __type;
                }
                // A null, blank or unknown code gives ว่าง.
                return _transControlTypeEnum.ว่าง;
            }
        }
    }
}
