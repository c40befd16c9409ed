/*
 * Plain data holder pairing a row number, zero by default, with a where string.
 */
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MyLib
{
    public class _deleteDataType
    {
        public int row = 0;
        /// <summary>
        /// Stays null until a caller assigns it, since the constructor sets nothing.
        /// </summary>
        public string whereString;

        public _deleteDataType()
        {
        }

    }
}
