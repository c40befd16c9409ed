/*
 * Collects the option values picked for a menu item across up to six option levels and reports
 * whether every level that item defines has been filled. Values are stored per level through
 * _setOption, and isCompleteOptions checks each stored value against the matching _option field of
 * the menu item given to the constructor.
 */
using System;

namespace LordeRio
{
    /// <summary>
    /// Derives from EventArgs so an instance can be passed as event data.
    /// </summary>
    public class BarcodeSelectOption : EventArgs
    {
        /// <summary>
        /// Level-1 selection; an empty string means nothing is chosen yet, since the completeness
        /// checks test Length &gt; 0.
        /// </summary>
        public string _optionSelect = "";
        public string _optionSelect2 = "";
        public string _optionSelect3 = "";
        public string _optionSelect4 = "";
        public string _optionSelect5 = "";
        public string _optionSelect6 = "";
        private _itemSearchLevelMenuControl _menuItem;

        /// <summary>
        /// menuItem and its six _option strings must be non-null, because the completeness getters
        /// read their Length.
        /// </summary>
        public BarcodeSelectOption(_itemSearchLevelMenuControl menuItem)
        {
            _menuItem = menuItem;
        }

        /// <summary>
        /// Levels 2 to 6 map to their own fields; any other level, including 0, 1 or 7, writes the
        /// level-1 field, so _setOption(9, "red") sets _optionSelect.
        /// </summary>
        public void _setOption(int level, string optionValue)
        {
            if (level == 2)
                _optionSelect2 = optionValue;
            else if (level == 3)
                _optionSelect3 = optionValue;
            else if (level == 4)
                _optionSelect4 = optionValue;
            else if (level == 5)
                _optionSelect5 = optionValue;
            else if (level == 6)
                _optionSelect6 = optionValue;
            else
                _optionSelect = optionValue;
        }

        public bool isCompleteOptions
        {
            get
            {
                // Example: if only _option and _option2 are non-empty on the menu item, filling
                // _optionSelect and _optionSelect2 is enough to return true.
                return _completeOption1 && _completeOption2 && _completeOption3 && _completeOption4 &&_completeOption5&&_completeOption6;
            }
        }

        /// <summary>
        /// A level counts as complete when the menu item defines no option for it (empty string),
        /// whatever was selected; levels 2 to 6 below repeat this rule.
        /// </summary>
        bool _completeOption1
        {
            get
            {
                if (_menuItem._option.Length == 0)
                    return true;
                else
                    return 
                        (_optionSelect.Length>0);
            }
        }
        bool _completeOption2
        {
            get
            {
                if (_menuItem._option2.Length == 0)
                    return true;
                else
                    return
                        (_optionSelect2.Length>0);
            }
        }
        bool _completeOption3
        {
            get
            {
                if (_menuItem._option3.Length == 0)
                    return true;
                else
                    return
                        (_optionSelect3.Length>0);
            }
        }
        bool _completeOption4
        {
            get
            {
                if (_menuItem._option4.Length == 0)
                    return true;
                else
                    return
                        (_optionSelect4.Length>0);
            }
        }
        bool _completeOption5
        {
            get
            {
                if (_menuItem._option5.Length == 0)
                    return true;
                else
                    return
                        (_optionSelect5.Length>0);
            }
        }
        bool _completeOption6
        {
            get
            {
                if (_menuItem._option6.Length == 0)
                    return true;
                else
                    return
                        (_optionSelect6.Length>0);
            }
        }
    }
}
