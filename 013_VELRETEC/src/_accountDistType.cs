/*
 * Distribution kinds: None is 0, followed by five members numbered 1 to 5.
 */
namespace VELRETEC
{
    public enum _accountDistType
    {
        None, แผนก, โครงการ, การจัดสรร, หน่วยงาน, งาน,
    }
}
