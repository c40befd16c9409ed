/*
 * Button layouts and answers for a message box; members are numbered implicitly from zero.
 */
using System.Windows.Forms;

namespace MyLib
{
    public enum MemoryBoxButton
    {
        YesToAllNoToAll,
        CustomOK,
        TwoButton,
        ThreeButton
    }

    public enum MemoryBoxResult
    {
        Yes,
        YesToAll,
        No,
        NoToAll,
        Cancel
    }
}
