/*
 * Carries a text expression through an event: the original input stays fixed while handlers may
 * replace the parsed text, and _GetResult converts that parsed text to a double.
 */
using System;
using System.Windows.Forms;


namespace MyLib
{
    public class _CalculatorParseEventArgs : EventArgs
    {
        private string _m_Original = string.Empty;
        private string _m_Parsed = string.Empty;

        public _CalculatorParseEventArgs(string original)
        {
            _m_Original = original == null ? string.Empty : original;
            _m_Parsed = _m_Original;
        }

        public string _Original
        {
            get
            {
                return _m_Original;
            }
        }

        public string _Parsed
        {
            get
            {
                return _m_Parsed;
            }
            set
            {
                _m_Parsed = value;
            }
        }

        public double _GetResult()
        {
            double result = 0.0;
            // A failed parse leaves result at 0.0, so empty or non-numeric text yields zero rather
            // than an error.
            double.TryParse(_m_Parsed, out result);
            return result;
        }
    }

}
