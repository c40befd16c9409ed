/*
 * Holds a string together with an integer length, starting as empty text and zero.
 */
using System.Windows.Forms;

namespace MyLib
{
    public class _myResourceType
    {
        public string _str = "";
        public int _length = 0;

    }
}
