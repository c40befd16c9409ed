/*
 * Tab page with two public string fields, __screenGuid and __menuCode, initially empty.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace MyLib
{
    public class _myTabPage : TabPage
    {
        public String __screenGuid = "";
        public String __menuCode = "";
    }
}
