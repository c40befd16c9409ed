/*
 * User control with one public _menuName string, starting empty.
 */
using System.Windows.Forms;
namespace MyLib
{
    public class _myUserControl : UserControl
    {
        public string _menuName = "";
    }
}
