using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace MyLib
{
    /// <summary>
    /// Label whose text is the resource of ResourceName (reloaded when the language changes), also
    /// the field label of a _myScreen.
    /// </summary>
    public class _myLabel : Label
    {
        /// <summary>
        /// Field whose box this label names on a _myScreen.
        /// </summary>
        public string _field_name = "";
        String _resultFixed = "";
        _languageEnum _lastLanguage = _languageEnum.Null;

        [CategoryAttribute("_FENBETO"), DescriptionAttribute("Name ใช้ในการหา Resource"), DisplayName("Name ใช้ในการหา Resource")]
        public String ResourceName
        {
            get
            {
                return (_resultFixed);
            }
            set
            {
                _resultFixed = value ?? "";
                _lastLanguage = _languageEnum.Null;
                this.Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (_myGlobal._language != _lastLanguage)
            {
                _lastLanguage = _myGlobal._language;
                if (_resultFixed.Length > 0)
                {
                    this.Text = _myGlobal._resource(_resultFixed);
                }
            }
            base.OnPaint(e);
        }
    }
}
