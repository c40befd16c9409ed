/*
 * Defines a list view whose extended window styles can be widened through raw Win32 messages, and
 * a column description read from XML attributes. The column class turns its type text into a
 * numeric code and sets defaults for fields the XML may leave out.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Drawing;

namespace MyLib
{
    [ToolboxBitmap(typeof(ListView))]
    public class _listViewXP : ListView
    {
        /// <summary>
        /// Holds the last combined style value sent to the control; each call below overwrites it.
        /// </summary>
        LVS_EX styles;

        [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
        public static extern int SendMessage(IntPtr handle, int messg, int wparam, int lparam);

        public _listViewXP()
        {
           
        }

        public void _setExStyles()
        {
            // Reading Handle creates the native control if it does not exist yet, so the current
            // bits are read before being changed.
            styles = (LVS_EX)SendMessage(this.Handle, 0x1037, 0, 0);
            // Bits are only added by ORing; nothing here ever clears a style that is already set.
            styles |= LVS_EX.LVS_EX_DOUBLEBUFFER;
            SendMessage(this.Handle, 0x1036, 0, (int)styles);
        }

        public void _setExStyles(LVS_EX exStyle)
        {
            styles = (LVS_EX)SendMessage(this.Handle, 0x1037, 0, 0);
            styles |= exStyle;
            SendMessage(this.Handle, 0x1036, 0, (int)styles);
        }
    }

    public class _erpViewColumn
    {
        [XmlAttribute("column_name")]
        public string column_name { get; set; }

        [XmlAttribute("column_name_2")]
        public string column_name_2 { get; set; }

        [XmlAttribute("column_field_name")]
        public string column_field_name { get; set; }

        [XmlAttribute("column_field_sort")]
        public string column_field_sort { get; set; }

        [XmlAttribute("column_width")]
        public int column_width { get; set; }

        [XmlAttribute("column_type")]
        public string column_type { get; set; }

        /// <summary>
        /// Has only a getter, so XmlSerializer skips it. It is worked out from column_type each
        /// time, and a null or unlisted type returns 0, the same as "varchar"; for example, "date"
        /// gives 6.
        /// </summary>
        public int column_type_grid
        {
            get
            {
                switch (column_type)
                {
                    case "varchar":
                        return 0;
                    case "currency":
                        return 1;
                    case "int":
                        return 2;
                    case "tinyint":
                        return 3;
                    case "smallint":
                        return 4;
                    case "float":
                        return 5;
                    case "date":
                        return 6;
                    case "image":
                        return 7;
                    case "text":
                        return 8;
                }
                return 0;
            }
        }

        public int column_align { get; set; }

        public string column_format { get; set; }

        public string column_resource { get; set; }
        
        public string column_field_search { get; set; }
        
        public int column_no_search { get; set; }
        /// <summary>
        /// The serializer needs this parameterless constructor. It gives non-null defaults to the
        /// members that have no XML attribute, while the attribute-bound strings stay null when
        /// they are absent.
        /// </summary>
        public _erpViewColumn()
        {
            column_align = 0;
            column_format = "";
            column_no_search = 0;
            column_resource = "";
            column_field_search = "";
        }
    }
}
