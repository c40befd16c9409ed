/*
 * Multiline tab control that retitles its pages from a resource lookup each time it is invalidated
 * at run time, and whenever ShowTabNumber or FixedName is set. Each page's key is its Tag, or its
 * Name when the Tag is empty, prefixed by TableName and a dot when TableName is set; ShowTabNumber
 * puts a running number first. FixedName stops all retitling, leaving page texts as they are.
 */
using System.Windows.Forms;
using System;
using System.Drawing;
using System.ComponentModel;

namespace MyLib
{
    public class _myTabControl : TabControl
    {
        bool __showTabNumber = false;
        bool __fixedName = false;
        String __tableNameResult = "";

        public _myTabControl()
        {
            this.Multiline = true;

            this.Invalidated += new InvalidateEventHandler(_myTabControl_Invalidated);
            // Only the family and size of _myGlobal._myFont are copied; the new font takes the
            // default regular style.
            this.Font = new Font(_myGlobal._myFont.FontFamily, _myGlobal._myFont.Size);
        }

        [CategoryAttribute("_FENBETO"), DescriptionAttribute("Table name เพื่อดึง Resource"), DefaultValue(false)]
        public String TableName
        {
            get { return __tableNameResult; }
            // Setting TableName does not retitle pages until the next invalidation or setter call.
            set { __tableNameResult = value; }
        }

        void _myTabControl_Invalidated(object sender, InvalidateEventArgs e)
        {
            if (_myGlobal._isDesignMode == false)
            {
                _getResource();
            }
        }

        public void _getResource()
        {
            if (__fixedName == false)
            {
                int _num = 1;

                foreach (TabPage _tabPage in this.TabPages)
                {
                    try
                    {
                        String _numStr = _num.ToString();
                        if (_num > 9)
                        {
                            // Past nine, numbers become letters: tab 10 gives 65+0 = 'A', tab 12
                            // gives 65+2 = 'C'.
                            _numStr = char.ConvertFromUtf32(65 + (_num - 10));
                        }

                        String _fieldName;
                        if (_tabPage.Tag != null && _tabPage.Tag.ToString().Length > 0)
                        {
                            _fieldName = _tabPage.Tag.ToString();
                        }
                        else
                        {
                            _fieldName = _tabPage.Name;
                        }

                        String _findStr;
                        if (TableName != null && TableName.Length > 0)
                        {
                            // For example, TableName "order" and a page named tabMain give the key
                            // "order.tabMain".
                            _findStr = TableName + "." + _fieldName;
                        }
                        else
                        {
                            _findStr = _fieldName;
                        }

                        if (_myGlobal._isDesignMode == false)
                        {
                            String _str = _myResource._findResource(_findStr, _findStr)._str;
                            // An empty lookup result falls back to the page Name, not to the key.
                            _tabPage.Text = ((ShowTabNumber) ? _numStr + "." : "") + ((_str.Length == 0) ? _tabPage.Name : _str);
                        }
                        else
                        {
                            // When _myGlobal._isDesignMode is set, the key itself is shown; the
                            // Invalidated handler already skips that mode, so this branch serves
                            // calls from the property setters.
                            _tabPage.Text = ((ShowTabNumber) ? _numStr + "." : "") + _findStr;
                        }

                        // The increment is inside the try, so a page that throws does not consume
                        // a number and the next page reuses it.
                        _num++;
                    }
                    catch
                    {
                    }
                }
            }
        }
        [CategoryAttribute("_FENBETO"), DescriptionAttribute("แสดงหมายเลข Runnung Tab"), DefaultValue(false)]
        public Boolean ShowTabNumber
        {
            get
            {
                return __showTabNumber;
            }
            set
            {
                __showTabNumber = value;
                _getResource();
            }
        }

        [CategoryAttribute("_FENBETO"), DescriptionAttribute("กำหนดให้ใช้ชื่อที่กำหนด (ไม่ไปดึง Resource)"), DefaultValue(false)]
        public Boolean FixedName
        {
            get
            {
                return __fixedName;
            }
            set
            {
                __fixedName = value;
                _getResource();
            }
        }
    }
}
