/*
 * Radio button carrying row, column, value and name fields for callers, whose Text is replaced by
 * the _myGlobal._resource lookup of ResourceName on the first paint after _myGlobal._language
 * changes.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Drawing2D;

namespace MyLib
{
    public class _myRadioButton : RadioButton
    {
        public int __row;
        public int __column;
        public object __value;

        public String __name = "";
        public String __resource_name = "";
        String _resultFixed = "";
        /// <summary>
        /// Resetting this to _languageEnum.Null makes the next paint redo the lookup.
        /// </summary>
        public _languageEnum _lastLanguage = _languageEnum.Null;

        protected override void OnPaint(PaintEventArgs pevent)
        {
            if (_myGlobal._language != _lastLanguage)
            {
                _lastLanguage = _myGlobal._language;
                if (_resultFixed.Length > 0)
                {
                    this.Text = _myGlobal._resource(_resultFixed);
                }
            }
            base.OnPaint(pevent);
        }

        [CategoryAttribute("_FENBETO"), DescriptionAttribute("Name ใช้ในการหา Resource"), DisplayName("Name ใช้ในการหา Resource")]
        public String ResourceName
        {
            get
            {
                return (_resultFixed);
            }
            set
            {
                // Invalidate only triggers a paint; Text changes only if the language also differs
                // from _lastLanguage.
                _resultFixed = value;
                this.Invalidate();
            }
        }
    }
}
