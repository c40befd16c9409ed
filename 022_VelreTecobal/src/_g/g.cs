namespace _g
{
    /// <summary>
    /// Shared state, enums and helpers of the whole program. Not static: VelreTecobal._g.g inherits
    /// from it so that the parts that name it there reach the same members.
    /// </summary>
    public partial class g
    {
        protected g()
        {
        }

        /// <summary>ic_trans.vat_type: 0 VAT added on top, 1 VAT included, 2 exempt, 3 no VAT.</summary>
        public enum _vatTypeEnum
        {
            แยกนอก = 0,
            รวมใน = 1,
            ยกเว้นภาษี = 2,
            ไม่มีภาษี = 3
        }

        /// <summary>Which price list a price grid edits.</summary>
        public enum _priceListType
        {
            ราคาขาย,
            ราคาขายผสม,
            ราคาขายมาตรฐาน,
            ราคาซื้อ,
            ราคาทุน
        }

        /// <summary>What _getAutoRun numbers: a document number or a tax-invoice number.</summary>
        public enum _autoRunType
        {
            formatRunningNumber,
            formatRunningTaxNumber,
            เลขที่เอกสาร,
            เลขที่ใบกำกับภาษี,
            เอกสารเลขที่
        }

        /// <summary>Saved condition mode of a financial statement (_financialDoc.conditionMode).</summary>
        public enum _company_mode_statement_condition_type
        {
            BY_DATE = 0,
            BY_BETWEEN_DATE = 1,
            BY_PERIOD_DATE = 2
        }

        /// <summary>gl_journal_detail.debit_or_credit.</summary>
        public enum _gltypedebitorcredit
        {
            debit = 0,
            credit = 1
        }

        /// <summary>
        /// The modes of a manage screen, compared with its int _mode (1 new, 2 edit).
        /// </summary>
        public static class _transMode
        {
            public const int เพิ่มข้อมูล = 1;
            public const int แก้ไข = 2;
        }

        /// <summary>How stock cost is worked out.</summary>
        public enum _productCostType
        {
            ค่าเฉลี่ย
        }
    }
}
