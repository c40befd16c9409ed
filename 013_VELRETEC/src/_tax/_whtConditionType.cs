/*
 * Three condition kinds, numbered 0 to 2 in declaration order.
 */
namespace VELRETEC._tax
{
    public enum _whtConditionType
    {
        หักณที่จ่ายภงด3, หักณที่จ่ายภงด53, ถูกหักณที่จ่าย
    }
}
