/*
 * Seven members numbered 0 to 6, distinct from the same-named enum in VELRETEC._report.
 */
namespace VELRETEC._display
{
    public enum _selectAccountAndPeriodType
    {
        แยกประเภท, แยกประเภท_สรุป, งบทดลอง, กระดาษทำการ, งบทดลอง_มิติ, ผ่านรายการ, ผ่านรายการ_ยกเลิก
    }
}
