using System.Windows.Forms;

namespace MyLib
{
    /// <summary>
    /// Width and height pair matching the native SIZE layout; field order matters for interop.
    /// </summary>
    public struct SIZE
    { 
        public int cx;
        public int cy;
    }  
    /// <summary>
    /// Native list view extended style bits; each is a distinct power of two, so combine with
    /// bitwise OR. Values must match the native list view constants exactly.
    /// </summary>
    public enum LVS_EX
    {
        LVS_EX_GRIDLINES = (0x1),
        LVS_EX_SUBITEMIMAGES = (0x2),
        LVS_EX_CHECKBOXES = (0x4),
        LVS_EX_TRACKSELECT = (0x8),
        LVS_EX_HEADERDRAGDROP = (0x10),
        /// <summary>
        /// Full row selection only affects report view.
        /// </summary>
        LVS_EX_FULLROWSELECT = (0x20), // applies to report mode only
        LVS_EX_ONECLICKACTIVATE = (0x40),
        LVS_EX_TWOCLICKACTIVATE = (0x80),
        LVS_EX_FLATSB = (0x100),
        LVS_EX_REGIONAL = (0x200),
        LVS_EX_INFOTIP = (0x400), // listview does InfoTips for you
        LVS_EX_UNDERLINEHOT = (0x800),
        LVS_EX_UNDERLINECOLD = (0x1000),
        LVS_EX_MULTIWORKAREAS = (0x2000),
        LVS_EX_LABELTIP = (0x4000), // listview unfolds partly hidden labels if it does not have infotip text
        LVS_EX_BORDERSELECT = (0x8000), // border selection style instead of highlight
        LVS_EX_DOUBLEBUFFER = (0x10000),
        LVS_EX_HIDELABELS = (0x20000),
        LVS_EX_SINGLEROW = (0x40000),
        LVS_EX_SNAPTOGRID = (0x80000),  // Icons automatically snap to grid.
        LVS_EX_SIMPLESELECT = (0x100000)  // Also changes overlay rendering to top right for consistency with icon view.
    }

    /// <summary>
    /// Text box callbacks; name identifies which field raised the event.
    /// </summary>
    public delegate void TextBoxSearchHandler(object sender);
    public delegate void TextBoxChangedHandler(object sender, string name);
    public delegate void TextBoxSavedHandler(object sender, string name);
}
