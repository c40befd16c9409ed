namespace _g
{
    public partial class g
    {
        /// <summary>
        /// Side of a document, stored in trans_type: the queries take a supplier for 1 and 4 and a
        /// customer for 2 and 5 (013 _transProcessUserControl.ProcessQuery.cs:156).
        /// </summary>
        public enum _transTypeEnum
        {
            ไม่ระบุ = 0,
            ซื้อ = 1,
            ขาย = 2,
            สินค้า = 3,
            เจ้าหนี้ = 4,
            ลูกหนี้ = 5,
            เงินสดธนาคาร = 6
        }

        /// <summary>Sign of an amount or quantity (calc_flag): 1 adds, -1 takes away.</summary>
        public enum _calcTypeEnum
        {
            ลด = -1,
            ไม่คำนวณ = 0,
            เพิ่ม = 1
        }

        /// <summary>trans_type of a document in ic_trans (by its trans_flag).</summary>
        public static class _transTypeGlobal
        {
            public static _transTypeEnum _transType(_transControlTypeEnum transType)
            {
                return _transTypeByFlag(_transFlagGlobal._transFlag(transType));
            }

            internal static _transTypeEnum _transTypeByFlag(int transFlag)
            {
                if ((transFlag >= 2 && transFlag <= 8) || (transFlag >= 12 && transFlag <= 17) || transFlag == 24 || transFlag == 25 || (transFlag >= 310 && transFlag <= 318))
                {
                    return _transTypeEnum.ซื้อ;
                }
                if ((transFlag >= 30 && transFlag <= 37) || (transFlag >= 44 && transFlag <= 54) || transFlag == 320 || transFlag == 321)
                {
                    return _transTypeEnum.ขาย;
                }
                if (transFlag >= 56 && transFlag <= 76)
                {
                    return _transTypeEnum.สินค้า;
                }
                if (transFlag == 10 || transFlag == 11 || (transFlag >= 19 && transFlag <= 29) || (transFlag >= 85 && transFlag <= 92) || (transFlag >= 213 && transFlag <= 217))
                {
                    return _transTypeEnum.เจ้าหนี้;
                }
                if ((transFlag >= 40 && transFlag <= 43) || (transFlag >= 93 && transFlag <= 112) || (transFlag >= 235 && transFlag <= 241))
                {
                    return _transTypeEnum.ลูกหนี้;
                }
                if (transFlag >= 250 && transFlag <= 305 || transFlag >= 405 && transFlag <= 462)
                {
                    return _transTypeEnum.เงินสดธนาคาร;
                }
                return _transTypeEnum.ไม่ระบุ;
            }
        }

        /// <summary>trans_type of the ap_ar_trans_detail rows a document writes.</summary>
        public static class _arapTransTypeGlobal
        {
            public static _transTypeEnum _transType(_transControlTypeEnum transType)
            {
                return _transTypeGlobal._transType(transType);
            }
        }

        /// <summary>calc_flag of the ap_ar_trans_detail rows a document writes.</summary>
        public static class _transCalcTypeGlobal
        {
            /// <summary>
            /// -1 for documents that lower a balance (credit notes, returns, payments and receipts,
            /// stock going out), else 1.
            /// </summary>
            public static _calcTypeEnum _apArTransCalcType(_transControlTypeEnum transType)
            {
                switch (_transFlagGlobal._transFlag(transType))
                {
                    case 16:
                    case 19:
                    case 48:
                    case 56:
                    case 62:
                    case 64:
                    case 68:
                    case 72:
                    case 91:
                    case 97:
                    case 103:
                    case 239:
                    case 311:
                    case 317:
                        return _calcTypeEnum.ลด;
                }
                return _calcTypeEnum.เพิ่ม;
            }
        }
    }
}
