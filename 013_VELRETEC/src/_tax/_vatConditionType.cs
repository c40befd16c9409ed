/*
 * Ten condition kinds numbered 0 to 9; reordering the members changes which number each name maps
 * to.
 */
namespace VELRETEC._tax
{
    public enum _vatConditionType
    {
        ภาษีซื้อ,
            ภาษีซื้อ_ต่างประเทศ,
            ภาษีซื้อ_สินค้ายกเว้นภาษี,
            ภาษีขาย,
            ภาษีขาย_ต่างประเทศ,
            ภาษีขาย_สินค้ายกเว้นภาษี,
            ภาษีขาย_สรุป,
            ภาษีซื้อ_เลขประจำตัวผู้เสียภาษี,
            ภาษีขาย_เลขประจำตัวผู้เสียภาษี,
            ภาษีขาย_สินค้ายกเว้นภาษี_เลขประจำตัวผู้เสียภาษี
    }
}
