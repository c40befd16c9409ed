/*
 * Shows on a tool strip button the text looked up by `_myGlobal._resource` from ResourceName. The
 * lookup happens at paint time. Setting ResourceName, or a change of `_myGlobal._language`, makes
 * the next OnPaint fetch the text again, while other paints leave Text as it is.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace MyLib
{
    /// <summary>
    /// Tool strip button whose text is the resource of ResourceName (reloaded when the language
    /// changes).
    /// </summary>
    public class ToolStripMyButton : ToolStripButton
    {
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
                // Resetting to Null makes the next OnPaint see a language change and reload Text,
                // even when the language itself is unchanged.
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
