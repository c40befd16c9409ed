/*
 * Tree view with one public string field, __name, which starts null.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
namespace MyLib
{
    public class _myTreeView : TreeView
    {
        public String __name;
    }
}
