/*
 * Win32 list-view message codes for getting and setting extended styles, as offsets from
 * LVM_FIRST.
 */
using System.Windows;
using System.Windows.Forms;

namespace MyLib
{
    public enum LVM
    {
        LVM_FIRST = 0x1000,
        LVM_GETEXTENDEDLISTVIEWSTYLE = LVM_FIRST + 55,
        LVM_SETEXTENDEDLISTVIEWSTYLE = LVM_FIRST + 54
    }
}
