/*
 * Declares a delegate taking lastMessage and persentProcess, and two enums,
 * _glViewJounalDetailListLineType and _sendProcessType.
 */
namespace NorreRel
{
    using NorreRel.DataTransfer;

    public delegate void QueryStreamEventHandler(string lastMessage, int persentProcess);

    public enum _glViewJounalDetailListLineType
    {
        Balance,
        Detail,
        SubTotal
    }

    public enum _sendProcessType
    {
        ap_supplier,
    }
}
