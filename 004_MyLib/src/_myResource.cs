namespace MyLib
{
    /// <summary>
    /// Resource texts by key, for callers that want the _myResourceType record.
    /// </summary>
    public static class _myResource
    {
        /// <summary>
        /// The text stored for key, else the key without its "table." (as _myScreen's labels):
        /// 013's VAT report heading names its month as resource_report_vat.&lt;month&gt;.
        /// </summary>
        public static _myResourceType _findResource(string key)
        {
            return _findResource(key, (key == null) ? null : key.Substring(key.IndexOf('.') + 1));
        }

        /// <summary>
        /// The text stored for key, or defaultText (the key when not given) when none is stored.
        /// </summary>
        public static _myResourceType _findResource(string key, string defaultText)
        {
            string _text = _myGlobal._resource(key);
            if (_text == null || _text.Length == 0 || _text.Equals(key))
            {
                _text = defaultText ?? key ?? "";
            }
            return new _myResourceType() { _str = _text, _length = _text.Length };
        }

        public static _myResourceType _findResource(string key, string defaultText, bool byLanguageIndex, int languageIndex)
        {
            return _findResource(key, defaultText);
        }
    }
}
