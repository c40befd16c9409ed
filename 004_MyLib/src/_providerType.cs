/*
 * Turns comma-separated text into a provider record with a code and a name.
 */
using System;


namespace MyLib
{
    public class _providerType
    {

        public string _name;
        public string _code;

        public static _providerType FromProviderClusterInfo(string str)
        {
            string[] _temp = str.Split(',');
            _providerType _item = new _providerType();
            // For example, "A1,North" gives code "A1" and name "North"; any later fields are
            // dropped, and text without a comma throws.
            _item._code = _temp[0];
            _item._name = _temp[1];
            return _item;
        }

    }
}
